/*
 * Workspace window that takes the game picked in a selector, hands it to eight child views, and
 * lets eight buttons b1 to b8 switch which view is shown. The selection handler stores the game in
 * currentGame and copies it to every view. It then prepares several of the views and enables the
 * buttons. Each button handler paints its own button red, resets the other seven to the linear
 * brush saved from b1 at construction, shows one view and hides the rest.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Media;
using System.Data.SqlServerCe;

namespace GoldenLotto.Controls
{
    /// <summary>
    /// Interaction logic for MainWindow.xaml
    /// </summary>
    public partial class MainWindow : Window
    {
        /// <summary>
        /// Game shared by all views; null until the first selection, and read directly by the
        /// selection handler once the setter has filled it.
        /// </summary>
        Data.Game currentGame = null;
        /// <summary>
        /// Background that b1 had at construction, used to restore every button that is not the
        /// selected one.
        /// </summary>
        Brush linear;
        public MainWindow()
        {
            InitializeComponent();
            // Lets data bindings resolve their paths against this window's public properties, such
            // as Games and CurrentGame.
            this.DataContext = this;
            // Captured before any handler repaints b1, so it holds b1's original look, which the
            // handlers then apply to all unselected buttons.
            this.linear = this.b1.Background;
        }

        public Data.Game CurrentGame
        {
            get { return currentGame; }
            // Besides storing the value, restyles txtSelectedGame to show the game name
            // upper-cased in red at size 16; a null value throws at the name access, after the
            // field has already been assigned.
            set
            {
                this.currentGame = value;
                this.txtSelectedGame.Text = currentGame.name.ToUpper();
                this.txtSelectedGame.Foreground = new SolidColorBrush(Colors.Red);
                this.txtSelectedGame.FontSize = 16;
                // Forces an immediate layout pass so the new text and font size are measured at
                // once rather than on the next scheduled pass.
                this.UpdateLayout();
            }
        }

        public List<Data.Game> Games
        {
            // Each read builds a new Database and queries the games again, so every access returns
            // a freshly loaded list.
            get { return new Data.Database().GetGames(); }
        }
        /// <summary>
        /// Shows the newDraw view; like the other seven handlers, it marks its own button with a
        /// new red brush, resets the rest to linear and hides every other view.
        /// </summary>
        private void Button_Click(object sender, RoutedEventArgs e)
        {
            this.b1.Background = new SolidColorBrush(Colors.Red);
            this.b2.Background = this.linear;
            this.b3.Background = this.linear;
            this.b4.Background = this.linear;
            this.b5.Background = this.linear;
            this.b6.Background = this.linear;
            this.b7.Background = this.linear;
            this.b8.Background = this.linear;
            this.newDraw.Visibility = Visibility.Visible;
            this.selectDraws.Visibility =   Visibility.Hidden;
            this.frequency.Visibility =     Visibility.Hidden;
            this.find1.Visibility =         Visibility.Hidden;
            this.find2.Visibility =         Visibility.Hidden;
            this.find3.Visibility =         Visibility.Hidden;
            this.find12.Visibility =        Visibility.Hidden;
            this.numGroups.Visibility =     Visibility.Hidden;
        }
        private void b2_Click(object sender, RoutedEventArgs e)
        {
            this.b2.Background = new SolidColorBrush(Colors.Red);
            this.b1.Background = this.linear;
            this.b3.Background = this.linear;
            this.b4.Background = this.linear;
            this.b5.Background = this.linear;
            this.b6.Background = this.linear;
            this.b7.Background = this.linear;
            this.b8.Background = this.linear;
            this.newDraw.Visibility =       Visibility.Hidden;
            this.selectDraws.Visibility =   Visibility.Visible;
            this.frequency.Visibility =     Visibility.Hidden;
            this.find1.Visibility =         Visibility.Hidden;
            this.find2.Visibility =         Visibility.Hidden;
            this.find3.Visibility =         Visibility.Hidden;
            this.find12.Visibility =        Visibility.Hidden;
            // selectDraws rebuilds its grid each time this view is opened.
            this.selectDraws.UpdateGrid();
            this.numGroups.Visibility = Visibility.Hidden;
        }
        /// <summary>
        /// Shows the frequency view; unlike the b2 and b4 handlers, it makes no refresh call on the
        /// view.
        /// </summary>
        private void b3_Click(object sender, RoutedEventArgs e)
        {
            this.b3.Background = new SolidColorBrush(Colors.Red);
            this.b2.Background = this.linear;
            this.b1.Background = this.linear;
            this.b4.Background = this.linear;
            this.b5.Background = this.linear;
            this.b6.Background = this.linear;
            this.b7.Background = this.linear;
            this.b8.Background = this.linear;
            this.frequency.Visibility = Visibility.Visible;
            this.newDraw.Visibility = Visibility.Hidden;
            this.selectDraws.Visibility = Visibility.Hidden;
            this.find1.Visibility = Visibility.Hidden;
            this.find2.Visibility = Visibility.Hidden;
            this.find3.Visibility = Visibility.Hidden;
            this.find12.Visibility = Visibility.Hidden;
            this.numGroups.Visibility = Visibility.Hidden;
        }

        private void b4_Click(object sender, RoutedEventArgs e)
        {
            // Re-enables number entry in find1 and reloads its numbers before the view is shown,
            // repeating what the selection handler does.
            this.find1.CanAddNumbers = true;
            this.find1.UpdateNumbers();
            this.b4.Background = new SolidColorBrush(Colors.Red);
            this.b2.Background = this.linear;
            this.b3.Background = this.linear;
            this.b1.Background = this.linear;
            this.b5.Background = this.linear;
            this.b6.Background = this.linear;
            this.b7.Background = this.linear;
            this.b8.Background = this.linear;
            this.find1.Visibility = Visibility.Visible;
            this.frequency.Visibility = Visibility.Hidden;
            this.newDraw.Visibility = Visibility.Hidden;
            this.selectDraws.Visibility = Visibility.Hidden;
            this.find2.Visibility = Visibility.Hidden;
            this.find3.Visibility = Visibility.Hidden;
            this.find12.Visibility = Visibility.Hidden;
            this.numGroups.Visibility = Visibility.Hidden;
        }
        /// <summary>
        /// Shows find2, with no refresh call on the view.
        /// </summary>
        private void b5_Click(object sender, RoutedEventArgs e)
        {
            this.b5.Background = new SolidColorBrush(Colors.Red);
            this.b2.Background = this.linear;
            this.b3.Background = this.linear;
            this.b4.Background = this.linear;
            this.b1.Background = this.linear;
            this.b6.Background = this.linear;
            this.b7.Background = this.linear;
            this.b8.Background = this.linear;
            this.find2.Visibility = Visibility.Visible;
            this.find1.Visibility = Visibility.Hidden;
            this.frequency.Visibility = Visibility.Hidden;
            this.newDraw.Visibility = Visibility.Hidden;
            this.selectDraws.Visibility = Visibility.Hidden;
            this.find3.Visibility = Visibility.Hidden;
            this.find12.Visibility = Visibility.Hidden;
            this.numGroups.Visibility = Visibility.Hidden;
        }
        /// <summary>
        /// Shows find3; its grid is refreshed only in the selection handler, not here.
        /// </summary>
        private void b6_Click(object sender, RoutedEventArgs e)
        {
            this.b6.Background = new SolidColorBrush(Colors.Red);
            this.b2.Background = this.linear;
            this.b3.Background = this.linear;
            this.b4.Background = this.linear;
            this.b5.Background = this.linear;
            this.b1.Background = this.linear;
            this.b7.Background = this.linear;
            this.b8.Background = this.linear;
            this.find3.Visibility = Visibility.Visible;
            this.find2.Visibility = Visibility.Hidden;
            this.find1.Visibility = Visibility.Hidden;
            this.frequency.Visibility = Visibility.Hidden;
            this.newDraw.Visibility = Visibility.Hidden;
            this.selectDraws.Visibility = Visibility.Hidden;
            this.find12.Visibility = Visibility.Hidden;
            this.numGroups.Visibility = Visibility.Hidden;
        }
        /// <summary>
        /// Shows find12, which the selection handler set up with CanAddNumbers false.
        /// </summary>
        private void b7_Click(object sender, RoutedEventArgs e)
        {
            this.b7.Background = new SolidColorBrush(Colors.Red);
            this.b2.Background = this.linear;
            this.b3.Background = this.linear;
            this.b1.Background = this.linear;
            this.b5.Background = this.linear;
            this.b6.Background = this.linear;
            this.b4.Background = this.linear;
            this.b8.Background = this.linear;
            this.find12.Visibility = Visibility.Visible;
            this.find1.Visibility = Visibility.Hidden;
            this.frequency.Visibility = Visibility.Hidden;
            this.newDraw.Visibility = Visibility.Hidden;
            this.selectDraws.Visibility = Visibility.Hidden;
            this.find2.Visibility = Visibility.Hidden;
            this.find3.Visibility = Visibility.Hidden;
            this.numGroups.Visibility = Visibility.Hidden;
        }
        /// <summary>
        /// Shows numGroups and hides the other seven views.
        /// </summary>
        private void b8_Click(object sender, RoutedEventArgs e)
        {
            this.b8.Background = new SolidColorBrush(Colors.Red);
            this.b2.Background = this.linear;
            this.b3.Background = this.linear;
            this.b1.Background = this.linear;
            this.b5.Background = this.linear;
            this.b6.Background = this.linear;
            this.b4.Background = this.linear;
            this.b7.Background = this.linear;
            // Collapsed rather than Hidden: find12 gives up its layout space, whereas the hidden
            // views still reserve theirs.
            this.find12.Visibility = Visibility.Collapsed;
            this.find1.Visibility = Visibility.Hidden;
            this.frequency.Visibility = Visibility.Hidden;
            this.newDraw.Visibility = Visibility.Hidden;
            this.selectDraws.Visibility = Visibility.Hidden;
            this.find2.Visibility = Visibility.Hidden;
            this.find3.Visibility = Visibility.Hidden;
            this.numGroups.Visibility = Visibility.Visible;
        }

        /// <summary>
        /// Runs when the game selector changes: records the chosen game, then hands it to every
        /// view and prepares some of them.
        /// </summary>
        private void cbGame_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // Takes the first newly added item; an empty AddedItems throws here, and an item that
            // is not a Data.Game casts to null and makes the CurrentGame setter throw.
            this.CurrentGame = (e.AddedItems[0] as Data.Game);
            // Must follow the assignment above, since these lines read the currentGame field the
            // setter just filled; newDraw receives the game's numbers before RefreshTextBoxes, so
            // its boxes show them.
            this.newDraw.numbers = currentGame.numbers;
            this.newDraw.RefreshTextBoxes();
            this.newDraw.CurrentGame = this.currentGame;
            this.selectDraws.currentGame = this.currentGame;
            this.frequency.currentGame = this.currentGame;
            this.numGroups.currentGame = this.currentGame;
            
            this.find1.currentGame = this.currentGame;
            // find1 allows adding numbers while find12 below does not; each flag is set ahead of
            // its view's UpdateNumbers call.
            this.find1.CanAddNumbers = true;
            this.find1.UpdateNumbers();
            this.find2.currentGame = this.currentGame;
            this.find3.currentGame = this.currentGame;
            // find3 rebuilds its grid for the new game here, since b6_Click makes no refresh call.
            this.find3.UpdateGrid();

            this.find12.currentGame = this.currentGame;
            this.find12.CanAddNumbers = false;
            this.find12.UpdateNumbers();
            // numGroups already received the game above; this repeats the same assignment.
            this.numGroups.currentGame = this.currentGame;

            // Enables all eight view buttons after every view has been given the game.
            this.b1.IsEnabled = true;
            this.b2.IsEnabled = true;
            this.b3.IsEnabled = true;
            this.b4.IsEnabled = true;
            this.b5.IsEnabled = true;
            this.b6.IsEnabled = true;
            this.b7.IsEnabled = true;
            this.b8.IsEnabled = true;
        }

        private void Window_Loaded(object sender, RoutedEventArgs e)
        {
            
        }

        private void button1_Click(object sender, RoutedEventArgs e)
        {
        }
        
    }
}
