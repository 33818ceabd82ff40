using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Runtime.InteropServices;
using System.Threading;

namespace TallaRo.Runtime
{
	/// <summary>
	/// Provides a simple way to send a notification to worker thread and wait until it has
	/// been processed.
	/// </summary>
	/// <remarks>
	/// It is assumed that there is single notifying thread and single worker thread.
	/// The manager solves the problem of notifications beings sent to thread that is "busy",
	/// that is: inside modal window or processing some windows messages.
	/// </remarks>
	class ThreadNotificationManager : IDisposable
	{
		private class NotificationSlot : IDisposable
		{
            private ManualResetEvent finishEvent;
			private object arg;

            public object Arg
            {
                get { return arg; }
            }

			public void Dispose()
			{
				arg = null;
				if (finishEvent != null)
				{
					finishEvent.Dispose();
					finishEvent = null;
				}
			}

            /// <summary>
            /// Reuses the event of a pooled slot, resetting it so Wait blocks until the next
            /// NotifyEnd.
            /// </summary>
            public void Init(object arg)
            {
                this.arg = arg;
                if (finishEvent == null)
                    finishEvent = new ManualResetEvent(false);
                else
                    finishEvent.Reset();
            }

            public void NotifyEnd()
            {
                finishEvent.Set();
            }

            public void Wait()
            {
                finishEvent.WaitOne();
            }
        }

        const int BaseNotificationsLimit = 30;
		private static int messageId = 0;
		
		private readonly object managerLock;
		private readonly Stack<NotificationSlot> freeSlots;
		private readonly Queue<NotificationSlot> notifications;
		private readonly IntPtr targetWidthHandle;
		private readonly NotificationCallbackHandler notificationCallback;

		private int numProcessedNotifications;
		private bool timerActive;
		private volatile bool notificationsPending;
		private volatile bool notificationPosted;

		const int WM_ENTERIDLE = 0x0121;
		const int WM_TIMER = 0x0113;

		[DllImport("user32.dll", CharSet = CharSet.Auto)]
		private static extern int RegisterWindowMessage(string msg);
		[DllImport("user32.dll", CharSet = CharSet.Auto)]
		private static extern bool PostMessage(IntPtr hwnd, int msg, IntPtr wparam, IntPtr lparam);
		[DllImport("user32.dll", CharSet = CharSet.Auto)]
		private static extern UIntPtr SetTimer(IntPtr hWnd, UIntPtr nIDEvent, uint uElapse, IntPtr lpTimerFunc);
		[DllImport("user32.dll", CharSet = CharSet.Auto)]
		private static extern bool KillTimer(IntPtr hWnd, UIntPtr uIDEvent);

		/// <summary>
		/// Constructs ThreadNotificationManager.
		/// </summary>
		/// <param name="targetWidthHandle">The handle of the window that receives window messages and executes notification callbacks.</param>
		/// <param name="notificationCallback">The delegate to be invoked when a notification is processed.</param>
		public ThreadNotificationManager(IntPtr targetWidthHandle, NotificationCallbackHandler notificationCallback)
		{
			if (targetWidthHandle == IntPtr.Zero)
				throw new System.ArgumentException("Invalid notification target handle.");
			if (notificationCallback == null)
				throw new System.ArgumentNullException("notificationCallback");


			// The registered id is shared by all instances; RegisterWindowMessage returns the same
			// id for the same string within the session.
			if (messageId == 0)
				messageId = RegisterWindowMessage("AVE_ExecutionWorker_Callback");

			this.managerLock = new object();
			this.freeSlots = new Stack<NotificationSlot>();
			this.notifications = new Queue<NotificationSlot>();
			this.targetWidthHandle = targetWidthHandle;
			this.notificationCallback = notificationCallback;
			this.numProcessedNotifications = 0;
			this.timerActive = false;
			this.notificationsPending = false;
			this.notificationPosted = false;

			Application.Idle += Application_Idle;
			ZENLEVIO.Common.Win32IdleDetector.ForegroundIdle += ForegroundThread_Idle;
		}

		/// <summary>
		/// Disposes resources allocated to the instance.
		/// </summary>
		public void Dispose()
		{
			Application.Idle -= Application_Idle;
			ZENLEVIO.Common.Win32IdleDetector.ForegroundIdle -= ForegroundThread_Idle;

			// Only free slots are disposed; slots still queued or being waited on are left alone.
			lock (managerLock)
			{
				while (freeSlots.Count > 0)
					freeSlots.Pop().Dispose();
			}
		}

		private void PostNotification()
		{
			notificationPosted = true;
			PostMessage(targetWidthHandle, messageId, IntPtr.Zero, IntPtr.Zero);
		}

		/// <summary>
		/// Sends notification to the worker thread and blocks the notifying thread until it has been processed.
		/// </summary>
		/// <param name="arg">data to be send to worker thread.</param>
		public void SendNotification(object arg)
		{
			NotificationSlot slot;
			
			lock(managerLock)
			{
				if (freeSlots.Count > 0)
					slot = freeSlots.Pop();
				else
					slot = new NotificationSlot();
                slot.Init(arg);
                notifications.Enqueue(slot);
				// Only one message is posted per batch; later sends while pending rely on that
				// message or on idle processing to drain them.
				if (!notificationsPending)
				{
					notificationsPending = true;
					PostNotification();
				}
            }
            // Waits outside the lock; the slot goes back to the pool only after the worker has
            // signalled it, so Init never resets an event someone is still waiting on.
            slot.Wait();
            lock (managerLock)
            {
                freeSlots.Push(slot);
            }
		}

        /// <summary>
        /// Runs callbacks outside the lock so a callback that sends or waits cannot deadlock with
        /// SendNotification. Returns true when it stopped at the limit with notifications still
        /// queued, false when the queue became empty.
        /// </summary>
        private bool ProcessNotificationsImpl(int maxNotifications)
        {
            NotificationSlot slot;

            while (true)
            {
                lock (managerLock)
                {
                    if (notifications.Count == 0)
                    {
                        // Cleared under the lock while the queue is empty, so the next
                        // SendNotification sees false and posts a fresh message.
                        notificationsPending = false;
                        return false;
                    }
                    // The count is not reset here, so it caps the work done across all calls until
                    // ProcessOnIdle or ForegroundThread_Idle clears it, keeping one message pump
                    // turn from running a long burst.
                    if (numProcessedNotifications >= maxNotifications)
                        return true;
                    slot = notifications.Dequeue();
                    ++numProcessedNotifications;
                }
                try
                {
                    notificationCallback(slot.Arg);
                }
                finally
                {
                    slot.NotifyEnd();
                }
            }
        }

        /// <remarks>
		/// This method is thread safe.
		/// </remarks>
		public void ProcessNotifications()
        {
            ProcessNotificationsImpl(BaseNotificationsLimit);
        }

		/// <remarks>
		/// This method is thread safe.
		/// </remarks>
		public void FlushNotifications()
		{
			ProcessNotificationsImpl(2500);
		}

		private void ProcessOnIdle()
		{
			if (notificationsPending)
			{
                // More items remain past the limit, so another message is posted to continue on a
                // later pump turn instead of blocking the window.
                if (ProcessNotificationsImpl(60))
					PostNotification();
			}
			// Resets the per-turn limit once the window is idle, giving the next batch a fresh
			// budget.
			if (numProcessedNotifications != 0)
				numProcessedNotifications = 0;
		}

		private void Application_Idle(object sender, EventArgs e)
		{
			ProcessOnIdle();
		}

		private void ForegroundThread_Idle()
		{
			if (notificationsPending)
			{
				if (numProcessedNotifications != 0)
					numProcessedNotifications = 0;

				// Reposts only if no message is already in flight, so a thread busy in a modal
				// loop is nudged without flooding its queue.
				if (!notificationPosted)
					PostNotification();
			}
		}
		/// <summary>
		/// Checks if window message should cause this instance to process notification queue.
		/// </summary>
		/// <param name="m">Window message that has been processed by target window</param>
		/// <returns>True if the message indicates that target window is ready to process notifications, false otherwise</returns>
		public bool ProcessTargetWindowMessage(ref Message m)
		{
			if (m.Msg == messageId)
			{
				// Cleared before processing so a notification sent during the callbacks can post a
				// new message.
				notificationPosted = false;
				ProcessNotifications();
				return true;
			}
			// WM_ENTERIDLE arrives while a modal dialog or menu runs and WM_TIMER from Start, so
			// notifications are still served when Application.Idle does not fire.
			if (m.Msg == WM_ENTERIDLE || m.Msg == WM_TIMER)
				ProcessOnIdle();
			return false;
		}

		/// <summary>
		/// Setup periodic idle to process notifications. 
		/// </summary>
		/// <remarks>This uses timer, so it is less efficient than using Application.Idle,
		/// but refreshes notification queue more often.
		/// </remarks>
		public void Start()
		{
			if (!timerActive)
			{
				// A 55 ms timer on the target window with id 0; timerActive is set only when
				// SetTimer succeeds, so Stop kills only a timer that exists.
				if (SetTimer(targetWidthHandle, UIntPtr.Zero, 55, IntPtr.Zero) != UIntPtr.Zero)
					timerActive = true;
			}
		}

		/// <summary>
		/// Stops periodically processing notification
		/// </summary>
		public void Stop()
		{
			if (timerActive)
			{
				timerActive = false;
				KillTimer(targetWidthHandle, UIntPtr.Zero);
			}
		}

		/// <summary>
		/// A delegate type for notification callback function.
		/// </summary>
		/// <param name="arg">Notification argument</param>
		public delegate void NotificationCallbackHandler(object arg);
	}
}
