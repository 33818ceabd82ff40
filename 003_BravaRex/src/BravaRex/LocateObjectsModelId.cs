/*
 * Identifies a model by a directory string, an optional DeviceKind and a device index, in a
 * mutable reference type with value equality. Fields are set by the constructor, by write-only
 * setters, or by op_Assign copying all three from another instance. Equals and GetHashCode call
 * methods on the directory string, so they expect it to be non-null. The directory match is an
 * ordinal, case-sensitive string comparison.
 */
using System;
using System.Diagnostics;
using BravaRex;
using NativeInterop;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

namespace BravaRex
{

   [DebuggerDisplay("ModelDirectory={ModelDirectory}, DeviceType={DeviceType}, DeviceIndex={DeviceIndex}")]
   public class LocateObjectsModelId
   {

#region Constructors

      public LocateObjectsModelId(string modelDirectory, DeviceKind? deviceType, int deviceIndex)
      {
         this.m_modelDirectory = modelDirectory;
         this.m_deviceType = deviceType;
         this.m_deviceIndex = deviceIndex;
      }

#endregion

#region Methods

      [return: MarshalAs(UnmanagedType.U1)]
      public static bool Equals(LocateObjectsModelId lhs, LocateObjectsModelId rhs)
      {
         // The class has no == overload, so this is a reference test: null equals only null.
         if (lhs == null)
         {
            return rhs == null;
         }

         return lhs.Equals(rhs);
      }

      [return: MarshalAs(UnmanagedType.U1)]
      public bool Equals(LocateObjectsModelId other)
      {
         if (other == null)
         {
            return false;
         }


         int equal = 0;
         // String.Equals is ordinal, so "Models" and "models" differ; the DeviceKind? values match
         // when both are null or both hold the same kind.
         if (this.m_modelDirectory.Equals(other.m_modelDirectory) && this.m_deviceType.Equals(other.m_deviceType))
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

            // Keeps the instance reachable on this early return as well.
            GC.KeepAlive(this);
            return false;
         }

         return this.Equals((LocateObjectsModelId)obj);
      }

      public override int GetHashCode()
      {
         var deviceIndex = this.m_deviceIndex;
         // XOR of the directory, device-type and index hashes; an unset device type contributes 0.
         var hashWithDeviceType = this.m_modelDirectory.GetHashCode() ^ this.m_deviceType.GetHashCode();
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

      public string ModelDirectory
      {
         set
         {
            this.m_modelDirectory = value;
         }
      }

#endregion

#region Operators

      /// <summary>
      /// Replaces all three fields in place with rhs's values; the directory is the same string
      /// reference as rhs's, and a null rhs throws NullReferenceException.
      /// </summary>
      [SpecialName]
      public void op_Assign(LocateObjectsModelId rhs)
      {

         this.m_modelDirectory = rhs.m_modelDirectory;
         this.m_deviceType = rhs.m_deviceType;
         this.m_deviceIndex = rhs.m_deviceIndex;
      }

#endregion

#region Fields

      private string m_modelDirectory;

      private DeviceKind? m_deviceType;

      private int m_deviceIndex;

#endregion
   }
}
