/*
 * Shows a tree of projects, samples and attempts, and for a selected attempt draws its stored size
 * distributions (intensity, number, volume), a gamma plot and a table of peaks. Tree selection
 * sets _sample and _attempt, which the other handlers read. Stored results come from
 * Hdf5Helper.Loadanalize. When there are none, Analyze_Click loads the attempt's signal and runs
 * PythonService.Process with parameters from the sample's record. It then saves the result to
 * HDF5, marks the attempt as analyzed and draws the result. Sample comments are read and saved
 * through DatabaseHelper.
 */
using LiveCharts;
using LiveCharts.Defaults;
using LiveCharts.Wpf;
using System;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Threading;

namespace CALROREX
{
    public partial class AnalyzePage : Page
    {
        /// <summary>
        /// The sample of the current selection: the selected sample itself, or the parent of the
        /// selected attempt.
        /// </summary>
        private Sample _sample;
        /// <summary>
        /// Null when a sample rather than an attempt is selected, and Analyze_Click then does
        /// nothing.
        /// </summary>
        private Attempt _attempt;

        public ObservableCollection<Project> Projects { get; set; }

        public AnalyzePage()
        {
            try
            {
                InitializeComponent();
                // Projects are loaded once, and the tree binds to them through the DataContext set
                // next.
                Projects = Project.LoadAll();
                DataContext = this;
                // Each distribution chart gets a base-10 logarithmic x axis, which is why Line
                // plots Math.Log10 of the size in nm rather than the size itself.
                foreach (var chart in new[] { IntensityChart, NumberChart, VolumeChart })
                    chart.AxisX.Add(new LogarithmicAxis { Base = 10 });
            }
            catch (Exception e)
            {
                Logger.Error($"Error initializing AnalyzePage: {e.Message}");
            }
        }

        // Overload: select sample after construction
        public AnalyzePage(string projectName, string sampleName) : this()
        {
            // The selection runs after the page has loaded, at Loaded priority, so the tree has
            // generated the item containers that ContainerFromItem needs.
            Loaded += (s, e) => Dispatcher.BeginInvoke(DispatcherPriority.Loaded, new Action(() => SelectSample(projectName, sampleName)));
        }

        private void SelectSample(string projectName, string sampleName)
        {
            try
            {
                var project = Projects.FirstOrDefault(p => p.Name == projectName);
                // No matching project, or no generated container for it, ends the selection
                // silently.
                if (project == null || !(ProjectTree.ItemContainerGenerator.ContainerFromItem(project) is TreeViewItem projectItem))
                    return;

                projectItem.IsExpanded = true;
                // UpdateLayout after expanding makes the project item generate containers for its
                // samples, so the next ContainerFromItem can find the sample.
                projectItem.UpdateLayout();
                var sample = project.Samples.FirstOrDefault(s => s.Name == sampleName);
                if (sample != null && projectItem.ItemContainerGenerator.ContainerFromItem(sample) is TreeViewItem sampleItem)
                {
                    sampleItem.IsSelected = true;
                    sampleItem.IsExpanded = true;
                }
            }
            catch (Exception e)
            {
                Logger.Error($"Error selecting sample in tree: {e.Message}");
            }
        }

        private void TreeView_SelectedItemChanged(object sender, RoutedPropertyChangedEventArgs<object> e)
        {
            try
            {
                _attempt = e.NewValue as Attempt;
                // For an attempt, the sample is its ParentSample; otherwise the new item is used
                // if it is a Sample, and any other item leaves both fields null.
                _sample = _attempt?.ParentSample ?? e.NewValue as Sample;
                // Clearing first keeps a previous attempt's charts from staying under a new
                // selection, even when the load below fails.
                ShowAnalysis(null, null, null, null, null, null, null);
                SelectionText.Text = _sample == null ? "" : $"{_sample.ProjectName} > {_sample.Name}" + (_attempt == null ? "" : $" > {_attempt.Name}");
                CommentBox.Text = _sample == null ? "" : DatabaseHelper.GetSampleComment(_sample.ProjectName, _sample.Name) ?? "";
                if (_attempt == null)
                {
                    MessageText.Text = _sample == null ? "" : "Select an attempt of the sample.";
                    return;
                }

                // Stored results are shown only when Loadanalize succeeds and both the intensity
                // and size arrays are present.
                if (Hdf5Helper.Loadanalize(_sample.ProjectName, _sample.Name, _attempt.Name, out double[] ai, out double[] intensity,
                        out double[] number, out double[] volume, out double[] rsize, out double[] gammax, out double[] gammay)
                    && intensity != null && rsize != null)
                {
                    ShowAnalysis(ai, intensity, number, volume, rsize, gammax, gammay);
                    return;
                }

                // ShowAnalysis(null...) above collapsed the button, so it becomes visible only for
                // an attempt without a usable stored analysis.
                AnalyzeButton.Visibility = Visibility.Visible;
                MessageText.Text = "This attempt has not been analyzed yet.";
            }
            catch (Exception ex)
            {
                Logger.Error($"Error handling TreeView selection: {ex.Message}");
            }
        }

        private async void Analyze_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                // The attempt is copied because the selection may change while the method yields;
                // the check before drawing compares against this copy.
                var attempt = _attempt;
                if (attempt == null) return;
                string project = attempt.ParentSample.ProjectName, sample = attempt.ParentSample.Name;

                // An attempt whose signal is missing or empty is not analyzed. The gamma and mu2
                // arrays from this same load feed the gamma plot later.
                if (!Hdf5Helper.LoadAttempt(project, sample, attempt.Name, out double[] signal, out double[] acf,
                        out double[] gamma, out double[] size, out double[] mu2) || signal == null || signal.Length == 0)
                {
                    MessageText.Text = "This attempt has no signal: measure it first.";
                    return;
                }

                var record = DatabaseHelper.LoadSample(project, sample);
                if (record == null) return;

                AnalyzeButton.IsEnabled = false;
                MessageText.Text = "Analyzing...";
                // let the message show: Python runs on this thread, which holds its GIL
                await Dispatcher.Yield(DispatcherPriority.Background);

                // The size check range is passed only when both limits are set; a single limit
                // gives null.
                double[] rspace = record.MinCheckSpace.HasValue && record.MaxCheckSpace.HasValue
                    ? new[] { record.MinCheckSpace.Value, record.MaxCheckSpace.Value }
                    : null;
                // A dispersant or material that is not found passes a refractive index of 0 to
                // Process.
                var result = PythonService.Process(signal, record.SampleRate,
                    DatabaseHelper.GetDispersantByName(record.Dispersant)?.RefractiveIndex ?? 0,
                    DatabaseHelper.GetMaterialByName(record.Material)?.RefractiveIndex ?? 0,
                    record.Temperature, record.leaser_beam, record.MeasAngle, rspace, record.PeaksV ?? "");
                // Re-enabled here after Process returns; when Process throws, the catch block
                // re-enables it.
                AnalyzeButton.IsEnabled = true;

                // The result needs ResultRilt and a non-empty rsize. The other arrays may be null
                // and are saved as empty arrays.
                if (result?.ResultRilt == null || result.rsize == null || result.rsize.Length == 0)
                {
                    MessageText.Text = "The analysis returned nothing.";
                    return;
                }

                // The gamma plot is computed only when both gamma and mu2 were loaded; otherwise
                // both parts are null and saved as empty.
                var (deltaGamma, phi) = gamma != null && mu2 != null ? PythonService.GammaPlot(mu2, gamma) : (null, null);
                var empty = new double[0];
                Hdf5Helper.SaveAnalize(project, sample, attempt.Name, result.ResultAI ?? empty, result.ResultRilt,
                    result.ResultNum ?? empty, result.ResultVol ?? empty, result.rsize, deltaGamma ?? empty, phi ?? empty);
                DatabaseHelper.UpdateAttemptStatus(project, sample, attempt.Name, "analyze completed");

                // The results are saved either way, but they are drawn only if the same attempt is
                // still selected.
                if (attempt == _attempt)
                    ShowAnalysis(result.ResultAI, result.ResultRilt, result.ResultNum, result.ResultVol, result.rsize, deltaGamma, phi);
            }
            catch (Exception ex)
            {
                Logger.Error($"Error in Analyze_Click: {ex.Message}");
                AnalyzeButton.IsEnabled = true;
                MessageText.Text = "The analysis failed.";
            }
        }

        // Shows an analysis of the selected sample (nothing when the arrays are null)
        private void ShowAnalysis(double[] ai, double[] intensity, double[] number, double[] volume, double[] rsize, double[] gammax, double[] gammay)
        {
            try
            {
                // A default SampleRecord is used when nothing is selected or no record is found,
                // leaving the model and display limits unset.
                var record = (_sample == null ? null : DatabaseHelper.LoadSample(_sample.ProjectName, _sample.Name)) ?? new SampleRecord();
                // For the model "Multiple narrow modes", the intensity chart and the peak table
                // use the ai array in place of the intensity distribution.
                if (record.AnalysisModel == "Multiple narrow modes") intensity = ai;   // the sample's analysis model
                IntensityChart.Series = Line(rsize, intensity, record);
                NumberChart.Series = Line(rsize, number, record);
                VolumeChart.Series = Line(rsize, volume, record);
                GammaChart.Series = Line(gammax, gammay, null);
                // Peaks come from rsize and the possibly replaced intensity, with mean and width
                // shown to two decimals and intensity to one.
                PeakTable.ItemsSource = rsize == null ? null : PythonService.jadval(rsize, intensity)
                    .Select(p => new { Mean = p.Mu.ToString("F2"), Width = p.Sigma.ToString("F2"), Intensity = p.Intensity.ToString("F1") })
                    .ToList();
                AnalyzeButton.Visibility = Visibility.Collapsed;
                MessageText.Text = "";
            }
            catch (Exception e)
            {
                Logger.Error($"Error in ShowAnalysis: {e.Message}");
            }
        }

        // A line of points; with a sample record, x are sizes in m, drawn in nm on the logarithmic axis within its display limits
        private static SeriesCollection Line(double[] x, double[] y, SampleRecord sizesOf)
        {
            var values = new ChartValues<ObservablePoint>();
            // Points pair up only to the length of the shorter array, and a null array gives an
            // empty series.
            for (int i = 0; x != null && y != null && i < Math.Min(x.Length, y.Length); i++)
            {
                // Without a record (as for the gamma chart), points are plotted as given.
                if (sizesOf == null)
                {
                    values.Add(new ObservablePoint(x[i], y[i]));
                    continue;
                }
                // Example: x = 2.5e-7 m gives 250 nm, plotted at log10(250) ≈ 2.40. A point is
                // dropped when its size is not positive or lies outside
                // MinDisplayLimit..MaxDisplayLimit; a missing minimum means 0 and a missing
                // maximum means no upper bound.
                double nm = x[i] * 1e9;
                if (nm > 0 && nm >= (sizesOf.MinDisplayLimit ?? 0) && nm <= (sizesOf.MaxDisplayLimit ?? double.MaxValue))
                    values.Add(new ObservablePoint(Math.Log10(nm), y[i]));
            }

            return new SeriesCollection
            {
                new LineSeries
                {
                    Values = values,
                    PointGeometry = null,
                    LineSmoothness = 0,
                    Fill = Brushes.Transparent,
                    StrokeThickness = 1.5
                }
            };
        }

        private void SaveComment_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                if (_sample == null)
                {
                    MessageBox.Show("Please select a sample first.", "", MessageBoxButton.OK, MessageBoxImage.Information);
                    return;
                }
                // The comment is stored per sample, so every attempt of a sample shows the same
                // text.
                DatabaseHelper.SaveSampleComment(_sample.ProjectName, _sample.Name, CommentBox.Text);
                MessageText.Text = "Comment saved.";
            }
            catch (Exception ex)
            {
                Logger.Error($"Error saving comment: {ex.Message}");
            }
        }
    }
}
