/*
 * Wraps one of two device-browser forms, a GigE manager or a GenTL manager, as a data dialog that
 * edits one value of the six listed type names. SetData picks the manager from the value's kind
 * and type name, creates it on first use, seeds it with the current value and switches it into the
 * matching mode. SetResources can then hand in a device address from another input, so that format
 * or parameter choices refer to that device. ShowDialog shows whichever manager exists, and
 * GetData copies the manager's selection back into the same data object; Dispose releases both
 * managers.
 */
using System;
using System.Linq;
using System.Collections.Generic;
using System.Windows.Forms;
using Amr;
using WelreVio.Data;
using Amr.Adk;
using GenicamKit.UI;

namespace TallaRo.Data.Dialogs
{
  /// <summary>
  /// This editor allows to set a camera to be used. First select a device if not done already. Secondly select pixel format which will be used to capture an image.
  /// </summary>
  public class PluginGenDevice : IDataDialog, IDisposable
  {
    /// <summary>
    /// Type names accepted by IsTypeSupported; GenAddress is handled as a struct with VendorName,
    /// TLType and DeviceID fields, and the other five as strings.
    /// </summary>
    static readonly string[] dataTypes = {
      "GevAddress",
      "GevPixelFormat",
      "GevParameterName",
      "GenAddress",
      "GenPixelFormat",
      "GenParameterName",
    };

    /// <summary>
    /// The object last given to SetData; GetData writes the selection into this same instance and
    /// returns it, so changes are made in place.
    /// </summary>
    Amr.Data currentData;

    /// <summary>
    /// Creates the manager once and reuses it, so later SetData calls keep the same form and its
    /// state.
    /// </summary>
    private void InitGevManager()
    {
      if (gevManager == null)
      {
        gevManager = new GigEDeviceManager(false);
      }
    }

    private void InitGenManager()
    {
      if (genManager == null)
      {
        genManager = new GenTLDeviceManager();
      }
    }

    /// <summary>
    /// Copies the struct's three string fields into the address; the struct field is spelled
    /// DeviceID while the address member is DeviceId.
    /// </summary>
    GenTLDeviceAddress ReadGenAddress(Struct dataStruct)
    {
      GenTLDeviceAddress address;
      address.VendorName = dataStruct["VendorName"].asString().Value;
      address.TLType = dataStruct["TLType"].asString().Value;
      address.DeviceId = dataStruct["DeviceID"].asString().Value;

      return address;
    }
    
    public void SetData(object obj, string displayName)
    {
      var newData = obj as Amr.Data;
      // Objects that are not Amr.Data are ignored, and currentData keeps its previous value.
      if (newData == null) { return; }

      // Stored before the type checks, so a value whose kind and name match no branch is still
      // kept, but no manager is created for it.
      currentData = newData;

      if (newData.TypeKind == TypeKind.String)
      {
        if (newData.TypeName == "GevAddress")
        {
          InitGevManager();
          // The current value is set before the mode so the form opens with it already selected.
          gevManager.CurrentAddress = newData.asString().Value;
          gevManager.SetPluginMode(GigEDeviceManager.PluginMode.DeviceSelect);
        }
        else if (newData.TypeName == "GevPixelFormat")
        {
          InitGevManager();
          gevManager.CurrentPixelFormat = newData.asString().Value;
          gevManager.SetPluginMode(GigEDeviceManager.PluginMode.PixelFormatPick);
        }
        else if (newData.TypeName == "GevParameterName")
        {
          InitGevManager();
          gevManager.CurrentParameterName = newData.asString().Value;
          gevManager.SetPluginMode(GigEDeviceManager.PluginMode.ParameterNamePick);
        }
        else if (newData.TypeName == "GenPixelFormat")
        {
          InitGenManager();
          genManager.SelectedPixelFormat = newData.asString().Value;
          genManager.SetSelectionMode(GenTLDeviceManager.BrowserMode.SelectPixelFormat);
        }
        else if (newData.TypeName == "GenParameterName")
        {
          InitGenManager();
          genManager.SelectedParameterName = newData.asString().Value;
          genManager.SetSelectionMode(GenTLDeviceManager.BrowserMode.SelectParameterName);
        }
      }
      else if (newData.TypeKind == TypeKind.Struct)
      {
        if (newData.TypeName == "GenAddress")
        {
          InitGenManager();
          genManager.SelectedDevice = ReadGenAddress(newData.asStruct());
          genManager.SetSelectionMode(GenTLDeviceManager.BrowserMode.SelectDevice);
        }
      }
    }

    /// <summary>
    /// Returns the GigE manager when one exists, otherwise the GenTL manager, which may be null; if
    /// both were created by earlier SetData calls, the GigE form is the one shown.
    /// </summary>
    Form MyDialog
    {
      get
      {
        if (gevManager == null)
        {
          return genManager;
        }
        return gevManager;
      }
    }

    /// <summary>
    /// Cancel is returned when no manager has been created, for example before SetData or for an
    /// unmatched type.
    /// </summary>
    DialogResult IDataDialog.ShowDialog(Control owner)
    {
      if (MyDialog == null)
      {
        return DialogResult.Cancel;
      }
      else
      {
        return MyDialog.ShowDialog(owner);
      }
    }

    /// <summary>
    /// Mirrors SetData: each branch copies the matching manager's selection into currentData, and
    /// the null checks leave the data unchanged when that manager was never created.
    /// </summary>
    object IDataDialog.GetData()
    {
      if (currentData == null) { return null; }

      if (currentData.TypeKind == TypeKind.String)
      {
        if (currentData.TypeName == "GevAddress" && gevManager != null)
        {
          currentData.asString().Value = gevManager.CurrentAddress;
        }
        else if (currentData.TypeName == "GevPixelFormat" && gevManager != null)
        {
          currentData.asString().Value = gevManager.CurrentPixelFormat;
        }
        else if (currentData.TypeName == "GevParameterName" && gevManager != null)
        {
          currentData.asString().Value = gevManager.CurrentParameterName;
        }
        else if (currentData.TypeName == "GenPixelFormat" && genManager != null)
        {
          currentData.asString().Value = genManager.SelectedPixelFormat;
        }
        else if (currentData.TypeName == "GenParameterName" && genManager != null)
        {
          currentData.asString().Value = genManager.SelectedParameterName;
        }
      }
      else if (currentData.TypeKind == TypeKind.Struct)
      {
        if (currentData.TypeName == "GenAddress" && genManager != null)
        {
          // Fields are written into the existing struct rather than a new one.
          var dataStruct = currentData.asStruct();
          dataStruct["VendorName"].asString().Value = genManager.SelectedDevice.VendorName;
          dataStruct["TLType"].asString().Value = genManager.SelectedDevice.TLType;
          dataStruct["DeviceID"].asString().Value = genManager.SelectedDevice.DeviceId;
        }
      }

      return currentData;
    }

    private GigEDeviceManager gevManager;
    private GenTLDeviceManager genManager;

    /// <summary>
    /// No editor state is kept: the getter returns null and the setter ignores its value.
    /// </summary>
    public IEditorState State
    {
      get
      {
        return null;
      }
      set
      {
      }
    }

    string[] IDataDialog.DataTypes
    {
      get
      {
        return dataTypes;
      }
    }

    /// <summary>
    /// Only "inAddress" and "inScope" resources with non-nil data are used, and an address is
    /// applied only in pixel-format or parameter-name mode, so the form lists choices for that
    /// device.
    /// </summary>
    void IDataDialog.SetResources(List<IDataResource> resources)
    {
      foreach(var resource in resources)
      {
        DisplayDataResource displayResource = resource as DisplayDataResource;
        if (displayResource != null)
        {
          if (displayResource.DisplayData != null && !displayResource.DisplayData.IsNil)
          {
            if (displayResource.Identifier == "inAddress")
            {
              Amr.Data resourceData = displayResource.DisplayData;

              if (resourceData.TypeKind == TypeKind.String
                  && resourceData.TypeName == "GevAddress"
                  && gevManager != null
                  && (gevManager.Mode == GigEDeviceManager.PluginMode.PixelFormatPick || gevManager.Mode == GigEDeviceManager.PluginMode.ParameterNamePick)
                 )
              {
                var addressText = resourceData.asString().Value;
                // A blank GigE address skips to the next resource instead of clearing the current
                // one.
                if (string.IsNullOrWhiteSpace(addressText))
                  continue;
                gevManager.CurrentAddress = addressText;
                // Returns at once, so resources later in the list, such as "inScope", are not read
                // after a GigE address is applied.
                return;
              }

              if (resourceData.TypeKind == TypeKind.Struct
                  && resourceData.TypeName == "GenAddress"
                  && genManager != null
                  && (genManager.Mode == GenTLDeviceManager.BrowserMode.SelectPixelFormat || genManager.Mode == GenTLDeviceManager.BrowserMode.SelectParameterName)
                 )
              {
                var address = ReadGenAddress(resourceData.asStruct());
                // The GenTL address is applied only when all three fields are non-blank; unlike
                // the GigE branch, the loop goes on.
                if (!string.IsNullOrWhiteSpace(address.DeviceId) && !string.IsNullOrWhiteSpace(address.TLType) && !string.IsNullOrWhiteSpace(address.VendorName))
                {
                  genManager.SelectedDevice = address;
                }
              }
            }
            else if (displayResource.Identifier == "inScope")
            {
              var resourceData = displayResource.DisplayData;
              // The scope matters only while choosing a parameter name, so it is ignored in other
              // modes.
              if (resourceData.TypeKind == TypeKind.Enum
                  && resourceData.TypeName == "GenICamParameterScope"
                  && genManager != null
                  && genManager.Mode == GenTLDeviceManager.BrowserMode.SelectParameterName
                 )
              {
                genManager.SelectParameterScope = ParameterScopeFromString(resourceData.asEnum().SelectedIdent);
              }
            }

          }
        }
      }
    }

    /// <summary>
    /// Maps an enum identifier to a scope; any other identifier, null included, falls to Device,
    /// e.g. "SystemModule" gives SystemModule and "Device" gives Device through the default.
    /// </summary>
    private static GenTLDeviceManager.SettingsScope ParameterScopeFromString(string value)
    {
      switch (value)
      {
        case "DeviceModule":
          return GenTLDeviceManager.SettingsScope.DeviceModule;
        case "DeviceStreamModule":
          return GenTLDeviceManager.SettingsScope.DeviceStreamModule;
        case "InterfaceModule":
          return GenTLDeviceManager.SettingsScope.InterfaceModule;
        case "SystemModule":
          return GenTLDeviceManager.SettingsScope.SystemModule;

        default:
          return GenTLDeviceManager.SettingsScope.Device;
      }
    }

    /// <summary>
    /// This dialog offers no resources of its own.
    /// </summary>
    public List<IDataResource> GetResources()
    {
      return null;
    }

    /// <summary>
    /// Each manager is disposed and set to null, so a second call does nothing and a later SetData
    /// would create a new form.
    /// </summary>
    public void Dispose()
    {
      if (gevManager != null)
      {
        gevManager.Dispose();
        gevManager = null;
      }
      if (genManager != null)
      {
        genManager.Dispose();
        genManager = null;
      }
    }

    /// <summary>
    /// Exact, case-sensitive match against the type name list.
    /// </summary>
    public static bool IsTypeSupported(string typeName)
    {
      return dataTypes.Contains(typeName);
    }
  }

}
