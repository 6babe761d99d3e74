// Stand-in for LiveCharts 0.9 (LiveCharts.dll and LiveCharts.Wpf.dll, the WPF chart library), which is not served here.
// One assembly named LiveCharts.Wpf, as the XAML names it, holding the LiveCharts namespaces and only the members that the
// DLS program uses. It keeps the series and axes handed to it and draws nothing.
using System.Collections;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using LiveCharts.Definitions.Series;

namespace LiveCharts
{
    public interface IChartValues : IList
    {
    }

    public class ChartValues<T> : ObservableCollection<T>, IChartValues
    {
        public void AddRange(IEnumerable<T> values)
        {
            foreach (var value in values)
                Add(value);
        }
    }

    public class SeriesCollection : ObservableCollection<ISeriesView>
    {
    }
}

namespace LiveCharts.Definitions.Series
{
    public interface ISeriesView
    {
        IChartValues Values { get; set; }
    }
}

namespace LiveCharts.Defaults
{
    public class ObservablePoint
    {
        public ObservablePoint(double x, double y)
        {
            X = x;
            Y = y;
        }

        public double X { get; set; }
        public double Y { get; set; }
    }
}

namespace LiveCharts.Wpf
{
    public class LineSeries : ISeriesView
    {
        public IChartValues Values { get; set; }
        public Geometry PointGeometry { get; set; }
        public double LineSmoothness { get; set; }
        public Brush Fill { get; set; }
        public double StrokeThickness { get; set; }
    }

    public class Axis
    {
    }

    public class LogarithmicAxis : Axis
    {
        public double Base { get; set; }
    }

    public class CartesianChart : Control
    {
        public static readonly DependencyProperty SeriesProperty =
            DependencyProperty.Register("Series", typeof(SeriesCollection), typeof(CartesianChart));

        public SeriesCollection Series
        {
            get { return (SeriesCollection)GetValue(SeriesProperty); }
            set { SetValue(SeriesProperty, value); }
        }

        public List<Axis> AxisX { get; } = new List<Axis>();

        public bool DisableAnimations { get; set; }
    }
}
