/*
 * Records value changes of HMI editing controls and password panels, and writes them to the
 * console, to a date-patterned log file and to the LogControl event. As an extender provider it
 * lets the designer set per-control LogChanges and LogComment values, which are stored in a
 * dictionary of descriptors. Program load subscribes enabled controls and program unload
 * unsubscribes them. Value changes are debounced through a WinForms timer, so one pending control
 * is logged once its edits settle. State save/load and program start/stop can add plain message
 * entries through the same writers.
 */
using System;
using System.Diagnostics;
using System.Drawing;
using System.Drawing.Design;
using System.ComponentModel;
using System.Windows.Forms;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Serialization;
using System.IO;
using System.Text.RegularExpressions;
using ZENLEVIO.Common;
using HMI;

namespace HMI.Controls
{
	/// <summary>
	/// The extender property names map to the GetLogChanges/SetLogChanges and
	/// GetLogComment/SetLogComment method pairs below.
	/// </summary>
	[ProvideProperty("LogChanges", typeof(Control))]
	[ProvideProperty("LogComment", typeof(Control))]
	[ToolboxBitmap(typeof(Process))]
	[HMITranslatedDescription("Tracks changes in the HMI value editing controls and allows to log the user editing actions.")]
	internal class ChangeLogger: Component, IExtenderProvider, IServiceConsumer
	{
		public class ControlChangeEventArgs: EventArgs
		{
			public string ControlName { get; internal set; }
			public string ControlComment { get; internal set; }
			public string OldValue { get; internal set; }
			public string NewValue { get; internal set; }
			public string UserName { get; internal set; }
			public DateTime ChangeTime { get; internal set; }
			public ControlChangeEventArgs()
			{
			}
		}
		/// <summary>
		/// Per-control settings and runtime state; PrevValue supplies the OldValue of the next log
		/// entry for that control.
		/// </summary>
		private class ItemDesc
		{
			public readonly Control Control;
			public bool Enabled;
			public bool Subscribed;
			public string Comment;
			public string PrevValue;

			public ItemDesc(Control control)
			{
				if (control == null) throw new ArgumentNullException("control");
				Control = control;
				Enabled = false;
				Subscribed = false;
				Comment = string.Empty;
				PrevValue = string.Empty;
			}

			/// <summary>
			/// An entry with no logging flag, no subscription and no comment carries nothing, so
			/// the setters remove it from the dictionary when this is true.
			/// </summary>
			public bool IsEmpty { get { return !Enabled && !Subscribed && string.IsNullOrEmpty(Comment); } }
		}
		public delegate void ControlChangedEventHandler(object sender, ControlChangeEventArgs e);

		[Category("Manual Logging"), Browsable(true), HMIBrowsable(true), HMIPortProperty(HMIPortDirection.In)]
		[HMITranslatedDescription("Invoked after a change have been detected in a tracked control.")]
		public event ControlChangedEventHandler LogControl;

		/// <summary>
		/// Holds only controls that have at least one extender setting; PrevValue and subscription
		/// state live in the descriptors here.
		/// </summary>
		private readonly Dictionary<Control, ItemDesc> controls = new Dictionary<Control, ItemDesc>();
		/// <summary>
		/// At most one control is debounced at a time; a change in another control logs this one
		/// first.
		/// </summary>
		private Control pendingControl;
		private string pendingControlUserName;
		/// <summary>
		/// firstPendingChange starts the 3 second cap and lastPendingChange the 0.75 second quiet
		/// period checked in Timer_Tick.
		/// </summary>
		private DateTime firstPendingChange, lastPendingChange;
		private System.Windows.Forms.Timer timer;
		private bool enabled = true;
		private bool logToConsole = false;
		private bool logProgramActions = false;
		private bool logStateActions = true;
		private string logFileName = string.Empty;

		private const string DefaultLogControlFormat = "%Date% %Time% %NameAndComment%: %NewValue% (by user \"%UserName%\")";
		private const string DefaultLogMessageFormat = "%Date% %Time% %Message%";
		private string logControlFormat = DefaultLogControlFormat;
		private string logMessageFormat = DefaultLogMessageFormat;

		private PasswordPanel defaultPasswordPanel = null;

		public ChangeLogger()
		{
		}

		public ChangeLogger(IContainer container)
		{
			if (container == null) throw new ArgumentNullException("container");
			container.Add(this);
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing) {
				// Must run before controls.Clear(), because UnsubscribeFromControls walks this
				// dictionary to find the handlers to detach.
				UnsubscribeFromControls();
				controls.Clear();
				pendingControl = null;
				defaultPasswordPanel = null;
				if (timer != null) {
					timer.Dispose();
					timer = null;
				}
			}
			base.Dispose(disposing);
		}

		#region IExtenderProvider

		public bool CanExtend(object extendee)
		{
			// Extender properties appear only on controls whose values GetControlValue and
			// SubscribeToControls know how to read and watch.
			return
				extendee is Control &&
				(extendee is IValueSourceControl || extendee is IBooleanSourceControl || extendee is PasswordPanel);
		}

		#endregion

		#region IServiceConsumer

		public void SetHMIServiceProvider(IServiceProvider provider)
		{
			// A missing service is skipped, so that group of automatic messages is simply never
			// written.
			IProgramControlService psvc = (IProgramControlService)provider.GetService(typeof(IProgramControlService));
			if (psvc != null)
				psvc.ProgramEvent += this.ProgramControl_ProgramEvent;

			IStateManager ssvc = (IStateManager)provider.GetService(typeof(IStateManager));
			if (ssvc != null) {
				ssvc.StateLoaded += StateManager_StateLoaded;
				ssvc.StateSaved += StateManager_StateSaved;
			}
		}

		#endregion

		private ItemDesc TryGetDesc(Control control)
		{
			ItemDesc desc;
			return controls.TryGetValue(control, out desc) ? desc : null;
		}

		/// <summary>
		/// Creates the descriptor on demand so a setter can store a value; the setters remove it
		/// again if it ends up empty.
		/// </summary>
		private ItemDesc GetDesc(Control control)
		{
			ItemDesc desc;
			if (!controls.TryGetValue(control, out desc))
				controls.Add(control, desc = new ItemDesc(control));
			return desc;
		}

		/// <summary>
		/// A password panel is read as its user name and a boolean control as translated Yes/No.
		/// Any failure while reading gives "&lt;UNKNOWN&gt;" instead of throwing into the event
		/// handler.
		/// </summary>
		private static string GetControlValue(Control control)
		{
			try {
				PasswordPanel ppnl;
				IValueSourceControl valueSource;
				IBooleanSourceControl boolSource;
				if ((ppnl = control as PasswordPanel) != null)
					return ppnl.UserName ?? string.Empty;
				else if ((valueSource = control as IValueSourceControl) != null)
					return valueSource.GetValue() ?? string.Empty;
				else if ((boolSource = control as IBooleanSourceControl) != null)
					return boolSource.GetValue() ? Translator.Tr("Yes") : Translator.Tr("No");
				else
					return string.Empty;
			} catch (Exception ex) {
				HMILogger.FormatError("[HMI] Failed to read control \"{0}\" value for log. {1}", control.Name, ex.Message);
				return "<UNKNOWN>";
			}
		}

		/// <summary>
		/// Walks up the parent chain to the nearest PasswordPanel (a panel itself answers with its
		/// own user name). If none is found it falls back to DefaultPasswordPanel, then to an empty
		/// string.
		/// </summary>
		private string GetControlUserName(Control control)
		{
			while (control != null) {
				PasswordPanel ppnl = control as PasswordPanel;
				if (ppnl != null) return ppnl.UserName;
				control = control.Parent;
			}
			if (defaultPasswordPanel != null)
				return defaultPasswordPanel.UserName;
			return string.Empty;
		}

		/// <summary>
		/// Only tags made of letters between percent signs are replaced, with no regard to case, so
		/// %MM% equals %mm%. Unknown tags stay as written. In the seventh month, %mm% gives 07 and
		/// %m% gives 7.
		/// </summary>
		private string GetLogFileName(string filePattern)
		{
			if (string.IsNullOrEmpty(filePattern) || !filePattern.Contains('%'))
				return filePattern;
			DateTime now = DateTime.Now;
			return Regex.Replace(filePattern, @"\%[a-zA-Z]+\%", m => {
				string tag = m.Value;
				if (string.Equals(tag, "%yyyy%", StringComparison.OrdinalIgnoreCase)) return now.ToString("yyyy");
				if (string.Equals(tag, "%mm%", StringComparison.OrdinalIgnoreCase)) return now.ToString("MM");
				// A lone "M" would be read as a standard format specifier, so the leading % makes
				// it the custom single-digit month.
				if (string.Equals(tag, "%m%", StringComparison.OrdinalIgnoreCase)) return now.ToString("%M");
				if (string.Equals(tag, "%dd%", StringComparison.OrdinalIgnoreCase)) return now.ToString("dd");
				if (string.Equals(tag, "%d%", StringComparison.OrdinalIgnoreCase)) return now.ToString("%d");
				return tag;
			});
		}

		private void WriteToFile(string log)
		{
			if (string.IsNullOrEmpty(logFileName))
				return;
			try {
				// The pattern is resolved on every write, so a file name with date tags moves to a
				// new file when the date changes.
				File.AppendAllText(GetLogFileName(logFileName), log + Environment.NewLine);
			} catch (Exception ex) {
				// The message quotes the unresolved LogFile pattern, not the dated path that was
				// tried.
				HMILogger.FormatError("[HMI] Failed to write HMI Log event to file \"{0}\". {1}", LogFile, ex.Message);
			}
		}

		/// <summary>
		/// Console output always uses the fixed text here, and only file output follows
		/// LogControlFormat.
		/// </summary>
		private void WriteControlLog(DateTime time, ItemDesc desc, string oldValue, string newValue, string userName)
		{
			string nameAndComment;
			if (string.IsNullOrEmpty(desc.Comment))
				nameAndComment = desc.Control.Name;
			else
				nameAndComment = string.Format("{0} ({1})", desc.Control.Name, desc.Comment);

			if (logToConsole) {
				string userNameText;
				if (string.IsNullOrEmpty(userName))
					userNameText = string.Empty;
				else
					userNameText = string.Format(", (by user \"{0}\")", userName);
				HMILogger.FormatInfo("[HMI] Control value changed for {0}: \"{1}\"{2}", nameAndComment, newValue, userNameText);
			}

			if (!string.IsNullOrEmpty(logFileName)) {
				// Auto format
				string log = Regex.Replace(logControlFormat, @"\%[a-zA-Z]+\%", m => {
					string tag = m.Value;
					if (string.Equals(tag, "%Date%", StringComparison.OrdinalIgnoreCase)) return time.ToShortDateString();
					if (string.Equals(tag, "%Time%", StringComparison.OrdinalIgnoreCase)) return time.ToLongTimeString();
					if (string.Equals(tag, "%Name%", StringComparison.OrdinalIgnoreCase)) return desc.Control.Name;
					if (string.Equals(tag, "%Comment%", StringComparison.OrdinalIgnoreCase)) return desc.Comment;
					if (string.Equals(tag, "%NameAndComment%", StringComparison.OrdinalIgnoreCase)) return nameAndComment;
					if (string.Equals(tag, "%NewValue%", StringComparison.OrdinalIgnoreCase)) return newValue;
					if (string.Equals(tag, "%OldValue%", StringComparison.OrdinalIgnoreCase)) return oldValue;
					if (string.Equals(tag, "%UserName%", StringComparison.OrdinalIgnoreCase)) return userName;
					return tag;
				});
				WriteToFile(log);
			}
		}

		/// <summary>
		/// userName is used only by a %UserName% tag in the file format; the console line shows
		/// just the message.
		/// </summary>
		private void WriteMessageLog(DateTime time, string message, string userName)
		{
			if (logToConsole)
				HMILogger.FormatInfo("[HMI] {0}", message);

			if (!string.IsNullOrEmpty(logFileName)) {
				// Auto format
				string log = Regex.Replace(logMessageFormat, @"\%[a-zA-Z]+\%", m => {
					string tag = m.Value;
					if (string.Equals(tag, "%Date%", StringComparison.OrdinalIgnoreCase)) return time.ToShortDateString();
					if (string.Equals(tag, "%Time%", StringComparison.OrdinalIgnoreCase)) return time.ToLongTimeString();
					if (string.Equals(tag, "%Message%", StringComparison.OrdinalIgnoreCase)) return message;
					if (string.Equals(tag, "%UserName%", StringComparison.OrdinalIgnoreCase)) return userName;
					return tag;
				});
				WriteToFile(log);
			}
		}

		private void OnLogControl(Control control, string userName, DateTime time)
		{
			if (control == null || control.IsDisposed || control.Disposing)
				return;
			if (string.IsNullOrWhiteSpace(userName))
				userName = string.Empty;

			ItemDesc desc;
			// Changes from controls with LogChanges off, or whose descriptor was removed, are
			// dropped here.
			if (!controls.TryGetValue(control, out desc)) return;
			if (desc == null || !desc.Enabled) return;
			string newValue = GetControlValue(control);
			string oldValue = desc.PrevValue;
			// Stored before writing, so the next entry for this control reports this value as its
			// OldValue.
			desc.PrevValue = newValue;

			WriteControlLog(time, desc, oldValue, newValue, userName);

			if (LogControl != null) {
				ControlChangeEventArgs e = new ControlChangeEventArgs() {
					ControlName = desc.Control.Name,
					ControlComment = desc.Comment,
					NewValue = newValue,
					OldValue = oldValue,
					UserName = userName,
					ChangeTime = time,
				};
				LogControl(this, e);
			}
		}

		/// <summary>
		/// Logs the waiting control at its last change time and stops the timer. Callers use it to
		/// keep entry order before writing their own entry.
		/// </summary>
		private void FlushPendingControl()
		{
			if (pendingControl != null) {
				OnLogControl(pendingControl, pendingControlUserName, lastPendingChange);
				pendingControl = null;
				pendingControlUserName = null;
			}
			if (timer != null)
				timer.Stop();
		}

		private void Timer_Tick(object sender, EventArgs e)
		{
			if (pendingControl != null) {
				DateTime now = DateTime.Now;
				// Ticks come every 400 ms after the first change. A single edit at t=0 flushes at
				// the 0.8 s tick. Edits every 0.5 s never leave a 0.75 s gap, so the 3 s cap
				// flushes them at the 3.2 s tick.
				if ((now - lastPendingChange) >= TimeSpan.FromSeconds(0.75) ||
					(now - firstPendingChange) >= TimeSpan.FromSeconds(3)) {
					FlushPendingControl();
				}
			} else if (timer != null) {
				timer.Stop();
			}
		}

		private void Control_ValueChanged(object sender, EventArgs e)
		{
			if (!enabled)
				return;
			Control control = sender as Control;
			if (control == null)
				return;

			lastPendingChange = DateTime.Now;
			// lastPendingChange was already set to now, so a previous pending control is logged
			// with this new change's time.
			if (pendingControl != control) {
				if (pendingControl != null)
					OnLogControl(pendingControl, pendingControlUserName, lastPendingChange);
				pendingControl = control;
				// The user name is captured when the control first becomes pending, not when it is
				// flushed.
				pendingControlUserName = GetControlUserName(control);
				firstPendingChange = lastPendingChange;
			}

			// The timer is created lazily and disposed on program unload, so it may be recreated
			// here after a reload.
			if (timer == null) {
				timer = new System.Windows.Forms.Timer();
				timer.Interval = 400;
				timer.Tick += new EventHandler(Timer_Tick);
			}
			if (!timer.Enabled) {
				timer.Start();
			}
		}

		private void PasswordPanel_Change(object sender, EventArgs e)
		{
			if(!enabled)
				return;
			Control control = sender as Control;
			if (control == null)
				return;
			// Flushing first keeps a pending value change ahead of the lock/unlock entry. The
			// empty user name is passed because the panel's logged value is already its user name.
			FlushPendingControl();
			OnLogControl(control, string.Empty, DateTime.Now);
		}

		private void StateManager_StateSaved(string fileName, Control container)
		{
			if (!enabled || !logStateActions) return;
			FlushPendingControl();
			// The user is found from the saved container, through its parent chain or the default
			// panel.
			WriteMessageLog(DateTime.Now, string.Format("HMI state saved to \"{0}\"", fileName), GetControlUserName(container));
		}

		private void StateManager_StateLoaded(string fileName, Control container)
		{
			if (!enabled || !logStateActions) return;
			FlushPendingControl();
			WriteMessageLog(DateTime.Now, string.Format("HMI state loaded from \"{0}\"", fileName), GetControlUserName(container));
		}

		public void SubscribeToControls()
		{
			// Only enabled controls not yet subscribed are handled, so calling this again adds no
			// duplicate handlers.
			foreach (ItemDesc desc in controls.Values) {
				if (!desc.Enabled || desc.Subscribed)
					continue;
				// Sets the baseline so the first logged change reports the value held at
				// subscription as its OldValue.
				desc.PrevValue = GetControlValue(desc.Control);

				PasswordPanel ppnl;
				IValueSourceControl valueSource;
				IBooleanSourceControl boolSource;
				if ((ppnl = desc.Control as PasswordPanel) != null) {
					ppnl.Unlocked += PasswordPanel_Change;
					ppnl.Locked += PasswordPanel_Change;
					desc.Subscribed = true;
				} else if ((valueSource = desc.Control as IValueSourceControl) != null) {
					valueSource.ValueChanged += Control_ValueChanged;
					desc.Subscribed = true;
				} else if ((boolSource = desc.Control as IBooleanSourceControl) != null) {
					boolSource.ValueChanged += Control_ValueChanged;
					desc.Subscribed = true;
				}
			}
		}

		/// <summary>
		/// Uses the same type order as SubscribeToControls so the handler it detaches matches the
		/// one that was attached.
		/// </summary>
		private void UnsubscribeFromControl(Control control)
		{
			PasswordPanel ppnl;
			IValueSourceControl valueSource;
			IBooleanSourceControl boolSource;
			if ((ppnl = control as PasswordPanel) != null) {
				ppnl.Unlocked -= PasswordPanel_Change;
				ppnl.Locked -= PasswordPanel_Change;
			} else if ((valueSource = control as IValueSourceControl) != null) {
				valueSource.ValueChanged -= Control_ValueChanged;
			} else if ((boolSource = control as IBooleanSourceControl) != null) {
				boolSource.ValueChanged -= Control_ValueChanged;
			}
		}

		public void UnsubscribeFromControls()
		{
			foreach (ItemDesc desc in controls.Values) {
				if (!desc.Subscribed) continue;
				UnsubscribeFromControl(desc.Control);
				desc.Subscribed = false;
			}
		}

		private void ProgramControl_ProgramEvent(object sender, ProgramEventArgs e)
		{
			switch (e.EventType) {
				case ProgramEventType.Load:
					// Subscribing happens on every program load, whether logging is enabled or
					// not. Handlers check enabled when events arrive.
					SubscribeToControls();
					if (enabled && logProgramActions) {
						WriteMessageLog(DateTime.Now, "Program loaded", string.Empty);
					}
					break;
				case ProgramEventType.Unload:
					if (timer != null) {
						timer.Dispose();
						timer = null;
					}
					// A pending change is discarded on unload without being written.
					pendingControl = null;
					UnsubscribeFromControls();
					break;
				case ProgramEventType.ExecutionStart:
					if (enabled && logProgramActions) {
						WriteMessageLog(DateTime.Now, "Program execution started", string.Empty);
					}
					break;
				case ProgramEventType.ExecutionStop:
					// Flushing before the stop message keeps the last control change ahead of it
					// in the log.
					FlushPendingControl();
					if (enabled && logProgramActions) {
						WriteMessageLog(DateTime.Now, "Program execution stopped", string.Empty);
					}
					break;
			}
		}

		#region Properties

		[Category("Behavior"), Browsable(true), HMIBrowsable(true), DefaultValue(true)]
		[HMITranslatedDescription("Enables or disables the logging.")]
		public bool Enabled
		{
			get { return enabled; }
			set
			{
				enabled = value;
				// Flushing the pending change logs an edit already in progress before logging
				// stops, since OnLogControl does not check this flag.
				if(!enabled)
					FlushPendingControl();
			}
		}

		// Automatic logging settings:

		[Category("Automatic Logging"), Browsable(true), HMIBrowsable(true), DefaultValue(false)]
		public bool LogToConsole {
			get { return logToConsole; }
			set { logToConsole = value; }
		}

		[Category("Automatic Logging"), Browsable(true), HMIBrowsable(true), DefaultValue(true)]
		[HMITranslatedDescription("Enables or disables logging of HMI state saving and loading actions.")]
		public bool LogStateSaveActions
		{
			get { return logStateActions; }
			set { logStateActions = value; }
		}

		[Category("Automatic Logging"), Browsable(true), HMIBrowsable(true), DefaultValue(false)]
		[HMITranslatedDescription("Enables or disables logging of program loading and execution start and stop actions.")]
		public bool LogProgramActions
		{
			get { return logProgramActions; }
			set { logProgramActions = value; }
		}

		[Category("Automatic Logging"), Browsable(true), HMIBrowsable(true)]
		[Description("Specifies the format of a file log entry for control change actions (available tags are: %Date%, %Time%, %Name%, %Comment%, %NameAndComment%, %NewValue%, %OldValue%, %UserName%).")]
		public string LogControlFormat
		{
			get { return logControlFormat; }
			set
			{
				logControlFormat = value;
				// A blank or whitespace value reverts to the default, so the file writer always
				// has a template.
				if (string.IsNullOrWhiteSpace(logControlFormat))
					logControlFormat = DefaultLogControlFormat;
			}
		}

		/// <summary>
		/// Designer convention: only a format that differs from the default is persisted, and
		/// ResetLogControlFormat restores it.
		/// </summary>
		private bool ShouldSerializeLogControlFormat()
		{
			return logControlFormat != DefaultLogControlFormat;
		}

		private void ResetLogControlFormat()
		{
			logControlFormat = DefaultLogControlFormat;
		}

		[Category("Automatic Logging"), Browsable(true), HMIBrowsable(true)]
		[Description("Specifies the format of a file log entry for general messages (available tags are: %Date%, %Time%, %Message%).")]
		public string LogMessageFormat
		{
			get { return logMessageFormat; }
			set
			{
				// As with the control format, a blank value falls back to the default.
				logMessageFormat = value;
				if (string.IsNullOrWhiteSpace(logMessageFormat))
					logMessageFormat = DefaultLogMessageFormat;
			}
		}

		private bool ShouldSerializeLogMessageFormat()
		{
			return logMessageFormat != DefaultLogMessageFormat;
		}

		private void ResetLogMessageFormat()
		{
			logMessageFormat = DefaultLogMessageFormat;
		}

		[Category("Behavior"), Browsable(true), HMIBrowsable(true), HMIPortProperty(HMIPortDirection.In), DefaultValue(null), HMIComponentAssociationProperty]
		[HMITranslatedDescription("Specifies the PasswordPanel control to determine the current user name when affected controls are not nested in one.")]
		public PasswordPanel DefaultPasswordPanel
		{
			get { return defaultPasswordPanel; }
			set { defaultPasswordPanel = value; }
		}

		[Category("Automatic Logging"), Browsable(true), HMIBrowsable(true), DefaultValue("")]
		[Description("Path to a file to automatically format and write log entries to (use tags %yyyy%, %mm%, %m%, %dd% or %d% to include the current date in the path).")]
		public string LogFile
		{
			get { return logFileName; }
			set
			{
				// Path.GetFullPath on the resolved name throws for an invalid path before the
				// field is assigned, so a bad value is rejected and the old one is kept.
				value = (value ?? string.Empty).Trim();
				if (!string.IsNullOrEmpty(value))
					Path.GetFullPath(GetLogFileName(value));
				logFileName = value;
			}
		}

		/// <summary>
		/// Controls with no descriptor report false without one being created.
		/// </summary>
		[Category("Automation"), HMITranslatedDescription("When set to True enables the ChangeLogger component to log changes in this control."), Browsable(true), HMIBrowsable(true), HMIPortProperty(HMIPortDirection.In), DefaultValue(false)]
		public bool GetLogChanges(Control control)
		{
			ItemDesc desc = TryGetDesc(control);
			if (desc == null) return false;
			return desc.Enabled;
		}

		public void SetLogChanges(Control control, bool value)
		{
			if (control == null) return;
			ItemDesc desc = GetDesc(control);
			desc.Enabled = value;

			// Turning logging off at runtime logs any pending change first, then detaches the
			// handlers so the control stops reporting.
			if (!desc.Enabled && desc.Subscribed) {
				FlushPendingControl();
				UnsubscribeFromControl(desc.Control);
				desc.Subscribed = false;
			}

			if (desc.IsEmpty)
				controls.Remove(control);
		}

		[Category("Automation"), HMITranslatedDescription("Specifies a comment of this control to be added to the value change log."), Browsable(true), HMIBrowsable(true), HMIPortProperty(HMIPortDirection.In), DefaultValue("")]
		public string GetLogComment(Control control)
		{
			ItemDesc desc = TryGetDesc(control);
			if (desc == null) return string.Empty;
			return desc.Comment;
		}

		public void SetLogComment(Control control, string value)
		{
			if (control == null) return;
			// Null is stored as an empty comment, so a null or empty value alone lets the entry be
			// removed.
			if (value == null) value = string.Empty;
			ItemDesc desc = GetDesc(control);
			desc.Comment = value;
			if (desc.IsEmpty)
				controls.Remove(control);
		}

		#endregion
	}
}
