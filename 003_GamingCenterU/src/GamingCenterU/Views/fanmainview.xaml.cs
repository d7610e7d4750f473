/*
 * Code-behind for the fan control page, kept as a single shared instance, that turns clicks into
 * "Fan/Control" requests for the server and redraws the page from the fan status the view model
 * passes back. The constructor wires the view models to this page's Dispatcher, loads the
 * storyboards and attaches FanDataChange, then asks for the current status. Status updates and
 * several click handlers share AxAngle: setting it to 90 or 0 and starting dispatTime makes
 * DT_Tick rotate the advanced panel toward that angle. The chart handlers let the user drag points
 * of the first series between their neighbours, then send the curve when the mouse is released or
 * leaves.
 */
namespace GamingCenterU.Views
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Input;
    using System.Windows.Media;
    using System.Windows.Media.Animation;
    using LiveCharts;
    using LiveCharts.Wpf;
    using Newtonsoft.Json;
    using UWP_Refactor;
    using UWP_Refactor.Models;
    using UWP_Refactor.ViewModels;
    
    /// <summary>
    /// Interaction logic for FanMainView.xaml
    /// </summary>
    public sealed partial class FanMainView
    {
        #region 單例

        /// <summary>
        /// Created by the static field initializer the first time the type is used, so the
        /// constructor runs once and every caller shares this page and its event subscriptions.
        /// </summary>
        private static readonly FanMainView _FanMainView = new FanMainView();

        public static FanMainView CreateInstance
        {
            get { return _FanMainView; }
        }
        #endregion

        #region MyRegion

        private const string FanContrlTopic = "Fan/Control";
        /// <summary>
        /// Both view models are shared instances too; the constructor hands each of them this
        /// page's Dispatcher.
        /// </summary>
        private FanViewModel viewModel = FanViewModel.CreateInstance;
        private SystemViewModel systemViewModel = SystemViewModel.CreateInstance;
        private Storyboard CenterFanStroryBoard;
        private Storyboard CenterFanShowBoard;
        private Storyboard CenterProformacePin;
        private Storyboard FanBoostStoryBoard;
        private MyFan FanStatus = null;
        private bool _SpeedAdjustFocus = false;
        private System.Windows.Threading.DispatcherTimer dispatTime = null;
        /// <summary>
        /// Target angle in degrees for AxisAngleRot. The code here sets only 90 (advanced panel
        /// shown) or 0 (hidden), and DT_Tick moves the rotation toward it.
        /// </summary>
        private double AxAngle = 0;
        /// <summary>
        /// Degrees moved per tick. From 0 to 90 this takes 30 ticks and lands exactly on 90,
        /// because 90 is a multiple of 3.
        /// </summary>
        private int speedAngle = 3;
        /// <summary>
        /// Set only while the power setting panel has keyboard focus, so PowerSetting_Checked sends
        /// only for changes made by the user inside it.
        /// </summary>
        private bool PowerSettingFoucs = false;
        /// <summary>
        /// True from a mouse down on the chart until mouse up or mouse leave. ChartMouseMove edits
        /// the series only while it is set.
        /// </summary>
        private bool _isDragging = false;
        /// <summary>
        /// Last data point clicked on the chart. Its X is the index of the series value that a drag
        /// edits.
        /// </summary>
        private ChartPoint outp;
        #endregion

        #region Constructor
     
        /// <summary>
        /// Initializes a new instance of the FanMainView class.
        /// </summary>
        private FanMainView()
        {
            InitializeComponent();
            // The view models get this page's Dispatcher so their work can be marshalled onto the
            // UI thread that owns these controls.
            viewModel.dispatcher = Dispatcher;
            systemViewModel.dispatcher = Dispatcher;
            DataContext = viewModel;

            var centerFanStrokeExpension = new SolidColorBrush();
            
            centerFanStrokeExpension.Color = Color.FromArgb(0, 0, 0, 0);
            // TryFindResource returns null for a missing key, and the "as" casts keep a wrong type
            // as null instead of throwing.
            CenterFanStroryBoard = TryFindResource("CenterFanStoryBoard") as Storyboard;
            CenterFanShowBoard = TryFindResource("CenterFanShowBoard") as Storyboard;
            CenterProformacePin = TryFindResource("CenterProformacePin") as Storyboard;
            FanBoostStoryBoard = (Storyboard)TryFindResource("FanBoostStoryBoard");
            // The boost animation starts at once. FanDataChange later changes only its SpeedRatio
            // and restarts it.
            FanBoostStoryBoard.Begin();
            CenterProformacePin.Completed += CenterProformacePin_Completed;
            
            if (dispatTime == null)
                dispatTime = new System.Windows.Threading.DispatcherTimer();
            dispatTime.Tick += DT_Tick;
            // A 1 ms interval makes the timer tick about as often as the dispatcher can run it, so
            // the 3° steps look like a smooth rotation.
            dispatTime.Interval = new TimeSpan(0, 0, 0, 0, 1);

            // The handler is added only when no handler is attached yet, so it is never attached
            // twice to the shared view model.
            if(viewModel.FanDataChange == null)
              viewModel.FanDataChange += FanDataChange;
            // Asks the server for the current fan status; FanDataChange acts on updates whose
            // sender is "Fan/Status".
            ViewModel.SendTopicToServer(FanContrlTopic, new { mode = FanMode.GETSTATUS.ToString() });

            InitializeChart();
        }

        private void InitializeChart()
        {
        }

        private void CenterProformacePin_Completed(object sender, EventArgs e)
        {
             WidenObject(TimeSpan.FromMilliseconds(100));
        }

        private void WidenObject(TimeSpan duration)
        {
        }

        /// <summary>
        /// Moves the rotation one step toward AxAngle each tick and stops the timer once it reaches
        /// or passes the target. With AxAngle 0 the direction comes from the current sign, e.g.
        /// from 90 it goes down 3° per tick to 0.
        /// </summary>
        private void DT_Tick(object sender, EventArgs e)
        {
            if (AxAngle > 0)
            {
                AxisAngleRot.Angle = AxisAngleRot.Angle + speedAngle;
                if (AxisAngleRot.Angle >= AxAngle)
                    dispatTime.Stop();
            }
            else if (AxAngle < 0)
            {
                AxisAngleRot.Angle = AxisAngleRot.Angle - speedAngle;
                if (AxisAngleRot.Angle <= AxAngle)
                    dispatTime.Stop();
            }
            else
            {
                if (AxisAngleRot.Angle < 0)
                {
                    AxisAngleRot.Angle = AxisAngleRot.Angle + speedAngle;
                    if (AxisAngleRot.Angle >= 0)
                        dispatTime.Stop();
                }
                else
                {
                    AxisAngleRot.Angle = AxisAngleRot.Angle - speedAngle;
                    if (AxisAngleRot.Angle <= 0)
                        dispatTime.Stop();
                }
               
            }

        }

        #endregion

        #region Properties
        public FanViewModel ViewModel { get { return viewModel; } }

       

        #endregion

        #region Methods

        /// <summary>
        /// The sender is read as a topic string, and only "Fan/Status" is handled. v must then be a
        /// MyFan.
        /// </summary>
        private async void FanDataChange(object sender, object v)
        {
            switch (sender as string)
            {
                case "Fan/Status":
                    {
                        try
                        {
                            // The update is queued at Background priority on the page's
                            // Dispatcher, so all control changes run on the UI thread after
                            // higher-priority work.
                            Dispatcher?.BeginInvoke(new Action(() =>
                            {
                                FanStatus = (MyFan)v;
                                var mode = FanStatus?.Mode;

                                // Icons are reset first so they match the view model's current
                                // mode switches before the rest of the status is applied.
                                ClearModeBitmap();
                                
                                if (ViewModel.AdvanceModeSwitch)
                                {
                                    // The panel is rotated, shown and animated only when it is not
                                    // already at 90°, so repeated status updates do not restart
                                    // the show animation.
                                    if (AxAngle < 90)
                                    {
                                        AxAngle = 90;
                                        dispatTime.Start();
                                        centerFan.Visibility = Visibility.Visible;
                                        CenterFanShowBoard.Begin();
                                    }
                                    
                                    // The level string "1", "2" or "3" picks the matching radio
                                    // button and chart tag. ResetDragging later reads Chart.Tag to
                                    // choose which level's curve topic to send.
                                    if (FanStatus.AdvanceFanLevel == "1")
                                    {
                                        Chart.Tag = "AdvL1";
                                        ADVGridT1.IsChecked = true;
                                    }
                                    else if (FanStatus.AdvanceFanLevel == "2")
                                    {
                                        Chart.Tag = "AdvL2";
                                        ADVGridT2.IsChecked = true;
                                    }
                                    else if (FanStatus.AdvanceFanLevel == "3")
                                    {
                                        Chart.Tag = "AdvL3";
                                        ADVGridT3.IsChecked = true;
                                    }

                                    // Convert.ToInt32 turns a null level into 0 and throws on text
                                    // that is not a number. Level "2", for example, loads
                                    // "div-fans-level-2-selected.png".
                                    SetFrameColor(Convert.ToInt32(FanStatus.AdvanceFanLevel));
                                    var da = CenterFanStroryBoard.Children[0] as DoubleAnimation;
                                    CenterFanStroryBoard.Begin();
                                }
                                else
                                {
                                    // Leaving advanced mode rotates the panel back to 0, but only
                                    // if it is still open.
                                    if (AxAngle > 0)
                                    {
                                        AxAngle = 0;
                                        dispatTime.Start();
                                        centerFan.Visibility = Visibility.Collapsed;
                                        CenterFanShowBoard.Stop();
                                    }
                                    CenterProformacePin.Begin();

                                }
                                
                                    // "1" speeds the boost animation up to ratio 50 and "0" slows
                                    // it to 7. The storyboard restarts only when the ratio really
                                    // changes, so repeated identical updates leave the running
                                    // animation alone. Any other value keeps the current speed.
                                    if (FanStatus.FanEnhanced == "1"  )
                                    {
                                        var da = FanBoostStoryBoard.Children[0] as DoubleAnimation;
                                        if (da.SpeedRatio == 7)
                                        {
                                            da.SpeedRatio = 50;
                                            FanBoostStoryBoard.Begin();
                                        }
                                    }
                                    else if(FanStatus.FanEnhanced == "0")
                                    {
                                        var da = FanBoostStoryBoard.Children[0] as DoubleAnimation;
                                        if (da.SpeedRatio == 50)
                                        {
                                            da.SpeedRatio = 7;
                                            FanBoostStoryBoard.Begin();
                                        }

                                    }
                                
                            }), System.Windows.Threading.DispatcherPriority.Background);
                        }
                        catch (Exception)
                        {
                        }
                    }
                    break;
            }
        }

        /// <summary>
        /// Office mode choice: the first radio button in OfficeModePanel, matched by name, is basic
        /// mode and any other is advanced. The panel rotation opens or closes to match.
        /// </summary>
        private void RadioButton_PointerPressed(object sender, RoutedEventArgs e)
        {

            var rad = sender as RadioButton;
            var panel = OfficeModePanel;
            if (rad != null)
            {
                if (rad.Name == (panel.Children[0] as RadioButton).Name)
                {
                    viewModel.SendTopicToServer(FanContrlTopic, new { mode = FanMode.FAN_OFFICE_MODE_BASIC.ToString() });
                    var  P = OfficeAdvancePanel;
                    if (AxAngle > 0)
                    {
                        AxAngle = 0;
                        dispatTime.Start();
                        centerFan.Visibility = Visibility.Collapsed;
                        CenterFanStroryBoard.Stop();
                    }
                }
                else
                {
                    viewModel.SendTopicToServer(FanContrlTopic, new { mode = FanMode.FAN_OFFICE_MODE_ADVANCED.ToString() });
                    if (AxAngle < 90)
                    {
                        AxAngle = 90;
                        dispatTime.Start();
                        centerFan.Visibility = Visibility.Visible;
                        CenterFanStroryBoard.Begin();
                        CenterFanShowBoard.Begin();
                    }
                }
            }
        }

        /// <summary>
        /// Maps a level number to its highlight image, e.g. 3 becomes
        /// "div-fans-level-3-selected.png".
        /// </summary>
        private void SetFrameColor(int level)
        {
            var url = $"div-fans-level-{level}-selected.png";
            FanLevelDisplay.Source = ThemesImageLoader.LoadBitmapFromResource(url, null); 
        }

        /// <summary>
        /// The level comes from the last character of the name of the first Image inside the radio
        /// button's Grid. A name ending in "2" sends "FAN_OFFICE_MODE_ADV_LV2" and highlights level
        /// 2. A name whose last character is not a digit makes Convert.ToInt32 throw.
        /// </summary>
        private void Grid_PointerPressed(object sender, RoutedEventArgs e)
        {
            var rb = sender as RadioButton;
            if (rb != null)
            {
                var g = rb.Content as Grid;
                if (g != null)
                {
                    var last = (g.Children[0] as Image).Name.ToCharArray().Last();
                    SetFrameColor(Convert.ToInt32(last.ToString()));
                    string m = $"FAN_OFFICE_MODE_ADV_LV{last}";
                    ViewModel.SendTopicToServer(FanContrlTopic, new { mode = m });
                }
            }
        }

        private void PowerSetting_Checked(object sender, RoutedEventArgs e)
        {
            if (PowerSettingFoucs)
            {
                var rad = sender as RadioButton;
                if (rad != null)
                {
                    // The name is compared without case, so "Standard" and "STANDARD" both send
                    // the standard mode. Every other button name sends eco.
                    if (rad.Name.ToLowerInvariant() == "standard")
                    {
                        viewModel.SendTopicToServer(FanContrlTopic, new { mode = FanMode.FAN_POWER_SETTING_MODE_STD.ToString() });
                    }
                    else
                    {
                        viewModel.SendTopicToServer(FanContrlTopic, new { mode = FanMode.FAN_POWER_SETTING_MODE_ECO.ToString() });
                    }
                }
            }
        }
        private void PowerSettingPanel_GotFocus(object sender, RoutedEventArgs e)
        {
            PowerSettingFoucs = true;
        }

        private void PowerSettingPanel_LostFocus(object sender, RoutedEventArgs e)
        {
            PowerSettingFoucs = false;
        }

        /// <summary>
        /// The StackPanel's own name is sent as the mode string. The ReturnTo handlers call this
        /// with a null event argument, which this method never reads.
        /// </summary>
        private void ModeStackPanel_PointerPressed(object sender, MouseButtonEventArgs e)
        {
            var stk = sender as StackPanel;
            if (stk != null)
            {
                viewModel.SendTopicToServer(FanContrlTopic, new { mode = stk.Name.ToString() });
                // The advanced panel closes here only when advanced mode is off in the view model.
                if (AxAngle > 0&&!viewModel.AdvanceModeSwitch)
                {
                    AxAngle = 0;
                    dispatTime.Start();
                    centerFan.Visibility = Visibility.Collapsed;
                    CenterFanStroryBoard.Stop();
                }
            }
        }

        private void BoostMode_PointerPressed(object sender, MouseButtonEventArgs e)
        {
            // The local switch flips before the request is sent, so the page shows the new state
            // without waiting for the server.
            viewModel.FanBoostSwitch = !viewModel.FanBoostSwitch;
            var fm = viewModel.FanBoostSwitch?FanMode.FAN_BOOST_ON:FanMode.FAN_BOOST_OFF;
            viewModel.SendTopicToServer(FanContrlTopic, new { mode = fm.ToString() });
        }
        #endregion

        private void ContentControl_Unloaded(object sender, RoutedEventArgs e)
        {
            // Forces a full garbage collection each time the content is unloaded.
            GC.Collect();
        }

        private void Turbo_RadioButton_Checked(object sender, RoutedEventArgs e)
        {
            if (sender is RadioButton)
            {
                var rb = sender as RadioButton;
                // As with the mode panels, the radio button's name is sent as the mode string.
                viewModel.SendTopicToServer(FanContrlTopic, new { mode = rb.Name });
            }
        }

        private void Button_Click(object sender, RoutedEventArgs e)
        {
           
        }

       
        
        /// <summary>
        /// Sends the turbo mode through the same path as clicking its panel, then closes the
        /// advanced panel even when advanced mode is on, which ModeStackPanel_PointerPressed alone
        /// would not do.
        /// </summary>
        private void ReturnToTurbo_Click(object sender, MouseButtonEventArgs e)
        {
            ModeStackPanel_PointerPressed(FAN_TURBO_MODE, null);
            if (AxAngle > 0)
            {
                AxAngle = 0;
                dispatTime.Start();
                centerFan.Visibility = Visibility.Collapsed;
                CenterFanStroryBoard.Stop();
            }
        }

        /// <summary>
        /// Same as ReturnToTurbo_Click, but for gaming mode.
        /// </summary>
        private void ReturnToGaming_Click(object sender, MouseButtonEventArgs e)
        {
            ModeStackPanel_PointerPressed(FAN_GAMING_MODE, null);
            if (AxAngle > 0)
            {
                AxAngle = 0;
                dispatTime.Start();
                centerFan.Visibility = Visibility.Collapsed;
                CenterFanStroryBoard.Stop();
            }
        }
        
        /// <summary>
        /// Hides the grid's direct TextBlock children when the pointer leaves. Text nested deeper
        /// is not touched.
        /// </summary>
        private void AdvanceGrid_MouseLeave(object sender, System.Windows.Input.MouseEventArgs e)
        {
            if (sender is Grid)
            {
                var gd = sender as Grid;
                foreach (var itm in gd.Children)
                {
                    if (itm is TextBlock)
                    {
                        var txt = itm as TextBlock;
                        txt.Visibility = Visibility.Collapsed;
                    }
                }
            }
        }

        private void AdvanceGrid_MouseEnter(object sender, System.Windows.Input.MouseEventArgs e)
        {
            if (sender is Grid)
            {
                var gd = sender as Grid;
                foreach(var itm in gd.Children)
                {
                    if(itm is TextBlock)
                    {
                        var txt = itm as TextBlock;
                        txt.Visibility = Visibility.Visible;
                    }
                }
            }
        }

        /// <summary>
        /// Shows the hover icon ("-d") only for a mode that is not active, after ClearModeBitmap
        /// has reset the other icons.
        /// </summary>
        private void OfficeMode_MouseEnter(object sender, System.Windows.Input.MouseEventArgs e)
        {
            if (!ViewModel.OfficeModeSwitch)
            {
                ClearModeBitmap();
                office.Source = ThemesImageLoader.LoadBitmapFromResource("ico-office-mode-d.png", null);
            }
        }

        /// <summary>
        /// Each mode icon shows its "-h" image when the view model's switch for that mode is on,
        /// and its plain image otherwise.
        /// </summary>
        private void ClearModeBitmap()
        {
            office.Source = ViewModel.OfficeModeSwitch?ThemesImageLoader.LoadBitmapFromResource("ico-office-mode-h.png", null):ThemesImageLoader.LoadBitmapFromResource("ico-office-mode.png", null);
            gaming.Source = ViewModel.GamingModeSwitch?ThemesImageLoader.LoadBitmapFromResource("ico-gaming-mode-h.png", null):ThemesImageLoader.LoadBitmapFromResource("ico-gaming-mode.png", null);
            turbo.Source = ViewModel.TurboModeSwitch?ThemesImageLoader.LoadBitmapFromResource("ico-turbo-mode-h.png", null):ThemesImageLoader.LoadBitmapFromResource("ico-turbo-mode.png", null);
        }

        private void Mode_MouseLeave(object sender, System.Windows.Input.MouseEventArgs e)
        {
           ClearModeBitmap();
        }

        private void GamingMode_MouseEnter(object sender, System.Windows.Input.MouseEventArgs e)
        {
            if (!ViewModel.GamingModeSwitch)
            {
                ClearModeBitmap();
                gaming.Source = ThemesImageLoader.LoadBitmapFromResource("ico-gaming-mode-d.png", null);
            }
        }

        private void TurboMode_MouseEnter(object sender, System.Windows.Input.MouseEventArgs e)
        {
            if (!ViewModel.TurboModeSwitch)
            {
                ClearModeBitmap();
                turbo.Source = ThemesImageLoader.LoadBitmapFromResource("ico-turbo-mode-d.png", null);
            }
        }

        /// <summary>
        /// Toggles the view model flag and shows or collapses FanSpeedDisplay to match.
        /// </summary>
        private void Display_Show(object sender, MouseButtonEventArgs e)
        {
            ViewModel.DisplaySwitch = !viewModel.DisplaySwitch;
            FanSpeedDisplay.Visibility = ViewModel.DisplaySwitch ? Visibility.Visible : Visibility.Collapsed;
        }

        /// <summary>
        /// While dragging, moves series value X (from the last clicked point) to the cursor's Y,
        /// rounded to a whole number and kept between its neighbours so the curve never goes down.
        /// With neighbours 30 and 50, Y 41.6 sets 42 and Y 62.4 sets 50. Index 1 is capped only by
        /// index 2, index 5 is floored only by index 4, and indexes 0 and above 5 never change. Any
        /// exception, such as no point having been clicked yet, is swallowed and the move does
        /// nothing.
        /// </summary>
        private void ChartMouseMove(object sender, System.Windows.Input.MouseEventArgs e)
        {
            try
            {
                var coord = Chart.ConvertToChartValues(e.GetPosition(Chart));
                
                if (_isDragging)
                {
                    int x = Convert.ToInt32(outp.X);
                    if (x > 1 && x < 5)
                    {
                        // The values are cast straight to double, so the series must hold boxed
                        // doubles. The assignments below store doubles for that reason.
                        double min = (double) viewModel.SeriesCollection[0].Values[x - 1];
                        double max = (double) viewModel.SeriesCollection[0].Values[x + 1];
                        if (coord.Y >= min && coord.Y <= max)
                            viewModel.SeriesCollection[0].Values[x] = Convert.ToDouble(Convert.ToInt32(coord.Y));
                        else if(coord.Y<min)
                            viewModel.SeriesCollection[0].Values[x] = Convert.ToDouble(Convert.ToInt32(min));
                        else if(coord.Y>max)
                            viewModel.SeriesCollection[0].Values[x] = Convert.ToDouble(Convert.ToInt32(max));

                    }
                    else if (x == 1)
                    {
                        double max = (double) viewModel.SeriesCollection[0].Values[x + 1];
                        if (coord.Y <= max)
                            viewModel.SeriesCollection[0].Values[x] = Convert.ToDouble(Convert.ToInt32(coord.Y));
                        else if (coord.Y > max)
                            viewModel.SeriesCollection[0].Values[x] = Convert.ToDouble(Convert.ToInt32(max));
                    }
                    else if (x == 5)
                    {
                        double min = (double) viewModel.SeriesCollection[0].Values[x - 1];                        
                        if (coord.Y >= min)
                            viewModel.SeriesCollection[0].Values[x] = Convert.ToDouble(Convert.ToInt32(coord.Y));
                        else if (coord.Y < min)
                            viewModel.SeriesCollection[0].Values[x] = Convert.ToDouble(Convert.ToInt32(min));

                    }
                }
            }
            catch
            {
            }
            
        }
        
        /// <summary>
        /// Only stores the clicked point; ChartMouseMove reads its X to know which value to drag.
        /// </summary>
        private void ChartOnDataClick(object sender, ChartPoint p)
        {
            var position = Chart.ConvertToPixels(p.AsPoint());

            outp = p;
        }

       

        private void Chart_OnDataHover(object sender, ChartPoint p)
        {

        }

        /// <summary>
        /// Dragging starts on any mouse down over the chart. Which value moves depends on the last
        /// point given to ChartOnDataClick.
        /// </summary>
        private void Chart_MouseDown(object sender, System.Windows.Input.MouseButtonEventArgs e)
        {
            
            _isDragging = true;
        }

        private void Chart_MouseUp(object sender, System.Windows.Input.MouseButtonEventArgs e)
        {
           ResetDragging();
        }

        private void Chart_MouseLeave(object sender, System.Windows.Input.MouseEventArgs e)
        {
            ResetDragging();
        }

        /// <summary>
        /// Ends a drag and sends the current curve. It also runs on every mouse up or leave, even
        /// when nothing was dragged.
        /// </summary>
        private void ResetDragging()
        {
            _isDragging = false;
            List<double> lst = new List<double>();
            foreach (var x in viewModel.SeriesCollection[0].Values)
            {
                lst.Add(Convert.ToDouble(x));
            }

            // LV1 is the default topic when Chart.Tag is none of the three advanced level tags.
            string type = "FAN_OFFICE_MODE_ADV_LV1_PWMS";
            if (Chart.Tag.ToString() == "AdvL1")
                type = "FAN_OFFICE_MODE_ADV_LV1_PWMS";
            else if (Chart.Tag.ToString() == "AdvL2")
                type = "FAN_OFFICE_MODE_ADV_LV2_PWMS";
            else if (Chart.Tag.ToString() == "AdvL3")
                type = "FAN_OFFICE_MODE_ADV_LV3_PWMS";
            // Series values 1 to 5 go out as lv0 to lv4 and value 0 is not sent, so the series
            // needs at least six values. For example, values [0,20,35,50,70,100] send lv0 "20"
            // through lv4 "100".
            dynamic mode = new
                {mode=type,lv0 = lst[1].ToString(), lv1 = lst[2].ToString(), lv2 = lst[3].ToString(), lv3 = lst[4].ToString(), lv4 = lst[5].ToString()};
            ViewModel.SendTopicToServer(FanContrlTopic,mode);
        }
    }
}
