/*
 * Generates code for a block that performs one operation on a global queue: flush, size, push,
 * pop, peek, or a timed try-pop or try-peek. ProcessConnections first rejects in-place connections
 * on every port and then hands the instance's ports to a QueuePortsProcessor. The method chosen by
 * the access kind pulls the ports it needs by name, binds their expressions, and builds a single
 * core call node. A port left unpulled makes the final verification fail, and property reads are
 * generated after that. GetQueueDesc resolves the queue in this module or, for a public queue of
 * another participating module, records a dependency on that module.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using WelreVio.Program;
using Amr;

namespace WelreVio.CodeGeneration
{
    /// <summary>
    /// Represents a code node for global queue access filter (AVScript Global Queue Access block or filter).
    /// </summary>
    class GlobalQueueAccessNode : CodeNode
    {
        readonly FilterInstance instance;
        /// <summary>
        /// Checked in the constructor to be a QueueAccessRepoItem with a queue assigned, so later
        /// code uses desc.Queue without null checks.
        /// </summary>
        readonly QueueAccessRepoItem desc;
        //helper objects
        CodeNode coreNode;
        /// <summary>
        /// Stays null when the filter has no properties.
        /// </summary>
        CodeNode propertiesRead;

        public GlobalQueueAccessNode(FilterInstance instance, CodeNode parent)
            : base(parent)
        {
            if (instance == null)
                throw new ArgumentNullException("instance");
            this.instance = instance;
            desc = instance.FilterType as QueueAccessRepoItem;
            if (desc == null)
                throw new CodeGenException("Invalid filter instance definition for global queue access node.");
            if (desc.Queue == null)
                throw new CodeGenException("Queue access block has no queue assigned to it.");
        }

        /// <summary>
        /// Children are reported in emission order: the core call, then the property reads.
        /// </summary>
        public override IEnumerable<CodeNode> Children
        {
            get
            {
                if (coreNode != null) yield return coreNode;
                if (propertiesRead != null) yield return propertiesRead;
            }
        }

        /// <summary>
        /// Returns the GlobalQueue descriptor owned by the module that declares the queue, so
        /// cross-module access uses that module's variable name.
        /// </summary>
        GlobalQueue GetQueueDesc()
        {
            QueuePort queue = desc.Queue;

            ModuleNode currentModule = GetModuleScope();

            if (queue.ParentModule != currentModule.Module)
            {
                // The owning module is looked up through this module's parent, and a null result
                // means it does not participate in code generation.
                ModuleNode queueParentNode = currentModule.Parent.FindModule(queue.ParentModule);
                if (queueParentNode == null)
                {
                    //destination module does not participate in the code generation
                    throw new CodeGenException(string.Format("Module \"{0}\" is unable to access global queue \"{1}\". " +
                        "Destination module \"{2}\" does not participate in code generation.",
                        currentModule.Module.Name, queue.FullLocationDescription, queue.ParentModule.Name));
                }
                // Only public queues have an extern declaration, so private queues of other
                // modules are rejected.
                if (queue.Access != GlobalParameterAccess.Public)
                {
                    //private queue can't be accessible from the other module
                    throw new CodeGenException(string.Format("Module \"{0}\" is unable to access global queue \"{1}\". " +
                        "Destination private queue is not accessible.",
                        currentModule.Module.Name, queue.FullLocationDescription));
                }
                //introduce dependency
                currentModule.AddDependantModule(queueParentNode, ModuleNode.ModuleDependencyFlags.Private);
                //return global queue description for the queue in the destination module
                return queueParentNode.GetGlobalQueue(queue);
            }

            // A queue of the current module needs no dependency and no access check.
            return currentModule.GetGlobalQueue(queue);
        }

        /// <summary>
        /// Binds the integer output "outSize" to a variable and assigns it the result of the
        /// queue's Size call.
        /// </summary>
        void ProcessSize(QueuePortsProcessor pp)
        {
            PinDataType outType = PinDataType.IntegerType;

            Expression result = pp.PullSimpleOutputVariable("outSize", outType);

            coreNode = new QueueFunctionCallNode("Size", GetQueueDesc(), this, result);
        }

        /// <summary>
        /// Pushes the "inValue" input. The overflow control input and the "outOverflow" result
        /// decide between the short Push call and the full call with timeout and action.
        /// </summary>
        void ProcessPush(QueuePortsProcessor pp)
        {
            GlobalQueue queue = GetQueueDesc();

            //get input
            Expression itemValue = pp.PullSimpleInputSource("inValue", queue.ItemType);

            //overflow control input
            FilterInstanceInput overflowControlInput = pp.PullInput("inOverflowControl");
            // Null when the overflow output is neither connected nor read by a property.
            Expression resultOverflow = pp.PullConnectedOutputVariable("outOverflow", PinDataType.BoolType);

            // With no control connected, a nil default and an unused overflow result, this emits
            // just "q.Push(value);" with no assignment.
            if (!overflowControlInput.IsConnected && overflowControlInput.DefaultData.IsNil && resultOverflow == null)
            {
                //use simple call
                coreNode = new QueueFunctionCallNode("Push", queue, this, null, itemValue);
                return;
            }

            //use full call
            if (!overflowControlInput.IsConnected && !overflowControlInput.DefaultData.IsNil)
            {
                //use default data by deconstructing optional structure
                Amr.Struct decontrolDesc = overflowControlInput.DefaultData.asOptional().Value.asStruct();
                // The default control is an optional wrapping a structure with exactly two fields;
                // its Timeout and Action fields become constants passed after the item.
                if (decontrolDesc.FieldCount != 2)
                    throw new CodeGenException("QueueOverflowControl structure has unexpected number of fields.");
                Expression timeoutValue = pp.ConnectionState.CreateConst(decontrolDesc["Timeout"], null);
                Expression actionValue = pp.ConnectionState.CreateConst(decontrolDesc["Action"], null);
                coreNode = new QueueFunctionCallNode("Push", queue, this, resultOverflow, itemValue, timeoutValue, actionValue);
            }
            else
            {
                //Use external value or connection
                //this uses the fact that QueueOverflowControl external value is to be given as pointer to the structure!
                coreNode = new QueueFunctionCallNode("Push", queue, this, resultOverflow, itemValue,
                    pp.PullSimpleInputSource(overflowControlInput, new PinDataType("QueueOverflowControl*")));
            }
        }

        /// <summary>
        /// Handles both Pop and Peek, which differ only in the queue function named in the call.
        /// </summary>
        void ProcessPop(QueuePortsProcessor pp, string functionName)
        {
            GlobalQueue queue = GetQueueDesc();

            //result
            FilterInstanceOutput resultOutput = pp.PullOutput("outValue");

            //if the result is not used then the call is emited without local storage for result
            if (!pp.IsOutputUsed(resultOutput))
            {
                // An unused result still needs the call for its effect on the queue, so it is
                // emitted with no assignment.
                coreNode = new QueueFunctionCallNode(functionName, queue, this, null);
                return;
            }

            // Lightweight items are returned by value into a plain local variable of the item
            // type.
            if (queue.IsSimpleType)
            {
                //local simple variable
                Expression resultVariable = pp.PullSimpleOutputVariable(resultOutput, queue.ItemType);
                coreNode = new QueueFunctionCallNode(functionName, queue, this, resultVariable);
            }
            else
            {
                //pop to local variable of modifictaion reference lock
                QueueRefLockFunctionCallNode functionNode =
                    new QueueRefLockFunctionCallNode(functionName, false, queue, this);
                // Complex items are not copied: the output is bound to the lock variable's "Get()"
                // call, and the variable name is chosen later in ProcessNames.
                QueueItemDerefExpression derefExpr = new QueueItemDerefExpression(functionNode);
                coreNode = functionNode;
                pp.SetOutputDataSource(resultOutput, derefExpr);
            }
        }

        /// <summary>
        /// Handles TryPop and TryPeek, whose output is the item type made conditional.
        /// </summary>
        void ProcessPopTimeout(QueuePortsProcessor pp, string functionName)
        {
            GlobalQueue queue = GetQueueDesc();

            //result
            Expression resultSuccess = pp.PullConnectedOutputVariable("outSuccess", PinDataType.BoolType);

            //timeout
            Expression timeoutValue = pp.PullSimpleInputSource("inTimeout", PinDataType.IntegerType);

            //can not use conditional pop on optional queue - type collision
            if (queue.ItemType.IsOptional)
                throw new CodeGenException(string.Format("Unable to perform conditional pop operation on queue with item type \"{0}\". Types conditional and optional modifiers collision.", queue.ItemType));

            // For lightweight items the call becomes "success = q.TryPop(timeout, value);", or
            // drops "success =" when the success output is unused.
            if (queue.IsSimpleType)
            {
                //local simple variable
                Expression resultValue = pp.PullSimpleOutputVariable("outValue", queue.ItemType.MakeConditionalType());
                coreNode = new QueueFunctionCallNode(functionName, queue, this, resultSuccess, timeoutValue, resultValue);
            }
            else
            {
                //pop to local variable of modificable item reference
                FilterInstanceOutput resultPort = pp.PullOutput("outValue");
                // Arguments are the timeout, then the success variable only when that output is
                // used. For queue q this emits roughly "avs::GlobalQueueCndRef< T >
                // qItemRef(q.TryPop(timeout, success));".
                Expression[] args = (resultSuccess != null) ? new Expression[2] { timeoutValue, resultSuccess } : new Expression[1] { timeoutValue };
                QueueRefLockFunctionCallNode functionNode =
                    new QueueRefLockFunctionCallNode(functionName, true, queue, this, args);
                QueueItemDerefExpression derefExpr = new QueueItemDerefExpression(functionNode);
                coreNode = functionNode;
                pp.SetOutputDataSource(resultPort, derefExpr);
            }
        }

        public override void ProcessConnections(ConnectionsState state)
        {
            //need to check if the inputs and the corresponding outputs are not inplace one way connection
            foreach (FilterInstanceInput input in instance.Inputs)
            {
                if (state.InplaceMap.FindInplaceSibling(input) != null)
                    throw new InplaceProcessingException(input);
            }
            foreach (FilterInstanceOutput output in instance.Outputs)
            {
                if (state.InplaceMap.FindInplaceSibling(output) != null)
                    throw new InplaceProcessingException(output);
            }

            //call inner filter instance
            QueuePortsProcessor pp = new QueuePortsProcessor(instance, state, this);
            // Any CodeGenException from port processing is rethrown with the filter's location
            // prefixed, keeping the original as the inner exception.
            try
            {
                switch (desc.AccessKind)
                {
                    // Flush takes no ports, so the verification below requires such an instance to
                    // have no inputs and no non-virtual outputs.
                    case QueueAccessKind.Flush:
                        //flush(inputq)
                        coreNode = new QueueFunctionCallNode("Flush", GetQueueDesc(), this, null);
                        break;
                    case QueueAccessKind.Size:
                        //inputq.size() => outsize
                        ProcessSize(pp);
                        break;
                    case QueueAccessKind.Push:
                        //inputq.push( item, control ) => ok
                        ProcessPush(pp);
                        break;
                    case QueueAccessKind.Pop:
                        //inputq.pop() => item
                        ProcessPop(pp, "Pop");
                        break;
                    case QueueAccessKind.Peek:
                        //inputq.peek() => item
                        ProcessPop(pp, "Peek");
                        break;
                    case QueueAccessKind.Pop_Timeout:
                        //inputq.pop(timeout) => optional item
                        ProcessPopTimeout(pp, "TryPop");
                        break;
                    case QueueAccessKind.Peek_Timeout:
                        //inputq.peek(timeout) => optional item
                        ProcessPopTimeout(pp, "TryPeek");
                        break;
                    default:
                        //can not happen
                        throw new CodeGenException(string.Format("Unknown queue access kind: {0}.", desc.AccessKind));
                }
                // Throws if any input, or any non-virtual output, was not pulled by the handler
                // above.
                pp.DoFinalVerify();
                //properties
                propertiesRead = pp.GeneratePropertyReads();
            }
            catch (CodeGenException cge)
            {
                throw new CodeGenException(string.Format("Unable to process queue access filter \"{0}\". {1}", instance.FullLocationDescription, cge.Message), cge);
            }
        }

        public override void Emit(CodeBuilder code)
        {
            // A null core node means ProcessConnections did not complete, so nothing can be
            // emitted.
            if (coreNode == null)
                throw new CodeGenException(string.Format("Unable to emit global queue access node \"{0}\". Node code was not properly generated.",
                    instance.FullLocationDescription));

            // With debug comments on, a structuring pause and a comment naming the block, access
            // kind and queue precede the call.
            if (Settings.EmitDebugComments)
            {
                code.AppendStructuringPause();
                code.AppendCommentLines(string.Format("Queue Access \"{0}\", Kind: {1}, Queue: {2}",
                    instance.ShortLocationDescription, desc.AccessKind, desc.Queue.FullLocationDescription));
            }

            coreNode.Emit(code);

            // Property reads come after the core call because they read the values that call
            // produced.
            if (propertiesRead != null)
                propertiesRead.Emit(code);
        }
    }
}
