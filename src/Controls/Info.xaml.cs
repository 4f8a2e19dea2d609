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
            StreamReader asd = new StreamReader("data2.l");
            string webContent = asd.ReadToEnd();
            this.myWeb.NavigateToString(webContent);
        }
    }
}
