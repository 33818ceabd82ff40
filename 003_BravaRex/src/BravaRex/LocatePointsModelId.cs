/*
 * Keys a model by directory path, optional DeviceKind and device index in a mutable reference type
 * with value equality. It is built by the constructor and changed through write-only setters or
 * op_Assign, which takes all three values from another instance. Equals and GetHashCode invoke
 * methods on the directory string, so that string must not be null when they run. Matching
 * directories need identical characters, because string comparison here is ordinal and
 * case-sensitive.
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
   public class LocatePointsModelId
   {

#region Constructors

      public LocatePointsModelId(string modelDirectory, DeviceKind? deviceType, int deviceIndex)
      {
         this.m_modelDirectory = modelDirectory;
         this.m_deviceType = deviceType;
         this.m_deviceIndex = deviceIndex;
      }

#endregion

#region Methods

      [return: MarshalAs(UnmanagedType.U1)]
      public static bool Equals(LocatePointsModelId lhs, LocatePointsModelId rhs)
      {
         // No == overload is declared here, so this compares references; two nulls are equal and a
         // null lhs with a non-null rhs is not.
         if (lhs == null)
         {
            return rhs == null;
         }

         return lhs.Equals(rhs);
      }

      [return: MarshalAs(UnmanagedType.U1)]
      public bool Equals(LocatePointsModelId other)
      {
         if (other == null)
         {
            return false;
         }


         int equal = 0;
         // Directory, device type and index must all match; a null device type equals only another
         // null one.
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

            // Holds the instance alive up to the type-mismatch return too.
            GC.KeepAlive(this);
            return false;
         }

         return this.Equals((LocatePointsModelId)obj);
      }

      public override int GetHashCode()
      {
         var deviceIndex = this.m_deviceIndex;
         // Combines three hashes by XOR; for the index the int hash is the index itself, so index
         // 3 contributes 3.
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
      /// Takes directory, device type and index from rhs, overwriting this instance in place so
      /// existing holders of the reference see the change.
      /// </summary>
      [SpecialName]
      public void op_Assign(LocatePointsModelId rhs)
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
