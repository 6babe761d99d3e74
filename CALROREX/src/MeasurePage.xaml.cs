/*
 * Runs the measurement page: a project/sample/attempt tree loaded from the database, a panel of
 * sample settings, and three charts for raw signal, autocorrelation and particle size. Selecting a
 * tree node either fills the settings panel or loads a saved attempt from HDF5 storage and plots
 * it. Starting a measurement replays a signal file when the sample has a reference path, and
 * otherwise acquires live data from the DAQ device. Each window of signal goes through Python
 * under the GIL to produce an autocorrelation and a size value, and the results are drawn through
 * the dispatcher and saved as an attempt. The start button and every processing loop share the
 * _isMeasuring and _stopRequested flags, and the Append methods always write into the first series
 * of each chart collection.
 */
using LiveCharts;
using LiveCharts.Wpf;
using LiveCharts.Definitions.Series;
using LiveCharts.Defaults;
using Automation.BDaq;
using Python.Runtime;
using System;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Collections.Generic;
using System.IO;
using System.Threading.Tasks;
using System.Windows.Threading;

namespace CALROREX
{
    public partial class MeasurePage : Page
    {
        /// <summary>
        /// True from the moment a confirmed measurement begins until the finally block in
        /// StartMeasurement_Click runs; while it is set, clicking the start button requests a stop
        /// instead of starting again.
        /// </summary>
        private bool _isMeasuring = false;
        /// <summary>
        /// Polled by the file-replay loop, the DAQ attempt and per-second loops, and the
        /// acquisition loop. It is set by a second click on the start button or by a DAQ
        /// initialisation failure, and it is cleared only when a new measurement starts, so after a
        /// stop it stays true until the next start.
        /// </summary>
        private bool _stopRequested = false;
        /// <summary>
        /// Backing value for Progress; the setter keeps it within 0..100.
        /// </summary>
        private double _progress = 0;

        /// <summary>
        /// Rebuilt by LoadProjectsFromDb, then changed in place by the add and delete handlers, so
        /// the tree follows edits without reloading from the database.
        /// </summary>
        public ObservableCollection<Project> Projects { get; set; }

        /// <summary>
        /// GenerateCharts creates each of these three collections with exactly one LineSeries. The
        /// Append methods read index 0, while the Plot methods and AcquireSignalRealtime swap in a
        /// new series at that index.
        /// </summary>
        public SeriesCollection RawSignalSeries { get; set; }
        public SeriesCollection SizeEvolutionSeries { get; set; }
        /// <summary>
        /// Holds ObservablePoint values rather than plain doubles, so each point can carry an X
        /// coordinate of log10 of its 1-based index.
        /// </summary>
        public SeriesCollection AutoCorrelationSeries { get; set; }
        /// <summary>
        /// A single instance for the page's lifetime. The handlers overwrite its fields instead of
        /// replacing it, so anything bound to this property keeps seeing the same object.
        /// </summary>
        public SampleInfoDisplay SelectedSampleInfo { get; set; } = new SampleInfoDisplay();

        /// <summary>
        /// Steps run in dependency order: database, then visual tree, then data collections, then
        /// binding, then axis setup on a named chart element that exists only after
        /// InitializeComponent.
        /// </summary>
        public MeasurePage()
        {
            try
            {
                // Prepares the database before LoadProjectsFromDb reads from it.
                DatabaseHelper.InitializeDatabase();
                InitializeComponent();
                // Projects and the chart collections are created before DataContext is assigned,
                // so the first binding pass already finds non-null collections.
                LoadProjectsFromDb();
                GenerateCharts();
                DataContext = this;
                // Replaces the autocorrelation chart's X axis with a base-10 logarithmic axis;
                // PlotFullautocor and Appendcorrolation store X as log10 of the lag index to match
                // it.
                AutoCorrelationChart.AxisX.Clear();
                AutoCorrelationChart.DisableAnimations = true;
                AutoCorrelationChart.AxisX.Add(new LogarithmicAxis { Base = 10 });
            }
            catch (Exception e)
            {
                // A failure at any step skips the remaining setup steps and is only logged, so the
                // page can still appear with empty collections or default axes.
                Logger.Error($"Error initializing MeasurePage: {e.Message}");
            }
        }

        /// <summary>
        /// Can be set from any thread, because the setter marshals the progress-bar update onto the
        /// UI dispatcher.
        /// </summary>
        public double Progress
        {
            get
            {
                return _progress;
            }
            set
            {
                try
                {
                    // Ensure valid range and handle potential NaN/Infinity
                    double safeValue = value;
                    // Divisions by zero in the progress arithmetic end up here as NaN or infinity
                    // and are shown as 0 instead of reaching the control.
                    if (double.IsNaN(safeValue) || double.IsInfinity(safeValue))
                    {
                        safeValue = 0;
                    }
                    // Clamps to 0..100; for example 104.7 becomes 100 and -5 becomes 0.
                    safeValue = Math.Max(0, Math.Min(100, safeValue));

                    _progress = safeValue;

                    // Update UI element
                    Application.Current.Dispatcher.Invoke(() =>
                    {
                        try
                        {
                            // Invoke is synchronous, so the caller waits until the bar is updated;
                            // when called from the UI thread it runs inline.
                            MeasurementProgress.Value = safeValue;
                        }
                        catch (Exception e)
                        {
                            Logger.Error($"Error updating progress UI: {e.Message}");
                        }
                    });
                }
                catch (Exception e)
                {
                    Logger.Error($"Error setting Progress: {e.Message}");
                }
            }
        }

        // Overload: select sample after construction
        public MeasurePage(string projectName, string sampleName) : this()
        {
            // By this point the parameterless constructor has already loaded the tree and built
            // the charts, which SelectSampleInTree relies on.
            try
            {
                // Tree item containers do not exist until the page is loaded, so selection is
                // deferred to Loaded. The handler stays attached and selects the sample again each
                // time the page loads.
                this.Loaded += (s, e) =>
                {
                    try
                    {
                        SelectSampleInTree(projectName, sampleName);
                    }
                    catch (Exception ex)
                    {
                        Logger.Error($"Error selecting sample in tree: {ex.Message}");
                    }
                };
                // Fills the settings panel right away from the database, without waiting for the
                // tree selection to happen.
                LoadSampleInfo(projectName, sampleName);
            }
            catch (Exception e)
            {
                Logger.Error($"Error in overloaded constructor: {e.Message}");
            }
        }

        /// <summary>
        /// Uses the same field mapping as UpdateSampleInfo but fetches the record itself; when no
        /// record exists, the panel is left unchanged.
        /// </summary>
        private void LoadSampleInfo(string projectName, string sampleName)
        {
            try
            {
                var record = DatabaseHelper.LoadSample(projectName, sampleName);
                if (record != null)
                {
                    // Temperature is shown with one decimal (25 becomes "25.0"), and each null
                    // text field is shown as "--".
                    SelectedSampleInfo.Temperature = record.Temperature.ToString("F1");
                    SelectedSampleInfo.Cell = record.Cell ?? "--";
                    SelectedSampleInfo.Material = record.Material ?? "--";
                    SelectedSampleInfo.Dispersant = record.Dispersant ?? "--";
                    SelectedSampleInfo.AnalysisModel = record.AnalysisModel ?? "--";
                }
            }
            catch (Exception e)
            {
                Logger.Error($"Error loading sample info: {e.Message}");
            }
        }

        /// <summary>
        /// Finds the data objects by exact name (first match wins) and returns quietly if either
        /// the project or the sample is missing. It then selects the matching tree item in two
        /// queued dispatcher steps.
        /// </summary>
        private void SelectSampleInTree(string projectName, string sampleName)
        {
            try
            {
                var projectNode = Projects.FirstOrDefault(p => p.Name == projectName);
                if (projectNode == null) return;

                var sampleNode = projectNode.Samples.FirstOrDefault(s => s.Name == sampleName);
                if (sampleNode == null) return;

                // IMPORTANT: you must Expand the TreeViewItems *in the UI*, via ItemContainerGenerator
                this.Dispatcher.BeginInvoke(DispatcherPriority.Loaded, new Action(() =>
                {
                    // Queued at Loaded priority, so it runs after layout has generated the
                    // top-level containers for Projects.
                    try
                    {
                        // ContainerFromItem returns null when no container has been generated for
                        // the project, and in that case nothing is expanded or selected.
                        if (!(ProjectTree.ItemContainerGenerator.ContainerFromItem(projectNode) is TreeViewItem projectContainer))
                            return;

                        // Expanding starts generation of the child containers, but they are not
                        // available within this same call, hence the second queued step below.
                        projectContainer.IsExpanded = true;

                        // The second step is queued behind the expansion, giving the sample
                        // containers time to be generated before the lookup.
                        projectContainer.Dispatcher.BeginInvoke(DispatcherPriority.Loaded, new Action(() =>
                        {
                            try
                            {
                                if (projectContainer.ItemContainerGenerator
                                        .ContainerFromItem(sampleNode) is TreeViewItem sampleContainer)
                                {
                                    // Selecting the container changes the tree's SelectedItem, and
                                    // BringIntoView scrolls it into the visible area.
                                    sampleContainer.IsSelected = true;
                                    sampleContainer.BringIntoView();
                                }
                            }
                            catch (Exception e)
                            {
                                Logger.Error($"Error selecting sample node: {e.Message}");
                            }
                        }));
                    }
                    catch (Exception e)
                    {
                        Logger.Error($"Error expanding project node: {e.Message}");
                    }
                }));
            }
            catch (Exception e)
            {
                Logger.Error($"Error in SelectSampleInTree: {e.Message}");
            }
        }

        /// <summary>
        /// Expects a non-null record, and every caller checks for null first. The field mapping is
        /// identical to LoadSampleInfo: one-decimal temperature and "--" for missing text.
        /// </summary>
        private void UpdateSampleInfo(SampleRecord record)
        {
            try
            {
                SelectedSampleInfo.Temperature = record.Temperature.ToString("F1");
                SelectedSampleInfo.Cell = record.Cell ?? "--";
                SelectedSampleInfo.Material = record.Material ?? "--";
                SelectedSampleInfo.Dispersant = record.Dispersant ?? "--";
                SelectedSampleInfo.AnalysisModel = record.AnalysisModel ?? "--";
            }
            catch (Exception e)
            {
                Logger.Error($"Error updating sample info: {e.Message}");
            }
        }

        /// <summary>
        /// Resets the panel to placeholders when the selection is neither a Sample nor an Attempt,
        /// for example a Project node or no selection at all.
        /// </summary>
        private void ClearSampleInfo()
        {
            try
            {
                SelectedSampleInfo.Temperature = "--";
                SelectedSampleInfo.Cell = "--";
                SelectedSampleInfo.Material = "--";
                SelectedSampleInfo.Dispersant = "--";
                SelectedSampleInfo.AnalysisModel = "--";
            }
            catch (Exception e)
            {
                Logger.Error($"Error clearing sample info: {e.Message}");
            }
        }

        /// <summary>
        /// Dispatches on the selected node type. A Sample refreshes only the settings panel. An
        /// Attempt also loads its stored arrays into the readouts and charts. Anything else clears
        /// the panel.
        /// </summary>
        private void TreeView_SelectedItemChanged(object sender, RoutedPropertyChangedEventArgs<object> e)
        {
            try
            {
                // For a sample node the charts and readouts keep whatever they last showed; only
                // the settings panel changes.
                if (e.NewValue is Sample sample)
                {
                    var record = DatabaseHelper.LoadSample(sample.ProjectName, sample.Name);
                    if (record == null) return;
                    UpdateSampleInfo(record);
                    return;
                }

                if (e.NewValue is Attempt attempt)
                {
                    // LoadAttempt returns false when the attempt cannot be read; the readouts and
                    // charts then stay as they were, but the parent sample's settings are still
                    // shown below.
                    if (Hdf5Helper.LoadAttempt(attempt.ParentSample.ProjectName, attempt.ParentSample.Name,
                        attempt.Name, out double[] rawSignal, out double[] ACF, out double[] gamma_partical, out double[] sizepart, out double[] mu2_list))
                    {
                        // LastOrDefault takes the value from the final processed window (0 for an
                        // empty array), rounded to two decimals, so 12.3456 is shown as 12.35.
                        Nowgamma.Text = Math.Round(gamma_partical.LastOrDefault(), 2).ToString();
                        nowsize.Text = Math.Round(sizepart.LastOrDefault(), 2).ToString() + " nm";

                        // Mean and population standard deviation (dividing by N, not N-1). For
                        // sizes 10, 12 and 14: mean 12, std sqrt((4+0+4)/3) ≈ 1.63.
                        double meansizeva = sizepart.Sum() / sizepart.Count();
                        meansize.Text = Math.Round(meansizeva, 2).ToString() + " nm";

                        double stdsizeva = Math.Sqrt(sizepart.Sum(x => Math.Pow(x - meansizeva, 2)) / sizepart.Count());
                        stdsize.Text = stdsizeva.ToString("F2") + " nm";

                        // Each chart is redrawn only when its array is present, so a missing array
                        // leaves that chart showing earlier content.
                        if (rawSignal != null) PlotFullSignal(rawSignal);
                        if (ACF != null) PlotFullautocor(ACF);
                        if (sizepart != null && sizepart.Length != 0) PlotSizepartical(sizepart);
                    }

                    // An attempt carries no settings of its own, so the panel shows the parent
                    // sample's record, found through the ParentSample back-reference.
                    var sampleRecord = DatabaseHelper.LoadSample(attempt.ParentSample.ProjectName, attempt.ParentSample.Name);
                    if (sampleRecord == null) return;
                    UpdateSampleInfo(sampleRecord);
                    return;
                }

                // Reached for Project nodes and for a null selection.
                ClearSampleInfo();
            }
            catch (Exception ex)
            {
                Logger.Error($"Error handling TreeView selection: {ex.Message}");
            }
        }

        /// <summary>
        /// Builds Project → Sample → Attempt objects from the database tree. Separate try blocks at
        /// each level mean a failing project, sample or attempt is logged and skipped while the
        /// rest still loads.
        /// </summary>
        private void LoadProjectsFromDb()
        {
            try
            {
                // A fresh collection on each call; anything previously bound to the old instance
                // keeps the old one.
                Projects = new ObservableCollection<Project>();

                foreach (var rec in DatabaseHelper.LoadTree())
                {
                    try
                    {
                        var project = new Project { Name = rec.Name, Description = rec.Description };

                        foreach (var samp in rec.Samples)
                        {
                            try
                            {
                                var sample = new Sample { Name = samp.SampleName, ProjectName = rec.Name };
                                int attemptIndex = 0;
                                foreach (var attName in samp.Attempts)
                                {
                                    try
                                    {
                                        attemptIndex++;
                                        // ParentSample lets the selection handler reach the
                                        // project and sample names from an attempt node.
                                        sample.Attempts.Add(new Attempt
                                        {
                                            Name = attName,
                                            ParentSample = sample
                                        });
                                    }
                                    catch (Exception e)
                                    {
                                        Logger.Error($"Error adding attempt: {e.Message}");
                                    }
                                }
                                // A sample is attached only after all its attempts are processed,
                                // so a failure partway through its loop leaves that sample out
                                // entirely.
                                project.Samples.Add(sample);
                            }
                            catch (Exception e)
                            {
                                Logger.Error($"Error loading sample: {e.Message}");
                            }
                        }
                        Projects.Add(project);
                    }
                    catch (Exception e)
                    {
                        Logger.Error($"Error loading project: {e.Message}");
                    }
                }
            }
            catch (Exception e)
            {
                Logger.Error($"Error loading projects from database: {e.Message}");
            }
        }

        private void AddProject_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                var win = new AddProjectPage();
                // ShowDialog returns bool?, so only an explicit true (the dialog confirmed)
                // continues; false or null does nothing.
                if (win.ShowDialog() == true)
                {
                    try
                    {
                        // The database insert comes first; if it throws, no tree node is added, so
                        // the tree never shows a project the database lacks.
                        DatabaseHelper.InsertProject(win.ProjectName, win.ProjectDescription);
                        Projects.Add(new Project { Name = win.ProjectName, Description = win.ProjectDescription });
                    }
                    catch (Exception ex)
                    {
                        Logger.Error($"Error inserting project: {ex.Message}");
                    }
                }
            }
            catch (Exception ex)
            {
                Logger.Error($"Error opening Add Project window: {ex.Message}");
            }
        }

        private void AddSample_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                // The clicked button's Tag must carry the Project the sample belongs to; any other
                // Tag, or a sender that is not a Button, ends the handler silently.
                Project proj = (sender as Button)?.Tag as Project;
                if (proj == null) return;

                AddSampleWindow win = new AddSampleWindow(proj.Name);

                if (win.ShowDialog() == true)
                {
                    // Maps the dialog's rate choice to the stored SampleRate: the first named
                    // option gives 50, the second gives 150, and any other value, including an
                    // empty one, gives 150000.
                    int sampleRate;
                    if (win.SampleRate2 == "سریع") sampleRate = 50;
                    else  if (win.SampleRate2 == "متوسط") sampleRate = 150;
                    else sampleRate = 150000;

                    try
                    {
                        // The laser value from the dialog is multiplied by 10^-9 before storing,
                        // so an entry of 500 is saved as 5e-7. The DAQ and replay paths later read
                        // this stored value back.
                        DatabaseHelper.InsertSample(new SampleRecord
                        {
                            ProjectName = proj.Name,
                            ProjectDesc = proj.Description,
                            SampleName = win.SampleName,
                            Parameter = win.Parameter,
                            NumMeasurements = win.NumMeasurements,
                            DurationMeasurements = win.DurationMeasurements2,
                            MeasAngle = win.MeasAngle,
                            Temperature = win.Temperature,
                            WindowTime = win.WindowTime,
                            Overlap =  win.Overlap,
                            Cell = win.Cell,
                            Material = win.Material,
                            Dispersant = win.Dispersant,
                            AnalysisModel = win.AnalysisModel,
                            MinDisplayLimit = win.MinDisplayLimit,
                            MaxDisplayLimit = win.MaxDisplayLimit,
                            MinCheckSpace = win.MinCheckSpace,
                            MaxCheckSpace = win.MaxCheckSpace,
                            SampleRate = sampleRate,
                            PeaksN = win.PeaksN,
                            SampleRef = win.SampleRef,
                            leaser_beam = win.Laser_beam * Math.Pow(10, -9),
                            PeaksV = win.PeaksV
                        });

                        // The tree node is added only after the insert succeeds. It starts with no
                        // attempts; these appear only after a later LoadProjectsFromDb.
                        proj.Samples.Add(new Sample { Name = win.SampleName, ProjectName = proj.Name });
                    }
                    catch (Exception ex)
                    {
                        Logger.Error($"Error inserting sample: {ex.Message}");
                    }
                }
            }
            catch (Exception ex)
            {
                Logger.Error($"Error in AddSample_Click: {ex.Message}");
            }
        }

        private void DeleteSample_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                // The button's Tag must be the Sample node; otherwise nothing happens.
                Sample sample = (sender as Button)?.Tag as Sample;
                if (sample == null) return;

                var confirm = MessageBox.Show(
                    $"Delete sample \"{sample.Name}\"?",
                    "Confirm Delete",
                    MessageBoxButton.YesNo,
                    MessageBoxImage.Exclamation);

                // Any answer other than Yes, including closing the box, cancels.
                if (confirm != MessageBoxResult.Yes)
                    return;

                // Remove from database
                try
                {
                    // Both removals share one try block, so if the database delete throws, the
                    // HDF5 data is not deleted.
                    DatabaseHelper.DeleteSample(sample.ProjectName, sample.Name);
                    Hdf5Helper.DeleteSample(sample.ProjectName, sample.Name);
                }
                catch (Exception ex)
                {
                    Logger.Error($"Error deleting sample from database: {ex.Message}");
                }

                // Remove from UI list
                try
                {
                    // The tree node is removed even when the storage deletion failed. The node is
                    // located by reference inside the project found by name.
                    var proj = Projects.FirstOrDefault(p => p.Name == sample.ProjectName);
                    proj?.Samples.Remove(sample);
                }
                catch (Exception ex)
                {
                    Logger.Error($"Error removing sample from UI: {ex.Message}");
                }
            }
            catch (Exception ex)
            {
                Logger.Error($"Error in DeleteSample_Click: {ex.Message}");
            }
        }

        /// <summary>
        /// Edits a sample's settings through the same dialog used for adding, but only while the
        /// sample is still in its initial status.
        /// </summary>
        private void EditSample_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                Sample sample = (sender as Button)?.Tag as Sample;
                if (sample == null) return;

                SampleRecord record = null;
                try
                {
                    record = DatabaseHelper.LoadSample(sample.ProjectName, sample.Name);
                }
                catch (Exception ex)
                {
                    Logger.Error($"Error loading sample from database: {ex.Message}");
                }

                // A missing record or a failed load ends the handler without a message.
                if (record == null) return;
                // Only the exact status "make sample" may be edited. Saving a measured attempt
                // sets "receiving signal", and a null or any other status also fails this check,
                // so measured samples are locked.
                if (record.status != "make sample")
                {
                    MessageBox.Show("You cannot change the information of this sample because it is receiving a signal.",
                        "", MessageBoxButton.OK, MessageBoxImage.Information);
                    return;
                }

                var win = new AddSampleWindow(sample.ProjectName);

                try
                {
                    // If pre-filling throws, the dialog still opens, showing whatever defaults it
                    // has.
                    win.LoadExisting(record);
                }
                catch (Exception ex)
                {
                    Logger.Error($"Error loading existing data into form: {ex.Message}");
                }

                if (win.ShowDialog() == true)
                {
                    // Uses the same rate-choice mapping as AddSample_Click, so the stored
                    // SampleRate stays consistent between adding and editing.
                    int sampleRate;
                    if (win.SampleRate2 == "سریع") sampleRate = 50;
                    else if (win.SampleRate2 == "متوسط") sampleRate = 150;
                    else sampleRate = 150000;

                    try
                    {
                        // ProjectDesc is copied from the stored record, because the dialog returns
                        // no project description.
                        DatabaseHelper.UpdateSample(new SampleRecord
                        {
                            ProjectName = sample.ProjectName,
                            ProjectDesc = record.ProjectDesc,
                            SampleName = win.SampleName,
                            Parameter = win.Parameter,
                            NumMeasurements = win.NumMeasurements,
                            DurationMeasurements = win.DurationMeasurements2,
                            MeasAngle = win.MeasAngle,
                            Temperature = win.Temperature,
                            WindowTime = win.WindowTime,
                            Overlap = win.Overlap,
                            Cell = win.Cell,
                            Material = win.Material,
                            Dispersant = win.Dispersant,
                            AnalysisModel = win.AnalysisModel,
                            MinDisplayLimit = win.MinDisplayLimit,
                            MaxDisplayLimit = win.MaxDisplayLimit,
                            MinCheckSpace = win.MinCheckSpace,
                            MaxCheckSpace = win.MaxCheckSpace,
                            SampleRate = sampleRate,
                            PeaksN = win.PeaksN,
                            PeaksV = win.PeaksV,
                            leaser_beam = win.Laser_beam * Math.Pow(10, -9),
                            SampleRef = win.SampleRef
                        });

                        // The tree node takes the new name only after the database update
                        // succeeds.
                        sample.Name = win.SampleName;
                    }
                    catch (Exception ex)
                    {
                        Logger.Error($"Error updating sample: {ex.Message}");
                    }
                }
            }
            catch (Exception ex)
            {
                Logger.Error($"Error in EditSample_Click: {ex.Message}");
            }
        }

        /// <summary>
        /// async void, so the outer try is the only place exceptions from the awaited measurement
        /// can be caught. The same button both starts and stops a measurement.
        /// </summary>
        private async void StartMeasurement_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                Button btn = sender as Button;

                // A second click only raises the flag. The running loops notice it at their next
                // check, so the stop takes effect after the current window, read or delay
                // finishes.
                if (_isMeasuring)
                {
                    _stopRequested = true;
                    return;
                }

                // Only a Sample node can be measured; selecting a Project or an Attempt shows a
                // prompt instead.
                if (!(ProjectTree.SelectedItem is Sample sample))
                {
                    MessageBox.Show("Please select a sample first.", "", MessageBoxButton.OK, MessageBoxImage.Information);
                    return;
                }

                SampleRecord record = null;
                try
                {
                    record = DatabaseHelper.LoadSample(sample.ProjectName, sample.Name);
                }
                catch (Exception ex)
                {
                    Logger.Error($"Error loading sample: {ex.Message}");
                }
                // Without a stored record there are no settings to measure with, so the click does
                // nothing further.
                if (record == null) return;

                var confirm = MessageBox.Show(
                    "Are you sure about the settings?\nAfter start, you cannot change them.",
                    "Confirm Measurement",
                    MessageBoxButton.YesNo,
                    MessageBoxImage.Warning);

                if (confirm != MessageBoxResult.Yes) return;

                try
                {
                    // Both flags are set before the first await, so a click arriving during the
                    // measurement is treated as a stop request.
                    _isMeasuring = true;
                    _stopRequested = false;
                    // Starting at 1 rather than 0 makes the bar show a small fill as soon as it
                    // appears.
                    Progress = 1;
                    MeasurementProgress.Visibility = Visibility.Visible;
                    btn.Content = "Stop";

                    // The await keeps the UI responsive. The continuations inside the measurement
                    // methods resume on the UI thread, which is why they can set TextBlock text
                    // directly.
                    await RunMeasurement(sample.ProjectName, sample.Name, record);
                }
                catch (Exception ex)
                {
                    Logger.Error($"Error during measurement: {ex.Message}");
                }
                finally
                {
                    // Runs whether the measurement finished, stopped or threw. _stopRequested is
                    // deliberately left as it is and is reset by the next start.
                    btn.Content = "Start Measurement";
                    MeasurementProgress.Visibility = Visibility.Hidden;
                    _isMeasuring = false;
                    Progress = 0;
                }
            }
            catch (Exception ex)
            {
                Logger.Error($"Error in StartMeasurement_Click: {ex.Message}");
            }
        }

        /// <summary>
        /// Replaces the chart's series with a new one, which the Append methods later reach through
        /// index 0. At most the first 1000 samples are drawn.
        /// </summary>
        private void PlotFullSignal(double[] signal)
        {
            try
            {
                RawSignalSeries.Clear();

                var values = new ChartValues<double>();
                int totalPoints = signal.Length;

                // Only when the signal has 1000 points or fewer are zero values drawn as 0.1. A
                // longer signal, say 5000 points, is cut to its first 1000 values, which are drawn
                // unchanged.
                if (totalPoints <= 1000)
                {
                    for (int i = 0; i < totalPoints; i++)
                    {
                        try
                        {
                            double val = (signal[i] == 0) ? 0.1 : signal[i];
                            values.Add(val);
                        }
                        catch (Exception e)
                        {
                            Logger.Error($"Error processing signal point: {e.Message}");
                        }
                    }
                }
                else
                {
                    for (int i = 0; i < 1000; i++)
                    {
                        try
                        {
                            values.Add(signal[i]);
                        }
                        catch (Exception e)
                        {
                            Logger.Error($"Error adding truncated signal point: {e.Message}");
                        }
                    }
                }

                RawSignalSeries.Add(new LineSeries
                {
                    Values = values,
                    PointGeometry = null,
                    Fill = Brushes.Transparent,
                    LineSmoothness = 0
                });
            }
            catch (Exception e)
            {
                Logger.Error($"Error in PlotFullSignal: {e.Message}");
            }
        }

        /// <summary>
        /// Same rules as PlotFullSignal, applied to the size-evolution chart: zeros become 0.1 only
        /// for 1000 points or fewer, and longer input is cut to its first 1000 values.
        /// </summary>
        private void PlotSizepartical(double[] Size)
        {
            try
            {
                SizeEvolutionSeries.Clear();

                var values = new ChartValues<double>();
                int totalPoints = Size.Length;

                if (totalPoints <= 1000)
                {
                    for (int i = 0; i < totalPoints; i++)
                    {
                        try
                        {
                            double val = (Size[i] == 0) ? 0.1 : Size[i];
                            values.Add(val);
                        }
                        catch (Exception e)
                        {
                            Logger.Error($"Error processing size point: {e.Message}");
                        }
                    }
                }
                else
                {
                    for (int i = 0; i < 1000; i++)
                    {
                        try
                        {
                            values.Add(Size[i]);
                        }
                        catch (Exception e)
                        {
                            Logger.Error($"Error adding truncated size point: {e.Message}");
                        }
                    }
                }

                SizeEvolutionSeries.Add(new LineSeries
                {
                    Values = values,
                    PointGeometry = null,
                    Fill = Brushes.Transparent,
                    LineSmoothness = 0
                });
            }
            catch (Exception e)
            {
                Logger.Error($"Error in PlotSizepartical: {e.Message}");
            }
        }

        /// <summary>
        /// Draws up to 2000 points with X = log10(i+1), so the 1st point sits at 0, the 10th at 1
        /// and the 100th at 2, spread on the chart's base-10 logarithmic axis.
        /// </summary>
        private void PlotFullautocor(double[] signal)
        {
            try
            {
                AutoCorrelationSeries.Clear();

                var values = new ChartValues<ObservablePoint>();
                int totalPoints = signal.Length;
                int pointsToShow = totalPoints > 2000 ? 2000 : totalPoints;

                for (int i = 0; i < pointsToShow; i++)
                {
                    try
                    {
                        // Zero values are drawn as 0.1 instead.
                        double val = (signal[i] == 0) ? 0.1 : signal[i];
                        values.Add(new ObservablePoint(Math.Log10(i + 1), val));
                    }
                    catch (Exception e)
                    {
                        Logger.Error($"Error processing autocorrelation point: {e.Message}");
                    }
                }

                AutoCorrelationSeries.Add(new LineSeries
                {
                    Values = values,
                    PointGeometry = null,
                    LineSmoothness = 0,
                    Fill = Brushes.Transparent,
                    StrokeThickness = 1.5
                });
            }
            catch (Exception e)
            {
                Logger.Error($"Error in PlotFullautocor: {e.Message}");
            }
        }

        /// <summary>
        /// A SampleRef that is non-empty and not only whitespace selects file replay; otherwise the
        /// data is acquired from the DAQ device.
        /// </summary>
        private async Task RunMeasurement(string project, string sample, SampleRecord record)
        {
            try
            {
                if (!string.IsNullOrWhiteSpace(record.SampleRef))
                {
                    await RunLocalMeasurement(project, sample, record);
                }
                else
                {
                    await RunDaqMeasurement(project, sample, record);
                }
            }
            catch (Exception e)
            {
                Logger.Error($"Error in RunMeasurement: {e.Message}");
            }
        }

        /// <summary>
        /// Loads a whole signal from the sample's reference file and slides a window across it.
        /// Each window is processed through Python, the readouts and charts are updated, and the
        /// loop waits one second before the next window. The run is saved as a single attempt
        /// unless a stop was requested.
        /// </summary>
        private async Task RunLocalMeasurement(string project, string sample, SampleRecord record)
        {
            try
            {
                // The file replay always saves under this one attempt name.
                string attemptname = "attempt_0";
                // The signal comes back flattened row by row; NumOfColumn is the token count of
                // the file's first line.
                var (signal, NumOfColumn) = await LoadSignalFromFile(record.SampleRef);

                // Also catches an empty or unreadable file, which LoadSignalFromFile reports as 0
                // columns.
                if (NumOfColumn < 2)
                {
                    MessageBox.Show("The text format is invalid. Expected matrix with shape time*sampleRate.",
                        "", MessageBoxButton.OK, MessageBoxImage.Information);
                    return;
                }

                // The column count becomes the sample rate, so a window length in seconds times
                // the column count gives the window length in samples.
                int sampleRate = NumOfColumn;
                record.SampleRate = sampleRate;

                // A stored value of 0 is replaced by this built-in default, and the value used is
                // written back to the record.
                float lasarBW = 632.8e-9f;
                if (record.leaser_beam != 0)
                {
                    try
                    {
                        lasarBW = (float)record.leaser_beam;
                    }
                    catch (Exception e)
                    {
                        Logger.Error($"Error reading laser beam value: {e.Message}");
                    }
                }
                record.leaser_beam = lasarBW;
                // Stores the derived SampleRate and the laser value before any processing starts.
                DatabaseHelper.UpdateSample(record);

                float window;
                float overlap = 0f;
                // If either window setting is missing, the Python helper chooses the window length
                // from the signal and the overlap is fixed at 0.1. A Python failure here ends the
                // replay without saving anything.
                if (record.Overlap == null || record.WindowTime == null)
                {
                    try
                    {
                        // Every Python call holds the GIL only for the duration of its using
                        // block.
                        using (Py.GIL())
                        {
                            window = PythonService.windows(signal, sampleRate);
                        }
                        overlap = 0.1f;
                    }
                    catch (Exception e)
                    {
                        Logger.Error($"Python window calculation error: {e.Message}");
                        return;
                    }
                }
                else
                {
                    try
                    {
                        window = (float)record.WindowTime;
                        overlap = (float)record.Overlap;
                    }
                    catch (Exception e)
                    {
                        Logger.Error($"Error reading window parameters: {e.Message}");
                        return;
                    }
                }

                // Worked example: 1000 columns, a 0.5 s window and 0.1 overlap give windowSamples
                // 500 and stepSamples (int)(500 × 0.9) = 450.
                int windowSamples = (int)(window * sampleRate);
                int stepSamples = (int)(windowSamples * (1f - overlap));
                // An overlap of 1 or more makes the step zero or negative, which would never
                // advance the loop; the step then falls back to the full window length, meaning no
                // overlap.
                if (stepSamples <= 0) stepSamples = windowSamples;
                // When the step does not exceed the window, this is at least the number of windows
                // the loop visits. Example: 10000 samples with step 450 gives 22, which sizes the
                // gamma and mu2 arrays.
                int attempts = signal.Length / stepSamples;

                var size_partical = new List<double>();
                double[] gamma_partical = new double[attempts];
                double[] mu2_list = new double[attempts];

                // In the same example this is (10000 − 500) / 450 = 21, while the loop visits 22
                // windows (starts 0 through 9450), so the last progress value is about 104.8 and
                // the setter clamps it to 100.
                int totalSteps = (signal.Length - windowSamples) / stepSamples;
                int currentStep = 0;
                double[] acf = null;
                float gamma = 0f;
                float dhNm = 0f;
                float mu2 = 0f;
                int i = 0;

                for (int start = 0; start + windowSamples <= signal.Length; start += stepSamples)
                {
                    try
                    {
                        // Checked before each window; breaking here also skips the save after the
                        // loop.
                        if (_stopRequested) break;

                        // The bar drops to 0.01 at the start of each window and is raised again
                        // once that window is processed.
                        Progress = 0.01;

                        // Skip and Take copy the window into a new array, so the queued chart
                        // update owns its own data.
                        double[] currentWindow = signal
                            .Skip(start)
                            .Take(windowSamples)
                            .ToArray();

                        try
                        {
                            AppendSignal(currentWindow);
                        }
                        catch (Exception e)
                        {
                            Logger.Error($"Error updating signal chart: {e.Message}");
                        }

                        // Temperature is truncated to an int (25.9 becomes 25), and the
                        // dispersant's refractive index is looked up by name again for every
                        // window.
                        int persent_temperature = (int)record.Temperature;
                        float n = (float)DatabaseHelper.GetDispersantByName(record.Dispersant).RefractiveIndex;
                        float tetah = (float)record.MeasAngle;

                        try
                        {
                            using (Py.GIL())
                            {
                                // ComputeAcf feeds the autocorrelation chart; cumolant returns a
                                // tuple, which is deconstructed in the order size, mu2, gamma.
                                acf = PythonService.ComputeAcf(currentWindow, 10000);
                                (dhNm, mu2, gamma) = PythonService.cumolant(
                                    currentWindow,
                                    sampleRate,
                                    persent_temperature,
                                    n,
                                    tetah,
                                    lasarBW);
                            }
                        }
                        catch (Exception e)
                        {
                            Logger.Error($"Python processing error: {e.Message}");
                            // A Python failure skips the rest of this window, including storage,
                            // charts, the progress step and the one-second delay, so the next
                            // window starts immediately and currentStep does not count the failed
                            // one.
                            continue;
                        }

                        try
                        {
                            // These assignments run on the UI thread, because the loop resumes
                            // there after each await.
                            Nowgamma.Text = gamma.ToString();
                            nowsize.Text = dhNm.ToString() + " nm";
                        }
                        catch (Exception e)
                        {
                            Logger.Error($"UI update error: {e.Message}");
                        }

                        // The size list grows by one per successful window. The index i counts the
                        // same windows, so gamma_partical and mu2_list stay aligned with
                        // size_partical.
                        size_partical.Add(dhNm);
                        try
                        {
                            gamma_partical[i] = gamma;
                            mu2_list[i] = mu2;
                        }
                        catch (Exception e)
                        {
                            Logger.Error($"Array assignment error: {e.Message}");
                        }
                        i++;

                        try
                        {
                            // Running mean and population standard deviation over every size
                            // produced so far in this replay.
                            double meansizeva = size_partical.Sum() / size_partical.Count();
                            meansize.Text = meansizeva.ToString("F2") + " nm";

                            double stdsizeva = Math.Sqrt(
                                size_partical.Sum(x => Math.Pow(x - meansizeva, 2)) / size_partical.Count());

                            stdsize.Text = stdsizeva.ToString("F2") + " nm";
                        }
                        catch (Exception e)
                        {
                            Logger.Error($"Statistics calculation error: {e.Message}");
                        }

                        try
                        {
                            // ToArray hands each queued UI action its own snapshot, so it draws
                            // the values as they were when it was queued.
                            Appendcorrolation(acf.ToArray());
                            AppendSize(size_partical.ToArray());
                        }
                        catch (Exception e)
                        {
                            Logger.Error($"Chart update error: {e.Message}");
                        }

                        currentStep++;
                        try
                        {
                            // Example: after 7 of 21 steps the bar is set to 33.3.
                            Progress = ((double)currentStep / totalSteps) * 100;
                        }
                        catch (Exception e)
                        {
                            Logger.Error($"Progress update error: {e.Message}");
                        }

                        // Paces the replay at one window per second and gives the dispatcher time
                        // to run the queued chart updates.
                        await Task.Delay(1000);
                    }
                    catch (Exception e)
                    {
                        Logger.Error($"Error in processing loop: {e.Message}");
                    }
                }

                // After a stop nothing is saved. Otherwise the status change locks the sample
                // against editing in EditSample_Click, and the save keeps the whole signal, the
                // last window's ACF, and only the first i entries of the gamma and mu2 arrays.
                if (!_stopRequested)
                {
                    try
                    {
                        DatabaseHelper.UpdateSampleStatus(project, sample, "receiving signal");
                        Hdf5Helper.SaveAttempt(project, sample, attemptname,
                            signal, acf, gamma_partical.Take(i).ToArray(), size_partical.ToArray(), mu2_list.Take(i).ToArray());
                    }
                    catch (Exception e)
                    {
                        Logger.Error($"Error saving results: {e.Message}");
                    }
                }
            }
            catch (Exception e)
            {
                Logger.Error($"Error in RunLocalMeasurement: {e.Message}");
            }
        }

        /// <summary>
        /// Reads the file on a thread-pool thread. It returns every numeric token in file order,
        /// together with the token count of the first line.
        /// </summary>
        private async Task<(double[] Signal, int Cols)> LoadSignalFromFile(string path)
        {
            try
            {
                return await Task.Run(() =>
                {
                    try
                    {
                        var lines = File.ReadAllLines(path);
                        var values = new List<double>();

                        foreach (var line in lines)
                        {
                            try
                            {
                                // Tokens are split on spaces, tabs and commas, with empty entries
                                // dropped. float.TryParse uses the current culture, and any token
                                // it rejects is skipped silently; accepted values pass through
                                // float precision before being stored as double.
                                var items = line.Split(new[] { ' ', '\t', ',' }, StringSplitOptions.RemoveEmptyEntries);
                                foreach (var item in items)
                                {
                                    if (float.TryParse(item, out float v))
                                        values.Add(v);
                                }
                            }
                            catch (Exception e)
                            {
                                Logger.Error($"Error parsing line: {e.Message}");
                            }
                        }

                        // The column count counts every token on the first line, including ones
                        // that failed to parse. Later lines with a different count are still
                        // flattened into the same array.
                        int cols = lines.Length > 0 ? lines[0].Split(new[] { ' ', '\t', ',' }, StringSplitOptions.RemoveEmptyEntries).Length : 0;
                        return (values.ToArray(), cols);
                    }
                    catch (Exception e)
                    {
                        Logger.Error($"File reading error: {e.Message}");
                        // A read failure returns an empty signal with 0 columns, which the caller
                        // rejects with its format message.
                        return (new double[0], 0);
                    }
                });
            }
            catch (Exception e)
            {
                Logger.Error($"Error in LoadSignalFromFile: {e.Message}");
                return (new double[0], 0);
            }
        }

        /// <summary>
        /// Runs NumMeasurements attempts. Each attempt collects one second of live data per pass
        /// for DurationMeasurements seconds, processes a window after every second, and saves the
        /// attempt unless a stop was requested.
        /// </summary>
        private async Task RunDaqMeasurement(string project, string sample, SampleRecord record)
        {
            try
            {
                int attempts = record.NumMeasurements;
                int duration = record.DurationMeasurements;
                int sampleRate = record.SampleRate;

                for (int attempt = 0; attempt < attempts; attempt++)
                {
                    try
                    {
                        // A stop before an attempt begins ends the measurement; attempts already
                        // completed have been saved.
                        if (_stopRequested) return;

                        string attemptName = $"attempt_{attempt}";

                        // Same default rule as the file replay: a stored 0 is replaced by the
                        // built-in value and written back, here once per attempt.
                        float lasarBW = record.leaser_beam != 0 ? (float)record.leaser_beam : 632.8e-9f;
                        record.leaser_beam = lasarBW;
                        DatabaseHelper.UpdateSample(record);

                        // Auto mode applies when either window setting is missing: the whole
                        // signal collected so far is processed each second. Otherwise a
                        // fixed-length trailing window is used.
                        bool isAuto = record.Overlap == null || record.WindowTime == null;
                        float winsize = 0;
                        float overlap = 0;

                        if (!isAuto)
                        {
                            try
                            {
                                winsize = (float)record.WindowTime;
                                overlap = (float)record.Overlap;
                            }
                            catch (Exception e)
                            {
                                Logger.Error($"Error reading window parameters: {e.Message}");
                            }
                        }

                        var size_partical = new List<double>();
                        var gamma_partical = new List<double>();
                        var mu2_list = new List<double>();
                        var fullSignal = new List<double>();
                        double[] acf = null;

                        // These values are read once per attempt and reused for every second
                        // within it.
                        int persent_temperature = (int)record.Temperature;
                        float refractiveIndex = (float)DatabaseHelper.GetDispersantByName(record.Dispersant).RefractiveIndex;
                        float tetah = (float)record.MeasAngle;

                        // Counts acquisition passes, each asking AcquireSignalRealtime for one
                        // second of samples; progress is measured against this count.
                        int secondsCollected = 0;

                        while (secondsCollected < duration && !_stopRequested)
                        {
                            try
                            {
                                var rawData = await AcquireSignalRealtime(1, sampleRate);
                                fullSignal.AddRange(rawData);
                                secondsCollected++;

                                double[] window;

                                if (isAuto)
                                {
                                    // In auto mode the window grows each second; at SampleRate
                                    // 150, the third second processes 450 samples.
                                    window = fullSignal.ToArray();
                                }
                                else
                                {
                                    // Example: a 2 s window at rate 150 needs 300 samples, so
                                    // after the first second (150 samples) the loop continues
                                    // without processing or updating progress, and from the second
                                    // second on it takes the latest 300 samples.
                                    int winSamples = (int)(winsize * sampleRate);
                                    int stepSamples = (int)(winSamples * (1 - overlap));
                                    if (fullSignal.Count < winSamples) continue;

                                    window = fullSignal
                                        .Skip(fullSignal.Count - winSamples)
                                        .Take(winSamples)
                                        .ToArray();
                                }

                                // Queues the chart update; the chart shows at most the first 1001
                                // values of the window.
                                AppendSignal(window);

                                // If the Python call throws, these zeros are displayed and
                                // appended as that second's results.
                                float gamma = 0, dhNm = 0, mu2 = 0;
                                try
                                {
                                    using (Py.GIL())
                                    {
                                        // acf is overwritten every second; the value from the last
                                        // processed second is the one saved with the attempt.
                                        acf = PythonService.ComputeAcf(window, 10000);
                                        (dhNm, mu2, gamma) = PythonService.cumolant(
                                            window,
                                            sampleRate,
                                            persent_temperature,
                                            refractiveIndex,
                                            tetah,
                                            lasarBW);
                                    }
                                }
                                catch (Exception e)
                                {
                                    Logger.Error($"Python processing error: {e.Message}");
                                }

                                try
                                {
                                    Nowgamma.Text = gamma.ToString();
                                    nowsize.Text = dhNm.ToString() + " nm";
                                }
                                catch (Exception e)
                                {
                                    Logger.Error($"UI update error: {e.Message}");
                                }

                                size_partical.Add(dhNm);
                                gamma_partical.Add(gamma);
                                mu2_list.Add(mu2);

                                try
                                {
                                    // Running mean and population standard deviation over the
                                    // sizes collected in this attempt only, because the lists are
                                    // recreated for every attempt.
                                    double mean = size_partical.Average();
                                    double std = Math.Sqrt(size_partical.Sum(x => Math.Pow(x - mean, 2)) / size_partical.Count);
                                    meansize.Text = mean.ToString("F2") + " nm";
                                    stdsize.Text = std.ToString("F2") + " nm";
                                }
                                catch (Exception e)
                                {
                                    Logger.Error($"Statistics calculation error: {e.Message}");
                                }

                                try
                                {
                                    Appendcorrolation(acf);
                                    AppendSize(size_partical.ToArray());
                                }
                                catch (Exception e)
                                {
                                    Logger.Error($"Chart update error: {e.Message}");
                                }

                                try
                                {
                                    // Example: with a 10 s duration each second adds 10%. Progress
                                    // restarts from 10% when the next attempt begins.
                                    Progress = (secondsCollected / (double)duration) * 100;
                                }
                                catch (Exception e)
                                {
                                    Logger.Error($"Progress update error: {e.Message}");
                                }
                            }
                            catch (Exception e)
                            {
                                Logger.Error($"Error in real-time loop: {e.Message}");
                            }
                        }

                        // Each attempt is saved under its own attempt_{n} name with every sample
                        // collected in it, and each save sets the status that locks editing.
                        if (!_stopRequested)
                        {
                            try
                            {
                                DatabaseHelper.UpdateSampleStatus(project, sample, "receiving signal");
                                Hdf5Helper.SaveAttempt(project, sample, attemptName,
                                    fullSignal.ToArray(), acf, gamma_partical.ToArray(),
                                    size_partical.ToArray(), mu2_list.ToArray());
                            }
                            catch (Exception e)
                            {
                                Logger.Error($"Error saving data: {e.Message}");
                            }
                        }

                        acf = null;
                    }
                    catch (Exception e)
                    {
                        Logger.Error($"Error in attempt loop: {e.Message}");
                    }
                }
            }
            catch (Exception e)
            {
                Logger.Error($"Error in RunDaqMeasurement: {e.Message}");
            }
        }

        /// <summary>
        /// Queues a UI-thread update that replaces the contents of whatever series is at index 0 at
        /// run time. The count check comes after each Add, so up to 1001 values are drawn.
        /// </summary>
        private void AppendSignal(double[] seg_signal)
        {
            try
            {
                Application.Current.Dispatcher.BeginInvoke(new Action(() =>
                {
                    try
                    {
                        // After AcquireSignalRealtime has swapped the series, this reaches the new
                        // series, because the lookup happens when the queued action runs, not when
                        // it is queued.
                        var values = ((RawSignalSeries[0] as LineSeries).Values as ChartValues<double>);
                        values.Clear();

                        int count = 0;
                        foreach (var val in seg_signal)
                        {
                            try
                            {
                                count++;
                                values.Add(val);
                                if (count > 1000) break;
                            }
                            catch (Exception e)
                            {
                                Logger.Error($"Error adding signal value: {e.Message}");
                            }
                        }
                    }
                    catch (Exception e)
                    {
                        Logger.Error($"Error in AppendSignal UI block: {e.Message}");
                    }
                }));
            }
            catch (Exception e)
            {
                Logger.Error($"Error in AppendSignal: {e.Message}");
            }
        }

        /// <summary>
        /// Same pattern as AppendSignal, for the size chart: the contents are replaced and up to
        /// 1001 values are drawn from the array passed in.
        /// </summary>
        private void AppendSize(double[] sizesignal)
        {
            try
            {
                Application.Current.Dispatcher.BeginInvoke(new Action(() =>
                {
                    try
                    {
                        var values = ((SizeEvolutionSeries[0] as LineSeries).Values as ChartValues<double>);
                        values.Clear();

                        int count = 0;
                        foreach (var val in sizesignal)
                        {
                            try
                            {
                                count++;
                                values.Add(val);
                                if (count > 1000) break;
                            }
                            catch (Exception e)
                            {
                                Logger.Error($"Error adding size value: {e.Message}");
                            }
                        }
                    }
                    catch (Exception e)
                    {
                        Logger.Error($"Error in AppendSize UI block: {e.Message}");
                    }
                }));
            }
            catch (Exception e)
            {
                Logger.Error($"Error in AppendSize: {e.Message}");
            }
        }

        /// <summary>
        /// Queues a replacement of the autocorrelation points. count is incremented before use, so
        /// the first point's X is log10(2) ≈ 0.301, unlike PlotFullautocor, where the first point
        /// sits at 0. Up to 1001 points are added.
        /// </summary>
        private void Appendcorrolation(double[] seg_corrloatin)
        {
            try
            {
                Application.Current.Dispatcher.BeginInvoke(new Action(() =>
                {
                    try
                    {
                        // Each type check returns quietly, so an unexpected series or value type
                        // leaves the chart untouched.
                        if (AutoCorrelationSeries == null || AutoCorrelationSeries.Count == 0) return;

                        if (!(AutoCorrelationSeries[0] is LineSeries lineSeries)) return;
                        if (!(lineSeries.Values is ChartValues<ObservablePoint> values)) return;

                        values.Clear();

                        int count = 0;
                        foreach (var val in seg_corrloatin)
                        {
                            try
                            {
                                count++;
                                values.Add(new ObservablePoint(Math.Log10(count + 1), val));
                                if (count > 1000) break;
                            }
                            catch (Exception e)
                            {
                                Logger.Error($"Error adding correlation value: {e.Message}");
                            }
                        }
                    }
                    catch (Exception e)
                    {
                        Logger.Error($"Error in Appendcorrolation UI block: {e.Message}");
                    }
                }));
            }
            catch (Exception e)
            {
                Logger.Error($"Error in Appendcorrolation: {e.Message}");
            }
        }

        /// <summary>
        /// Reads durationSec × sampleRate values from the DAQ device on a worker thread, streaming
        /// each value into a 1000-point rolling chart, and returns everything read. If a stop is
        /// requested it returns fewer values, and if the device fails to initialise it returns
        /// none.
        /// </summary>
        private async Task<double[]> AcquireSignalRealtime(int durationSec, int sampleRate)
        {
            try
            {
                // Example: one second at SampleRate 150 means 150 read calls, since each call
                // returns batchSize (1) value.
                int totalSamples = durationSec * sampleRate;
                var buffer = new List<double>();

                // Runs on the calling UI thread before the worker starts: the old series is
                // emptied and then replaced with a fresh series bound to chartValues.
                var values = ((RawSignalSeries[0] as LineSeries).Values as ChartValues<double>);
                values.Clear();

                RawSignalSeries.Clear();
                var chartValues = new ChartValues<double>();
                RawSignalSeries.Add(new LineSeries
                {
                    Values = chartValues,
                    PointGeometry = null
                });

                int batchSize = 1;
                int updateIntervalMs = 0;

                // The device object is created and disposed inside every call, so each one-second
                // pass opens the device again.
                await Task.Run(async () =>
                {
                    try
                    {
                        using (var aiCtrl = new InstantAiCtrl())
                        {
                            // The device is selected by a fixed description string.
                            aiCtrl.SelectedDevice = new DeviceInformation("USB-4711A,BID#0");

                            int channel = 1;
                            double[] data = new double[batchSize];
                            int readCount = 0;
                            var rollingWindow = new Queue<double>();

                            while (readCount < totalSamples && !_stopRequested)
                            {
                                try
                                {
                                    // Fills data with batchSize values from the configured
                                    // channel. A read that throws is logged below and the loop
                                    // tries again without advancing readCount.
                                    aiCtrl.Read(channel, batchSize, data);
                                    readCount += batchSize;
                                    buffer.AddRange(data);

                                    // The copy detaches the queued UI work from the data array,
                                    // which the next Read overwrites.
                                    var batchCopy = data.ToArray();
                                    // Awaiting the dispatcher operation makes the worker wait
                                    // until the UI has drawn this value, so the acquisition pace
                                    // is bounded by the UI thread.
                                    await Application.Current.Dispatcher.BeginInvoke(new Action(() =>
                                    {
                                        try
                                        {
                                            foreach (var val in batchCopy)
                                            {
                                                // The queue is touched only inside this UI-thread
                                                // action and keeps the newest 1000 values by
                                                // dropping the oldest.
                                                rollingWindow.Enqueue(val);
                                                if (rollingWindow.Count > 1000)
                                                    rollingWindow.Dequeue();
                                            }

                                            // The chart is rebuilt from the rolling window on
                                            // every read.
                                            chartValues.Clear();
                                            chartValues.AddRange(rollingWindow);
                                        }
                                        catch (Exception e)
                                        {
                                            Logger.Error($"UI update error: {e.Message}");
                                        }
                                    }));

                                    // With an interval of 0 this delay completes immediately and
                                    // adds no pause.
                                    await Task.Delay(updateIntervalMs);
                                }
                                catch (Exception e)
                                {
                                    Logger.Error($"DAQ read error: {e.Message}");
                                }
                            }
                        }
                    }
                    catch (Exception e)
                    {
                        Logger.Error($"DAQ initialization error: {e.Message}");
                        _stopRequested = true;   // no signal: the measurement ends without saving an attempt
                    }
                });

                // Returns all values read. A stop can make this shorter than totalSamples, and an
                // initialisation failure makes it empty.
                return buffer.ToArray();
            }
            catch (Exception e)
            {
                Logger.Error($"Error in AcquireSignalRealtime: {e.Message}");
                return new double[0];
            }
        }

        /// <summary>
        /// Creates the three chart collections, each with one empty, transparent-filled line
        /// series. The Append methods index position 0 of these collections, so each must hold at
        /// least one LineSeries.
        /// </summary>
        private void GenerateCharts()
        {
            try
            {
                RawSignalSeries = new SeriesCollection
                {
                    new LineSeries
                    {
                        Values = new ChartValues<double>(),
                        PointGeometry = null,
                        LineSmoothness = 0,
                        Fill = System.Windows.Media.Brushes.Transparent,
                        StrokeThickness = 1.5
                    }
                };

                SizeEvolutionSeries = new SeriesCollection
                {
                    new LineSeries
                    {
                        Values = new ChartValues<double>(),
                        PointGeometry = null,
                        LineSmoothness = 0,
                        Fill = Brushes.Transparent,
                        StrokeThickness = 1.5
                    }
                };

                AutoCorrelationSeries = new SeriesCollection
                {
                    new LineSeries
                    {
                        // Unlike the other two charts, this one uses ObservablePoint values, which
                        // the autocorrelation methods need to place points at log10 X positions.
                        Values = new ChartValues<ObservablePoint>(),
                        PointGeometry = null,
                        LineSmoothness = 0,
                        Fill = Brushes.Transparent,
                        StrokeThickness = 1.5
                    }
                };
            }
            catch (Exception e)
            {
                Logger.Error($"Error in GenerateCharts: {e.Message}");
            }
        }
    }
}
