/*
 * Code-behind for a settings panel with six sliders (brightness, colour temperature, contrast,
 * red, green, blue). The sliders mirror six double dependency properties, and user changes are
 * sent to the server through the shared SettingViewModel. Values set from outside flow through the
 * property-changed callbacks into the sliders, and a value of 256 for contrast or a colour channel
 * hides that row instead. Slider moves are sent only while GridFocus is true; the handler then
 * rounds all six sliders, writes them back to the properties and publishes them on the
 * "Setting/Control" topic. The reset button publishes a recovery message derived from the
 * control's Name.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using UWP_Refactor.ViewModels;
using System.Runtime.CompilerServices;

namespace GamingCenterU.Views.SettingView_ColorUserControlView
{
    /// <summary>
    /// DisplayFeatureColorUserControl.xaml 的互動邏輯
    /// </summary>
    public partial class DisplayFeatureColorUserControl : UserControl
    {
        /// <summary>
        /// Topic used for both the value message and the recovery message.
        /// </summary>
        private const string settingContrlsTopic = "Setting/Control";
        /// <summary>
        /// Sentinel compared exactly with the incoming value; only contrast and the three colour
        /// channels honour it, while brightness and colour temperature always go to their sliders.
        /// </summary>
        private static Double NotVisibleValue = 256.0;
        /// <summary>
        /// Each property defaults to 50.0 and registers a callback that copies new values into its
        /// slider; the registered name matches the CLR wrapper below so XAML bindings resolve.
        /// </summary>
        public static readonly DependencyProperty BrightnessProperty =
            DependencyProperty.Register("Brightness", typeof(double),
                typeof(DisplayFeatureColorUserControl),
            new PropertyMetadata(50.0, new PropertyChangedCallback(OnBrightnessPropertyChanged)));

        public static readonly DependencyProperty ColorTempProperty =
           DependencyProperty.Register("ColorTemp", typeof(double),
               typeof(DisplayFeatureColorUserControl),
           new PropertyMetadata(50.0, new PropertyChangedCallback(OnColorTempPropertyChanged)));

        public static readonly DependencyProperty ContrastProperty =
           DependencyProperty.Register("Contrast", typeof(double),
               typeof(DisplayFeatureColorUserControl),
           new PropertyMetadata(50.0, new PropertyChangedCallback(OnContrastPropertyChanged)));

        public static readonly DependencyProperty RedProperty =
           DependencyProperty.Register("Red", typeof(double),
               typeof(DisplayFeatureColorUserControl),
           new PropertyMetadata(50.0, new PropertyChangedCallback(OnRedPropertyChanged)));

        public static readonly DependencyProperty GreenProperty =
           DependencyProperty.Register("Green", typeof(double),
               typeof(DisplayFeatureColorUserControl),
           new PropertyMetadata(50.0, new PropertyChangedCallback(OnGreenPropertyChanged)));

        public static readonly DependencyProperty BlueProperty =
           DependencyProperty.Register("Blue", typeof(double),
               typeof(DisplayFeatureColorUserControl),
           new PropertyMetadata(50.0, new PropertyChangedCallback(OnBluePropertyChanged)));

        public Double Brightness
        {
            get { return (Double)GetValue(BrightnessProperty); }
            set { SetValue(BrightnessProperty, value); }
        }
        public Double ColorTemp
        {
            get { return (Double)GetValue(ColorTempProperty); }
            set { SetValue(ColorTempProperty, value); }
        }
        public Double Contrast
        {
            get { return (Double)GetValue(ContrastProperty); }
            set { SetValue(ContrastProperty, value); }
        }
        public Double Red
        {
            get { return (Double)GetValue(RedProperty); }
            set { SetValue(RedProperty, value); }
        }
        public Double Green
        {
            get { return (Double)GetValue(GreenProperty); }
            set { SetValue(GreenProperty, value); }
        }
        public Double Blue
        {
            get { return (Double)GetValue(BlueProperty); }
            set { SetValue(BlueProperty, value); }
        }

        private SettingViewModel viewModel = SettingViewModel.CreateInstance;
        /// <summary>
        /// Set true on focus or pointer entry and false on focus loss or pointer exit, whichever
        /// happened last; gates Slider_ValueChanged so changes made while it is false are not sent.
        /// </summary>
        private Boolean GridFocus = false;

        public DisplayFeatureColorUserControl()
        {
            InitializeComponent();
            // Every instance binds to the one SettingViewModel from CreateInstance, the same
            // object used to send messages.
            this.DataContext = viewModel;
        }

        private static void OnBrightnessPropertyChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            DisplayFeatureColorUserControl c = d as DisplayFeatureColorUserControl;
            if (c != null)
            {
                if (c != null)
                {
                    // Setting Value raises Slider_ValueChanged, which sends only when GridFocus is
                    // true.
                    c.BrightSlider.Value = Convert.ToDouble(e.NewValue);
                }
            }
        }
        private static void OnColorTempPropertyChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            DisplayFeatureColorUserControl c = d as DisplayFeatureColorUserControl;
            if (c != null)
            {
                if (c != null)
                {
                    c.ColorTempSlider.Value = Convert.ToDouble(e.NewValue);
                }
            }
        }
        private static void OnContrastPropertyChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            DisplayFeatureColorUserControl c = d as DisplayFeatureColorUserControl;
            if (c != null)
            {
                if (c != null)
                {
                    Double value = Convert.ToDouble(e.NewValue);
                    // Example: binding Contrast to 256 collapses ContrastGrid and leaves the
                    // slider at its prior value; a later ordinary value updates the slider, but
                    // nothing here makes the grid visible again.
                    if (value != NotVisibleValue)
                        c.ContrastSlider.Value = value;
                    else
                        c.ContrastGrid.Visibility = Visibility.Collapsed;
                }
            }
        }
        private static void OnRedPropertyChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            DisplayFeatureColorUserControl c = d as DisplayFeatureColorUserControl;
            if (c != null)
            {
                if (c != null)
                {
                    Double value = Convert.ToDouble(e.NewValue);
                    if (value != NotVisibleValue)
                        c.RedSlider.Value = value;
                    else
                        c.RedGrid.Visibility = Visibility.Collapsed;
                }
            }
        }
        private static void OnGreenPropertyChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            DisplayFeatureColorUserControl c = d as DisplayFeatureColorUserControl;
            if (c != null)
            {
                if (c != null)
                {
                    Double value = Convert.ToDouble(e.NewValue);
                    if (value != NotVisibleValue)
                        c.GreenSlider.Value = value;
                    else
                        c.GreenGrid.Visibility = Visibility.Collapsed;
                }
            }
        }
        private static void OnBluePropertyChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            DisplayFeatureColorUserControl c = d as DisplayFeatureColorUserControl;
            if (c != null)
            {
                if (c != null)
                {
                    Double value = Convert.ToDouble(e.NewValue);
                    if (value != NotVisibleValue)
                        c.BlueSlider.Value = value;
                    else
                        c.BlueGrid.Visibility = Visibility.Collapsed;
                }
            }
        }

        private void UserControl_GotFocus(object sender, RoutedEventArgs e)
        {
            GridFocus = true;
        }

        private void UserControl_LostFocus(object sender, RoutedEventArgs e)
        {
            GridFocus = false;
        }

        private void UserControl_PointerEntered(object sender, MouseEventArgs e)
        {
            GridFocus = true;
        }

        private void UserControl_PointerExited(object sender, MouseEventArgs e)
        {
            GridFocus = false;
        }

        private void CloseForm_PointerPressed(object sender, MouseButtonEventArgs e)
        {
            // Hides only this control; its values and bindings stay as they are.
            Visibility = Visibility.Collapsed;
        }

        private void DefaultColor_PointerPressed(object sender, MouseButtonEventArgs e)
        {
            try
            {
                // Example: a control named "BRIGHT_VALUE" sends Name "BRIGHT_RECOVERY", and a name
                // without "VALUE" is sent unchanged; any exception from building or sending is
                // swallowed, so a failed reset gives no feedback.
                dynamic msg = new { Name = Name.Replace("VALUE", "RECOVERY") };
                viewModel.SendTopicToServer(settingContrlsTopic, msg);
            }
            catch (Exception)
            {
            }
        }

        private void Slider_ValueChanged(object sender, RoutedPropertyChangedEventArgs<double> e)
        {
            if (GridFocus)
            {
                Slider slider = sender as Slider;
                // All six sliders are read, not just the sender, so each message carries the full
                // set. Convert.ToInt32 rounds to nearest with ties to even, so 49.5 becomes 50 and
                // 50.5 also becomes 50; writing the rounded value back runs the callback, which
                // snaps the slider to it.
                Brightness = Convert.ToInt32(BrightSlider.Value);
                ColorTemp = Convert.ToInt32(ColorTempSlider.Value);
                Contrast = Convert.ToInt32(ContrastSlider.Value);
                Red = Convert.ToInt32(RedSlider.Value);
                Green = Convert.ToInt32(GreenSlider.Value);
                Blue = Convert.ToInt32(BlueSlider.Value);
                // Anonymous object whose values are strings of the rounded numbers, e.g. "50";
                // Name tells the server which panel sent it.
                dynamic msg = new
                {
                    Name,
                    Brightness = Brightness.ToString(),
                    ColorTemp = ColorTemp.ToString(),
                    Contrast = Contrast.ToString(),
                    Red = Red.ToString(),
                    Green = Green.ToString(),
                    Blue = Blue.ToString()
                };
                viewModel.SendTopicToServer(settingContrlsTopic, msg);
            }
        }
    }
}
