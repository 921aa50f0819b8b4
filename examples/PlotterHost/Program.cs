// Example host: does the host's part and no more, and shows the plotter instrument in a window.
using System;
using System.Windows.Forms;

namespace PlotterHost;

internal static class Program
{
    [STAThread]
    private static void Main()
    {
        Application.EnableVisualStyles();
        var form = new Form { Text = "Plotter", Width = 900, Height = 600 };
        Application.Run(form);
    }
}
