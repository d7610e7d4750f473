// Stand-in for LiveCharts.Wpf 0.9 (namespace LiveCharts.Wpf): CartesianChart with a Series dependency
// property, LineSeries, Gauge and the point conversions. It draws nothing; the conversions map the
// chart's area linearly onto x = point index (0 .. longest series - 1) and y = 0 .. largest value.
using System;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using LiveCharts.Definitions.Series;

namespace LiveCharts.Wpf
{
    /// <summary>
    /// LineSeries is a plain class here, not a framework element with dependency properties as in
    /// LiveCharts.Wpf, so its properties cannot take XAML bindings and setting them draws nothing.
    /// </summary>
    public class LineSeries : ISeriesView
    {
        public string Title { get; set; }
        public IChartValues Values { get; set; }
        public double LineSmoothness { get; set; }
        public bool DataLabels { get; set; }
        public Brush Fill { get; set; }
        public Brush Stroke { get; set; }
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

        public event DataClickHandler DataClick;
        public event DataClickHandler DataHover;

        internal double MaxX => Math.Max(1, (Series?.Max(s => s.Values?.Count ?? 0) ?? 0) - 1);

        internal double MaxY
        {
            get
            {
                var values = (Series ?? new SeriesCollection()).Where(s => s.Values != null)
                    .SelectMany(s => s.Values.Cast<object>()).Select(Convert.ToDouble).Where(v => !double.IsNaN(v));
                return Math.Max(1, values.DefaultIfEmpty(0).Max());
            }
        }

        // The point nearest the mouse (within 10 pixels), or null.
        ChartPoint PointAt(Point mouse)
        {
            foreach (var values in (Series ?? new SeriesCollection()).Where(s => s.Values != null).Select(s => s.Values))
            {
                for (int i = 0; i < values.Count; i++)
                {
                    var point = new ChartPoint { X = i, Y = Convert.ToDouble(values[i]) };
                    if (double.IsNaN(point.Y)) continue;
                    var pixel = this.ConvertToPixels(point.AsPoint());
                    if ((pixel - mouse).Length <= 10) return point;
                }
            }
            return null;
        }

        protected override void OnMouseDown(MouseButtonEventArgs e)
        {
            var point = PointAt(e.GetPosition(this));
            if (point != null) DataClick?.Invoke(this, point);
            base.OnMouseDown(e);
        }

        protected override void OnMouseMove(MouseEventArgs e)
        {
            var point = PointAt(e.GetPosition(this));
            if (point != null) DataHover?.Invoke(this, point);
            base.OnMouseMove(e);
        }
    }

    /// <summary>
    /// Gauge has no members here, whereas the LiveCharts.Wpf Gauge has From, To and Value
    /// properties and draws the dial.
    /// </summary>
    public class Gauge : Control
    {
    }

    public static class ChartExtensions
    {
        public static Point ConvertToChartValues(this CartesianChart chart, Point pixel)
        {
            return new Point(pixel.X / Math.Max(1, chart.ActualWidth) * chart.MaxX,
                (1 - pixel.Y / Math.Max(1, chart.ActualHeight)) * chart.MaxY);
        }

        public static Point ConvertToPixels(this CartesianChart chart, Point value)
        {
            return new Point(value.X / chart.MaxX * chart.ActualWidth,
                (1 - value.Y / chart.MaxY) * chart.ActualHeight);
        }

        public static Point AsPoint(this ChartPoint point)
        {
            return new Point(point.X, point.Y);
        }
    }
}
