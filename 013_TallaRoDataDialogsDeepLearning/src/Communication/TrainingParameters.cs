/*
 * Carries what a training run needs: a TrainingConfig and an optional saved training-state file,
 * whose presence alone marks the run as a continuation. It also has a generic event-args type
 * whose Reference a handler can replace.
 */
using System;
using System.IO;
using TallaRo.Data.Dialogs.DeepLearning.Config;

namespace TallaRo.Data.Dialogs.DeepLearning.Communication
{
    public class RefEventArgs<T> : System.EventArgs
    {
        public T Reference { get; set; }
    }
    
    public class TrainingParameters
    {
        public TrainingConfig Config { get; set; }
        public FileInfo TrainingStateToContinue { get; internal set; }
        public bool IsContinuation
        {
            get 
            { 
                return TrainingStateToContinue != null;
            }
        }
    }
}
