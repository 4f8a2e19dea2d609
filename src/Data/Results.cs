/*
 * One stored draw: its id, date, drawn numbers, moon phase, and a display position set by
 * SelectDraws.
 */
using System;
using System.Collections.Generic;

namespace GoldenLotto.Data
{
    public class Results
    {
        public int count { get; set; }
        public Guid id { get; set; }
        public DateTime date { get; set; }
        public List<int> res { get; set; }
        public Core.MoonPhases phase { get; set; }
    }
}
