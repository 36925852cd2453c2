// Stand-in for LiveCharts.Wpf (namespace LiveCharts.Wpf), which is not served: plain chart
// controls, axes and series holding the members the report screens set. Nothing is drawn.
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;

namespace LiveCharts.Wpf
{
    public abstract class Chart : UserControl
    {
        public List<Series> Series { get; } = new List<Series>();

        public LegendLocation LegendLocation { get; set; }

        public TimeSpan AnimationsSpeed { get; set; }

        public double ZoomingSpeed { get; set; }
    }

    public class CartesianChart : Chart
    {
        public List<Axis> AxisX { get; } = new List<Axis>();

        public List<Axis> AxisY { get; } = new List<Axis>();
    }

    public class PieChart : Chart
    {
        public double InnerRadius { get; set; }
    }

    public class Axis : FrameworkElement
    {
        public IList<string> Labels { get; set; }

        public Func<double, string> LabelFormatter { get; set; }

        public double LabelsRotation { get; set; }

        public AxisPosition Position { get; set; }
    }

    public abstract class Series : FrameworkElement
    {
        public string Title { get; set; }

        public IChartValues Values { get; set; }

        public Brush Fill { get; set; }

        public Brush Stroke { get; set; }

        /// <summary> Index of the Y axis the series is measured on. </summary>
        public int ScalesYAt { get; set; }

        public bool DataLabels { get; set; }

        public Func<ChartPoint, string> LabelPoint { get; set; }
    }

    public class ColumnSeries : Series
    {
    }

    public class LineSeries : Series
    {
    }

    public class PieSeries : Series
    {
        public double PushOut { get; set; }

        public PieLabelPosition LabelPosition { get; set; }
    }
}
