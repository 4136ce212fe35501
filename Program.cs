/*
 * Turns on visual styles and the default GDI text rendering, then runs Form1 as the main window
 * until it closes.
 */
using System;
using System.Windows.Forms;

namespace DraraTra
{
    static class Program
    {
        /// <summary>
        /// Hlavny vstupny bod aplikacie.
        /// </summary>
        [STAThread]
        static void Main()
        {
            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);
            Application.Run(new Form1());
        }
    }
}
