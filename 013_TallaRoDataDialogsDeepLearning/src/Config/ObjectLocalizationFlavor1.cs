/*
 * Stores settings for the locate_objects_1 flavor, defaulting network depth to 3, detail level to
 * 2 and both shear angles to 0.
 */
using TallaRo.Data.Dialogs.DeepLearning.Config.Common;

namespace TallaRo.Data.Dialogs.DeepLearning.Config
{
    public class ObjectLocalizationFlavor1 : CommonFlavor
    {
        public override string Name => "locate_objects_1";

        public float Contrast { get; set; }

        public int NetworkDepth = 3;

        public int DetailLevel = 2;

        public float ShearHorizontalAngle = 0.0f;

        public float ShearVerticalAngle = 0.0f;
    }
}
