// Stand-in for the LiveCharts core assembly (namespace LiveCharts), which is not served:
// only the types and members the report screens use. It draws and computes nothing.
using System.Collections;
using System.Collections.Generic;

namespace LiveCharts
{
    /// <summary> The values of a series. </summary>
    public interface IChartValues : IList
    {
    }

    public class ChartValues<T> : List<T>, IChartValues
    {
    }

    /// <summary> One point of a series, as handed to label and click callbacks. </summary>
    public class ChartPoint
    {
        public double Y { get; set; }

        /// <summary> The chart control that holds the point. </summary>
        public object ChartView { get; set; }

        /// <summary> The series that holds the point. </summary>
        public object SeriesView { get; set; }
    }

    public enum LegendLocation
    {
        None,
        Top,
        Bottom,
        Left,
        Right
    }

    public enum AxisPosition
    {
        LeftBottom,
        RightTop
    }

    public enum PieLabelPosition
    {
        InsideSlice,
        OutsideSlice
    }
}
