// Stand-in for the window procedures of user32 under Mono's WinForms: the managed half of
// SetWindowLongPtr(GWLP_WNDPROC), GetComboBoxInfo, GetClientRect and CB_GETTOPINDEX, which
// libWin32.so (Win32.c) calls. Mono has no native window procedure: a window's messages go through
// its control's WindowTarget. A procedure set on a window becomes a target that calls it; the
// previous procedure handed back is a function pointer that gives the message to the control's own
// target. Mono makes a combo box's drop-down list anew each time it opens: a procedure set on the
// list belongs to the list of that combo box and moves to each new list window.
using System;
using System.Drawing;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using System.Windows.Forms;

namespace Win32
{
	public static class WindowProcs
	{
		private delegate IntPtr WndProc(IntPtr hWnd, uint msg, IntPtr wParam, IntPtr lParam);

		[DllImport("libWin32.so")]
		private static extern IntPtr CallWindowProc(IntPtr proc, IntPtr hWnd, uint msg, IntPtr wParam, IntPtr lParam);

		private static readonly FieldInfo ListField = typeof(ComboBox).GetField("listbox_ctrl", BindingFlags.NonPublic | BindingFlags.Instance);
		private static readonly Type ListType = typeof(ComboBox).GetNestedType("ComboListBox", BindingFlags.NonPublic);
		private static readonly ConditionalWeakTable<Control, Subclass> subclasses = new ConditionalWeakTable<Control, Subclass>();

		private class Subclass : IWindowTarget
		{
			public IWindowTarget Own;
			public WndProc Original;
			public IntPtr Proc;

			public void Attach(Control control)
			{
				if (control != null && control.WindowTarget != this)
				{
					Own = control.WindowTarget;
					control.WindowTarget = this;
				}
			}

			public void OnHandleChange(IntPtr newHandle) => Own.OnHandleChange(newHandle);

			public void OnMessage(ref Message m) => m.Result = CallWindowProc(Proc, m.HWnd, (uint)m.Msg, m.WParam, m.LParam);
		}

		/// <summary>Sets the window's procedure and returns the previous one; 0 for no such window.</summary>
		public static IntPtr SetWindowProc(IntPtr hWnd, IntPtr proc)
		{
			var control = Control.FromHandle(hWnd);
			if (control == null || proc == IntPtr.Zero)
				return IntPtr.Zero;
			var owner = control.GetType() == ListType ? (Control)ListType.GetField("owner", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(control) : control;
			Subclass s;
			if (!subclasses.TryGetValue(owner, out s))
			{
				s = new Subclass();
				s.Original = (h, msg, w, l) =>
				{
					var m = Message.Create(h, (int)msg, w, l);
					s.Own.OnMessage(ref m);
					return m.Result;
				};
				s.Proc = Marshal.GetFunctionPointerForDelegate(s.Original);
				subclasses.Add(owner, s);
				if (owner != control)
					((ComboBox)owner).DropDown += (o, e) => s.Attach((Control)ListField.GetValue(owner));
			}
			s.Attach(control);
			var previous = s.Proc;
			s.Proc = proc;
			return previous;
		}

		/// <summary>The combo box's drop-down list window, made now if the list is closed; 0 for no combo box.</summary>
		public static IntPtr ComboList(IntPtr hWnd)
		{
			var combo = Control.FromHandle(hWnd) as ComboBox;
			if (combo == null)
				return IntPtr.Zero;
			if (ListField.GetValue(combo) == null)
				typeof(ComboBox).GetMethod("CreateComboListBox", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(combo, null);
			return ((Control)ListField.GetValue(combo)).Handle;
		}

		/// <summary>The first item shown in the combo box's list; 0 while it is closed.</summary>
		public static IntPtr ComboTopIndex(IntPtr hWnd)
		{
			var list = Control.FromHandle(hWnd) is ComboBox combo ? ListField.GetValue(combo) : null;
			return (IntPtr)(list == null ? 0 : (int)ListType.GetMethod("FirstVisibleItem").Invoke(list, null));
		}

		/// <summary>
		/// Writes the window's client rectangle (left, top, right, bottom) to rect; 1 when done. A combo
		/// box list's scroll bar is no part of it, as with user32.
		/// </summary>
		public static IntPtr GetClientRect(IntPtr hWnd, IntPtr rect)
		{
			var control = Control.FromHandle(hWnd);
			if (control == null)
				return IntPtr.Zero;
			var size = control.GetType() == ListType ? ((Rectangle)ListType.GetField("textarea_drawable", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(control)).Size : control.ClientSize;
			Marshal.Copy(new[] { 0, 0, size.Width, size.Height }, 0, rect, 4);
			return (IntPtr)1;
		}
	}
}
