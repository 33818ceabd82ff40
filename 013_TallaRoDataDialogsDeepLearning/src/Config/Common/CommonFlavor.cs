/*
 * Base settings shared by training flavors: preprocessing, augmentation ranges and stopping
 * conditions, with defaults set by property initializers. Each concrete flavor supplies its own
 * Name.
 */
using System;
using System.Xml.Serialization;

namespace TallaRo.Data.Dialogs.DeepLearning.Config.Common
{
    /// <summary>
    /// XmlInclude lets XmlSerializer recognise PointLocalizationFlavor1 when an object is
    /// serialized through the CommonFlavor type.
    /// </summary>
    [XmlInclude(typeof(PointLocalization.PointLocalizationFlavor1))]
    public abstract class CommonFlavor : IFlavor
    {
        public abstract string Name { get; }

        public bool ToGrayscale { get; set; }

        public int Downsample { get; set; }

        public float RotationAngle { get; set; }

        public bool FlipUpDown { get; set; }

        public bool FlipLeftRight { get; set; }

        public int Translation { get; set; }

        /// <summary>
        /// Both scale bounds default to 100, so the scale range is the single value 100 until one
        /// bound is changed.
        /// </summary>
        public float MinScale { get; set; } = 100;

        public float MaxScale { get; set; } = 100;

        public float ShearAngleVertical { get; set; }

        public float ShearAngleHorizontal { get; set; }

        public float Noise { get; set; } = 2;

        public float Luminance { get; set; } = 4;

        public int Blur { get; set; }

        public int Iterations { get; set; } = 100;

        /// <summary>
        /// These three nullable limits start as null, meaning that stopping condition is not set.
        /// </summary>
        public int? MaximumIterationsWithoutImprovement { get; set; }

        public int? MaximumTimeInMinutes { get; set; }

        public float? TargetValidationScore { get; set; }

        public int Device { get; set; } = 0;
    }

    class IsPercentAttribute : Attribute
    {
        public IsPercentAttribute()
        {
        }
    }

    class ScaleIntAttribute : Attribute
    {
        public int Scale { get; set; }

        public ScaleIntAttribute(int scale)
        {
            Scale = scale;
        }
    }
}
