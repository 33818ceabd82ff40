/*
 * Subclasses of the WinForms strip, menu, drop-down, context menu and combo box controls that
 * change focus, separator clicks, drop-down sizing, tooltips and disabled list items. ToolStrip
 * and MenuStrip take focus when clicked while their form does not hold focus. ToolStripMenuItem
 * builds its submenus from this file's ToolStripDropDownMenu, and that class and ContextMenuStrip
 * both drop clicks on separators. ItemDisableToolStripComboBox replaces the window procedure of
 * its drop-down list through Win32 calls so clicks on disabled items are swallowed. It also paints
 * those items dimmed and moves the selection past them; the hook is installed when the combo's
 * handle exists and removed when its events are unsubscribed.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Runtime.InteropServices;
using System.Security.Permissions;
using System.Windows.Forms;
using System.Drawing.Design;

namespace WelreVio.Controls
{
  public class ToolStrip : global::System.Windows.Forms.ToolStrip
  {
    private const int WM_MOUSEACTIVATE = 0x0021; // 33
    /// <summary>
    /// On WM_MOUSEACTIVATE the strip focuses itself before base processing, but only when its form
    /// has no focused control. If FindForm returns null, the ?. expression yields null, which is
    /// not equal to false, so nothing is focused.
    /// </summary>
    protected override void WndProc( ref Message m )
    {
      if( m.Msg == WM_MOUSEACTIVATE )
      {
        if( CanFocus && !Focused )
        {
          if( FindForm()?.ContainsFocus == false )
            Focus();
        }
      }

      base.WndProc( ref m );
    }
  }
  public class MenuStrip : System.Windows.Forms.MenuStrip
  {
    private const int WM_MOUSEACTIVATE = 0x0021; // 33
    /// <summary>
    /// Same mouse-activation focus handling as ToolStrip above: focus is taken only when the owning
    /// form exists and holds no focus.
    /// </summary>
    protected override void WndProc( ref Message m )
    {
      if( m.Msg == WM_MOUSEACTIVATE )
      {
        if( CanFocus && !Focused )
        {
          if( FindForm()?.ContainsFocus == false )
            Focus();
        }
      }

      base.WndProc( ref m );
    }
  }

  public class ToolStripMenuItem : global::System.Windows.Forms.ToolStripMenuItem
  {
    /// <summary>
    /// Submenus created on demand use this file's ToolStripDropDownMenu, so their separators do not
    /// raise ItemClicked. OwnerItem links the drop-down back to this item.
    /// </summary>
    protected override ToolStripDropDown CreateDefaultDropDown()
    {
      return new ToolStripDropDownMenu() { OwnerItem = this };
    }
  }

  public class DefaultToolStripMenuItem : global::System.Windows.Forms.ToolStripMenuItem
  {
    /// <summary>
    /// True only while Font is the bold font built in the constructor. Any later Font assignment
    /// clears it, so a font supplied from outside is never disposed here.
    /// </summary>
    private bool disposeFont;

    public DefaultToolStripMenuItem( string text, global::System.Drawing.Image image, EventHandler onClick )
      : base( text, image, onClick )
    {
      // Assigning through the overridden setter clears disposeFont, so the flag must be set again
      // after this line.
      Font = new global::System.Drawing.Font( Font, global::System.Drawing.FontStyle.Bold );
      disposeFont = true;
    }

    public override global::System.Drawing.Font Font
    {
      get
      {
        return base.Font;
      }
      set
      {
        base.Font = value;
        disposeFont = false;
      }
    }

    protected override void Dispose( bool disposing )
    {
      if( disposing && disposeFont )
      {
        global::System.Drawing.Font font = Font;
        // System fonts are shared objects and are skipped.
        if( font != null && !font.IsSystemFont )
          font.Dispose();
      }

      base.Dispose( disposing );
    }
  }

  public class ToolStripDropDownMenu : global::System.Windows.Forms.ToolStripDropDownMenu
  {
    protected override void OnItemClicked( ToolStripItemClickedEventArgs e )
    {
      // A separator click raises no ItemClicked event and skips the base handling of the click.
      if( !( e.ClickedItem is ToolStripSeparator ) )
        base.OnItemClicked( e );
    }
  }

  public class ContextMenuStrip : global::System.Windows.Forms.ContextMenuStrip
  {
    public ContextMenuStrip( System.ComponentModel.IContainer container )
      : base( container )
    {
      setupDpi();
    }

    public ContextMenuStrip()
    {
      setupDpi();
    }

    private void setupDpi()
    {
      // Images are 16 pixels scaled by the relative DPI and truncated by the cast; at 1.25 this
      // gives 20x20, at 1.5 it gives 24x24.
      ImageScalingSize = new global::System.Drawing.Size(
        (int)( 16 * global::TallaRo.Controls.HighDPIHelper.RelativeDPI ),
        (int)( 16 * global::TallaRo.Controls.HighDPIHelper.RelativeDPI ) );
    }

    /// <summary>
    /// Holds base.SourceControl as it was at opening. The public SourceControl property below hides
    /// the base one and returns this stored value.
    /// </summary>
    private System.Windows.Forms.Control sourceControl;

    protected override void OnOpening( System.ComponentModel.CancelEventArgs e )
    {
      sourceControl = base.SourceControl;

      base.OnOpening( e );

      // If the menu would run past the right edge of the screen under the cursor, it is shown
      // again anchored at that edge and opens to the left. Example: edge 1920, cursor X 1800,
      // width 200 gives 2000 > 1920, so it is shown at (1920, Y) with BelowLeft.
      int screenRight = Screen.FromPoint( Cursor.Position ).Bounds.Right;
      if( Cursor.Position.X + Width > screenRight )
        Show( new global::System.Drawing.Point( screenRight, Cursor.Position.Y ), ToolStripDropDownDirection.BelowLeft );
    }

    public System.Windows.Forms.Control SourceControl { get { return sourceControl; } }

    protected override void OnItemClicked( ToolStripItemClickedEventArgs e )
    {
      if( !( e.ClickedItem is ToolStripSeparator ) )
        base.OnItemClicked( e );
    }
  }

  public class ToolStripComboBox : global::System.Windows.Forms.ToolStripComboBox
  {
    /// <summary>
    /// Shows the full text of the selected item when it is wider than the box.
    /// </summary>
    private ToolTip tooltip;

    public ToolStripComboBox()
    {
      tooltip = new ToolTip();
      tooltip.UseFading = false;
    }

    protected override void OnDropDown( EventArgs e )
    {
      // The drop-down is as wide as the widest item text plus 6 pixels scaled by DPI, and never
      // narrower than the box. Example: widest 150 px at DPI 1.25 gives 150 + ceil(7.5) = 158;
      // with Width 120 the result is 158.
      int widthDropDownText = 0;
      foreach( object item in Items )
      {
        int widthItemText = TextRenderer.MeasureText( item.ToString(), Font, global::System.Drawing.Size.Empty, TextFormatFlags.NoPrefix | TextFormatFlags.SingleLine ).Width;
        if( widthItemText > widthDropDownText )
          widthDropDownText = widthItemText;
      }
      widthDropDownText += (int)Math.Ceiling( 6 * global::TallaRo.Controls.HighDPIHelper.RelativeDPI );

      DropDownWidth = Math.Max( Width, widthDropDownText );

      // Releases the capture taken in OnMouseEnter and hides the tooltip before the list opens.
      Control.Capture = false;
      tooltip.Hide( Control );

      base.OnDropDown( e );
    }

    protected override void OnMouseEnter( EventArgs e )
    {
      base.OnMouseEnter( e );
      if( SelectedItem != null )
      {
        // Measures single-item text without SingleLine. When the text is wider than the box, the
        // tooltip is shown at (2,3) and the mouse is captured so OnMouseMove keeps receiving moves
        // after the pointer leaves.
        if( TextRenderer.MeasureText( SelectedItem.ToString(), Font, global::System.Drawing.Size.Empty, TextFormatFlags.NoPrefix ).Width > Width )
        {
          tooltip.Show( SelectedItem.ToString(), Control, 2, 3 );
          Control.Capture = true;
        }
      }
    }

    protected override void OnMouseMove( MouseEventArgs mea )
    {
      base.OnMouseMove( mea );

      // Once the pointer is outside the hosted control, capture is released so normal leave
      // handling can follow.
      if( mea.X < 0 || mea.X > Control.Width || mea.Y < 0 || mea.Y > Control.Height )
        Control.Capture = false;
    }

    protected override void OnMouseLeave( EventArgs e )
    {
      base.OnMouseLeave( e );

      tooltip.Hide( Control );
      Control.Capture = false;
    }
  }

  public class ItemDisableToolStripComboBox : ToolStripComboBox
  {
    /// <summary>
    /// Items implementing this with IsDisabled true are treated as disabled; all other items count
    /// as enabled.
    /// </summary>
    public interface IDisableProvider
    {
      bool IsDisabled { get; }
    }

    /// <summary>
    /// Pairs an item with a disabled flag. ToString shows the item's own text, and equality
    /// requires both the same item and the same flag. Unwrap returns the inner item, or the object
    /// itself cast to T, or null if it is neither.
    /// </summary>
    public class ItemWrapper<T> : IDisableProvider
      where T : class
    {
      public T Item { get; }
      public bool IsDisabled { get; }

      public ItemWrapper( T item, bool isDisabled )
      {
        if( item == null )
          throw new ArgumentNullException( nameof( item ) );

        Item = item;
        IsDisabled = isDisabled;
      }

      public override string ToString()
      {
        return Item.ToString();
      }

      public override int GetHashCode()
      {
        // Both the item and the flag take part, which keeps the hash consistent with Equals.
        return Item.GetHashCode() ^ ( IsDisabled ? 0x50051001 : 0 );
      }

      public override bool Equals( object obj )
      {
        var wrapper = obj as ItemWrapper<T>;
        return wrapper != null &&
          Item.Equals( wrapper.Item ) && IsDisabled == wrapper.IsDisabled;
      }

      public static T Unwrap( object item )
      {
        var wrapper = item as ItemWrapper<T>;
        if( wrapper != null )
          return wrapper.Item;
        else
          return item as T;
      }
    }

    /// <summary>
    /// Field layout mirrors the Win32 COMBOBOXINFO structure. cbSize must hold the structure size
    /// before GetComboBoxInfo is called, and hwndList is the drop-down list window.
    /// </summary>
    [StructLayout( LayoutKind.Sequential )]
    private struct COMBOBOXINFO
    {
      public int cbSize;
      public RECT rcItem;
      public RECT rcButton;
      public uint stateButton;
      public IntPtr hwndCombo;
      public IntPtr hwndItem;
      public IntPtr hwndList;
    }

    [StructLayout( LayoutKind.Sequential, Pack = 4 )]
    private struct RECT
    {
      public int left;
      public int top;
      public int right;
      public int bottom;
    }

    [DllImport( "User32.dll", EntryPoint = "SetWindowLongPtrW" )]
    private static extern IntPtr SetWindowLongPtr( IntPtr hWnd, int nIndex, IntPtr dwNewLong );
    [DllImport( "User32.dll" )]
    private static extern IntPtr CallWindowProc( IntPtr lpPrevWndFunc, IntPtr hWnd, uint Msg, IntPtr wParam, IntPtr lParam );
    [DllImport( "User32.dll" )]
    private static extern IntPtr SendMessage( IntPtr hWnd, uint Msg, IntPtr wParam, IntPtr lParam );
    [DllImport( "User32.dll" )]
    private static extern bool GetComboBoxInfo( IntPtr hwndCombo, ref COMBOBOXINFO pcbi );
    [DllImport( "User32.dll" )]
    private static extern bool GetClientRect( IntPtr hWnd, out RECT lpRect );

    private const int GWLP_WNDPROC = -4;
    private const int CB_ERR = -1;
    private const uint WM_LBUTTONDOWN = 0x0201;
    private const uint WM_LBUTTONUP = 0x0202;
    private const uint WM_LBUTTONDBLCLK = 0x0203;
    private const uint CB_GETTOPINDEX = 0x015B;

    private delegate IntPtr WndProcDelegate( IntPtr hWnd, uint uMsg, IntPtr wParam, IntPtr lParam );
    /// <summary>
    /// The delegate is kept in a field so it is not garbage collected while native code holds its
    /// function pointer.
    /// </summary>
    private WndProcDelegate dropdownWndProcDelegate;
    /// <summary>
    /// The list's previous window procedure; unswallowed messages are forwarded to it, and zero
    /// means not hooked.
    /// </summary>
    private IntPtr dropdownWndProcAddress = IntPtr.Zero;
    /// <summary>
    /// The last accepted selection, used to tell the direction of movement.
    /// </summary>
    private int prevSelectedIndex = -1;

    /// <summary>
    /// Indices out of range, including -1, and items without IDisableProvider count as enabled.
    /// </summary>
    private bool IsItemDisabled( int index )
    {
      if( index >= 0 && index < Items.Count )
        return ( Items[index] as IDisableProvider )?.IsDisabled == true;
      else
        return false;
    }

    /// <summary>
    /// lParam packs client coordinates (x in the low word, y in the high word), sign-extended by
    /// the short casts. Inside the client area the item is y / ItemHeight + the top index. Example:
    /// ItemHeight 15, top index 4, y 37 gives 2 + 4 = item 6. Clicks on a disabled item return zero
    /// and never reach the list; everything else is forwarded.
    /// </summary>
    private IntPtr DropdownWndProc( IntPtr hWnd, uint uMsg, IntPtr wParam, IntPtr lParam )
    {
      if( uMsg == WM_LBUTTONDOWN || uMsg == WM_LBUTTONUP || uMsg == WM_LBUTTONDBLCLK )
      {
        int x = (short)( lParam.ToInt32() & 0xffff );
        int y = (short)( lParam.ToInt32() >> 16 & 0xffff );
        if( GetClientRect( hWnd, out RECT clientRect ) &&
          ( x >= clientRect.left && y >= clientRect.top && x <= clientRect.right && y <= clientRect.bottom ) )
        {
          int firstVisibleItem = SendMessage( ComboBox.Handle, CB_GETTOPINDEX, IntPtr.Zero, IntPtr.Zero ).ToInt32();
          if( firstVisibleItem >= 0 )
          {
            int clickedItem = y / ComboBox.ItemHeight + firstVisibleItem;
            if( IsItemDisabled( clickedItem ) )
              return IntPtr.Zero;
          }
        }
      }

      return CallWindowProc( dropdownWndProcAddress, hWnd, uMsg, wParam, lParam );
    }

    /// <summary>
    /// Returns zero when there is no combo, no handle yet, or the call fails. The method is unsafe
    /// because sizeof is taken of the structure.
    /// </summary>
    private unsafe IntPtr GetDropdownHandle()
    {
      var comboBox = ComboBox;
      if( comboBox == null || !comboBox.IsHandleCreated )
        return IntPtr.Zero;

      COMBOBOXINFO cbInfo = new COMBOBOXINFO() { cbSize = sizeof( COMBOBOXINFO ) };
      if( !GetComboBoxInfo( comboBox.Handle, ref cbInfo ) )
        return IntPtr.Zero;

      return cbInfo.hwndList;
    }

    private void HookCombo()
    {
      var dropdownHandle = GetDropdownHandle();
      // The delegate is stored in its field before its pointer is taken. SetWindowLongPtr returns
      // the previous procedure, which is kept for forwarding and restoring.
      dropdownWndProcDelegate = DropdownWndProc;
      var funcPtr = Marshal.GetFunctionPointerForDelegate( dropdownWndProcDelegate );
      dropdownWndProcAddress = SetWindowLongPtr( dropdownHandle, GWLP_WNDPROC, funcPtr );
    }

    private void UnhookCombo()
    {
      // The old procedure is restored only if a hook was installed and the list window still
      // exists. Both fields are cleared either way.
      if( dropdownWndProcAddress != IntPtr.Zero )
      {
        var dropdownHandle = GetDropdownHandle();
        if( dropdownHandle != IntPtr.Zero )
          SetWindowLongPtr( dropdownHandle, GWLP_WNDPROC, dropdownWndProcAddress );
      }

      dropdownWndProcAddress = IntPtr.Zero;
      dropdownWndProcDelegate = null;
    }

    protected override void OnSubscribeControlEvents( Control control )
    {
      base.OnSubscribeControlEvents( control );

      if( control is ComboBox combo )
      {
        // OwnerDrawFixed makes every item go through ComboBox_DrawItem. The hook is installed now
        // if the handle exists; otherwise it is installed when HandleCreated fires, which also
        // covers handle re-creation.
        combo.DrawMode = DrawMode.OwnerDrawFixed;
        combo.DrawItem += ComboBox_DrawItem;
        combo.HandleCreated += Combo_HandleCreated;
        if( combo.IsHandleCreated )
          HookCombo();
      }
    }

    protected override void OnUnsubscribeControlEvents( Control control )
    {
      if( control is ComboBox combo )
      {
        combo.DrawItem -= ComboBox_DrawItem;
        combo.HandleCreated -= Combo_HandleCreated;
        UnhookCombo();
      }

      base.OnUnsubscribeControlEvents( control );
    }

    /// <summary>
    /// When the new index is disabled, the code searches onward in the direction of movement for an
    /// enabled item, and falls back to the previous index if none is found. Example: index 2
    /// disabled, previous 1, user picks 2, search starts at 3. Setting SelectedIndex re-enters this
    /// method with prevSelectedIndex already equal to it, so that call takes the else branch and
    /// raises the event; the disabled index itself never raises it.
    /// </summary>
    protected override void OnSelectedIndexChanged( EventArgs e )
    {
      int selectedIndex = SelectedIndex;
      if( selectedIndex >= 0 && selectedIndex != prevSelectedIndex && IsItemDisabled( selectedIndex ) )
      {
        int newSelectedIndex = prevSelectedIndex;
        if( selectedIndex > prevSelectedIndex )
        {
          for( int i = selectedIndex + 1; i < Items.Count; ++i )
          {
            if( !IsItemDisabled( i ) )
            {
              newSelectedIndex = i;
              break;
            }
          }
        }
        else
        {
          for( int i = selectedIndex - 1; i >= 0; --i )
          {
            if( !IsItemDisabled( i ) )
            {
              newSelectedIndex = i;
              break;
            }
          }
        }

        // The previous index may be -1, or stale after items were removed, so anything out of
        // range becomes -1.
        if( newSelectedIndex < 0 || newSelectedIndex >= Items.Count )
          newSelectedIndex = -1;

        prevSelectedIndex = newSelectedIndex;
        SelectedIndex = newSelectedIndex;
      }
      else
      {
        prevSelectedIndex = selectedIndex;
        base.OnSelectedIndexChanged( e );
      }
    }

    private void Combo_HandleCreated( object sender, EventArgs e )
    {
      HookCombo();
    }

    /// <summary>
    /// Mixes 2/5 of the text colour with 3/5 of the background, opaque. Example: black on white
    /// gives (0*2 + 255*3)/5 = 153 per channel, a mid grey.
    /// </summary>
    private static Color MakeDisabledColor( global::System.Drawing.Color foreColor, Color backColor )
    {
      return System.Drawing.Color.FromArgb(
        ( foreColor.R * 2 + backColor.R * 3 ) / 5,
        ( foreColor.G * 2 + backColor.G * 3 ) / 5,
        ( foreColor.B * 2 + backColor.B * 3 ) / 5 );
    }

    /// <summary>
    /// Disabled items get a plain background and dimmed text, with no selection highlight or focus
    /// rectangle even under the pointer. Enabled items use the standard drawing. Index -1 (no item)
    /// draws only the background and focus rectangle.
    /// </summary>
    private void ComboBox_DrawItem( object sender, DrawItemEventArgs e )
    {
      object item = null;
      if( e.Index >= 0 && e.Index < Items.Count )
        item = Items[e.Index];

      if( IsItemDisabled( e.Index ) )
      {
        using( var backgroundBrush = new SolidBrush( ComboBox.BackColor ) )
          e.Graphics.FillRectangle( backgroundBrush, e.Bounds );

        if( item != null )
        {
          var foreColor = MakeDisabledColor( ComboBox.ForeColor, ComboBox.BackColor );
          TextRenderer.DrawText( e.Graphics, item.ToString(), e.Font, e.Bounds, foreColor, ComboBox.BackColor, TextFormatFlags.NoPrefix | TextFormatFlags.SingleLine );
        }
      }
      else
      {
        e.DrawBackground();
        if( item != null )
          TextRenderer.DrawText( e.Graphics, item.ToString(), e.Font, e.Bounds, e.ForeColor, e.BackColor, TextFormatFlags.NoPrefix | TextFormatFlags.SingleLine );
        e.DrawFocusRectangle();
      }
    }
  }
}
