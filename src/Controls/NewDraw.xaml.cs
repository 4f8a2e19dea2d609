/*
 * Lets the user type one draw's numbers by hand and save them for the current game.
 * RefreshTextBoxes builds one text box per number in numbersGrid, and each text change is checked
 * against CurrentGame's range, with focus moving on after two characters. bSave_Click validates
 * the boxes, collects their values in grid order and saves them with the date picker's date and
 * the selected moon phase, then clears the boxes. CurrentGame and numbers must be set, and
 * RefreshTextBoxes called, before the control can take input.
 */
namespace GoldenLotto.Controls
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Documents;
    using System.Windows.Input;

    using static GoldenLotto.Data.Core;
    using GoldenLotto.Data;


    /// <summary>
    /// Interaction logic for NewDraw.xaml
    /// </summary>
    public partial class NewDraw : UserControl
    {
        #region ctor
        public NewDraw()
        {
            this.InitializeComponent();
            // Insert code required on object creation below this point.
            this.DataContext = this;            
            // numbers is still 0 here, so this leaves the grid empty; boxes appear only after
            // numbers is set and this method is called again.
            RefreshTextBoxes();
        }
        #endregion

        /// <summary>
        /// Reads and writes the dt field; because DataContext is this control, bindings can reach
        /// it.
        /// </summary>
        public Nullable<DateTime> StartDate
        {
            get{ return dt;}
            set{ dt = value; }
        }

        /// <summary>
        /// How many text boxes RefreshTextBoxes creates, one per drawn number.
        /// </summary>
        public int numbers = 0;

        /// <summary>
        /// Tworznie i dodawanie pol reprezentujacych wybrane numery
        /// </summary>
        public void RefreshTextBoxes()
        {
            // Clearing first keeps repeated calls from stacking old boxes on top of new ones.
            numbersGrid.Children.Clear();
            for (int i = 0; i < numbers; i++)
			{
                TextBox t = new TextBox();
                t.HorizontalContentAlignment = System.Windows.HorizontalAlignment.Center;
                t.Margin = new System.Windows.Thickness(1);
                t.TextChanged += new System.Windows.Controls.TextChangedEventHandler(tBox_TextChanged);
                // Boxes 0 to 9 fill row 0, columns 0 to 9, and later boxes wrap into row 1 from
                // column 0, so a 12-number game puts boxes 10 and 11 in row 1, columns 0 and 1.
                if (i <= 9)
                {
                    numbersGrid.Children.Add(t);
                    Grid.SetColumn(t, i);                 
                }
                else
                {
                    numbersGrid.Children.Add(t);
                    Grid.SetColumn(t, i - 10);
                    Grid.SetRow(t, 1);
                }
			}
        }

        public GoldenLotto.Data.Game CurrentGame = null;

        Nullable<DateTime> dt = new DateTime(2000,1,1);
        private void tBox_TextChanged(object sender, TextChangedEventArgs e)
        {
            TextBox s = sender as TextBox;
            int r;
            // Non-integer text and values outside CurrentGame.from..to are wiped at once; with a
            // range of 1 to 49, typing '50' clears the box, while '7' stays but doesn't advance.
            if (int.TryParse(s.Text, out r))
            {
                if (r > CurrentGame.to || r < CurrentGame.from)
                {
                    s.Text = "";
                    s.UpdateLayout();
                }
                else
                {
                    // Only two-character entries move focus to the next control, so '12' or '07'
                    // advance on their own and single digits need a manual move.
                    if (s.Text.Length == 2)
                    {
                        TraversalRequest tRequest = new TraversalRequest(FocusNavigationDirection.Next);
                        UIElement keyboardFocus = Keyboard.FocusedElement as UIElement;
                        if (keyboardFocus != null)
                        {
                            keyboardFocus.MoveFocus(tRequest);
                        }
                    }
                }
            }
            else
            {
                s.Text = "";
                s.UpdateLayout();
            }
        }

        /// <summary>
        /// Returns an empty string when every box converts to an integer, otherwise the message at
        /// the first failure. An empty box fails because Convert.ToInt32 throws on empty text. The
        /// range is enforced while typing, not here.
        /// </summary>
        private string Validate()
        {
            string errore = "";
            for (int i = 0; i < numbersGrid.Children.Count; i++)
            {
                if (numbersGrid.Children[i] is TextBox)
                {
                    TextBox tbox = numbersGrid.Children[i] as TextBox;
                    int liczba;
                    try
                    {
                        liczba = Convert.ToInt32(tbox.Text);
                    }
                    catch
                    {
                        errore = "Proszę sprawdzić wpisane liczby !";
                        return errore;
                    }
                }
            }
            return errore;
        }

        /// <summary>
        /// Relies on Validate having passed, since Convert.ToInt32 throws on any box that isn't an
        /// integer; values come out in Children order, which is the order the boxes were created.
        /// </summary>
        private List<int> GetNumbers()
        {
            List<int> numbers = new List<int>();
            for (int i = 0; i < numbersGrid.Children.Count; i++)
            {
                if (numbersGrid.Children[i] is TextBox)
                {
                    TextBox tbox = numbersGrid.Children[i] as TextBox;
                    int liczba = Convert.ToInt32(tbox.Text);
                    numbers.Add(liczba);                    
                }
            }
            return numbers;
        }
        private void CleanResults()
        {
            for (int i = 0; i < numbersGrid.Children.Count; i++)
            {
                if (numbersGrid.Children[i] is TextBox)
                {
                    TextBox tbox = numbersGrid.Children[i] as TextBox;
                    tbox.Text = "";
                }
            }
        }
        /// <summary>
        /// Returns the first checked option in the order below, and with none checked falls back to
        /// O, the same as phase5.
        /// </summary>
        private MoonPhases GetSelectedPhase()
        {
            if(phase1.IsChecked == true)
                return MoonPhases.N;
            if (phase2.IsChecked == true)
                return MoonPhases.Z;
            if (phase3.IsChecked == true)
                return MoonPhases.P;
            if (phase4.IsChecked == true)
                return MoonPhases.W;
            if (phase5.IsChecked == true)
                return MoonPhases.O;
            return MoonPhases.O;
        }

        private void bSave_Click(object sender, RoutedEventArgs e)
        {
            string err = this.Validate();
            if (string.IsNullOrEmpty(err))
            {
                MoonPhases currentPhase = this.GetSelectedPhase();
                List<int> numbers = this.GetNumbers();
                Database nDraw = new Database();
                // The draw id comes from CurrentGame.idDraw, whereas the CSV import makes a new
                // Guid per record; the date is whatever dPicker holds and may be null.
                nDraw.AddResult(numbers, this.CurrentGame.id, this.CurrentGame.idDraw, this.dPicker.SelectedDate, currentPhase);
                CleanResults();
                MessageBox.Show("Zapisano");
            }
            else
                MessageBox.Show(err);
        }
    }


}
