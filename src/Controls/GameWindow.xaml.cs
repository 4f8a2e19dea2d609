/*
 * Window that defines a new game: the save click validates the name and number fields, then
 * creates the game record and its draw settings through one Database instance and closes.
 */
using System;
using System.Windows;
using GoldenLotto.Data;

namespace GoldenLotto.Controls
{
    /// <summary>
    /// Interaction logic for GameWindow.xaml
    /// </summary>
    public partial class GameWindow : Window
    {
        public GameWindow()
        {
            InitializeComponent();
        }

        private void bSave_Click(object sender, RoutedEventArgs e)
        {
            int from, to, count;
            // The checks run in order and show the first failure. For a range of 1 to 49, the
            // count may be 1 to 20; for 1 to 10, it may not exceed 10, the size of the range.
            if (tbName.Text == "")
                MessageBox.Show("Proszę wpisać nazwę gry !");
            else if (!int.TryParse(tbFrom.Text, out from) || !int.TryParse(tbTo.Text, out to) || !int.TryParse(tbCount.Text, out count))
                MessageBox.Show("Proszę wpisać liczby całkowite !");
            else if (from >= to)
                MessageBox.Show("Najmniejsza liczba musi być mniejsza od największej !");
            else if (count < 1 || count > 20 || count > to - from + 1)
                MessageBox.Show("Ilość liczb w losowaniu musi być od 1 do 20 i nie większa niż zakres liczb !");
            else
            {
                Database db = new Database();
                // NewGame returns the id that NewDraw needs, so these two calls must stay in this
                // order.
                Guid id = db.NewGame(tbName.Text, tbDesc.Text);
                db.NewDraw(from, to, count, id);
                MessageBox.Show("Zapisano");
                this.Close();
            }
        }
    }
}
