/*
 * Stores nineteen on/off flags indexed by the integer value of CharacterFeaturesType; all of them
 * are false after construction.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using System.Security;
using System.Runtime.InteropServices;
using System.Security.Permissions;
using System.Runtime.CompilerServices;

namespace BravaRex
{
    public partial class CharacterFeatures 
    {
        private bool[] states;
        public CharacterFeatures()
        {
          states=new bool[19];
        }
        [return:MarshalAs( UnmanagedType.I1 )]
        public bool GetValue(CharacterFeaturesType type)
        {
            if (((int)type) >=0 && ((int)type)< states.Length)
                return states[(int)type];
            return false;
        }
        /// <summary>
        /// Reads tolerate a bad index, but writes do not: for example, (CharacterFeaturesType)19 or
        /// -1 reads as false, yet setting it throws ArgumentOutOfRangeException.
        /// </summary>
        public void SetValue(CharacterFeaturesType type, [MarshalAs( UnmanagedType.I1 )] bool value)
        {
            if (((int)type) >=0 && ((int)type)< states.Length)
            {
                states[(int)type]= value;
                return;
            }
            throw new System.ArgumentOutOfRangeException("type");
        }
     }
}
