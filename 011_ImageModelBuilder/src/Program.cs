/*
 * Runs MainForm's message loop on an STA thread until the form closes.
 */
using System;
using System.Windows.Forms;

namespace ImageModelBuilder
{
    static class Program
    {
        [STAThread]
        static void Main()
        {
            Application.Run(new MainForm());
        }
    }
}
