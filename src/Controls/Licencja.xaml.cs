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
            StreamReader asd = new StreamReader("data1.l");
            string webContent = asd.ReadToEnd();
            this.myWeb.NavigateToString(webContent);
        }
    }
}
