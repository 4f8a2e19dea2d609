/*
 * Window that adds a user: the click handler checks that both text boxes are filled, then passes
 * them to a new Database's AddUser and shows a message for the boolean result.
 */
using System.Windows;
using GoldenLotto.Data;

namespace GoldenLotto.Controls
{
    /// <summary>
    /// Interaction logic for AdminPanel.xaml
    /// </summary>
    public partial class AdminPanel : Window
    {
        public AdminPanel()
        {
            InitializeComponent();
        }

        private void bAdd_Click(object sender, RoutedEventArgs e)
        {
            // If either box is empty, the handler stops here, so AddUser is not called.
            if (tbUser.Text == "" || tbPass.Text == "")
                MessageBox.Show("Proszę wpisać nazwę użytkownika i hasło !");
            else if (new Database().AddUser(tbUser.Text, tbPass.Text))
                MessageBox.Show("Dodano użytkownika " + tbUser.Text);
            else
                MessageBox.Show("Nie udało się dodać użytkownika !");
        }
    }
}
