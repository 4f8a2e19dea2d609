/*
 * Window that writes every draw of a chosen game to a CSV file. The Games property loads the game
 * list from a new Database each time it is read. The export click takes the combo box selection
 * and asks for a file name. It then fetches results from the game's first draw date up to now,
 * sorted by date, and writes one numbered line per draw.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows;
using GoldenLotto.Data;

namespace GoldenLotto.Controls
{
    /// <summary>
    /// Interaction logic for DataExport.xaml
    /// </summary>
    public partial class DataExport : Window
    {
        public DataExport()
        {
            InitializeComponent();
            // Makes the window's own properties, such as Games, the binding source for its XAML.
            this.DataContext = this;
        }

        public List<Game> Games
        {
            get
            {
                Database bd = new Database();
                return bd.GetGames();
            }
        }

        private void bExport_Click(object sender, RoutedEventArgs e)
        {
            Game g = cbGame.SelectedItem as Game;
            if (g == null)
            {
                MessageBox.Show("Nie wybrano gry !");
                return;
            }
            Microsoft.Win32.SaveFileDialog dlg = new Microsoft.Win32.SaveFileDialog();
            dlg.FileName = g.name;
            dlg.DefaultExt = "csv";
            dlg.Filter = "Pliki csv (.csv)|*.csv";
            if (dlg.ShowDialog() == true)
            {
                // ten sam format, który czyta import: lp;dzień;miesiąc;rok;liczby
                Database db = new Database();
                List<string> lines = new List<string>();
                foreach (Results r in db.GetResults(db.GetFirstGameDateTime(g.id), DateTime.Now, g.id).OrderBy(r => r.date))
                {
                    // The running number is lines.Count + 1, so it starts at 1, and day and month
                    // have no zero padding. For example, a first draw on day 5 of month 3 with
                    // numbers 3, 17 and 42 becomes "1;5;3;", then the year, then ";3;17;42".
                    lines.Add((lines.Count + 1) + ";" + r.date.Day + ";" + r.date.Month + ";" + r.date.Year + ";" + string.Join(";", r.res));
                }
                // The lines are joined with the platform newline and written in one call, which
                // replaces any existing file; no newline follows the last line.
                File.WriteAllText(dlg.FileName, string.Join(Environment.NewLine, lines));
                MessageBox.Show("Eksport zakończony. Zapisano " + lines.Count + " losowań.");
            }
        }
    }
}
