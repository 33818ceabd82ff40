using Amr;
using ZENLEVIO.Controls.PropertyType;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Security.Policy;
using System.Windows.Forms;

namespace ZENLEVIO.Controls
{
    /// <summary>
    /// BaseProperty class serves as a base for every kind of variable controls.
    /// </summary>
    public abstract class BaseProperty
    {
        #region types & fields
        /// <summary>
        /// Flags are combined freely; SetState adds or clears any mask, and it can hold several
        /// bits at once.
        /// </summary>
        [Flags()]
        public enum ItemState
        {
            None = 0,

            Highlight = 0x001,
            Selected = 0x002,
            HiddenValue = 0x004,
            Hover = 0x008,
            Selectable = 0x010,
            Partial = 0x020,
            Connected = 0x040,  // connected
            TypeHidden = 0x080,
            ForkSelector = 0x100,
            CustomBackColor = 0x200,  // custom background color (used by editable array as indicator for an empty element)
            Hideable = 0x400,
            AlwaysExpanded = 0x800,
            /// <summary>
            /// Blocks copy and paste of the value from one instance to another; it is used for
            /// struct array and table dots.
            /// </summary>
            ImportDisabled = 0x1000, /// <summary>Do not allow copy&paste of property value from one instance to another. Used for struct array and table dots.</summary>
            ManualNotify = 0x2000,
            /// <summary>
            /// Groupped rows stop the climb in GetRootProperty, so the group member itself acts as
            /// the root.
            /// </summary>
            Groupped = 0x4000, /// <summary>Automatically expand if it is only one property in the group and avoid parent message encapsulation</summary>
            IgnoreIntermediateNotify = 0x8000,
            Disabled = 0x10000,
            CanBeDisabled = 0x20000,

            ManualDefaultMode = 0x40000,
            ManuallyDefault = 0x80000,

            /// <summary>
            /// Counts as disabled, like Disabled, and clearing it collapses an expandable row.
            /// </summary>
            VariousValues = 0x100000,
        }
        private ItemState state = ItemState.None;
        private string tip;
        private BaseProperty parent;
        protected List<BaseProperty> Items;
        private bool expanded = false;
        #endregion

        #region virtual methods
        public abstract void DrawRow(Point offset, Graphics context);
        public abstract BaseProperty GetItemAtXY(int x, int y);
        public abstract int ComputeLayout(int topPosition);
        public abstract void Invalidate();
        public abstract void UpdateControl();

        internal virtual AccessibleObject CreateAccessibleObject()
        {
            return new BasePropertyAccessibleObject(this);
        }
        #endregion

        #region props
        private PropertiesControl parentController;
        public PropertiesControl ParentController
        {
            get { return parentController; }
            private set { parentController = value; }
        }

        /// <summary>Background brush</summary>
        internal virtual Brush CustomBackBrush { get; set; }

        /// <summary>Intend level, zero corresponds to the instance itselfs' children, odd level only for interface arrays</summary>
        public int IntendLevel
        {
            // Each level of parent nesting adds one; a row with no parent is at level 0.
            get
            {
                if (Parent != null)
                    return Parent.IntendLevel + 1;
                else
                    return 0;
            }
        }

        /// <summary>The position of item's top</summary>
        public int Top { get; protected set; }

        /// <summary>Height of item</summary>
        public int Height { get; protected set; }

        /// <summary>Tag field for backtracking</summary>
        public object Tag { get; set; }

        /// <summary>Property it's name, type and value part are not empty and it is capable of holding items. NOTE: that the value can be set to nil</summary>
        public bool Expandable { get { return this.Items != null && !TypeDetailsHidden && !Connected; } }
        /// <summary>Whether type part of property is hidden</summary>
        public bool TypeDetailsHidden
        {
            get { return this.HasState(ItemState.TypeHidden); }
            protected set { this.SetState(ItemState.TypeHidden, value); }
        }
        /// <summary>Whether the value part is marked as hidden</summary>
        public bool ValueHidden
        {
            get { return this.HasState(ItemState.HiddenValue); }
            set { this.SetState(ItemState.HiddenValue, value); }
        }
        /// <summary>Whether the value part is marked as connected</summary>
        public bool Connected
        {
            get { return this.HasState(ItemState.Connected); }
            set { this.SetState(ItemState.Connected, value); }
        }
        /// <summary>Stays expanded even if the user set the value to nil/fork/etc.</summary>
        public bool AlwaysExpanded
        {
            get { return this.HasState(ItemState.AlwaysExpanded); }
            set { this.SetState(ItemState.AlwaysExpanded, value); }
        }

        /// <summary>control moved to select variant</summary>
        internal bool ForkSelector
        {
            get { return this.HasState(ItemState.ForkSelector); }
            set { this.SetState(ItemState.ForkSelector, value); }
        }

        /// <summary> Whether this property is disabled for editing and other action </summary>
        public bool IsDisabled
        {
            get
            {
                // Disabled, various values and frozen rows are all treated as not editable.
                return (state & (ItemState.Disabled | ItemState.VariousValues)) != 0 ||
                    IsFrozen;
            }
        }

        /// <summary> If the item is currently hovered by the mouse cursor. </summary>
        public bool IsHovered
        {
            get
            {
                return (state & ItemState.Hover) != 0;
            }
        }

        /// <summary> Property is in a state when it can be made manually default </summary>
        public bool IsManualDefaultMode
        {
            get { return HasState(ItemState.ManualDefaultMode); }
            // The mode spreads down to every child, but only when it actually changes, which stops
            // needless repeated walks.
            set
            {
                if (IsManualDefaultMode != value)
                {
                    SetState(ItemState.ManualDefaultMode, value);
                    if (Items != null)
                        foreach (var prop in Items)
                            prop.IsManualDefaultMode = value;
                }
            }
        }

        /// <summary> Property is marked manually default </summary>
        public bool IsManuallyDefault
        {
            get

            {
                // Outside the manual default mode this is always false, whatever flag is stored.
                if (!IsManualDefaultMode)
                    return false;
                // Partial rows inherit the marker from their parent instead of keeping their own.
                if (HasState(ItemState.Partial) && parent != null)
                    return parent.IsManuallyDefault;
                else
                    return HasState(ItemState.ManuallyDefault);
            }
            set { SetState(ItemState.ManuallyDefault, value); }
        }

        /// <summary>
        /// Property has the default value.
        /// </summary>
        public virtual bool IsDefaultValue { get { return false; } }
        /// <summary>
        /// Property has the default value of its type.
        /// </summary>
        public virtual bool IsDefaultValueOfType { get { return false; } }

        /// <summary>Tooltip for displaying</summary>
        public virtual string Tooltip
        {
            get { return this.tip; }
            set { this.tip = value; }
        }

        /// <summary>The parent of this item that contains this item</summary>
        public BaseProperty Parent
        {
            get { return this.parent; }
            private set { this.parent = value; }
        }

        /// <summary>Whether this item shows all of its children</summary>
        public virtual bool Expanded
        {
            // Disabled rows always report collapsed, even if they were expanded or are set to stay
            // expanded.
            get { return (this.expanded || AlwaysExpanded) && !IsDisabled; }
            internal set { this.expanded = value; }
        }

        /// <summary> Property has value that doesn't allow to change it. </summary>
        public bool IsFrozen { get; set; }

        /// <summary> When frozen - show the value preview, not the default values </summary>
        public bool ShowValueInFrozenState { get; set; }
        #endregion

        #region constructors & destructors
        /// <summary>
        /// Initializes a new instance of the BaseProperty class.
        /// </summary>
        protected BaseProperty(PropertiesControl controller, BaseProperty parent)
        {
            this.ParentController = controller;
            this.Parent = parent;
            this.Visible = true;
        }
        #endregion

        /// <summary>
        /// Returns true when the point is bounded in the control vertical range.
        /// </summary>
        /// <param name="x">Horizontal position of cursor.</param>
        /// <param name="y">Vertical position of cursor.</param>
        /// <returns>True when (x, y) pair is inside the control's dimensions.</returns>
        protected bool InItemRegion(int x, int y)
        {
            // Only the vertical position is tested, and both the top and bottom edges count as
            // inside.
            if (y < this.Top || y > this.Top + this.Height)
                return false;
            else
                return true;
        }

        public void SetState(ItemState newState, bool value = true)
        {
            // value true ORs the bits in, and false masks them out.
            this.state = value ? this.state | newState : this.state & ~newState;
        }

        public bool HasState(ItemState flag)
        {
            // HasFlag on a mask of several bits is true only when all of them are set; passing
            // None always gives true.
            return this.state.HasFlag(flag);
        }

        internal virtual void OnClick(System.Windows.Forms.MouseEventArgs e)
        {
        }

        internal virtual void OnDoubleClick(System.Windows.Forms.MouseEventArgs e)
        {
        }

        internal virtual void OnPropertySelectChanged(bool newState)
        {
            this.SetState(ItemState.Selected, newState);
        }

        internal virtual void OnPropertyHoverChanged(bool newState)
        {
            this.SetState(ItemState.Hover, newState);
        }

        public BaseProperty GetRootProperty()
        {
            // The climb stops at the first Groupped row or at the top of the tree.
            if (Parent != null && !HasState(ItemState.Groupped))
                return Parent.GetRootProperty();
            else
                return this;
        }

        #region Public Items Methods
        /// <summary>The count of childs</summary>
        public int ChildCount { get { return this.Items == null ? 0 : this.Items.Count; } }

        /// <summary>Current childs as an enumerator</summary>
        public IEnumerable<BaseProperty> Children
        {
            // Yields nothing when no child list has been created yet.
            get
            {
                if (this.Items == null)
                    yield break;

                foreach (var child in this.Items)
                    yield return child;
            }
        }

        /// <summary>
        /// Add child behind the others.
        /// </summary>
        /// <param name="newItem">A new item beeing added.</param>
        public virtual void AddChild(BaseProperty newItem)
        {
            if (this.Items == null)
                this.Items = new List<BaseProperty>();

            this.Items.Add(newItem);
        }

        /// <summary>
        /// Inserts child in the specified position.
        /// </summary>
        /// <param name="position">Position where the new item should be put.</param>
        /// <param name="newItem">A new item beeing added.</param>
        /// <exception cref="IndexOutOfRangeException">Position is off the range.</exception>
        public virtual void InsertChild(int position, BaseProperty newItem)
        {
            // A position past the end appends instead of throwing, but a negative one throws.
            if (position < 0)
                throw new System.IndexOutOfRangeException();

            if (this.Items == null)
                this.Items = new List<BaseProperty>();

            if (position > this.Items.Count)
            {
                this.Items.Add(newItem);
                return;
            }

            this.Items.Insert(position, newItem);
        }

        /// <summary>
        /// Returns child in the specified position.
        /// </summary>
        /// <param name="no">Position where is found the property.</param>
        /// <exception cref="IndexOutOfRangeException">No is off the range.</exception>
        public BaseProperty GetChild(int no)
        {
            if (this.Items == null)
                return null;

            // Count is itself allowed through this check, so an index equal to Count reaches the
            // list indexer, which throws ArgumentOutOfRangeException instead.
            if (this.Items.Count < no)
                throw new System.IndexOutOfRangeException();

            return this.Items[no];
        }

        /// <summary>
        /// Sets child `prop` to specified position.
        /// </summary>
        /// <param name="no">Position where is found the property.</param>
        /// <exception cref="IndexOutOfRangeException">No is off the range.</exception>
        public void SetChild(int no, BaseProperty prop)
        {
            // Does nothing silently when the row has no children yet.
            if (this.Items == null)
                return;

            if (this.Items.Count < no)
                throw new System.IndexOutOfRangeException();

            this.Items[no] = prop;
        }

        /// <summary>Clears all items</summary>
        public void ClearChilds()
        {
            if (this.Items == null)
                return;

            // Children that implement IDisposable are disposed before the list is emptied.
            foreach (var item in Items.OfType<IDisposable>())
                item.Dispose();

            this.Items.Clear();
        }

        /// <summary>
        /// Removes child from current list.
        /// </summary>
        /// <param name="child">Item to be removed.</param>
        public void RemoveChild(BaseProperty child)
        {
            if (this.Items != null)
                this.Items.Remove(child);
        }

        /// <summary>
        /// Checks whether property control is in childs list.
        /// </summary>
        /// <param name="child">Property to be compared.</param>
        /// <returns>Yes when property item is in controls list.</returns>
        public bool HasChild(BaseProperty child)
        {
            return this.Items != null && this.Items.Contains(child);
        }

        /// <summary>
        /// Returns order position of specified property.
        /// </summary>
        /// <param name="child">Property item to be checked.</param>
        /// <returns>
        /// Position of control in the list.
        /// Or -1 when list is empty or control is not already present.
        /// </returns>
        public int GetChildIndex(BaseProperty child)
        {
            return this.Items == null ? -1 : this.Items.IndexOf(child);
        }

        /// <summary>
        /// Set custom Brush for this and all children.
        /// </summary>
        /// <param name="customBrush"></param>
        public void SetCustomBackColor(Brush customBrush)
        {
            this.CustomBackBrush = customBrush;
            this.SetState(ItemState.CustomBackColor /* indicator that backcolor is set */, true);
            // Recurses through every descendant, so a whole subtree gets the same background.
            for (int i = 0; i < this.ChildCount; i++)
                GetChild(i).SetCustomBackColor(customBrush);
        }
        #endregion

        /// <summary>
        /// Gets current color value for font color to be drawed.
        /// </summary>
        /// <returns></returns>
        protected virtual Color GetFontColor(ColumnName columnName)
        {
            if (this.HasState(ItemState.Hover))
                return SystemColors.HighlightText;
            if (this.HasState(ItemState.Selected))
                return SystemColors.HighlightText;
            if (!ParentController.Enabled || IsFrozen)
                return SystemColors.GrayText;
            return ParentController.ForeColor;
        }

        /// <summary>
        /// Gets current color value for background color to be drawed.
        /// </summary>
        /// <returns></returns>
        protected virtual Brush GetBackColorBrush()
        {

            // Precedence runs selected, then hover, then custom colour, then odd-row highlight,
            // then partial shading by level, then the default background.
            if (this.HasState(ItemState.Selected))
                return SystemBrushes.Highlight;
            else if (this.HasState(ItemState.Hover))
                return SystemBrushes.HotTrack;
            else if (this.HasState(ItemState.CustomBackColor))
                return this.CustomBackBrush;
            else if (!this.HasState(ItemState.Partial) && this.HasState(ItemState.Highlight) && this.ParentController.HighlightOddRows)
                return this.ParentController.HighlightBrush;
            else if (this.HasState(ItemState.Partial) && ParentController.HighlightOddPartial)
                return (IntendLevel % 2 != 0) ? ParentController.SecondBackgroundBrush : ParentController.FirstBackgroundBrush;
            else
                return this.ParentController.BackgroundBrush;
        }

        /// <summary>
        /// Updates value for current property and invalidated all its children.
        /// </summary>
        /// <param name="newValue">The value to be set.</param>
        public virtual void UpdateValue(Object newValue)
        {

        }

        /// <summary>
        /// Highlights current property when is different then template.
        /// </summary>
        /// <param name="value">`TRUE` for the property to be marked as `highlighted`.</param>
        public void UpdateVariousValuesState(bool value)
        {
            // Returns early when nothing changed, which avoids a collapse and a repaint.
            if (this.HasState(ItemState.VariousValues) == value)
                return; // not changed
            if (!value && this.Expandable)
                this.Expanded = false;
            this.SetState(ItemState.VariousValues, value);
            this.Invalidate();

        }

        internal virtual string GetToolTip(ColumnName selectedColumn)
        {
            return Tooltip;
        }

        public bool Visible { get; internal set; }

        public virtual bool IsReadonly { get { return false; } set { } }

        internal virtual void Retranslate()
        {
            // Should be overriden in descendant classes
        }

        public Rectangle ColumnBound(ColumnName name)
        {
            var column = ParentController.Manager[name];
            return new Rectangle(column.Left, Top, column.Width, ParentController.Manager.LineHeight);
        }

        public Rectangle ColumnBound(int index)
        {
            var column = ParentController.Manager[index];
            return new Rectangle(column.Left, Top, column.Width, ParentController.Manager.LineHeight);
        }

        public Rectangle Bounds
        {
            get { return new Rectangle(0, Top, ParentController.Manager.LineWidth, ParentController.Manager.LineHeight); }
        }

        public virtual void OnMouseOver(ColumnName column, ref bool revertCursor, ref bool suppressCursorChange, ref Cursor newCursor)
        {
            // Frozen rows reset the cursor and block any further cursor change by the caller.
            if (IsFrozen)
            {
                revertCursor = true;
                suppressCursorChange = true;
            }
        }

        public class BasePropertyAccessibleObject : AccessibleObject
        {
            private BaseProperty property;
            private List<AccessibleObject> children;

            public BaseProperty Property => property;

            public System.Collections.ObjectModel.ReadOnlyCollection<AccessibleObject> AccessibilityChildObjects
            {
                get { return children.AsReadOnly(); }
            }

            public BasePropertyAccessibleObject(BaseProperty property)
            {
                this.property = property;
                // The child list is built once in the constructor, so children added later do not
                // appear in it.
                this.children = GetChildAccessibleObjects();
            }

            protected virtual List<AccessibleObject> GetChildAccessibleObjects()
            {
                var children = new List<AccessibleObject>();
                for (int i = 0; i < property.ChildCount; i++)
                {
                    children.Add(property.GetChild(i).CreateAccessibleObject());
                }
                return children;
            }

            public override string Name
            {
                get
                {
                    var rp = property as RowPresenter;
                    if (rp != null)
                        return rp.Name;
                    return property.GetType().Name;
                }
            }

            public override string Value
            {
                get
                {
                    var rp = property as RowPresenter;
                    if (rp != null)
                        return rp.GetColumnValueText();
                    return "No value attribute of type " + property.GetType()?.ToString();
                }
            }

            public override Rectangle Bounds
            {
                get
                {
                    // The screen position of the row top has the scroll offset taken away; a row
                    // at Top 100 with a vertical scroll of 40 gives a Y of 60 relative to the
                    // control origin.
                    var pos = property.ParentController.PointToScreen(new Point(0, property.Top));
                    var scrollOffset = property.ParentController.ScrollOffset;
                    return new Rectangle(
                        pos.X - scrollOffset.X,
                        pos.Y - scrollOffset.Y,
                        property.ParentController.Manager.LineWidth,
                        property.ParentController.Manager.LineHeight);
                }
            }

            public override AccessibleStates State
            {
                get
                {
                    var states = AccessibleStates.None;
                    if (!property.Visible)
                        states |= AccessibleStates.Invisible;
                    if (property.Expanded)
                        states |= AccessibleStates.Expanded;
                    else
                        states |= AccessibleStates.Collapsed;
                    return states;
                }
            }

            public override AccessibleObject GetChild(int index)
            {
                return children[index];
            }

            public override AccessibleRole Role
            {
                get { return AccessibleRole.PropertyPage; }
            }

            public override int GetChildCount()
            {
                return children.Count;
            }

            public override AccessibleObject HitTest(int x, int y)
            {
                // Only this row is returned on a hit, never one of its children.
                if (!Bounds.Contains(x, y))
                    return null;
                return this;
            }

        }
    }
}
