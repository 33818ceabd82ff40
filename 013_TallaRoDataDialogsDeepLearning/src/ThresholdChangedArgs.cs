/*
 * Event data that carries two float threshold values, Threshold1 and Threshold2, as settable
 * properties for handlers.
 */
using System;

namespace TallaRo.Data.Dialogs.DeepLearning
{
    internal class ThresholdChangedArgs : EventArgs
    {
        public ThresholdChangedArgs(float t1, float t2)
        {
            this.Threshold1 = t1;
            this.Threshold2 = t2;
        }

        public float Threshold1 { get; set; }
        public float Threshold2 { get; set; }
    }
}
