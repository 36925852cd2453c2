/*
 * Turns a numeric progress value into a brush that paints a circular progress ring. The binding
 * passes the value, and the converter parameter carries the ring's diameter as a string. Convert
 * stores the radius and centre in instance fields, then builds a DrawingGroup through DrawProgress
 * and wraps it in a DrawingBrush. GetProgressGeometry reads centerPoint and writes percentText, so
 * it relies on Convert having set the centre first.
 */
using System;
using System.Globalization;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Media;

namespace Editor.Application.Converter
{
    public class ValueToProcessConverter : IValueConverter
    {
        /// <summary>
        /// The ring width passed to CreateBrush is the literal 8.0, which equals this value.
        /// </summary>
        private const double RingThickness = 8d;

        private const double Padding = 1.0;
        private const double LowThreshold = 60.0;
        private const int LowThresholdPercent = 60;

        private static readonly SolidColorBrush NormalBrush;
        private static readonly SolidColorBrush LowBrush;

        private static readonly Typeface TextTypeface;

        /// <summary>
        /// Holds the rounded percentage from the most recent geometry build, for example "75%".
        /// </summary>
        private string percentText;

        private Point centerPoint;

        private double radius = 0;

        /// <summary>
        /// Both brushes and the typeface are built once and shared by every converter instance.
        /// </summary>
        static ValueToProcessConverter()
        {
            NormalBrush = new SolidColorBrush(Color.FromRgb(2, 205, 65));
            LowBrush = new SolidColorBrush(Color.FromRgb(2, 205, 65));
            TextTypeface = new Typeface(new FontFamily("Segoe UI"), default, default, default);
        }

        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // Only a double value with a non-empty string parameter is accepted; any other input
            // throws ArgumentException.
            if (value is double && !String.IsNullOrEmpty((string)parameter))
            {
                double a = (double)value;
                double num = double.Parse((string)parameter);
                // The parameter is a diameter, so "100" gives radius 50 and centre (50,50), and
                // the maximum is fixed at 100.
                radius = num / 2.0;
                centerPoint = new Point(radius, radius);
                return CreateBrush(a, 100.0, radius, radius, 8.0, 1.0);
            }
            throw new ArgumentException();
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotImplementedException();
        }

        /// <summary>
        /// Angles are in degrees, measured clockwise from twelve o'clock, because WPF's Y axis
        /// grows downward. For example, centre (50,50), distance 50 and angle 90 give (100,50).
        /// </summary>
        private Point GetPointOnCircle(Point center, double distance, double angle)
        {
            return new Point
            {
                X = Math.Sin(angle * Math.PI / 180.0) * distance + center.X,
                Y = center.Y - Math.Cos(angle * Math.PI / 180.0) * distance
            };
        }

        /// <summary>
        /// The figure runs along the outer arc clockwise, then straight inward, then back along the
        /// inner arc counterclockwise, and closes to form a filled band.
        /// </summary>
        private Geometry CreateRingGeometry(Point outerStart, Point outerEnd, Point innerStart, Point innerEnd, double outerRadius, double innerRadius, bool isLargeArc)
        {
            PathFigure pathFigure = new PathFigure
            {
                IsClosed = true
            };
            pathFigure.StartPoint = outerStart;
            pathFigure.Segments.Add(new ArcSegment
            {
                Point = outerEnd,
                IsLargeArc = isLargeArc,
                Size = new Size(outerRadius, outerRadius),
                SweepDirection = SweepDirection.Clockwise
            });
            pathFigure.Segments.Add(new LineSegment
            {
                Point = innerEnd
            });
            pathFigure.Segments.Add(new ArcSegment
            {
                Point = innerStart,
                IsLargeArc = isLargeArc,
                Size = new Size(innerRadius, innerRadius),
                SweepDirection = SweepDirection.Counterclockwise
            });
            return new PathGeometry
            {
                Figures =
                {
                    pathFigure
                }
            };
        }

        private Geometry GetProgressGeometry(double value, double maximum, double radiusX, double radiusY, double thickness, double padding)
        {
            bool large = false;
            double num;
            double num2 = default, num3 = default;
            num = value / maximum;
            percentText = string.Format("{0}%", Math.Round(num * 100.0));
            // With value 75 the fraction is 0.75, the sweep is 270 degrees and the percent text is
            // "75%". A sweep above 180 degrees needs the large-arc flag, or the arc would take the
            // short way round.
            num2 = num * 360.0;
            if (num2 > 180.0)
            {
                large = true;
            }
            num3 = radiusX;
            // The inner edge sits thickness minus padding inside the outer edge, so radius 50
            // gives an inner radius of 43.
            double q = radiusX - thickness + padding;
            Point a2 = GetPointOnCircle(centerPoint, num3, 0.0);
            Point b2 = GetPointOnCircle(centerPoint, num3, num2);
            Point c2 = GetPointOnCircle(centerPoint, q, 0.0);
            Point d2 = GetPointOnCircle(centerPoint, q, num2);
            return CreateRingGeometry(a2, b2, c2, d2, num3, q, large);
        }

        private void DrawProgress(DrawingContext drawingContext, double value, double maximum, double radiusX, double radiusY, double thickness, double padding)
        {
            // Only an exact match with the maximum draws the plain full ring.
            if (value != maximum)
            {
                SolidColorBrush brush = null;
                if (value < 60.0)
                {
                    brush = LowBrush;
                }
                else
                {
                    brush = NormalBrush;
                }
                // The grey track is stroked on the outer radius, so its pen width is centred on
                // that circle.
                drawingContext.DrawEllipse(null, new Pen(new SolidColorBrush(Color.FromRgb(230, 230, 230)), thickness), centerPoint, radiusX, radiusY);
                // A default Pen has no brush, so the band is filled but not outlined.
                drawingContext.DrawGeometry(brush, new Pen(), GetProgressGeometry(value, maximum, radiusX, radiusY, thickness, padding));
                // Closing the context commits the drawing to its owner, which is why callers need
                // no Close of their own.
                drawingContext.Close();
            }
            else
            {
                drawingContext.DrawEllipse(null, new Pen(NormalBrush, thickness), centerPoint, radiusX, radiusY);
                drawingContext.Close();
            }
        }

        private Visual CreateVisual(double value, double maximum, double radiusX, double radiusY, double thickness, double padding)
        {
            DrawingVisual drawingVisual = new DrawingVisual();
            // RenderOpen supplies the context that DrawProgress closes, giving the visual its
            // content.
            DrawingContext dc = drawingVisual.RenderOpen();
            DrawProgress(dc, value, maximum, radiusX, radiusY, thickness, padding);
            return drawingVisual;
        }

        private Brush CreateBrush(double value, double maximum, double radiusX, double radiusY, double thickness, double padding)
        {
            DrawingGroup drawingGroup = new DrawingGroup();
            // The group stays empty until DrawProgress closes this context, so the brush is
            // created only after that call.
            DrawingContext drawingContext = drawingGroup.Open();
            DrawProgress(drawingContext, value, maximum, radiusX, radiusY, thickness, padding);
            return new DrawingBrush(drawingGroup);
        }
    }
}
