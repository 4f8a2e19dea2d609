/*
 * User control that counts how often each pair of numbers appeared in the same draw of the current
 * game within the chosen date range, and lists the pairs by descending count, numbered from 1.
 */
using System;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using GoldenLotto.Data;

namespace GoldenLotto.Controls
{
    /// <summary>
    /// Szukaj 2: pary liczb losowane razem
    /// </summary>
    public partial class Find2 : UserControl
    {
        DateTime? dt = new DateTime(2000, 1, 1);
        public DateTime? StartDate
        {
            get { return dt; }
            set { dt = value; }
        }

        public Game currentGame = null;

        public Find2()
        {
            InitializeComponent();
            this.DataContext = this;
        }

        private void bShow_Click(object sender, RoutedEventArgs e)
        {
            dataGrid.Items.Clear();
            dataGrid.Columns.Clear();
            dataGrid.AddColumn("Nr", "counter");
            dataGrid.AddColumn("Para", "Para");
            dataGrid.AddColumn("Ilość", "Ilosc");

            // Each draw yields every pair with the smaller number first, so a draw of 4, 9, 2
            // gives "4 - 9", "2 - 4" and "2 - 9". Grouping by this text merges the same pair
            // across draws, and a pair never drawn together gets no row.
            var pairs = new Database().GetResults(dPickerFrom.SelectedDate, dPickerTo.SelectedDate, currentGame.id)
                .SelectMany(r => r.res.SelectMany(a => r.res.Where(b => b > a).Select(b => a + " - " + b)))
                .GroupBy(p => p)
                .Select(g => new Wyniki { Para = g.Key, Ilosc = g.Count() });
            int counter = 1;
            foreach (Wyniki a in pairs.OrderByDescending(a => a.Ilosc))
            {
                a.counter = counter++;
                dataGrid.Items.Add(a);
            }
        }

        public class Wyniki
        {
            public int counter { get; set; }
            public string Para { get; set; }
            public int Ilosc { get; set; }
        }
    }
}
