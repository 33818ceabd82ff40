/*
 * Exposes the start button as the only custom control this provider returns.
 */
using System;

namespace HMI.DeepLearning
{
    public class HmiControlsProvider : IUserHMIControlsProvider
    {
        public Type[] GetCustomControlTypes()
        {
            return new Type[] { typeof(DeepLearningStartButton) };
        }
    }
}
