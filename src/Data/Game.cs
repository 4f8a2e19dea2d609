/*
 * Holds a game's id, name, description, inclusive from..to number range and numbers value.
 */
using System;

namespace GoldenLotto.Data
{
    public class Game
    {
        public string desc;
        public int from;
        public int to;
        public int numbers;

        public Guid id { get; set; }
        public string name { get; set; }
        public Guid idDraw { get; set; }
    }
}
