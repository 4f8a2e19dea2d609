/*
 * Lists the stored draws of the current game within a date range and lets the user delete or edit
 * the selected one. UpdateGrid queries Database and assigns Results, whose setter raises
 * PropertyChanged so the grid bound through DataContext reloads. The Results getter renumbers each
 * draw's count from 1 on every read. Deleting asks for confirmation, removes the draw by id and
 * reloads, while editing hands the draw to an EditWindow together with a reference back to this
 * control.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.ComponentModel;
using Microsoft.Windows.Controls;
using GoldenLotto.Data;

namespace GoldenLotto.Controls
{
    /// <summary>
    /// Interaction logic for SelectDraws.xaml
    /// </summary>
    public partial class SelectDraws : UserControl, INotifyPropertyChanged
    {
        #region Declariations
        public event PropertyChangedEventHandler PropertyChanged;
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
        /// UpdateGrid does nothing while this is null, and editing reads its numbers value.
        /// </summary>
        public Game currentGame = null;
        public int numbers = 0;
        #endregion
        #region Methods
        public SelectDraws()
        {
            InitializeComponent();
            this.DataContext = this;
        }

        public void UpdateGrid()
        {
            if (currentGame != null)
            {
                Database dbase = new Database();
                // Assigning through the property setter rather than the field is what notifies the
                // grid.
                Results = dbase.GetResults(dPickerFrom.SelectedDate, dPickerTo.SelectedDate, currentGame.id);
            }
        }

        #endregion
        #region Properties
        private List<Results> results;
        public List<Results> Results
        {
            get
            {
                // Numbering runs on every read, so the count column follows the current list order
                // from 1 to n; a null list is returned as null.
                int count = 1;
                foreach(Results g in results ?? new List<Results>())
                {
                    g.count = count;
                    count++;
                }
                return results;
            }
            set
            {
                results = value;
                OnPropertyChanged("Results");
            }
        }
        protected void OnPropertyChanged(string name)
        {
            PropertyChangedEventHandler handler = PropertyChanged;
            if (handler != null)
            {
                handler(this, new PropertyChangedEventArgs(name));
            }
        }
        #endregion

        private void bSave_Click(object sender, RoutedEventArgs e)
        {
            UpdateGrid();
        }

        private void bSave_ClickDel(object sender, RoutedEventArgs e)
        {
            if (dataGrid.SelectedItem != null)
            {
                Results rs = dataGrid.SelectedItem as Results;
                Database dbase = new Database();
                // Nothing is deleted unless the user answers Yes; the message shows the draw's
                // date in short form.
                if (MessageBox.Show("Czy na pewno chcesz usunąć losowanie z dnia " + rs.date.ToShortDateString() + " ?", "Uwaga", MessageBoxButton.YesNo) == MessageBoxResult.Yes)
                {
                    dbase.DeleteResult(rs.id);
                    OnPropertyChanged("Results");
                    dataGrid.UpdateLayout();
                    // Reloading from Database replaces Results, so the removed draw disappears
                    // from the grid.
                    UpdateGrid();
                }
            }
        }

        private void bSave_ClickEdit(object sender, RoutedEventArgs e)
        {
            if (dataGrid.SelectedItem != null)
            {
                Results rs = dataGrid.SelectedItem as Results;
                Database dbase = new Database();
                // The window receives the game, the draw's numbers, the draw itself, its date and
                // its phase before it is shown, plus this control as sd.
                EditWindow ew = new EditWindow();
                ew.game = currentGame;
                ew.numbers = currentGame.numbers;
                ew.Generate(rs.res);
                ew.result = rs;
                ew.StartDate = rs.date;
                ew.currentPhase = rs.phase;
                ew.UstawFaze();
                ew.sd = this;
                ew.Show();
            }
        }

        // liczby losowania jako tekst, np. "3, 12, 25"
        private void dataGrid_AutoGeneratingColumn(object sender, DataGridAutoGeneratingColumnEventArgs e)
        {
            if (e.PropertyName == "res")
                ((DataGridBoundColumn)e.Column).Binding = new System.Windows.Data.Binding("res") { Converter = new NumbersConverter() };
        }

        class NumbersConverter : System.Windows.Data.IValueConverter
        {
            public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
            {
                return string.Join(", ", (List<int>)value);
            }

            /// <summary>
            /// Returning DoNothing means text typed into the res column never changes the stored
            /// list.
            /// </summary>
            public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
            {
                return System.Windows.Data.Binding.DoNothing;
            }
        }
    }
}
