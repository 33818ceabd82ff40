/*
 * Carries a Rectangle2D as training object data, which RectangleObject.InitFromTrainingObjectData
 * copies into a RectangleObject.
 */
using BravaRex;

namespace TallaRo.Data.Dialogs.DeepLearning.Config
{
    public class RectangleObjectData : TrainingObjectData
    {
        public Rectangle2D Rectangle { get; set; }

        public RectangleObjectData()
        { }

        public RectangleObjectData(Rectangle2D rectangle)
        {
            Rectangle = rectangle;
        }
    }
}
