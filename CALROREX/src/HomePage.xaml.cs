/*
 * Home page logic that shows the six most recently measured samples, lists the bookings for a
 * picked calendar date and opens other pages or windows from buttons. The constructor builds the
 * controls, prunes bookings older than ten days and then fills the recent-analyses list. Every
 * database method opens its own short-lived connection from the shared connection string. Errors
 * are logged and swallowed, so a failing step leaves its list empty or partly filled rather than
 * stopping the page.
 */
using System;
using System.Data.SQLite;
using System.Windows.Controls;
using System.Windows;
using System.Diagnostics;
using System.Collections.Generic;
using System.Windows.Media.Animation;

namespace CALROREX
{
    public partial class HomePage : System.Windows.Controls.Page
    {
        /// <summary>
        /// Shared by every query on this page; the relative file name resolves against the process
        /// working directory.
        /// </summary>
        string connectionString = "Data Source=calrorex.db";

        public HomePage()
        {
            try
            {
                // All steps share one try, so an exception in any of them skips the steps after
                // it.
                InitializeComponent();
                DatabaseHelper.InitializeDatabase();
                DeleteOldBookings();
                LoadRecentAnalyses();
            }
            catch (Exception ex)
            {
                Logger.Error($"Error initializing HomePage: {ex.Message}");
            }
        }

        private void LoadRecentAnalyses()
        {
            try
            {
                // Built outside the inner try blocks so rows read before a failure are still bound
                // at the end.
                var items = new List<RecentAnalysisItem>();
                using (var conn = new SQLiteConnection(connectionString))
                {
                    try
                    {
                        conn.Open();
                        // Grouping on project and sample gives one row per sample; in SQLite the
                        // bare status column comes from the row holding MAX(id), so each sample
                        // shows its latest status, newest first, at most six rows.
                        string sql = @"
                            SELECT project_name, sample_name, status, MAX(id) as last_id
                            FROM measurements
                            GROUP BY project_name, sample_name
                            ORDER BY last_id DESC
                            LIMIT 6
                        ";
                        using (var cmd = new SQLiteCommand(sql, conn))
                        using (var rdr = cmd.ExecuteReader())
                        {
                            try
                            {
                                while (rdr.Read())
                                {
                                    // NULL columns come back as DBNull, which fails the string
                                    // cast and falls back to the dash.
                                    string proj = rdr["project_name"] as string ?? "—";
                                    string samp = rdr["sample_name"] as string ?? "—";
                                    string st = rdr["status"] as string ?? "";
                                    int lastId = Convert.ToInt32(rdr["last_id"]);
                                    // Drops rows whose sample was NULL, and also a sample whose
                                    // name is literally the dash.
                                    if (samp != "—")
                                    {
                                        items.Add(new RecentAnalysisItem
                                        {
                                            ProjectName = proj,
                                            SampleName = samp,
                                            SampleDisplay = $"{proj}  |  {samp}",
                                            Status = st,
                                            LastId = lastId
                                        });
                                    }
                                }
                            }
                            catch (Exception ex)
                            {
                                Logger.Error($"Error reading recent analyses data: {ex.Message}");
                            }
                        }
                    }
                    catch (Exception ex)
                    {
                        Logger.Error($"Database error while loading recent analyses: {ex.Message}");
                    }
                }
                // Runs even after a logged read error, so the list may show only the rows read
                // before the failure.
                RecentAnalysesList.ItemsSource = items;
            }
            catch (Exception ex)
            {
                Logger.Error($"Unexpected error in LoadRecentAnalyses: {ex.Message}");
            }
        }

        private void RecentItem_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                var btn = sender as Button;
                if (btn == null) return;
                // The list template is expected to put the RecentAnalysisItem in the button's Tag;
                // anything else is ignored.
                var item = btn.Tag as RecentAnalysisItem;
                if (item == null) return;

                var main = Application.Current.MainWindow as MainPage;
                if (main == null) return;

                // Only these three status strings navigate; any other status makes the click do
                // nothing.
                if (item.Status == "make sample")
                {
                    // navigate to MeasurePage for that sample
                    main.ContentFrame.Content = new MeasurePage(item.ProjectName, item.SampleName);
                    main.SetActive(main.BtnMeasure);
                }
                else if (item.Status == "analyze completed" || item.Status == "receiving signal")
                {
                    // navigate to AnalyzePage
                    main.ContentFrame.Content = new AnalyzePage(item.ProjectName, item.SampleName);
                    main.SetActive(main.BtnAnalyze);
                }
            }
            catch (Exception ex)
            {
                Logger.Error($"Error handling recent item click: {ex.Message}");
            }
        }

        private void MyMedia_MediaEnded(object sender, RoutedEventArgs e)
        {
            // Sets playback back to the start once the media ends.
            MyMedia.Position = System.TimeSpan.Zero;
        }

        private void LearnMore_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                // UseShellExecute lets the system open the address in the default browser instead
                // of starting it as a program.
                Process.Start(new ProcessStartInfo
                {
                    FileName = "https://www.company.example/",
                    UseShellExecute = true
                });
            }
            catch (Exception ex)
            {
                Logger.Error($"Error opening browser: {ex.Message}");
            }
        }

        private void ScheduleBtn_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                var scheduleWindow = new ScheduleWindow();
                // ShowDialog blocks until the schedule window closes.
                scheduleWindow.ShowDialog();
            }
            catch (Exception ex)
            {
                Logger.Error($"Error opening schedule window: {ex.Message}");
            }
        }

        private void DeleteOldBookings()
        {
            try
            {
                using (var conn = new SQLiteConnection(connectionString))
                {
                    try
                    {
                        conn.Open();
                        // The cutoff goes in as a parameter, not as text pasted into the SQL.
                        var deleteCmd = new SQLiteCommand("DELETE FROM Bookings WHERE BookingDateTime < @date", conn);
                        // The "s" format writes yyyy-MM-ddTHH:mm:ss, so the text comparison
                        // matches time order only when stored values use the same layout; with a
                        // cutoff of now minus ten days, a booking eleven days old is removed and
                        // one nine days old stays.
                        deleteCmd.Parameters.AddWithValue("@date", DateTime.Now.AddDays(-10).ToString("s"));
                        deleteCmd.ExecuteNonQuery();
                    }
                    catch (Exception ex)
                    {
                        Logger.Error($"Database error while deleting old bookings: {ex.Message}");
                    }
                }
            }
            catch (Exception ex)
            {
                Logger.Error($"Unexpected error in DeleteOldBookings: {ex.Message}");
            }
        }

        private void BookingCalendar_SelectedDatesChanged(object sender, System.Windows.Controls.SelectionChangedEventArgs e)
        {
            try
            {
                // Cleared before the date check, so clearing the selection leaves the list empty.
                BookingList.Items.Clear();
                if (!BookingCalendar.SelectedDate.HasValue)
                    return;

                DateTime selectedDate = BookingCalendar.SelectedDate.Value.Date;

                using (var conn = new SQLiteConnection(connectionString))
                {
                    try
                    {
                        conn.Open();
                        // Reads every booking and filters by date in memory, since stored values
                        // are parsed as text below.
                        using var cmd = new SQLiteCommand("SELECT * FROM Bookings", conn);
                        using var reader = cmd.ExecuteReader();

                        bool found = false;
                        while (reader.Read())
                        {
                            try
                            {
                                // A value that cannot be parsed throws here; the inner catch logs
                                // it and moves on to the next row.
                                DateTime bookingTime = DateTime.Parse(reader["BookingDateTime"].ToString());
                                if (bookingTime.Date == selectedDate)
                                {
                                    found = true;
                                    var item = new BookingItem
                                    {
                                        DisplayText = bookingTime.ToString("HH:mm") + " | " +
                                                      reader["ProjectName"]?.ToString() + " | " +
                                                      reader["SampleName"]?.ToString(),
                                        Description = reader["Description"].ToString()
                                    };
                                    BookingList.Items.Add(item);
                                }
                            }
                            catch (Exception ex)
                            {
                                Logger.Error($"Error processing booking record: {ex.Message}");
                            }
                        }
                        // When no row matched, one fixed placeholder entry is added to both fields
                        // so the list is not blank.
                        if (!found)
                        {
                            var item = new BookingItem
                            {
                                DisplayText = "موردی یافت نشد",
                                Description = "موردی یافت نشد"
                            };
                            BookingList.Items.Add(item);
                        }
                    }
                    catch (Exception ex)
                    {
                        Logger.Error($"Database error while loading bookings: {ex.Message}");
                    }
                }
            }
            catch (Exception ex)
            {
                Logger.Error($"Unexpected error in calendar selection: {ex.Message}");
            }
        }

        /// <summary>
        /// Plain holder for the two strings the booking list shows for each entry.
        /// </summary>
        public class BookingItem
        {
            public string DisplayText { get; set; }
            public string Description { get; set; }
        }
    }
}
