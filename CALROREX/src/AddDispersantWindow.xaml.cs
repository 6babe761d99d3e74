/*
 * Collects a dispersant's name, refractive index and viscosity from the window's text boxes and
 * inserts them as a new row of the Dispersant table in calrorex.db. The window closes only when
 * the insert succeeds.
 */
using System;
using System.Data.SQLite;
using System.Windows;

namespace CALROREX
{
    public partial class AddDispersantWindow : Window
    {
        public AddDispersantWindow()
        {
            InitializeComponent();
        }

        private void Save_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                // A name of only spaces, or number text that double.TryParse cannot read, stops
                // the save before the database is opened.
                if (NameBox.Text.Trim() == "" || !double.TryParse(RIBox.Text, out double ri) || !double.TryParse(ViscosityBox.Text, out double viscosity))
                {
                    MessageBox.Show("Name, refractive index and viscosity must be provided.", "Validation Error", MessageBoxButton.OK, MessageBoxImage.Error);
                    return;
                }

                using (var con = new SQLiteConnection("Data Source=calrorex.db"))
                {
                    con.Open();
                    var cmd = new SQLiteCommand("INSERT INTO Dispersant(Name,RefractiveIndex,Viscosity) VALUES(@n,@r,@v)", con);
                    // The name is stored trimmed, while the two numbers are stored as parsed
                    // doubles through parameters.
                    cmd.Parameters.AddWithValue("@n", NameBox.Text.Trim());
                    cmd.Parameters.AddWithValue("@r", ri);
                    cmd.Parameters.AddWithValue("@v", viscosity);
                    cmd.ExecuteNonQuery();
                }
                Close();
            }
            catch (Exception ex)
            {
                // Any failure of the connection or the insert is logged and shown, and the window
                // stays open with what was typed.
                Logger.Error("Error saving dispersant: " + ex.Message);
                MessageBox.Show("Error saving dispersant: " + ex.Message, "Error", MessageBoxButton.OK, MessageBoxImage.Error);
            }
        }
    }
}
