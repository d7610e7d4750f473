/*
 * A singleton WPF view for keyboard lighting that turns control input into "Keyboard/Ctrl"
 * messages sent through the shared LightViewModel. Choosing an effect fills the direction list.
 * Setting its first direction sends the effect at once. The effect carries the current colour
 * slots, brightness and speed. A colour picker fills seven colour slots in turn. Clicking a slot
 * highlights it and passes its brush to the keyboard control. The power image toggles the model's
 * switch flag and sends a power command.
 */
#pragma warning disable

using GamingCenterU.Views;
using LiveCharts;
using LiveCharts.Wpf;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Media.Animation;
using System.Windows.Shapes;
using UWP_Refactor;
using UWP_Refactor.Models;
using UWP_Refactor.ViewModels;

namespace ControlCenter_PRIDARA.Views_Pridara
{
    /// <summary>
    /// LightView.xaml 的交互逻辑
    /// </summary>
    public partial class LightView : ContentControl
    {
        /// <summary>
        /// Built during type initialization; with the private constructor, CreateInstance hands
        /// every caller this same view and view model.
        /// </summary>
        static readonly LightView _LightView = new LightView();

        public static LightView CreateInstance
        {
            get
            {
                return _LightView;
            }
        }

        const string keyBoardTopic = "Keyboard/Ctrl";

        public void Reflash()
        {
            // Clearing and restoring each Image's DataContext makes its bindings re-evaluate
            // against the same object. An exception on one image is caught so the loop still
            // reaches the rest.
            var allImages = UWP_Refactor.Utility.FindVisualChildList<Image>(this);

            foreach (var item in allImages)
            {
                try
                {
                    var fileName = item.Source.ToString().Split('/').Last();
                    object data = item.DataContext;
                    item.DataContext = null;
                    item.DataContext = data;
                }
                catch (Exception ex)
                {
                }
            }
        }

        string CurrentPage = "KeboardLightView";

        /// <summary>
        /// Shared singleton; it is also this view's DataContext and the path for every message sent
        /// from here.
        /// </summary>
        private LightViewModel viewModel = LightViewModel.CreateInstance;

        /// <summary>
        /// Index of the colour slot the next picked colour will fill, kept between 0 and 6; a value
        /// of -1 or 7 or more makes the picker handler ignore picks.
        /// </summary>
        private int ColorStartIndex = 0;
        /// <summary>
        /// Brush of the slot most recently clicked in Ellipse_PointerPressed.
        /// </summary>
        private SolidColorBrush lastPickColor = null;
        private MyKeyBoard LightingKeboardStatus = null;
        private LightView()
        {
            InitializeComponent();

            // The view model gets this view's Dispatcher before any other setup here touches it.
            viewModel.dispatcher = this.Dispatcher;

            this.DataContext = viewModel;
            // Only chooses the page name from Keyboard_IsRgbKeyboard; the effect list is filled
            // next from the view model.
            InitlizeRGBKeyboardPage();
            InitlizeEffectCombox();
        }

        void InitlizeDirectionCombox()
        {

        }

        void InitlizeEffectCombox()
        {
            var items = viewModel.GetEffectList();
            LightEffectCombox.Items.Clear();
            foreach (var item in items)
            {
                LightEffectCombox.Items.Add(item.ToString());
            }

        }

        private void LightEffectCombox_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            ComboBox senders = sender as ComboBox;
            // The direction list depends on the chosen effect, so it is rebuilt on every effect
            // change.
            var items = viewModel.GetDirectionList(senders.SelectedItem.ToString());
            DirectionCombox.Items.Clear();
            foreach (var item in items)
            {
                DirectionCombox.Items.Add(item.ToString());
            }
            // Selecting index 0 raises DirectionCombox_SelectionChanged, which sends the effect
            // right away with the first direction.
            DirectionCombox.SelectedIndex = 0;
        }


        private async void setEffect(MyKeyBoard EffectItem, List<RGB_S> colorlist, string direction, int bright, int speed)
        {
            MyKeyBoard LightingKeboardStatus = new MyKeyBoard();

            // Nothing is sent for a null effect. Brightness and speed go out as strings. NOT_SAVE
            // is sent as nv_save on every call. The colour buffer is marked circular, and its
            // block count equals the number of slots.
            if (EffectItem != null)
            {
                LightingKeboardStatus.mode = EffectItem.mode;
                LightingKeboardStatus.effect = EffectItem.effect.ToString();
                LightingKeboardStatus.function = MyKeyBoardCmd.SetEffectALL;
                LightingKeboardStatus.light = bright.ToString();
                LightingKeboardStatus.speed = speed.ToString();
                LightingKeboardStatus.direction = direction;
                LightingKeboardStatus.nv_save = RGBKB_NV_SAVE.NOT_SAVE.ToString();
                LightingKeboardStatus.color = new color()
                {
                    isCircular = true,
                    ColorBlocks = colorlist.Count,
                    ColorBuffer = colorlist.ToArray()
                };


                viewModel.SendTopicToServer(keyBoardTopic, LightingKeboardStatus);

            }
        }

        private void setEffectFinally(string whosCall)
        {
            MyKeyBoard currentLightEffect = new MyKeyBoard();
            currentLightEffect.mode = RGBKB_Mode.Lighting.ToString();
            // Mode is always Lighting here; the effect name is the combo box text as shown.
            currentLightEffect.effect = LightEffectCombox.SelectedItem.ToString();

            // Throws if either combo box has no selection or a slider value cannot be converted to
            // Int32.
            setEffect(currentLightEffect, GetColorList(), DirectionCombox.SelectedItem.ToString(), Convert.ToInt32(Bright.Value), Convert.ToInt32(Speed.Value)) ;
        }

        private List<RGB_S> GetColorList()
        {
            // Emits one RGB_S per ColorSelector child in visual order with IDs 0, 1, 2...; every
            // child must be a Rectangle filled with a SolidColorBrush or the cast fails.
            List<RGB_S> colors = new List<RGB_S>();
            uint id = 0;
            foreach (var item in ColorSelector.Children)
            {
                var rec = item as Rectangle;

                var brush = (SolidColorBrush)rec.Fill;

                colors.Add(new RGB_S() { ID = id, R = brush.Color.R, G = brush.Color.G, B = brush.Color.B });
                id++;
            }

            return colors;
        }

        private void InitlizeRGBKeyboardPage()
        {
            //RGB键盘 
            if (viewModel.Keyboard_IsRgbKeyboard)
            {
                CurrentPage = "KeboardLightView";
            }
            //灯条
            else
            {
                CurrentPage = "LightbarView";
            }
        }



        // ui event
        private void Text_PointerPressed(object sender, MouseButtonEventArgs e)
        {
            try
            {

            }
            catch
            {

            }
            finally
            {
            }
        }


        private void SetMenuImage(object item, bool enable, string LR)
        {

        }

        private void Page_Loaded(object sender, RoutedEventArgs e)
        {
        }

        private void ContentControl_Unloaded(object sender, RoutedEventArgs e)
        {

            GC.Collect();
        }


        private async void Ellipse_PointerPressed(object sender, MouseButtonEventArgs e)
        {
            Rectangle ellipse = sender as Rectangle;
            if (ellipse != null)
            {
                // Only a rectangle inside a StackPanel gets the highlight. All slots get a
                // transparent stroke, then the clicked one gets an opaque white stroke.
                StackPanel rootPanel = ellipse.Parent as StackPanel;
                if (rootPanel != null)
                {
                    foreach (var item in ColorSelector.Children)
                    {
                        if (item is Rectangle)
                        {
                            var reflashEllisp = item as Rectangle;
                            reflashEllisp.Stroke = new SolidColorBrush()
                            {
                                Color = Color.FromArgb(0, 0, 0, 0)
                            };
                        }

                    }
                    ellipse.Stroke = new SolidColorBrush()
                    {
                        Color = Color.FromArgb(255, 255, 255, 255)
                    };
                }
                // The colour is handed on and stored even when the highlight step was skipped.
                KeyBoardUserControl.SetSelectColor(ellipse.Fill as SolidColorBrush);
                lastPickColor = ellipse.Fill as SolidColorBrush;
            }
        }

        private void Reflash_PointerPressed(object sender, MouseButtonEventArgs e)
        {
        }

        private void Bright_GotFocus(object sender, RoutedEventArgs e)
        {


        }
        private void Bright_LostFocus(object sender, RoutedEventArgs e)
        {


        }


        private void bright_ValueChanged(object sender, RoutedPropertyChangedEventArgs<double> e)
        {

        }







        private void Bright_MouseLeave(object sender, MouseEventArgs e)
        {

        }

        private void Speed_LostFocus(object sender, MouseEventArgs e)
        {

        }



        private void Speed_GotFocus(object sender, MouseEventArgs e)
        {


        }

        private void Speed_ValueChanged(object sender, RoutedPropertyChangedEventArgs<double> e)
        {

        }

        private void Bright_MouseEnter(object sender, MouseEventArgs e)
        {

        }

        private void PowerSwitch_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            try
            {
                Image sss = sender as Image;
                if (sss != null)
                {

                    // The flag is flipped before the message is built, so powerstatus carries the
                    // new state: 1 for on, 0 for off.
                    viewModel.KEYBOARDSwitch = !viewModel.KEYBOARDSwitch;
                    MyKeyBoard _KEYBOARDSwitch = new MyKeyBoard();
                    _KEYBOARDSwitch.powerstatus = viewModel.KEYBOARDSwitch ? 1 : 0;
                    _KEYBOARDSwitch.function = MyKeyBoardCmd.SetPower;
                    viewModel.SendTopicToServer(keyBoardTopic, _KEYBOARDSwitch);
                }
            }
            catch (Exception)
            { }
            finally
            { }
        }


        private async void ColorPicker_SelectedColorChanged(object sender, SolidColorBrush color)
        {
            if (ColorSelector != null)
            {
                // Indexing below assumes ColorSelector holds at least seven Rectangle children.
                if (ColorStartIndex == -1) return;

                if (ColorStartIndex >= 7) return;

                var ellipse = ColorSelector.Children[ColorStartIndex] as Rectangle;
                ellipse.Fill = color;

                // Advancing moves the white stroke to the next slot, so the user sees where the
                // following pick lands.
                ColorStartIndex++;
                if (ColorStartIndex < 7)
                {

                    foreach (var item in ColorSelector.Children)
                    {
                        var reflashEllisp = item as Rectangle;
                        reflashEllisp.Stroke = new SolidColorBrush()
                        {
                            Color = Color.FromArgb(0, 0, 0, 0)
                        };
                    }
                    var Nextellipse = ColorSelector.Children[ColorStartIndex] as Rectangle;
                    Nextellipse.Stroke = new SolidColorBrush()
                    {
                        Color = Color.FromArgb(255, 255, 255, 255)
                    };
                }

                // Wraps around: with the index at 6, a pick fills slot 6 and makes it 7. This
                // branch then highlights slot 0 and resets the index to 0, so the eighth pick
                // overwrites slot 0.
                if (ColorStartIndex == 7)
                {
                    foreach (var item in ColorSelector.Children)
                    {
                        var reflashEllisp = item as Rectangle;
                        SolidColorBrush _brush = new SolidColorBrush();
                        if (item.Equals(ColorSelector.Children[0]))
                        {
                            _brush.Color = Color.FromArgb(255, 255, 255, 255);
                        }
                        else
                        {
                            _brush.Color = Color.FromArgb(0, 0, 0, 0);
                        }
                        reflashEllisp.Stroke = _brush;
                    }
                    ColorStartIndex = 0;
                }
            }
        }




        private void Image_PointerPressed(object sender, MouseButtonEventArgs e)
        {
        }



        private void DirectionCombox_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // Clearing the items during an effect change can leave SelectedItem null; the check
            // keeps that from sending an effect.
            ComboBox senders = sender as ComboBox;

            if (senders.SelectedItem != null)
                setEffectFinally("Direction");
        }
    }
}
