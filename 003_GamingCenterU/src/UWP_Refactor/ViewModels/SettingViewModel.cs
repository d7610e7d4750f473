/*
 * A single shared view model holds the settings page state: on/off switches, a close timer, four
 * sets of six display values, and every localized label the page binds to. Status messages come in
 * through the data service's DataChange event; a "Setting/Status" payload is turned into a
 * MySetting and applied to the switches on the UI dispatcher, then passed on to SettingDataChange
 * subscribers. Labels are refreshed by reflection over the public properties whose names start
 * with "str", first from embedded resources and then from a language file. Outgoing commands pass
 * through SendTopicToServer, which lets one publish through at a time, holds it for 300 ms and
 * keeps only the newest waiting command per topic. SendNumbersTopicToServer sends a list in order
 * by waiting on the shared _CommadStatus flag, and dispatcher must be set before any incoming
 * status can reach the switches.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Threading;
using M2Mqtt.Messages;
using UWP_Refactor.DataService;
using UWP_Refactor.Models;
using UWP_Refactor.Helpers;
using System.Resources;

namespace UWP_Refactor.ViewModels
{
    /// <summary>
    /// One instance serves the whole app through CreateInstance, so every page and handler reads
    /// and writes the same switch values, label strings and command queue state.
    /// </summary>
    public class SettingViewModel : ViewModelBase
    {
        #region Singleton
        /// <summary>
        /// Built once during static initialization, and the private constructor runs at that point.
        /// The instance therefore subscribes to the data service before any caller can reach
        /// CreateInstance.
        /// </summary>
        private static readonly SettingViewModel mySettingViewModel = new SettingViewModel();

        /// <summary>
        /// A property rather than a method, but each read returns the same object; it never creates
        /// a new one despite its name.
        /// </summary>
        public static SettingViewModel CreateInstance
        {
            get { return mySettingViewModel; }
        }

        /// <summary>
        /// Private, so the singleton field is the only place an instance is made. The instance
        /// field initializer for mQTTDatsService runs before this body, so the field already holds
        /// the service when the handler is attached.
        /// </summary>
        private SettingViewModel()
        {
            // The subscription is never removed; because the instance lives for the whole process,
            // DataChange keeps receiving every message the service raises.
            mQTTDatsService.DataChange += DataChange;
        }
        #endregion

        #region member field

        /// <summary>
        /// The shared data service instance: incoming messages arrive from it through DataChange,
        /// and SendTopicToServer publishes through it.
        /// </summary>
        private MQTTDatsService mQTTDatsService = MQTTDatsService.Instance;

        /// <summary>
        /// Raised from DataChange with the original topic and payload for each "Setting/Status"
        /// message, so other parts of the app can react to the same message without subscribing to
        /// the service again.
        /// </summary>
        public ChangedHandler SettingDataChange;
        #endregion

        #region Member Property
        /// <summary>
        /// Must be assigned from inside the assembly before status messages arrive. While it is
        /// null, DataChange skips InitializeSwitch through the null-conditional call, so the
        /// switches keep their old values even though SettingDataChange still fires.
        /// </summary>
        public Dispatcher dispatcher
        {
            get;
            internal set;
        }
        #endregion

        #region Function

        /// <summary>
        /// Shared busy flag: SendTopicToServer sets it to false before publishing and back to true
        /// after its 300 ms hold. SendNumbersTopicToServer polls it so that a list of commands is
        /// sent one at a time.
        /// </summary>
        private bool _CommadStatus = true;
        /// <summary>
        /// Lets callers outside the class check whether a throttled send is still in its hold
        /// window; it returns false between publish and release.
        /// </summary>
        public bool GetCommandSatus()
        {
            return _CommadStatus;
        }
        /// <summary>
        /// A one-slot semaphore used only by SendNumbersTopicToServer. It keeps two concurrent list
        /// sends from interleaving their polling loops.
        /// </summary>
        private SemaphoreSlim _GamerLock = new SemaphoreSlim(1, 1);

        /// <summary>
        /// Set from any MySetting field whose name contains "singlecolorkbbl": the switch is false
        /// when that field's value contains "OFF" and true otherwise.
        /// </summary>
        private bool _SingleColorKBBLSwitch;
        public bool SingleColorKBBLSwitch
        {
            get => _SingleColorKBBLSwitch;
            set
            {
                // Returning early on an equal value means bindings are notified only on a real
                // change. Reapplying the same status message therefore raises no PropertyChanged
                // events.
                if (value == _SingleColorKBBLSwitch)
                    return;
                _SingleColorKBBLSwitch = value;
                OnPropertyChanged(nameof(SingleColorKBBLSwitch));
            }
        }

        /// <summary>
        /// Driven by the MySetting field matched by "lightbar", not by a field containing
        /// "project", so the lightbar status controls this switch.
        /// </summary>
        private bool _ProjectSwitch;
        public bool ProjectSwitch
        {
            get => _ProjectSwitch;
            set
            {
                if (value == _ProjectSwitch)
                    return;
                _ProjectSwitch = value;
                OnPropertyChanged(nameof(ProjectSwitch));
            }
        }

        /// <summary>
        /// Driven by the MySetting field matched by "displayfeaturestatus"; any value other than
        /// one containing "OFF" turns it on.
        /// </summary>
        private bool _POWERDISPLAYSwitch;
        public bool POWERDISPLAYSwitch
        {
            get => _POWERDISPLAYSwitch;
            set
            {
                if (value == _POWERDISPLAYSwitch)
                    return;
                _POWERDISPLAYSwitch = value;
                OnPropertyChanged(nameof(POWERDISPLAYSwitch));
            }
        }
        
        /// <summary>
        /// Inverted compared with the other switches: it is false only when the winkey field's
        /// value contains "UNLOCK", so "LOCK" or any other text makes it true.
        /// </summary>
        private bool _WINKEYSwitch;
        public bool WINKEYSwitch
        {
            get => _WINKEYSwitch;
            set
            {
                if (value == _WINKEYSwitch)
                    return;
                _WINKEYSwitch = value;
                OnPropertyChanged(nameof(WINKEYSwitch));
            }
        }
        
        /// <summary>
        /// Follows the first MySetting field whose description contains "usb", and is true unless
        /// that value contains "OFF".
        /// </summary>
        private bool _USBSwitch;
        public bool USBSwitch
        {
            get => _USBSwitch;
            set
            {
                if (value == _USBSwitch)
                    return;
                _USBSwitch = value;
                OnPropertyChanged(nameof(USBSwitch));
            }
        }
        
        /// <summary>
        /// False only when the dgpu field's value contains "AUTOSELECT"; every other value,
        /// including unknown ones, shows as on.
        /// </summary>
        private bool _DGPUSwitch;
        public bool DGPUSwitch
        {
            get => _DGPUSwitch;
            set
            {
                if (value == _DGPUSwitch)
                    return;
                _DGPUSwitch = value;
                OnPropertyChanged(nameof(DGPUSwitch));
            }
        }
        
        /// <summary>
        /// True unless the osd field's value contains "OFF"; the check is case-sensitive, so a
        /// value of "off" would show as on.
        /// </summary>
        private bool _OSDSwitch;
        public bool OSDSwitch
        {
            get => _OSDSwitch;
            set
            {
                if (value == _OSDSwitch)
                    return;
                _OSDSwitch = value;
                OnPropertyChanged(nameof(OSDSwitch));
            }
        }
        
        /// <summary>
        /// Filled by Convert.ToInt32 on the closetimer field's text, so "30" becomes 30. Text that
        /// is not a whole number throws inside InitializeSwitch.
        /// </summary>
        private int _CloseTimer = 0;
        public int CloseTimer
        {
            get => _CloseTimer;
            set
            {
                if (value == _CloseTimer)
                    return;
                _CloseTimer = value;
                OnPropertyChanged(nameof(CloseTimer));
            }
        }
        
        /// <summary>
        /// Only ever set to true, from a "Customize/Info" message whose CustomizeTarget is 20.
        /// Nothing in this class sets it back to false, so once shown it stays shown.
        /// </summary>
        private bool _DisplayPerfInfoSupport;
        public bool DisplayPerfInfoSupport
        {
            get => _DisplayPerfInfoSupport;
            set
            {
                if (value == _DisplayPerfInfoSupport)
                    return;
                _DisplayPerfInfoSupport = value;
                OnPropertyChanged(nameof(DisplayPerfInfoSupport));
            }
        }

        /// <summary>
        /// The six DISPLAY_GAMING_MODE values are all copied from the matching Gaming members of
        /// MySetting when a displaymode field is present.
        /// </summary>
        private double _DISPLAY_GAMING_MODE_VALUE_Brightness = 0;
        public double DISPLAY_GAMING_MODE_VALUE_Brightness
        {
            get => _DISPLAY_GAMING_MODE_VALUE_Brightness;
            set
            {
                // An exact double comparison; a value that differs only by rounding still counts
                // as a change and notifies.
                if (value == _DISPLAY_GAMING_MODE_VALUE_Brightness)
                    return;
                _DISPLAY_GAMING_MODE_VALUE_Brightness = value;
                OnPropertyChanged(nameof(DISPLAY_GAMING_MODE_VALUE_Brightness));
            }
        }

        private double _DISPLAY_GAMING_MODE_VALUE_ColorTemp = 0;
        public double DISPLAY_GAMING_MODE_VALUE_ColorTemp
        {
            get => _DISPLAY_GAMING_MODE_VALUE_ColorTemp;
            set
            {
                if (value == _DISPLAY_GAMING_MODE_VALUE_ColorTemp)
                    return;
                _DISPLAY_GAMING_MODE_VALUE_ColorTemp = value;
                OnPropertyChanged(nameof(DISPLAY_GAMING_MODE_VALUE_ColorTemp));
            }
        }

        private double _DISPLAY_GAMING_MODE_VALUE_Contrast = 0;
        public double DISPLAY_GAMING_MODE_VALUE_Contrast
        {
            get => _DISPLAY_GAMING_MODE_VALUE_Contrast;
            set
            {
                if (value == _DISPLAY_GAMING_MODE_VALUE_Contrast)
                    return;
                _DISPLAY_GAMING_MODE_VALUE_Contrast = value;
                OnPropertyChanged(nameof(DISPLAY_GAMING_MODE_VALUE_Contrast));
            }
        }

        private double _DISPLAY_GAMING_MODE_VALUE_Red = 0;
        public double DISPLAY_GAMING_MODE_VALUE_Red
        {
            get => _DISPLAY_GAMING_MODE_VALUE_Red;
            set
            {
                if (value == _DISPLAY_GAMING_MODE_VALUE_Red)
                    return;
                _DISPLAY_GAMING_MODE_VALUE_Red = value;
                OnPropertyChanged(nameof(DISPLAY_GAMING_MODE_VALUE_Red));
            }
        }

        private double _DISPLAY_GAMING_MODE_VALUE_Green = 0;
        public double DISPLAY_GAMING_MODE_VALUE_Green
        {
            get => _DISPLAY_GAMING_MODE_VALUE_Green;
            set
            {
                if (value == _DISPLAY_GAMING_MODE_VALUE_Green)
                    return;
                _DISPLAY_GAMING_MODE_VALUE_Green = value;
                OnPropertyChanged(nameof(DISPLAY_GAMING_MODE_VALUE_Green));
            }
        }

        private double _DISPLAY_GAMING_MODE_VALUE_Blue = 0;
        public double DISPLAY_GAMING_MODE_VALUE_Blue
        {
            get => _DISPLAY_GAMING_MODE_VALUE_Blue;
            set
            {
                if (value == _DISPLAY_GAMING_MODE_VALUE_Blue)
                    return;
                _DISPLAY_GAMING_MODE_VALUE_Blue = value;
                OnPropertyChanged(nameof(DISPLAY_GAMING_MODE_VALUE_Blue));
            }
        }

        

        /// <summary>
        /// For video mode, only Brightness and ColorTemp come from MySetting. InitializeSwitch
        /// always writes 256 into Contrast, Red, Green and Blue.
        /// </summary>
        private double _DISPLAY_VIDEO_MODE_VALUE_Brightness = 0;
        public double DISPLAY_VIDEO_MODE_VALUE_Brightness
        {
            get => _DISPLAY_VIDEO_MODE_VALUE_Brightness;
            set
            {
                if (value == _DISPLAY_VIDEO_MODE_VALUE_Brightness)
                    return;
                _DISPLAY_VIDEO_MODE_VALUE_Brightness = value;
                OnPropertyChanged(nameof(DISPLAY_VIDEO_MODE_VALUE_Brightness));
            }
        }

        private double _DISPLAY_VIDEO_MODE_VALUE_ColorTemp = 0;
        public double DISPLAY_VIDEO_MODE_VALUE_ColorTemp
        {
            get => _DISPLAY_VIDEO_MODE_VALUE_ColorTemp;
            set
            {
                if (value == _DISPLAY_VIDEO_MODE_VALUE_ColorTemp)
                    return;
                _DISPLAY_VIDEO_MODE_VALUE_ColorTemp = value;
                OnPropertyChanged(nameof(DISPLAY_VIDEO_MODE_VALUE_ColorTemp));
            }
        }

        private double _DISPLAY_VIDEO_MODE_VALUE_Contrast = 0;
        public double DISPLAY_VIDEO_MODE_VALUE_Contrast
        {
            get => _DISPLAY_VIDEO_MODE_VALUE_Contrast;
            set
            {
                if (value == _DISPLAY_VIDEO_MODE_VALUE_Contrast)
                    return;
                _DISPLAY_VIDEO_MODE_VALUE_Contrast = value;
                OnPropertyChanged(nameof(DISPLAY_VIDEO_MODE_VALUE_Contrast));
            }
        }

        private double _DISPLAY_VIDEO_MODE_VALUE_Red = 0;
        public double DISPLAY_VIDEO_MODE_VALUE_Red
        {
            get => _DISPLAY_VIDEO_MODE_VALUE_Red;
            set
            {
                if (value == _DISPLAY_VIDEO_MODE_VALUE_Red)
                    return;
                _DISPLAY_VIDEO_MODE_VALUE_Red = value;
                OnPropertyChanged(nameof(DISPLAY_VIDEO_MODE_VALUE_Red));
            }
        }

        private double _DISPLAY_VIDEO_MODE_VALUE_Green = 0;
        public double DISPLAY_VIDEO_MODE_VALUE_Green
        {
            get => _DISPLAY_VIDEO_MODE_VALUE_Green;
            set
            {
                if (value == _DISPLAY_VIDEO_MODE_VALUE_Green)
                    return;
                _DISPLAY_VIDEO_MODE_VALUE_Green = value;
                OnPropertyChanged(nameof(DISPLAY_VIDEO_MODE_VALUE_Green));
            }
        }

        private double _DISPLAY_VIDEO_MODE_VALUE_Blue = 0;
        public double DISPLAY_VIDEO_MODE_VALUE_Blue
        {
            get => _DISPLAY_VIDEO_MODE_VALUE_Blue;
            set
            {
                if (value == _DISPLAY_VIDEO_MODE_VALUE_Blue)
                    return;
                _DISPLAY_VIDEO_MODE_VALUE_Blue = value;
                OnPropertyChanged(nameof(DISPLAY_VIDEO_MODE_VALUE_Blue));
            }
        }

        /// <summary>
        /// For read mode, Brightness, ColorTemp and Blue come from MySetting. InitializeSwitch
        /// always writes 256 into Contrast, Red and Green.
        /// </summary>
        private double _DISPLAY_READ_MODE_VALUE_Brightness = 0;
        public double DISPLAY_READ_MODE_VALUE_Brightness
        {
            get => _DISPLAY_READ_MODE_VALUE_Brightness;
            set
            {
                if (value == _DISPLAY_READ_MODE_VALUE_Brightness)
                    return;
                _DISPLAY_READ_MODE_VALUE_Brightness = value;
                OnPropertyChanged(nameof(DISPLAY_READ_MODE_VALUE_Brightness));
            }
        }

        private double _DISPLAY_READ_MODE_VALUE_ColorTemp = 0;
        public double DISPLAY_READ_MODE_VALUE_ColorTemp
        {
            get => _DISPLAY_READ_MODE_VALUE_ColorTemp;
            set
            {
                if (value == _DISPLAY_READ_MODE_VALUE_ColorTemp)
                    return;
                _DISPLAY_READ_MODE_VALUE_ColorTemp = value;
                OnPropertyChanged(nameof(DISPLAY_READ_MODE_VALUE_ColorTemp));
            }
        }

        private double _DISPLAY_READ_MODE_VALUE_Contrast = 0;
        public double DISPLAY_READ_MODE_VALUE_Contrast
        {
            get => _DISPLAY_READ_MODE_VALUE_Contrast;
            set
            {
                if (value == _DISPLAY_READ_MODE_VALUE_Contrast)
                    return;
                _DISPLAY_READ_MODE_VALUE_Contrast = value;
                OnPropertyChanged(nameof(DISPLAY_READ_MODE_VALUE_Contrast));
            }
        }

        private double _DISPLAY_READ_MODE_VALUE_Red = 0;
        public double DISPLAY_READ_MODE_VALUE_Red
        {
            get => _DISPLAY_READ_MODE_VALUE_Red;
            set
            {
                if (value == _DISPLAY_READ_MODE_VALUE_Red)
                    return;
                _DISPLAY_READ_MODE_VALUE_Red = value;
                OnPropertyChanged(nameof(DISPLAY_READ_MODE_VALUE_Red));
            }
        }

        private double _DISPLAY_READ_MODE_VALUE_Green = 0;
        public double DISPLAY_READ_MODE_VALUE_Green
        {
            get => _DISPLAY_READ_MODE_VALUE_Green;
            set
            {
                if (value == _DISPLAY_READ_MODE_VALUE_Green)
                    return;
                _DISPLAY_READ_MODE_VALUE_Green = value;
                OnPropertyChanged(nameof(DISPLAY_READ_MODE_VALUE_Green));
            }
        }

        private double _DISPLAY_READ_MODE_VALUE_Blue = 0;
        public double DISPLAY_READ_MODE_VALUE_Blue
        {
            get => _DISPLAY_READ_MODE_VALUE_Blue;
            set
            {
                if (value == _DISPLAY_READ_MODE_VALUE_Blue)
                    return;
                _DISPLAY_READ_MODE_VALUE_Blue = value;
                OnPropertyChanged(nameof(DISPLAY_READ_MODE_VALUE_Blue));
            }
        }

        /// <summary>
        /// All six customized mode values come from the Cutomized members of MySetting, spelled as
        /// those members are.
        /// </summary>
        private double _DISPLAY_CUSTOMIZED_MODE_VALUE_Brightness = 0;
        public double DISPLAY_CUSTOMIZED_MODE_VALUE_Brightness
        {
            get => _DISPLAY_CUSTOMIZED_MODE_VALUE_Brightness;
            set
            {
                if (value == _DISPLAY_CUSTOMIZED_MODE_VALUE_Brightness)
                    return;
                _DISPLAY_CUSTOMIZED_MODE_VALUE_Brightness = value;
                OnPropertyChanged(nameof(DISPLAY_CUSTOMIZED_MODE_VALUE_Brightness));
            }
        }

        private double _DISPLAY_CUSTOMIZED_MODE_VALUE_ColorTemp = 0;
        public double DISPLAY_CUSTOMIZED_MODE_VALUE_ColorTemp
        {
            get => _DISPLAY_CUSTOMIZED_MODE_VALUE_ColorTemp;
            set
            {
                if (value == _DISPLAY_CUSTOMIZED_MODE_VALUE_ColorTemp)
                    return;
                _DISPLAY_CUSTOMIZED_MODE_VALUE_ColorTemp = value;
                OnPropertyChanged(nameof(DISPLAY_CUSTOMIZED_MODE_VALUE_ColorTemp));
            }
        }

        private double _DISPLAY_CUSTOMIZED_MODE_VALUE_Contrast = 0;
        public double DISPLAY_CUSTOMIZED_MODE_VALUE_Contrast
        {
            get => _DISPLAY_CUSTOMIZED_MODE_VALUE_Contrast;
            set
            {
                if (value == _DISPLAY_CUSTOMIZED_MODE_VALUE_Contrast)
                    return;
                _DISPLAY_CUSTOMIZED_MODE_VALUE_Contrast = value;
                OnPropertyChanged(nameof(DISPLAY_CUSTOMIZED_MODE_VALUE_Contrast));
            }
        }

        private double _DISPLAY_CUSTOMIZED_MODE_VALUE_Red = 0;
        public double DISPLAY_CUSTOMIZED_MODE_VALUE_Red
        {
            get => _DISPLAY_CUSTOMIZED_MODE_VALUE_Red;
            set
            {
                if (value == _DISPLAY_CUSTOMIZED_MODE_VALUE_Red)
                    return;
                _DISPLAY_CUSTOMIZED_MODE_VALUE_Red = value;
                OnPropertyChanged(nameof(DISPLAY_CUSTOMIZED_MODE_VALUE_Red));
            }
        }

        private double _DISPLAY_CUSTOMIZED_MODE_VALUE_Green = 0;
        public double DISPLAY_CUSTOMIZED_MODE_VALUE_Green
        {
            get => _DISPLAY_CUSTOMIZED_MODE_VALUE_Green;
            set
            {
                if (value == _DISPLAY_CUSTOMIZED_MODE_VALUE_Green)
                    return;
                _DISPLAY_CUSTOMIZED_MODE_VALUE_Green = value;
                OnPropertyChanged(nameof(DISPLAY_CUSTOMIZED_MODE_VALUE_Green));
            }
        }

        private double _DISPLAY_CUSTOMIZED_MODE_VALUE_Blue = 0;
        public double DISPLAY_CUSTOMIZED_MODE_VALUE_Blue
        {
            get => _DISPLAY_CUSTOMIZED_MODE_VALUE_Blue;
            set
            {
                if (value == _DISPLAY_CUSTOMIZED_MODE_VALUE_Blue)
                    return;
                _DISPLAY_CUSTOMIZED_MODE_VALUE_Blue = value;
                OnPropertyChanged(nameof(DISPLAY_CUSTOMIZED_MODE_VALUE_Blue));
            }
        }

        #endregion

        #region StringResource
        
        /// <summary>
        /// Every public property in this region whose name begins with "str" is found and set by
        /// reflection in ReflashUIString. The property name itself is the resource key, so renaming
        /// one silently stops it from being localized.
        /// </summary>
        private string _strShow;

        public string strShow
        {
            get => _strShow;
            set
            {
                // String inequality here is an ordinal value comparison, so setting the same
                // translated text again raises no notification.
                if (value != _strShow)
                {
                    _strShow = value;
                    OnPropertyChanged(nameof(strShow));
                }
            }
        }
        
        private string _strBright;
        public string strBright
        {
            get => _strBright;
            set
            {
                if (value != _strBright)
                {
                    _strBright = value;
                    OnPropertyChanged(nameof(strBright));
                }
            }
        }
        
        private string _strContrast;

        public string strContrast
        {
            get => _strContrast;
            set
            {
                if (value != _strContrast)
                {
                    _strContrast = value;
                    OnPropertyChanged(nameof(strContrast));
                }
            }
        }
        
        private string _strColorSetting;
        public string strColorSetting
        {
            get => _strColorSetting;
            set
            {
                if (value != _strColorSetting)
                {
                    _strColorSetting = value;
                    OnPropertyChanged(nameof(strColorSetting));
                }
            }
        }
        
        private string _strColorTemp;

        public string strColorTemp
        {
            get => _strColorTemp;
            set
            {
                if (value != _strColorTemp)
                {
                    _strColorTemp = value;
                    OnPropertyChanged(nameof(strColorTemp));
                }
            }
        }
        
        private string _strDisplayRed;
        public string strDisplayRed
        {
            get => _strDisplayRed;
            set
            {
                if (value != _strDisplayRed)
                {
                    _strDisplayRed = value;
                    OnPropertyChanged(nameof(strDisplayRed));
                }
            }
        }

        private string _strDisplayGreen;
        public string strDisplayGreen
        {
            get => _strDisplayGreen;
            set
            {
                if (value != _strDisplayGreen)
                {
                    _strDisplayGreen = value;
                    OnPropertyChanged(nameof(strDisplayGreen));
                }
            }
        }

        private string _strDisplayBlue;
        public string strDisplayBlue
        {
            get => _strDisplayBlue;
            set
            {
                if (value != _strDisplayBlue)
                {
                    _strDisplayBlue = value;
                    OnPropertyChanged(nameof(strDisplayBlue));
                }
            }
        }

        private string _strLightEffect;
        public string strLightEffect
        {
            get => _strLightEffect;
            set
            {
                if (value != _strLightEffect)
                {
                    _strLightEffect = value;
                    OnPropertyChanged(nameof(strLightEffect));
                }
            }
        }
        
        private string _strKBLight;
        public string strKBLight
        {
            get => _strKBLight;
            set
            {
                if (value != _strKBLight)
                {
                    _strKBLight = value;
                    OnPropertyChanged(nameof(strKBLight));
                }
            }
        }
        
        private string _strKBLight_PF_Platform;
        public string strKBLight_PF_Platform
        {
            get => _strKBLight_PF_Platform;
            set
            {
                if (value != _strKBLight_PF_Platform)
                {
                    _strKBLight_PF_Platform = value;
                    OnPropertyChanged(nameof(strKBLight_PF_Platform));
                }
            }
        }
        
        private string _strKBLightInfo;
        public string strKBLightInfo
        {
            get => _strKBLightInfo;
            set
            {
                if (value != _strKBLightInfo)
                {
                    _strKBLightInfo = value;
                    OnPropertyChanged(nameof(strKBLightInfo));
                }
            }
        }
        
        private string _strKBLightInfo_PF_Platform;
        public string strKBLightInfo_PF_Platform
        {
            get => _strKBLightInfo_PF_Platform;
            set
            {
                if (value != _strKBLightInfo_PF_Platform)
                {
                    _strKBLightInfo_PF_Platform = value;
                    OnPropertyChanged(nameof(strKBLightInfo_PF_Platform));
                }
            }
        }
        
        private string _strLightBar;
        public string strLightBar
        {
            get => _strLightBar;
            set
            {
                if (value != _strLightBar)
                {
                    _strLightBar = value;
                    OnPropertyChanged(nameof(strLightBar));
                }
            }
        }
        
        private string _strLightBarInfo;
        public string strLightBarInfo
        {
            get => _strLightBarInfo;
            set
            {
                if (value != _strLightBarInfo)
                {
                    _strLightBarInfo = value;
                    OnPropertyChanged(nameof(strLightBarInfo));
                }
            }
        }
        
        private string _strProjectLight;
        public string strProjectLight
        {
            get => _strProjectLight;
            set
            {
                if (value != _strProjectLight)
                {
                    _strProjectLight = value;
                    OnPropertyChanged(nameof(strProjectLight));
                }
            }
        }
        
        private string _strDisplay;
        public string strDisplay
        {
            get => _strDisplay;
            set
            {
                if (value != _strDisplay)
                {
                    _strDisplay = value;
                    OnPropertyChanged(nameof(strDisplay));
                }
            }
        }
        
        private string _strDisplayPower;
        public string strDisplayPower
        {
            get => _strDisplayPower;
            set
            {
                if (value != _strDisplayPower)
                {
                    _strDisplayPower = value;
                    OnPropertyChanged(nameof(strDisplayPower));
                }
            }
        }
        
        private string _strDisplayPowerInfo;
        public string strDisplayPowerInfo
        {
            get => _strDisplayPowerInfo;
            set
            {
                if (value != _strDisplayPowerInfo)
                {
                    _strDisplayPowerInfo = value;
                    OnPropertyChanged(nameof(strDisplayPowerInfo));
                }
            }
        }
        
        private string _strDisplayPerf;
        public string strDisplayPerf
        {
            get => _strDisplayPerf;
            set
            {
                if (value != _strDisplayPerf)
                {
                    _strDisplayPerf = value;
                    OnPropertyChanged(nameof(strDisplayPerf));
                }
            }
        }
        
        private string _strDisplayPerfInfo;
        public string strDisplayPerfInfo
        {
            get => _strDisplayPerfInfo;
            set
            {
                if (value != _strDisplayPerfInfo)
                {
                    _strDisplayPerfInfo = value;
                    OnPropertyChanged(nameof(strDisplayPerfInfo));
                }
            }
        }
        
        private string _strStandard;
        public string strStandard
        {
            get => _strStandard;
            set
            {
                if (value != _strStandard)
                {
                    _strStandard = value;
                    OnPropertyChanged(nameof(strStandard));
                }
            }
        }
        
        private string _strGame;
        public string strGame
        {
            get => _strGame;
            set
            {
                if (value != _strGame)
                {
                    _strGame = value;
                    OnPropertyChanged(nameof(strGame));
                }
            }
        }
        
        private string _strMovie;
        public string strMovie
        {
            get => _strMovie;
            set
            {
                if (value != _strMovie)
                {
                    _strMovie = value;
                    OnPropertyChanged(nameof(strMovie));
                }
            }
        }
        
        private string _strRead;
        public string strRead
        {
            get => _strRead;
            set
            {
                if (value != _strRead)
                {
                    _strRead = value;
                    OnPropertyChanged(nameof(strRead));
                }
            }
        }
        
        private string _strCustom;
        public string strCustom
        {
            get => _strCustom;
            set
            {
                if (value != _strCustom)
                {
                    _strCustom = value;
                    OnPropertyChanged(nameof(strCustom));
                }
            }
        }
        
        private string _strOtherSetting;
        public string strOtherSetting
        {
            get => _strOtherSetting;
            set
            {
                if (value != _strOtherSetting)
                {
                    _strOtherSetting = value;
                    OnPropertyChanged(nameof(strOtherSetting));
                }
            }
        }
        
        private string _strWinKey;
        public string strWinKey
        {
            get => _strWinKey;
            set
            {
                if (value != _strWinKey)
                {
                    _strWinKey = value;
                    OnPropertyChanged(nameof(strWinKey));
                }
            }
        }
        
        private string _strWinKeyInfo;
        public string strWinKeyInfo
        {
            get => _strWinKeyInfo;
            set
            {
                if (value != _strWinKeyInfo)
                {
                    _strWinKeyInfo = value;
                    OnPropertyChanged(nameof(strWinKeyInfo));
                }
            }
        }
        
        private string _strUSBCharge;
        public string strUSBCharge
        {
            get => _strUSBCharge;
            set
            {
                if (value != _strUSBCharge)
                {
                    _strUSBCharge = value;
                    OnPropertyChanged(nameof(strUSBCharge));
                }
            }
        }
        
        private string _strUSBChargeInfo;
        public string strUSBChargeInfo
        {
            get => _strUSBChargeInfo;
            set
            {
                if (value != _strUSBChargeInfo)
                {
                    _strUSBChargeInfo = value;
                    OnPropertyChanged(nameof(strUSBChargeInfo));
                }
            }
        }
        
        private string _strDGPU;
        public string strDGPU
        {
            get => _strDGPU;
            set
            {
                if (value != _strDGPU)
                {
                    _strDGPU = value;
                    OnPropertyChanged(nameof(strDGPU));
                }
            }
        }
        
        private string _strDGPUInfo;
        public string strDGPUInfo
        {
            get => _strDGPUInfo;
            set
            {
                if (value != _strDGPUInfo)
                {
                    _strDGPUInfo = value;
                    OnPropertyChanged(nameof(strDGPUInfo));
                }
            }
        }
        
        private string _strOSD;
        public string strOSD
        {
            get => _strOSD;
            set
            {
                if (value != _strOSD)
                {
                    _strOSD = value;
                    OnPropertyChanged(nameof(strOSD));
                }
            }
        }
        
        private string _strOSDInfo;
        public string strOSDInfo
        {
            get => _strOSDInfo;
            set
            {
                if (value != _strOSDInfo)
                {
                    _strOSDInfo = value;
                    OnPropertyChanged(nameof(strOSDInfo));
                }
            }
        }
        
        private string _strGameMode;
        public string strGameMode
        {
            get => _strGameMode;
            set
            {
                if (value != _strGameMode)
                {
                    _strGameMode = value;
                    OnPropertyChanged(nameof(strGameMode));
                }
            }
        }
        
        private string _strGameModeInfo;
        public string strGameModeInfo
        {
            get => _strGameModeInfo;
            set
            {
                if (value != _strGameModeInfo)
                {
                    _strGameModeInfo = value;
                    OnPropertyChanged(nameof(strGameModeInfo));
                }
            }
        }

        private string _strOn;
        public string strOn
        {
            get => _strOn;
            set
            {
                if (value != _strOn)
                {
                    _strOn = value;
                    OnPropertyChanged(nameof(strOn));
                }
            }
        }

        private string _strOff;
        public string strOff
        {
            get => _strOff;
            set
            {
                if (value != _strOff)
                {
                    _strOff = value;
                    OnPropertyChanged(nameof(strOff));
                }
            }
        }

        /// <summary>
        /// Looked up under the key "strDefalut" exactly as spelled, so the resource files must use
        /// that same spelling.
        /// </summary>
        private string _strDefalut;
        public string strDefalut
        {
            get => _strDefalut;
            set
            {
                if (value != _strDefalut)
                {
                    _strDefalut = value;
                    OnPropertyChanged(nameof(strDefalut));
                }
            }
        }

        private string _strCloseTimer;
        public string strCloseTimer
        {
            get => _strCloseTimer;
            set
            {
                if (value != _strCloseTimer)
                {
                    _strCloseTimer = value;
                    OnPropertyChanged(nameof(strCloseTimer));
                }
            }
        }

        /// <summary>
        /// The resource key is "strCloseTimerDiscription", with this spelling, because
        /// ReflashUIString uses the property name as the key.
        /// </summary>
        private string _strCloseTimerDiscription;
        public string strCloseTimerDiscription
        {
            get => _strCloseTimerDiscription;
            set
            {
                if (value != _strCloseTimerDiscription)
                {
                    _strCloseTimerDiscription = value;
                    OnPropertyChanged(nameof(strCloseTimerDiscription));
                }
            }
        }

        /// <summary>
        /// Async void, so callers cannot await it or see its errors; it returns at the first await,
        /// after the embedded strings are already applied. Any failure outside the per-property
        /// loops is swallowed, and the labels keep whatever text they had.
        /// </summary>
        public override async void ChangeLanguage(string language)
        {
            try
            {
                // The base name is built from the language argument. For "en-US" the lookup is for
                // "GamingCenterU.Resources.en-US" in the running assembly, and a missing resource
                // shows up only when GetString is called.
                System.Resources.ResourceManager rem = new System.Resources.ResourceManager("GamingCenterU.Resources." + language, Assembly.GetExecutingAssembly());
                // Applied first so that the language file, if it loads, can override these
                // entries; keys the file lacks keep their embedded text.
                ReflashUIString(rem);

                // Loaded after the embedded strings. Since its values are written second, they
                // replace the embedded ones wherever both define the same key.
                dynamic fileResource = await ThemesImageLoader.LoadLanguageResourceFromPath<dynamic>(language, Assembly.GetExecutingAssembly());


                // A null result leaves the embedded strings in place, which makes the file
                // optional.
                if (fileResource != null)
                {
                    ReflashUIString(fileResource);
                }
            }
            catch (Exception e)
            {
            }
        }

        /// <summary>
        /// Takes any object that has ContainsKey and a string indexer, which is bound at runtime
        /// through dynamic. If the object lacks them, each property's binding error is caught on
        /// its own and no label changes.
        /// </summary>
        private void ReflashUIString(dynamic resourceMap)
        {
            // A null map is ignored outright, so a failed file load cannot clear labels.
            if (resourceMap != null)
            {
                Type MyTpe = this.GetType();
                // GetProperties returns only public properties, so a private field starting with
                // "str" is never touched; all "str" properties on this type are strings.
                foreach (PropertyInfo Property in MyTpe.GetProperties().Where(n => n.Name.StartsWith("str")))
                {
                    try
                    {
                        // A missing key gives null and the property keeps its current text. A
                        // value that can't convert to String throws here and is caught, so only
                        // that one label is skipped.
                        String StringInRes = resourceMap.ContainsKey(Property.Name) ? resourceMap[Property.Name] : null;
                        if (StringInRes != null)
                        {
                            // Assigning through the property setter raises PropertyChanged, so
                            // bound controls show the new text.
                            Property.SetValue(this, StringInRes);
                        }
                    }
                    catch (Exception e)
                    {
                    }
                }
            }
        }

        /// <summary>
        /// Same walk as the dynamic overload, but each key is read with ResourceManager.GetString.
        /// When the resource set is missing, GetString throws for every property, and each throw is
        /// caught, leaving all labels unchanged.
        /// </summary>
        private void ReflashUIString(ResourceManager resourceMap)
        {
            Type MyTpe = this.GetType();
            foreach (PropertyInfo Property in MyTpe.GetProperties().Where(n => n.Name.StartsWith("str")))
            {
                try
                {
                    // A null manager or a key missing from the resources yields null, which leaves
                    // the current text in place.
                    String StringInRes = resourceMap == null ? null : resourceMap.GetString(Property.Name);
                    if (StringInRes != null)
                    {
                        Property.SetValue(this, StringInRes);
                    }
                }
                catch (Exception e)
                {
                }
            }
        }

        /// <summary>
        /// Maps one status snapshot onto the view model's switches and display values. It must run
        /// on the dispatcher thread because every property it sets raises PropertyChanged for the
        /// bound UI.
        /// </summary>
        private void InitializeSwitch(MySetting _mysetting)
        {
            Type settings = typeof(MySetting);
            // Only public fields of MySetting are examined; properties on it are not seen here
            // except where the displaymode case reads them directly.
            var lpFields = settings.GetFields();
            foreach (FieldInfo info1 in lpFields)
            {
                // With a null snapshot every value is null and the loop changes nothing. A field
                // whose value is null is skipped, so its switch keeps its last value.
                var info = _mysetting != null ? info1.GetValue(_mysetting) : null;

                if (info != null)
                {
                    string value = info.ToString();
                    // FieldInfo.ToString gives the field's type and name together, and the name
                    // part is what the case patterns below look for.
                    string _name = info1.ToString();
                    // Cases are tested top to bottom and the first match wins. A field description
                    // containing two keywords only updates the switch of the earlier case, so
                    // reordering cases can change results.
                    switch (_name.ToLowerInvariant())
                    {
                        // The value text is tested case-sensitively against "UNLOCK". With value
                        // "LOCK" the switch becomes true; with "UNLOCK" it becomes false.
                        case string a when a.Contains("winkey"):
                            WINKEYSwitch = value.Contains("UNLOCK") ? false : true;
                            break;

                        case string a when a.Contains("osd"):
                            // Example: value "OFF" sets OSDSwitch false, and "ON" sets it true.
                            // Any text without "OFF" also counts as on.
                            OSDSwitch = value.Contains("OFF") ? false : true;
                            break;

                        case string a when a.Contains("usb"):
                            USBSwitch = value.Contains("OFF") ? false : true;
                            break;

                        case string a when a.Contains("dgpu"):
                            // Example: "AUTOSELECT" turns the switch off, and any other value
                            // turns it on.
                            DGPUSwitch = value.Contains("AUTOSELECT") ? false : true;
                            break;

                        case string a when a.Contains("displayfeaturestatus"):
                            POWERDISPLAYSwitch = value.Contains("OFF") ? false : true;
                            break;

                        // The lightbar field sets ProjectSwitch; the two names differ, but this is
                        // the only place ProjectSwitch is set from a status snapshot.
                        case string a when a.Contains("lightbar"):
                            ProjectSwitch = value.Contains("OFF") ? false : true;
                            break;

                        // This case does not use the displaymode value itself. It uses the field
                        // only as a trigger to copy all display members of the snapshot, and it
                        // runs again for each field whose description contains "displaymode".
                        case string a when a.Contains("displaymode"):
                            DISPLAY_GAMING_MODE_VALUE_Brightness = Convert.ToDouble(_mysetting.GamingBrightness);
                            DISPLAY_GAMING_MODE_VALUE_ColorTemp = Convert.ToDouble(_mysetting.GamingColorTemp);
                            DISPLAY_GAMING_MODE_VALUE_Contrast = Convert.ToDouble(_mysetting.GamingContrast);
                            DISPLAY_GAMING_MODE_VALUE_Red = Convert.ToDouble(_mysetting.GamingRed);
                            DISPLAY_GAMING_MODE_VALUE_Green = Convert.ToDouble(_mysetting.GamingGreen);
                            DISPLAY_GAMING_MODE_VALUE_Blue = Convert.ToDouble(_mysetting.GamingBlue);
                            DISPLAY_VIDEO_MODE_VALUE_Brightness = Convert.ToDouble(_mysetting.VideoBrightness);
                            DISPLAY_VIDEO_MODE_VALUE_ColorTemp = Convert.ToDouble(_mysetting.VideoColorTemp);
                            // Fixed values: after each status update, video mode Contrast, Red,
                            // Green and Blue show 256 whatever the device reported.
                            DISPLAY_VIDEO_MODE_VALUE_Contrast = 256;
                            DISPLAY_VIDEO_MODE_VALUE_Red = 256;
                            DISPLAY_VIDEO_MODE_VALUE_Green = 256;
                            DISPLAY_VIDEO_MODE_VALUE_Blue = 256;

                            DISPLAY_READ_MODE_VALUE_Brightness = Convert.ToDouble(_mysetting.ReadBrightness);
                            DISPLAY_READ_MODE_VALUE_ColorTemp = Convert.ToDouble(_mysetting.ReadColorTemp);
                            DISPLAY_READ_MODE_VALUE_Contrast = 256;
                            DISPLAY_READ_MODE_VALUE_Red = 256;
                            DISPLAY_READ_MODE_VALUE_Green = 256;
                            // Read mode takes Blue from the snapshot, while its Contrast, Red and
                            // Green are fixed at 256 just above.
                            DISPLAY_READ_MODE_VALUE_Blue = Convert.ToDouble(_mysetting.ReadBlue);

                            DISPLAY_CUSTOMIZED_MODE_VALUE_Brightness = Convert.ToDouble(_mysetting.CutomizedBrightness);
                            DISPLAY_CUSTOMIZED_MODE_VALUE_ColorTemp = Convert.ToDouble(_mysetting.CutomizedColorTemp);
                            DISPLAY_CUSTOMIZED_MODE_VALUE_Contrast = Convert.ToDouble(_mysetting.CutomizedContrast);
                            DISPLAY_CUSTOMIZED_MODE_VALUE_Red = Convert.ToDouble(_mysetting.CutomizedRed);
                            DISPLAY_CUSTOMIZED_MODE_VALUE_Green = Convert.ToDouble(_mysetting.CutomizedGreen);
                            DISPLAY_CUSTOMIZED_MODE_VALUE_Blue = Convert.ToDouble(_mysetting.CutomizedBlue);

                            break;

                        case string a when a.Contains("singlecolorkbbl"):
                            SingleColorKBBLSwitch = value.Contains("OFF") ? false : true;
                            break;

                        // Because the field list order is not fixed, a conversion that throws here
                        // or in the displaymode case can leave any remaining fields unapplied for
                        // this snapshot.
                        case string a when a.Contains("closetimer"):
                            CloseTimer = Convert.ToInt32(value);
                            break;
                    }
                }
            }

        }

        /// <summary>
        /// Handler for every message the data service raises. It is async void, so exceptions are
        /// caught here, and a failing message is dropped without changing state.
        /// </summary>
        private async void DataChange(object topic, object payload)
        {
            try
            {
                // A substring test, so any topic that contains "Setting/Status" anywhere in it is
                // treated as a status update.
                if (topic.ToString().Contains("Setting/Status"))
                {
                    // The payload is serialized and then parsed again so that an object of any
                    // shape becomes a typed MySetting with the same property names.
                    string jsonstr = await UWP_Refactor.Helpers.Json.StringifyAsync(payload);
                    MySetting _mysetting = await UWP_Refactor.Helpers.Json.ToObjectAsync<MySetting>(jsonstr);
                    // BeginInvoke queues the update at Background priority and returns at once, so
                    // the switches change later on the UI thread and not inside this handler.
                    dispatcher?.BeginInvoke(new Action(() =>
                    {
                        InitializeSwitch(_mysetting);
                    }), DispatcherPriority.Background);

                    // Raised right after the dispatcher call is queued, so subscribers can run
                    // before InitializeSwitch has applied the same snapshot and may still read the
                    // old switch values.
                    if (SettingDataChange != null)
                    {
                        SettingDataChange(topic, payload);
                    }
                }
                // Checked separately from the status topic, so a topic containing both substrings
                // is handled by both branches.
                if (topic.ToString().Contains("Customize/Info"))
                {
                    try
                    {
                        string jsonString = await Json.StringifyAsync(payload);
                        var sppout = await UWP_Refactor.Helpers.Json.ToObjectAsync<dynamic>(jsonString);
                        // Messages without a CustomizeTarget entry are ignored; errors while
                        // reading this message are caught by the inner catch and do not affect the
                        // status branch above.
                        if (sppout["CustomizeTarget"] != null)
                        {
                            // Example: a CustomizeTarget of "20" or 20 converts to 20 and turns
                            // DisplayPerfInfoSupport on; any other number leaves it unchanged.
                            int customerTarget = Convert.ToInt32(sppout["CustomizeTarget"]);
                            switch (customerTarget)
                            {
                                case 20:
                                    DisplayPerfInfoSupport = true;
                                    break;
                            }
                        }
                    }
                    catch (Exception ex)
                    {

                    }
                }
            }
            catch (Exception e)
            {
            }
        }

        #endregion

        #region Command Queue



        /// <summary>
        /// Sends each entry's text as an Action payload on one topic, in list order. Async void, so
        /// callers return at the first await and cannot tell when the list is done or whether any
        /// entry was skipped.
        /// </summary>
        public async void SendNumbersTopicToServer(string topic, List<SettingAciton> cmdList)
        {
            foreach (var item in cmdList)
            {
                // If the list lock isn't free within 200 ms, this item is not sent and the loop
                // moves on to the next one.
                if (await _GamerLock.WaitAsync(200))
                {
                    try
                    {
                        // Waits until no throttled send is in its hold. Example: after item A
                        // publishes at 0 ms the flag is false, so item B polls every 50 ms and
                        // goes out at about 300 to 350 ms.
                        while (true)
                        {
                            if (_CommadStatus == true)
                            {
                                break;
                            }
                            else
                            {
                                // A 50 ms poll interval; this delay, not the semaphore, sets the
                                // gap between the sends in a list.
                                await Task.Delay(TimeSpan.FromMilliseconds(50));
                            }
                        }
                        // SendTopicToServer clears _CommadStatus before its first real await when
                        // its semaphore is free. By the time this call returns, the next item's
                        // poll already sees the send as busy.
                        SendTopicToServer(topic, new { Action = item.ToString() });
                    }
                    finally
                    {
                        // Released in finally so that an exception in one item does not block
                        // later lists; the flag wait is not part of this lock's promise.
                        _GamerLock.Release();
                    }
                }
            }
        }
        /// <summary>
        /// A one-slot gate for SendTopicToServer. CurrentCount of zero means a publish is in its
        /// 300 ms hold, and new calls are parked instead of waiting.
        /// </summary>
        private SemaphoreSlim SettingsemporeSlim = new SemaphoreSlim(1, 1);
        /// <summary>
        /// Restarted for each publish and stopped after the hold; its elapsed time is not read
        /// anywhere in this class.
        /// </summary>
        Stopwatch stopwatch = new Stopwatch();
        /// <summary>
        /// Holds the newest command per topic that arrived during a send window; a later arrival on
        /// the same topic overwrites it.
        /// </summary>
        readonly List<KeyValuePair<string, object>> ParkedCommands = new List<KeyValuePair<string, object>>();
        /// <summary>
        /// Sends one command at a throttled pace. Only one publish is in flight at a time, and it
        /// keeps the slot for 300 ms after publishing. Calls that arrive in the meantime don't
        /// queue: each one overwrites the pending command on its topic, so only the latest per topic
        /// is sent afterwards. Example: A at 0 ms, B at 100 ms and C at 200 ms on one topic give A
        /// published at 0 ms and C at about 300 ms; B is never sent.
        /// </summary>
        public async void SendTopicToServer(string topic, object data)
        {
            // Checked before waiting, so a call made during the hold never blocks; it only records
            // its command and returns.
            if (SettingsemporeSlim.CurrentCount == 0)
            {
                // Removing before adding keeps at most one entry per topic and moves the newest to
                // the end. Example: parked X then Y, and a new X gives Y, X.
                ParkedCommands.RemoveAll(c => c.Key == topic);
                // The data object is stored as given and sent later, so changes made to it by the
                // caller before the send are included.
                ParkedCommands.Add(new KeyValuePair<string, object>(topic, data));
                return;
            }
            else
            {
                // wait semaphore here: after this await, Semaphore will be zero
                await SettingsemporeSlim.WaitAsync();
            }

            // Runs once the slot is held; the finally below always frees it, even when publishing
            // throws.
            try
            {
                // Cleared before the publish so that SendNumbersTopicToServer's poll sees the send
                // as busy for the whole hold.
                _CommadStatus = false;
                stopwatch.Reset();
                stopwatch.Start();

                // If this throws, the catch below skips the 300 ms delay, so the slot is freed at
                // once and the next parked command goes out without a pause.
                mQTTDatsService.PublishTopic(topic, data, true);

                // The hold window: for 300 ms after a publish, calls to this method on any topic
                // are parked, which limits the rate to about one publish per 300 ms.
                await Task.Delay(300);
                stopwatch.Stop();
            }
            catch
            {

            }
            finally
            {
                // Released before the parked command is re-sent so that the recursive call below
                // finds CurrentCount at one and publishes instead of parking itself again.
                SettingsemporeSlim.Release();
                // Set only after the release, so a list sender polling the flag resumes once the
                // slot is actually free.
                _CommadStatus = true;

                // Parked commands drain one per completed send, oldest position first. Example:
                // with Y and X parked, Y goes out now and X after Y's 300 ms hold.
                if (ParkedCommands.Count > 0)
                {
                    // The command is taken off the list before it is re-sent.
                    var next = ParkedCommands[0];
                    ParkedCommands.RemoveAt(0);
                    // A recursive call that is not awaited: it takes the slot and publishes at
                    // once, and the rest of the list is handled when that call's own hold ends.
                    SendTopicToServer(next.Key, next.Value);
                }
            }
        }
        #endregion


    }
}
