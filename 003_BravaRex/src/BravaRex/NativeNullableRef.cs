/*
 * Holds an optional string together with a flag saying whether it is set, and exposes a native
 * record pointer as NativeNullable. Reset() clears the string and the flag; Reset(string) stores
 * the string and sets the flag.
 */
using System;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using System.Runtime.ExceptionServices;
using System.Security.Permissions;

namespace BravaRex
{
   internal class NativeNullableRef : INullable<string>
   {

#region Properties

      public virtual bool HasValue
      {
         [return: MarshalAs(UnmanagedType.U1)]
         get; private set;
      }

      public virtual string Value
      {
         get
         {
            // Reading the value of an empty instance throws InvalidOperationException; after
            // Reset(null), HasValue is true and this returns null.
            if (!this.HasValue)
            {
               throw new InvalidOperationException("Cannot get a value from an empty NullableRef");
            }


            return this.obj;
         }
      }

      public unsafe NativeInterop.NativeRecord* NativeNullable
      {
         get
         {
            return this.optional;
         }
      }

#endregion

#region Fields

      private unsafe NativeInterop.NativeRecord* optional;

      private string obj;

#endregion

      public virtual void Reset()
      {
         obj = null;
         HasValue = false;
      }

      public virtual void Reset(string newValue)
      {
         obj = newValue;
         // Marks the value as present even when newValue is null.
         HasValue = true;
      }
   }
}
