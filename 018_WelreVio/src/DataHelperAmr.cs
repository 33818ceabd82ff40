using Amr;

namespace WelreVio
{
    public static partial class DataHelper
    {
        /// <summary>
        /// A value of <paramref name="type"/> read from its binary form in memory.
        /// </summary>
        public static unsafe Data DeserializeAmr(Type type, byte* data)
        {
            if (data == null)
                return new Null();
            return type.ReadDataFromBinary(new Reader(data, int.MaxValue));
        }
    }
}
