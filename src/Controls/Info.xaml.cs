/*
 * Reads all of data2.l, resolved against the current working directory, and shows that text as
 * HTML in the myWeb browser control.
 */
using System.Windows;
using System.Windows.Controls;
using System.IO;

namespace GoldenLotto.Controls
{
    /// <summary>
    /// Interaction logic for Info.xaml
    /// </summary>
    public partial class Info : Window
    {
        public Info()
        {
            InitializeComponent();
            StreamReader reader = new StreamReader("data2.l");
            string webContent = reader.ReadToEnd();
            this.myWeb.NavigateToString(webContent);
        }
    }
}
