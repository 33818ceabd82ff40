/*
 * Builds the text shown in confirmation and error dialogs about program problems. Each list
 * builder starts with the caller's intro and writes bullets up to a cap. The rest is summarised
 * with a translated "and N more." line, and the connection and array-sync builders end by asking
 * whether to continue. GetMacrofilterChangeModuleAccessMessage asks the macrofilter which items a
 * new module or access would affect and returns null when none block the change.
 */
using System.Collections.Generic;
using System.Linq;
using System.Text;
using Amr;
using WelreVio.Repository;
using ZENLEVIO.Common;

namespace WelreVio
{
    public static class MessageHelper
    {
        /// <summary>
        /// With 10 connections and the default cap of 8, eight bullets are written, followed by
        /// "and 2 more."
        /// </summary>
        private static string PrepareBrokenConnectionsMessage(IList<Program.Connection> connections,
                                                              string intro, int maxConnectionListed = 8)
        {
            StringBuilder sb = new StringBuilder(intro);
            sb.AppendFormat("\n\n");
            for(int i = 0; i < connections.Count && i < maxConnectionListed; ++i)
                sb.AppendFormat("• {0}\n\n", connections[i].FullLocationDescription);

            if(connections.Count > maxConnectionListed)
                sb.AppendFormat("{0}\n", string.Format(Translator.Tr("and {0} more."), connections.Count - maxConnectionListed));

            sb.AppendLine();
            sb.AppendLine(Translator.Tr("Do you want to continue?"));

            return sb.ToString();
        }

        private static string PrepareArraySyncProblemsMessage(
            IList<ProgramAnalysis.InputsArraySynchronization> arraySyncProblems, string intro,
            int maxProblemsListed = 4, string doYouWantToContinueMessage = null)
        {
            StringBuilder sb = new StringBuilder(intro);
            sb.Append("\n\n");
            for(int i = 0; i < arraySyncProblems.Count && i < maxProblemsListed; ++i)
            {
                var arraySyncProblem = arraySyncProblems[i];
                // Entries already Synchronized write no bullet but still count toward the cap and
                // the remaining total.
                if(arraySyncProblem.SynchronizationState != ProgramAnalysis.ArraysSynchronization.Synchronized)
                    sb.AppendFormat("• {0}\n\n", arraySyncProblem.ProblemLocation);
            }

            if(arraySyncProblems.Count > maxProblemsListed)
                sb.AppendFormat("{0}\n", string.Format(Translator.Tr("and {0} more."), arraySyncProblems.Count - maxProblemsListed));

            sb.AppendLine();
            // A null or empty custom question falls back to the default translated one.
            if(!string.IsNullOrEmpty(doYouWantToContinueMessage))
                sb.AppendLine(doYouWantToContinueMessage);
            else
                sb.AppendLine(Translator.Tr("Do you want to continue?"));

            return sb.ToString();
        }

        public static string GetInvalidItemsMessage(IList<Program.IProgramProblem> invalidItems,
                                                    string intro, bool doubleEndOfLines, int? maxItemsListed = null)
        {
            StringBuilder sb = new StringBuilder();
            sb.Append(intro);
            int counter = 0;
            foreach(Program.IProgramProblem item in invalidItems)
            {
                // Line breaks go before each entry rather than after it, so the text ends without
                // a trailing newline.
                sb.Append("\n");
                if(doubleEndOfLines)
                    sb.Append("\n");

                // With 5 items and maxItemsListed 3, three bullets are written, then the fourth
                // pass writes "and 2 more." and stops. A null limit lists every item.
                if(maxItemsListed != null && counter >= maxItemsListed)
                {
                    sb.Append(string.Format(Translator.Tr("and {0} more."), invalidItems.Count - maxItemsListed));
                    break;
                }

                sb.Append(string.Format("• {0}", item.ProblemDescription + ": " + item.ProblemLocation));
                ++counter;
            }

            return sb.ToString();
        }

        public static string GetMacrofilterChangeModuleAccessMessage(Program.Macrofilter macro, Program.ProgramModule newParentModule, MacroAccess newAccess)
        {
            // If neither the module nor the access changes, nothing can break, so null is returned
            // without querying dependents.
            if(macro.ParentModule == newParentModule && macro.Access == newAccess)
                return null;

            List<Program.Macrofilter> dependentsInstances;
            List<Program.Macrofilter> dependentsPublicMacros;
            List<Program.GlobalParameterBase> dependentsPublicGlobals;
            List<Program.QueuePort> dependentsPublicQueues;

            macro.GetDependentsAfterModuleAccessChange(newParentModule, newAccess, out dependentsInstances, out dependentsPublicMacros,
                                        out dependentsPublicGlobals, out dependentsPublicQueues);

            // Queue dependents produce a message only when the module changes, as SetModule refuses them.
            bool anyDependency = dependentsInstances.Count > 0 || dependentsPublicMacros.Count > 0 || dependentsPublicGlobals.Count > 0 ||
                                 (macro.ParentModule != newParentModule && dependentsPublicQueues.Count > 0);
            // Null signals that no dependency blocks the change. Otherwise each dependent gets its
            // own bullet, grouped by kind.
            if(!anyDependency)
                return null;

            StringBuilder message = new StringBuilder();
            message.AppendLine(Translator.Tr("Unable to change macrofilter parent module or access, because of the following dependencies:")).AppendLine();

            foreach(Program.Macrofilter macrofilter in dependentsInstances)
                message.AppendLine(Translator.Tr("• Used by macrofilter {0} in module {1}.", macrofilter.Name, macrofilter.ParentModule.Name)).AppendLine().AppendLine();

            foreach(Program.Macrofilter macrofilter in dependentsPublicMacros)
                message.AppendLine(Translator.Tr("• Using private macrofilter {0} in module {1}.", macrofilter.Name, macrofilter.ParentModule.Name)).AppendLine().AppendLine();

            foreach(Program.GlobalParameterBase global in dependentsPublicGlobals)
                message.AppendLine(Translator.Tr("• Using private global parameter {0} in module {1}.", global.Name, global.ParentModule.Name)).AppendLine().AppendLine();

            // Queue dependents do not set anyDependency when only the access changes. They are
            // still printed whenever another dependency produced the message.
            foreach(Program.QueuePort queue in dependentsPublicQueues)
                message.AppendLine(Translator.Tr("• Using private queue {0} in module {1}.", queue.Name, queue.ParentModule.Name)).AppendLine().AppendLine();

            return message.ToString();
        }
    }
}
