/*
 * Starts the application only when no other process on the machine holds the named mutex, with
 * VersionUpdate as the main form. Otherwise it shows a message and exits.
 */
using FirmaDigital.Views.Master;
using System;
using System.Threading;
using System.Windows.Forms;

namespace FirmaDigital
{
    static class Program
    {
        private static Mutex mutex_firmadoc = new Mutex(true, "Firmadoc_v3_167D1B46-36B8-4C9C-9758-3966C9345B53");

        /// <summary>
        /// The main entry point for the application.
        /// </summary>
        [STAThread]
        static void Main()
        {
            // With a zero timeout the check returns at once, so a second instance gets false and
            // shows the message.
            if (mutex_firmadoc.WaitOne(TimeSpan.Zero, true))
            {
                Application.EnableVisualStyles();
                Application.SetCompatibleTextRenderingDefault(false);
                Application.Run(new VersionUpdate());
                mutex_firmadoc.ReleaseMutex();
            }
            else
            {
                MessageBox.Show("Firmadoc ya se está ejecutando en este equipo.", "Problemas al abrir el aplicativo",
                    MessageBoxButtons.OK, MessageBoxIcon.Hand);
            }
        }
    }
}
