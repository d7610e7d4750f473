/*
 * Drives a WPF system-monitor panel that shows memory, CPU or GPU load on one shared central
 * gauge, chosen by clicking one of three horizontal thirds of a rectangle. One shared instance
 * subscribes in its constructor to the view model's SystemDataChange and PropertyChangeCode
 * callbacks. Incoming data for the selected source is copied into CenterCircleList on the
 * dispatcher and written back to the view model's MeterProgress and MeterTempatureProgress, and
 * MeterGradient tints the gauge stroke. The selection index selectnumber (0 memory, 1 CPU, 2 GPU)
 * is state shared by the click, hover, data and refresh code, while a DispatcherTimer turns a
 * rotation toward -90, 0 or 90 degrees to follow it. The remaining handlers swap detail panels and
 * icons, or reload themed images.
 */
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
using UWP_Refactor.ViewModels;
using System.Windows.Threading;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using System.Windows.Media.Media3D;

namespace GamingCenterU.Views
{
    /// <summary>
	/// SystemView.xaml 的互動邏輯
	/// </summary>
	public partial class SystemView : ContentControl
	{
        string ImageUrlPath;
        /// <summary>
        /// The instance is built once, when the type is initialised; the constructor is private, so
        /// CreateInstance always hands out this same object.
        /// </summary>
        private static readonly SystemView _SystemView = new SystemView();
        public SystemViewModel ViewModel { get { return viewModel; } }
        public static SystemView CreateInstance { get { return _SystemView; } }
        List<Ellipse> EllipseList = new List<Ellipse>();
        /// <summary>
        /// Instance field initialisers run before the constructor body, so this is already set when
        /// the constructor reads ViewModel.
        /// </summary>
        SystemViewModel viewModel = SystemViewModel.CreateInstance;
        LightViewModel lightViewmodel = LightViewModel.CreateInstance;
        /// <summary>
        /// Indexed by selectnumber: slot 0 holds memory, 1 CPU and 2 GPU. The constructor seeds
        /// three placeholder entries so that later indexed assignments do not go out of range.
        /// </summary>
        List<MeterClass> CenterCircleList = new List<MeterClass>();
        /// <summary>
        /// Starts at 1 (CPU, the middle third), which matches the rotation target AxAngle of 0.
        /// </summary>
        int selectnumber = 1;
        List<String> Detialtemp = new List<string>();
        //硬體資訊的Topic
        const string systemControlTopic = "System/Control";
        //硬體資訊 Tips
        string CPU_Tips_Text = "CPU";
        string GPU_Tips_Text = "GPU";
        string Memory_Tips_Text = "Memory";
        /// 動畫&指針
        Storyboard leftSmallCircleStoryboard;
        Storyboard centerSmallCircleStoryboard;
        Storyboard rightSmallCircleStoryboard;
        Storyboard CenterCircleRoundStoryBoard;
        DispatcherTimer dispatTime = null;
        /// <summary>
        /// AxAngle is the rotation target: -90 for memory, 0 for CPU, 90 for GPU. speedAngle is the
        /// number of degrees added or removed on each timer tick.
        /// </summary>
        double AxAngle = 0;
        int speedAngle = 3;
        object _lock = new object();
        bool reflash = false;
        int beforeNumber = 1;

        private SystemView()
        {
            // InitializeComponent must run first, because InitalizeBaseColor and the lines below
            // use the named XAML elements it creates.
            this.InitializeComponent();
            InitalizeBaseColor();
            // Hands the UI dispatcher to the view model.
            ViewModel.dispatcher = this.Dispatcher;
            this.DataContext = ViewModel;
            LansaniaSupport_Disk.DataContext = lightViewmodel;
            DiskInfoImg.DataContext = ViewModel;
            //board
            leftSmallCircleStoryboard = (Storyboard)TryFindResource("leftSmallCircleStoryboard");
            centerSmallCircleStoryboard = (Storyboard)TryFindResource("centerSmallCircleStoryboard");
            rightSmallCircleStoryboard = (Storyboard)TryFindResource("rightSmallCircleStoryboard");
            //把动画先停掉
            leftSmallCircleStoryboard.Stop();
            centerSmallCircleStoryboard.Stop();
            rightSmallCircleStoryboard.Stop();
            //初始化圆心资料
            for (int i = 0; i < 3; i++)
                CenterCircleList.Add(default(MeterClass));
            //加载控件显示颜色
            ProgressToCircleStrokeDashArrayConverter mycircle;
            ProgressToCircleStrokeDashArrayConverter mycircleShadow;
            // The shared converter resources are pointed at the gauge path and its shadow path,
            // which they draw into.
            mycircle = (ProgressToCircleStrokeDashArrayConverter)TryFindResource("ProgressToCircleStrokeDashArrayConverter");
            mycircle.TargetPath = cpucircle;
            mycircleShadow = (ProgressToCircleStrokeDashArrayConverter)TryFindResource("ProgressShadowToCircleStrokeDashArrayConverter");
            mycircleShadow.TargetPath = circleShadow;
            // Queues a first fill of the gauge from whatever values the view model already holds.
            InitalizeMeter();
            // Assigning null drops every delegate attached earlier, so after the next line this
            // view's handler is the only one receiving data.
            viewModel.SystemDataChange = null;
            viewModel.SystemDataChange += SystemDataChange;
            viewModel.PropertyChangeCode += ViewModel_PropertyChangeCode;
            if (dispatTime is null)
                dispatTime = new DispatcherTimer();
            dispatTime.Tick += DT_Tick;
            // The requested interval is 1 ms, so a step of speedAngle runs as often as the
            // dispatcher allows until DT_Tick stops the timer.
            dispatTime.Interval = new TimeSpan(0, 0, 0, 0, 1);
        }
        /// <summary>
        /// 載入底座圖片
        /// </summary>
        private void InitalizeBaseColor()
        {
            div_base.Source = ThemesImageLoader.LoadBitmapFromResource("div-base.png");
            div_base_L.Source = ThemesImageLoader.LoadBitmapFromResource("div-base-L.png");
            div_base_R.Source = ThemesImageLoader.LoadBitmapFromResource("div-base-R.png");
        }
        /// <summary>
        /// 圆心轉动
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void DT_Tick(object sender, EventArgs e)
        {
            // Moves AxisAngleRot.Angle toward AxAngle by 3 degrees per tick and stops once it
            // reaches or passes the target. For example, going from 0 to 90 takes 30 ticks, and
            // going from 90 to -90 takes 60 ticks through the negative branch. When the target is
            // 0, the sign of the current angle decides the direction.
            if (AxAngle > 0)
            {
                AxisAngleRot.Angle += speedAngle;
                if (AxisAngleRot.Angle >= AxAngle)
                    dispatTime.Stop();
            }
            else if (AxAngle < 0)
            {
                AxisAngleRot.Angle -= speedAngle;
                if (AxisAngleRot.Angle <= AxAngle)
                    dispatTime.Stop();
            }
            else
            {
                if (AxisAngleRot.Angle < 0)
                {
                    AxisAngleRot.Angle += speedAngle;
                    if (AxisAngleRot.Angle >= 0)
                        dispatTime.Stop();
                }
                else
                {
                    AxisAngleRot.Angle -= speedAngle;
                    if (AxisAngleRot.Angle <= 0)
                        dispatTime.Stop();
                }
            }
        }

        private async void SystemDataChange(object sender, object e)
        {
            // The sender carries the message topic; any other topic falls through the switch and
            // changes nothing.
            switch(sender as string)
            {
                case "System/CpuInfo":
                case "System/GpuInfo":
                case "System/MemoryInfo":
                    var checkMeterProcess = false;
                    // The gauge is redrawn only when the topic belongs to the current selection.
                    // For example, a CpuInfo message is ignored while memory (0) is selected.
                    if (selectnumber == 0 && sender.Equals("System/MemoryInfo"))
                        checkMeterProcess = true;
                    else if (selectnumber == 1 && sender.Equals("System/CpuInfo"))
                        checkMeterProcess = true;
                    else if (selectnumber == 2 && sender.Equals("System/GpuInfo"))
                        checkMeterProcess = true;
                    if (checkMeterProcess)
                    {
                        // The work is queued at Background priority on the UI thread, so
                        // selectnumber is read again when it actually runs and may have changed
                        // since the check above.
                        this.Dispatcher?.BeginInvoke(new Action(() =>
                        {
                            try
                            {
                                // Copies the previous three entries into a local list before they
                                // are replaced.
                                List<MeterClass> TempClassAS = new List<MeterClass>();
                                foreach (var item in CenterCircleList)
                                    TempClassAS.Add(item);
                                // All three slots are refreshed from the view model, not only the
                                // selected one. Memory has no temperature and always gets "0".
                                CenterCircleList[0] = new MeterClass {
                                    MeterValue = viewModel.Memory, 
                                    Tempature = "0"
                                };
                                CenterCircleList[1] = new MeterClass {
                                    MeterValue = viewModel.CpuUsage, 
                                    Tempature = viewModel.CpuTemperature
                                };
                                CenterCircleList[2] = new MeterClass {
                                    MeterValue = viewModel.GpuUsage, 
                                    Tempature = viewModel.GpuTemperature
                                };
                                
                                //把參數值轉為double
                                if (selectnumber == 1)
                                {
                                    viewModel.MeterProgress = Convert.ToDouble(CenterCircleList[selectnumber].MeterValue);
                                    viewModel.MeterTempatureProgress = Convert.ToDouble(CenterCircleList[selectnumber].Tempature);
                                    // Each branch passes the path that belongs to the selection,
                                    // so MeterGradient tints the right stroke.
                                    MeterGradient(cpucircle);
                                }

                                else if (selectnumber == 2)
                                {
                                    viewModel.MeterProgress = Convert.ToDouble(CenterCircleList[selectnumber].MeterValue);
                                    viewModel.MeterTempatureProgress = Convert.ToDouble(CenterCircleList[selectnumber].Tempature);
                                    MeterGradient(gpucircle);
                                }

                                else
                                {
                                    viewModel.MeterProgress = Convert.ToDouble(CenterCircleList[selectnumber].MeterValue);
                                    viewModel.MeterTempatureProgress = Convert.ToDouble(CenterCircleList[selectnumber].Tempature);
                                    MeterGradient(memorycircle);
                                }
                            }
                            catch(Exception)
                            {

                            }
                        }), System.Windows.Threading.DispatcherPriority.Background);
                    } break;
            }
        }

        /// <summary>
        /// Refreshes the three tip texts from the view model, then maps 0 to the memory text, 1 to
        /// CPU and 2 to GPU. Any other number returns an empty string.
        /// </summary>
        private string NumberMapping(int number)
        {
            CPU_Tips_Text = viewModel.strCPU;
            GPU_Tips_Text = viewModel.strGPU;
            Memory_Tips_Text = viewModel.strMemoryCurrentUsage;
            switch (number)
            {
                case 0: return Memory_Tips_Text;
                case 1: return CPU_Tips_Text;
                case 2: return GPU_Tips_Text;

                default:
                    return "";
            }
        }
        /// <summary>
        /// 資料更新
        /// </summary>
        private void ViewModel_PropertyChangeCode(object sender)
        {
            try
            {
                // Runs on each PropertyChangeCode callback, keeping the tip texts in step with the
                // view model's current strings.
                CPU_Tips_Text = viewModel.strCPU;
                GPU_Tips_Text = viewModel.strGPU;
                Memory_Tips_Text = viewModel.strMemoryCurrentUsage;
            }
            catch
            {

            }
        }

        /// <summary>
        /// Swaps the summary panel for the detailed one; BatteryError_MouseLeftButtonDown switches
        /// back the other way.
        /// </summary>
        private void NormalDetialInformation_PointerPressed(object sender, MouseButtonEventArgs e)
        {
            if (sender is StackPanel stackPanel)
            {
                NormalDetialInformation.Visibility = Visibility.Hidden;
                NormalDetialStackPanel.Visibility = Visibility.Visible;
            }
        }

        private void ReturnTempatureGrid_Click(object sender, MouseButtonEventArgs e)
        {
            // Walks up from the clicked image through its Grid and StackPanel parents to the
            // enclosing Grid.
            var image = sender as Image;
            var image_parent = image.Parent as Grid;
            var Earth_Parent = image_parent.Parent as StackPanel;
            var Earth_Grid = Earth_Parent.Parent as Grid;
            if (Earth_Grid != null)
            {

            }
        }

        private void Error_PointerPressed(object sender, MouseButtonEventArgs e)
        {
        }
        /// <summary>
        /// Splits the rectangle's Width into thirds. For example, with Width 300, x = 50 selects
        /// memory, x = 250 selects GPU, and any x from 100 to 200 inclusive selects CPU. Width must
        /// be set explicitly: an Auto width is NaN, every comparison is then false, and no third is
        /// chosen.
        /// </summary>
        private void Rectangle_PointerPressed(object sender, MouseButtonEventArgs e)
        {
            try
            {
                Point pos = e.GetPosition(sender as Rectangle);
                Rectangle Temp = sender as Rectangle;
                double RealWidth = Temp.Width / 3;
                double right_d = RealWidth * 2;
                double left_d = RealWidth;
                double xAs = pos.X;
                double yAs = pos.Y;
                // All three base images are hidden first, so exactly one is shown again by the
                // branch that matches.
                div_base.Visibility = Visibility.Hidden;
                div_base_L.Visibility = Visibility.Hidden;
                div_base_R.Visibility = Visibility.Hidden;
                if (xAs > right_d)
                {
                    selectnumber = 2;
                    div_base_R.Visibility = Visibility.Visible;
                    MemoryTipsGrid.Opacity = 0.5;
                    CpuTipsGrid.Opacity = 0.5;
                    GpuTipsGrid.Opacity = 1;
                    // The timer is started only when the target actually changes; clicking the
                    // already selected third leaves the rotation alone.
                    if (AxAngle < 90)
                    {
                        AxAngle = 90;
                        dispatTime.Start();
                    }
                }
                else if (xAs < left_d)
                {
                    selectnumber = 0;
                    div_base_L.Visibility = Visibility.Visible;
                    MemoryTipsGrid.Opacity = 1;
                    CpuTipsGrid.Opacity = 0.5;
                    GpuTipsGrid.Opacity = 0.5;
                    if (AxAngle > -90)
                    {
                        AxAngle = -90;
                        dispatTime.Start();
                    }
                }
                else if (xAs >= left_d && xAs <= right_d)
                {
                    selectnumber = 1;
                    div_base.Visibility = Visibility.Visible;
                    MemoryTipsGrid.Opacity = 0.5;
                    CpuTipsGrid.Opacity = 1;
                    GpuTipsGrid.Opacity = 0.5;
                    if (AxAngle != 0)
                    {
                        AxAngle = 0;
                        dispatTime.Start();
                    }
                }
                // InitalizeMeter refreshes the gauge for the new selection straight away, rather
                // than waiting for the next data message on that topic.
                SelectTopic(selectnumber);
                InitalizeMeter();

            }
            catch (Exception ex)
            {
            }
        }



        /// <summary>
        /// Queues, at Background priority, a refill of all three slots from the view model and
        /// publishes the selected slot's usage and temperature. It does not call MeterGradient, so
        /// the stroke colour changes only with the next matching data message.
        /// </summary>
        private async void InitalizeMeter()
        {
            this.Dispatcher?.BeginInvoke(new Action(() =>
            {
                CenterCircleList[0] = new MeterClass
                {
                    MeterValue = viewModel.Memory,
                    Tempature = "0"
                };
                CenterCircleList[1] = new MeterClass
                {
                    MeterValue = viewModel.CpuUsage,
                    Tempature = viewModel.CpuTemperature
                };
                CenterCircleList[2] = new MeterClass
                {
                    MeterValue = viewModel.GpuUsage,
                    Tempature = viewModel.GpuTemperature
                };
                try
                {
                    if (selectnumber == 1)
                    {
                    }

                    else if (selectnumber == 2)
                    {
                        // For GPU, the temperature is converted first; a non-numeric value throws
                        // here and the catch leaves both meter values untouched.
                        var Float = Convert.ToSingle(CenterCircleList[selectnumber].Tempature);
                    }
                    viewModel.MeterProgress = Convert.ToDouble(CenterCircleList[selectnumber].MeterValue);
                    viewModel.MeterTempatureProgress = Convert.ToDouble(CenterCircleList[selectnumber].Tempature);
                }
                catch (Exception f)
                {
                }
            }), System.Windows.Threading.DispatcherPriority.Background);
        }
        /// <summary>
        /// 渐层处理
        /// </summary>
        /// <param name="drawpath"></param>
        private void MeterGradient(Path drawpath)
        {
            // Only the last gradient stop of the stroke is recoloured, so the stroke must be a
            // GradientBrush with at least one stop. Above 75, the red channel is value * 255 /
            // 100: 80 gives 204, and 90 gives 229.5, which Convert.ToInt32 rounds to 230. A value
            // above 100 exceeds 255, makes Convert.ToByte throw, and is then caught by the caller.
            if (Convert.ToDouble(CenterCircleList[selectnumber].MeterValue) > 75)
            {
                var result = Convert.ToDouble(CenterCircleList[selectnumber].MeterValue) * 255 / 100;
                SolidColorBrush Sm = new SolidColorBrush();
                Sm.Color = Color.FromArgb(200, Convert.ToByte(Convert.ToInt32(result)), 0, 50);
                ((System.Windows.Media.GradientBrush)drawpath.Stroke).GradientStops.Last().Color = Sm.Color;
            }
            else
            {
                // At 75 or below, the last stop is set to a mostly opaque white.
                SolidColorBrush Sm = new SolidColorBrush();
                Sm.Color = Color.FromArgb(230, 255, 255, 255);
                ((System.Windows.Media.GradientBrush)drawpath.Stroke).GradientStops.Last().Color = Sm.Color;
            }

        }
        /// <summary>
        /// Stores the new selection. For GPU or CPU it reads that device's alert text into a local
        /// variable; for memory it reads nothing.
        /// </summary>
        private async void SelectTopic(int selectNumber)
        {
            selectnumber = selectNumber;
            if (selectnumber == 2)
            {
                string gpuerror = viewModel.strGPUAlert;
            }
            else if (selectnumber == 1)
            {
                string cpuerror = viewModel.strCPUAlert;
            }
            else if (selectnumber == 0)
            {
            }
        }


        /// <summary>
        /// Remembers which third the hover glow is playing for, so each storyboard begins once per
        /// entry rather than on every move event. Rectangle_PointerExited clears it so that the
        /// next entry restarts the glow.
        /// </summary>
        string RectangleStatus = "";

        /// <summary>
        /// Hides all three glow circles and stops their storyboards when the pointer leaves the
        /// rectangle.
        /// </summary>
        private void Rectangle_PointerExited(object sender, MouseEventArgs e)
        {
            circle_left.Visibility = Visibility.Hidden;
            circle_center.Visibility = Visibility.Hidden;
            circle_right.Visibility = Visibility.Hidden;
            leftSmallCircleStoryboard.Stop();
            centerSmallCircleStoryboard.Stop();
            rightSmallCircleStoryboard.Stop();
            RectangleStatus = "";
        }
        /// <summary>
        /// Uses the same thirds as Rectangle_PointerPressed. The hovered third's tip is fully
        /// opaque, the other two keep 1 or 0.5 according to the current selection, and only the
        /// hovered third's glow circle and storyboard run.
        /// </summary>
        private void Rectangle_PointerMoved(object sender, MouseEventArgs e)
        {
            try
            {
                Point pos = e.GetPosition(sender as Rectangle);
                Rectangle Temp = sender as Rectangle;
                double RealWidth = Temp.Width / 3;
                double right_d = RealWidth * 2;
                double left_d = RealWidth;
                double xAs = pos.X;
                double yAs = pos.Y;
                //第三个区块
                if (xAs > right_d)
                {
                    MemoryTipsGrid.Opacity = selectnumber == 0 ? 1 : 0.5;
                    CpuTipsGrid.Opacity = selectnumber == 1 ? 1 : 0.5;
                    GpuTipsGrid.Opacity = 1;
                    //圆心光
                    circle_left.Visibility = Visibility.Hidden;
                    circle_center.Visibility = Visibility.Hidden;
                    circle_right.Visibility = Visibility.Visible;
                    leftSmallCircleStoryboard.Stop();
                    centerSmallCircleStoryboard.Stop();
                    var temps = "GPUStatus";
                    if (temps != RectangleStatus)
                    {
                        rightSmallCircleStoryboard.Begin();
                            RectangleStatus = temps;
                    }
                }
                //第一個區塊
                else if (xAs < left_d)
                {
                    MemoryTipsGrid.Opacity = 1;
                    CpuTipsGrid.Opacity = selectnumber == 1 ? 1 : 0.5;
                    GpuTipsGrid.Opacity = selectnumber == 2 ? 1 : 0.5;
                    circle_left.Visibility = Visibility.Visible;
                    circle_center.Visibility = Visibility.Hidden;
                    circle_right.Visibility = Visibility.Hidden;
                    rightSmallCircleStoryboard.Stop();
                    centerSmallCircleStoryboard.Stop();
                    var temps = "MemoryStatus";
                    if (temps != RectangleStatus)
                    {
                        leftSmallCircleStoryboard.Begin();
                            RectangleStatus = temps;
                    }
                }
                else if (xAs >= left_d && xAs <= right_d)
                {
                    MemoryTipsGrid.Opacity = selectnumber == 0 ? 1 : 0.5;
                    CpuTipsGrid.Opacity = 1;
                    GpuTipsGrid.Opacity = selectnumber == 2 ? 1 : 0.5;
                    circle_left.Visibility = Visibility.Hidden;
                    circle_center.Visibility = Visibility.Visible;
                    circle_right.Visibility = Visibility.Hidden;
                    rightSmallCircleStoryboard.Stop();
                    leftSmallCircleStoryboard.Stop();
                    
                    var temps = "CPUStatus";
                    if (temps != RectangleStatus)
                    {
                        centerSmallCircleStoryboard.Begin();
                            RectangleStatus = temps;
                    }

                }
            }
            catch (Exception n)
            {
            }
        }

        /// <summary>
        /// Returns from the detailed panel to the summary panel.
        /// </summary>
        private void BatteryError_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            NormalDetialStackPanel.Visibility = Visibility.Hidden;
            NormalDetialInformation.Visibility = Visibility.Visible;
        }

        /// <summary>
        /// Looks up the rotating centre storyboard and starts it each time the view loads.
        /// </summary>
        private void Page_Loaded(object sender, RoutedEventArgs e)
        {
            CenterCircleRoundStoryBoard = (Storyboard)TryFindResource("CenterCircleRoundStoryBoard");
            CenterCircleRoundStoryBoard.Begin();
        }

        private void ContentControl_Unloaded(object sender, RoutedEventArgs e)
        {
            
            // Because the single instance can be loaded again later, unloading publishes
            // "System_OFF" on the System/Control topic and stops the centre storyboard.
            // Page_Loaded starts that storyboard again next time.
            ViewModel.SendTopicToServer(systemControlTopic, new MQTTSingleDataModel<string>("System_OFF"));
            CenterCircleRoundStoryBoard = (Storyboard)TryFindResource("CenterCircleRoundStoryBoard");
            CenterCircleRoundStoryBoard.Stop();
            System.GC.Collect();
        }

        /// <summary>
        /// Resets every selectable icon to its normal image, so that the handler which called it
        /// can then mark only the clicked one.
        /// </summary>
        private void ReloadSystemIcon()
        {
            GpuInfoImg.Source = ThemesImageLoader.LoadBitmapFromResource("btn-GPU-n.png");
            DiskInfoImg.Source = ThemesImageLoader.LoadBitmapFromResource("btn-HD-n.png");
            CpuErrorInfoImg.Source = ThemesImageLoader.LoadBitmapFromResource("ico-warning.png");
            GpuErrorInfoImg.Source = ThemesImageLoader.LoadBitmapFromResource("ico-warning.png");
        }
        /// <summary>
        /// Each of the five panel handlers resets the icons, marks the clicked image, and shows
        /// exactly one of the GPU, disk, CPU error, GPU error and fan error grids, hiding the other
        /// four.
        /// </summary>
        private void DiskPanel_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            
            if (sender is Image stackPanel)
            {
                ReloadSystemIcon();
                stackPanel.Source = ThemesImageLoader.LoadBitmapFromResource("btn-HD-s.png");
                GpuGrid.Visibility = Visibility.Hidden;
                DiskGrid.Visibility = Visibility.Visible;
                CpuErrorGrid.Visibility = Visibility.Hidden;
                GpuErrorGrid.Visibility = Visibility.Hidden;
                FanErrorGrid.Visibility = Visibility.Hidden;
            }
        }
        private void GPUPanel_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            if (sender is Image stackPanel)
            {
                ReloadSystemIcon();
                stackPanel.Source = ThemesImageLoader.LoadBitmapFromResource("btn-GPU-s.png");
                GpuGrid.Visibility = Visibility.Visible;
                DiskGrid.Visibility = Visibility.Hidden;
                CpuErrorGrid.Visibility = Visibility.Hidden;
                GpuErrorGrid.Visibility = Visibility.Hidden;
                FanErrorGrid.Visibility = Visibility.Hidden;
            }
        }
        private void CPURrrorPanel_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            if (sender is Image stackPanel)
            {
                ReloadSystemIcon();
                stackPanel.Source = ThemesImageLoader.LoadBitmapFromResource("ico-warning.png");
                GpuGrid.Visibility = Visibility.Hidden;
                DiskGrid.Visibility = Visibility.Hidden;
                CpuErrorGrid.Visibility = Visibility.Visible;
                GpuErrorGrid.Visibility = Visibility.Hidden;
                FanErrorGrid.Visibility = Visibility.Hidden;
            }
        }
        private void GPUErrorPanel_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            if (sender is Image stackPanel)
            {
                ReloadSystemIcon();
                stackPanel.Source = ThemesImageLoader.LoadBitmapFromResource("ico-warning.png");
                GpuGrid.Visibility = Visibility.Hidden;
                DiskGrid.Visibility = Visibility.Hidden;
                CpuErrorGrid.Visibility = Visibility.Hidden;
                GpuErrorGrid.Visibility = Visibility.Visible;
                FanErrorGrid.Visibility = Visibility.Hidden;
            }
        }
        private void FanErrorPanel_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            if (sender is Image stackPanel)
            {
                ReloadSystemIcon();
                stackPanel.Source = ThemesImageLoader.LoadBitmapFromResource("ico-warning.png");
                GpuGrid.Visibility = Visibility.Hidden;
                DiskGrid.Visibility = Visibility.Hidden;
                CpuErrorGrid.Visibility = Visibility.Hidden;
                GpuErrorGrid.Visibility = Visibility.Hidden;
                FanErrorGrid.Visibility = Visibility.Visible;
            }
        }
        //重新加载颜色文件
        public void Reflash()
        {
            // Reloads every Image in the visual tree from the current theme, keyed by the last
            // path segment of its source.
            List<Image> m = UWP_Refactor.Utility.FindVisualChildList<Image>(this);
            foreach (Image img in m)
            {
                try
                {
                    // An image with no Source throws on ToString; the catch skips that image and
                    // moves on to the next.
                    string s = img.Source.ToString().Split('/').Last();
                    // Images whose names contain switch, radio or check are not reloaded by name.
                    // Instead their DataContext is cleared and restored, which makes their
                    // bindings pick the image again.
                    if (!s.Contains("switch") && !s.Contains("radio") && !s.Contains("check"))
                    { img.Source = ThemesImageLoader.LoadBitmapFromResource(s); }
                    else
                    {
                        object data = img.DataContext;
                        img.DataContext = null;
                        img.DataContext = data;
                    }
                    // The three base images are loaded by exact name here as well.
                    if (s.Equals("div-base-R.png"))
                    {
                        img.Source = ThemesImageLoader.LoadBitmapFromResource(s);
                    }
                    if (s.Equals("div-base-L.png"))
                    {
                        img.Source = ThemesImageLoader.LoadBitmapFromResource(s);
                    }
                    if (s.Equals("div-base.png"))
                    {
                        img.Source = ThemesImageLoader.LoadBitmapFromResource(s);
                    }
                }
                catch (Exception e)
                {
                }
            }
        }
    }
}
