/*
 * User control that splits the current game's number range into blocks of ten, starting at from.
 * It counts how many drawn numbers in the chosen date range fall into each block and shows one row
 * per block.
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
    /// Grupy liczb: ile wylosowanych liczb padło w każdej dziesiątce
    /// </summary>
    public partial class NumberGroups : UserControl
    {
        DateTime? dt = new DateTime(2000, 1, 1);
        public DateTime? StartDate
        {
            get { return dt; }
            set { dt = value; }
        }

        public Game currentGame = null;

        public NumberGroups()
        {
            InitializeComponent();
            this.DataContext = this;
        }

        private void bShow_Click(object sender, RoutedEventArgs e)
        {
            dataGrid.Items.Clear();
            dataGrid.Columns.Clear();
            dataGrid.AddColumn("Nr", "counter");
            dataGrid.AddColumn("Grupa", "Grupa");
            dataGrid.AddColumn("Ilość", "Ilosc");

            // All draws are flattened into one list, so a number drawn in several draws counts
            // once per draw.
            List<int> drawn = new Database().GetResults(dPickerFrom.SelectedDate, dPickerTo.SelectedDate, currentGame.id)
                .SelectMany(r => r.res).ToList();
            int counter = 1;
            for (int start = currentGame.from; start <= currentGame.to; start += 10)
            {
                // The last block is cut at to: with a range of 1 to 45, the blocks are 1 - 10, 11
                // - 20 and so on up to 41 - 45.
                int end = Math.Min(start + 9, currentGame.to);
                Wyniki a = new Wyniki();
                a.counter = counter++;
                a.Grupa = start + " - " + end;
                a.Ilosc = drawn.Count(n => n >= start && n <= end);
                dataGrid.Items.Add(a);
            }
        }

        public class Wyniki
        {
            public int counter { get; set; }
            public string Grupa { get; set; }
            public int Ilosc { get; set; }
        }
    }
}
