using System;
using System.Windows;

namespace GoldenLotto
{
    /// <summary>
    /// Application entry point
    /// </summary>
    public class App : Application
    {
        [System.Diagnostics.DebuggerNonUserCode()]
        public void InitializeComponent()
        {
            this.StartupUri = new Uri("MainWindow.xaml", UriKind.Relative);
        }

        [System.STAThreadAttribute()]
        [System.Diagnostics.DebuggerNonUserCode()]
        [System.CodeDom.Compiler.GeneratedCodeAttribute("PresentationBuildTasks", "3.0.0.0")]
        public static void Main()
            {
             
              SplashScreen ss = new SplashScreen("golden.jpg");
              ss.Show(true);
              App app = new App();
              app.InitializeComponent();
              app.Run();        
            
            }
    }
}
