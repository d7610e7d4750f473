/*
 * Provides the light bar page as a single shared view bound to the shared light view model, and
 * hands that model this view's Dispatcher. Each switch handler first flips a flag on the view
 * model and then sends a matching action on "MyRgbLightbar/Control". Slider changes are sent only
 * while the mouse is over a slider, and their action name is the slider's name, with "_DC" added
 * when the model reports no AC power. Loading the page asks for keyboard status on a separate
 * topic.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using UWP_Refactor.Models;
using UWP_Refactor.ViewModels;

namespace ControlCenter_PRIDARA.Views_Pridara
{
    /// <summary>
    /// LightbarView.xaml 的互動邏輯
    /// </summary>
    public partial class LightbarView : ContentControl
    {
      
        private LightViewModel viewModel = LightViewModel.CreateInstance;

        /// <summary>
        /// Built once, on first use of the type; CreateInstance always returns this same view.
        /// </summary>
        private static readonly LightbarView _LightbarView = new LightbarView();

        public static LightbarView CreateInstance
        {
            get { return _LightbarView; }
        }

        /// <summary>
        /// Last light bar status received; it stays null until a status message arrives.
        /// </summary>
        private MyLightBar LightBarStatus = null;
        private const string lighBarTopic = "MyRgbLightbar/Control";
        private const string keyboardTopic = "Keyboard/Ctrl";

        /// <summary>
        /// True only while the mouse is over a slider; it decides whether slider value changes are
        /// sent.
        /// </summary>
        private bool bSliderFocus = false;

        private LightbarView()
        {
            InitializeComponent();
            
            // Gives the view model the Dispatcher of the thread that built this view.
            viewModel.dispatcher = this.Dispatcher;
            this.DataContext = viewModel;
        }
        public LightViewModel ViewModel
        {
            get { return viewModel; }
        }

        /// <summary>
        /// Keeps the payload only when the sender is the string "MyRgbLightbar/Status"; a payload
        /// that is not a MyLightBar is ignored.
        /// </summary>
        private async void LightBarDataChange(object sender, object v)
        {
            var arret = sender as string;
            if (arret is "MyRgbLightbar/Status")
            {
                try
                {
                    LightBarStatus = (MyLightBar)v;
                }
                catch (Exception)
                {

                }
            }
        }

        private void WelcomeSwitchGrid_PointerPressed(object sender, RoutedEventArgs e)
        {
            var btn = sender as CheckBox;
            if (btn != null)
            {
                // The flag is flipped first, so the action sent matches the new state: turning it
                // on sends COLORFUL_ON.
                viewModel.COLORFULSwitch = !viewModel.COLORFULSwitch;
                var action = "COLORFUL_OFF";
                if (viewModel.COLORFULSwitch)
                    action = "COLORFUL_ON";
                else
                    action = "COLORFUL_OFF";

                viewModel.SendTopicToServer(lighBarTopic, new { Action = action });
            }
        }

        private async void PowerSwitch_PointerPressed(object sender, MouseButtonEventArgs e)
        {
            try
            {

                var btn = sender as Image;
                if (btn != null)
                {
                    // Flips the power flag and then sends POWER_ON or POWER_OFF to match the new
                    // state.
                    viewModel.LightBarSwitch = !viewModel.LightBarSwitch;
                    var action = viewModel.LightBarSwitch ? "POWER_ON" : "POWER_OFF";
                    viewModel.SendTopicToServer(lighBarTopic, new { Action = action });
                }
            }
            catch (Exception)
            {
            }

        }
        private void BreathingSwitchGrid_PointerPressed(object sender, RoutedEventArgs e)
        {
            var btn = sender as CheckBox;
            if (btn != null)
            {
                viewModel.BreathingLightSwitch = !viewModel.BreathingLightSwitch;
                // The same BREATHINGLIGHT action is sent whether the local flag turns on or off.
                viewModel.SendTopicToServer(lighBarTopic, new { Action = "BREATHINGLIGHT" });
            }
        }

        private void Rslider_ValueChanged(object sender, RoutedPropertyChangedEventArgs<double> e)
        {
            var slider = sender as Slider;
            if (slider != null)
            {
                // ValueChanged fires for every change, including changes made by bindings. The
                // focus flag means only changes made while the pointer is over the slider reach
                // the server.
                if (bSliderFocus)
                {
                    // For example, a slider named "Bright" set to 42.6 sends Action "Bright" with
                    // Value 43 on AC power, and "Bright_DC" otherwise.
                    if (ViewModel.ACLineStatus)
                        viewModel.SendTopicToServer(lighBarTopic, new { Action = slider.Name, Value = Convert.ToInt32(slider.Value) });
                    else
                        viewModel.SendTopicToServer(lighBarTopic, new { Action = slider.Name + "_DC", Value = Convert.ToInt32(slider.Value) });
                }
            }
        }
        private void Page_Loaded(object sender, RoutedEventArgs e)
        {
            // Asks for keyboard status on every load, not just the first one.
            ViewModel.SendTopicToServer(keyboardTopic, new { Action = "GETSTATUS" });
        }

        private void ContentControl_Unloaded(object sender, RoutedEventArgs e)
        {
            GC.Collect();
        }

        private void Default_PointerPressed(object sender, MouseButtonEventArgs e)
        {
            // Sends the DEFAULT light bar action by its enum name.
            viewModel.SendTopicToServer(lighBarTopic, new { Action = UWP_Refactor.Models.LightBarAction.DEFAULT.ToString() });
        }
        private void slider_MouseEnter(object sender, MouseEventArgs e)
        {
            bSliderFocus = true;
        }

        private void slider_MouseLeave(object sender, MouseEventArgs e)
        {
            bSliderFocus = false;
        }
    }
}
