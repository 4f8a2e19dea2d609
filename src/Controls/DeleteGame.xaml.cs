/*
 * Window that deletes a game picked from a combo box. Games reloads the list from a new Database
 * on each read, and the click handler asks for Yes/No confirmation before calling DeleteGame with
 * the game's id and closing the window.
 */
using System.Collections.Generic;
using System.Windows;
using GoldenLotto.Data;

namespace GoldenLotto.Controls
{
    /// <summary>
    /// Interaction logic for DeleteGame.xaml
    /// </summary>
    public partial class DeleteGame : Window
    {
        public DeleteGame()
        {
            InitializeComponent();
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

        private void bDelete_Click(object sender, RoutedEventArgs e)
        {
            Game g = cbGame.SelectedItem as Game;
            if (g == null)
                MessageBox.Show("Nie wybrano gry !");
            else if (MessageBox.Show("Czy na pewno chcesz usunąć grę " + g.name + " ?", "Uwaga", MessageBoxButton.YesNo) == MessageBoxResult.Yes)
            {
                new Database().DeleteGame(g.id);
                // The window closes only after a confirmed deletion; answering No leaves it open
                // for another choice.
                this.Close();
            }
        }
    }
}
