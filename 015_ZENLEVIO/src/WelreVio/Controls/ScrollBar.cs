/*
 * A custom-drawn scroll bar whose value runs from Minimum to Maximum minus LargeChange and is
 * changed only by dragging its thumb. OnPaint splits the track into the part before the thumb, the
 * thumb and the part after it, and stores the thumb's position and length for the mouse handlers
 * to hit-test. Those parts are drawn with theme parts when the theme is enabled and with system
 * colours otherwise. The control registers with the theme helper on construction and unregisters
 * on dispose. Dragging maps the thumb position to Value and raises Scroll; moving far off the bar
 * restores the value it had when the drag began.
 */
using System;
using System.Windows.Forms;
using System.ComponentModel;
using System.Drawing;
using ZENLEVIO.Common;

namespace WelreVio.Controls
{
  /// <summary>
  /// Represents a themed, custom-drawn scroll bar control.
  /// </summary>
  public class ScrollBar : Control, IThemeChangeListener
  {
    /// <summary>
    /// Initializes a new instance of the <see cref="ScrollBar"/> class.
    /// </summary>
    public ScrollBar()
    {
      this.Tag = "XC";
      TabStop = false;
      // The control paints every pixel itself with no background erase, and repaints on resize.
      SetStyle( ControlStyles.Opaque, true );
      SetStyle( ControlStyles.ResizeRedraw, true );
      SetStyle( ControlStyles.UserPaint, true );
      SetStyle( ControlStyles.AllPaintingInWmPaint, true );

      GlobalVisualThemesHelper.RegisterThemeChangeListener( this );
    }

    protected override void Dispose( bool disposing )
    {
      if( disposing )
        GlobalVisualThemesHelper.UnregisterThemeChangeListener( this );

      base.Dispose( disposing );
    }

    /// <summary>
    /// Null parts make OnPaint use the fallback drawing. Parts are picked by orientation, and
    /// Invalidate is called only once a handle exists.
    /// </summary>
    public void ThemeChanged()
    {
      if( GlobalVisualThemesHelper.IsDRAMEVANThemeEnabled == false )
      {
        partTrack1 = null;
        partTrack2 = null;
        partThumb = null;
      }
      else
      {
        if( vertical )
        {
          partTrack1 = GlobalVisualThemesHelper.GetThemePart( "scrollbar.lowertrackvert" );
          partTrack2 = GlobalVisualThemesHelper.GetThemePart( "scrollbar.uppertrackvert" );
          partThumb = GlobalVisualThemesHelper.GetThemePart( "scrollbar.thumbbtnvert" );
        }
        else
        {
          partTrack1 = GlobalVisualThemesHelper.GetThemePart( "scrollbar.lowertrackhorz" );
          partTrack2 = GlobalVisualThemesHelper.GetThemePart( "scrollbar.uppertrackhorz" );
          partThumb = GlobalVisualThemesHelper.GetThemePart( "scrollbar.thumbbtnhorz" );
        }
      }

      if( IsHandleCreated )
        Invalidate();
    }

    [Browsable( true )]
    [Category( "Behaviour" )]
    [DefaultValue( 0 )]
    public int Minimum
    {
      get
      {
        return minimum;
      }

      set
      {
        // Keeps maximum above minimum + largeChange so the value range is at least 1, then
        // reassigns Value to re-clamp it. Example: maximum 100, largeChange 10, new minimum 95
        // raises maximum to 106.
        if( minimum != value )
        {
          minimum = value;
          if( maximum <= minimum + largeChange )
            maximum = minimum + largeChange + 1;
          Value = this.value;
          Invalidate();
        }
      }
    }

    [Browsable( true )]
    [Category( "Behaviour" )]
    [DefaultValue( 100 )]
    public int Maximum
    {
      get
      {
        return maximum;
      }

      set
      {
        // The mirror rule lowers minimum when needed. Example: minimum 0, largeChange 10, new
        // maximum 5 lowers minimum to 5 - 10 - 1 = -6.
        if( maximum != value )
        {
          maximum = value;
          if( minimum >= maximum - largeChange )
            minimum = maximum - largeChange - 1;
          Value = this.value;
          Invalidate();
        }
      }
    }

    [Browsable( true )]
    [Category( "Behaviour" )]
    [DefaultValue( 1 )]
    public int LargeChange
    {
      get
      {
        return largeChange;
      }

      set
      {
        if( largeChange != value )
        {
          largeChange = value;
          if( maximum <= minimum + largeChange )
            maximum = minimum + largeChange + 1;
          Value = this.value;
          Invalidate();
        }
      }
    }

    [Browsable( true )]
    [Category( "Behaviour" )]
    [DefaultValue( 0 )]
    public int Value
    {
      get
      {
        return this.value;
      }

      set
      {
        // Clamps to [minimum, maximum - largeChange]. With the defaults 0, 100 and 1 the range is
        // 0..99; with largeChange 10, setting 95 gives 90. ValueChanged is raised only on a real
        // change, and Update then repaints at once.
        int newValue = Math.Max( minimum, Math.Min( maximum - largeChange, value ) );
        if( this.value != newValue )
        {
          this.value = newValue;
          Invalidate();
          if( ValueChanged != null )
            ValueChanged( this, EventArgs.Empty );
          Update();
        }
      }
    }

    [Browsable( true )]
    [Category( "Appearance" )]
    [DefaultValue( false )]
    public bool Vertical
    {
      get
      {
        return vertical;
      }

      set
      {
        if( vertical != value )
        {
          vertical = value;
          // Theme parts depend on orientation, so they are reloaded when a theme is active.
          if( partThumb != null )
          {
            ThemeChanged();
          }
          else
          {
            Invalidate();
          }
        }
      }
    }

    [Browsable( true )]
    [Category( "Property Changed" )]
    public event EventHandler ValueChanged;

    [Browsable( true )]
    [Category( "Action" )]
    public event EventHandler Scroll;

    /// <summary>
    /// The thumb is never shorter than this many pixels.
    /// </summary>
    private const int minimumPadWidth = 30;
    private readonly Color barHoveredColorBegin = Color.FromArgb( 255, 230, 120 );
    private readonly Color barHoveredColorEnd = Color.FromArgb( 255, 120, 120 );
    /// <summary>
    /// A drag is cancelled once the pointer is more than this many pixels off the bar, on either
    /// side.
    /// </summary>
    private const int mouseBreakDistance = 500;

    private int minimum;
    private int value;
    private int maximum = 100;
    private int largeChange = 1;
    private bool vertical;
    private int trackPadWidth;
    private int trackPadPos;
    /// <summary>
    /// The value when the drag began, restored when the drag is cancelled.
    /// </summary>
    private int cancelValue;
    private bool padHeld;
    private bool padHovered;
    /// <summary>
    /// Distance from the thumb's start to the pointer at press, so the thumb does not jump under
    /// the pointer.
    /// </summary>
    private int mouseOffset;

    private ISkinPartRenderer partTrack1;
    private ISkinPartRenderer partTrack2;
    private ISkinPartRenderer partThumb;

    /// <summary>
    /// Fills the thumb inset by one pixel with a gradient across its thickness; the end colour is
    /// chosen by held first, then hovered. The outline lines stop short of the corners, and the
    /// corner pixels are filled separately in the darker colour.
    /// </summary>
    private void DrawFallbackThumb( Graphics g, Rectangle rect )
    {
      Rectangle thumbRect = new Rectangle(
        rect.X + 1,
        rect.Y + 1,
        rect.Width - 2,
        rect.Height - 2 );

      Color gradientStart = SystemColors.ControlLightLight;
      Color gradientEnd;
      if( padHeld )
        gradientEnd = SystemColors.HotTrack;
      else if( padHovered )
        gradientEnd = SystemColors.Highlight;
      else
        gradientEnd = SystemColors.ControlDark;
      System.Drawing.Drawing2D.LinearGradientMode gradientMode = vertical ? System.Drawing.Drawing2D.LinearGradientMode.Horizontal : System.Drawing.Drawing2D.LinearGradientMode.Vertical;
      using( System.Drawing.Drawing2D.LinearGradientBrush brush = new System.Drawing.Drawing2D.LinearGradientBrush( thumbRect, gradientStart, gradientEnd, gradientMode ) )
        g.FillRectangle( brush, thumbRect );

      var pen1 = SystemBrushes.ControlDarkDark;
      var pen2 = SystemPens.ControlText;
      g.FillRectangle( pen1, rect.X, rect.Y, 1, 1 );
      g.DrawLine( pen2, rect.X + 1, rect.Y, rect.Right - 2, rect.Y );
      g.FillRectangle( pen1, rect.Right - 1, rect.Y, 1, 1 );
      g.DrawLine( pen2, rect.X, rect.Y + 1, rect.X, rect.Bottom - 2 );
      g.DrawLine( pen2, rect.Right - 1, rect.Y + 1, rect.Right - 1, rect.Bottom - 2 );
      g.FillRectangle( pen1, rect.X, rect.Bottom - 1, 1, 1 );
      g.DrawLine( pen2, rect.X + 1, rect.Bottom - 1, rect.Right - 2, rect.Bottom - 1 );
      g.FillRectangle( pen1, rect.Right - 1, rect.Bottom - 1, 1, 1 );
    }

    protected override void OnPaint( PaintEventArgs e )
    {
      Rectangle leftOrTopRect;
      Rectangle trackPadRect;
      Rectangle rightOrBottomRect;

      // Below 3 pixels in either direction the whole area is drawn as track and no thumb can be
      // hit.
      if( ClientRectangle.Width < 3 || ClientRectangle.Height < 3 )
      {
        trackPadWidth = 0;
        leftOrTopRect = ClientRectangle;
        trackPadRect = Rectangle.Empty;
        rightOrBottomRect = Rectangle.Empty;
      }
      else
      {
        uint range = (uint)( maximum - minimum - largeChange );
        uint pos = (uint)( value - minimum );
        int trackLength = vertical ? ClientRectangle.Height : ClientRectangle.Width;
        double largeChangeDouble = largeChange;
        double rangeDouble = range;

        // Thumb length is the track length times largeChange over the full span, but never under 30
        // pixels; with largeChange 10 and range 90 on a 200 track it is 20, so 30 is used.
        trackPadWidth = Math.Max( minimumPadWidth, (int)Math.Round( trackLength * largeChangeDouble / ( largeChangeDouble + rangeDouble ) ) );
        // Places the thumb in proportion to the value's position in the range and clamps it inside
        // the track. Example: track 200, thumb 30, range 90, value 45 gives 170 * 0.5 = 85.
        trackPadPos = (int)Math.Round( ( trackLength - trackPadWidth ) * ( (double)pos / range ) );
        if( trackPadPos < 0 )
          trackPadPos = 0;
        else if( trackPadPos > trackLength - trackPadWidth )
          trackPadPos = trackLength - trackPadWidth;

        leftOrTopRect = GetScrollBarArea( 0, trackPadPos );
        trackPadRect = GetScrollBarArea( trackPadPos, trackPadWidth );
        rightOrBottomRect = GetScrollBarArea( trackPadPos + trackPadWidth, trackLength - ( trackPadPos + trackPadWidth ) + 1 );
      }
   
      if( leftOrTopRect.Width > 0 && leftOrTopRect.Height > 0 )
      {
        if( partTrack1 != null )
          partTrack1.DrawBackground( e.Graphics, leftOrTopRect, SkinPartState.Normal );
        else
          e.Graphics.FillRectangle( SystemBrushes.ControlDarkDark, leftOrTopRect );
      }

      if( trackPadRect.Width > 0 && trackPadRect.Height > 0 )
      {
        if( partThumb != null )
        {
          // A held thumb is drawn with the part's Disabled state, and hover applies only when not
          // held.
          var thumbState = SkinPartState.Normal;
          if( padHeld )
            thumbState = SkinPartState.Disabled;
          else if( padHovered )
            thumbState = SkinPartState.Hover;
          partThumb.DrawBackground( e.Graphics, trackPadRect, thumbState );
        }
        else
        {
          DrawFallbackThumb( e.Graphics, trackPadRect );
        }
      }

      if( rightOrBottomRect.Width > 0 && rightOrBottomRect.Height > 0 )
      {
        if( partTrack2 != null )
          partTrack2.DrawBackground( e.Graphics, rightOrBottomRect, SkinPartState.Normal );
        else
          e.Graphics.FillRectangle( SystemBrushes.ControlDarkDark, rightOrBottomRect );
      }

      base.OnPaint( e );
    }

    /// <summary>
    /// Turns a start and length along the track into a rectangle across the bar's full thickness.
    /// </summary>
    private Rectangle GetScrollBarArea( int start, int width )
    {
      if( vertical )
        return new Rectangle( 0, start, ClientRectangle.Width, width );
      else
        return new Rectangle( start, 0, width, ClientRectangle.Height );
    }

    protected override void OnMouseDown( MouseEventArgs e )
    {
      if( e.Button == MouseButtons.Left )
      {
        int mousePos = vertical ? e.Y : e.X;
        // Only presses on the thumb start a drag; clicks on the track do nothing.
        if( mousePos >= trackPadPos && mousePos < trackPadPos + trackPadWidth )
        {
          cancelValue = Value;
          mouseOffset = mousePos - trackPadPos;
          padHeld = true;
          Invalidate();
        }
      }

      base.OnMouseDown( e );
    }

    protected override void OnMouseUp( MouseEventArgs e )
    {
      if( padHeld && e.Button == MouseButtons.Left )
      {
        // The first call applies the final position while still held. The second, with padHeld
        // cleared, recomputes hover; e.Button is still Left here, so hover becomes false.
        OnMouseMove( e );
        padHeld = false;
        OnMouseMove( e );
        Invalidate();
      }

      base.OnMouseUp( e );
    }

    protected override void OnMouseMove( MouseEventArgs e )
    {
      int mousePos = vertical ? e.Y : e.X;
      if( padHeld )
      {
        // Math.Abs covers both sides of the bar. Example: thumb at 85 pressed at 100 gives offset
        // 15, and moving to 130 asks for thumb position 115.
        if( Math.Abs( vertical ? e.X : e.Y ) > mouseBreakDistance )
        {
          Value = cancelValue;
          padHeld = false;
          PadHovered = false;
          if( Scroll != null )
            Scroll( this, EventArgs.Empty );
        }
        else
          SetNewPadPos( mousePos - mouseOffset );
      }
      else
      {
        // Hover needs no button pressed, the pointer inside the control, and the pointer over the
        // thumb.
        PadHovered = ( e.Button == MouseButtons.None ) && ClientRectangle.Contains( e.Location ) &&
          ( mousePos >= trackPadPos && mousePos < trackPadPos + trackPadWidth );
      }

      base.OnMouseMove( e );
    }

    protected override void OnMouseLeave( EventArgs e )
    {
      PadHovered = false;
      base.OnMouseLeave( e );
    }

    protected override void OnMouseCaptureChanged( EventArgs e )
    {
      // Losing capture mid-drag ends the drag but keeps the current value, unlike the far-off
      // cancel.
      if( padHeld && !Capture )
      {
        padHeld = false;
        padHovered = false;
        Invalidate();
      }

      base.OnMouseCaptureChanged( e );
    }
    
    /// <summary>
    /// Returns early when the thumb fills the track, since no position could move it. Example:
    /// track 200, thumb 30, position 115, range 90, minimum 0 gives 115/170 * 90 = 60.9, rounded to
    /// 61. The range is computed as a long to avoid int overflow, and Scroll is raised on each call
    /// even when Value is unchanged.
    /// </summary>
    private void SetNewPadPos( int pos )
    {
      int trackLength = vertical ? ClientRectangle.Height : ClientRectangle.Width;
      if( trackPadWidth < 1 || trackLength < 1 || trackPadWidth >= trackLength )
        return;

      if( pos < 0 )
        pos = 0;
      else if( pos > trackLength - trackPadWidth )
        pos = trackLength - trackPadWidth;

      double posInRange = (double)pos / ( trackLength - trackPadWidth );
      long range = (long)maximum - minimum - largeChange;
      Value = (int)( Math.Round( posInRange * range ) + minimum );

      if( Scroll != null )
        Scroll( this, EventArgs.Empty );
    }

    private bool PadHovered
    {
      get
      {
        return padHovered;
      }

      set
      {
        if( padHovered != value )
        {
          padHovered = value;
          // Held drawing ignores hover, so no repaint is needed while the thumb is held.
          if( !padHeld )
            Invalidate();
        }
      }
    }
  }
}
