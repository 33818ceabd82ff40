/*
 * Generic base for plugin-based model editors, where T is an Amr type with a parameterless
 * constructor. It keeps designer-visible behaviour settings and turns them into plugin input:
 * FillAdditionalResources appends a complexity-level resource and a template-matching resource
 * after the base resources, and FillAdditionalAttributes records which background image to open
 * first. The nested PluginConfigurationData wraps a configuration byte array and is also used by
 * editors outside this hierarchy.
 */
using System;
using System.Windows.Forms;
using Amr;
using Amr.Base;
using AmrLibrary.Editors;
using HMI.UI.Designers;
using System.Collections.Generic;
using HMI.Serialization;
using WelreVio.Data;
using System.ComponentModel;
using HMI.UI.Base;
using System.IO.Compression;

namespace HMI.ShapeDesigners
{
    class ModelEditorBase<T> : ButtonDesignerWithPluginConfiguration<T> where T : BasicAmrType, new()
    {
        #region Variables

        /// <summary>
        /// Stored as a number rather than the enum: Basic is 0 and Expert is 2, and this number is
        /// what ComplexityLevelResource receives.
        /// </summary>
        int complexityLevel;
        bool allowChangingLevel;

        #endregion Variables

        #region Properties

        #region Behavior

        [Browsable(true)]
        [HMIBrowsable(true)]
        [DefaultValue(false)]
        [Category("Behavior")]
        [HMIPortProperty(HMIPortDirection.Property)]
        [Description("Allows to change plugin complexity level.")]
        public bool AllowChangingLevel
        {
            get { return allowChangingLevel; }
            set { allowChangingLevel = value; }
        }

        /// <summary>
        /// DefaultValue does not set the property; the constructor sets it to true so the attribute
        /// matches the real initial value.
        /// </summary>
        [Browsable(true)]
        [HMIBrowsable(true)]
        [DefaultValue(true)]
        [Category("Behavior")]
        [HMIPortProperty(HMIPortDirection.Property)]
        [Description("Controls displaying plugin info message.")]
        public bool InfoMessageVisible { get; set; }

        [Browsable(true)]
        [HMIBrowsable(true)]
        [DefaultValue(true)]
        [Category("Behavior")]
        [HMIPortProperty(HMIPortDirection.Property)]
        [Description("Controls displaying load image button.")]
        public bool LoadImageButtonVisible { get; set; }

        [Browsable(true)]
        [HMIBrowsable(true)]
        [Category("Behavior")]
        [Description("Default plugin complexity level.")]
        public PluignComplexityLevel ComplexityLevel
        {
            // Any nonzero number reads as Expert, so setting Expert stores 2 and reads back as
            // Expert.
            get { return complexityLevel == 0 ? PluignComplexityLevel.Basic : PluignComplexityLevel.Expert; }

            set { this.complexityLevel = value == PluignComplexityLevel.Basic ? 0 : 2; }
        }

        #endregion Behavior

        #region Data

        [Browsable(false)]
        [HMIBrowsable(false)]
        [HMIPortProperty(HMIPortDirection.None)]
        [Description("Message to be shown inside designer window.")]
        public string Message { get; set; }

        #endregion Data
        /// <summary>
        /// With no initializer this starts at StoredImage, the enum's zero member.
        /// </summary>
        [Browsable(true)]
        [HMIBrowsable(true)]
        [Category("Behavior")]
        [Description("Default background image which should be opened when editor starts.")]
        public DefaultBackgroundImagType DefaultBackgroundImage { get; set; }

        #endregion Properties

        #region Enums

        public enum PluignComplexityLevel
        {
            Basic,
            Expert
        }

        public enum DefaultBackgroundImagType
        {
            StoredImage,
            ReferenceImage
        }

        #endregion Enums

        [Serializable]
        public class PluginConfigurationData
        {
            /// <summary>
            /// Stores the given array reference as is; a null array is accepted.
            /// </summary>
            public PluginConfigurationData (byte[] data)
            {
                Data = data;
            }

            public byte[] Data { get; private set; }
        }
        public ModelEditorBase(string typeName, string windowTitle)
            : base(typeName, windowTitle, "CreateModel_16.png")
        {
            // (int)Basic is 0, matching the encoding ComplexityLevel uses.
            complexityLevel = (int)PluignComplexityLevel.Basic;
            allowChangingLevel = false;

            InfoMessageVisible = true;
            LoadImageButtonVisible = true;
        }

        protected override void FillAdditionalResources(List<IDataResource> resources)
        {
            base.FillAdditionalResources(resources);
            resources.Add(new ComplexityLevelResource(complexityLevel, allowChangingLevel));
            // The visibility flags go in as the second and third arguments; the first is fixed to
            // false.
            resources.Add(new TemplateMatchingResource(false, LoadImageButtonVisible, InfoMessageVisible));
        }

        protected override void FillAdditionalAttributes(IAttributeContainer container)
        {
            base.FillAdditionalAttributes(container);
            // The enum name itself is sent as text, e.g. "ReferenceImage", with no byte payload.
            container.SetAttribute("FIRST_PAGE_AT_LOAD", DefaultBackgroundImage.ToString(), (byte[])null);
        }
    }
}
