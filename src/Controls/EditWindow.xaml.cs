/*
 * Dialog for editing one stored draw result. The caller fills the public fields game, result, sd,
 * numbers and currentPhase, then calls UstawFaze and Generate to preselect the moon phase and
 * build one text box per number. Each box is checked against the game's range as it is typed in.
 * Saving collects the boxes in grid order, adds the checked phase and the picked date, writes them
 * through Database.UpdateResult, then refreshes sd's grid.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Data.Common;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using GoldenLotto.Data;
using static GoldenLotto.Data.Core;
using System.ComponentModel;

namespace GoldenLotto.Controls
{
    /// <summary>
    /// Interaction logic for EditWindow.xaml
    /// </summary>
    public partial class EditWindow : Window, INotifyPropertyChanged
    {
        //Constructor
        public EditWindow()
        {
            InitializeComponent();
            // Points the window's own bindings, such as StartDate, at this instance.
            DataContext = this;
        
        
        }
        #region Property

        /// <summary>
        /// Supplies the from/to range read on every keystroke and the ids passed to UpdateResult,
        /// so it must be set before any box is edited.
        /// </summary>
        public Game game;
        /// <summary>
        /// The edited list must have as many entries as res, and id selects the row that is
        /// updated.
        /// </summary>
        public Results result;
        public SelectDraws sd;

        private DateTime startDate = DateTime.Now;
        /// <summary>
        /// How many boxes Generate builds; the list given to Generate needs at least this many
        /// entries.
        /// </summary>
        public int numbers = 0;
        public MoonPhases currentPhase = MoonPhases.O;

        public DateTime StartDate
        {
            get { return startDate; }
            set 
            {
                startDate = value;
                OnPropertyChanged("StartDate");
            }
        }


        #endregion

        public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged;

        protected void OnPropertyChanged(string name)
        {
            System.ComponentModel.PropertyChangedEventHandler handler = PropertyChanged;
            if (handler != null)
            {
                handler(this, new System.ComponentModel.PropertyChangedEventArgs(name));
            }
        }
	
        /// <summary>
        /// Maps the phase to its radio button (O→phase5, N→phase1, Z→phase2, P→phase3, W→phase4),
        /// the inverse of the mapping used when saving.
        /// </summary>
        public void UstawFaze()
        {
           if(currentPhase==MoonPhases.O ) phase5.IsChecked=true;
           if(currentPhase==MoonPhases.N ) phase1.IsChecked=true;
           if(currentPhase==MoonPhases.Z ) phase2.IsChecked=true;
           if(currentPhase==MoonPhases.P ) phase3.IsChecked=true;
           if(currentPhase==MoonPhases.W ) phase4.IsChecked=true;
           UpdateLayout();
        }
        /// <summary>
        /// The first ten boxes go in row 0, columns 0–9, and later ones go in row 1 starting at
        /// column 0. For example, i=12 lands in row 1, column 2. The handler is attached after Text
        /// is set, so the initial values are not validated.
        /// </summary>
        public void Generate(List<int> res ) 
        {
           
            for (int i = 0; i < numbers; i++)
            {
               TextBox tBox = new TextBox();
               tBox.Margin= new Thickness(0.1);
               tBox.Width=42;
               tBox.Height=25;
               tBox.HorizontalContentAlignment=HorizontalAlignment.Center;
               tBox.VerticalContentAlignment = VerticalAlignment.Center;
               tBox.Text = res[i].ToString();
               tBox.TextChanged+=new TextChangedEventHandler(tBox_TextChanged);
               if (i <= 9)
               {
                   numbersGrid.Children.Add(tBox);
                   Grid.SetColumn(tBox, i);
               } 
               
               else
               {
                   numbersGrid.Children.Add(tBox);
                   Grid.SetColumn(tBox, (i-10));
                   Grid.SetRow(tBox, 1);               
               }
            
            }
        }

        /// <summary>
        /// Clears any text that is not an integer or falls outside game.from..game.to. With 1..49,
        /// "50" is cleared, "5" stays, and "42" also moves focus on.
        /// </summary>
        private void tBox_TextChanged(object sender, TextChangedEventArgs e)
        {
            // input only int, verify to game.to              
            
            TextBox tb = sender as TextBox;
            int n;
            if (int.TryParse(tb.Text, out n)==true)           
            {
                if (n>game.to || n < game.from)
                {
                    tb.Text = "";
                    tb.UpdateLayout();
                }
                
                else 
                {           
                    // A single digit keeps focus so a second digit can follow.
                    if (tb.Text.Length == 2) 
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
                tb.Text = "";
                tb.UpdateLayout();
            }
        
        }

        private void button2_Click(object sender, RoutedEventArgs e)
        {
                    this.Close();
        }

        /// <summary>
        /// Reads boxes in child order. Returns null as soon as one box fails to parse, such as a
        /// box emptied by validation.
        /// </summary>
        private List<int> GetNewNumbers()
        {
            List<int> x = new List<int>();
            foreach (UIElement ui in numbersGrid.Children)
            {
                if (ui is TextBox)
                {
                    TextBox tb = ui as TextBox;
                    int n;
                    if (int.TryParse(tb.Text, out  n)==true) 
                    {
                        x.Add(Convert.ToInt32(tb.Text));                    
                    }
                    else return null;
                        
                }
            
            
            }
           return x;
        }

        private void button1_Click(object sender, RoutedEventArgs e)
        {
         Database db = new Database();
         List<int> y = GetNewNumbers();
         // Shows the error and closes without writing anything.
         if (y == null || y.Count != result.res.Count)
         {
             MessageBox.Show("Proszę wpisać prawidłowe wartości liczbowe !");
             Close();
             return;
         }
         //Moon phase 
         MoonPhases ph = MoonPhases.O;
         // If more than one button is checked, the last match wins. If none is checked, O is kept.
         if (phase1.IsChecked==true) ph = MoonPhases.N  ;
         if (phase2.IsChecked==true) ph = MoonPhases.Z  ;
         if (phase3.IsChecked==true) ph = MoonPhases.P   ;
         if (phase4.IsChecked==true) ph = MoonPhases.W   ;
         if (phase5.IsChecked==true) ph = MoonPhases.O  ;
         // The selected date is nullable and is passed through as is.
         db.UpdateResult(y,game.id,game.idDraw,dPickerFrom.SelectedDate,ph,result.id);
         MessageBox.Show("OK");
         // Refreshes the owning list so it shows the saved values.
         sd.UpdateGrid();
         this.Close();
         }
        
      }
}
