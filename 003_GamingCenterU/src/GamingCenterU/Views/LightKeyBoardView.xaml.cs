/*
 * Runs the user-mode lighting panel: a row of colour swatch rectangles in ColorSelector is
 * restored from a saved RGB_S list on construction, and a clicked swatch's brush is sent to
 * KeyBoardUserControl. GetColorList turns the swatch fills back into RGB_S entries, which are
 * saved under one settings key after a palette reset or after each colour-picker choice. Picker
 * choices fill swatches one after another from ColorStartIndex, moving the white outline to the
 * next slot and wrapping to slot 0 after index 6.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Shapes;
using UWP_Refactor.Helpers;
using UWP_Refactor.Models;
using UWP_Refactor.ViewModels;
using System.Collections.Generic;
using UWP_Refactor.Services;
using System.Linq;
using System.Windows.Input;

namespace GamingCenterU.Views
{
    public sealed partial class LightKeyBoardView : UserControl
    {
        /// <summary>
        /// 数据绑定
        /// </summary>
        LightViewModel viewModel = LightViewModel.CreateInstance;
        /// <summary>
        /// Set to the brush of the swatch last clicked.
        /// </summary>
        SolidColorBrush lastPickColor = null;
        /// <summary>
        /// Settings key for both the read in InitializeKeyborad and every save, so restore and save
        /// always refer to the same stored list.
        /// </summary>
        string _SaveCustomerColorCmd = "LocalUserModeColorList";
        //颜色切换起始索引
        int ColorStartIndex = 0;

        public LightKeyBoardView()
        {
            this.InitializeComponent();
            // The view binds to the shared LightViewModel instance rather than its own copy.
            this.DataContext = viewModel;
            //初始化键盘
            this.InitializeKeyborad();
        }

        public void SetBrightness(int Brightness)
        {
            // Brightness is passed through unchanged to the keyboard control.
            KeyBoardUserControl.SetUserModeBright(Brightness);
        }

        public void UserModeSwitch(bool swtich)
        {
            // Disabling the whole control blocks input to the swatches, the refresh button and the
            // picker together.
            IsEnabled = swtich;
        }

        /// <summary>
        /// 初始化键盘
        /// </summary>
        private async void InitializeKeyborad()
        {
            //读取本地保存的用户色表
            var ColorList = await SettingsStorageExtensions.ReadAsync<List<RGB_S>>(_SaveCustomerColorCmd);
            //替换前面的颜色选取
            if (ColorList != null)
            {
                // The nth child takes the nth saved entry, so the saved list must hold at least as
                // many entries as ColorSelector has children, and every child must be a Rectangle.
                int index = 0;
                foreach (var color in ColorSelector.Children)
                {
                    var currentColor = ColorList[index];
                    Rectangle elisp = color as Rectangle;
                    // Alpha is forced opaque and each saved component is cast to byte, e.g. R=255,
                    // G=165, B=0 gives an opaque orange fill.
                    SolidColorBrush brush = new SolidColorBrush(new Color { A = 0xff, R = (byte)currentColor.R, G = (byte)currentColor.G, B = (byte)currentColor.B });
                    elisp.Fill = brush;
                    index++;
                }
            }
        }

        /// <summary>
        /// 获取颜色列表
        /// </summary>
        /// <returns></returns>
        private List<RGB_S> GetColorList()
        {
            var RGBList = new List<RGB_S>();
            // ID is the swatch's position in ColorSelector, starting at 0.
            uint index = 0;
            foreach (var color in ColorSelector.Children)
            {
                Rectangle elisp = color as Rectangle;
                // Each Fill must be a SolidColorBrush, which is the only brush type the
                // fill-setting code here assigns.
                SolidColorBrush colorList = (SolidColorBrush)elisp.Fill;
                RGBList.Add(new RGB_S { ID = index, R = colorList.Color.R, G = colorList.Color.G, B = colorList.Color.B });
                index++;
            }
            return RGBList;
        }

        /// <summary>
        /// 颜色选择事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private async void Ellipse_PointerPressed(object sender, MouseButtonEventArgs e)
        {
            Rectangle ellipse = sender as Rectangle;
            if (ellipse != null)
            {
                //必须要更换外边框，否则会出现一个白色的物体在按钮上面
                var rootPanel = ellipse.Parent as StackPanel;
                // The outline only moves when the swatch sits in a StackPanel; the colour is still
                // forwarded below either way.
                if (rootPanel != null)
                {
                    foreach (var item in ColorSelector.Children)
                    {
                        if (item is Rectangle)
                        {
                            Rectangle reflashEllisp = item as Rectangle;
                            SolidColorBrush brush1 = new SolidColorBrush();
                            // A fully transparent stroke clears the highlight from every swatch
                            // before the clicked one gets a white outline.
                            brush1.Color = Color.FromArgb(0, 0, 0, 0);
                            reflashEllisp.Stroke = brush1;
                        }
                    }
                    SolidColorBrush brush = new SolidColorBrush();
                    brush.Color = Color.FromArgb(255, 255, 255, 255);
                    ellipse.Stroke = brush;
                }


                // The same brush object goes to the keyboard control and into lastPickColor.
                KeyBoardUserControl.SetSelectColor((SolidColorBrush)ellipse.Fill);
                lastPickColor = (SolidColorBrush)ellipse.Fill;

            }
        }

        /// <summary>
        /// 颜色色表刷新
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private async void Reflash_PointerPressed(object sender, MouseButtonEventArgs e)
        {
            // Seven opaque default colours that replace the current palette in order.
            List<Color> ColorList = new List<Color> { Color.FromArgb(255, 255, 0, 0), Color.FromArgb(255, 255, 165, 0), Color.FromArgb(255, 255, 255, 0), Color.FromArgb(255, 0, 255, 0), Color.FromArgb(255, 0, 0, 255), Color.FromArgb(255, 0, 255, 255), Color.FromArgb(255, 139, 0, 255) };
            int i = 0;
            foreach (var item in ColorSelector.Children)
            {
                // i advances only on rectangles, so non-rectangle children are skipped and any
                // rectangles past the seventh keep their fills.
                if (item is Rectangle && i < ColorList.Count)
                {
                    Rectangle reflashEllisp = item as Rectangle;
                    SolidColorBrush brush1 = new SolidColorBrush();
                    brush1.Color = ColorList[i];
                    reflashEllisp.Fill = brush1;
                    i++;
                }
            }
            //刷新后保存色表
            await SettingsStorageExtensions.SaveAsync(_SaveCustomerColorCmd, GetColorList());
        }

        private void Image_PointerPressed(object sender, MouseButtonEventArgs e)
        {
            // Hides the colour picker.
            UsermodeColorPicker.Visibility = Visibility.Collapsed;
        }

        /// <summary>
        /// 颜色选取器事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void Colorpicker_PointerPressed(object sender, MouseButtonEventArgs e)
        {
            // Gives the picker this control's own current Visibility value.
            UsermodeColorPicker.Visibility = Visibility;
        }

        /// <summary>
        /// 颜色选取器选择事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private async void ColorPicker_SelectedColorChanged(object sender, SolidColorBrush color)
        {
            // A ColorStartIndex of -1 skips filling, but the palette is still saved below.
            if (ColorSelector != null && ColorStartIndex != -1)
            {
                // At 7 or above nothing is filled and nothing is saved.
                if (ColorStartIndex >= 7)
                    return;

                // The picked brush fills the current slot and the index advances, e.g. with index
                // 2 child 2 is filled, the index becomes 3 and the white outline moves to child 3.
                Rectangle ellipse = ColorSelector.Children[ColorStartIndex] as Rectangle;
                ellipse.Fill = color;
                ColorStartIndex++;
                if (ColorStartIndex < 7)
                {
                    foreach (var item in ColorSelector.Children)
                    {
                        Rectangle reflashEllisp = item as Rectangle;
                        SolidColorBrush brush1 = new SolidColorBrush();
                        brush1.Color = Color.FromArgb(0, 0, 0, 0);
                        reflashEllisp.Stroke = brush1;
                    }
                    Rectangle Nextellipse = ColorSelector.Children[ColorStartIndex] as Rectangle;
                    SolidColorBrush brush = new SolidColorBrush();
                    brush.Color = Color.FromArgb(255, 255, 255, 255);
                    Nextellipse.Stroke = brush;
                }

                // Reached right after child 6 is filled: the outline returns to child 0 and the
                // index resets, so the next pick overwrites the first swatch.
                if (ColorStartIndex == 7)
                {
                    foreach (var item in ColorSelector.Children)
                    {
                        Rectangle reflashEllisp = item as Rectangle;
                        SolidColorBrush brush1 = new SolidColorBrush();
                        // Equals compares the element with the first child, so only that swatch
                        // gets the white outline.
                        if (item.Equals(ColorSelector.Children[0]))
                        {
                            brush1.Color = Color.FromArgb(255, 255, 255, 255);
                        }
                        else
                        {
                            brush1.Color = Color.FromArgb(0, 0, 0, 0);
                        }
                        reflashEllisp.Stroke = brush1;
                    }
                    ColorStartIndex = 0;
                }

            }
            //刷新后保存色表
            await SettingsStorageExtensions.SaveAsync(_SaveCustomerColorCmd, GetColorList());
        }
    }
}
