/*
 * Counts how often each number appears in the stored draws of the selected game within a date
 * range, and shows the counts in a grid sorted from most to least frequent. A click handler loads
 * draws from Database, optionally keeps only those of one moon phase, and flattens their numbers
 * into one list. It then either lists all counts together or splits them into even and odd groups
 * shown one after the other. PutNumbers and PrepareColumns write straight into dataGrid, so the
 * grid is cleared before each run, and currentGame must be set from outside before a click does
 * anything.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Documents;
using System.ComponentModel;
using Microsoft.Windows.Controls;
using GoldenLotto.Data;
using static GoldenLotto.Data.Core;
using DataGridTextColumn = Microsoft.Windows.Controls.DataGridTextColumn;


namespace GoldenLotto.Controls
{
    /// <summary>
    /// Interaction logic for Frequency.xaml
    /// </summary>
    public partial class Frequency : UserControl, INotifyPropertyChanged
    {
        #region Declariations
        public event PropertyChangedEventHandler PropertyChanged;
        /// <summary>
        /// Backing value for StartDate, preset to a fixed default; the property raises no change
        /// notification when it is set.
        /// </summary>
        DateTime? dt = new DateTime(2000, 1, 1);
        public DateTime? StartDate
        {
            get
            {
                return dt;
            }
            set
            {
                dt = value;
            }
        }

        /// <summary>
        /// Raises PropertyChanged for the given name; the handler is copied to a local first so the
        /// null check and the call see the same delegate.
        /// </summary>
        protected void OnPropertyChanged(string name)
        {
            PropertyChangedEventHandler handler = PropertyChanged;
            if (handler != null)
            {
                handler(this, new PropertyChangedEventArgs(name));
            }
        }

        /// <summary>
        /// Game whose id drives the query and whose inclusive from..to range drives the counting;
        /// while it is null, clicking does nothing.
        /// </summary>
        public Game currentGame = null;
        public int numbers = 0;
        #endregion

        public Frequency()
        {
            InitializeComponent();
            // Bindings in the control's XAML resolve against the control's own properties.
            this.DataContext = this;
        }

        private void bSave_Click(object sender, RoutedEventArgs e)
        {
            if (currentGame != null)
            {
                // Clearing rows and columns first keeps repeated clicks from stacking a second set
                // of columns under the old counts.
                dataGrid.Items.Clear();
                dataGrid.Columns.Clear();

                Database dbase = new Database();
                List<Results> result = dbase.GetResults(dPickerFrom.SelectedDate, dPickerTo.SelectedDate,currentGame.id);
                // Later checked boxes override earlier ones, and O, whether from phase5 or from no
                // box being checked, means no phase filter is applied.
                MoonPhases phase = MoonPhases.O;
                if (phase1.IsChecked == true) phase = MoonPhases.N;
                if (phase2.IsChecked == true) phase = MoonPhases.Z;
                if (phase3.IsChecked == true) phase = MoonPhases.P;
                if (phase4.IsChecked == true) phase = MoonPhases.W;
                if (phase5.IsChecked == true) phase = MoonPhases.O;

                List<Results> filteredResult = new List<Results>();
                if (phase != MoonPhases.O)
                {
                    // filter by phase without O
                    IEnumerable<Results> r = result.Where(l => l.phase == phase);
                    filteredResult = r.ToList();
                }
                else
                {
                    filteredResult = result;
                }

                // Mode 0 adds every number of every draw, so a number drawn in three draws appears
                // three times in the list.
                List<int> ress = PrepareResult(filteredResult,0);
                // Each group goes through PutNumbers separately, so each is sorted and numbered
                // from 1 on its own; in this branch the even group is added first.
                if (parz1.IsChecked == true)
                {
                    // najpierw parzyste później nieparzyste
                    List<int> par = GetParzNieparz(1, ress);
                    List<int> nieparz = GetParzNieparz(2, ress);
                    PrepareColumns();
                    PutNumbers(par);
                    PutNumbers(nieparz);
                }
                else if (parz2.IsChecked == true)
                {
                    // najpierw nieparzyste później parzyste
                    List<int> par = GetParzNieparz(1, ress);
                    List<int> nieparz = GetParzNieparz(2, ress);
                    PrepareColumns();
                    PutNumbers(nieparz);
                    PutNumbers(par);
                }
                else
                {
                    PrepareColumns();
                    PutNumbers(ress);
                }
            }
        }

        /// <summary>
        /// Adds one row per number in the game's inclusive from..to range that occurs at least once
        /// in nums, ordered by descending count, and ignores numbers outside the range. Example:
        /// nums [5, 2, 5, 9] with range 1 to 10 gives rows 1: 5 (2), 2: 2 (1), 3: 9 (1), because
        /// the stable sort keeps tied numbers in ascending order. Results is replaced on each call,
        /// so after a parity split it holds only the second group.
        /// </summary>
        public void PutNumbers(List<int> nums)
        {
            int counterr = 1;
            List<Wyniki> found = new List<Wyniki>();
            for (int i = currentGame.from; i <= currentGame.to; i++)
            {
                Wyniki a = new Wyniki();
                a.Liczba = i;
                // Scans the whole list once for every number in the range.
                int z = nums.Count(x => x == i);
                a.Ilosc = z;
                if (z != 0)
                {
                    found.Add(a);
                }
            }
            var r = found.OrderByDescending(l => l.Ilosc);
            Results = r.ToList();

            foreach (Wyniki a in Results)
            {
                a.counter = counterr;
                counterr++;
                dataGrid.Items.Add(a);
            }
            
        }
        #region Properties
        List<Wyniki> Results { get; set; } = new List<Wyniki>();
        #endregion
        #region Prepare
        /// <summary>
        /// t = 0 returns the same list instance, t = 1 keeps even numbers and any other value keeps
        /// odd ones, preserving order and duplicates; for example [3, 4, 4, 7] with t = 1 gives [4,
        /// 4].
        /// </summary>
        public List<int> GetParzNieparz(int t, List<int> input)
        {
            if (t == 0) return input;
            else
            {
                List<int> ret = new List<int>();
                foreach (int a in input)
                {
                    if (t == 1)
                    {
                        if ((a % 2) == 0) ret.Add(a);
                    }
                    else
                    {
                        if ((a % 2) != 0) ret.Add(a);
                    }
                }
                return ret;
            }
        }

        /// <summary>
        /// Adds three columns bound to the counter, Liczba and Ilosc properties of Wyniki rows; it
        /// must run after the columns are cleared and before rows are added.
        /// </summary>
        public void PrepareColumns()
        {
            DataGridTextColumn lp = new DataGridTextColumn();
            lp.Header = "Nr";
            lp.Width = 30;
            lp.Binding = new System.Windows.Data.Binding("counter");
            dataGrid.Columns.Add(lp);

            DataGridTextColumn num1 = new DataGridTextColumn();
            num1.Header = "Liczba";
            num1.Width = 110;
            num1.Binding = new System.Windows.Data.Binding("Liczba");
            dataGrid.Columns.Add(num1);

            DataGridTextColumn num2 = new DataGridTextColumn();
            num2.Header = "Ilość";
            num2.Binding = new System.Windows.Data.Binding("Ilosc");
            num2.Width = 110;
            dataGrid.Columns.Add(num2);
        }

        /// <summary>
        /// Flattens the res lists of all draws into one list in draw order, keeping duplicates; the
        /// only call here passes mode 0.
        /// </summary>
        private List<int> PrepareResult(List<Results> data, int mode)
        {
            List<int> results = new List<int>();
            foreach (Results a in data)
            {
                foreach (int b in a.res)
                {
                    if (mode == 1)
                    {
                        if ((b % 2) == 0) results.Add(b);
                    }
                    if (mode == 2)
                    {
                        if ((b % 2) != 0) results.Add(b);
                    }
                    else
                    {
                        results.Add(b);
                    }
                }
            }
            return results;
        }
        #endregion

        private List<FRQ> results;
        public List<FRQ> RESULTS
        {
            get
            {
                return results;
            }
            set
            {
                results = value;
            }
        }

        /// <summary>
        /// Grid row type: counter is the position assigned by PutNumbers, Liczba holds the number
        /// and Ilosc how many times it occurred.
        /// </summary>
        public class Wyniki
        {
            public int counter { get; set; }
            public int Liczba { get; set; }
            public int Ilosc { get; set; }
        }
        public class FRQ
        {
            public int number { get; set; }
            public int count { get; set; }
        }

        private void dataGrid_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {

        }
    }
}
