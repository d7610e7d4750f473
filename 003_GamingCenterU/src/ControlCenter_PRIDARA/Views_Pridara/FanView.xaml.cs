/*
 * Provides the fan page: a single shared view bound to the shared fan view model, which asks the
 * server for fan status on "Fan/Control" when it is built and sends mode commands on the same
 * topic. It also lets the user drag points of the first chart series. Clicking a data point
 * records which point is held, and mouse down sets a dragging flag. Mouse moves while the flag is
 * set then write the cursor's rounded Y value into that point. Mouse up or leaving the chart ends
 * the drag.
 */
using LiveCharts;
using LiveCharts.Wpf;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net.NetworkInformation;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Input;
using System.Windows.Threading;
using UWP_Refactor;
using UWP_Refactor.Models;
using UWP_Refactor.ViewModels;

namespace ControlCenter_PRIDARA.Views_Pridara
{
    /// <summary>
    /// FanView.xaml 的互動邏輯
    /// </summary>
    public partial class FanView : ContentControl
    {
        /// <summary>
        /// The view model is a shared instance, so its series values and state outlive this view.
        /// </summary>
        private FanViewModel viewModel = FanViewModel.CreateInstance;

        /// <summary>
        /// Built once, when the type is first used; every caller of CreateInstance gets this same
        /// view, so the constructor's status request is sent only once.
        /// </summary>
        private static readonly FanView _FanView = new FanView();

        public static FanView CreateInstance
        {
            get { return _FanView; }
        }

        /// <summary>
        /// Forces image bindings to be evaluated again by clearing each image's DataContext and
        /// then restoring it. Any exception, for example an image with no Source, is swallowed for
        /// that image only, and the loop goes on.
        /// </summary>
        public void Reflash()
        {
            List<Image> result = Utility.FindVisualChildList<Image>(this);
            foreach (var img in result)
            {
                try
                {
                    var s = img.Source.ToString().Split('/').Last();
                    var ImgAddress = img.DataContext;
                    img.DataContext = null;
                    img.DataContext = ImgAddress;

                }
                catch (Exception)
                {

                }
            }
        }

        private const string FanContrlTopic = "Fan/Control";

        private bool _isDragging = false;
        /// <summary>
        /// Point chosen by the last data click; its X value is the index of the series value being
        /// dragged.
        /// </summary>
        private ChartPoint outp;

        private FanView()
        {
            this.InitializeComponent();
            this.DataContext = viewModel;
            // Asks the server for the current fan status as soon as the singleton is built.
            viewModel.SendTopicToServer(FanContrlTopic, new { Mode = FanMode.GETSTATUS.ToString() });
        }

        private void Text_PointerPressed(object sender, MouseButtonEventArgs e)
        {
        }

        private void Page_Loaded(object sender, RoutedEventArgs e)
        {
        }



        private void ContentControl_Unloaded(object sender, RoutedEventArgs e)
        {
            // Requests a full garbage collection each time the view is unloaded.
            GC.Collect();
        }

        private void ChartMouseMove(object sender, MouseEventArgs e)
        {
            try
            {
                // Maps the mouse position from pixels into chart units, so Y can be compared
                // directly with the stored series values.
                var chartPoint = Chart.ConvertToChartValues(e.GetPosition(Chart));
                if (_isDragging)
                {
                    // The held point's X is used as its index into the series.
                    var x = Convert.ToInt32(outp.X);

                    // Only indexes 1 to 5 can be edited. A middle point must stay between its
                    // neighbours, so the curve never falls from left to right. For example, with
                    // Values[2]=40 and Values[4]=70, dragging point 3 to Y=55.6 stores 56, but
                    // Y=75 is ignored.
                    if (x > 1 && x < 5)
                    {
                        var prev = viewModel.SeriesCollection[0].Values[x - 1];
                        var nex = viewModel.SeriesCollection[0].Values[x + 1];

                        if (chartPoint.Y >= (double)prev && chartPoint.Y <= (double)nex)
                            viewModel.SeriesCollection[0].Values[x] = (double)Convert.ToInt32(chartPoint.Y);
                    }
                    else if (x == 1)
                    {
                        // Point 1 has only an upper bound, the value of point 2; index 0 is never
                        // changed.
                        var nex = viewModel.SeriesCollection[0].Values[x + 1];
                        if (chartPoint.Y <= (double)nex)
                            viewModel.SeriesCollection[0].Values[x] = (double)Convert.ToInt32(chartPoint.Y);
                    }
                    else if (x == 5)
                    {
                        // Point 5 has only a lower bound, the value of point 4.
                        var prev = viewModel.SeriesCollection[0].Values[x - 1];
                        if (chartPoint.Y >= (double)prev)
                            viewModel.SeriesCollection[0].Values[x] = (double)Convert.ToInt32(chartPoint.Y);
                    }
                }
            }
            catch { }

        }

        private void ChartOnDataClick(object sender, ChartPoint p)
        {
            var px = Chart.ConvertToPixels(p.AsPoint());
            // Remembers the clicked point so that the next mouse moves can drag it.
            outp = p;
        }
        private void Chart_OnDataHover(object sender, ChartPoint p)
        {

        }

        private void Chart_MouseDown(object sender, MouseButtonEventArgs e)
        {
            _isDragging = true;
        }

        private void Chart_MouseUp(object sender, MouseButtonEventArgs e)
        {
            ResetDragging();
        }
        private void Chart_MouseLeave(object sender, MouseEventArgs e)
        {
            ResetDragging();
        }
        private void ResetDragging()
        {
            _isDragging = false;
        }

        private void Button_Click(object sender, RoutedEventArgs e)
        {
            // Sends the fixed office-mode level-one command on the fan control topic.
            string ADV_LV1 = "FAN_OFFICE_MODE_ADV_LV1";
            viewModel.SendTopicToServer(FanContrlTopic, new { Mode = ADV_LV1 });
        }

        private void BoostMode_PointerPressed(object sender, MouseButtonEventArgs e)
        {
        }
        private void GamingMode_MouseEnter(object sender, MouseEventArgs e)
        {
        }

        private void Mode_MouseLeave(object sender, MouseEventArgs e)
        {
        }

        private void ModeStackPanel_PointerPressed(object sender, MouseButtonEventArgs e)
        {

        }
        private void OfficeMode_MouseEnter(object sender, MouseEventArgs e)
        {
        }

        private void PowerSetting_Checked(object sender, RoutedEventArgs e)
        {
        }
        private void RadioButton_PointerPressed(object sender, RoutedEventArgs e)
        {
        }
        private void ReturnToGaming_Click(object sender, MouseButtonEventArgs e)
        {
        }

        private void Turbo_RadioButton_Checked(object sender, RoutedEventArgs e)
        {
        }
        private void TurboMode_MouseEnter(object sender, MouseEventArgs e)
        {
        }
        private void PowerSettingPanel_GotFocus(object sender, RoutedEventArgs e)
        {
        }

        private void PowerSettingPanel_LostFocus(object sender, RoutedEventArgs e)
        {
        }
    }
}
