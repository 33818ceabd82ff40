/*
 * Holds the image augmentation settings as plain mutable properties and writes all eleven of them
 * into a given XML element through AddNode, one child per setting.
 */
using Common;
using System.Xml;

namespace TallaRo.Data.Dialogs.DeepLearning
{
    public class AugmentationParameters
    {
        /// <summary>
        /// MinScale and MaxScale both start at this value, so a fresh instance has a scale range of
        /// a single value.
        /// </summary>
        public const int DEFAULT_SCALE = 100;
        public const int DEFAULT_LUMINANCE = 4;
        public const int DEFAULT_NOISE = 2;

        /// <summary>
        /// Maximal in degrees
        /// </summary>
        public int RotationAngle { get; set; }

        public bool FlipUpDown { get; set; }

        public bool FlipLeftRight { get; set; }

        public int GaussianBlurKernel { get; set; }

        public int Translation { get; set; }

        public int ShearAngleVertical { get; set; }

        public int ShearAngleHorizontal { get; set; }

        public int Noise { get; set; } = DEFAULT_NOISE;

        public int Luminance { get; set; } = DEFAULT_LUMINANCE;

        public int MinScale { get; set; } = DEFAULT_SCALE;

        public int MaxScale { get; set; } = DEFAULT_SCALE;

        /// <summary>
        /// Each name passed to AddNode is spelled the same as its property, and the write order
        /// differs from the declaration order: Noise and Luminance come right after the flips, and
        /// the shear angles come last.
        /// </summary>
        public void Serialize(XmlElement node)
        {
            node.AddNode("RotationAngle", RotationAngle);
            node.AddNode("FlipUpDown", FlipUpDown);
            node.AddNode("FlipLeftRight", FlipLeftRight);
            node.AddNode("Noise", Noise);
            node.AddNode("Luminance", Luminance);
            node.AddNode("GaussianBlurKernel", GaussianBlurKernel);
            node.AddNode("Translation", Translation);
            node.AddNode("MinScale", MinScale);
            node.AddNode("MaxScale", MaxScale);
            node.AddNode("ShearAngleVertical", ShearAngleVertical);
            node.AddNode("ShearAngleHorizontal", ShearAngleHorizontal);
        }
    }
}
