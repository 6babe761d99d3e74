/*
 * Records one booking of a sample at a date and time. The project list comes from
 * DatabaseHelper.LoadTree, and choosing a project fills the sample list from its Samples.
 * Save_Click checks the choices, inserts one row into the Bookings table of calrorex.db and closes
 * the window.
 */
using System;
using System.Data.SQLite;
using System.Globalization;
using System.Windows;
using System.Windows.Controls;

namespace CALROREX
{
    public partial class ScheduleWindow : Window
    {
        public ScheduleWindow()
        {
            try
            {
                InitializeComponent();
                ProjectCombo.ItemsSource = DatabaseHelper.LoadTree();
                // The date defaults to today; the time is typed into TimeBox.
                BookingDate.SelectedDate = DateTime.Today;
            }
            catch (Exception ex)
            {
                Logger.Error("Error initializing window: " + ex.Message);
            }
        }

        private void ProjectCombo_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            try
            {
                // With no project selected, the cast gives null and the sample list is cleared.
                SampleCombo.ItemsSource = (ProjectCombo.SelectedItem as ProjectRecord)?.Samples;
            }
            catch (Exception ex)
            {
                Logger.Error("Error loading samples: " + ex.Message);
            }
        }

        private void Save_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                var project = ProjectCombo.SelectedItem as ProjectRecord;
                var sample = SampleCombo.SelectedItem as SampleRecord;
                // "H:mm" with the invariant culture accepts an hour of one or two digits and
                // two-digit minutes, so "9:05" and "21:30" pass, while "9:5" and "9.05" fail. Only
                // the time of day of the parsed value is used.
                if (project == null || sample == null || !BookingDate.SelectedDate.HasValue
                    || !DateTime.TryParseExact(TimeBox.Text.Trim(), "H:mm", CultureInfo.InvariantCulture, DateTimeStyles.None, out DateTime time))
                {
                    MessageBox.Show("Project, sample, date and time (HH:mm) must be provided.", "Validation Error", MessageBoxButton.OK, MessageBoxImage.Error);
                    return;
                }

                // Opens a new connection for each save, with a path relative to the working
                // directory. The using block closes it whether the insert succeeds or throws.
                using (var con = new SQLiteConnection("Data Source=calrorex.db"))
                {
                    con.Open();
                    using var cmd = new SQLiteCommand("INSERT INTO Bookings(ProjectName,SampleName,Description,BookingDateTime) VALUES(@p,@s,@d,@t)", con);
                    cmd.Parameters.AddWithValue("@p", project.Name);
                    cmd.Parameters.AddWithValue("@s", sample.SampleName);
                    cmd.Parameters.AddWithValue("@d", DescriptionBox.Text.Trim());
                    // sortable form: HomePage parses it back and compares it when removing old bookings
                    cmd.Parameters.AddWithValue("@t", BookingDate.SelectedDate.Value.Date.Add(time.TimeOfDay).ToString("s"));
                    cmd.ExecuteNonQuery();
                }
                Close();
            }
            catch (Exception ex)
            {
                // The error is both logged and shown, and the window stays open so the booking can
                // be saved again.
                Logger.Error("Error saving booking: " + ex.Message);
                MessageBox.Show("Error saving booking: " + ex.Message, "Error", MessageBoxButton.OK, MessageBoxImage.Error);
            }
        }
    }
}
