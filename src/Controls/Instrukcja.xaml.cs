/*
 * Opens a window whose web control loads instrukcja.htm as a file URI under MainWindow.GLOBALDIR.
 */
using System;
using System.Windows;
using System.Windows.Controls;

namespace GoldenLotto.Controls
{
    /// <summary>
    /// Interaction logic for Instrukcja.xaml
    /// </summary>
    public partial class Instrukcja : Window
    {
        public Instrukcja()
        {
            InitializeComponent();
            this.myWeb.Navigate(new Uri( "file:///"+GoldenLotto.MainWindow.GLOBALDIR+"/instrukcja.htm"));
        }
    }
}
