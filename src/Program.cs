using System;
using System.Windows.Forms;

namespace DMX512control
{
    static class Program
    {
        /// <summary>
        /// The main entry point of the application; the arguments are handed to the main window.
        /// </summary>
        [STAThread]
        static void Main(string[] args)
        {
            Application.EnableVisualStyles();
            Application.Run(new FormMain(args));
        }
    }
}
