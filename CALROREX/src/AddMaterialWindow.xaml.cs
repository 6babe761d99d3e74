/*
 * Inserts a material's name, refractive index and absorption, taken from three text boxes, as one
 * row in the Material table of a local SQLite database. Cancel closes the window without writing.
 * Save opens a new connection on each click, runs the parameterised insert, then closes the
 * connection and the window. Every failure before the insert finishes is logged and returns early,
 * so the window stays open.
 */
using System;
using System.Windows;
using System.Data.SQLite;
using System.Data.Common;

namespace CALROREX
{
    public partial class AddMaterialWindow
    {
        public AddMaterialWindow()
        {
            try
            {
                // A failure here is logged and swallowed, so construction still completes.
                InitializeComponent();
            }
            catch (Exception ex)
            {
                Logger.Error("Error initializing window: " + ex.Message);
            }
        }

        private void Cancel_Click(object sender, EventArgs e)
        {
            try
            {
                Close();
            }
            catch (Exception ex)
            {
                Logger.Error("Error while closing the window: " + ex.Message);
            }
        }

        private void Save_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                // The relative file name means the database file is resolved from the process's
                // current directory. The using declaration disposes the connection on every exit,
                // including the early returns below.
                using var con = new SQLiteConnection("Data Source=calrorex.db");

                try
                {
                    con.Open();
                }
                catch(Exception ex)
                {
                    Logger.Error("Error opening database connection: " + ex.Message);
                    return;
                }

                try
                {
                    using var cmd = new SQLiteCommand("INSERT INTO Material(Name,RefractiveIndex,Absorption) VALUES(@n,@r,@a)", con);

                    try
                    {
                        cmd.Parameters.AddWithValue("@n", NameBox.Text);
                        cmd.Parameters.AddWithValue("@r", RIBox.Text);
                        // The raw box text is bound unconverted, so no numeric parsing or range
                        // check happens before the insert.
                        cmd.Parameters.AddWithValue("@a", AbsBox.Text);
                    }
                    catch (Exception ex)
                    {
                        Logger.Error("Error setting command parameters: " + ex.Message);
                        return;
                    }

                    try
                    {
                        cmd.ExecuteNonQuery();
                    }
                    catch (Exception ex)
                    {
                        Logger.Error("Error executing database command: " + ex.Message);
                        // Only this failure is shown to the user; every other failure is only
                        // logged.
                        MessageBox.Show("Error saving material: " + ex.Message, "Error", MessageBoxButton.OK, MessageBoxImage.Error);
                        return;
                    }
                }
                catch (Exception ex)
                {
                    Logger.Error("Error creating database command: " + ex.Message);
                    return;
                }

                try
                {
                    // This runs only after a successful insert. A failure here is logged and does
                    // not stop the window from closing.
                    con.Close();
                }
                catch (Exception ex)
                {
                    Logger.Error("Error closing database connection: " + ex.Message);
                }

                try
                {
                    Close();
                }
                catch (Exception ex)
                {
                    Logger.Error("Error closing the window after save: " + ex.Message);
                }
            }
            catch (Exception ex)
            {
                Logger.Error("Unexpected error occurred: " + ex.Message);
            }
        }
    }
}
