/*
 * Starts the message loop with BlogBackupForm as the main window.
 */
using System;
using System.Windows.Forms;

namespace App.Consent
{
    static class Program
    {
        [STAThread]
        static void Main()
        {
            Application.Run(new BlogBackupForm());
        }
    }
}
