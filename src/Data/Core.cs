/*
 * Holds the moon phase enum and a lookup that turns a phase name into its value.
 */
using System;

namespace GoldenLotto.Data
{
    public static class Core
    {
        /// <summary>
        /// Fazy księżyca; O - dowolna (brak fazy)
        /// </summary>
        public enum MoonPhases { N, Z, P, W, O }

        public static MoonPhases StringToPhase(string phase)
        {
            // The match is exact and case-sensitive; null or any unknown text falls back to O.
            foreach (MoonPhases p in Enum.GetValues(typeof(MoonPhases)))
            {
                if (p.ToString() == phase)
                    return p;
            }
            return MoonPhases.O;
        }
    }
}
