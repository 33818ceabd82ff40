using System;
using System.Linq;

using WelreVio.Program;
using Amr;

namespace WelreVio.CodeGeneration
{
    /// <summary>
    /// Represents a code node for calling a queue member function.
    /// </summary>
    abstract class BaseQueueFunctionNode : CodeNode
    {
        readonly string name;
        readonly Expression[] args;

        protected readonly GlobalQueue queue;

        /// <summary>
        /// Creates the instance of the CodeNode for the call of the queue function node.
        /// </summary>
        /// <param name="name">Name of the queue function.</param>
        /// <param name="queue">Descriptor of the queue variable.</param>
        /// <param name="parent">Structure parent node.</param>
        /// <param name="args">Local value arguments.</param>
        public BaseQueueFunctionNode(string name, GlobalQueue queue, CodeNode parent, params Expression[] args)
            : base(parent)
        {
            if (string.IsNullOrEmpty(name))
                throw new ArgumentNullException("name");
            if (queue == null)
                throw new ArgumentNullException("queue");

            this.name = name;
            this.args = args;
            this.queue = queue;

            // Every argument records this node as a consumer, so the value stays available until
            // the call is made.
            if (args != null)
                foreach (Expression arg in args)
                    arg.AddConsumer(this);
        }

        protected string EmitFunctionCall()
        {
            string strArgs;
            if (args == null || args.Length == 0)
                strArgs = string.Empty;
            else
                strArgs = string.Join(", ", args.Select(delegate(Expression a) { return a.EmitExpression(); }));
            // Example: queue "q", name "Push" and args "a" and "b" give "q.Push(a, b)".
            return string.Format("{0}.{1}({2})", queue.Name, name, strArgs);
        }
    }

    sealed class QueueFunctionCallNode : BaseQueueFunctionNode
    {
        readonly Expression result;

        /// <summary>
        /// Creates the instance of the CodeNode for the call of the queue function node.
        /// </summary>
        /// <param name="name">Name of the queue function.</param>
        /// <param name="queue">Descriptor of the queue variable.</param>
        /// <param name="parent">Structure parent node.</param>
        /// <param name="result">Usually variable for assigning the return value of the function. Can be null. </param>
        /// <param name="args">Local value arguments.</param>
        public QueueFunctionCallNode(string name, GlobalQueue queue, CodeNode parent, Expression result, params Expression[] args)
            : base(name, queue, parent, args)
        {
            this.result = result;
            if (result != null)
            {
                // The call result is written with "=", so the target must be an l-value.
                if (!result.IsAssignable)
                    throw new CodeGenException("Unable to assign a result of queue operation to specified variable. Destination expression is not an assignable l-value.");
                result.AddConsumer(this);
            }
        }

        public override void Emit(CodeBuilder code)
        {
            if (result == null)
                code.AppendCodeLine(CodeClass.Normal, "{0};", EmitFunctionCall());
            else
                code.AppendCodeLine(CodeClass.Normal, "{0} = {1};", result.EmitExpression(), EmitFunctionCall());
        }
    }

    sealed class QueueRefLockFunctionCallNode : BaseQueueFunctionNode
    {
        readonly bool conditionalRef;
        string refVariableName;

        /// <summary>
        /// Creates the instance of the CodeNode for the call of the queue function node.
        /// </summary>
        /// <param name="name">Name of the queue function.</param>
        /// <param name="queue">Descriptor of the queue variable.</param>
        /// <param name="conditional">If conditional ref lock instance is instantiated.</param>
        /// <param name="parent">Structure parent node.</param>
        /// <param name="args">Local value arguments.</param>
        public QueueRefLockFunctionCallNode(string name, bool conditional, GlobalQueue queue, CodeNode parent, params Expression[] args)
            : base(name, queue, parent, args)
        {
            this.conditionalRef = conditional;
        }

        public string RefVariableName
        {
            get
            {
                // The name exists only after ProcessNames, so calling Emit or EmitExpression
                // earlier throws.
                if (string.IsNullOrEmpty(refVariableName))
                    throw new CodeGenException("Variable name for global queue item lock is not generated.");
                return refVariableName;
            }
        }

        public PinDataType QueueItemType
        {
            get
            {
                // Conditional locks from TryPop and TryPeek expose the conditional form of the
                // item type.
                if (conditionalRef)
                    return queue.ItemType.MakeConditionalType();
                return queue.ItemType;
            }
        }

        public override void ProcessNames(NameScope scope)
        {
            // The name is reserved in the node's scope, so two locks on the same queue get
            // different variables.
            refVariableName = scope.GenerateUniqueName(queue.Name + "ItemRef", true);
            scope.ReserveName(refVariableName);
        }

        public override void Emit(CodeBuilder code)
        {
            // The lock variable is built from the call's result and lives until the end of the C++
            // block.
            code.AppendCodeLine(CodeClass.Normal, "avs::{0}< {1} > {2}({3});",
                conditionalRef ? "GlobalQueueCndRef" : "GlobalQueueRef",
                TypesTranslator.GetCppTypeName(queue.ItemType), RefVariableName,
                EmitFunctionCall());
        }
    }

    /// <summary>
    /// Holds the result of the GlobalQueueRef pop
    /// </summary>
    class QueueItemDerefExpression : Expression
    {
        readonly QueueRefLockFunctionCallNode refLockNode;

        public QueueItemDerefExpression(QueueRefLockFunctionCallNode refLockNode)
            : base(refLockNode.QueueItemType, refLockNode.Parent)
        {
            if (refLockNode == null)
                throw new ArgumentNullException("refLockNode");
            this.refLockNode = refLockNode;
        }

        public override void AddConsumer(StructureNode node)
        {
            // The reference is valid only while the lock variable is in scope, so consumers must
            // sit inside the lock's block.
            if (!ParentScope.GetBlockScope().IsParentOf(node))
                throw new CodeGenException("Unable to access locked queue item reference outside of the parent scope.");
            //we must not set the dependency - the node is solved with functional structure node
        }

        /// <summary>
        /// This is read-only: writing it would mean writing through the lock into the queue item.
        /// </summary>
        public override bool IsAssignable { get { return false; } }

        public override string EmitExpression()
        {
            return string.Format("{0}.Get()", refLockNode.RefVariableName);
        }
    }
}
