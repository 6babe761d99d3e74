/*
 * Collects the settings of one measurement sample in a WPF dialog, either for a new sample or to
 * edit an existing SampleRecord, and exposes the checked values as properties with private setters
 * for the caller to read after the dialog closes. The constructor fills the material and
 * dispersant combos from the Material and Dispersant tables of the local SQLite file, and
 * LoadExisting can then copy a record into the controls and switch the dialog into edit mode.
 * Checkbox and combo handlers show or hide optional panels, and the peak count box rebuilds one
 * text box per peak inside PeakContainer. Save_Click reads the controls in a fixed order, stops at
 * the first failed check with a message box, and sets DialogResult to true only when it reaches
 * its end.
 */
using LiveCharts.Defaults;
using Microsoft.Win32;
using System;
using System.Collections.Generic;
using System.Data.SQLite;
using System.Linq;
using System.Windows;
using System.Windows.Controls;

namespace CALROREX
{
    public partial class AddSampleWindow : Window
    {
        // Public properties to retrieve data
        public string SampleName { get; private set; }
        /// <summary>
        /// Set by Save_Click only when the local signal option is checked; otherwise it keeps its
        /// earlier value, which is null on a new window.
        /// </summary>
        public string SampleRef { get; private set; }

        /// <summary>
        /// Holds the laser box value as typed; a zero, including unparsable text, is rejected when
        /// a local signal file is used.
        /// </summary>
        public double Laser_beam { get; private set; }
        public string Parameter { get; private set; }
        public int NumMeasurements { get; private set; }
        /// <summary>
        /// Parsed from DurationBox; negatives are rejected, zero is accepted, and it is also the
        /// upper bound that WindowTime is compared against.
        /// </summary>
        public int DurationMeasurements2 { get; private set; }
        public double MeasAngle { get; private set; }
        public double Temperature { get; private set; }
        /// <summary>
        /// Nullable so that "not set" differs from zero; these are only filled when the manual
        /// processing panel is visible.
        /// </summary>
        public double? WindowTime { get; private set; }
        public double? Overlap { get; private set; }
        public string Cell { get; private set; }
        public string Material { get; private set; }
        public string Dispersant { get; private set; }
        public string AnalysisModel { get; private set; }
        /// <summary>
        /// Filled only while the display limit panel is visible, and checked to lie within 0 to
        /// 2000.
        /// </summary>
        public double? MinDisplayLimit { get; private set; }
        public double? MaxDisplayLimit { get; private set; }
        /// <summary>
        /// Filled only while the check space panel is visible, with the same 0 to 2000 bounds as
        /// the display limits.
        /// </summary>
        public double? MinCheckSpace { get; private set; }
        public double? MaxCheckSpace { get; private set; }
        /// <summary>
        /// Falls back to "Automatic" when no sample rate is selected.
        /// </summary>
        public string SampleRate2 { get; private set; }
        /// <summary>
        /// The peak count as the user typed it, trimmed; GeneratePeakInputs turns it back into
        /// input rows.
        /// </summary>
        public string PeaksN { get; private set; }
        /// <summary>
        /// The peak values joined with commas, for example "350,520" for two peaks; empty when
        /// advanced settings are off.
        /// </summary>
        public string PeaksV { get; private set; }
        /// <summary>
        /// Paired with SampleName in the duplicate-name check in Save_Click.
        /// </summary>
        public string ProjectName { get; set; }
        /// <summary>
        /// True after LoadExisting; it lets Save_Click accept a name that already exists in the
        /// project.
        /// </summary>
        public bool editing { get; set; }

        /// <summary>
        /// Loads dispersants and materials before any record is shown, because LoadExisting selects
        /// combo items by name and needs them present. Exceptions are logged rather than rethrown,
        /// so the caller still receives a window even when loading failed.
        /// </summary>
        public AddSampleWindow(string projectName)
        {
            try
            {
                InitializeComponent();
                
                LoadDispersant();
                LoadMaterial();
                ProjectName = projectName;
                res_btn.Content = "Add Sample";
                editing = false;
            }
            catch (Exception ex)
            {
                Logger.Error("Error initializing window:\n" + ex.Message);
            }
        }

        /// <summary>
        /// Switches between a local signal file (file path and laser panels shown) and a device
        /// measurement (duration, count and sample rate panels shown).
        /// </summary>
        private void LocalSignalCheck_Checked(object sender, RoutedEventArgs e)
        {
            try
            {
                bool isLocal = LocalSignalCheck.IsChecked == true;
                LocalFilePanel.Visibility = isLocal ? Visibility.Visible : Visibility.Collapsed;
                LaserPanel.Visibility = isLocal ? Visibility.Visible : Visibility.Collapsed;

                DurationMeasurements.Visibility = isLocal ? Visibility.Collapsed : Visibility.Visible;
                NumberMeasurements.Visibility = isLocal ? Visibility.Collapsed : Visibility.Visible;
                SampleRatePanel.Visibility = isLocal ? Visibility.Collapsed : Visibility.Visible;

                // The count resets to "1" on every toggle; LoadExisting sets the checkbox before
                // writing NumMeasurementsBox, so a reset raised here cannot overwrite a loaded
                // count.
                NumMeasurementsBox.Text = "1";

                // Leaving local mode clears the file path and laser text, so switching back starts
                // from empty boxes.
                if (!isLocal)
                {
                    SignalFilePath.Text = "";
                    Lbeam.Text = "";
                }
            }
            catch (Exception ex)
            {
                Logger.Error("Error in LocalSignalCheck:\n" + ex.Message);
            }
        }
        /// <summary>
        /// Copies a stored record into the controls and puts the dialog into edit mode; the name
        /// becomes read-only so Save_Click checks the same name that was loaded.
        /// </summary>
        public void LoadExisting(SampleRecord r)
        {
            try
            {
                editing = true;
                res_btn.Content = "Edit Sample";

                NameBox.Text = r.SampleName;
                NameBox.IsReadOnly = true;

                SignalFilePath.Text = r.SampleRef;
                // The stored value is scaled by 1e9 for display, so 6.33e-7 shows as "633";
                // Save_Click reads this box back without scaling it.
                Lbeam.Text = (r.leaser_beam * 1_000_000_000).ToString();

                // A non-empty reference turns on local mode, which shows the file path and laser
                // panels holding the values just written.
                if (r.SampleRef != "")
                {
                    LocalSignalCheck.IsChecked = true;
                }

                // Each combo is matched against the record by the same text Save_Click stored; if
                // nothing matches, the selection is left unchanged, and a failing item is skipped.
                foreach (var item in ParameterCombo.Items)
                {
                    try
                    {
                        // Parameter items are ComboBoxItems, so their Content text is compared;
                        // choosing any item after the first makes ParameterCombo_SelectionChanged
                        // put the selection back on the first.
                        if ((item as ComboBoxItem)?.Content?.ToString() == r.Parameter)
                        {
                            ParameterCombo.SelectedItem = item;
                            break;
                        }
                    }
                    catch { }
                }

                NumMeasurementsBox.Text = r.NumMeasurements.ToString();
                DurationBox.Text = r.DurationMeasurements.ToString();
                AngleBox.Text = r.MeasAngle.ToString();
                TemperatureBox.Text = r.Temperature.ToString();

                // Cell and analysis model items are compared through ToString, the same conversion
                // Save_Click uses when storing them.
                foreach (var item in CellCombo.Items)
                {
                    try
                    {
                        if (item.ToString() == r.Cell)
                        {
                            CellCombo.SelectedItem = item;
                            break;
                        }
                    }
                    catch { }
                }

                // Material and dispersant items are model objects, so they are matched by Name,
                // which is the field Save_Click stores.
                foreach (var item in MaterialCombo.Items)
                {
                    try
                    {
                        if ((item as MaterialModel)?.Name == r.Material)
                        {
                            MaterialCombo.SelectedItem = item;
                            break;
                        }
                    }
                    catch { }
                }

                foreach (var item in DispersantCombo.Items)
                {
                    try
                    {
                        if ((item as DispersantModel)?.Name == r.Dispersant)
                        {
                            DispersantCombo.SelectedItem = item;
                            break;
                        }
                    }
                    catch { }
                }

                foreach (var item in AnalysisModelCombo.Items)
                {
                    try
                    {
                        if (item.ToString() == r.AnalysisModel)
                        {
                            AnalysisModelCombo.SelectedItem = item;
                            break;
                        }
                    }
                    catch { }
                }


                // Either value being present selects index 1 (manual processing), which shows
                // ManualProcessPanel so Save_Click reads and checks these boxes again; a missing
                // value leaves its box empty.
                if (r.WindowTime is not null || r.Overlap is not null)
                {
                    ProcessCombo.SelectedIndex = 1;
                    WindowTimeBox.Text = r.WindowTime?.ToString() ?? "";
                    OverlapBox.Text = r.Overlap?.ToString() ?? "";
                }

                // Same pattern as processing: any stored limit selects the custom option and fills
                // both boxes, empty where the value is null.
                if (r.MinDisplayLimit is not null || r.MaxDisplayLimit is not null)
                {
                    DisplayLimitCombo.SelectedIndex = 1;
                    MinDisplayBox.Text = r.MinDisplayLimit?.ToString() ?? "";
                    MaxDisplayBox.Text = r.MaxDisplayLimit?.ToString() ?? "";
                }

                // Same pattern for the check space range.
                if (r.MinCheckSpace is not null || r.MaxCheckSpace is not null)
                {
                    CheckSpaceCombo.SelectedIndex = 1;
                    MinCheckBox.Text = r.MinCheckSpace?.ToString() ?? "";
                    MaxCheckBox.Text = r.MaxCheckSpace?.ToString() ?? "";
                }

                // AdvancedEnable must be checked first because GeneratePeakInputs returns early
                // otherwise. Writing PeaksBox raises PeaksBox_TextChanged, which builds rows
                // filled with zeros; the next call rebuilds them with stored values, so "2" and
                // "350,520" give two rows showing 350 and 520.
                if (!string.IsNullOrEmpty(r.PeaksN))
                {
                    AdvancedEnable.IsChecked = true;
                    PeaksBox.Text = r.PeaksN;
                    GeneratePeakInputs(r.PeaksV);
                }
            }
            catch (Exception ex)
            {
                Logger.Error("Error loading existing sample:\n" + ex.Message);
            }
        }

        /// <summary>
        /// Rebuilds one labelled text box per peak under PeakContainer from the count in PeaksBox,
        /// filling them from a comma-separated list; an empty list gives zeros. Nothing happens
        /// while advanced settings are unchecked.
        /// </summary>
        private void GeneratePeakInputs(string values)
        {
            try
            {
                if (AdvancedEnable.IsChecked != true)
                    return;

                try
                {
                    // Walks backwards so removing a child does not shift the indexes still to
                    // visit; every child except the one named PeaksPanel is removed.
                    for (int i = PeakContainer.Children.Count - 1; i >= 0; i--)
                    {
                        try
                        {
                            // The element to keep is looked up by name on each pass; if none is
                            // found, keep is null and every child is removed.
                            var keep = PeakContainer.Children.Cast<UIElement>().FirstOrDefault(x => (x as FrameworkElement)?.Name == "PeaksPanel");
                            if (PeakContainer.Children[i] != keep)
                                PeakContainer.Children.RemoveAt(i);
                        }
                        catch (Exception inner)
                        {
                            Logger.Error("Error while cleaning peak container:\n" + inner.Message);
                        }
                    }
                }
                catch (Exception ex)
                {
                    Logger.Error("Error during container iteration:\n" + ex.Message);
                }

                int count = 0;
                try
                {
                    // Text that is not a number stops here, leaving the container cleared of peak
                    // rows.
                    if (!int.TryParse(PeaksBox.Text, out count))
                        return;
                }
                catch (Exception ex)
                {
                    Logger.Error("Error parsing peaks value:\n" + ex.Message);
                    return;
                }

                try
                {
                    // Clamps the count to 0..3, so 5 builds three rows and -1 builds none.
                    if (count < 0) count = 0;
                    if (count > 3) count = 3;
                }
                catch (Exception ex)
                {
                    Logger.Error("Error validating peaks range:\n" + ex.Message);
                }

                // Three zeros by default, one for each row the clamped count allows.
                var values_list = new List<int> { 0, 0, 0 };
                try
                {
                    // A single entry that int.Parse rejects makes the whole list fail; the error
                    // is logged and the zeros are kept.
                    if (values != "")
                        values_list = values.Split(',').Select(int.Parse).ToList();
                }
                catch (Exception ex)
                {
                    Logger.Error("Error parsing peak values list:\n" + ex.Message);
                }

                try
                {
                    for (int i = 1; i <= count; i++)
                    {
                        try
                        {
                            // Each row is a horizontal panel holding a label and an input box,
                            // with a small vertical margin between rows.
                            var panel = new StackPanel
                            {
                                Orientation = Orientation.Horizontal,
                                Margin = new Thickness(0, 4, 0, 4)
                            };

                            var nText = new TextBlock
                            {
                                Text = $"Peak {i} (nm)",
                                Width = 120,
                                VerticalAlignment = VerticalAlignment.Center
                            };

                            // The name Peak_1, Peak_2 or Peak_3 is how Save_Click finds each box
                            // when it collects the values.
                            var nBox = new TextBox
                            {
                                Text = values_list[i - 1].ToString(),
                                Name = $"Peak_{i}",
                                Width = 120
                            };

                            panel.Children.Add(nText);
                            panel.Children.Add(nBox);

                            // Rows are appended after the kept PeaksPanel in order 1..count.
                            PeakContainer.Children.Add(panel);
                        }
                        catch (Exception inner)
                        {
                            Logger.Error($"Error creating peak input for index {i}:\n" + inner.Message);
                        }
                    }
                }
                catch (Exception ex)
                {
                    Logger.Error("Error generating peak inputs:\n" + ex.Message);
                }
            }
            catch (Exception ex)
            {
                Logger.Error("Unexpected error in GeneratePeakInputs:\n" + ex.Message);
            }
        }

        /// <summary>
        /// Reads every row of the Material table into MaterialModel items; the relative data source
        /// is resolved from the process's working directory. The combo is cleared first, so a
        /// reload after AddMaterial_Click does not duplicate entries.
        /// </summary>
        private void LoadMaterial()
        {
            try
            {
                using SQLiteConnection conn = new SQLiteConnection("Data Source=calrorex.db");
                conn.Open();

                using SQLiteCommand cmd = new SQLiteCommand("SELECT * FROM Material", conn);
                using SQLiteDataReader reader = cmd.ExecuteReader();

                MaterialCombo.Items.Clear();

                while (reader.Read())
                {
                    try
                    {
                        // A row whose numbers do not parse is logged and skipped, and the
                        // remaining rows still load.
                        MaterialCombo.Items.Add(
                            new MaterialModel()
                            {
                                Name = reader["Name"].ToString(),
                                RefractiveIndex = double.Parse(reader["RefractiveIndex"].ToString()),
                                Absorption = double.Parse(reader["Absorption"].ToString())
                            }
                        );
                    }
                    catch (Exception inner)
                    {
                        Logger.Error("Error reading material row:\n" + inner.Message);
                    }
                }

                // The combo shows names while its items stay full models, so the selection handler
                // can read refractive index and absorption.
                MaterialCombo.DisplayMemberPath = "Name";
            }
            catch (Exception ex)
            {
                Logger.Error("Error loading materials:\n" + ex.Message);
            }
        }

        /// <summary>
        /// Same as LoadMaterial for the Dispersant table, with viscosity in place of absorption.
        /// </summary>
        private void LoadDispersant()
        {
            try
            {
                using SQLiteConnection conn = new SQLiteConnection("Data Source=calrorex.db");
                conn.Open();

                using SQLiteCommand cmd = new SQLiteCommand("SELECT * FROM Dispersant", conn);
                using SQLiteDataReader reader = cmd.ExecuteReader();

                DispersantCombo.Items.Clear();

                while (reader.Read())
                {
                    try
                    {
                        DispersantCombo.Items.Add(
                            new DispersantModel()
                            {
                                Name = reader["Name"].ToString(),
                                RefractiveIndex = double.Parse(reader["RefractiveIndex"].ToString()),
                                Viscosity = double.Parse(reader["Viscosity"].ToString())
                            }
                        );
                    }
                    catch (Exception inner)
                    {
                        Logger.Error("Error reading dispersant row:\n" + inner.Message);
                    }
                }

                // Shows names while keeping DispersantModel items for
                // DispersantCombo_SelectionChanged.
                DispersantCombo.DisplayMemberPath = "Name";
            }
            catch (Exception ex)
            {
                Logger.Error("Error loading dispersants:\n" + ex.Message);
            }
        }

        /// <summary>
        /// Opens a single-file picker with text files as the default filter; cancelling leaves the
        /// current path unchanged.
        /// </summary>
        private void BrowseSignalFile_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                var openFileDialog = new OpenFileDialog
                {
                    Title = "Select Signal File",
                    Filter = "Text Files (*.txt)|*.txt|All Files (*.*)|*.*",
                    FilterIndex = 1,
                    Multiselect = false
                };

                bool? result = openFileDialog.ShowDialog();
                if (result == true)
                {
                    SignalFilePath.Text = openFileDialog.FileName;
                }
            }
            catch (Exception ex)
            {
                Logger.Error("Error selecting file:\n" + ex.Message);
            }
        }

        // Helper to parse ints quickly
        private static int TryInt(string s) 
        {
            try
            {
                // TryParse sets v to 0 when parsing fails, so blank or non-numeric text returns 0,
                // which Save_Click treats as an invalid measurement count.
                int.TryParse(s, out int v);
                return v;
            }
            catch (Exception ex)
            {
                Logger.Error("Error parsing integer:\n" + ex.Message);
                return 0;
            }
        }

        // Helper to parse doubles quickly
        private static double TryDouble(string s) 
        {
            try
            {
                // Unparsable text returns 0; for the laser this reads as "missing", while an angle
                // or temperature of 0 is accepted.
                double.TryParse(s, out double v);
                return v;
            }
            catch (Exception ex)
            {
                Logger.Error("Error parsing double:\n" + ex.Message);
                return 0;
            }
        }

        // Helper to parse nullable doubles quickly
        private static double? TryNullDouble(string s)
        {
            try
            {
                // Blank or unparsable text returns null rather than 0, which lets Save_Click tell
                // a missing required value from a real zero.
                return double.TryParse(s, out double v) ? (double?)v : null;
            }
            catch (Exception ex)
            {
                Logger.Error("Error parsing nullable double:\n" + ex.Message);
                return null;
            }
        }

        /// <summary>
        /// Only the first parameter is accepted; setting the index back to 0 raises this handler
        /// again, and that second call passes the check.
        /// </summary>
        private void ParameterCombo_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            try
            {
                if (ParameterCombo.SelectedIndex > 0)
                {
                    MessageBox.Show("This parameter is not available in this device version.", "", MessageBoxButton.OK, MessageBoxImage.Information);
                    ParameterCombo.SelectedIndex = 0;
                }
            }
            catch (Exception ex)
            {
                Logger.Error("Error in ParameterCombo_SelectionChanged:\n" + ex.Message);
            }
        }

        private void ProcessCombo_Changed(object sender, SelectionChangedEventArgs e)
        {
            try
            {
                // The handler can run while the XAML is still loading, before the panel field is
                // assigned, so a null panel is skipped.
                if (ManualProcessPanel == null)
                    return;

                // Index 1 is the manual option; any other index hides the panel, and Save_Click
                // then skips window and overlap.
                bool show = ProcessCombo.SelectedIndex == 1;
                ManualProcessPanel.Visibility = show ? Visibility.Visible : Visibility.Collapsed;
            }
            catch (Exception ex)
            {
                Logger.Error("Error in ProcessCombo_Changed:\n" + ex.Message);
            }
        }
        /// <summary>
        /// Shows the selected material's refractive index and absorption; a non-model or empty
        /// selection, as after the list is cleared on reload, leaves the previous text.
        /// </summary>
        private void MaterialCombo_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            try
            {
                if (MaterialCombo.SelectedItem is not MaterialModel material)
                    return;

                MaterialRI.Text = $"Refractive index: {material.RefractiveIndex}";
                MaterialAbs.Text = $"Absorption: {material.Absorption}";
            }
            catch (Exception ex)
            {
                Logger.Error("Error in MaterialCombo_SelectionChanged:\n" + ex.Message);
            }
        }

        /// <summary>
        /// Shows the selected dispersant's refractive index and viscosity, with the same early
        /// return when nothing is selected.
        /// </summary>
        private void DispersantCombo_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            try
            {
                if (DispersantCombo.SelectedItem is not DispersantModel dispersant)
                    return;

                DispRI.Text = $"Refractive index: {dispersant.RefractiveIndex}";
                DispVis.Text = $"Viscosity: {dispersant.Viscosity}";
            }
            catch (Exception ex)
            {
                Logger.Error("Error in DispersantCombo_SelectionChanged:\n" + ex.Message);
            }
        }

        /// <summary>
        /// Index 1 shows the custom display limit boxes; the null check covers events raised during
        /// XAML loading.
        /// </summary>
        private void DisplayLimitCombo_Changed(object sender, SelectionChangedEventArgs e)
        {
            try
            {
                if (DisplayLimitPanel == null)
                    return;

                bool show = DisplayLimitCombo.SelectedIndex == 1;
                DisplayLimitPanel.Visibility = show ? Visibility.Visible : Visibility.Collapsed;
            }
            catch (Exception ex)
            {
                Logger.Error("Error in DisplayLimitCombo_Changed:\n" + ex.Message);
            }
        }

        /// <summary>
        /// Index 1 shows the check space boxes; Save_Click reads them only while this panel is
        /// visible.
        /// </summary>
        private void CheckSpaceCombo_Changed(object sender, SelectionChangedEventArgs e)
        {
            try
            {
                if (CheckSpacePanel == null)
                    return;

                bool show = CheckSpaceCombo.SelectedIndex == 1;
                CheckSpacePanel.Visibility = show ? Visibility.Visible : Visibility.Collapsed;
            }
            catch (Exception ex)
            {
                Logger.Error("Error in CheckSpaceCombo_Changed:\n" + ex.Message);
            }
        }
        /// <summary>
        /// Shows or hides both the peak count input and the generated rows. Clearing PeaksBox on
        /// uncheck raises PeaksBox_TextChanged, which replaces the empty text with "1".
        /// </summary>
        private void AdvancedEnable_Checked(object sender, RoutedEventArgs e)
        {
            try
            {
                bool show = AdvancedEnable.IsChecked == true;

                PeakContainer.Visibility = show ? Visibility.Visible : Visibility.Collapsed;
                PeaksPanel.Visibility = show ? Visibility.Visible : Visibility.Collapsed;

                if (!show)
                {
                    PeaksBox.Text = "";
                }
            }
            catch (Exception ex)
            {
                Logger.Error("Error in AdvancedEnable_Checked:\n" + ex.Message);
            }
        }

        /// <summary>
        /// Keeps the count between 1 and 3 and rebuilds the rows with zero values, discarding
        /// anything typed into earlier rows.
        /// </summary>
        private void PeaksBox_TextChanged(object sender, TextChangedEventArgs e)
        {
            try
            {
                // Non-numeric text is replaced by "1"; that assignment raises this handler again,
                // and the second call builds the single row.
                if (!int.TryParse(PeaksBox.Text, out int count))
                {
                    PeaksBox.Text = "1";
                    return;
                }

                // Out-of-range input such as 4 shows a message and resets to "1" before the
                // rebuild below runs.
                if (count < 1 || count > 3)
                {
                    MessageBox.Show("Number of peaks must be between 1 and 3", "Validation Error", MessageBoxButton.OK, MessageBoxImage.Information);
                    PeaksBox.Text = "1";
                }

                GeneratePeakInputs("");
            }
            catch (Exception ex)
            {
                Logger.Error("Error in PeaksBox_TextChanged:\n" + ex.Message);
            }
        }

        private void Cancel_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                // Setting DialogResult closes a window shown with ShowDialog and tells the caller
                // to ignore the properties.
                DialogResult = false;
            }
            catch (Exception ex)
            {
                Logger.Error("Error in Cancel_Click:\n" + ex.Message);
            }
        }

        private void AddMaterial_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                // Waits for the modal add window to close, then reloads, so a new material
                // appears; the rebuilt list means the user selects again.
                AddMaterialWindow window = new AddMaterialWindow();
                window.ShowDialog();

                this.LoadMaterial(); // reload combo after change
            }
            catch (Exception ex)
            {
                Logger.Error("Error in AddMaterial_Click:\n" + ex.Message);
            }
        }

        private void AddDispersant_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                // Same flow as AddMaterial_Click for dispersants.
                AddDispersantWindow window = new AddDispersantWindow();
                window.ShowDialog();

                this.LoadDispersant(); // reload combo after change
            }
            catch (Exception ex)
            {
                Logger.Error("Error in AddDispersant_Click:\n" + ex.Message);
            }
        }

        /// <summary>
        /// Reads and checks each field in order; the first failure shows a message and returns with
        /// DialogResult unset, so the window stays open. Properties assigned before that failure
        /// keep their new values.
        /// </summary>
        private void Save_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                // Basic text fields
                SampleName = NameBox.Text.Trim();
                // Checks the untrimmed text, so a name made only of spaces is rejected either way.
                if (String.IsNullOrWhiteSpace(NameBox.Text))
                {
                    MessageBox.Show("Sample name must be provided.", "Validation Error", MessageBoxButton.OK, MessageBoxImage.Error);
                    return;
                }

                bool exists = false;

                try
                {
                    // A failure during the lookup is logged and the save stops without a message
                    // to the user.
                    exists = DatabaseHelper.SampleExists(ProjectName, SampleName);
                }
                catch (Exception ex)
                {
                    Logger.Error("Error checking sample existence:\n" + ex.Message);
                    return;
                }

                // In edit mode the name is locked to the loaded sample, so finding it in the
                // project is expected and allowed.
                if (exists && !editing)
                {
                    MessageBox.Show("A sample with this name already exists in the selected project. Please choose a different name.", "Validation Error", MessageBoxButton.OK, MessageBoxImage.Error);
                    return;
                }




                // Stores the Content text of the chosen ComboBoxItem, or an empty string when
                // nothing is selected.
                Parameter = (ParameterCombo.SelectedItem as ComboBoxItem)?.Content?.ToString() ?? "";

                // Numbers with simple validation
                NumMeasurements = TryInt(NumMeasurementsBox.Text);
                // TryInt gives 0 for blank or bad text, so those inputs fail this check as well as
                // zero and negatives.
                if (NumMeasurements <= 0)
                {
                    MessageBox.Show("Number of measurements must be a positive integer.", "Validation Error", MessageBoxButton.OK, MessageBoxImage.Error);
                    return;
                }
                DurationMeasurements2 = TryInt(DurationBox.Text);
                // Zero passes; only negative durations are rejected.
                if (DurationMeasurements2 < 0)
                {
                    MessageBox.Show("Measurement duration must be a positive integer.", "Validation Error", MessageBoxButton.OK, MessageBoxImage.Error);
                    return;
                }

                MeasAngle = TryDouble(AngleBox.Text);

                // Both bounds are inclusive, so 0 and 180 pass; unparsable text becomes 0 and also
                // passes.
                if (MeasAngle < 0 || MeasAngle > 180)
                {
                    MessageBox.Show("Measurement angle must be between 0 and 180 degrees.", "Validation Error", MessageBoxButton.OK, MessageBoxImage.Error);
                    return;
                }

                // Temperature has no range check; bad text becomes 0.
                Temperature = TryDouble(TemperatureBox.Text);

                // Unlike the other strings, Cell is left null when nothing is selected.
                Cell = CellCombo.SelectedItem?.ToString();

                // Empty when no model is selected, which the two checks below reject.
                Material = (MaterialCombo.SelectedItem as MaterialModel)?.Name ?? "";
                Dispersant = (DispersantCombo.SelectedItem as DispersantModel)?.Name ?? "";

                if (Material == "")
                {
                    MessageBox.Show("Material must be selected.", "Validation Error", MessageBoxButton.OK, MessageBoxImage.Error);
                    return;
                }
                if (Dispersant == "")
                {
                    MessageBox.Show("Dispersant must be selected.", "Validation Error", MessageBoxButton.OK, MessageBoxImage.Error);
                    return;
                }

                AnalysisModel = AnalysisModelCombo.SelectedItem?.ToString() ?? "";

                // Read whatever the mode, though its panel is only shown for device measurements.
                SampleRate2 = SampleRateCombo.SelectedItem?.ToString() ?? "Automatic";

                // File path and laser are required only in local mode; for example, an empty or
                // non-numeric laser box becomes 0 and is rejected.
                if (LocalSignalCheck.IsChecked == true)
                {
                    SampleRef = SignalFilePath.Text.Trim() ?? "";
                    Laser_beam = TryDouble(Lbeam.Text);

                    if (Laser_beam == 0)
                    {
                        MessageBox.Show("Laser wavelength must be provided.", "Validation Error", MessageBoxButton.OK, MessageBoxImage.Error);
                        return;
                    }
                }

                // Processing values
                if (ManualProcessPanel.Visibility == Visibility.Visible)
                {
                    WindowTime = TryNullDouble(WindowTimeBox.Text);
                    Overlap = TryNullDouble(OverlapBox.Text);

                    // A null WindowTime makes this comparison false, so a blank box falls through
                    // to the null check below; with duration 10, a window of 12 is rejected.
                    if (WindowTime > DurationMeasurements2)
                    {
                        MessageBox.Show("Window size must be smaller than measurement duration.", "Validation Error", MessageBoxButton.OK, MessageBoxImage.Error);
                        return;
                    }
                    if (WindowTime == null)
                    {
                        MessageBox.Show("Window size must be provided.", "Validation Error", MessageBoxButton.OK, MessageBoxImage.Error);
                        return;
                    }
                    if (Overlap == null)
                    {
                        MessageBox.Show("Overlap must be provided.", "Validation Error", MessageBoxButton.OK, MessageBoxImage.Error);
                        return;
                    }
                    // Overlap is a fraction with inclusive bounds, so 0, 0.5 and 1 all pass.
                    if (Overlap < 0 || Overlap > 1)
                    {
                        MessageBox.Show("Overlap must be between 0 and 1.", "Validation Error", MessageBoxButton.OK, MessageBoxImage.Error);
                        return;
                    }
                }

                // Display limits
                if (DisplayLimitPanel.Visibility == Visibility.Visible)
                {
                    MinDisplayLimit = TryNullDouble(MinDisplayBox.Text);
                    MaxDisplayLimit = TryNullDouble(MaxDisplayBox.Text);

                    // When either limit is null the comparison is false, and the null checks below
                    // report which one is missing; min 10 and max 10 are rejected.
                    if (MinDisplayLimit >= MaxDisplayLimit)
                    {
                        MessageBox.Show("Minimum display limit must be less than maximum display limit.", "Validation Error", MessageBoxButton.OK, MessageBoxImage.Error);
                        return;
                    }
                    if (MinDisplayLimit == null)
                    {
                        MessageBox.Show("Minimum display limit must be provided.", "Validation Error", MessageBoxButton.OK, MessageBoxImage.Error);
                        return;
                    }
                    if (MaxDisplayLimit == null)
                    {
                        MessageBox.Show("Maximum display limit must be provided.", "Validation Error", MessageBoxButton.OK, MessageBoxImage.Error);
                        return;
                    }
                    // Bounds are inclusive at the edges: a maximum of 2000 and a minimum of 0 both
                    // pass.
                    if (MaxDisplayLimit > 2000)
                    {
                        MessageBox.Show("Maximum display limit must be less than 2000 nm.", "Validation Error", MessageBoxButton.OK, MessageBoxImage.Error);
                        return;
                    }

                    if (MinDisplayLimit < 0)
                    {
                        MessageBox.Show("Minimum display limit must be greater than 0 nm.", "Validation Error", MessageBoxButton.OK, MessageBoxImage.Error);
                        return;
                    }
                }

                // Check space
                if (CheckSpacePanel.Visibility == Visibility.Visible)
                {
                    MinCheckSpace = TryNullDouble(MinCheckBox.Text);
                    MaxCheckSpace = TryNullDouble(MaxCheckBox.Text);

                    // Same ordering as the display limits: a null on either side falls through to
                    // the null checks.
                    if (MinCheckSpace >= MaxCheckSpace)
                    {
                        MessageBox.Show("Minimum check space must be less than maximum check space.", "Validation Error", MessageBoxButton.OK, MessageBoxImage.Error);
                        return;
                    }
                    if (MinCheckSpace == null)
                    {
                        MessageBox.Show("Minimum check space must be provided.", "Validation Error", MessageBoxButton.OK, MessageBoxImage.Error);
                        return;
                    }
                    if (MaxCheckSpace == null)
                    {
                        MessageBox.Show("Maximum check space must be provided.", "Validation Error", MessageBoxButton.OK, MessageBoxImage.Error);
                        return;
                    }
                    // As with display limits, 2000 and 0 themselves are accepted.
                    if (MaxCheckSpace > 2000)
                    {
                        MessageBox.Show("Maximum check space must be less than 2000 nm.", "Validation Error", MessageBoxButton.OK, MessageBoxImage.Error);
                        return;
                    }

                    if (MinCheckSpace < 0)
                    {
                        MessageBox.Show("Minimum check space must be greater than 0 nm.", "Validation Error", MessageBoxButton.OK, MessageBoxImage.Error);
                        return;
                    }
                }

                // Advanced settings
                if (AdvancedEnable.IsChecked == true)
                {
                    // The trimmed count is stored as text; int.TryParse below accepts surrounding
                    // spaces on its own.
                    PeaksN = PeaksBox.Text.Trim();

                    int peaks;
                    if (!int.TryParse(PeaksBox.Text, out peaks))
                    {
                        MessageBox.Show("Invalid number of peaks.", "Validation Error", MessageBoxButton.OK, MessageBoxImage.Error);
                        return;
                    }

                    string peaksV = "";

                    try
                    {
                        // For each index from 1 to the count, every row panel is scanned for the
                        // box named Peak_i, and its text is appended with a comma except after the
                        // last; peaks 2 with boxes 350 and 520 gives "350,520".
                        for (int i = 1; i <= peaks; i++)
                        {
                            foreach (var child in PeakContainer.Children)
                            {
                                if (child is StackPanel panel)
                                {
                                    foreach (var element in panel.Children)
                                    {
                                        if (element is TextBox tb && tb.Name == $"Peak_{i}")
                                        {
                                            if (i != peaks)
                                                peaksV += tb.Text + ",";
                                            else
                                                peaksV += tb.Text;

                                            break;
                                        }
                                    }
                                }
                            }
                        }
                    }
                    catch (Exception ex)
                    {
                        Logger.Error("Error while reading peak values:\n" + ex.Message);
                        return;
                    }

                    // Box texts are stored as typed without numeric checks; GeneratePeakInputs
                    // parses them when the record is reloaded.
                    PeaksV = peaksV;
                }
                else
                {
                    // With advanced settings off, the peak values are cleared; PeaksN keeps
                    // whatever value it already had.
                    PeaksBox.Text = "";
                    PeaksV = "";
                }

                // Signals success and closes the dialog; the caller then reads the properties set
                // above.
                DialogResult = true;
            }
            catch (Exception ex)
            {
                // Any other exception is only logged, with no message box, and the window stays
                // open.
                Logger.Error("Unexpected error occurred:\n" + ex.Message);
            }
        }

    }
}
