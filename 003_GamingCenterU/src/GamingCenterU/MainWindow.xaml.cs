/*
 * Drives the main WPF window: it binds several view-model instances to the XAML, applies the
 * stored language and theme, and waits on a background task for the view model's server connection
 * before sending a batch of status requests and showing the settings page. Incoming messages
 * arrive through the view model's MainDataChange event, and Datachange routes them by topic to
 * switch language or turn off navigation hints. Four named images act as page tabs. Hovering over
 * one flattens and highlights it through its own DispatcherTimer tilt animation. Clicking one
 * calls NavigationPage, which swaps rootFrame's content under a lock and may show a step-by-step
 * hint overlay tracked in PageNavationDic.
 */
using GamingCenterU.Views;
using LiveCharts.Wpf;
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Media.Animation;
using System.Windows.Media.Effects;
using System.Windows.Media.Media3D;
using System.Windows.Threading;
using UWP_Refactor;
using UWP_Refactor.Helpers;
using UWP_Refactor.Models;

namespace GamingCenterU
{
    /// <summary>
    /// MainWindow.xaml 的交互逻辑
    /// </summary>
    public partial class MainWindow : Window,Views.IThemesChange
    {
 

        /// <summary>
        /// Main view model, taken from CreateInstance. It is the window's DataContext, raises
        /// MainDataChange and sends every outgoing topic.
        /// </summary>
        private UWP_Refactor.ViewModels.MainPageViewModel _viewModel = UWP_Refactor.ViewModels.MainPageViewModel.CreateInstance;
        /// <summary>
        /// ViewModel
        /// </summary>
        public UWP_Refactor.ViewModels.MainPageViewModel ViewModel
        {
            get
            {
                return _viewModel;
            }
        }


        /// <summary>
        /// Key of the page currently in rootFrame. It matches an image's Name, so hover and click
        /// handlers can tell the active tab apart. It starts as SettingView because that is the
        /// page FirstNivagation shows first.
        /// </summary>
        private string CurrentPage = "SettingView";
        /// <summary>
        /// The four tab images, filled in the constructor. View_MouseLeftButtonDown walks this list
        /// to reset every tab except the current one.
        /// </summary>
        private List<Image> ImageList = new List<Image>();


        /// <summary>
        /// Topic strings passed to the view model's send methods. Replies come back under different
        /// topic names, such as Languages/Info, which Datachange compares against.
        /// </summary>
        const string openvinoControlTopic = "Openvino/Control";
        const string supportTopic = "Customize/Control";
        const string lighBarTopic = "MyRgbLightbar/Control";
        const string keyboardTopic = "Keyboard/Ctrl";
        const string FanContrlTopic = "Fan/Control";
        const string systemControlTopic = "System/Control";
        const string LanguageTopic = "Languages/Control";
        const string settingContrlsTopic = "Setting/Control";
        /// <summary>
        /// Spinner storyboard fetched with TryFindResource, so it can be null. Loading therefore
        /// uses null-conditional calls on it.
        /// </summary>
        private Storyboard LodingimgStoryBoard;
        private string emotion;
        private bool faceTrigger = true;

        /// <summary>
        /// Order matters: fan, system, light, setting, then main. NavigationPage reads index 2 as
        /// the LightViewModel, and ChangeLanguage applies a language in this order.
        /// </summary>
        private List<UWP_Refactor.ViewModels.ViewModelBase> viewModelList = new List<UWP_Refactor.ViewModels.ViewModelBase>();
        public MainWindow()
        {
           
            UWP_Refactor.ViewModels.FanViewModel fan = UWP_Refactor.ViewModels.FanViewModel.CreateInstance;
            UWP_Refactor.ViewModels.SystemViewModel system = UWP_Refactor.ViewModels.SystemViewModel.CreateInstance;
            UWP_Refactor.ViewModels.LightViewModel light = UWP_Refactor.ViewModels.LightViewModel.CreateInstance;
            UWP_Refactor.ViewModels.SettingViewModel setting = UWP_Refactor.ViewModels.SettingViewModel.CreateInstance;

            viewModelList.Add(fan);
            viewModelList.Add(system);
            viewModelList.Add(light);
            viewModelList.Add(setting);
            viewModelList.Add(_viewModel);
            // Named XAML elements such as LightText and rootFrame exist only after
            // InitializeComponent, so every DataContext assignment and ImageList entry has to come
            // after this call.
            InitializeComponent();
            this.Title = "ControlCenterU";
            ThemesImageLoader.ChangeThemesImage<MainWindow>(this);
            // Hands the UI dispatcher to the view model so it can marshal its own work onto this
            // window's thread.
            ViewModel.dispatcher = this.Dispatcher;
            this.DataContext = ViewModel;



            // The light and fan rows bind to their own view models, while the text elements inside
            // them bind to the main view model.
            LightViewPageRowHeight.DataContext = light;

            LightTextGird.DataContext = light;
            LightText.DataContext = ViewModel;

            PowerManagementPageRowHeight.DataContext = fan;
            PowerManagementTextGird.DataContext = fan;
            PowerManagementText.DataContext = ViewModel;

            // Each image's Name doubles as a page key in NavigationPage, SwitchChangeImageSource
            // and SwitchChange3DAngle.
            ImageList.Add(SettingView);
            ImageList.Add(FanView);
            ImageList.Add(LightView);
            ImageList.Add(SystemView);


            // Runs without being awaited, so the stored language is applied once its asynchronous
            // read finishes, possibly after the constructor returns.
            InitlizeLanguage();

            Utility.CheckingDir();
            // Removing the handler before adding it keeps at most one Datachange subscription for
            // this window, even if this code runs twice.
            ViewModel.MainDataChange -= Datachange;
            ViewModel.MainDataChange += Datachange;

            LodingimgStoryBoard = (Storyboard)this.TryFindResource("LodingimgStoryBoard");
            // Each of the four timers drives one tab's tilt animation at a 1 ms interval, so the
            // animation advances once per dispatcher tick. The timers are only started from
            // SwitchChange3DAngle.
            if (SettingViewTimer == null)
            {
                SettingViewTimer = new DispatcherTimer();
                SettingViewTimer.Tick += SettingView_Tick;
                SettingViewTimer.Interval = new TimeSpan(0, 0, 0, 0, 1);
            }

            if (LightViewTimer == null)
            {
                LightViewTimer = new DispatcherTimer();
                LightViewTimer.Tick += LightView_Tick;
                LightViewTimer.Interval = new TimeSpan(0, 0, 0, 0, 1);
            }

            if (FanViewTimer == null)
            {
                FanViewTimer = new DispatcherTimer();
                FanViewTimer.Tick += FanView_Tick;
                FanViewTimer.Interval = new TimeSpan(0, 0, 0, 0, 1);
            }
            if (SystemViewTimer == null)
            {
                SystemViewTimer = new DispatcherTimer();
                SystemViewTimer.Tick += SystemView_Tick;
                SystemViewTimer.Interval = new TimeSpan(0, 0, 0, 0, 1);
            }
            // Sends the current local time on the system topic as soon as the window is built.
            ViewModel.SendTopicToServer(systemControlTopic, new { Time = DateTime.Now },true);

            // OnRendering is attached to WPF's per-frame Rendering event and runs once for every
            // frame the UI draws.
            CompositionTarget.Rendering += OnRendering;
            
        }

        /// <summary>
        /// Restarts the shared stopwatch, then blocks the UI thread for 3 ms on every rendered
        /// frame. The method has no await, so it runs entirely synchronously.
        /// </summary>
        private async void OnRendering(object sender, EventArgs e)
        {
            sw.Reset();

            sw.Start();

            Thread.Sleep(3);
        }






        /// <summary>
        /// The sign of this field picks the direction: positive tilts toward Allangle, negative
        /// returns toward 0. SwitchChange3DAngle sets it to ±4 before starting the timer.
        /// </summary>
        private int SettingSpeedAngle = 2;
        private DispatcherTimer SettingViewTimer;

        /// <summary>
        /// Each tick moves the tab by SettingSpeedAngle degrees and by fixed skew and scale steps.
        /// Example at +4: after 10 ticks the angle is 40, the skew is 10 and ScaleY is 0.9. The
        /// clamp then pins those values and stops the timer. At −4, ten ticks bring everything back
        /// to 0, 0 and 1.
        /// </summary>
        private void SettingView_Tick(object sender, EventArgs e)
        {
            if (SettingSpeedAngle > 0)
            {

                // Both branches add the signed speed. Changing the sign while the timer runs
                // reverses the animation on its next tick.
                SettingViewAngle.Angle += SettingSpeedAngle;


                SettingViewGridSkew.AngleY += 1;
                SettingViewScaleY.ScaleY -= 0.01;

                if (SettingViewAngle.Angle >= Allangle)
                {
                    SettingViewAngle.Angle = Allangle;
                    SettingViewGridSkew.AngleY = 10;
                    SettingViewScaleY.ScaleY = 0.9;
                    SettingViewTimer.Stop();

                }
            }
            else
            {
                SettingViewAngle.Angle += SettingSpeedAngle;
                SettingViewGridSkew.AngleY -= 1;
                SettingViewScaleY.ScaleY += 0.01;
                if (SettingViewAngle.Angle <= 0)
                {
                    SettingViewAngle.Angle = 0;
                    SettingViewGridSkew.AngleY = 0;
                    SettingViewScaleY.ScaleY = 1;
                    SettingViewTimer.Stop();
                }
            }
        }


        private int LightSpeedAngle = 2;
        private DispatcherTimer LightViewTimer;

        /// <summary>
        /// Same tilt scheme as the settings tab, but without scaling. The skew rises by 0.25 per
        /// tick, and reaching Allangle snaps the skew to 4. Returning to angle 0 resets the skew to
        /// 0.
        /// </summary>
        private void LightView_Tick(object sender, EventArgs e)
        {

            if (LightSpeedAngle > 0)
            {

                LightViewAngle.Angle += LightSpeedAngle;


                LightViewGridSkew.AngleY += 0.25;


                if (LightViewAngle.Angle >= Allangle)
                {
                    LightViewAngle.Angle = Allangle;
                    LightViewGridSkew.AngleY = 4;

                    LightViewTimer.Stop();

                }
            }
            else
            {
                LightViewAngle.Angle += LightSpeedAngle;
                LightViewGridSkew.AngleY -= 0.25;
                if (LightViewAngle.Angle <= 0)
                {
                    LightViewAngle.Angle = 0;
                    LightViewGridSkew.AngleY = 0;

                    LightViewTimer.Stop();
                }
            }

        }

        private int FanSpeedAngle = 2;
        private DispatcherTimer FanViewTimer;
        /// <summary>
        /// Mirror of the light tab: the skew falls by 0.25 per tick and snaps to −4 at full tilt,
        /// so this tab leans the opposite way. Returning to angle 0 resets the skew to 0.
        /// </summary>
        private void FanView_Tick(object sender, EventArgs e)
        {

            if (FanSpeedAngle > 0)
            {

                FanViewAngle.Angle += FanSpeedAngle;


                FanViewGridSkew.AngleY -= 0.25;
               

                if (FanViewAngle.Angle >= Allangle)
                {
                    FanViewAngle.Angle = Allangle;
                    FanViewGridSkew.AngleY = -4;

                    FanViewTimer.Stop();

                }
            }
            else
            {
                FanViewAngle.Angle += FanSpeedAngle;
                FanViewGridSkew.AngleY += 0.25;
                if (FanViewAngle.Angle <= 0)
                {
                    FanViewAngle.Angle = 0;
                    FanViewGridSkew.AngleY = 0;

                    FanViewTimer.Stop();
                }
            }
        }

        private int SystemSpeedAngle = 2;
        private DispatcherTimer SystemViewTimer;
        /// <summary>
        /// Mirror of the settings tab: the skew falls by 1 per tick and ScaleY by 0.01. At Allangle
        /// these are pinned to −10 and 0.9. At 0 they reset to 0 and 1.
        /// </summary>
        private void SystemView_Tick(object sender, EventArgs e)
        {
            if (SystemSpeedAngle > 0)
            {

                SystemViewAngle.Angle += SystemSpeedAngle;


                SystemViewGridSkew.AngleY -= 1;
                SystemViewScaleY.ScaleY -= 0.01;


                if (SystemViewAngle.Angle >= Allangle)
                {
                    SystemViewAngle.Angle = Allangle;
                    SystemViewGridSkew.AngleY = -10;
                    SystemViewScaleY.ScaleY = 0.9;

                    SystemViewTimer.Stop();

                }
            }
            else
            {
                SystemViewAngle.Angle += SystemSpeedAngle;
                SystemViewGridSkew.AngleY += 1;
                SystemViewScaleY.ScaleY += 0.01;
                if (SystemViewAngle.Angle <= 0)
                {
                    SystemViewAngle.Angle = 0;
                    SystemViewGridSkew.AngleY = 0;
                    SystemViewScaleY.ScaleY = 1;
                    SystemViewTimer.Stop();
                }
            }
        }

        /// <summary>
        /// Largest tilt, in degrees, used by all four tab animations. At a speed of 4 a tab needs
        /// 10 ticks to get from 0 to here.
        /// </summary>
        private int Allangle = 40;
        Stopwatch sw = new Stopwatch();
        private object handlock = new object();

        /// <summary>
        /// Handler for MainDataChange. The payload is serialized to JSON and parsed back as dynamic
        /// so its fields can be read by name. The three topic checks are independent, and any other
        /// topic is ignored.
        /// </summary>
        private async void Datachange(object topic, object data)
        {

            if (topic.ToString().Equals("Languages/Info"))
            {

                var jsonString = await Json.StringifyAsync(data);
               var language = await Json.ToObjectAsync<dynamic>(jsonString);
                // Applies the language only when the payload carries a Language field.
                // InitlizeLanguage then stores it and pushes it to every view model.
                if (language.Language != null)
                {
                    string lang = language.Language;

                    InitlizeLanguage(lang);
                }


            }

            if (topic.ToString().Equals("Customize/Info"))
            {

                var jsonString = await Json.StringifyAsync(data);
                var support = await Json.ToObjectAsync<dynamic>(jsonString);

                // This target value turns off all navigation hints, both in memory and in the
                // persisted NavigationSwitch setting. The dictionary indexer adds any missing key.
                // So if this arrives before InitlizePageNavigation runs, the dictionary is no
                // longer empty and keeps these false entries.
                if (support.CustomizeTarget =="9")
                {
                    _NavationNext = false;
                    PageNavationDic["LightView"] = false;
                    PageNavationDic["SystemView"] = false;
                    PageNavationDic["FanView"] = false;
                    await SettingsStorageExtensions.SaveAsync("NavigationSwitch", false);
                }

            }
            if (topic.ToString().Equals("Openvino/Facedetection"))
            {
                var jsonString = await Json.StringifyAsync(data);
                dynamic command = await Json.ToObjectAsync<dynamic>(jsonString);
                // The switch on the Face value is posted to the window's dispatcher at Background
                // priority, so it runs on the UI thread after pending higher-priority work.
                this.Dispatcher?.BeginInvoke((Action)(() =>
                {

                    if (command.Face != null)
                    {
                        string state = command.Face;
                        switch (state)
                        {
                            case "NoFace":
                                break;
                            case "Male":

                                break;
                            case "Female":
                                break;
                            case "HasFace":
                                break;
                            case "Emotion":
                                break;

                        }
                    }

                }), DispatcherPriority.Background);
            }
        }
        /// <summary>
        /// Reloads the persisted hint switch on every call but fills PageNavationDic only while it
        /// is empty. Later calls therefore leave per-page flags alone, including those set to false
        /// when a hint sequence was finished.
        /// </summary>
        private async void InitlizePageNavigation()
        {
            _NavationNext = await SettingsStorageExtensions.ReadAsync<bool>("NavigationSwitch");
            if (PageNavationDic.Count == 0)
            {
                PageNavationDic.Add("FanView", _NavationNext);
                PageNavationDic.Add("LightView", _NavationNext);
                PageNavationDic.Add("SystemView", _NavationNext);
            }

        }

        /// <summary>
        /// With no argument, this applies the stored Language setting, or en-us when none is
        /// stored. With an argument, it saves the argument first and then applies it, so the choice
        /// survives a restart.
        /// </summary>
        private async void InitlizeLanguage(string lang = null)
        {
            if (lang == null)
            {
                var lng = await SettingsStorageExtensions.ReadAsync<string>("Language");
                if (lng != null)
                    ChangeLanguage(lng);
                else ChangeLanguage("en-us");
            }
            else
            {
                await SettingsStorageExtensions.SaveAsync("Language", lang);
                ChangeLanguage(lang);
            }
        }
        /// <summary>
        /// Shows the loading overlay, then polls the connection on a thread-pool task. The task
        /// checks every 600 ms and gives up after 200 attempts, about 120 seconds. The catch covers
        /// only setting up the task, not exceptions thrown inside it.
        /// </summary>
        private void FirstNivagation()
        {
            try
            {
                Loading(true);
                Task<int> tasek = new Task<int>(() =>
                {
                    int BREAK = 0;
                    while (true)
                    {

                        // On success the loop breaks before BREAK is incremented, so the returned
                        // count stays below 200 and the continuation does not close the window.
                        if (ViewModel.ConnectionStatus)
                        {

                            // The command batch and the page change are posted to the UI thread
                            // because rootFrame and the overlay can only be touched there. The 2.5
                            // s delay keeps the spinner up while the initial status replies come
                            // in.
                            this.Dispatcher?.BeginInvoke((Action)(async () =>
                            {
                                List<Command> commandlist = new List<Command>();
                                commandlist.Add(new Command { key = settingContrlsTopic, value = new { Action = "GETSTATUS" } });
                                commandlist.Add(new Command { key = systemControlTopic, value = new { Action = "System_OFF" } });
                                commandlist.Add(new Command { key = keyboardTopic, value = new { Action = "GETSTATUS" } });
                                commandlist.Add(new Command { key = lighBarTopic, value = new { Action = LightBarAction.GETSTATUS.ToString() } });
                                commandlist.Add(new Command { key = supportTopic, value = new { Action = SupportAction.GETSUPPORT.ToString() } });
                                commandlist.Add(new Command { key = supportTopic, value = new { Action = SupportAction.GETSETUPINFO.ToString() } });
                                commandlist.Add(new Command { key = LanguageTopic, value = new { Action = "GET" } });
                                commandlist.Add(new Command { key = LanguageTopic, value = new { Action = "EnableTray" } });
                                ViewModel.SendNumbersTopicToServer(commandlist);
                                rootFrame.Content = Views.SettingView.CreateInstance;
                                await Task.Delay(2500);
                                Loading(false);

                            }), DispatcherPriority.Background);



                            break;
                        }


                        Thread.Sleep(600);
                        BREAK++;
                        if (BREAK >= 200)
                        {

                            break;
                        }





                    }
                    return BREAK;
                });
                // Runs only if the polling task finished without an exception. A result of 200
                // means the connection never came up, so the window is closed on the UI thread.
                tasek.ContinueWith(task =>
                {
                    if (task.Result >= 200)
                    {

                        string error = string.Format("ServiceTimeout：{0}", "Error");
                        this.Dispatcher?.BeginInvoke((Action)(() =>
                        {
                            this.Close();

                        }), DispatcherPriority.Background);
                    }


                }, TaskContinuationOptions.OnlyOnRanToCompletion);
                tasek.Start();
            }
            catch (Exception)
            {

            }
        }
        /// <summary>
        /// Loading(true) shows the overlay and starts the spinner. Loading(false) first starts
        /// reloading the hint settings without awaiting them, then blocks the calling thread for
        /// 300 ms, then hides the overlay.
        /// </summary>
        private void Loading(bool start)
        {
            if (start)
            {
                LodingimgStoryBoard?.Begin();
                ServiceLoading.Visibility = Visibility.Visible;
            }
            else
            {
                InitlizePageNavigation();
                Thread.Sleep(300);
                LodingimgStoryBoard?.Stop();
                ServiceLoading.Visibility = Visibility.Collapsed;
            }
        }
        /// <summary>
        /// Forwards the language code to each view model in viewModelList order.
        /// </summary>
        private void ChangeLanguage(string language)
        {
            foreach (var viewModel in viewModelList)
            {
                viewModel.ChangeLanguage(language);
            }
        }

        /// <summary>
        /// Guards NavigationPage. TryEnter waits up to 10 seconds. If the lock isn't acquired, the
        /// method does nothing, not even hiding the overlay.
        /// </summary>
        private object Server_lock = new object();
        private bool _NavationNext = false;
        /// <summary>
        /// Per-page flag telling whether that page's hint overlay should still be shown. Keys are
        /// FanView, LightView and SystemView.
        /// </summary>
        private Dictionary<string, bool> PageNavationDic = new Dictionary<string, bool>() { };
        /// <summary>
        /// Hides all three hint overlays, swaps rootFrame's content for the requested page's shared
        /// instance and, for the three hint pages, shows the overlay if its flag is still true. The
        /// method has no await, so it runs synchronously, and CurrentPage is already updated when
        /// it returns.
        /// </summary>
        private async void NavigationPage(string pageName)
        {
            NavigationSystemPop.Visibility = Visibility.Collapsed;
            NavigationLightPop.Visibility = Visibility.Collapsed;
            NavigationFanPop.Visibility = Visibility.Collapsed;
            if (Monitor.TryEnter(Server_lock, 10000))
            {

                try
                {
                    switch (pageName)
                    {
                        case "SettingView":

                            rootFrame.Content = Views.SettingView.CreateInstance;
                            break;

                        case "FanView":

                            rootFrame.Content = Views.FanView.CreateInstance;
                            try
                            {
                                // Reading a key not yet added by InitlizePageNavigation throws
                                // KeyNotFoundException. The empty catch swallows it, so the
                                // overlay simply stays collapsed.
                                if (PageNavationDic[pageName])
                                {

                                    InitalizeNavigationPop(NavigationFanPop);
                                    NavigationFanPop.Visibility = Visibility.Visible;
                                }
                                else
                                {
                                    NavigationFanPop.Visibility = Visibility.Collapsed;
                                }
                            }
                            catch
                            {
                            }
                            break;
                        case "LightView":

                            rootFrame.Content = Views.LightView.CreateInstance;
                            try
                            {
                                // Index 2 is the LightViewModel added in the constructor. Without
                                // an RGB keyboard, the light hint is switched off for the rest of
                                // the session before the flag is read.
                                if (viewModelList[2] is UWP_Refactor.ViewModels.LightViewModel)
                                {
                                    var light = viewModelList[2] as UWP_Refactor.ViewModels.LightViewModel;
                                    if (!light.Keyboard_IsRgbKeyboard)
                                        PageNavationDic[pageName] = false;
                                }
                                if (PageNavationDic[pageName])
                                {

                                    InitalizeNavigationPop(NavigationLightPop);
                                    NavigationLightPop.Visibility = Visibility.Visible;
                                }
                                else
                                {
                                    NavigationLightPop.Visibility = Visibility.Collapsed;
                                }
                            }
                            catch
                            {
                            }
                            break;
                        case "SystemView":
                            // Only the system page sends System_ON on entry. FirstNivagation and
                            // Window_Closing send System_OFF.
                            _viewModel.SendTopicToServer(systemControlTopic, new { Action = "System_ON" }, true);

                            rootFrame.Content = Views.SystemView.CreateInstance;
                            try
                            {
                                if (PageNavationDic[pageName])
                                {

                                    InitalizeNavigationPop(NavigationSystemPop);
                                    NavigationSystemPop.Visibility = Visibility.Visible;
                                }
                                else
                                {
                                    NavigationSystemPop.Visibility = Visibility.Collapsed;

                                }
                            }
                            catch
                            {
                            }
                            break;

                    }

                    // This is set even for a name that matches no case, in which case rootFrame
                    // stays unchanged.
                    CurrentPage = pageName;

                }
                finally
                {
                    Monitor.Exit(Server_lock);
                    // Hides the loading overlay after every navigation that got the lock, which
                    // also reloads the hint settings through Loading(false).
                    Loading(false);
                }
            }
        }



        private void Setting_Grid_MouseDown(object sender, MouseButtonEventArgs e)
        {
            // Opens the settings dialog modally with every view model and the language list. The
            // dialog also gets the background images and this window, and the call blocks until
            // the dialog closes.
            SettingsWindow condition = new SettingsWindow(viewModelList, ViewModel.GetLanguages());
            condition.bg = bg;
            condition.bg_mask = bg_mask;
            condition._windows = this;
                condition?.ShowDialog();
           

        }

        /// <summary>
        /// Navigates only when the clicked image is not already the current page. After that, every
        /// tab except the current one is reset to its normal picture. The clicked tab keeps the
        /// highlight it got on hover, because NavigationPage has already set CurrentPage.
        /// </summary>
        private void View_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {



            if (sender is Image)
            {
                Image image = sender as Image;
                if (image.Name != CurrentPage)
                {
                    NavigationPage(image.Name);

                }
                foreach (var imgae in ImageList)
                {
                    if (imgae.Name != CurrentPage)
                    {
                        if (imgae.Name.Contains("View"))


                        {
                            SwitchChangeImageSource(imgae, imgae.Name, false);

                        }
                    }
                }
            }
        }

        /// <summary>
        /// Turning on (hover) sets the speed to −4, which animates a tab back to flat. Turning off
        /// sets +4, which tilts it to Allangle. A name that matches none of the four pages starts
        /// no timer.
        /// </summary>
        private void SwitchChange3DAngle(Image image, string SourceString, bool SwitchOn)
        {
            int openAngle = -4;
            int closeAngle = 4;

            try
            {
                switch (SourceString)
                {
                    case ("SystemView"):
                        SystemSpeedAngle = SwitchOn ? openAngle : closeAngle;
                        SystemViewTimer.Start();
                        break;
                    case ("LightView"):
                        LightSpeedAngle = SwitchOn ? openAngle : closeAngle;
                        LightViewTimer.Start();
                        break;
                    case ("FanView"):
                        FanSpeedAngle = SwitchOn ? openAngle : closeAngle;
                        FanViewTimer.Start();
                        break;
                    case ("SettingView"):
                        SettingSpeedAngle = SwitchOn ? openAngle : closeAngle;
                        SettingViewTimer.Start();
                        break;
                    default:
                        break;
                }



            }
            catch (Exception)
            {
                
            }
        }


        /// <summary>
        /// Maps a tab's Name to its theme image pair: the -h file when on, the -n file when off. An
        /// unknown name leaves the image unchanged.
        /// </summary>
        private void SwitchChangeImageSource(Image image, string SourceString, bool SwitchOn)
        {
            try
            {
                switch (SourceString)
                {
                    case ("SystemView"):
                        image.Source = SwitchOn ? ThemesImageLoader.LoadBitmapFromResource("btn-main-cc-h.png") : ThemesImageLoader.LoadBitmapFromResource("btn-main-cc-n.png");
                        break;
                    case ("LightView"):
                        image.Source = SwitchOn ? ThemesImageLoader.LoadBitmapFromResource("btn-main-light-h.png") : ThemesImageLoader.LoadBitmapFromResource("btn-main-light-n.png");
                        break;
                    case ("FanView"):
                        image.Source = SwitchOn ? ThemesImageLoader.LoadBitmapFromResource("btn-main-launch-h.png") : ThemesImageLoader.LoadBitmapFromResource("btn-main-launch-n.png");
                        break;
                    case ("SettingView"):
                        image.Source = SwitchOn ? ThemesImageLoader.LoadBitmapFromResource("btn-main-switch-h.png") : ThemesImageLoader.LoadBitmapFromResource("btn-main-switch-n.png");
                        break;
                    default:
                        break;
                }



            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// Repeats the disconnect request every 500 ms until the view model reports no connection,
        /// blocking the UI thread until then.
        /// </summary>
        private void Window_Closed(object sender, EventArgs e)
        {
            _viewModel.MqttDisconncet();

            while (_viewModel.ConnectionStatus)
            {
                Thread.Sleep(500);
                _viewModel.MqttDisconncet();
            }
        }
        private void Window_Closed_ByCustom(object sender, MouseButtonEventArgs e)
        {
            // While hints are still enabled, the ShowNext dialog is shown before closing and
            // disconnecting.
            if (_NavationNext)
            {
                var condition = new ShowNext();
                    condition.ShowDialog();
                    
            }
            // Close raises the window's Closing and Closed events before the disconnect call on
            // the next line runs.
            this.Close();
            _viewModel.MqttDisconncet();
        }

        private void ToolBar_Loaded(object sender, RoutedEventArgs e)
        {
            ToolBar toolBar = sender as ToolBar;


            //如果省略下面的代码工具栏右下角会有一个黑色的箭头
            var overflowGrid = toolBar.Template.FindName("OverflowGrid", toolBar) as FrameworkElement;
            // Each template part may be missing from a custom ToolBar template, so it is changed
            // only if found. The main panel's border margin is set to zero.
            if (overflowGrid != null)
            {
                overflowGrid.Visibility = Visibility.Collapsed;
            }
            var mainPanelBorder = toolBar.Template.FindName("MainPanelBorder", toolBar) as FrameworkElement;
            if (mainPanelBorder != null)
            {
                mainPanelBorder.Margin = new Thickness();
            }


        }
        /// <summary>
        /// Lets the window be dragged only by its top tenth. For a window 600 units high, a press
        /// below y = 60 does nothing.
        /// </summary>
        private void window_MouseMove(object sender, MouseEventArgs e)
        {
            var p = e.GetPosition(this);
            var moreTipHeight = this.Height * 1 / 10;
            bool inTopCanMove = p.Y < moreTipHeight;
            if (e.LeftButton == MouseButtonState.Pressed & inTopCanMove)
            {
                this.DragMove();
            }
        }
        private void window_MouseLeave(object sender, MouseEventArgs e)
        {


        }

        private void window_MouseEnter(object sender, MouseEventArgs e)
        {


        }
        private void Window_Minize_ByCustom(object sender, MouseButtonEventArgs e)
        {
            this.WindowState = WindowState.Minimized;
        }
        /// <summary>
        /// Reads the theme's Style resource. When it names a style, this switches the image path
        /// and style, then reloads the tab images with the settings tab highlighted and the
        /// background. The icon and logo calls below run whether or not a style was found.
        /// </summary>
        async void Views.IThemesChange.ChangeThemes()
        {

            var loadFromJson = await ThemesImageLoader.LoadStyleResourceFromPath<dynamic>("Style", Assembly.GetExecutingAssembly());
            if (loadFromJson != null)
            {
                if (loadFromJson.style != null)
                {
                    string styleThemes = loadFromJson.style;
                    ThemesImageLoader.SetImageLoadPath(styleThemes);
                    ThemesImageLoader.ChangeThemesStyle(styleThemes);
                    SettingView.Source = ThemesImageLoader.LoadBitmapFromResource("btn-main-switch-h.png");
                    LightView.Source = ThemesImageLoader.LoadBitmapFromResource("btn-main-light-n.png");
                    FanView.Source = ThemesImageLoader.LoadBitmapFromResource("btn-main-launch-n.png");
                    SystemView.Source = ThemesImageLoader.LoadBitmapFromResource("btn-main-cc-n.png");
                    bg.Source = ThemesImageLoader.LoadBitmapFromResource("bg.png");


                }



            }
            this.Icon = ThemesImageLoader.LoadIconFromImagePath("logo");
            ThemesImageLoader.LoadBitmapFromImagePath("logo", this.logo);
            ThemesImageLoader.LoadBitmapFromImagePath("logo", this.bg);
        }

        /// <summary>
        /// Hover flattens the tab and shows its highlighted picture.
        /// </summary>
        private void View_MouseEnter(object sender, MouseEventArgs e)
        {
            if (sender is Image)
            {
                Image image = sender as Image;
                SwitchChange3DAngle(image, image.Name, true);
                SwitchChangeImageSource(image, image.Name, true);

            }
        }



        private void SwitchPopupText(string SourceString, bool open)
        {
            switch (SourceString)
            {
                case ("SystemView"):
                    break;
                case ("LightView"):
                    break;
                case ("FanView"):
                    break;
                case ("SettingView"):
                    break;
                default:
                    break;
            }
        }
        /// <summary>
        /// The current page's tab keeps its highlighted picture, and every other tab goes back to
        /// normal. In both cases the tab tilts back to Allangle.
        /// </summary>
        private void View_MouseLeave(object sender, MouseEventArgs e)
        {
            if (sender is Image)
            {
                Image image = sender as Image;
                if (image.Name != CurrentPage)
                {
                    SwitchChangeImageSource(image, image.Name, false);
                }
                else
                {
                    SwitchChangeImageSource(image, image.Name, true);
                }

                SwitchChange3DAngle(image, image.Name, false);
            }
        }

        /// <summary>
        /// Prepares a hint overlay so that only its second child, index 1, is visible. The index
        /// counts every child, but only Grid children are shown or hidden. For children [Grid,
        /// Grid, Grid] the result is collapsed, visible, collapsed.
        /// </summary>
        private void InitalizeNavigationPop(Grid grid)

        {
            int i = 0;
            foreach (var child in grid.Children)
            {
                if (child is Grid)
                {
                    Grid ck = child as Grid;
                    if (i == 1)
                        ck.Visibility = Visibility.Visible;
                    else ck.Visibility = Visibility.Collapsed;


                }
                i++;

            }
        }
        /// <summary>
        /// Each click hides the current hint step and shows the next sibling Grid. This works only
        /// inside a parent whose name contains navigation, in any case. Example with three steps:
        /// clicking step 1 shows step 2. Clicking step 2 hides the whole overlay and sets the
        /// current page's flag to false for this session only, since it is not saved.
        /// </summary>
        private void NaviationPop_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            if (sender is Grid)
            {
                Grid grid = sender as Grid;
                grid.Visibility = Visibility.Collapsed;
                Grid parentsGrid = grid.Parent as Grid;
                if (parentsGrid != null)
                {

                    if (parentsGrid.Name.ToLowerInvariant().Contains("navigation"))
                    {
                        int childrenId = 0;
                        foreach (var child in parentsGrid.Children)
                        {
                            if (child.Equals(grid))
                                break;
                            childrenId++;
                        }
                        // If the next sibling exists but is not a Grid, nothing further is shown,
                        // and the overlay stays up with no visible step.
                        if (parentsGrid.Children.Count > (childrenId + 1))
                        {
                            if (parentsGrid.Children[childrenId + 1] is Grid)
                            {
                                Grid ck = parentsGrid.Children[childrenId + 1] as Grid;
                                ck.Visibility = Visibility.Visible;
                            }

                        }
                        else
                        {
                            parentsGrid.Visibility = Visibility.Collapsed;
                            PageNavationDic[CurrentPage] = false;
                        }





                    }



                }
            }
        }


        /// <summary>
        /// Before the window closes, this turns face detection off and sends System_OFF, so the
        /// server is told even when the window is closed by other means.
        /// </summary>
        private void Window_Closing(object sender, System.ComponentModel.CancelEventArgs e)
        {
            ViewModel.SendTopicToServer(openvinoControlTopic, new { Action = "FACE_DETECTION_OFF" },false);
            ViewModel.SendTopicToServer(systemControlTopic, new { Action = "System_OFF" }, true);
        }

        /// <summary>
        /// Connection polling starts only once the window is loaded, so the loading overlay and
        /// rootFrame exist when FirstNivagation uses them.
        /// </summary>
        private void Window_Loaded(object sender, RoutedEventArgs e)
        {
            FirstNivagation();
        }

        private void windows_SizeChanged(object sender, SizeChangedEventArgs e)
        {
            if (this.WindowState == WindowState.Minimized)
            {
            }
            else
            {
               
            }
        }

        /// <summary>
        /// Sends a single HAND_WAVE action on the face-detection control topic.
        /// </summary>
        private void Openvino_Grid_MouseDown(object sender, MouseButtonEventArgs e)
        {
            ViewModel.SendTopicToServer(openvinoControlTopic, new { Action = "HAND_WAVE" },false);
        }

        /// <summary>
        /// Sends FACE_DETECTION_ON on the same control topic.
        /// </summary>
        private void CloseOpenvino_Grid_MouseDown(object sender, MouseButtonEventArgs e)
        {
            ViewModel.SendTopicToServer(openvinoControlTopic, new { Action = "FACE_DETECTION_ON" }, false);
        }

        private void LottieAnimationView1_MouseEnter(object sender, MouseEventArgs e)
        {
        }

        private void LottieAnimationView1_MouseLeave(object sender, MouseEventArgs e)
        {
        }
    }
}
