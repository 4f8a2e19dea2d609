/*
 * User control that finds draws of the current game that share numbers with a set of text boxes.
 * UpdateNumbers builds one box per drawn number; when CanAddNumbers is false, the boxes are
 * read-only and prefilled from the newest draw. The search click parses the boxes, loads draws in
 * the picked date range and lists those with at least one match, most matches first. currentGame
 * must be set before either runs.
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
    /// Szukaj 1: losowania z wpisanymi liczbami; Szukaj 4 (CanAddNumbers = false): z liczbami ostatniego losowania
    /// </summary>
    public partial class Find1 : UserControl
    {
        DateTime? dt = new DateTime(2000, 1, 1);
        public DateTime? StartDate
        {
            get { return dt; }
            set { dt = value; }
        }

        public Game currentGame = null;
        public bool CanAddNumbers = true;

        public Find1()
        {
            InitializeComponent();
            this.DataContext = this;
        }

        public void UpdateNumbers()
        {
            numbersGrid.Children.Clear();
            List<int> last = new List<int>();
            // Read-only mode needs the newest draw, so all results since the game's first draw are
            // loaded and the one with the latest date supplies the prefilled numbers; with no
            // results, the boxes stay empty.
            if (!CanAddNumbers)
            {
                Database dbase = new Database();
                List<Results> all = dbase.GetResults(dbase.GetFirstGameDateTime(currentGame.id), DateTime.Now, currentGame.id);
                if (all.Count > 0)
                    last = all.OrderBy(r => r.date).Last().res;
            }
            for (int i = 0; i < currentGame.numbers; i++)
            {
                TextBox t = new TextBox();
                t.HorizontalContentAlignment = HorizontalAlignment.Center;
                t.Margin = new Thickness(1);
                t.IsReadOnly = !CanAddNumbers;
                if (i < last.Count)
                    t.Text = last[i].ToString();
                t.TextChanged += new TextChangedEventHandler(tBox_TextChanged);
                numbersGrid.Children.Add(t);
                // Boxes fill row by row, ten per row: with 12 numbers, index 11 lands at column 1,
                // row 1.
                Grid.SetColumn(t, i % 10);
                Grid.SetRow(t, i / 10);
            }
        }

        private void tBox_TextChanged(object sender, TextChangedEventArgs e)
        {
            TextBox s = sender as TextBox;
            int r;
            // Any non-empty text that is not an integer within the game's from..to range is wiped.
            // Clearing fires TextChanged again, which then sees empty text and stops.
            if (s.Text != "" && (!int.TryParse(s.Text, out r) || r > currentGame.to || r < currentGame.from))
                s.Text = "";
        }

        private void bSearch_Click(object sender, RoutedEventArgs e)
        {
            List<int> numbers = new List<int>();
            foreach (TextBox t in numbersGrid.Children)
            {
                int n;
                if (int.TryParse(t.Text, out n))
                    numbers.Add(n);
            }
            if (numbers.Count == 0)
            {
                MessageBox.Show("Proszę wpisać liczby !");
                return;
            }

            dataGrid.Items.Clear();
            dataGrid.Columns.Clear();
            dataGrid.AddColumn("Nr", "counter");
            dataGrid.AddColumn("Data", "Data");
            dataGrid.AddColumn("Liczby", "Liczby");
            dataGrid.AddColumn("Trafienia", "Trafienia");

            List<Results> results = new Database().GetResults(dPickerFrom.SelectedDate, dPickerTo.SelectedDate, currentGame.id);
            // Trafienia counts each drawn number found among the entered ones: a draw of 3, 7, 9
            // against entered 7, 9, 20 gives 2.
            var found = results.Select(r => new Wyniki { Data = r.date.ToShortDateString(), Liczby = string.Join(", ", r.res), Trafienia = r.res.Count(n => numbers.Contains(n)) });
            int counter = 1;
            foreach (Wyniki a in found.Where(a => a.Trafienia > 0).OrderByDescending(a => a.Trafienia))
            {
                a.counter = counter++;
                dataGrid.Items.Add(a);
            }
        }

        public class Wyniki
        {
            public int counter { get; set; }
            public string Data { get; set; }
            public string Liczby { get; set; }
            public int Trafienia { get; set; }
        }
    }
}
