/*
 * Defines a value type identifying a GenTL device by vendor, transport layer type and device id,
 * plus a TypeConverter that turns it into and from a single string for settings and designers. The
 * string form joins the three fields with ';'. Within each field, ';', '%', CR and LF are
 * percent-escaped, so splitting on ';' always recovers exactly three parts. Designer serialization
 * gets an InstanceDescriptor that rebuilds the value through the three-string constructor.
 */
using System;
using System.Text;
using System.Reflection;
using System.ComponentModel;
using System.ComponentModel.Design.Serialization;
using System.Globalization;

namespace GenicamKit.UI
{
  [Serializable]
  [TypeConverter(typeof(GenTLDeviceAddressConverter))]
  public struct GenTLDeviceAddress
  {
    /// <summary>
    /// Empty holds empty strings, while default(GenTLDeviceAddress) holds nulls, so the two compare
    /// unequal under == and Equals.
    /// </summary>
    public static readonly GenTLDeviceAddress Empty = new GenTLDeviceAddress(string.Empty, string.Empty, string.Empty);

    public string VendorName;
    public string TLType;
    public string DeviceId;

    public GenTLDeviceAddress(string vendorName, string tlType, string deviceId)
    {
      VendorName = vendorName;
      TLType = tlType;
      DeviceId = deviceId;
    }

    /// <summary>
    /// True only when all three fields contain a non-whitespace character; Empty is therefore
    /// invalid.
    /// </summary>
    public bool IsValid
    {
      get
      {
        return
          !string.IsNullOrWhiteSpace(VendorName) &&
          !string.IsNullOrWhiteSpace(TLType) &&
          !string.IsNullOrWhiteSpace(DeviceId);
      }
    }

    public override bool Equals(object obj)
    {
      if (!(obj is GenTLDeviceAddress))
        return false;
      GenTLDeviceAddress b = (GenTLDeviceAddress)obj;
      // String equality here is ordinal and case-sensitive, so "Acme" and "acme" differ.
      return VendorName == b.VendorName && TLType == b.TLType && DeviceId == b.DeviceId;
    }

    public override int GetHashCode()
    {
      // XOR of the field hashes, with null counting as 0; values that are equal under Equals hash
      // the same.
      return (VendorName != null ? VendorName.GetHashCode() : 0) ^ 
        (TLType != null ? TLType.GetHashCode() : 0) ^ 
        (DeviceId != null ? DeviceId.GetHashCode() : 0);
    }

    public static bool operator ==(GenTLDeviceAddress a, GenTLDeviceAddress b)
    {
      return a.VendorName == b.VendorName && a.TLType == b.TLType && a.DeviceId == b.DeviceId;
    }

    public static bool operator !=(GenTLDeviceAddress a, GenTLDeviceAddress b)
    {
      return a.VendorName != b.VendorName || a.TLType != b.TLType || a.DeviceId != b.DeviceId;
    }
  }


  public class GenTLDeviceAddressConverter : TypeConverter
  {
    public override bool CanConvertFrom(ITypeDescriptorContext context, Type sourceType)
    {
      if (sourceType == typeof(string))
        return true;
      else
        return base.CanConvertFrom(context, sourceType);
    }

    public override bool CanConvertTo(ITypeDescriptorContext context, Type destinationType)
    {
      if (destinationType == typeof(string) || destinationType == typeof(InstanceDescriptor))
        return true;
      else
        return base.CanConvertTo(context, destinationType);
    }

    public override object ConvertFrom(ITypeDescriptorContext context, CultureInfo culture, object value)
    {
      if (value is string)
      {
        // "A%3BB;GEV;1" splits into three parts and yields vendor "A;B". Both "a;b" and "a;b;c;d"
        // throw FormatException.
        var parts = ((string)value)?.Split(';');
        if (parts.Length != 3)
          throw new FormatException();
        return new GenTLDeviceAddress(Unescape(parts[0]), Unescape(parts[1]), Unescape(parts[2]));
      }
      return base.ConvertFrom(context, culture, value);
    }

    public override object ConvertTo(ITypeDescriptorContext context, CultureInfo culture, object value, Type destinationType)
    {
      if (destinationType == null)
        throw new ArgumentNullException("destinationType");

      if (value is GenTLDeviceAddress)
      {
        var addr = (GenTLDeviceAddress)value;
        // A null field is formatted as an empty string, so a round trip turns nulls into empty
        // strings.
        if (destinationType == typeof(string))
          return string.Format("{0};{1};{2}", Escape(addr.VendorName), Escape(addr.TLType), Escape(addr.DeviceId));
        else if (destinationType == typeof(InstanceDescriptor))
        {
          ConstructorInfo constructor = typeof(GenTLDeviceAddress).GetConstructor(new Type[] { typeof(string), typeof(string), typeof(string) });
          if (constructor != null)
            return new InstanceDescriptor(constructor, new object[] { addr.VendorName, addr.TLType, addr.DeviceId });
        }
      }

      return base.ConvertTo(context, culture, value, destinationType);
    }

    /// <summary>
    /// Scans to the first character that needs escaping and returns the input unchanged if there is
    /// none. Otherwise it copies the clean prefix and hex-escapes the rest, for example ';' becomes
    /// "%3B".
    /// </summary>
    private static string Escape(string value)
    {
      if (value == null)
        return null;

      int i = 0;
      for (; i < value.Length; i++)
      {
        char c = value[i];
        if (c == ';' || c == '%' || c == '\r' || c == '\n')
          break;
      }
      if (i >= value.Length)
        return value;

      // Extra capacity covers a few escapes, since each one adds two characters.
      var sb = new StringBuilder(value, 0, i, value.Length + 8);
      for ( ; i < value.Length; i++)
      {
        char c = value[i];
        if (c == ';' || c == '%' || c == '\r' || c == '\n')
          sb.Append(Uri.HexEscape(c));
        else
          sb.Append(c);
      }
      return sb.ToString();
    }

    /// <summary>
    /// Reverses Escape. Uri.HexUnescape advances i past a valid "%XX", or past the single '%' when
    /// no valid escape follows, so the loop always progresses.
    /// </summary>
    private static string Unescape(string value)
    {
      if (value == null)
        return null;

      int i = 0;
      for (; i < value.Length; i++) 
        if (value[i] == '%')
          break;
      if (i >= value.Length)
        return value;

      // The result is never longer than the input, so its length suffices as capacity.
      var sb = new StringBuilder(value, 0, i, value.Length);
      while (i < value.Length)
      {
        if (value[i] == '%')
          sb.Append(Uri.HexUnescape(value, ref i));
        else
          sb.Append(value[i++]);
      }
      return sb.ToString();
    }
  }
}
