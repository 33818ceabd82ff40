/*
 * Wraps an EditModelWindow as a data dialog for one template-matching model type and exposes its
 * saved settings as a single "PLUGINCONFIG" attribute. The host hands in stored parameter bytes
 * and a file name through SetAttribute, uses SetData to check the value's type and set the title,
 * then calls ShowDialog. Afterwards GetAttribute or Attributes return the file name together with
 * either freshly saved window parameters or the bytes that were loaded. The abstract base holds
 * all of this behaviour, and each concrete subclass only pairs a type-name string with a
 * TMModelType.
 */
using System;
using WelreVio.Data;
using BravaRex;
using TemplateMatchingPlugin;
using ZENLEVIO.Common;
using System.Collections.Generic;

namespace TallaRo.Data.Dialogs
{
	abstract class PluginDialogEditModel : IAttributeContainer, IDataDialog, IDisposable
	{
		private EditModelWindow _modelWindow;

		/// <summary>
		/// Starts as OK, so attributes requested before any ShowDialog call are taken from the
		/// window rather than from the loaded bytes.
		/// </summary>
		protected System.Windows.Forms.DialogResult Result = System.Windows.Forms.DialogResult.OK;

        protected PluginDialogEditModel(TMModelType modelType)
        {
            _modelType = modelType;
            _modelWindow = new EditModelWindow(_modelType);
        }

        /// <summary>
        /// Rebuilds the window on demand after Dispose has cleared the field, using the model type
        /// stored by the constructor.
        /// </summary>
        internal EditModelWindow Window
        {
            get
            {
                if (_modelWindow == null)
                {
                    _modelWindow = new EditModelWindow(_modelType);
                }
                return _modelWindow;
            }
        }
			
		public bool HideSelectors
		{ 
			get { return this._modelWindow.HideSelectors; }
			set { this._modelWindow.HideSelectors = value; }
		}

		public void SetData(object data, string displayName)
		{
			// A value that is not Amr.Data is ignored without error; an Amr value with a different
			// type name throws.
			if (!(data is Amr.Data @struct))
				return;

			string typeName = @struct.TypeName;
			if (!SupportedDataType().Equals(typeName))
				throw new Exception(string.Format("Type {0} is not supported.", typeName));

			// The format string goes through Translator.Tr before the display name is inserted;
			// untranslated, "Model1" gives "Model1 - Model Definition".
			Window.Text = string.Format(Translator.Tr("{0} - Model Definition"), displayName);
		}

		public object GetData()
		{
			return Window.GetData();
		}

		/// <summary>
		/// No editor state is kept: the getter returns null and assignments are discarded.
		/// </summary>
		public IEditorState State
		{
			get { return null; }
			set { }
		}

		public void SetResources(List<IDataResource> resources)
		{
			Window.SetResources(resources);
		}

		public List<IDataResource> GetResources()
		{
			return null;
		}

		/// <summary>
		/// Result is stored so that GetModelAttribute can later choose between saving the window's
		/// parameters and returning the loaded ones.
		/// </summary>
		public System.Windows.Forms.DialogResult ShowDialog(System.Windows.Forms.Control owner)
		{
            Window.BeforeDialogShow();
			Result = Window.ShowDialog(owner);
			return Result;
		}

		public string[] DataTypes
		{
			get { return new[] { SupportedDataType() }; }
		}

		public abstract string SupportedDataType();

        private string _currentFileName;
        private byte[] _parameters;
        private readonly TMModelType _modelType;

        /// <summary>
        /// Only "PLUGINCONFIG" is handled here. Null or empty data keeps the earlier bytes, but the
        /// file name is replaced either way. Every other name goes to the window.
        /// </summary>
        public void SetAttribute(string name, string fileName, byte[] data)
        {
            if (name == "PLUGINCONFIG")
            {
                if (data != null && data.Length > 0)
                {
                    _parameters = data;
                    Window.LoadParameters(_parameters);
                }
                _currentFileName = fileName;
                return;
            }
            Window.SetAttribute(name, fileName, data);
        }

        private string GenerateNewFileName()
        {
            // Example: a GUID beginning "3f2a9c1e-" in an EdgeModel dialog yields
            // "3f2a9c1e.EdgeModel.avconfig".
            return Guid.NewGuid().ToString().Substring(0, 8) + "." + SupportedDataType() + ".avconfig";
        }

        /// <summary>
        /// The name argument is ignored, and every request returns the model attribute.
        /// </summary>
        public Tuple<string, byte[]> GetAttribute(string name)
        {
            return GetModelAttribute();
        }

        private Tuple<string, byte[]> GetModelAttribute()
        {
            byte[] parameters;
            if (Result == System.Windows.Forms.DialogResult.OK)
            {
                // A new name is generated only on an OK result with no name set, so a name passed
                // in through SetAttribute is kept.
                if (String.IsNullOrEmpty(_currentFileName))
                {
                    _currentFileName = GenerateNewFileName();
                }
                parameters = Window.SaveParameters();
            }
            else
            {
                // On any result other than OK, the bytes from SetAttribute are returned; they are
                // null if none were loaded.
                parameters = _parameters;
            }
            return new Tuple<string, byte[]>(_currentFileName, parameters);
        }

      

        /// <summary>
        /// Yields one "PLUGINCONFIG" entry, or nothing when no parameter bytes are available.
        /// </summary>
        public IEnumerable<Tuple<string, string, byte[]>> Attributes()
        {
            Tuple<string, byte[]> tuple = GetModelAttribute();
            if (tuple.Item2 == null)
            {
                yield break;
            }
            yield return new Tuple<string, string, byte[]>("PLUGINCONFIG", tuple.Item1, tuple.Item2);
        }

		/// <summary>
		/// The field is cleared after disposing, so a later access to Window builds a new window.
		/// </summary>
		public void Dispose()
		{
			// Cleanup.
			if (Window != null)
			{
				Window.Dispose();
				_modelWindow = null;
			}
		}
	}

	/// <summary>
	/// Each subclass fixes the type name reported by SupportedDataType and DataTypes, and the
	/// TMModelType handed to the window.
	/// </summary>
	class PluginDialogEditEdgeModel : PluginDialogEditModel
	{
		private const string SupportedType = "EdgeModel";

		public PluginDialogEditEdgeModel()
            : base(TMModelType.EdgeModel)
        { }

		public override string SupportedDataType()
		{
			return SupportedType;
		}

		/// <summary>
		/// Case-sensitive ordinal comparison; a null typeName throws because Equals is called on
		/// it.
		/// </summary>
		public static bool IsTypeSupported(string typeName)
		{
			return typeName.Equals(SupportedType);
		}
	}


	class PluginDialogEditEdgeModel2 : PluginDialogEditModel
	{
		private const string SupportedType = "EdgeModel2";

		public PluginDialogEditEdgeModel2()
			: base(TMModelType.EdgeModel2)
		{ }

		public override string SupportedDataType()
		{
			return SupportedType;
		}

		public static bool IsTypeSupported(string typeName)
		{
			return typeName.Equals(SupportedType);
		}
	}


	class PluginDialogEditEdgeModel_Elastic : PluginDialogEditModel
	{
		private const string SupportedType = "EdgeModel_Elastic";

		public PluginDialogEditEdgeModel_Elastic()
			: base(TMModelType.EdgeModel_Elastic)
		{ }

		public override string SupportedDataType()
		{
			return SupportedType;
		}

		public static bool IsTypeSupported(string typeName)
		{
			return typeName.Equals(SupportedType);
		}
	}

	class PluginDialogEditGrayModel : PluginDialogEditModel
	{
		private const string SupportedType = "GrayModel";

		public PluginDialogEditGrayModel()
			: base(TMModelType.GrayModel)
		{ }

		public override string SupportedDataType()
		{
			return SupportedType;
		}

		public static bool IsTypeSupported(string typeName)
		{
			return typeName.Equals(SupportedType);
		}
	}

	/// <summary>
	/// IsTypeSupported matches "GrayModel2" exactly, so the GrayModel and GrayModel2 dialogs never
	/// claim each other's type.
	/// </summary>
	class PluginDialogEditGrayModel2 : PluginDialogEditModel
	{
		private const string SupportedType = "GrayModel2";

		public PluginDialogEditGrayModel2()
			: base(TMModelType.GrayModel2)
		{ }

		public override string SupportedDataType()
		{
			return SupportedType;
		}

		public static bool IsTypeSupported(string typeName)
		{
			return typeName.Equals(SupportedType);
		}
	}
}
