/*
 * Starts the program. It begins logging and requires a licence, either one LicenseManager
 * validates or one entered in LicenseWindow. It then prepares the database and the Python service,
 * and shows MainPage as the main window. Any failure is logged and ends the program.
 */
using System;
using System.Windows;

namespace CALROREX
{
    public partial class App : Application
    {
        private void Application_Startup(object sender, StartupEventArgs e)
        {
            try
            {
                Logger.Initialize();

                // No valid licence, no program: the key window is the only way to a licence
                if (!LicenseManager.ValidateLicense() && new LicenseWindow().ShowDialog() != true)
                {
                    Shutdown();
                    return;
                }

                // The database and Python are set up only after the licence check passes, and
                // before MainPage is created.
                DatabaseHelper.InitializeDatabase();
                PythonService.Initialize();

                var main = new MainPage();
                MainWindow = main;
                // The program ends when MainPage closes.
                ShutdownMode = ShutdownMode.OnMainWindowClose;
                main.Show();
            }
            catch (Exception ex)
            {
                Logger.Error($"Error starting the program: {ex.Message}");
                Shutdown();
            }
        }
    }
}
