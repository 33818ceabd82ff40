using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Reflection;
using System.Windows.Forms;
using HMI.Data;
using TallaRo.Data.Dialogs;
using WelreVio.Data;

namespace HMI.UI.Designers
{
	/// <summary>
	/// A button that shows a value of a program type and edits it in the editor dialog registered
	/// for that type. The value is handed to the dialog, and taken back, as program data through
	/// the converter of its .NET type.
	/// </summary>
	public class BaseButtonPlugin<T> : Button where T : class, new()
	{
		protected T value;
		private readonly string typeName;
		private readonly string windowTitle;

		public BaseButtonPlugin(string typeName, string windowTitle, string imageName)
		{
			this.typeName = typeName;
			this.windowTitle = windowTitle;
			ImageAlign = ContentAlignment.MiddleLeft;
			TextImageRelation = TextImageRelation.ImageBeforeText;
			Stream image = GetType().Assembly.GetManifestResourceStream(GetType().Namespace + "." + imageName);
			if (image != null)
				Image = Image.FromStream(image);
			InitDefaultValue();
			UpdateText();
		}

		protected virtual void InitDefaultValue()
		{
			value = new T();
		}

		[Browsable(false)]
		public bool IsEditorOpened { get; private set; }

		[Browsable(false)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public virtual T Value
		{
			get { return value; }
			set
			{
				if (IsEditorOpened)
					return;
				this.value = value;
				OnValueChanged();
			}
		}

		[Category("Property Changed")]
		public event EventHandler ValueChanged;

		protected virtual void OnValueChanged()
		{
			UpdateText();
			if (ValueChanged != null)
				ValueChanged(this, EventArgs.Empty);
		}

		private void UpdateText()
		{
			Text = GetTextValue();
		}

		/// <summary>
		/// The value's short description ("Nil" without a value).
		/// </summary>
		protected virtual string GetTextValue()
		{
			return value == null ? "Nil" : (string)((dynamic)value).GetText();
		}

		protected virtual void FillAdditionalResources(List<IDataResource> resources)
		{
		}

		protected virtual void FillAdditionalAttributes(IAttributeContainer container)
		{
		}

		protected virtual void AfterOpenPlugin(IAttributeContainer container)
		{
		}

		protected override void OnClick(EventArgs e)
		{
			base.OnClick(e);
			IDataDialog dialog = DataHandlerManager.Instance.GetDialogEditor(typeName);
			if (dialog == null)
			{
				MessageBox.Show(this, String.Format("No editor for type \"{0}\" is installed.", typeName), "HMI", MessageBoxButtons.OK, MessageBoxIcon.Error);
				return;
			}
			IsEditorOpened = true;
			try
			{
				IAttributeContainer container = dialog as IAttributeContainer;
				var resources = new List<IDataResource>();
				FillAdditionalResources(resources);
				dialog.SetResources(resources);
				if (container != null)
					FillAdditionalAttributes(container);
				Amr.Type type = Amr.Type.Env.GetType(typeName);
				// The array editors name their element type; their value converts to its array.
				IAmrConverter converter = AmrConverters.FindTo(typeof(T), type) ?? AmrConverters.FindTo(typeof(T), Amr.Type.Env.GetType(typeName + "Array"));
				dialog.SetData(value == null || converter == null ? null : converter.ConvertToDefaultAmr(value), windowTitle);
				DialogResult result = dialog.ShowDialog(this);
				AfterOpenPlugin(container);
				IsEditorOpened = false;
				Amr.Data data = dialog.GetData() as Amr.Data;
				if (result == DialogResult.OK && data != null)
				{
					object newValue = new T();
					AmrConverters.FindFrom(typeof(T), data.Type).ConvertFromAmr(data, ref newValue);
					Value = (T)newValue;
				}
				else if (result != DialogResult.OK && result != DialogResult.Cancel)
					Value = null;
			}
			finally
			{
				IsEditorOpened = false;
				dialog.Dispose();
			}
		}
	}

	/// <summary>
	/// A shape editor button: the editor also shows the image given to BackgroundImage.
	/// </summary>
	public class ButtonDesinger<T> : BaseButtonPlugin<T> where T : class, new()
	{
		public ButtonDesinger(string typeName, string windowTitle, string imageName)
			: base(typeName, windowTitle, imageName)
		{
		}

		[Browsable(false)]
		[HMIBrowsable(false)]
		[HMIPortProperty(HMIPortDirection.CanConnectToIn)]
		[DefaultValue(null)]
		public new Image BackgroundImage { get; set; }

		[Browsable(true)]
		[HMIBrowsable(true)]
		[HMIStatePort]
		[HMIPortProperty(HMIPortDirection.CanConnectToOut)]
		public override T Value
		{
			get { return base.Value; }
			set { base.Value = value ?? new T(); }
		}

		protected override void FillAdditionalResources(List<IDataResource> resources)
		{
			base.FillAdditionalResources(resources);
			if (BackgroundImage != null)
				resources.Add(new BackgroundImageResource
				{
					Image = AmrConverters.FindTo(typeof(Image), Amr.Type.Env.GetType("Image")).ConvertToDefaultAmr(BackgroundImage),
					Caption = "BackgroundImage",
					IsDefault = true,
				});
		}
	}

	/// <summary>
	/// An editor button that keeps the editor dialog's own configuration between sessions.
	/// </summary>
	public class ButtonDesignerWithPluginConfiguration<T> : ButtonDesinger<T> where T : class, new()
	{
		private byte[] pluginConfiguration;

		public ButtonDesignerWithPluginConfiguration(string typeName, string windowTitle, string imageName)
			: base(typeName, windowTitle, imageName)
		{
		}

		[Browsable(false)]
		[HMIBrowsable(false)]
		[HMIStatePort]
		[DefaultValue(null)]
		public byte[] PluginConfigurationBytes
		{
			get { return pluginConfiguration; }
			set
			{
				if (!IsEditorOpened)
					pluginConfiguration = value;
			}
		}

		protected override void FillAdditionalAttributes(IAttributeContainer container)
		{
			base.FillAdditionalAttributes(container);
			container.SetAttribute("PLUGINCONFIG", "", pluginConfiguration ?? new byte[0]);
			container.SetAttribute("HMI_MODE", "", new byte[0]);
		}

		protected override void AfterOpenPlugin(IAttributeContainer container)
		{
			base.AfterOpenPlugin(container);
			Tuple<string, byte[]> attribute = container == null ? null : container.GetAttribute("PLUGINCONFIG");
			if (attribute != null && attribute.Item2 != null && attribute.Item2.Length > 0)
				pluginConfiguration = attribute.Item2;
		}
	}
}
