/*
 * Counts how many defined autoconnection factors are set in a flag combination, checking each enum
 * member except the lowest-valued one against the given bits.
 */
using System;
using System.Linq;

namespace WelreVio.Program.Autoconnect
{
    public static class FactorExtensions
    {
        private static AutoconnectionFactor[] AllFactors { get; } =
            System.Enum
                .GetValues(typeof(AutoconnectionFactor))
                .OfType<AutoconnectionFactor>()
                .Skip(1)
                .ToArray();

        public static int GetFactorCount(this AutoconnectionFactor factors)
        {
            int count = 0;

            for (int i = 0; i < AllFactors.Length; i++)
            {
                // A member counts only if all of its bits are present in factors.
                if ((AllFactors[i] & factors) == AllFactors[i])
                {
                    count++;
                }
            }

            return count;
        }
    }
}
