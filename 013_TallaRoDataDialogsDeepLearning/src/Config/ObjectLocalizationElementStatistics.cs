/*
 * Extends object-detection element statistics with a Trained list of rectangle objects, empty by
 * default.
 */
using System.Collections.Generic;
using BravaRex;

namespace TallaRo.Data.Dialogs.DeepLearning.Config
{
    public class ObjectLocalizationElementStatistics : ObjectDetectionElementStatistics
    {
        public List<RectangleObject> Trained { get; set; } = new List<RectangleObject>();
    }
}
