using System;
using System.Windows.Forms;

namespace GraficDisplay
{
    static class Program
    {
        /// <summary>
        /// GraficDisplay.exe [file.cfg] [lang]: lang 1 is English; without a file the window opens
        /// empty.
        /// </summary>
        [STAThread]
        static void Main(string[] args)
        {
            Application.EnableVisualStyles();
            Application.Run(new MainForm(args.Length > 0 ? args[0] : "", args.Length > 1 ? (Language)int.Parse(args[1]) : Language.Default));
        }
    }
}
