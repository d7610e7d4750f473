/*
 * Main window of the control center: it hosts page views in rootFrame, switches them from four
 * image buttons, and talks to a background service by sending topic/value commands through the
 * shared MainPageViewModel. On load, a background task polls the view model's ConnectionStatus
 * until it connects or times out. On connect it sends a fixed batch of status requests and shows
 * SettingView; on timeout it closes the window. Replies come back through MainDataChange into
 * Datachange, which applies language changes and may clear the navigation flags. Language is read
 * from or saved to settings and pushed to every view model in viewModelList, and closing the
 * window sends shutdown commands and then disconnects.
 */
using UWP_Refactor;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.Windows.Media;
using LiveCharts.Wpf;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Input;
using System.Windows.Media.Animation;
using GamingCenterU.Views;
using UWP_Refactor.ViewModels;
using ControlCenter_PRIDARA.Views_Pridara;
using System.Reflection;
using System.Threading;
using System.Threading.Tasks;
using Microsoft.Win32;
using System.Windows.Threading;
using UWP_Refactor.Models;
using UWP_Refactor.Helpers;
using UWP_Refactor.UserControls;
using M2Mqtt.Messages;
using UWP_Refactor.Controls;

namespace ControlCenter_PRIDARA
{
    /// <summary>
    /// MainWindow.xaml 的互動邏輯
    /// </summary>
    public partial class MainWindow_PRIDARA : Window, IThemesChange
    {

        public MainPageViewModel ViewModel => _viewModel;

        /// <summary>
        /// Shared singleton instance, so other windows and views that use
        /// MainPageViewModel.CreateInstance see the same connection state and events.
        /// </summary>
        MainPageViewModel _viewModel = MainPageViewModel.CreateInstance;
        /// <summary>
        /// Holds the Name of the page now shown; the button handlers compare Image.Name against it,
        /// so the values must match the x:Name of the button images.
        /// </summary>
        string CurrentPage = "SettingView";    //預設頁面為

        //openvino control
        const string openvinoControlTopic = "Openvino/Control";
        /// <summary>
        /// Loading animation looked up from resources in the constructor; it may be null, so every
        /// use goes through ?.
        /// </summary>
        Storyboard LodingimgStoryBoard;
        //System Support
        const string supportTopic = "Customize/Control";
        // reference Lightbar control
        const string lighBarTopic = "MyRgbLightbar/Control";
        // keyboard control
        const string keyboardTopic = "Keyboard/Ctrl";
        // fan control
        const string FanContrlTopic = "Fan/Control";

        const string systemControlTopic = "System/Control";

        const string LanguageTopic = "Languages/Control";

        /// <summary>
        /// Navigation button images whose Name matches a page name; used to reset the images of the
        /// buttons that are not the current page.
        /// </summary>
        List<Image> ImageList = new List<Image>();
        /// <summary>
        /// Every view model that receives ChangeLanguage; the same list is handed to
        /// SettingsWindow.
        /// </summary>
        List<ViewModelBase> viewModelList = new List<ViewModelBase>();
        /// <summary>
        /// Serializes NavigationPage; Monitor is reentrant on the same thread, so it only blocks
        /// calls coming from another thread.
        /// </summary>
        Object Server_lock = new Object();
     
        /// <summary>
        /// When true, closing the window through the custom close button first shows ShowNext
        /// modally.
        /// </summary>
        bool _NavationNext = false;
        /// <summary>
        /// Per-page navigation flags; filled once by InitlizePageNavigation, or earlier by the
        /// indexer writes in Datachange, which add missing keys.
        /// </summary>
        Dictionary<string, bool> PageNavationDic = new Dictionary<string, bool>();
        public MainWindow_PRIDARA()
        {
            FanViewModel fan = FanViewModel.CreateInstance;
            SystemViewModel system = SystemViewModel.CreateInstance;
            LightViewModel light = LightViewModel.CreateInstance;
            SettingViewModel setting = SettingViewModel.CreateInstance;

            // The order here is the order in which ChangeLanguage reaches the view models; the
            // main view model is included so it also gets the language.
            viewModelList.Add(fan);
            viewModelList.Add(system);
            viewModelList.Add(light);
            viewModelList.Add(setting);
            viewModelList.Add(_viewModel);

            InitializeComponent();
            Title = "ControlCenterU";
            ThemesImageLoader.ChangeThemesImage(this);
            // Set before DataContext so the view model can marshal updates to this window's UI
            // thread.
            ViewModel.dispatcher = this.Dispatcher;
            this.DataContext = ViewModel;
            this.LightViewPageRowHeight.DataContext = light;
            // The added images must be the named button elements, because their Name values drive
            // navigation and image switching.
            ImageList.Add(SettingView);
            ImageList.Add(FanView);
            ImageList.Add(LightView);
            ImageList.Add(SystemView);


            //在開啟應用的地方插入第一次啟動的語系判斷

            InitlizeLanguage();

            // 確認目錄存在 若不存在則進行創建
            Utility.CheckingDir();

            // Removing before adding keeps exactly one subscription on the singleton view model,
            // even if this handler was attached before.
            ViewModel.MainDataChange -= Datachange;
            ViewModel.MainDataChange += Datachange;

            LodingimgStoryBoard = (Storyboard)this.TryFindResource("LodingimgStoryBoard");

            // Runs once per WPF render pass on the UI thread; each call restarts sw and sleeps
            // that thread for 4 ms.
            CompositionTarget.Rendering += OnRendering;
          

        }
        Stopwatch sw = new Stopwatch();
        private async void OnRendering(object sender, EventArgs e)
        {

            sw.Reset(); // 重置秒表
            sw.Start();
            Thread.Sleep(4);
        }


        /// <summary>
        /// Handles data pushed from the service; data is serialized to JSON and parsed back as
        /// dynamic so its fields can be read by key.
        /// </summary>
        private async void Datachange(object topic, object data)
        {
            if (topic.ToString().Equals("Languages/Info"))
            {
                string jsonString = await Json.StringifyAsync(data);  // toString
                dynamic language = await Json.ToObjectAsync<dynamic>(jsonString);     //turn object  
                // Only acts when the payload carries a Language field; the new language is then
                // saved and applied to every view model.
                if (language["Language"] != null)
                {
                    string lang = language["Language"];

                    InitlizeLanguage(lang);
                }

            }
            if (topic.ToString().Equals("Customize/Info"))
            {
                string jsonString = await Json.StringifyAsync(data);  // toString
                dynamic support = await Json.ToObjectAsync<dynamic>(jsonString);     //turn object
                // 檢查target 為 9 時 進行動畫的播放 
                if (support["CustomizeTarget"] == "9")
                {
                    //UI 無法重複進行動畫 所以改成 若target ==9 時 在去啟用
                    _NavationNext = false;
                    // Clears all three page flags and saves NavigationSwitch as false, so the next
                    // InitlizePageNavigation also reads false and ShowNext stays hidden.
                    PageNavationDic["LightView"] = false;
                    PageNavationDic["SystemView"] = false;
                    PageNavationDic["FanView"] = false;
                    await SettingsStorageExtensions.SaveAsync("NavigationSwitch", false);
                }
            }
        }

        /// <summary>
        /// Reloads NavigationSwitch from settings each time Loading(false) runs; the dictionary is
        /// only seeded when it is still empty, so later calls update only _NavationNext.
        /// </summary>
        private async void InitlizePageNavigation()
        {
            bool returnData = await SettingsStorageExtensions.ReadAsync<bool>("NavigationSwitch");
            _NavationNext = returnData;
           
            if(PageNavationDic.Count==0)
            {
                PageNavationDic.Add("FanView", returnData);
                PageNavationDic.Add("LightView", returnData);
                PageNavationDic.Add("SystemView", returnData);
            }
           
        }

        //語系初始化
        private async void InitlizeLanguage(string lang = null)
        {    
            //初始化
            if (lang == null)
            {
                // With no argument, the stored language is applied, falling back to "en-us" when
                // none has been saved.
                string lng = await SettingsStorageExtensions.ReadAsync<string>("Language");
                if (lng != null)
                    ChangeLanguage(lng);
                else
                    ChangeLanguage("en-us");
            }
            //外部其他輸入
            else
            {
                // A language supplied from outside is saved before being applied, so the next
                // start reads it back.
                await SettingsStorageExtensions.SaveAsync("Language", lang);
                ChangeLanguage(lang);
            }
        }

        /// <summary>
        /// Shows the loading overlay, then waits on a thread-pool task for the service connection
        /// without blocking the UI thread.
        /// </summary>
        private void FirstNivagation()
        {
            try
            {
                //開啟服務成功
                this.Loading(true);
                //異步用task進行進行動畫的顯示
                Task<int> task = new Task<int>(() => //開啟新線程
                {
                    // Counts failed polls; the returned value tells the continuation whether the
                    // loop timed out.
                    int i = 0;
                    while (true)
                    {
                        if (ViewModel.ConnectionStatus)
                        {
                            // UI work (commands, frame content, overlay) must run on the
                            // dispatcher, because this loop runs off the UI thread.
                            Dispatcher?.BeginInvoke(new Action(async () =>
                            {
                                //連線成功
                                List<Command> commands = new List<Command>();
                                commands.Add(new Command { key = systemControlTopic, value = new { Action = "System_OFF" } });
                                commands.Add(new Command { key = keyboardTopic, value = new { Action = "GETSTATUS" } });
                                commands.Add(new Command { key = lighBarTopic, value = new { Action = LightBarAction.GETSTATUS.ToString() } });
                                commands.Add(new Command { key = supportTopic, value = new { Action = SupportAction.GETSUPPORT.ToString() } });
                                commands.Add(new Command { key = supportTopic, value = new { Action = SupportAction.GETSETUPINFO.ToString() } });
                                commands.Add(new Command { key = LanguageTopic, value = new { Action = "GET" } });
                                commands.Add(new Command { key = LanguageTopic, value = new { Action = "EnableTray" } });

                                // The batch requests the current system, keyboard, light bar,
                                // support, setup and language state, and enables the tray, in one
                                // send.
                                ViewModel.SendNumbersTopicToServer(commands);

                                rootFrame.Content = ControlCenter_PRIDARA.Views_Pridara.SettingView.CreateInstance;

                                //休止一下讓讀取動畫呈現
                                await Task.Delay(1200);

                                this.Loading(false);
                            }), DispatcherPriority.Background);
                            break;
                        }
                        else
                        {
                            // Polls every 600 ms; with the limit of 200 polls below, the wait
                            // lasts about 200 × 600 ms = 120 s before giving up.
                            Thread.Sleep(600);//等待600毫秒

                            i++;

                            //超時
                            if (i >= 200)
                            {
                                break;
                            }
                        }
                    }
                    // A connected exit returns a value below 200 (for example 3 after three failed
                    // polls), which the continuation ignores.
                    return i;
                });

                // Runs only if the task finished normally; a result of 200 or more means the
                // service never connected, so the window is closed on the UI thread.
                task.ContinueWith(completed =>
                {
                    if (completed.Result >= 200)
                    {
                        string serviceTimeout = string.Format("ServiceTimeout：{0}", "Error");

                        Dispatcher?.BeginInvoke(new Action(() =>
                        {
                            //連線失敗
                            this.Close();
                        }), DispatcherPriority.Background);
                    }
                }, TaskContinuationOptions.OnlyOnRanToCompletion);//只有當task成功運行成功才觸發

                // Created cold with new Task, so nothing runs until Start; the surrounding catch
                // sees only errors raised while setting up and starting the task, not errors
                // inside it.
                task.Start();
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// True shows the overlay and starts the animation; false also reloads the navigation flags
        /// and blocks the calling thread 300 ms before hiding the overlay.
        /// </summary>
        private void Loading(bool start)
        {
            if (start)
            {
                LodingimgStoryBoard?.Begin();
                this.ServiceLoading.Visibility = Visibility.Visible;

            }
            else
            {
                //進行初始化function
                InitlizePageNavigation();
                System.Threading.Thread.Sleep(300);
                LodingimgStoryBoard?.Stop();
                this.ServiceLoading.Visibility = Visibility.Hidden;
            }
        }

        private void ChangeLanguage(string language)
        {
            foreach (ViewModelBase viewModelBase in viewModelList)
            {
                viewModelBase.ChangeLanguage(language);
            }
        }

        /// <summary>
        /// Contains no await, so it completes synchronously and CurrentPage is already updated when
        /// the click handler continues.
        /// </summary>
        private async void NavigationPage(string pageName)
        {
            // Waits up to 10 s for the lock; if it is not obtained, the page stays unchanged and
            // Loading(false) is not called.
            if (Monitor.TryEnter(Server_lock, 10000))       //執行動畫
            {
                try
                {
                    switch (pageName)
                    {
                        case "SettingView":
                            this.rootFrame.Content = ControlCenter_PRIDARA.Views_Pridara.SettingView.CreateInstance;
                            break;
                        case "FanView":
                            this.rootFrame.Content = ControlCenter_PRIDARA.Views_Pridara.FanView.CreateInstance;
                            break;
                        case "LightView":
                            this.rootFrame.Content = ControlCenter_PRIDARA.Views_Pridara.LightView.CreateInstance;
                            break;
                            //指  RGB光條頁面
                        case "LightbarView":
                            this.rootFrame.Content = ControlCenter_PRIDARA.Views_Pridara.LightbarView.CreateInstance;
                            break;
                        case "SystemView":
                            // Switching to the system page first sends System_ON; Window_Closing
                            // sends the matching System_OFF.
                            _viewModel.SendTopicToServer(systemControlTopic, new { Action = "System_ON" }, true);
                            this.rootFrame.Content = ControlCenter_PRIDARA.Views_Pridara.SystemView.CreateInstance;
                            break;
                    }

                    // Set for any pageName, so an unknown name leaves the frame content unchanged
                    // but still changes CurrentPage.
                    this.CurrentPage = pageName; //執行切換頁面
                }
                finally
                {
                    Monitor.Exit(Server_lock);  //解除block

                    // Runs even if a page switch throws, so the overlay is always hidden and the
                    // flags reloaded once the lock was taken.
                    this.Loading(false);
                }
            }
        }

        private void Setting_Grid_MouseDown(object sender, MouseButtonEventArgs e)
        {
            // Opened modally, so this window waits until the settings window closes.
            SettingsWindow window = new SettingsWindow(viewModelList, ViewModel.GetLanguages())
            {
                bg = this.bg,
                _windows = this
            };

            window?.ShowDialog();
        }

        private void View_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            //顯示畫面
            if (sender is Image)
            {
                Image temp = sender as Image;
                if (temp.Name != CurrentPage)
                {
                    //跳轉頁面
                    NavigationPage(temp.Name);
                }

                // Example: clicking FanView while on SettingView makes FanView current, and
                // SettingView, LightView and SystemView get their "-n" images; the clicked button
                // keeps the "-h" image it got on mouse enter.
                foreach (Image item in ImageList)
                {
                    if (item.Name != CurrentPage && item.Name.Contains("View"))
                    {
                        SwitchChangeImageSource(item, item.Name, false);
                    }
                }
            }
        }
        /// <summary>
        /// SwitchOn picks the "-h" image and off picks the "-n" one; a name not listed leaves
        /// Source unchanged, and load errors are ignored.
        /// </summary>
        private void SwitchChangeImageSource(Image image, string SourceString, bool SwitchOn)
        {
            try
            {
                switch (SourceString)
                {
                    case "SystemView":
                        image.Source = SwitchOn ? ThemesImageLoader.LoadBitmapFromResource(@"btn-main-cc-h.png") : ThemesImageLoader.LoadBitmapFromResource(@"btn-main-cc-n.png");
                        break;
                    case "LightView":
                        image.Source = SwitchOn ? ThemesImageLoader.LoadBitmapFromResource(@"btn-main-light-h.png") : ThemesImageLoader.LoadBitmapFromResource(@"btn-main-light-n.png");
                        break;
                    case "FanView":
                        image.Source = SwitchOn ? ThemesImageLoader.LoadBitmapFromResource(@"btn-main-launch-h.png") : ThemesImageLoader.LoadBitmapFromResource(@"btn-main-launch-n.png");
                        break;
                    case "SettingView":
                        image.Source = SwitchOn ? ThemesImageLoader.LoadBitmapFromResource(@"btn-main-switch-h.png") : ThemesImageLoader.LoadBitmapFromResource(@"btn-main-switch-n.png");
                        break;
                }
            }
            catch (Exception)
            {
            }
        }
        /// <summary>
        /// Blocks the closing thread, retrying the disconnect every 500 ms until ConnectionStatus
        /// becomes false.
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
            if (_NavationNext)
            {
                ShowNext window = new ShowNext();
                window.ShowDialog();
            }

            // The modal ShowNext above must close before Close runs; the disconnect is then sent
            // again after Close.
            Close();
            _viewModel.MqttDisconncet();
        }

        private void window_MouseMove(object sender, MouseEventArgs e)
        {
            Point details = e.GetPosition(this);
            // Only the top tenth of the window starts a drag; for a Height of 600, presses with Y
            // below 60 drag the window.
            double windowHight = this.Height * (1.0d / 10.0d);
            bool dragable = details.Y < windowHight ? true : false;

            if (e.LeftButton == MouseButtonState.Pressed & dragable == true)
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
            WindowState = WindowState.Minimized;
        }

        /// <summary>
        /// Reapplies the theme named by the "style" key; the button images are reset with
        /// SettingView highlighted and the others normal, while the icon and logo load whether or
        /// not a style is found.
        /// </summary>
        async void IThemesChange.ChangeThemes()
        {
            dynamic loadFromJson = await ThemesImageLoader.LoadStyleResourceFromPath<dynamic>("Style", Assembly.GetExecutingAssembly());

            if (loadFromJson != null)
            {
                if (loadFromJson["style"] != null)
                {
                    string styleThemes = loadFromJson["style"];
                    ThemesImageLoader.SetImageLoadPath(styleThemes);
                    ThemesImageLoader.ChangeThemesStyle(styleThemes);
                    SettingView.Source = ThemesImageLoader.LoadBitmapFromResource(@"btn-main-switch-h.png");
                    LightView.Source = ThemesImageLoader.LoadBitmapFromResource(@"btn-main-light-n.png");
                    FanView.Source = ThemesImageLoader.LoadBitmapFromResource(@"btn-main-launch-n.png");
                    SystemView.Source = ThemesImageLoader.LoadBitmapFromResource(@"btn-main-cc-n.png");
                    bg.Source = ThemesImageLoader.LoadBitmapFromResource(@"bg.png");
                }
            }

            this.Icon = ThemesImageLoader.LoadIconFromImagePath(@"logo");
            ThemesImageLoader.LoadBitmapFromImagePath(@"logo", logo);
            ThemesImageLoader.LoadBitmapFromImagePath(@"logo", bg);
        }

        private void View_MouseEnter(object sender, MouseEventArgs e)
        {
            if (sender is Image)
            {
                Image temp = sender as Image;
                SwitchChangeImageSource(temp, temp.Name, true);
            }
        }

        private void View_MouseLeave(object sender, MouseEventArgs e)
        {
            if (sender is Image)
            {
                Image temp = sender as Image;
                // On leave, the current page's button stays highlighted and every other button
                // returns to normal.
                if (temp.Name != CurrentPage)
                {
                    SwitchChangeImageSource(temp, temp.Name, false);
                }
                else
                {
                    SwitchChangeImageSource(temp, temp.Name, true);
                }
            }
        }

        private void Window_Closing(object sender, CancelEventArgs e)
        {
            // Both commands go out while the window is closing, before Window_Closed disconnects.
            ViewModel.SendTopicToServer(openvinoControlTopic, new { Action = "FACE_DETECTION_OFF" }, false);
            ViewModel.SendTopicToServer(systemControlTopic, new { Action = "System_OFF" }, true);

        }

        private void Window_Loaded(object sender, RoutedEventArgs e)
        {
            // The connection wait starts only after the window has loaded, so the overlay and its
            // animation exist when Loading(true) runs.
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
        /// 人臉資料有須更新時
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void Openvino_Grid_MouseDown(object sender, MouseButtonEventArgs e)
        {
            ViewModel.SendTopicToServer(openvinoControlTopic, new { Action = "HAND_WAVE" }, false);
        }

        /// <summary>
        /// 關閉人臉辨識
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void CloseOpenvino_Grid_MouseDown(object sender, MouseButtonEventArgs e)
        {
            ViewModel.SendTopicToServer(openvinoControlTopic, new { Action = "FACE_DETECTION_ON" }, false);
        }
    }
}
