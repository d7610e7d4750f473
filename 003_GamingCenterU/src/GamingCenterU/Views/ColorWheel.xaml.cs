/*
 * A circular hue/saturation picker. A left click is read in the canvas's own coordinates and
 * turned into a colour at full brightness. Hue comes from the click's angle around the centre and
 * saturation from its distance. The canvas is then rotated so the picked point sits directly below
 * the centre, and the colour is sent to OnSelectColorProperty subscribers. WheelWidth and
 * WheelHeight resize the control and canvas together and keep the rotation pivot in the middle.
 */
using GamingCenterU.Views.LightView_SubView.ColorPicker;
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;

namespace GamingCenterU.Views
{
    /// <summary>
    /// ColorWheel
    /// </summary>
    public partial class ColorWheel : UserControl
    {
        private SolidColorBrush _SelectColor;

        /// <summary>
        /// Handlers of OnSelectColorProperty receive a new brush after each left click.
        /// </summary>
        public delegate void SelectColorProperty(object sender, SolidColorBrush color);
        public event SelectColorProperty OnSelectColorProperty;

        public delegate void MoveingColorProperty(object sender, SolidColorBrush color);
        public event MoveingColorProperty OnMovingColorProperty;

        public int WheelWidth
        {
            get { return (int)GetValue(WheelWidthProperty); }
            set { SetValue(WheelWidthProperty, value); }
        }
        public static readonly DependencyProperty WheelWidthProperty = DependencyProperty.Register("WheelWidth", typeof(int), typeof(ColorWheel), new PropertyMetadata(480, new PropertyChangedCallback(OnWheelWidthPropertyChanged)));

        public int WheelHeight
        {
            get { return (int)GetValue(WheelHeightProperty); }
            set { SetValue(WheelHeightProperty, value); }
        }
        public static readonly DependencyProperty WheelHeightProperty = DependencyProperty.Register("WheelHeight", typeof(int), typeof(ColorWheel), new PropertyMetadata(480, new PropertyChangedCallback(OnWheelHeightPropertyChanged)));

        /// <summary>
        /// Keeps the control and canvas widths equal to WheelWidth and moves the rotation pivot to
        /// half of it, so the wheel turns about its centre; for example, 480 gives CenterX 240. The
        /// cast expects canv1's RenderTransform to be a RotateTransform.
        /// </summary>
        public static void OnWheelWidthPropertyChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            var colorWheel = (ColorWheel)d;
            colorWheel.Width = Convert.ToInt32(e.NewValue);

            var canv1 = colorWheel.canv1;
            canv1.Width = Convert.ToInt32(e.NewValue);
            ((RotateTransform)canv1.RenderTransform).CenterX = Convert.ToDouble(e.NewValue) / 2.0;
        }
        /// <summary>
        /// Keeps the control and canvas heights equal to WheelHeight and moves the rotation pivot
        /// to half of it, for example 480 giving CenterY 240.
        /// </summary>
        public static void OnWheelHeightPropertyChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            var colorWheel = (ColorWheel)d;
            colorWheel.Height = Convert.ToInt32(e.NewValue);

            var canv1 = colorWheel.canv1;
            canv1.Height = Convert.ToInt32(e.NewValue);
            ((RotateTransform)canv1.RenderTransform).CenterY = Convert.ToDouble(e.NewValue) / 2.0;
        }

        /// <summary>
        /// Absolute rotation in degrees computed by the latest click and applied to the canvas
        /// afterwards. It is not cumulative.
        /// </summary>
        private double angleAdjuse = 0;
        // 漸層色的圓形調色盤
        // Color wheel
        public ColorWheel()
        {
            InitializeComponent();
        }

        private void ColorPicker_MouseLeftButtonDown(object sender, System.Windows.Input.MouseButtonEventArgs e)
        {
            // Half the width serves as the radius for both axes when measuring from the centre.
            double halfWidth = canv1.ActualWidth / 2;
            Color selectedColor = ColorFromMousePosition(e.GetPosition(canv1), halfWidth);

            ((RotateTransform)canv1.RenderTransform).Angle = angleAdjuse;
            // The brush is raised only when at least one handler is attached.
            if (OnSelectColorProperty != null)
            {
                OnSelectColorProperty(this, new SolidColorBrush(selectedColor));
            }
        }
        /// <summary>
        /// Measures the point from the centre and takes its angle with Atan2. Because screen Y
        /// grows downward, 0° is to the right and 90° is straight down. The method sets angleAdjuse
        /// to 90 minus that angle, so a click to the right (0°) yields a 90° turn that brings it to
        /// the bottom.
        /// </summary>
        private Color ColorFromMousePosition(Point mousePos, double radius)
        {
            //依X偏移修正
            double x = mousePos.X - radius;
            //依Y偏移修正
            double y = mousePos.Y - radius;

            //atan2傳回 -pi 至 pi 的值
            double angleRadians = Math.Atan2(y, x);
            //轉度
            double angleDegrees = angleRadians * 180 / Math.PI;
            //調整 保證為正
            if (angleDegrees < 0)
            {
                // Maps the negative half onto 0..360; for example, -90 (straight up) becomes 270.
                angleDegrees = 360 + angleDegrees;
            }
            //當前角度偏移修正
            angleAdjuse = 90 - angleDegrees;

            // Scaling by 1.2 makes the outer sixth fully saturated. With a radius of 240, a
            // distance of 100 gives 0.5, and 200 or more gives 1.
            double saturation = Math.Min(Math.Sqrt(x * x + y * y) / radius * 1.2, 1);

            //總結 通過 角度,飽和度,亮度 三參數取得 hsv 色彩
            ColorUtil.HsvToRgb(angleDegrees, saturation, 1, out byte R, out byte G, out byte B);
            return Color.FromRgb(R, G, B);
        }

        private void ColorPicker_MouseMove(object sender, MouseEventArgs e)
        {
        }
    }
}
