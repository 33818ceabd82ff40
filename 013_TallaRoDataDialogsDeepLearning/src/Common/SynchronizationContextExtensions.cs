using System;
using System.Threading;

namespace Common
{
    /// <summary>
    /// Raises an event's handlers through a synchronization context: Send waits for them, Post
    /// does not. A null handler does nothing; without a context the handlers run on the calling
    /// thread.
    /// </summary>
    public static class SynchronizationContextExtensions
    {
        public static void Send(this SynchronizationContext context, Action action)
        {
            if (action == null)
                return;
            if (context == null)
                action();
            else
                context.Send(s => action(), null);
        }

        public static void Send<T>(this SynchronizationContext context, Action<T> action, T argument)
        {
            if (action == null)
                return;
            if (context == null)
                action(argument);
            else
                context.Send(s => action(argument), null);
        }

        public static void Post(this SynchronizationContext context, Action action)
        {
            if (action == null)
                return;
            if (context == null)
                action();
            else
                context.Post(s => action(), null);
        }

        public static void Post<T>(this SynchronizationContext context, Action<T> action, T argument)
        {
            if (action == null)
                return;
            if (context == null)
                action(argument);
            else
                context.Post(s => action(argument), null);
        }
    }
}
