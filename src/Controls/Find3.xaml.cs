/*
 * User control showing, for each number in the current game's range, the date it was last drawn
 * and how many draws have passed since then within the chosen date range, with the longest absence
 * first.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using GoldenLotto.Data;

namespace GoldenLotto.Controls
{
    /// <summary>
    /// Szukaj 3: ile losowań temu padła każda liczba
    /// </summary>
    public partial class Find3 : UserControl
    {
        DateTime? dt = new DateTime(2000, 1, 1);
        public DateTime? StartDate
        {
            get { return dt; }
            set { dt = value; }
        }

        public Game currentGame = null;

        public Find3()
        {
            InitializeComponent();
            this.DataContext = this;
        }

        public void UpdateGrid()
        {
            dataGrid.Items.Clear();
            dataGrid.Columns.Clear();
            // od najnowszego: indeks losowania = ile losowań było po nim
            List<Results> results = new Database().GetResults(dPickerFrom.SelectedDate, dPickerTo.SelectedDate, currentGame.id)
                .OrderByDescending(r => r.date).ToList();
            // With no draws in range, the grid is left empty, without columns.
            if (results.Count == 0)
                return;
            dataGrid.AddColumn("Nr", "counter");
            dataGrid.AddColumn("Liczba", "Liczba");
            dataGrid.AddColumn("Ostatnio", "Ostatnio");
            dataGrid.AddColumn("Losowań temu", "Temu");

            List<Wyniki> found = new List<Wyniki>();
            for (int i = currentGame.from; i <= currentGame.to; i++)
            {
                // Results run newest first, so the index of the first draw containing i equals the
                // number of later draws; index 0 means the number appeared in the newest draw, 0
                // draws ago.
                int last = results.FindIndex(r => r.res.Contains(i));
                Wyniki a = new Wyniki();
                a.Liczba = i;
                a.Ostatnio = last < 0 ? "" : results[last].date.ToShortDateString();
                // A number missing from every draw in range gets the full draw count, for example
                // 25 when there are 25 draws, along with an empty date. That value is higher than
                // any found index, so the number sorts above every number drawn at least once.
                a.Temu = last < 0 ? results.Count : last;
                found.Add(a);
            }
            int counter = 1;
            foreach (Wyniki a in found.OrderByDescending(a => a.Temu))
            {
                a.counter = counter++;
                dataGrid.Items.Add(a);
            }
        }

        private void bShow_Click(object sender, RoutedEventArgs e)
        {
            UpdateGrid();
        }

        public class Wyniki
        {
            public int counter { get; set; }
            public int Liczba { get; set; }
            public string Ostatnio { get; set; }
            public int Temu { get; set; }
        }
    }
}
