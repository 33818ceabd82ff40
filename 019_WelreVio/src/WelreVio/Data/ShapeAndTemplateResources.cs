/*
 * Defines resources that carry shape and template-matching context for editors. Each class
 * implements IDataResource directly instead of using a shared base. The two collection resources
 * always report Calculated as true, so they are treated as computed input that the editor cannot
 * change. The template-matching resource instead holds three visibility flags fixed by its
 * constructor.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using Rectangle = System.Drawing.Rectangle;
using WelreVio.Program;

namespace WelreVio.Data
{
    public class Rectangle2DCollectionResource : IDataResource
    {
        #region IDataResource members

        public bool IsDefault { get; set; }
        public string Caption { get; set; }
        public string MissingReason { get; set; }
        public string AdditionalInfo { get; set; }
        public string Identifier { get; set; }
        public Port Port { get; set; }
        public DataResourceSourceType Source { get; set; }
        /// <summary>
        /// The getter always returns true, and the private setter discards its value, so nothing in
        /// this class can make the rectangles count as editable.
        /// </summary>
        public bool Calculated
        {
            get { return true; }
            private set { }
        }
        public bool Enabled { get; set; }

        #endregion

        /// <summary>
        /// Array of Rectangle2D.
        /// </summary>
        public Amr.Data Rectangles { get; set; }
    }


    public class RegionArrayResource : IDataResource
    {
        #region IDataResource members

        public bool IsDefault { get; set; }
        public string Caption { get; set; }
        public string MissingReason { get; set; }
        public string AdditionalInfo { get; set; }
        public string Identifier { get; set; }
        public Port Port { get; set; }
        public DataResourceSourceType Source { get; set; }
        /// <summary>
        /// As with Rectangle2DCollectionResource, the setter is empty, so Calculated stays true
        /// whatever is assigned.
        /// </summary>
        public bool Calculated
        {
            get { return true; }
            private set { }
        }
        public bool Enabled { get; set; }

        #endregion

        /// <summary>
        /// Unlike Rectangles, which is typed as Amr.Data, this property is an Amr.List.
        /// </summary>
        public Amr.List RegionArray { get; set; }
    }


    public class TemplateMatchingResource : IDataResource
    {
        #region Non-IDataResource members

        // Determines whether the Help ("?") button can be visible in the template editor.
        public bool AllowHelpDisplay { get; private set; }

        // Determines whether the "Load the image again" button can be visible.
        public bool LoadImageButtonVisible { get; private set; }

        // Determines whether the infoTip can be visible.
        public bool InfoTipVisible { get; private set; }

        #endregion

        /// <summary>
        /// The three flags only control whether editor elements may be shown; they have private
        /// setters, so they cannot change after construction.
        /// </summary>
        public TemplateMatchingResource(bool allowHelpDisplay, bool loadImageBtnVisible, bool infoTipVisible)
        {
            AllowHelpDisplay = allowHelpDisplay;
            LoadImageButtonVisible = loadImageBtnVisible;
            InfoTipVisible = infoTipVisible;
        }

        #region IDataResource members

        public bool IsDefault { get; set; }
        public string Caption { get; set; }
        public string MissingReason { get; set; }
        public string AdditionalInfo { get; set; }
        public string Identifier { get; set; }
        public DataResourceSourceType Source { get; set; }
        /// <summary>
        /// Nothing assigns this property, so it keeps the default false, and template-matching
        /// resources count as editable.
        /// </summary>
        public bool Calculated { get; private set; }
        public bool Enabled { get; set; }
        public Port Port { get; set; }

        #endregion
    }
}
