/*
 * Converts a progress percentage (0–100, the range the ProgressWrapper types at the end hold) into
 * sizes and stroke dash arrays for drawing bars and rings. Each converter is a DependencyObject,
 * so its target can be set by binding: either a ContentControl whose content supplies a Width or
 * Height, or a Path whose geometry supplies a stroke length. Convert reads that target on every
 * call rather than caching anything. Most converters return a neutral value (0, NaN or null) when
 * the input is not a boxed double or the target is missing. The dash-array converters measure the
 * first figure of the path, divide by StrokeThickness because WPF dash lengths are multiples of
 * the stroke thickness, and end every array with a double.MaxValue gap so nothing is drawn past
 * the progress point.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Media;
using System.Windows.Shapes;


namespace GamingCenterU.Views
{
    /// <summary>
    /// Scales the content's width linearly with progress, for a horizontal bar.
    /// </summary>
    public class ProgressToWidthConverter : DependencyObject, IValueConverter
    {

        /// <summary>
        /// Registered as a dependency property so XAML can bind it to another element; the
        /// converter only reads it, during Convert.
        /// </summary>
        public static readonly DependencyProperty TargetContentControlProperty =
            DependencyProperty.Register("TargetContentControl",
                                        typeof(ContentControl),
                                        typeof(ProgressToWidthConverter),
                                        new PropertyMetadata(null));

        public ContentControl TargetContentControl
        {
            get { return (ContentControl)GetValue(TargetContentControlProperty); }
            set { SetValue(TargetContentControlProperty, value); }
        }

        public object Convert(object value, Type targetType, object parameter, string language)
        {
            if (!(value is double)) return 0d;
            double progress = (double)value;
            if (TargetContentControl == null) return 0d;
            FrameworkElement targetElement = TargetContentControl.Content as FrameworkElement;
            if (targetElement == null) return 0d;
            // Uses the declared Width, not the rendered size, so an unset Width (NaN) gives NaN.
            // Example: progress 25 and Width 200 give 200 × 0.25 = 50. Progress above 100 gives
            // more than the full width.
            return targetElement.Width * (progress / 100);
        }

        public object ConvertBack(object value, Type targetType, object parameter, string language)
        {
            throw new NotImplementedException();
        }
        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            throw new NotImplementedException();
        }

        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            throw new NotImplementedException();
        }
    }


    /// <summary>
    /// Height for the first half of a two-part indicator: it fills over progress 0–50 and stays
    /// full after that.
    /// </summary>
    public class ProgressToHeightConverter_Left : DependencyObject, IValueConverter
    {

        public static readonly DependencyProperty TargetContentControlProperty =
            DependencyProperty.Register("TargetContentControl",
                                        typeof(ContentControl),
                                        typeof(ProgressToHeightConverter_Left),
                                        new PropertyMetadata(null));

        public ContentControl TargetContentControl
        {
            get { return (ContentControl)GetValue(TargetContentControlProperty); }
            set { SetValue(TargetContentControlProperty, value); }
        }

        public object Convert(object value, Type targetType, object parameter, string language)
        {
            if (!(value is double)) return 0d;
            double progress = (double)value;
            if (TargetContentControl == null) return 0d;
            FrameworkElement targetElement = TargetContentControl.Content as FrameworkElement;
            if (targetElement == null) return 0d;
            double result = 0;
            // Example with Height 80: progress 25 gives 80 × 25 / 50 = 40; progress 75 takes the
            // next branch and gives the full 80.
            if (progress <= 50)
                result = targetElement.Height * (progress / 50);
            if (progress > 50)
                result = targetElement.Height;
            return result;
        }

        public object ConvertBack(object value, Type targetType, object parameter, string language)
        {
            throw new NotImplementedException();
        }
        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            throw new NotImplementedException();
        }

        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            throw new NotImplementedException();
        }
    }

    /// <summary>
    /// Height for the second half of a two-part indicator: it stays 0 up to progress 50 and fills
    /// over 50–100, so used with the left converter the fill moves from one half to the other.
    /// </summary>
    public class ProgressToHeightConverter_Right : DependencyObject, IValueConverter
    {

        public static readonly DependencyProperty TargetContentControlProperty =
            DependencyProperty.Register("TargetContentControl",
                                        typeof(ContentControl),
                                        typeof(ProgressToHeightConverter_Right),
                                        new PropertyMetadata(null));

        public ContentControl TargetContentControl
        {
            get { return (ContentControl)GetValue(TargetContentControlProperty); }
            set { SetValue(TargetContentControlProperty, value); }
        }

        public object Convert(object value, Type targetType, object parameter, string language)
        {
            if (!(value is double)) return 0d;
            double progress = (double)value;
            if (TargetContentControl == null) return 0d;
            FrameworkElement targetElement = TargetContentControl.Content as FrameworkElement;
            if (targetElement == null) return 0d;
            double result = 0;
            // Example with Height 80: progress 75 gives 80 × 25 / 50 = 40; progress 50 or lower
            // leaves the result at 0.
            if (progress > 50)
                result = targetElement.Height * ((progress - 50) / 50);
            return result;
        }

        public object ConvertBack(object value, Type targetType, object parameter, string language)
        {
            throw new NotImplementedException();
        }
        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            throw new NotImplementedException();
        }

        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            throw new NotImplementedException();
        }
    }

    /// <summary>
    /// Height that shrinks as progress grows, the part of the content still to be filled.
    /// </summary>
    public class ReverseProgressToHeightConverter : DependencyObject, IValueConverter
    {
        public static readonly DependencyProperty TargetContentControlProperty =
            DependencyProperty.Register("TargetContentControl",
                                        typeof(ContentControl),
                                        typeof(ReverseProgressToHeightConverter),
                                        new PropertyMetadata(null));

        public ContentControl TargetContentControl
        {
            get { return (ContentControl)GetValue(TargetContentControlProperty); }
            set { SetValue(TargetContentControlProperty, value); }
        }

        public object Convert(object value, Type targetType, object parameter, string language)
        {
            // Returns NaN instead of 0 on bad input; bound to a Height, NaN means automatic size
            // rather than a collapsed element.
            if (!(value is double)) return double.NaN;
            double progress = (double)value;
            if (TargetContentControl == null) return double.NaN;
            FrameworkElement targetElement = TargetContentControl.Content as FrameworkElement;
            if (targetElement == null) return double.NaN;
            // Example: progress 30 and Height 200 give 200 × 70 / 100 = 140.
            return targetElement.Height * ((100 - progress) / 100);
        }

        public object ConvertBack(object value, Type targetType, object parameter, string language)
        {
            throw new NotImplementedException();
        }
        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            throw new NotImplementedException();
        }

        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            throw new NotImplementedException();
        }


    }

    /// <summary>
    /// Turns progress into a dash array that draws the first part of a path's stroke, using the
    /// path's measured length.
    /// </summary>
    public class ProgressToStrokeDashArrayConverter : DependencyObject, IValueConverter
    {
        public static readonly DependencyProperty TargetPathProperty =
            DependencyProperty.Register("TargetPath",
                                        typeof(Path),
                                        typeof(ProgressToStrokeDashArrayConverter),
                                        new PropertyMetadata(null));

        public Path TargetPath
        {
            get { return (Path)GetValue(TargetPathProperty); }
            set { SetValue(TargetPathProperty, value); }
        }

        public virtual object Convert(object value, Type targetType, object parameter, string language)
        {
            if (!(value is double)) return null;
            double progress = (double)value;
            if (TargetPath == null) return null;
            double totalLength = GetTotalLength();
            // Example: a path 300 long with StrokeThickness 5 and progress 50 gives 150 / 5 = 30
            // dash units.
            double dashLength = (progress * totalLength / 100) / TargetPath.StrokeThickness;
            // Rounds up at 100 so the dash is at least as long as the whole path in dash units.
            if (progress == 100)
                dashLength = Math.Ceiling(dashLength);
            // One dash, then a gap of double.MaxValue so the pattern never repeats along the rest
            // of the path.
            DoubleCollection dashArray = new DoubleCollection { dashLength, double.MaxValue };
            return dashArray;
        }

        /// <summary>
        /// Adds up the lengths of the first figure's segments, walking from its StartPoint. Returns
        /// 0 when the Data is not a PathGeometry or has no figures.
        /// </summary>
        protected double GetTotalLength()
        {
            PathGeometry pathGeo = TargetPath.Data as PathGeometry;
            if (pathGeo == null) return 0;
            if (!pathGeo.Figures.Any()) return 0;
            PathFigure lineGeo = pathGeo.Figures.FirstOrDefault();
            if (lineGeo == null) return 0;
            double size = 0;
            // 起始的位置
            Point prePoint = lineGeo.StartPoint;
            // Only LineSegment and ArcSegment count; any other segment adds nothing and does not
            // move the previous point.
            foreach (var lineGeoSegment in lineGeo.Segments)
            {
                if (lineGeoSegment is LineSegment)
                {
                    // LineSegment出现的类型应该就是LineSegment,ArcSegment
                    // 直接走就可以得到长度
                    LineSegment lineSeg = lineGeoSegment as LineSegment;
                    if (lineSeg == null) return 0;
                    // 计算长度增量
                    size += Math.Sqrt(Math.Pow(prePoint.X - lineSeg.Point.X, 2) + Math.Pow(prePoint.Y - lineSeg.Point.Y, 2));
                    // 更新判断距离值
                    prePoint = lineSeg.Point;
                }
                else if (lineGeoSegment is ArcSegment)
                {
                    ArcSegment lineSeg = lineGeoSegment as ArcSegment;
                    if (lineSeg == null) return 0;
                    double a = lineSeg.Size.Width;
                    double b = lineSeg.Size.Height;
                    // + 4 * (a - b) 是为了消除椭圆忽胖忽瘦时的误差
                    double all = 2 * Math.PI * b + 4 * (a - b);
                    // 获得direction + point所代表的两点间的距离
                    double length = Math.Sqrt(Math.Pow(prePoint.X - lineSeg.Point.X, 2) + Math.Pow(prePoint.Y - lineSeg.Point.Y, 2));
                    // 计算余弦
                    double angle = 0;
                    // Law of cosines with sides a and b and the chord between the endpoints.
                    // Example: a = b = 50 with a chord of 100 gives c = (2500 + 2500 − 10000) /
                    // 5000 = −1, so the angle is 180°.
                    double c = (Math.Pow(a, 2) + Math.Pow(b, 2) - Math.Pow(length, 2)) / (2 * a * b);
                    angle = Math.Acos(c) * 180 / Math.PI;
                    // That angle's share of the perimeter estimate: for the 180° example, 180 /
                    // 360 × 2π × 50 ≈ 157.08.
                    double incrementSize = angle / 360 * all;
                    size += incrementSize;
                    // 更新判断距离值
                    prePoint = lineSeg.Point;
                }
            }
            return size;
        }
        public virtual object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            throw new NotImplementedException();
        }

        public virtual object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            throw new NotImplementedException();
        }
    }

    /// <summary>
    /// Draws progress on a circle as a run of short dashes separated by equal gaps, instead of one
    /// solid dash.
    /// </summary>
    public class ProgressToCircleStrokeDashArrayConverter : ProgressToStrokeDashArrayConverter
    {
        /// <summary>
        /// Overrides the CultureInfo overload; the string overload is inherited from the base class
        /// and uses the base length calculation.
        /// </summary>
        public override object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo language)
        {
            // Converts any value that System.Convert accepts, so unlike the base class it does not
            // return null for a non-double.
            double dValue = System.Convert.ToDouble(value);
            if (TargetPath == null) return null;
            double totalLength = GetTotalLength();
            // 因为实际的strokethickness比理论值要宽一定的数值 所以要-1
            double dashLength = (dValue * totalLength / 100) / (TargetPath.StrokeThickness - 1);
            DoubleCollection dashArray = new DoubleCollection();
            List<double> dashArrayList = new List<double>();
            // Zero progress gives a zero-length dash and an endless gap, so nothing is drawn.
            if (dValue == 0)
            {
                dashArray.Add(0);
                dashArray.Add(double.MaxValue);
            }
            else
            {
                // Adds one dash and one gap for every started unit of progress, all of the same
                // length, dashLength / dValue / 2.07. Example: dValue 3 runs the loop for i = 0,
                // 1, 2 and adds six entries; 2.5 also runs it three times.
                for (int i = 0; i < dValue; i++)
                {
                    dashArrayList.Add(dashLength / dValue / 2.07);
                    dashArrayList.Add(dashLength / dValue / 2.07);
                }
                // Copies every entry except the last gap, so the pattern ends on a dash and the
                // double.MaxValue gap follows right after it.
                for (int i = 0; i < dashArrayList.Count - 1; i++)
                {
                    dashArray.Add(dashArrayList[i]);
                }
                dashArray.Add(double.MaxValue);
            }
            return dashArray;
        }

        /// <summary>
        /// Hides the base method, so this class's Convert uses it: the length is the circumference
        /// 2π × Height of the last ArcSegment in the first figure, and line segments are ignored.
        /// </summary>
        public double GetTotalLength()
        {
            PathGeometry pathGeo = TargetPath.Data as PathGeometry;
            if (pathGeo == null) return 0;
            if (!pathGeo.Figures.Any()) return 0;
            PathFigure lineGeo = pathGeo.Figures.FirstOrDefault();
            if (lineGeo == null) return 0;
            double size = 0;
            foreach (var lineGeoSegment in lineGeo.Segments)
            {
                if (lineGeoSegment is ArcSegment)
                {
                    ArcSegment lineSeg = lineGeoSegment as ArcSegment;
                    if (lineSeg == null) return 0;
                    double b = lineSeg.Size.Height;
                    double all = 2 * Math.PI * b;
                    size = all;

                }
            }
            return size;
        }
    }

    /// <summary>
    /// Draws the progress part at the end of the path: a gap covering the remaining share comes
    /// first, then the dash.
    /// </summary>
    public class ProgressToReverseCircleStrokeDashArrayConverter : ProgressToStrokeDashArrayConverter
    {
        public override object Convert(object value, Type targetType, object parameter, string language)
        {
            if (!(value is double)) return null;
            double progress = (double)value;
            if (TargetPath == null) return null;

            double totalLength = GetTotalLength();
            totalLength /= TargetPath.StrokeThickness;
            double dashLength = (progress * totalLength / 100);
            double preDashLength = totalLength - dashLength;
            // The leading 0 is an empty dash so the pattern starts with the gap. Example: a
            // circumference of 100 dash units at progress 30 gives a gap of 70, then a dash of 30.
            DoubleCollection dashArray = new DoubleCollection { 0, preDashLength, dashLength, double.MaxValue };
            return dashArray;
        }

        /// <summary>
        /// Hides the base method the same way as the forward circle converter, so this Convert
        /// measures the last arc as a full circle.
        /// </summary>
        public double GetTotalLength()
        {
            PathGeometry pathGeo = TargetPath.Data as PathGeometry;
            if (pathGeo == null) return 0;
            if (!pathGeo.Figures.Any()) return 0;
            PathFigure lineGeo = pathGeo.Figures.FirstOrDefault();
            if (lineGeo == null) return 0;
            double size = 0;
            foreach (var lineGeoSegment in lineGeo.Segments)
            {
                if (lineGeoSegment is ArcSegment)
                {
                    ArcSegment lineSeg = lineGeoSegment as ArcSegment;
                    if (lineSeg == null) return 0;
                    double b = lineSeg.Size.Height;
                    double all = 2 * Math.PI * b;
                    size = all;

                }
            }
            return size;
        }
    }

    /// <summary>
    /// Same layout as the reverse circle converter, but it keeps the base length calculation over
    /// lines and arcs and rounds the dash up at 100.
    /// </summary>
    public class ProgressToStrokeDashArrayConverter2 : ProgressToStrokeDashArrayConverter
    {
        public override object Convert(object value, Type targetType, object parameter, string language)
        {
            if (!(value is double)) return null;
            double progress = (double)value;
            if (TargetPath == null) return null;

            double totalLength = GetTotalLength();
            totalLength /= TargetPath.StrokeThickness;
            double dashLength = (progress * totalLength / 100);
            if (progress == 100)
                dashLength = Math.Ceiling(dashLength);
            double preDashLength = totalLength - dashLength;
            // At 100 the leading gap is about zero, so the whole path is drawn.
            DoubleCollection dashArray = new DoubleCollection { 0, preDashLength, dashLength, double.MaxValue };
            return dashArray;
        }
    }
    /// <summary>
    /// Value will be interpreted in percent, ie from 0 to 100.
    /// </summary>
    public class ProgressWrapper_Process : DependencyObject
    {
        /// <summary>
        /// Registered under its own owner type, so its value is separate from the other wrapper
        /// classes even though the code is the same.
        /// </summary>
        public double Progress
        {
            get { return (double)GetValue(ProgressProperty); }
            set { SetValue(ProgressProperty, value); }
        }

        // Using a DependencyProperty as the backing store for Progress.  This enables animation, styling, binding, etc...
        public static readonly DependencyProperty ProgressProperty =
            DependencyProperty.Register("Progress", typeof(double), typeof(ProgressWrapper_Process), new PropertyMetadata(0.0));
    }

    /// <summary>
    /// Value will be interpreted in percent, ie from 0 to 100.
    /// </summary>
    public class ProgressWrapper_Tempature : DependencyObject
    {

        /// <summary>
        /// Same layout as the other wrappers; its value, with a default of 0.0, belongs only to
        /// instances of this type.
        /// </summary>
        public double Progress
        {
            get { return (double)GetValue(ProgressProperty); }
            set { SetValue(ProgressProperty, value); }
        }

        // Using a DependencyProperty as the backing store for Progress.  This enables animation, styling, binding, etc...
        public static readonly DependencyProperty ProgressProperty =
            DependencyProperty.Register("Progress", typeof(double), typeof(ProgressWrapper_Tempature), new PropertyMetadata(0.0));
    }

    /// <summary>
    /// Value will be interpreted in percent, ie from 0 to 100.
    /// </summary>
    public class ProgressWrapper : DependencyObject
    {

        /// <summary>
        /// General-purpose wrapper that gives a Progress value a dependency property, so it can be
        /// animated or bound and passed to the converters above.
        /// </summary>
        public double Progress
        {
            get { return (double)GetValue(ProgressProperty); }
            set { SetValue(ProgressProperty, value); }
        }

        // Using a DependencyProperty as the backing store for Progress.  This enables animation, styling, binding, etc...
        public static readonly DependencyProperty ProgressProperty =
            DependencyProperty.Register("Progress", typeof(double), typeof(ProgressWrapper), new PropertyMetadata(0.0));
    }
}
