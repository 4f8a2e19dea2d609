/*
 * Reads all of data1.l, resolved against the current working directory, and shows that text as
 * HTML in the myWeb browser control.
 */
using System.Windows;
using System.Windows.Controls;
using System.IO;

namespace GoldenLotto.Controls
{
    /// <summary>
    /// Interaction logic for Licencja.xaml
    /// </summary>
    public partial class Licencja : Window
    {
        public Licencja()
        {
            InitializeComponent();
            StreamReader reader = new StreamReader("data1.l");
            string webContent = reader.ReadToEnd();
            this.myWeb.NavigateToString(webContent);
        }
    }
}
