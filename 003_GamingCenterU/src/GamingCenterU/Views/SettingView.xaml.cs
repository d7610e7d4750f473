/*
 * A singleton WPF settings panel that turns clicks into topic messages and reflects the incoming
 * device status back into the UI. Each click handler flips a switch flag on one of two shared view
 * models, SettingViewModel or LightViewModel, and then sends a command string through
 * SendTopicToServer on one of the topic constants. Incoming settings reach SettingDataChange,
 * which converts them to a MySetting and queues InitializeSwitch on the dispatcher.
 * InitializeSwitch places the close-timer marker and checks the matching display-mode radio
 * button. CloseTimerMapping and SetCloseTimerPosion convert between a timer length in seconds and
 * one of 15 slot indexes, 0 to 14, with 14 meaning "Never".
 */
using UWP_Refactor;
using UWP_Refactor.Helpers;
using UWP_Refactor.Models;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UWP_Refactor.ViewModels;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Threading;

namespace GamingCenterU.Views
{
    public partial class SettingView : ContentControl
    {
        /// <summary>
        /// Both view models come from their own CreateInstance, so this view shares its state with
        /// any other code that uses those instances.
        /// </summary>
        SettingViewModel _viewModel = SettingViewModel.CreateInstance;
        LightViewModel lightviewModel = LightViewModel.CreateInstance;
        /// <summary>
        /// Stays null until the first SettingDataChange has run. GamingSetting_MouseLeftButtonDown
        /// does nothing while it is null.
        /// </summary>
        MySetting _mysetting = null;
        SemaphoreSlim mouseSlim = new SemaphoreSlim(1, 1);
        /// <summary>
        /// Created eagerly by the type initializer, and the constructor is private, so every caller
        /// of CreateInstance gets this one instance. Its Dispatcher belongs to the thread that
        /// first touches the class, and that thread must be able to host WPF controls.
        /// </summary>
        static readonly SettingView _SettingView = new SettingView();
        public SettingViewModel ViewModel
        {
            get { return _viewModel; }
        }

        public LightViewModel LightViewModel
        {
            get { return lightviewModel; }
        }

        public static SettingView CreateInstance
        {
            get { return _SettingView; }
        }

        /// <summary>
        /// Hands this control's Dispatcher to both view models, subscribes to settings changes, and
        /// binds each named part of the layout to whichever view model supplies its values.
        /// </summary>
        private SettingView()
        {
            this.InitializeComponent();
            _viewModel.dispatcher = this.Dispatcher;
            lightviewModel.dispatcher = this.Dispatcher;
            // Clearing the delegate before adding the handler leaves this view's handler as its
            // only subscriber.
            _viewModel.SettingDataChange = null;
            _viewModel.SettingDataChange += SettingDataChange;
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
            DisplayPerfTextGrid.DataContext = ViewModel;
            SingleColorKeyboardSwitchGrid.DataContext = LightViewModel;
            strKBLight_PF_Platform.DataContext = ViewModel;
            strKBLightInfo_PF_Platform.DataContext = ViewModel;
            SINGLECOLOR_KEYBOARDLIGHT.DataContext = ViewModel;
            EffectTitleDivLine1.DataContext = lightviewModel;
            CloseTimerGrid.DataContext = lightviewModel;
            CloseTimerText.DataContext = ViewModel;
            CloseTimerDiscription.DataContext = ViewModel;
        }


        /// <summary>
        /// Re-applies images after a theme change. Switch, radio and check images get their
        /// bindings re-run, and every other image is reloaded by its file name through
        /// ThemesImageLoader.
        /// </summary>
        public void Reflash()
        {
            List<Image> images = Utility.FindVisualChildList<Image>(this);
            foreach (Image image in images)
            {
                try
                {
                    // The file name is the last '/' segment of the current source URI. It is the
                    // key used to reload the same image for the active theme.
                    string fileName = image.Source.ToString().Split('/').Last();
                    if (fileName.Contains("switch") || fileName.Contains("radio") || fileName.Contains("check"))
                    {
                        // Setting DataContext to null and then back forces the bindings on these
                        // stateful images to evaluate again, so they pick up the new theme's
                        // bitmaps.
                        object temp = image.DataContext;
                        image.DataContext = null;
                        image.DataContext = temp;
                    }
                    else
                    {
                        // The try/catch around each image means one image that can't be reloaded,
                        // for example one without a Source, does not stop the rest of the loop.
                        image.Source = ThemesImageLoader.LoadBitmapFromResource(fileName, null);
                    }
                }
                catch (Exception)
                {
                }

            }
        }
        /// <summary>
        /// Serializing v and then deserializing it turns whatever object the view model passes into
        /// a typed MySetting. The UI update is then queued at Background priority, so it runs after
        /// pending higher-priority dispatcher work, and any exception it throws is discarded.
        /// </summary>
        private async void SettingDataChange(object sender, object v)
        {
            string jsonstr = await Json.StringifyAsync(v);
            _mysetting = await Json.ToObjectAsync<MySetting>(jsonstr);
            this.Dispatcher?.BeginInvoke(new Action(() =>
            {
                try
                {
                    InitializeSwitch();
                }
                catch
                {

                }
            }), System.Windows.Threading.DispatcherPriority.Background);
        }

        /// <summary>
        /// Maps ViewModel.CloseTimer, in seconds, to a slot index from 0 to 14. Fixed values cover
        /// 10 to 45 seconds and 5 minutes, and ranges cover 1 to 2 minutes, 10 to 30 minutes and 1
        /// to 3 hours. Zero and any value not covered give 14, which means "Never".
        /// SetCloseTimerPosion performs the reverse mapping.
        /// </summary>
        private int CloseTimerMapping()
        {
            int min = 60;
            int hour = 3600;
            if (ViewModel.CloseTimer == 0)
                return 14;
            else if (ViewModel.CloseTimer == 10)
                return 0;
            else if (ViewModel.CloseTimer == 15)
                return 1;
            else if (ViewModel.CloseTimer == 20)
                return 2;
            else if (ViewModel.CloseTimer == 30)
                return 3;
            else if (ViewModel.CloseTimer == 45)
                return 4;
            else if (ViewModel.CloseTimer >= min && ViewModel.CloseTimer <= min * 2)
            {
                // Uses integer division, so 60 gives 5 and 120 gives 6. A value in between, such
                // as 90, also gives 5.
                int index = ViewModel.CloseTimer / min;
                return index + 4;
            }
            else if (ViewModel.CloseTimer == min * 5)
            {
                return 7;
            }
            else if (ViewModel.CloseTimer >= min * 10 && ViewModel.CloseTimer <= min*30)
            {
                // 600 gives 8, 1200 gives 9 and 1800 gives 10. A value such as 900 truncates to 8.
                int index = ViewModel.CloseTimer / (min * 10);
                return index + 7;
            }
            else if (ViewModel.CloseTimer >= hour && ViewModel.CloseTimer <= hour * 3)
            {
                // 3600 gives 11, 7200 gives 12 and 10800 gives 13.
                int index = ViewModel.CloseTimer / (hour);
                return index + 10;
            }
            else
                return 14;
        }
        /// <summary>
        /// Runs on the dispatcher after new settings arrive. It moves the close-timer marker to the
        /// stored slot, then finds display-mode fields on MySetting through reflection and checks
        /// the matching radio button.
        /// </summary>
        private void InitializeSwitch()
        {
            Type type = typeof(MySetting);

            try
            {
                // The marker positioning is wrapped in its own try/catch, so a failure here still
                // lets the display-mode part below run.
                int index = CloseTimerMapping();
                SetCloseTimerPosion(index);
                Dictionary<int, double> tempdict = new Dictionary<int, double>();
                for (int i=0; i<15;i++)
                {
                  
                    // Slot i sits 39.2 units to the right of slot i-1, starting at 5. For example,
                    // slot 8 is at 5 + 8 × 39.2 = 318.6, and slot 14 is at 553.8.
                    // Image_MouseLeftButtonDown builds the same table, so both places agree on
                    // positions.
                    tempdict.Add(i, 5 + i * 39.2);
                }
                Canvas.SetLeft(MouseHover, tempdict[index]);
                Canvas.SetTop(MouseHover, 5);
            }
            catch (Exception)
            {

            }
            

            // Only public fields of MySetting are examined. A field's value is used only when
            // _mysetting is set and the value is not null.
            foreach (FieldInfo f in type.GetFields())
            {

                if (_mysetting != null)
                {
                    var value = f.GetValue(_mysetting);
                    if (value != null)
                    {
                        string name = value.ToString();
                        // The match is made on the field's text form, lower-cased, so any field
                        // whose type or name contains "displaymode" is treated as the display
                        // mode.
                        if (f.ToString().ToLowerInvariant().Contains("displaymode"))
                        {
                            int ij = 0;
                            // Takes the five SettingAciton values that follow the first three in
                            // enum order. DisplayModeStackpanel's children must line up
                            // one-to-one, in the same order, with these five values, because ij
                            // indexes both.
                            List<SettingAciton> modeEnums = EnumHelper.ToList<SettingAciton>().Skip(3).Take(5).ToList<SettingAciton>();
                            foreach (var p in DisplayModeStackpanel.Children)
                            {
                                var r = p as RadioButton;
                                string nm = modeEnums[ij].ToString();
                                if (nm == name)
                                {
                                    // The radio button and its marker image are set only while the
                                    // display feature switch is on. When it is off, no mode is
                                    // shown as selected.
                                    if (_viewModel.POWERDISPLAYSwitch)
                                    {
                                        r.IsChecked = true;
                                        var c = r.Content as StackPanel;
                                        if (c != null)
                                        {
                                            if (c.Children.Count > 1)
                                                (c.Children[1] as Image).Visibility = Visibility.Visible;
                                        }
                                    }
                                }
                                ij++;
                            }

                        }
                    }
                }
            }
        }

        private void GamerOff_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            
        }

        /// <summary>
        /// Handles a display-mode radio button being checked. It hides all four mode value panels,
        /// shows the marker image on the chosen button and hides it on the others, and sends the
        /// chosen mode if the display feature is on.
        /// </summary>
        private void Display_Checked(object sender, RoutedEventArgs e)
        {
            RadioButton btn = sender as RadioButton;
            var parent = btn.Parent as StackPanel;
            DISPLAY_GAMING_MODE_VALUE.Visibility = Visibility.Collapsed;
            DISPLAY_VIDEO_MODE_VALUE.Visibility = Visibility.Collapsed;
            DISPLAY_READ_MODE_VALUE.Visibility = Visibility.Collapsed;
            DISPLAY_CUSTOMIZED_MODE_VALUE.Visibility = Visibility.Collapsed;
            if (btn != null)
            {
                if (parent != null)
                {
                    string result = null;
                    foreach (var p in parent.Children)
                    {
                        var s = p as RadioButton;
                        var c = s.Content as StackPanel;
                        if (c != null)
                        {
                           
                            if (s.Equals(btn))
                            {
                                // Picks, from the five display-mode enum values, the one whose
                                // name contains the button's Name, ignoring case. For example, a
                                // button named STANDARD selects DISPLAY_STANDARD_MODE. The Name
                                // must be found in exactly one of the five names.
                                result = EnumHelper.ToList<SettingAciton>().Skip<SettingAciton>(3).Take<SettingAciton>(5)
                                    .SingleOrDefault<SettingAciton>(n => n.ToString().ToLowerInvariant().Contains(btn.Name.ToLowerInvariant())).ToString();
                                
                                if (c.Children.Count > 1)
                                    (c.Children[1] as Image).Visibility = Visibility.Visible;
                            }
                            else
                            {
                                if (c.Children.Count > 1)
                                    (c.Children[1] as Image).Visibility = Visibility.Collapsed;
                            }
                        }
                        else
                        {
                            if (s.Equals(btn))
                            {
                                result = EnumHelper.ToList<SettingAciton>().Skip<SettingAciton>(3).Take<SettingAciton>(5)
                                   .SingleOrDefault<SettingAciton>(n => n.ToString().ToLowerInvariant().Contains(btn.Name.ToLowerInvariant())).ToString();
                            }
                            
                        }

                    }
                    // Nothing is sent while the display feature switch is off. This is why
                    // checking STANDARD from Setting_MouseLeftButtonDown, after the feature is
                    // turned off, sends no mode.
                    if (result != null)
                    {
                        if (_viewModel.POWERDISPLAYSwitch)
                        {
                            _viewModel.SendTopicToServer(settingContrlsTopic, new { Topic = result });
                        }
                    }
                }

            }
        }

        /// <summary>
        /// Gaming preset: locks the Windows key, switches the display to gaming mode and asks for
        /// status in a single message. It then sets the whole keyboard to the Gaming effect with
        /// one red colour block, light "4" and speed "2", without saving.
        /// </summary>
        private void GamerOn_ButtonUp(object sender, MouseButtonEventArgs e)
        {
            List<SettingAciton> aciton = new List<SettingAciton> {
   SettingAciton.WINKEY_LOCK, SettingAciton.DISPLAY_GAMING_MODE, SettingAciton.GETSTATUS};
            _viewModel.SendNumbersTopicToServer(settingContrlsTopic, aciton);
            MyKeyBoard keyBoard = new MyKeyBoard
            {
                mode = RGBKB_Mode.Lighting.ToString(),
                effect = RGBKB_Effect.Gaming.ToString(),
                function = MyKeyBoardCmd.SetEffectALL,
                light = "4",
                speed = "2",
                direction = RGBKB_Direction.None.ToString(),
                nv_save = RGBKB_NV_SAVE.NOT_SAVE.ToString(),
                color = new color
                {
                    isCircular = false,
                    ColorBlocks = 1,
                    ColorBuffer = new RGB_S[] {
                      new RGB_S() {ID=0,R=255,G=0,B=0}},
                }

            };
            lightviewModel.SendTopicToServer(keyBoardTopic, keyBoard);

        }

        /// <summary>
        /// Reverses the gaming preset: unlocks the Windows key, sets the standard display mode and
        /// asks for status. It then sets the keyboard to a single blue colour, again without
        /// saving.
        /// </summary>
        private void GamerOff_ButtonUp(object sender, MouseButtonEventArgs e)
        {

            List<SettingAciton> aciton = new List<SettingAciton> {
   SettingAciton.WINKEY_UNLOCK, SettingAciton.DISPLAY_STANDARD_MODE, SettingAciton.GETSTATUS};
            _viewModel.SendNumbersTopicToServer(settingContrlsTopic, aciton);
            MyKeyBoard keyBoard = new MyKeyBoard
            {
                mode = RGBKB_Mode.Lighting.ToString(),
                effect = RGBKB_Effect.Single.ToString(),
                function = MyKeyBoardCmd.SetEffectALL,
                light = "4",
                speed = "2",
                direction = RGBKB_Direction.None.ToString(),
                nv_save = RGBKB_NV_SAVE.NOT_SAVE.ToString(),
                color = new color
                {
                    isCircular = false,
                    ColorBlocks = 1,
                    ColorBuffer = new RGB_S[] {
                      new RGB_S() {ID=0,R=0,G=0,B=255}},
                }

            };
            lightviewModel.SendTopicToServer(keyBoardTopic, keyBoard);
        }

        private void GamerOn_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
           
        }
        /// <summary>
        /// Hover feedback for small buttons: the "-h" image is shown while the pointer is over the
        /// button and the "-n" image otherwise.
        /// </summary>
        private void SmallImage_PointerExited(object sender, MouseEventArgs e)
        {
            Image clickItem = sender as Image;
            if (clickItem != null)
            {
                clickItem.Source = ThemesImageLoader.LoadBitmapFromResource("btn-small-n.png", null);
            }
        }

        private void SmallImage_PointerEntered(object sender, MouseEventArgs e)
        {
            Image clickItem = sender as Image;
            if (clickItem != null)
            {
                clickItem.Source = ThemesImageLoader.LoadBitmapFromResource("btn-small-h.png", null);
            }
  
        }

        /// <summary>
        /// Shows the value panel for the clicked mode, chosen by the image's lower-cased Name.
        /// Display_Checked hides these panels again. The click is ignored until the first settings
        /// have arrived.
        /// </summary>
        private void GamingSetting_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            if (_mysetting != null)
            {
                Image clickItem = sender as Image;
                string clickItemString = clickItem.Name.ToLowerInvariant();
                if (clickItemString == "gamingsetting")
                {
                    DISPLAY_GAMING_MODE_VALUE.Visibility = Visibility.Visible;
                }
                else if (clickItemString == "videosetting")
                {
                    DISPLAY_VIDEO_MODE_VALUE.Visibility = Visibility.Visible;
                }
                else if (clickItemString == "readingsetting")
                {
                    DISPLAY_READ_MODE_VALUE.Visibility = Visibility.Visible;
                }
                else if (clickItemString == "customizesetting")
                {
                    DISPLAY_CUSTOMIZED_MODE_VALUE.Visibility = Visibility.Visible;
                }
            }
        }
        /// <summary>
        /// Toggles keyboard backlight power. The flag is flipped first, and the new value is sent
        /// as powerstatus 1 for on or 0 for off with the SetPower function.
        /// </summary>
        private void KEYBOARADLIGHT_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            Grid clickItem = sender as Grid;
            if (clickItem != null)
            {
                MyKeyBoard keyBoard = new MyKeyBoard();
                lightviewModel.KEYBOARDSwitch = !lightviewModel.KEYBOARDSwitch;
                keyBoard.powerstatus = lightviewModel.KEYBOARDSwitch ? 1 : 0;
                keyBoard.function = MyKeyBoardCmd.SetPower;
                lightviewModel.SendTopicToServer(keyBoardTopic, keyBoard);
            }
        }
        private void SINGLECOLOR_KEYBOARADLIGHT_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            Grid clickItem = sender as Grid;
            if (clickItem != null)
            {

                // The message sent is SINGLE_COLOR_KBBL_STATUS_ON or SINGLE_COLOR_KBBL_STATUS_OFF,
                // chosen from the flag's value after it has been flipped.
                _viewModel.SingleColorKBBLSwitch = !_viewModel.SingleColorKBBLSwitch;
                string topic = _viewModel.SingleColorKBBLSwitch ? SettingAciton.SINGLE_COLOR_KBBL_STATUS_ON.ToString() : SettingAciton.SINGLE_COLOR_KBBL_STATUS_OFF.ToString();
                _viewModel.SendTopicToServer(settingContrlsTopic, new { Topic = topic });


            }
        }
        /// <summary>
        /// Toggles light bar power on the light bar topic. POWER_ON or POWER_OFF follows the flag's
        /// new value.
        /// </summary>
        private void LIGHTBAR_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            Image clickItem = sender as Image;
            if (clickItem != null)
            {
                lightviewModel.LightBarSwitch = !lightviewModel.LightBarSwitch;
                string cmd = null;
                cmd = lightviewModel.LightBarSwitch ? LightBarAction.POWER_ON.ToString() : LightBarAction.POWER_OFF.ToString();

                lightviewModel.SendTopicToServer(lighBarTopic, new { Topic = cmd });
            }
        }
        private void Project_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {

            Image clickItem = sender as Image;
            if (clickItem != null)
            {
                // The local flag is flipped, but the same LIGHT_BAR_TRIGGER command is sent in
                // both directions.
                _viewModel.ProjectSwitch = !_viewModel.ProjectSwitch;
                string cmd = null;
                cmd = SettingAciton.LIGHT_BAR_TRIGGER.ToString();

                _viewModel.SendTopicToServer(settingContrlsTopic, new { Topic = cmd });
            }
        }


        /// <summary>
        /// Topic names used with SendTopicToServer. Each handler sends to the topic of the device
        /// it controls: settings, RGB keyboard, light bar, or support queries.
        /// </summary>
        const string settingStatusTopic = "Setting/Status";
        const string settingContrlsTopic = "Setting/Control";
        const string keyBoardTopic = "Keyboard/Ctrl";
        const string lighBarTopic = "MyRgbLightbar/Control";
        const string supportTopic = "Customize/Control";
        /// <summary>
        /// Shared click handler for several setting switches. It is routed by a substring of the
        /// image Name and checked in order, so the first branch that matches wins. If no branch
        /// matches, a message with a null Topic is still sent.
        /// </summary>
        private void Setting_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            Image clickItem = sender as Image;

            if (clickItem != null)
            {

                string topic = null;
                if (clickItem.Name.Contains("OSD"))
                {
                    _viewModel.OSDSwitch = !_viewModel.OSDSwitch;
                    topic = _viewModel.OSDSwitch ? SettingAciton.OSD_HIDDEN_ON.ToString() : SettingAciton.OSD_HIDDEN_OFF.ToString();
                }
                else if (clickItem.Name.Contains("GPU"))
                {
                    _viewModel.DGPUSwitch = !_viewModel.DGPUSwitch;
                    topic = _viewModel.DGPUSwitch ? SettingAciton.NV_CTRL_PANEL_HIGHPERFORMANCE.ToString() : SettingAciton.NV_CTRL_PANEL_AUTOSELECT.ToString();
                }
                else if (clickItem.Name.Contains("USB"))
                {
                    _viewModel.USBSwitch = !_viewModel.USBSwitch;
                    topic = _viewModel.USBSwitch ? SettingAciton.USB_CHARGER_ON.ToString() : SettingAciton.USB_CHARGER_OFF.ToString();
                }

                else if (clickItem.Name.Contains("WINKEY"))
                {
                    _viewModel.WINKEYSwitch = !_viewModel.WINKEYSwitch;
                    topic = _viewModel.WINKEYSwitch ? SettingAciton.WINKEY_LOCK.ToString() : SettingAciton.WINKEY_UNLOCK.ToString();
                }
                else if (clickItem.Name.Contains("POWERDISPLAY"))
                {
                    _viewModel.POWERDISPLAYSwitch = !_viewModel.POWERDISPLAYSwitch;
                    topic = _viewModel.POWERDISPLAYSwitch ? SettingAciton.DISPLAY_FEATURE_STATUS_ON.ToString() : SettingAciton.DISPLAY_FEATURE_STATUS_OFF.ToString();
                    // Turning the display feature off checks the STANDARD radio button. Because
                    // the flag is already false by this point, Display_Checked resets the panels
                    // but sends no mode.
                    if (!_viewModel.POWERDISPLAYSwitch)
                        STANDARD.IsChecked = true;
                }
                else if (clickItem.Name.Contains("DislplayOff"))
                {
                    topic = SettingAciton.DISPLAY_POWER_OFF.ToString();
                }

                _viewModel.SendTopicToServer(settingContrlsTopic, new { Topic = topic });
            }
        }

        /// <summary>
        /// When the page loads, it asks for the current state of the light bar, settings, support
        /// information and keyboard. Replies come back through the view models, for example as the
        /// SettingDataChange handler.
        /// </summary>
        private void Page_Loaded(object sender, RoutedEventArgs e)
        {
            ViewModel.SendTopicToServer(lighBarTopic, new { Topic = LightBarAction.GETSTATUS.ToString() });

            _viewModel.SendTopicToServer(settingContrlsTopic, new { Topic = SettingAciton.GETSTATUS.ToString() });
            lightviewModel.SendTopicToServer(supportTopic, new { Topic = SupportAction.GETSUPPORT.ToString() });
            lightviewModel.SendTopicToServer(keyBoardTopic, new { Topic = RGBKeyboardAction.GETSTATUS.ToString() });
            

        }

        /// <summary>
        /// Forces a full garbage collection each time the view is unloaded.
        /// </summary>
        private void ContentControl_Unloaded(object sender, RoutedEventArgs e)
        {
            GC.Collect();
          
        }

        /// <summary>
        /// On mouse release, the DislplayOff image sends DISPLAY_POWER_OFF again, after
        /// Setting_MouseLeftButtonDown sent it on press. Any other image sends a message with a
        /// null Topic.
        /// </summary>
        private void Setting_MouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            
            if (sender is Image)
            {
                Image clickItem = sender as Image;
                string topic = null;
                if (clickItem.Name.Contains("DislplayOff"))
                {
                    topic = SettingAciton.DISPLAY_POWER_OFF.ToString();
                }
                _viewModel.SendTopicToServer(settingContrlsTopic, new { Topic = topic });
            }
           
        }

        /// <summary>
        /// Shows or hides the close-timer slider each time it is clicked.
        /// </summary>
        private void CloseTimerSelectGrid_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {

            CloseTimerBar.Visibility = CloseTimerBar.Visibility == Visibility.Visible ? Visibility.Collapsed : Visibility.Visible;
        }
        /// <summary>
        /// Writes the label for a slot index into SelectMins and returns the slot's length in
        /// seconds, or 0 for index 14, "Never". For example, 6 gives "2  min" and 120, 7 gives "5
        /// min" and 300, 9 gives "20  min" and 1200, and 12 gives "2 h" and 7200.
        /// </summary>
        private int SetCloseTimerPosion(int selectindex)
        {
            int seconds = 0;
            if (selectindex == 14)
            {
                SelectMins.Text = "Never";
                return seconds;
            }

            else if (selectindex == 0)
            {
                seconds = 10;
                SelectMins.Text = seconds.ToString() + " sec"; ;
            }
            else if (selectindex == 1)
            {
                seconds = 15;
                SelectMins.Text = seconds.ToString() + " sec"; ;
            }
            else if (selectindex == 2)
            {
                seconds = 20;
                SelectMins.Text = seconds.ToString() + " sec"; ;
            }
            else if (selectindex == 3)
            {
                seconds = 30;
                SelectMins.Text = seconds.ToString() + " sec"; ;
            }
            else if (selectindex == 4)
            {
                seconds = 45;
                SelectMins.Text = seconds.ToString() + " sec"; ;
            }
            else if (selectindex >= 5 && selectindex <= 6)
            {
                // Slots 5 and 6 stand for 1 and 2 minutes.
                int min = selectindex - 4;
                SelectMins.Text = min.ToString() + "  min";
                seconds = min * 60;
            }
            else if (selectindex == 7)
            {
                // Slot 7 is the only 5-minute slot: (7 − 6) × 5 = 5.
                int min = (selectindex - 6) * 5;
                SelectMins.Text = min.ToString() + "  min";
                seconds = min * 60;
            }
            else if (selectindex >= 8 && selectindex <= 10)
            {
                // Slots 8 to 10 give 10, 20 and 30 minutes.
                int min = (selectindex - 7) * 10;
                SelectMins.Text = min.ToString() + "  min";
                seconds = min * 60;
            }
            else
            {

                // Every index that remains is read as hours above 10, so slots 11 to 13 give 1 to
                // 3 hours.
                SelectMins.Text = (selectindex - 10).ToString() + " h";
                seconds = (selectindex - 10) * 60 * 60;
            }


            return seconds;

        }
        /// <summary>
        /// Converts a click on the timer bar into a slot, moves the marker there, updates the label
        /// and sends the timer command.
        /// </summary>
        private void Image_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            Image image = sender as Image;
            if (image != null)
            {
                Point point = e.GetPosition(image);
                MouseHover.Visibility = Visibility.Visible;
                Dictionary<int, double> tempdict = new Dictionary<int, double>();
                for (int i = 0; i < 15; i++)
                {
                    tempdict.Add(i, 5 + i * 39.2);
                }
                int selectindex = 14;
                foreach (KeyValuePair<int, double> kvp in tempdict)
                {
                    // Picks the first slot whose left edge is greater than the click X minus 23.
                    // For example, X = 100 gives 77, which skips 5 and 44.2 and stops at 83.4, so
                    // slot 2 (20 seconds) is chosen. If no slot qualifies, selectindex stays 14.
                    if (point.X - 23 < kvp.Value)
                    {
                        Canvas.SetLeft(MouseHover, kvp.Value);
                        Canvas.SetTop(MouseHover, 5);
                        selectindex = kvp.Key;
                        break;
                    }
                }

                int seconds = SetCloseTimerPosion(selectindex);
                // When no slot qualified in the loop, the marker has not been moved yet, so here
                // it is placed on the last slot to match "Never".
                if (selectindex == 14)
                    Canvas.SetLeft(MouseHover, tempdict.Last<KeyValuePair<int, double>>().Value);
                // Zero seconds, meaning "Never", turns the keyboard and light bar timer off. Any
                // other slot sends TIMER_ON with its length in seconds.
                if (seconds == 0)
                    ViewModel.SendTopicToServer(settingContrlsTopic, new { Topic = "KEYBOARD_LIGHTBAR_TIMER_OFF" });
                else
                    ViewModel.SendTopicToServer(settingContrlsTopic, new { Topic = "KEYBOARD_LIGHTBAR_TIMER_ON", Value = Convert.ToInt32(seconds) });

            }

        }
    }
}
