/*
 * A WPF settings panel that exists as a single instance, binds its grids to a SettingViewModel and
 * a LightViewModel, and turns clicks on switch images and radio buttons into topic messages sent
 * through those view models. The constructor subscribes to the SettingViewModel's
 * SettingDataChange delegate. Each payload is converted through JSON into a MySetting, stored in
 * _mysetting, and then InitializeSwitch is queued on the dispatcher to check the matching
 * display-mode radio button. Page_Loaded requests current state on four topics. Until the first
 * settings payload has arrived, _mysetting is null, so InitializeSwitch and
 * GamingSetting_MouseLeftButtonDown change nothing.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Threading;

using UWP_Refactor;
using UWP_Refactor.ViewModels;
using UWP_Refactor.Models;
using UWP_Refactor.Views.Pridara;
using UWP_Refactor.Helpers;
using GamingCenterU.Views;

namespace ControlCenter_PRIDARA.Views_Pridara
{
    /// <summary>
    /// SettingView.xaml 的交互逻辑
    /// </summary>
    public partial class SettingView : System.Windows.Controls.ContentControl
    {
        /// <summary>
        /// Both view models are read from their static CreateInstance properties when this view is
        /// constructed, and this view keeps those references for its lifetime.
        /// </summary>
        private UWP_Refactor.ViewModels.SettingViewModel _viewModel = UWP_Refactor.ViewModels.SettingViewModel.CreateInstance;
        private UWP_Refactor.ViewModels.LightViewModel lightviewModel = UWP_Refactor.ViewModels.LightViewModel.CreateInstance;
        /// <summary>
        /// Stays null until the first SettingDataChange call, and each later call replaces it
        /// whole. InitializeSwitch reads it, and GamingSetting_MouseLeftButtonDown uses it only as
        /// a null check.
        /// </summary>
        private MySetting _mysetting = null;

        private SemaphoreSlim mouseSlim = new SemaphoreSlim(1, 1);

        public SettingViewModel ViewModel
        {
            get { return this._viewModel; }
        }
        public LightViewModel LightViewModel
        {
            get { return this.lightviewModel; }
        }

        /// <summary>
        /// Always returns the one instance held in the static readonly field below.
        /// </summary>
        public static SettingView CreateInstance
        {
            get
            {
                return _SettingView;
            }
        }

        /// <summary>
        /// Built during type initialization through the private constructor. That constructor
        /// creates WPF elements and reads Dispatcher, so the first access to CreateInstance must
        /// happen on the UI thread. The static field also keeps the view alive for the life of the
        /// process.
        /// </summary>
        private static readonly SettingView _SettingView = new SettingView();

        /// <summary>
        /// Finds every Image below this view and takes the last path segment of its Source. For
        /// example, a source ending in "/switch-on.png" gives "switch-on.png". Images whose file
        /// name contains "switch" or "radio" get their bindings re-evaluated. Any exception for one
        /// image, such as a null Source, is swallowed so the loop continues.
        /// </summary>
        public void Reflash()
        {
            List<Image> images = UWP_Refactor.Utility.FindVisualChildList<Image>(this);
            foreach (var item in images)
            {
                try
                {
                    var uri = item.Source.ToString().Split('/').Last();

                    if (uri.Contains("switch") || uri.Contains("radio"))
                    {
                        var context = item.DataContext;
                        // Clearing to null before restoring the same object is what forces a
                        // change. Assigning the identical context directly would not be seen as a
                        // new value, and the bindings would not refresh.
                        item.DataContext = null;
                        item.DataContext = context;
                    } 
                }
                catch (Exception)
                { }
            }
        }

        private SettingView()
        {
            InitializeComponent();
            // Both view models receive this view's Dispatcher before any message is sent from
            // here.
            this._viewModel.dispatcher = Dispatcher;
            this.lightviewModel.dispatcher = Dispatcher;

            // Assigning null first removes every handler already attached to the delegate, so this
            // view's handler is the only one afterwards.
            _viewModel.SettingDataChange = null;
            _viewModel.SettingDataChange += SettingDataChange;

            // The whole control defaults to the SettingViewModel. The named elements below are
            // assigned explicitly, so those bound to LightViewModel override the inherited
            // context.
            this.DataContext = ViewModel;

            KeyboardTextGrid.DataContext = ViewModel;
            LightbarTextGrid.DataContext = ViewModel;
            ProjectTextGrid.DataContext = ViewModel;
            ProjectLIGHTBAR.DataContext = ViewModel;

            EffectTextGird.DataContext = LightViewModel;
            EffectTitleDivLine.DataContext = LightViewModel;
            strLightEffect.DataContext = ViewModel;
            KeyboardSwitchGrid.DataContext = LightViewModel;
            LightbarSwitchGrid.DataContext = LightViewModel;
            ProjectSwitchGrid.DataContext = LightViewModel;

            SingleColorKeyboardSwitchGrid.DataContext = LightViewModel;
            strKBLight_PF_Platform.DataContext = ViewModel;
            strKBLightInfo_PF_Platform.DataContext = ViewModel;
            SINGLECOLOR_KEYBOARDLIGHT.DataContext = ViewModel;
        }
        /// <summary>
        /// Serializing and then deserializing the payload copies whatever object arrives into a
        /// MySetting, matching by JSON member names. The control update is queued at Background
        /// priority, and any exception thrown by InitializeSwitch is swallowed.
        /// </summary>
        private async void SettingDataChange(object sender, object v)
        {
            string jsonstr = await Json.StringifyAsync(v);
            this._mysetting = await Json.ToObjectAsync<MySetting>(jsonstr);
            Dispatcher?.BeginInvoke(new Action(() =>
            {
                try
                {
                    this.InitializeSwitch();
                }
                catch
                {
                }
            }), System.Windows.Threading.DispatcherPriority.Background);
        }

        /// <summary>
        /// Reflects over the public fields of MySetting and acts only on fields whose value is
        /// non-null and whose name contains "displaymode". The value's string is compared with the
        /// names of the SettingAciton members at positions 4 to 8 of the list EnumHelper.ToList
        /// returns. Those names are paired by index with DisplayModeStackpanel's children, so the
        /// panel must hold at most five radio buttons in that same order.
        /// </summary>
        private void InitializeSwitch()
        {
            Type type = typeof(MySetting);
            ///字段
            var propertyInfos = type.GetFields();
            foreach (var item in propertyInfos)
            {
                if (this._mysetting != null)
                {
                    //get value
                    object val = item.GetValue(this._mysetting);
                    ///字段有值
                    if (val != null)
                    {
                        //get 字段值
                        string value = val.ToString();
                        // FieldInfo.ToString gives the field type followed by its name, for
                        // example "System.String DisplayMode". Lowercasing that text makes the
                        // match case-insensitive.
                        if (item.ToString().ToLowerInvariant().Contains("displaymode"))
                        {
                            int index = 0;
                            List<SettingAciton> DisplayMode = EnumHelper.ToList<SettingAciton>().Skip(3).Take(5).ToList();
                            foreach (var control in DisplayModeStackpanel.Children)
                            {
                                var radio = control as RadioButton;
                                var name = DisplayMode[index].ToString();

                                if (name == value)
                                {
                                    // A matching radio button is checked only while the power
                                    // display feature is on. When the feature is off, the radio
                                    // buttons keep their current state.
                                    if (_viewModel.POWERDISPLAYSwitch)
                                    {
                                        radio.IsChecked = true;

                                        var stack = radio.Content as StackPanel;
                                        if (stack != null)
                                        {

                                            // The second child of the radio's content panel is the
                                            // selection marker image, made visible here.
                                            if (stack.Children.Count > 1)
                                                (stack.Children[1] as Image).Visibility = Visibility.Visible;
                                        }
                                    }

                                }
                                index++;
                            }
                        }

                    }
                }
            }
        }

        private void GamerOff_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {

        }
        private const string settingStatusTopic = "Setting/Status";
        /// <summary>
        /// Topic strings passed to SendTopicToServer. Setting actions use "Setting/Control", RGB
        /// keyboard commands use "Keyboard/Ctrl", light bar power uses "MyRgbLightbar/Control", and
        /// the support query uses "Customize/Control".
        /// </summary>
        private const string settingContrlsTopic = "Setting/Control";
        private const string keyBoardTopic = "Keyboard/Ctrl";
        private const string lighBarTopic = "MyRgbLightbar/Control";

        private const string supportTopic = "Customize/Control";

        /// <summary>
        /// Hides all four per-mode value panels first, then walks every radio button in the checked
        /// button's parent panel. The marker image is shown for the checked button and hidden for
        /// the others. The action name is the one display-mode enum member whose lowercase name
        /// contains the button's lowercase name. For example, a button named GAMING matches a
        /// member named DISPLAY_GAMING_MODE. SingleOrDefault throws if two members match. If none
        /// match, it yields the enum's default value, so name is still set.
        /// </summary>
        private void Display_Checked(object sender, RoutedEventArgs e)
        {
            RadioButton btn = sender as RadioButton;
            var parent = btn.Parent as StackPanel;

            // Every new selection starts with no value panel shown.
            // GamingSetting_MouseLeftButtonDown is what reveals one of them.
            DISPLAY_GAMING_MODE_VALUE.Visibility = Visibility.Collapsed;
            DISPLAY_VIDEO_MODE_VALUE.Visibility = Visibility.Collapsed;
            DISPLAY_READ_MODE_VALUE.Visibility = Visibility.Collapsed;
            DISPLAY_CUSTOMIZED_MODE_VALUE.Visibility = Visibility.Collapsed;

            if (btn != null)
            {
                if (parent != null)
                {
                    String name = null;

                    foreach (var item in parent.Children)
                    {
                        var radio = item as RadioButton;

                        var stack = radio.Content as StackPanel;

                        if (stack != null)
                        {
                            ///勾选
                            if (radio.Equals(btn))
                            {
                                /////控制项
                                name = EnumHelper.ToList<SettingAciton>().Skip(3).Take(5).SingleOrDefault(n => n.ToString().ToLowerInvariant().Contains(btn.Name.ToLowerInvariant())).ToString();
                                if (stack.Children.Count > 1)
                                    (stack.Children[1] as Image).Visibility = Visibility.Visible;
                            }
                            else
                            {
                                if (stack.Children.Count > 1)
                                    (stack.Children[1] as Image).Visibility = Visibility.Collapsed;
                            }
                        }
                        else
                        {
                            ///勾选
                            if (radio.Equals(btn))
                            {
                                /////控制项
                                name = EnumHelper.ToList<SettingAciton>().Skip(3).Take(5).SingleOrDefault(n => n.ToString().ToLowerInvariant().Contains(btn.Name.ToLowerInvariant())).ToString();
                            }
                        }
                    }


                    // The action is sent only while POWERDISPLAYSwitch is on. A check made while
                    // the feature is off only updates the visuals.
                    if (name != null)
                    {
                        if (_viewModel.POWERDISPLAYSwitch)
                        {
                            _viewModel.SendTopicToServer(settingContrlsTopic, new UWP_Refactor.KV<string>(name));
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Sends three setting actions in one call: lock the Windows key, switch to the gaming
        /// display mode, and request status. It then sends a keyboard SetEffectALL command.
        /// </summary>
        private void GamerOn_ButtonUp(object sender, MouseButtonEventArgs e)
        {
            List<SettingAciton> nubers = new List<SettingAciton>
             { SettingAciton.WINKEY_LOCK,SettingAciton.DISPLAY_GAMING_MODE,
             SettingAciton.GETSTATUS};
            _viewModel.SendNumbersTopicToServer(settingContrlsTopic, nubers);


            // This command uses the Gaming effect, light "4", speed "2", no direction and
            // NOT_SAVE. Its color is a single non-circular block holding pure red (R=0xFF, G=0,
            // B=0), and ColorBlocks 1 matches the one-entry buffer.
            MyKeyBoard kb = new MyKeyBoard()
            {
                mode = RGBKB_Mode.Lighting.ToString(),
                effect = RGBKB_Effect.Gaming.ToString(),
                function = MyKeyBoardCmd.SetEffectALL,
                light = "4",
                speed = "2",
                direction = RGBKB_Direction.None.ToString(),
                nv_save = RGBKB_NV_SAVE.NOT_SAVE.ToString(),
                color = new color()
                {
                    isCircular = false,
                    ColorBlocks = 1,
                    ColorBuffer = new RGB_S[]
                      {
                        new RGB_S()
                        {
                            ID=0,
                            R=0xFF,
                            G=0,
                            B=0,
                        }
                      }
                }
            };
            lightviewModel.SendTopicToServer(keyBoardTopic, kb);
        }

        /// <summary>
        /// Reverses GamerOn_ButtonUp. It unlocks the Windows key, selects the standard display mode
        /// and requests status, then sets the Single effect with one pure blue block (B=0xFF),
        /// using the same light, speed and NOT_SAVE values.
        /// </summary>
        private void GamerOff_ButtonUp(object sender, MouseButtonEventArgs e)
        {
            List<SettingAciton> nubers = new List<SettingAciton>
             { SettingAciton.WINKEY_UNLOCK,SettingAciton.DISPLAY_STANDARD_MODE,
             SettingAciton.GETSTATUS};
            _viewModel.SendNumbersTopicToServer(settingContrlsTopic, nubers);

            MyKeyBoard kb = new MyKeyBoard()
            {
                mode = RGBKB_Mode.Lighting.ToString(),
                effect = RGBKB_Effect.Single.ToString(),
                function = MyKeyBoardCmd.SetEffectALL,
                light = "4",
                speed = "2",
                direction = RGBKB_Direction.None.ToString(),
                nv_save = RGBKB_NV_SAVE.NOT_SAVE.ToString(),
                color = new color()
                {
                    isCircular = false,
                    ColorBlocks = 1,
                    ColorBuffer = new RGB_S[]
                      {
                        new RGB_S()
                        {
                            ID=0,
                            R=0,
                            G=0,
                            B=0xFF,
                        }
                      }
                }
            };
            lightviewModel.SendTopicToServer(keyBoardTopic, kb);
        }

        private void GamerOn_MouseLeftButtonDown(object sender, System.Windows.Input.MouseButtonEventArgs e)
        {

        }

        /// <summary>
        /// Restores the normal small-button image when the pointer leaves.
        /// </summary>
        private void SmallImage_PointerExited(object sender, MouseEventArgs e)
        {
            Image img = sender as Image;
            if (img != null)
            {
                img.Source = ThemesImageLoader.LoadBitmapFromResource("btn-small-n.png");
            }
        }

        /// <summary>
        /// Swaps in the hover version of the small-button image while the pointer is over it.
        /// </summary>
        private void SmallImage_PointerEntered(object sender, MouseEventArgs e)
        {
            Image img = sender as Image;
            if (img != null)
            {
                img.Source = ThemesImageLoader.LoadBitmapFromResource("btn-small-h.png");
            }
        }

        /// <summary>
        /// Shows the value panel for the clicked image, chosen by its lowercased name, for example
        /// "videosetting" shows DISPLAY_VIDEO_MODE_VALUE. Nothing is shown before the first
        /// settings payload has set _mysetting. Display_Checked hides the panel again on the next
        /// mode change.
        /// </summary>
        private void GamingSetting_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            if (this._mysetting != null)
            {
                Image img = sender as Image;
                string name = img.Name.ToLowerInvariant();
                if (name == "gamingsetting")
                {
                    DISPLAY_GAMING_MODE_VALUE.Visibility = Visibility.Visible;
                }
                else if (name == "videosetting")
                {
                    DISPLAY_VIDEO_MODE_VALUE.Visibility = Visibility.Visible;
                }
                else if (name == "readingsetting")
                {
                    DISPLAY_READ_MODE_VALUE.Visibility = Visibility.Visible;
                }
                else if (name == "customizesetting")
                {
                    DISPLAY_CUSTOMIZED_MODE_VALUE.Visibility = Visibility.Visible;
                }
            }
        }

        /// <summary>
        /// Flips KEYBOARDSwitch first, so the SetPower command carries the new state: powerstatus
        /// is 1 when turning on and 0 when turning off.
        /// </summary>
        private void KEYBOARADLIGHT_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            Grid g = sender as Grid;
            if (g != null)
            {
                MyKeyBoard obj = new MyKeyBoard();
                lightviewModel.KEYBOARDSwitch = !lightviewModel.KEYBOARDSwitch;
                obj.powerstatus = lightviewModel.KEYBOARDSwitch ? 1 : 0;
                obj.function = MyKeyBoardCmd.SetPower;
                lightviewModel.SendTopicToServer(keyBoardTopic, obj);


            }
        }

        /// <summary>
        /// Toggles the single-color backlight flag and sends the matching ON or OFF action on the
        /// settings topic rather than the keyboard topic.
        /// </summary>
        private void SINGLECOLOR_KEYBOARADLIGHT_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            Grid g = sender as Grid;
            if (g != null)
            {
                _viewModel.SingleColorKBBLSwitch = !_viewModel.SingleColorKBBLSwitch;

                var name = _viewModel.SingleColorKBBLSwitch ? UWP_Refactor.Models.SettingAciton.SINGLE_COLOR_KBBL_STATUS_ON.ToString()
                    : UWP_Refactor.Models.SettingAciton.SINGLE_COLOR_KBBL_STATUS_OFF.ToString();

                _viewModel.SendTopicToServer(settingContrlsTopic, new KV<string>(name));

            }
        }

        /// <summary>
        /// Flips LightBarSwitch, then sends POWER_ON or POWER_OFF, matching the new value, on the
        /// light bar topic.
        /// </summary>
        private void LIGHTBAR_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            Image g = sender as Image;
            if (g != null)
            {
                lightviewModel.LightBarSwitch = !lightviewModel.LightBarSwitch;

                string name = null;

                name = lightviewModel.LightBarSwitch ? LightBarAction.POWER_ON.ToString() : LightBarAction.POWER_OFF.ToString();
                lightviewModel.SendTopicToServer(lighBarTopic, new UWP_Refactor.KV<string>(name));
            }
        }

        /// <summary>
        /// The grid is dimmed to half opacity when the flag is off. The same LIGHT_BAR_TRIGGER
        /// action is sent in both directions, so the message itself carries no on or off state.
        /// </summary>
        private void Project_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            Image g = sender as Image;
            if (g != null)
            {
                _viewModel.ProjectSwitch = !_viewModel.ProjectSwitch;
                ProjectSwitchGrid.Opacity = _viewModel.ProjectSwitch ? 1 : 0.5;
                string name = null;

                name = SettingAciton.LIGHT_BAR_TRIGGER.ToString();
                _viewModel.SendTopicToServer(settingContrlsTopic, new KV<string>(name));
            }
        }

        /// <summary>
        /// Chooses the action by substrings of the clicked image's name, tested in a fixed order
        /// where the first match wins. Each toggle branch flips its view model flag first and sends
        /// the action for the new value. The DislplayOff branch toggles nothing and always sends
        /// DISPLAY_POWER_OFF.
        /// </summary>
        private void Setting_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            Image g = sender as Image;

            if (g != null)
            {
                string name = null;

                if (g.Name.Contains("OSD"))
                {
                    _viewModel.OSDSwitch = !_viewModel.OSDSwitch;
                    name = _viewModel.OSDSwitch ? SettingAciton.OSD_HIDDEN_ON.ToString() : SettingAciton.OSD_HIDDEN_OFF.ToString();
                }
                else if (g.Name.Contains("GPU"))
                {
                    _viewModel.DGPUSwitch = !_viewModel.DGPUSwitch;
                    name = _viewModel.DGPUSwitch ? SettingAciton.NV_CTRL_PANEL_HIGHPERFORMANCE.ToString() : SettingAciton.NV_CTRL_PANEL_AUTOSELECT.ToString();
                }
                else if (g.Name.Contains("USB"))
                {
                    _viewModel.USBSwitch = !_viewModel.USBSwitch;
                    name = _viewModel.USBSwitch ? SettingAciton.USB_CHARGER_ON.ToString() : SettingAciton.USB_CHARGER_OFF.ToString();
                }
                else if (g.Name.Contains("WINKEY"))
                {
                    _viewModel.WINKEYSwitch = !_viewModel.WINKEYSwitch;

                    name = _viewModel.WINKEYSwitch ? SettingAciton.WINKEY_LOCK.ToString() : SettingAciton.WINKEY_UNLOCK.ToString();
                }
                else if (g.Name.Contains("POWERDISPLAY"))
                {
                    // Turning the power display feature off also checks the STANDARD radio button,
                    // so the selection returns to the standard mode.
                    _viewModel.POWERDISPLAYSwitch = !_viewModel.POWERDISPLAYSwitch;
                    name = _viewModel.POWERDISPLAYSwitch ? SettingAciton.DISPLAY_FEATURE_STATUS_ON.ToString() : SettingAciton.DISPLAY_FEATURE_STATUS_OFF.ToString();
                    if (!_viewModel.POWERDISPLAYSwitch)
                        STANDARD.IsChecked = true;
                }
                else if (g.Name.Contains("DislplayOff"))
                {
                    name = SettingAciton.DISPLAY_POWER_OFF.ToString();
                }
                _viewModel.SendTopicToServer(settingContrlsTopic, new KV<string>(name));
            }
        }

        /// <summary>
        /// Requests current state on every load: light bar status (sent through the
        /// SettingViewModel), settings status, support information and RGB keyboard status.
        /// </summary>
        private void Page_Loaded(object sender, RoutedEventArgs e)
        {
            ViewModel.SendTopicToServer(lighBarTopic, new UWP_Refactor.KV<string>(LightBarAction.GETSTATUS.ToString()));
            _viewModel.SendTopicToServer(settingContrlsTopic, new KV<string>(SettingAciton.GETSTATUS.ToString()));

            lightviewModel.SendTopicToServer(supportTopic, new UWP_Refactor.KV<string>(SupportAction.GETSUPPORT.ToString()));

            lightviewModel.SendTopicToServer(keyBoardTopic, new UWP_Refactor.KV<string>(RGBKeyboardAction.GETSTATUS.ToString()));
        }

        /// <summary>
        /// Forces a full garbage collection each time the view unloads. The view itself is not
        /// collected, because the static singleton field still references it.
        /// </summary>
        private void ContentControl_Unloaded(object sender, RoutedEventArgs e)
        {
            GC.Collect();
        }

        /// <summary>
        /// Sends DISPLAY_POWER_OFF on release when the released image's name contains
        /// "DislplayOff". The message is sent only when the sender is an Image.
        /// </summary>
        private void Setting_MouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            if (sender is Image)
            {
                Image g = sender as Image;

                string name = null;

                if (g.Name.Contains("DislplayOff"))
                {
                    name = SettingAciton.DISPLAY_POWER_OFF.ToString();
                }

                _viewModel.SendTopicToServer(settingContrlsTopic, new KV<string>(name));
            }
            return;
        }
    }
}
