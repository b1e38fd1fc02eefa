/*
 * Runs the Poll form's message loop on a single-threaded apartment.
 */
using System;
using System.Windows.Forms;

namespace Poll
{
    static class Program
    {
        [STAThread]
        static void Main()
        {
            Application.Run(new Poll());
        }
    }
}
