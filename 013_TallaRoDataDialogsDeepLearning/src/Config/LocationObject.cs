using System;
using BravaRex;

namespace TallaRo.Data.Dialogs.DeepLearning.Config
{
    /// <summary>
    /// A point of a class marked on an image, or found there by the point location tool.
    /// </summary>
    public class LocationObject : TrainingObject
    {
        /// <summary>
        /// Points closer than this (in pixels) count as one.
        /// </summary>
        public const int MinimalDistance = 3;

        public Location Point { get; set; }

        public bool IsTooNear(Location location)
        {
            return Math.Abs(Point.X - location.X) < MinimalDistance && Math.Abs(Point.Y - location.Y) < MinimalDistance;
        }

        public override TrainingObject Clone()
        {
            return new LocationObject
            {
                Point = this.Point,
                Class = this.Class,
                Score = this.Score,
                Parent = this.Parent
            };
        }

        public override void InitFromTrainingObjectData(TrainingObjectData data)
        {
            if (data is LocationObjectData locationData)
            {
                Point = locationData.Location;
            }
        }

        internal override bool ContainsPoint(float x, float y)
        {
            return Math.Abs(Point.X - x) <= MinimalDistance && Math.Abs(Point.Y - y) <= MinimalDistance;
        }
    }

    /// <summary>
    /// The data of a new point: where it is.
    /// </summary>
    public class LocationObjectData : TrainingObjectData
    {
        public Location Location { get; set; }

        public LocationObjectData()
        {
        }

        public LocationObjectData(int x, int y)
        {
            Location = new Location(x, y);
        }
    }
}
