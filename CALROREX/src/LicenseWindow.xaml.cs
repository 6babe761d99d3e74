/*
 * Passes the typed key to LicenseManager and closes the window with DialogResult true only when
 * activation succeeds and the licence then also validates.
 */
using System;
using System.Windows;

namespace CALROREX
{
    public partial class LicenseWindow : Window
    {
        public LicenseWindow()
        {
            InitializeComponent();
        }

        private void Activate_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                // Trim drops blanks around a pasted key before it is checked.
                if (!LicenseManager.ActivateLicense(KeyBox.Text.Trim()))
                {
                    MessageBox.Show("Invalid license key.", "Error", MessageBoxButton.OK, MessageBoxImage.Error);
                    return;
                }

                // The activated licence must pass the same check as at every start (its expiry included)
                if (LicenseManager.ValidateLicense())
                    DialogResult = true;
            }
            catch (Exception ex)
            {
                // An exception is only logged, and a failed validation shows no message; either
                // way the window stays open for another try.
                Logger.Error("Error activating license: " + ex.Message);
            }
        }
    }
}
