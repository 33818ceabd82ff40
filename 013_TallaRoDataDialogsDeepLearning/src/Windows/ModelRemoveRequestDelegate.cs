/*
 * Delegate taking model names plus a ref bool that the handler can read and overwrite for the
 * caller.
 */
using System.Collections.Generic;

namespace TallaRo.Data.Dialogs.DeepLearning.Windows
{
    public delegate void ModelRemoveRequestDelegate(List<string> names, ref bool success);
}
