/*
 * A training object located by a 2D rectangle; it can copy itself, take its rectangle from
 * RectangleObjectData and test whether a point lies inside.
 */
using BravaRex;
using BravaRexKit;

namespace TallaRo.Data.Dialogs.DeepLearning.Config
{
    public class RectangleObject : TrainingObject
    {
        public Rectangle2D Rectangle { get; set; }

        public override TrainingObject Clone()
        {
            return new RectangleObject()
            {
                Rectangle = this.Rectangle,
                Class = this.Class,
                Score = this.Score,
                Parent = this.Parent
            };
        }

        public override void InitFromTrainingObjectData(TrainingObjectData data)
        {
            // Any other data type leaves Rectangle as it was.
            if (data is RectangleObjectData rectObjectData)
            {
                Rectangle = rectObjectData.Rectangle;
            }
        }

        internal override bool ContainsPoint(float x, float y)
        {
            // The containment test is delegated to SELRIREN, and its out flag is the result.
            SELRIREN.TestPointInRectangle(new Point2D(x, y), Rectangle, out bool contains);
            return contains;
        }
    }
}
