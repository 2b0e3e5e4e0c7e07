/*
 * Starts the Windows Forms app: it sets up visual styles, stores the screen DPI scale for UiTheme,
 * then runs the main form.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace WindowsFormsApplication2
{
    static class Program
    {
        [STAThread]
        static void Main(string[] args)
        {
            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);

            // 96 DPI is the 100% baseline, so 144 DPI gives a scale of 1.5.
            using (Graphics g = Graphics.FromHwnd(IntPtr.Zero))
                UiTheme.DpiScale = g.DpiX / 96f;

            Application.Run(new MultiPortDownloadForm());
        }
    }
}
