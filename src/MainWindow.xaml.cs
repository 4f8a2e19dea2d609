/*
 * Startup window that records the executable's directory, checks the typed user name and password
 * through Data.Database, and opens the workspace window on success. Its menu items each open a
 * fresh, non-modal instance of another window, or shut the application down.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Shapes;
using System.Security.Cryptography;
using System.IO;
using System.Windows.Threading;
using System.Diagnostics;

namespace GoldenLotto
{
    /// <summary>
    /// Interaction logic for MainWindow.xaml
    /// </summary>
    public partial class MainWindow : Window
    {
        /// <summary>
        /// Application-wide flag, false unless other code sets it; nothing in this window changes
        /// it.
        /// </summary>
        public static Boolean ISDEMO = false;

        /// <summary>
        /// Directory of the running executable; null until this window's constructor runs.
        /// </summary>
        public static string GLOBALDIR = null;

        public MainWindow()
        {
            InitializeComponent();

            GLOBALDIR = System.IO.Path.GetDirectoryName(Process.GetCurrentProcess().MainModule.FileName);
            
            
        }
        private void btnLogIn_Click(object sender, RoutedEventArgs e)
        {
            
            Data.Database database = new Data.Database();
            // login is called before the emptiness checks, so the database is queried even for
            // blank fields; access needs a true result and both fields non-empty.
            if (database.login(this.tbUser.Text, this.tbPass.Text) && this.tbUser.Text != "" && this.tbPass.Text != "")
            {
                // The login window stays open, so each successful login opens another workspace
                // window.
                Controls.MainWindow mainWindow = new Controls.MainWindow();
                mainWindow.Show();
            }
            else
            {
                MessageBox.Show("Błędne dane do logowania! Sprawdź poprawność nazwy użytkownika i hasła");
            }
        }

        private void MenuItem_Click(object sender, RoutedEventArgs e)
        {
            // Ends the whole application, closing every open window.
            Application.Current.Shutdown();
        }

        private void MenuItem_Click_1(object sender, RoutedEventArgs e)
        {
            // Each click creates and shows a new window, so repeated clicks open several
            // instances; the other menu handlers behave the same way.
            Controls.GameWindow gameWindow = new Controls.GameWindow();
            gameWindow.Show();
        }

        private void MenuItem_Click_2(object sender, RoutedEventArgs e)
        {
            Controls.DataWindow dataWindow = new Controls.DataWindow();
            dataWindow.Show();
        }

        private void MenuItem_Click_3(object sender, RoutedEventArgs e)
        {
            Controls.DataExport dataExport = new Controls.DataExport();
            dataExport.Show();
        }

        private void MenuItem_Click_4(object sender, RoutedEventArgs e)
        {
            Controls.DeleteGame deleteGame = new Controls.DeleteGame();
            deleteGame.Show();
        }

        private void MenuItem_Click_5(object sender, RoutedEventArgs e)
        {
            Controls.Info a = new Controls.Info();
            a.Show();
        }

        private void MenuItem_Click_6(object sender, RoutedEventArgs e)
        {
            Controls.AdminPanel a = new Controls.AdminPanel();
            a.Show();
        }

        private void MenuItem_Click_7(object sender, RoutedEventArgs e)
        {
            Controls.Licencja a = new Controls.Licencja();
            a.Show();
        }

        private void MenuItem_Click_8(object sender, RoutedEventArgs e)
        {
            Controls.Instrukcja a = new Controls.Instrukcja();
            a.Show();
        }

    }
    
}
