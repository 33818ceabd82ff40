/*
 * Groups the labelled objects on one image, pairing each object's data with its training class,
 * and adds a rectangle-specific variant.
 */
using TallaRo.Data.Dialogs.DeepLearning.Config.Common;
using System.Collections.Generic;

namespace TallaRo.Data.Dialogs.DeepLearning.Config
{
    public class ImageWithObjects<T> : CommonElementData
    {
        /// <summary>
        /// Getter-only reference; pairs accumulate in insertion order through AddObject.
        /// </summary>
        public List<ClassObjectsPair<T>> ObjectsList { get; } = new List<ClassObjectsPair<T>>();

        public ImageWithObjects(string path) : base(path)
        { }

        /// <summary>
        /// Takes the data first but builds the pair class-first, matching the pair constructor.
        /// </summary>
        public void AddObject(T data, TrainingClass @class)
        {
            ObjectsList.Add(new ClassObjectsPair<T>(@class, data));
        }

        public class ClassObjectsPair<T2>
        {
            public TrainingClass Class { get; set; }
            public T2 Data { get; set; }

            public ClassObjectsPair(TrainingClass @class, T2 data)
            {
                Class = @class;
                Data = data;
            }
        }
    }

    public class ImageWithRectangles : ImageWithObjects<RectangleObjectData>
    {
        public ImageWithRectangles(string path) : base(path)
        { }
    }
}
