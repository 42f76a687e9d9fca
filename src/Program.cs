/*
 * Runs the application's Main window on an STA thread until it closes.
 */
using System;
using System.Windows.Forms;

namespace pseutil
{
    static class Program
    {
        [STAThread]
        static void Main()
        {
            Application.Run(new pseutil.Main());
        }
    }
}
