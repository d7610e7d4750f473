// Stand-in for the LiveCharts 0.9 core types (namespace LiveCharts): chart values, the series
// collection, a chart point and the data-click delegate, as GamingCenterU uses them.
using System.Collections;
using System.Collections.Generic;
using LiveCharts.Definitions.Series;

namespace LiveCharts
{
    public interface IChartValues : IList
    {
    }

    public class ChartValues<T> : List<T>, IChartValues
    {
    }

    public class SeriesCollection : List<ISeriesView>
    {
    }

    public class ChartPoint
    {
        public double X { get; set; }
        public double Y { get; set; }
    }

    public delegate void DataClickHandler(object sender, ChartPoint chartPoint);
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
    // The program only imports this namespace.
    public static class Defaults
    {
    }
}
