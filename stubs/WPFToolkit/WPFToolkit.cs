// Stand-in for WPF Toolkit (WPFToolkit.dll), which is not served here.
// Holds only what GoldenLotto uses from the toolkit's XAML namespace; each class
// hands on to WPF's own control of the same name.
using System.Windows.Markup;

[assembly: XmlnsDefinition("http://schemas.microsoft.com/wpf/2008/toolkit", "Microsoft.Windows.Controls")]

namespace Microsoft.Windows.Controls
{
    public class DataGrid : System.Windows.Controls.DataGrid { }

    public class DatePicker : System.Windows.Controls.DatePicker { }

    public class DataGridTextColumn : System.Windows.Controls.DataGridTextColumn { }
}
