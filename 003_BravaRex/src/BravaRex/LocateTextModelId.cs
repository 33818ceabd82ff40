/*
 * Identifies a model by an optional directory, a LocateTextPretrainedModel choice, an optional
 * DeviceKind and a device index, in a mutable reference type with value equality. The directory
 * lives in a NullableRef<string> created once per instance and held in a readonly field. The
 * constructor and op_Assign pass values into it through its op_Assign instead of replacing the
 * reference. The other three fields have write-only setters; the directory has no property at all.
 */
using System;
using System.Diagnostics;
using BravaRex;
using NativeInterop;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

namespace BravaRex
{

   [DebuggerDisplay("DeviceType={DeviceType}, DeviceIndex={DeviceIndex}")]
   public class LocateTextModelId
   {

#region Constructors

      /// <summary>
      /// A null modelDirectory argument is replaced by a new, empty NullableRef, so
      /// m_modelDirectory always receives a non-null source.
      /// </summary>
      public LocateTextModelId(NullableRef<string> modelDirectory, LocateTextPretrainedModel pretrainedModel, DeviceKind? deviceType, int deviceIndex)
      {
         this.m_modelDirectory = new NullableRef<string>();
         NullableRef<string> a;
       
         // "is null" tests the reference directly and never calls an == operator that NullableRef
         // might define.
         if (modelDirectory is null)
         {
            a = new NullableRef<string>();
         }
         else
         {
            a = modelDirectory;
         }

         this.m_modelDirectory.op_Assign(a);
         this.m_pretrainedModel = pretrainedModel;
         this.m_deviceType = deviceType;
         this.m_deviceIndex = deviceIndex;
      }

#endregion

#region Methods

      [return: MarshalAs(UnmanagedType.U1)]
      public static bool Equals(LocateTextModelId lhs, LocateTextModelId rhs)
      {
         if (lhs == null)
         {
            return rhs == null;
         }

         return lhs.Equals(rhs);
      }

      [return: MarshalAs(UnmanagedType.U1)]
      public bool Equals(LocateTextModelId other)
      {
         if (other == null)
         {
            return false;
         }


         int equal = 0;
         // Compares the directory through NullableRef.Equals, then the pretrained model, the
         // device type and the index; a null device type matches only a null one.
         if (this.m_modelDirectory.Equals(other.m_modelDirectory) && this.m_pretrainedModel.Equals(other.m_pretrainedModel) && this.m_deviceType.Equals(other.m_deviceType))
         {
            var deviceIndex = this.m_deviceIndex;
            if (deviceIndex.Equals(other.m_deviceIndex))
            {
               equal = 1;
            }
         }

         GC.KeepAlive(this);
         return ((byte)equal != 0) ? true : false;
      }

      [return: MarshalAs(UnmanagedType.U1)]
      public override bool Equals(object obj)
      {
         if (obj == null)
         {
            return false;
         }


         var runtimeType = obj.GetType();
         if (this.GetType() != runtimeType)
         {

            GC.KeepAlive(this);
            return false;
         }

         return this.Equals((LocateTextModelId)obj);
      }

      public override int GetHashCode()
      {
         var deviceIndex = this.m_deviceIndex;
         // XORs four hashes, so the result does not depend on which field a value came from.
         var hashWithModelDirectory = this.m_pretrainedModel.GetHashCode() ^ this.m_modelDirectory.GetHashCode();
         var hashWithDeviceType = this.m_deviceType.GetHashCode() ^ hashWithModelDirectory;
         var result = deviceIndex.GetHashCode() ^ hashWithDeviceType;
         GC.KeepAlive(this);
         return result;
      }

#endregion

#region Properties

      public int DeviceIndex
      {
         set
         {
            this.m_deviceIndex = value;
         }
      }

      public DeviceKind? DeviceType
      {
         set
         {
            this.m_deviceType = value;
         }
      }

      public LocateTextPretrainedModel PretrainedModel
      {
         set
         {
            this.m_pretrainedModel = value;
         }
      }

#endregion

#region Operators

      [SpecialName]
      public void op_Assign(LocateTextModelId rhs)
      {

         // Passes rhs's directory into this instance's own NullableRef; the reference to rhs's
         // NullableRef object is never stored here.
         this.m_modelDirectory.op_Assign(rhs.m_modelDirectory);
         this.m_pretrainedModel = rhs.m_pretrainedModel;
         this.m_deviceType = rhs.m_deviceType;
         this.m_deviceIndex = rhs.m_deviceIndex;
      }

#endregion

#region Fields

      /// <summary>
      /// Readonly, so the reference is fixed at construction and its contents change only through
      /// op_Assign.
      /// </summary>
      private readonly NullableRef<string> m_modelDirectory;

      private LocateTextPretrainedModel m_pretrainedModel;

      private DeviceKind? m_deviceType;

      private int m_deviceIndex;

#endregion
   }
}
