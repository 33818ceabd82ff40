using ZENLEVIO.Common;
using static ZENLEVIO.Common.Executor;
using System;
using System.Diagnostics;
using System.Linq;
namespace WelreVio.Program
{
    /// <summary>
    /// Represents the result of instance execution.
    /// </summary>
    [DebuggerDisplay("Result = {Status.ToString()}, Empty={this==Empty}")]
    public struct InstanceExecutionResult : IEquatable<InstanceExecutionResult>
    {
        /// <summary>
        /// Gets current instance execution status.
        /// </summary>
        public readonly ItemStatus Status;
        /// <summary>
        /// Gets the number of instance executions during last run
        /// on array executor. If instances were executed in normal mode,
        /// returns -1.
        /// </summary>
        public readonly int ArrayExecutionCount;
        /// <summary>
        /// Gets information whether the instance result has passed or not.
        /// If no information is available, returns null.
        /// </summary>
        public readonly bool? Passed;
        /// <summary>
        /// Gets true if instance has been executed.
        /// </summary>
        public bool Executed
        {
            // Only the Done status counts as executed. Every other status, including Neutral in
            // Empty, reports false.
            get { return Status == ItemStatus.ACTIVE; }
        }
        public InstanceExecutionResult(ItemStatus status, int arrayExecutionCount, bool? passed)
        {
            Status = status;
            ArrayExecutionCount = arrayExecutionCount;
            Passed = passed;
        }
        /// <summary>
        /// Empty instance execution result.
        /// </summary>
        public static readonly InstanceExecutionResult Empty = new InstanceExecutionResult(ItemStatus.UNKNOWN_STATUS, -1, null);
        /// <summary>
        /// Constructs instance execution result from raw executor pointer.
        /// </summary>
        public static InstanceExecutionResult FromExecutor(IntPtr instancePtr, bool inArrayMode, bool checkIsPassed, int executorId = -1)
        {
            // A null executor pointer yields Empty rather than an error.
            if (instancePtr == IntPtr.Zero)
                return InstanceExecutionResult.Empty;
            bool? passed = null;
            if (checkIsPassed)
            {
                // The executor's answer of 0 means failed and 1 means passed. Any other value
                // means no pass information is available.
                switch (Executor.GetIsPassed(instancePtr, executorId))
                {
                    case 0: passed = false; break;
                    case 1: passed = true; break;
                    default: passed = null; break;
                }
            }
            // Outside array mode the count is always -1, which matches the value used in Empty.
            return new InstanceExecutionResult(Executor.GetStatus(instancePtr, executorId), inArrayMode ? Executor.GetArrayModeCount(instancePtr, executorId) : -1, passed);
        }
        /// <summary>
        /// The hash uses the same three fields as the equality check, so results that compare equal
        /// also hash equal.
        /// </summary>
        public override int GetHashCode()
        {
            return Status.GetHashCode() ^ ArrayExecutionCount.GetHashCode() ^ Passed.GetHashCode();
        }
        public override bool Equals(object obj)
        {
            if (obj is InstanceExecutionResult)
            {
                var other = (InstanceExecutionResult)obj;
                return Equals(other);
            }
            return false;
        }
        public bool Equals(InstanceExecutionResult other)
        {
            return this == other;
        }
        public static bool operator ==(InstanceExecutionResult a, InstanceExecutionResult b)
        {
            return a.Status == b.Status && a.ArrayExecutionCount == b.ArrayExecutionCount && a.Passed == b.Passed;
        }
        public static bool operator !=(InstanceExecutionResult a, InstanceExecutionResult b)
        {
            return a.Status != b.Status || a.ArrayExecutionCount != b.ArrayExecutionCount || a.Passed != b.Passed;
        }
    }
}
