/*
 * Imports draw results for a chosen game from a semicolon-separated CSV file. Picking a file only
 * stores the dialog and sets the imported flag, and picking a game sets idgame and currentGame.
 * Pressing import disables the button and calls GO. GO reads and checks the file on a
 * BackgroundWorker, saves each valid line through Database.AddResult and reports progress about
 * every hundredth of the lines. The window closes when that work ends, whether it saved anything
 * or returned early after an error message.
 */
namespace GoldenLotto.Controls
{
    using System;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Windows;
    using System.Windows.Controls;

    using GoldenLotto.Data;
    using static GoldenLotto.Data.Core;
    using System.IO;

    /// <summary>
    /// Interaction logic for DataWindow.xaml
    /// </summary>
    public partial class DataWindow : Window
    {
        /// <summary>
        /// Guid.Empty until a game is selected; the background work checks it before it opens the
        /// file.
        /// </summary>
        private Guid idgame;
        public DataWindow()
        {
            this.InitializeComponent();

            // Insert code required on object creation below this point.
            this.DataContext = this;
        }
        /// <summary>
        /// Each read creates a new Database and queries the games again; because DataContext is
        /// this window, bindings resolve against this property.
        /// </summary>
        public List<Game> Games
        {
            get
            {
                Database bd = new Database();
                return bd.GetGames();
            }
        }
        
        private Game currentGame = null;
        /// <summary>
        /// Set only after a file is chosen and cleared as soon as an import starts, so every import
        /// needs a fresh file pick.
        /// </summary>
        bool imported = false;
        private Microsoft.Win32.OpenFileDialog dlg = null;

        #region background worker
        /// <summary>
        /// Builds a new worker for each import. Any return from the work delegate, including the
        /// early returns after an error message, ends the work and raises
        /// worker_RunWorkerCompleted, which closes the window.
        /// </summary>
        void GO(Microsoft.Win32.OpenFileDialog dlg)
        {
            BackgroundWorker worker = new BackgroundWorker();
            worker.RunWorkerCompleted +=
                new RunWorkerCompletedEventHandler(worker_RunWorkerCompleted);
            worker.ProgressChanged +=
                new ProgressChangedEventHandler(worker_ProgressChanged);

            // Define the background work
            worker.DoWork += delegate(object ss, DoWorkEventArgs args)
            {
                if (idgame == Guid.Empty)
                {
                    MessageBox.Show("Nie wybrano gry !");
                }
                else
                {
                    int skipped = 0;
                    int loaded = 0;
                    System.IO.StreamReader reader = null;
                    try
                    {
                        System.IO.Stream stream = dlg.OpenFile();
                        reader = new System.IO.StreamReader(stream);
                    }
                    catch
                    {
                        MessageBox.Show("Błąd przy otwieraniu pliku !");
                        return;
                    }

                    string adtxt = reader.ReadToEnd();
    
                    // Splits on line feed only, so lines from CRLF files keep a carriage return in
                    // their last field; a final newline leaves an empty last entry whose empty
                    // year fails conversion, so it is counted as skipped.
                    string[] separators = new string[] { "\n" };
                    string[] results = adtxt.Split(separators, StringSplitOptions.None);
                    
                    // The integer division happens before the conversion to double: 250 lines give
                    // 2, so progress is reported after every 2 saved records, while fewer than 100
                    // lines give 0, so every saved record reports.
                    double steps = results.Length / 100;
                    int steps_done = 0;
                    int steps_worked = 0;

                    // Only the first line decides whether lines end in a separate carriage-return
                    // field, as when a line ends with ';' followed by CR, and that choice is then
                    // applied to every line.
                    string[] r_test = results[0].Split(';');
                    bool endchar=false;
                    if (r_test[r_test.Length - 1] == "\r")
                    {
                        endchar = true;
                    }

                    if (results[0].Split(';').Length > 0)
                    {
                        // The expected field count is an index column, day, month, year and then
                        // the game's numbers, so a six-number game needs 10 fields, or 11 with the
                        // extra carriage-return field; only the first line is checked.
                        if (endchar)
                        {
                            //szukaj koncowki
                            if (results[0].Split(';').Length - 1 != 4 + currentGame.numbers)
                            {
                                MessageBox.Show("Plik importu nie jest zgodny z wybraną grą !");
                                return;
                            }
                        }
                        else
                        {
                            if (results[0].Split(';').Length != 4 + currentGame.numbers)
                            {
                                MessageBox.Show("Plik importu nie jest zgodny z wybraną grą !");
                                return;
                            }
                        }
                    }
                    foreach (var item in results)
                    {
                        var rest = item.Split(';');
                        // This initial value is never saved: if the date can't be built, the line
                        // is marked errored and skipped.
                        DateTime? dt = DateTime.Now;
                        List<int> numbers = new List<int>();

                        string year = "";
                        string day = "";
                        string month = "";

                        bool errored = false;

                        // Field 0 is ignored, fields 1 to 3 hold day, month and year, and each
                        // later field is one drawn number.
                        for (int i = 0; i < rest.Length; i++)
                        {
                            if (i == 1)
                                day = rest[i];
                            if (i == 2)
                                month = rest[i];
                            if (i == 3)
                                year = rest[i];
                            else if (i > 3)
                            {
                                // The lone carriage-return field would parse to 0 and mark the
                                // line as errored, so parsing stops before it.
                                if (endchar)
                                    if (i >= rest.Length - 1)
                                        break;
                                int t;
                                // A failed parse leaves t at 0, so non-numeric, zero and
                                // out-of-range entries all mark the line errored; for a game from
                                // 1 to 49, the entries '0', '50' and 'x' each cause a skip.
                                int.TryParse(rest[i], out t);
                                if(t!=0 && t >= currentGame.from && t <= currentGame.to)
                                numbers.Add(t);
                                else errored = true;
                            }
                        }
                        try
                        {
                            // Convert.ToInt32 throws on empty or non-numeric text, and the
                            // constructor throws on an impossible day or month, so both cases land
                            // in the catch.
                            dt = new DateTime(Convert.ToInt32(year), Convert.ToInt32(month), Convert.ToInt32(day));
                        }
                        catch { errored = true; }
                        if (errored) skipped++;
                        else
                        {
                            // Each saved line uses its own Database instance, a new result id and
                            // the fixed moon phase O.
                            Database nDraw = new Database();
                            nDraw.AddResult(numbers, idgame, Guid.NewGuid(), dt, MoonPhases.O);
                            loaded++;
                            steps_done++;
                            if (steps_done >= steps)
                            {
                                steps_worked++;
                                steps_done = 0;
                                // ReportProgress throws unless WorkerReportsProgress is true, so
                                // it is set before the first report.
                                worker.WorkerReportsProgress = true;
                                worker.ReportProgress(steps_worked);
                            }

                        }
                    }
                    string msg = "Import zakończony. Wczytano " + loaded.ToString() + " rekordów. Pominięto " + skipped.ToString() + " rekordów.";
                    MessageBox.Show(msg);
                    reader.Dispose();
                }
            };

            // Start the background worker
            worker.RunWorkerAsync();
            // These lines run right after the worker starts, not when it finishes, so the import
            // button is enabled again while the import is still running.
            this.info.Text = "";
            this.import.IsEnabled = true;
        }

        void worker_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            // Reached after DoWork returns for any reason, so the window closes after a successful
            // import and after each early error message too.
            this.Close();
        }
        void worker_ProgressChanged(object sender, ProgressChangedEventArgs e)
        {
            // Each report moves the bar by exactly one; the percentage carried in e is not used.
            progressBar1.Value +=1;
        }
        #endregion

        private void btnLoadFile_Click(object sender, RoutedEventArgs e)
        {
            // The file isn't opened here; the worker opens it later through dlg.OpenFile, so this
            // dialog instance stays stored until the import runs.
            dlg = new Microsoft.Win32.OpenFileDialog();
            dlg.FileName = "Document";
            dlg.DefaultExt = "csv";
            dlg.Filter = "Pliki csv (.csv)|*.csv";

            Nullable<bool> result = dlg.ShowDialog();
            if (result == true)
            {
                this.UpdateLayout();
                imported = true;
            }
            else
            {
                MessageBox.Show("Nie udało się wczytać pliku !!!");
            }
        }

        private void cbGame_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // Takes the newly added item as the game. idgame and currentGame are set together
            // because the worker checks idgame but reads numbers, from and to from currentGame.
            Game g = e.AddedItems[0] as Game;
            idgame = g.id;
            currentGame = g;
        }

        private void import_Click(object sender, RoutedEventArgs e)
        {
            if (imported)
            {
                // The button is disabled before GO starts, and the flag is cleared, so another
                // click needs a new file pick.
                this.import.IsEnabled = false;
                GO(dlg);
                imported = false;
            }
            else
            {
                MessageBox.Show("Proszę najpierw wybrać plik!");
            }
        }
    }
}
