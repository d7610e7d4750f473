/*
 * Backs the lighting settings screen with one shared view model that mirrors keyboard and lightbar
 * state received over MQTT and sends user changes back to the server. DataChange is subscribed in
 * the private constructor and is the entry point for incoming data. It parses each topic's
 * payload, updates bindable properties on the UI dispatcher, then raises LightDataChange for other
 * listeners. Outgoing commands pass through SendNumbersTopicToServer and SendTopicToServer, which
 * share a status flag and two semaphores: publishes are spaced by a 300 ms hold, and a command
 * that arrives during a publish is parked, keeping only the newest per topic. ChangeLanguage uses
 * reflection to fill every public property whose name starts with "str" from embedded and
 * file-based resources. The dispatcher property must be set before incoming data can reach any
 * bound property.
 */
using GamingCenterU.Models;
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Globalization;
using System.Linq;
using System.Reflection;
using System.Resources;
using System.Threading;
using System.Threading.Tasks;
using System.Windows.Threading;
using UWP_Refactor.DataService;
using UWP_Refactor.Helpers;
using UWP_Refactor.Models;

namespace UWP_Refactor.ViewModels
{

    /// <summary>
    /// Only the private constructor can create an instance, so every caller of CreateInstance
    /// shares one set of switches, colours, support flags and UI strings.
    /// </summary>
    public class LightViewModel: ViewModelBase
    {



        /// <summary>
        /// Built once when the type initializes, so the MQTT subscription in the constructor exists
        /// before any code can ask for the instance.
        /// </summary>
        private static readonly LightViewModel viewModel = new LightViewModel();
        private  MyKeyBoardCmd _keyboardcmd;

        private LightViewModel()
        {

            // Field initializers run before the constructor body, so mQTTDatsService already holds
            // MQTTDatsService.Instance when this subscription is made.
            mQTTDatsService.DataChange += DataChange;
            _keyboardcmd = MyKeyBoardCmd.CreateInstance();
            // Brightness starts at 4 and keeps that value until a Keyboard/Status message carries
            // a brightNess value.
            KeyboardBrightness = 4;
            // This is an async void call, so the constructor finishes before the stored switch
            // value is read, and KEYBOARDSwitch changes later, on the read's continuation.
            InitalizeKeyboardSwtich();
        }
      


        /// <summary>
        /// Returns the same static instance on every call; a fresh object is never created.
        /// </summary>
        public static LightViewModel CreateInstance
        {
            get
            {
                return viewModel;
            }
        }


        /// <summary>
        /// A public delegate field, null until something subscribes. DataChange checks it before
        /// each call and passes the topic string plus either the lightbar data or the keyboard data
        /// as the second argument.
        /// </summary>
        public ChangedHandler LightDataChange;

        #region 鍵盤開關
        /// <summary>
        /// Every bindable property below follows the same pattern: the setter stores the value and
        /// raises PropertyChanged only when the new value differs, so assigning an unchanged value
        /// sends no notification.
        /// </summary>
        private bool _KEYBOARDSwitch = false;
        /// <summary>
        /// 鍵盤的燈光開關
        /// </summary>
        public bool KEYBOARDSwitch
        {
            get { return _KEYBOARDSwitch; }
            set
            {
                if (value != _KEYBOARDSwitch)
                {
                    _KEYBOARDSwitch = value;
                    OnPropertyChanged(nameof(KEYBOARDSwitch));
                }
            }
        }
        #endregion

        /// <summary>
        /// DataChange updates bound properties only through this dispatcher with a null-conditional
        /// call. While it is unset, lightbar colours, switches, support flags and keyboard power or
        /// brightness are silently left unchanged, although LightDataChange still fires.
        /// </summary>
        public Dispatcher dispatcher
        {
            get; internal set;
        }
      

        #region LightBarSwitch
        private bool _LightBarSwitch = false;

        public bool LightBarSwitch
        {
            get { return _LightBarSwitch; }
            set
            {
                if (value != _LightBarSwitch)
                {
                    _LightBarSwitch = value;
                    OnPropertyChanged(nameof(LightBarSwitch));
                }
            }
        }
        #endregion

        #region COLORFULSwitch
        private bool _COLORFULSwitch = false;

        public bool COLORFULSwitch
        {
            get { return _COLORFULSwitch; }
            set
            {
                if (value != _COLORFULSwitch)
                {
                    _COLORFULSwitch = value;
                    OnPropertyChanged(nameof(COLORFULSwitch));
                }
            }
        }
        #endregion

        #region Breathing Light Switch

        private bool _BreathingLightSwitch = false;

        public bool BreathingLightSwitch
        {
            get { return _BreathingLightSwitch; }
            set
            {
                if (value != _BreathingLightSwitch)
                {
                    _BreathingLightSwitch = value;
                    OnPropertyChanged(nameof(BreathingLightSwitch));
                }
            }
        }
        #endregion

        /// <summary>
        /// Chooses which colour set DataChange copies into RL, GL and BL. When true, the plain
        /// RL/GL/BL values are used; when false, the _DC variants are used.
        /// </summary>
        private bool _ACLineStatus = false;

        public bool ACLineStatus
        {
            get { return _ACLineStatus; }
            set
            {
                if (value != _ACLineStatus)
                {
                    _ACLineStatus = value;
                    OnPropertyChanged(nameof(ACLineStatus));
                }
            }
        }

        #region LightBar Color

        /// <summary>
        /// Typed as double, but DataChange fills it through Convert.ToInt32, so it always holds
        /// whole numbers after a status message.
        /// </summary>
        private double _RL;

        public double RL
        {
            get { return _RL; }
            set
            {
                if (value != _RL)
                {
                    _RL = value;
                    OnPropertyChanged(nameof(RL));
                }
            }
        }

        private double _GL;

        public double GL
        {
            get { return _GL; }
            set
            {
                if (value != _GL)
                {
                    _GL = value;
                    OnPropertyChanged(nameof(GL));
                }
            }
        }

        private double _BL;

        public double BL
        {
            get { return _BL; }
            set
            {
                if (value != _BL)
                {
                    _BL = value;
                    OnPropertyChanged(nameof(BL));
                }
            }
        }


        #endregion

        #region  Personal Setting



        private bool _RGBLightbarSupport;
        /// <summary>
        /// 機種是否支援RGB
        /// </summary>
        public bool RGBLightbarSupport
        {
            get { return _RGBLightbarSupport; }
            set
            {
                if (value != _RGBLightbarSupport)
                {
                    _RGBLightbarSupport = value;
                    OnPropertyChanged(nameof(RGBLightbarSupport));
                }
            }
        }

        private bool _ProjectLightbarSupport;
        /// <summary>
        /// 機種是否支援單色
        /// </summary>
        public bool ProjectLightbarSupport
        {
            get { return _ProjectLightbarSupport; }
            set
            {
                if (value != _ProjectLightbarSupport)
                {
                    _ProjectLightbarSupport = value;
                    OnPropertyChanged(nameof(ProjectLightbarSupport));
                }
            }
        }

        private double _KeyboardBrightness;

        public double KeyboardBrightness
        {
            get { return _KeyboardBrightness; }
            set
            {
                if (value != _KeyboardBrightness)
                {
                    _KeyboardBrightness = value;
                    OnPropertyChanged(nameof(KeyboardBrightness));
                }
            }
        }

        /// <summary>
        /// Starts as true and no code in this class assigns it.
        /// </summary>
        private bool _KeyboardSpeedSupport = true;

        public bool KeyboardSpeedSupport
        {
            get { return _KeyboardSpeedSupport; }
            set
            {
                if (value != _KeyboardSpeedSupport)
                {
                    _KeyboardSpeedSupport = value;
                    OnPropertyChanged(nameof(KeyboardSpeedSupport));
                }
            }
        }


        private bool _NightModeSwitch;

        public bool NightModeSwitch
        {
            get { return _NightModeSwitch; }
            set
            {
                if (value != _NightModeSwitch)
                {
                    _NightModeSwitch = value;
                    OnPropertyChanged(nameof(NightModeSwitch));
                }
            }
        }

        #endregion

        #region Keyboard Type
        /// <summary>
        /// Holds the welcomeStatus value from a Keyboard/Status message, converted to a string and
        /// stored without any check.
        /// </summary>
        private string _WelcomePointer;

        public string WelcomePointer
        {
            get { return _WelcomePointer; }
            set
            {
                if (value != _WelcomePointer)
                {
                    _WelcomePointer = value;
                    OnPropertyChanged(nameof(WelcomePointer));
                }
            }
        }

        /// <summary>
        /// Holds the welcomeDirectionStatus value from a Keyboard/Status message, stored as a
        /// string.
        /// </summary>
        private string _WelcomeDirection;

        public string WelcomeDirection
        {
            get { return _WelcomeDirection; }
            set
            {
                if (value != _WelcomeDirection)
                {
                    _WelcomeDirection = value;
                    OnPropertyChanged(nameof(WelcomeDirection));
                }
            }
        }


        /// <summary>
        /// Set only by the Keyboard/Status branch of DataChange. The Customize/Info branch also
        /// reads it when it works out the effect flags, so those results depend on which message
        /// arrived first.
        /// </summary>
        private bool _Keyboard_IsRgbKeyboard;

        public bool Keyboard_IsRgbKeyboard
        {
            get { return _Keyboard_IsRgbKeyboard; }
            set
            {
                if (value != _Keyboard_IsRgbKeyboard)
                {
                    _Keyboard_IsRgbKeyboard = value;
                    OnPropertyChanged(nameof(Keyboard_IsRgbKeyboard));
                }
            }
        }

        /// <summary>
        /// True when the reported keyboard type matches one of the enum values after the first
        /// four. Unrecognised types set it back to false.
        /// </summary>
        private bool _Keyboard_MEZone_2nd_TypeSupport = false;

        public bool Keyboard_MEZone_2nd_TypeSupport
        {
            get { return _Keyboard_MEZone_2nd_TypeSupport; }
            set
            {
                if (value != _Keyboard_MEZone_2nd_TypeSupport)
                {
                    _Keyboard_MEZone_2nd_TypeSupport = value;
                    OnPropertyChanged(nameof(Keyboard_MEZone_2nd_TypeSupport));
                }
            }
        }

        /// <summary>
        /// True when the reported keyboard type equals the FourZone enum name. Unrecognised types
        /// set it back to false.
        /// </summary>
        private bool _Keyboard_FourZone_TypeSupport = false;


        public bool Keyboard_FourZone_TypeSupport
        {
            get { return _Keyboard_FourZone_TypeSupport; }
            set
            {
                if (value != _Keyboard_FourZone_TypeSupport)
                {
                    _Keyboard_FourZone_TypeSupport = value;
                    OnPropertyChanged(nameof(Keyboard_FourZone_TypeSupport));
                }
            }
        }

        /// <summary>
        /// Set to true by a KeyboardType of "2" only when the keyboard is not RGB. It is set to
        /// false by any other KeyboardType and by both RGB keyboard branches.
        /// </summary>
        private bool _Keyboard_IsSingleColorKeyboard;

        public bool Keyboard_IsSingleColorKeyboard
        {

            get { return _Keyboard_IsSingleColorKeyboard; }
            set
            {
                if (value != _Keyboard_IsSingleColorKeyboard)
                {
                    _Keyboard_IsSingleColorKeyboard = value;
                    OnPropertyChanged(nameof(Keyboard_IsSingleColorKeyboard));
                }
            }
        }

        #endregion

        #region NB 機種代號
        /// <summary>
        /// Assigned straight from the dynamic ProjectID field of the Customize/Info payload, so the
        /// conversion to ProjectID happens through runtime binding.
        /// </summary>
        private ProjectID _NBProjectID;
        /// <summary>
        /// 機種ID
        /// </summary>
        public ProjectID NBProjectID
        {
            get
            {
                return _NBProjectID;
            }

            set
            {
                if (value != _NBProjectID)
                {
                    _NBProjectID = value;
                    OnPropertyChanged(nameof(NBProjectID));
                }
            }
        }

        /// <summary>
        /// Set to true only when CustomizeTarget is 6. Nothing in this class sets it back to false.
        /// </summary>
        private bool _LightMasterSupport;

        public bool LightMasterSupport
        {
            get
            {
                return _LightMasterSupport;
            }

            set
            {
                if (value != _LightMasterSupport)
                {
                    _LightMasterSupport = value;
                    OnPropertyChanged(nameof(LightMasterSupport));
                }
            }
        }


        private bool _ElsaviaSupport;

        public bool ElsaviaSupport
        {
            get { return _ElsaviaSupport; }
            set
            {
                if (value != _ElsaviaSupport)
                {
                    _ElsaviaSupport = value;
                    OnPropertyChanged(nameof(ElsaviaSupport));
                }
            }
        }

        private bool _SOLRELOR_PRIDARASupport;

        public bool SOLRELOR_PRIDARASupport
        {
            get { return _SOLRELOR_PRIDARASupport; }
            set
            {
                if (value != _SOLRELOR_PRIDARASupport)
                {
                    _SOLRELOR_PRIDARASupport = value;
                    OnPropertyChanged(nameof(SOLRELOR_PRIDARASupport));
                }
            }
        }

        /// <summary>
        /// An auto-property without change notification, so the UI is not told when its value
        /// changes.
        /// </summary>
        public bool LORRITORSupport { get; set; }

        private bool _ESISupport;

        public bool ESISupport
        {
            get
            {
                return _ESISupport;
            }

            set
            {
                if (value != _ESISupport)
                {
                    _ESISupport = value;
                    OnPropertyChanged(nameof(ESISupport));
                }
            }
        }



        private bool _WelvoLinSupport;

        public bool WelvoLinSupport
        {
            get
            {
                return _WelvoLinSupport;
            }

            set
            {
                if (value != _WelvoLinSupport)
                {
                    _WelvoLinSupport = value;
                    OnPropertyChanged(nameof(WelvoLinSupport));
                }
            }
        }

        private bool _ZenvalioSupport;

        public bool ZenvalioSupport
        {
            get
            {
                return _ZenvalioSupport;
            }

            set
            {
                if (value != _ZenvalioSupport)
                {
                    _ZenvalioSupport = value;
                    OnPropertyChanged(nameof(ZenvalioSupport));
                }
            }
        }

        private bool _BRATEVELSupport;

        public bool BRATEVELSupport
        {
            get
            {
                return _BRATEVELSupport;
            }

            set
            {
                if (value != _BRATEVELSupport)
                {
                    _BRATEVELSupport = value;
                    OnPropertyChanged(nameof(BRATEVELSupport));
                }
            }
        }

        private bool _LEDLightbarColorfulSupport;

        public bool LEDLightbarColorfulSupport
        {
            get { return _LEDLightbarColorfulSupport; }
            set
            {
                if (value != _LEDLightbarColorfulSupport)
                {
                    _LEDLightbarColorfulSupport = value;
                    OnPropertyChanged(nameof(LEDLightbarColorfulSupport));
                }
            }
        }

        private bool _LEDLightbarBreathEffectSupport;

        public bool LEDLightbarBreathEffectSupport
        {
            get { return _LEDLightbarBreathEffectSupport; }
            set
            {
                if (value != _LEDLightbarBreathEffectSupport)
                {
                    _LEDLightbarBreathEffectSupport = value;
                    OnPropertyChanged(nameof(LEDLightbarBreathEffectSupport));
                }
            }
        }

        /// <summary>
        /// Starts as true. The Customize/Info branch sets it to false only when both
        /// LEDLightbarColorful and LEDLightbarBreathEffect are "0".
        /// </summary>
        private bool _LightBarEffectSupport = true;

        public bool LightBarEffectSupport
        {
            get { return _LightBarEffectSupport; }
            set
            {
                if (value != _LightBarEffectSupport)
                {
                    _LightBarEffectSupport = value;
                    OnPropertyChanged(nameof(LightBarEffectSupport));
                }
            }
        }
        #endregion
        #region 多語系

        /// <summary>
        /// ReflashUIString assigns the localized string properties from here down by matching each
        /// property name to a resource key, so a property name must equal its key for the text to
        /// load.
        /// </summary>
        private string _strkeyboardBrightness;

        public string strkeyboardBrightness
        {
            get { return _strkeyboardBrightness; }
            set
            {
                if (value != _strkeyboardBrightness)
                {
                    _strkeyboardBrightness = value;
                    OnPropertyChanged(nameof(strkeyboardBrightness));
                }
            }
        }

        private string _strkeyboardSpeed;

        public string strkeyboardSpeed
        {
            get { return _strkeyboardSpeed; }
            set
            {
                if (value != _strkeyboardSpeed)
                {
                    _strkeyboardSpeed = value;
                    OnPropertyChanged(nameof(strkeyboardSpeed));
                }
            }
        }

        private string _strDirection;

        public string strDirection
        {
            get { return _strDirection; }
            set
            {
                if (value != _strDirection)
                {
                    _strDirection = value;
                    OnPropertyChanged(nameof(strDirection));
                }
            }
        }

        private string _strProfile;

        public string strProfile
        {
            get { return _strProfile; }
            set
            {
                if (value != _strProfile)
                {
                    _strProfile = value;
                    OnPropertyChanged(nameof(strProfile));
                }
            }
        }

        /// <summary>
        /// Its name also starts with "str", so it is inside the reflection loop. ChangeLanguage
        /// sets it explicitly to 10 for the listed languages and to 12 for all others.
        /// </summary>
        private int _strModeFontSize = 12;

        public int strModeFontSize
        {
            get { return _strModeFontSize; }
            set
            {
                if (value != _strModeFontSize)
                {
                    _strModeFontSize = value;
                    OnPropertyChanged(nameof(strModeFontSize));
                }
            }
        }


        private string _strLightingMode;

        public string strLightingMode
        {
            get { return _strLightingMode; }
            set
            {
                if (value != _strLightingMode)
                {
                    _strLightingMode = value;
                    OnPropertyChanged(nameof(strLightingMode));
                }
            }
        }

        private string _strWelcomeMode;

        public string strWelcomeMode
        {
            get { return _strWelcomeMode; }
            set
            {
                if (value != _strWelcomeMode)
                {
                    _strWelcomeMode = value;
                    OnPropertyChanged(nameof(strWelcomeMode));
                }
            }
        }

        private string _strKBBL;

        public string strKBBL
        {
            get { return _strKBBL; }
            set
            {
                if (value != _strKBBL)
                {
                    _strKBBL = value;
                    OnPropertyChanged(nameof(strKBBL));
                }
            }
        }


        /// <summary>
        /// ChangeLanguage sets this to 15 for the languages in LangFontSizeChangeList and to 24 for
        /// all others.
        /// </summary>
        private int _strKBBL_FontSize = 24;

        public int strKBBL_FontSize
        {
            get { return _strKBBL_FontSize; }
            set
            {
                if (value != _strKBBL_FontSize)
                {
                    _strKBBL_FontSize = value;
                    OnPropertyChanged(nameof(strKBBL_FontSize));
                }
            }
        }

        private string _strRGBLBSetting;

        public string strRGBLBSetting
        {
            get { return _strRGBLBSetting; }
            set
            {
                if (value != _strRGBLBSetting)
                {
                    _strRGBLBSetting = value;
                    OnPropertyChanged(nameof(strRGBLBSetting));
                }
            }
        }

        private string _strRGBLBEffectSetting;

        public string strRGBLBEffectSetting
        {
            get { return _strRGBLBEffectSetting; }
            set
            {
                if (value != _strRGBLBEffectSetting)
                {
                    _strRGBLBEffectSetting = value;
                    OnPropertyChanged(nameof(strRGBLBEffectSetting));
                }
            }
        }

        private string _strRed;

        public string strRed
        {
            get { return _strRed; }
            set
            {
                if (value != _strRed)
                {
                    _strRed = value;
                    OnPropertyChanged(nameof(strRed));
                }
            }
        }

        private string _strGreen;

        public string strGreen
        {
            get { return _strGreen; }
            set
            {
                if (value != _strGreen)
                {
                    _strGreen = value;
                    OnPropertyChanged(nameof(strGreen));
                }
            }
        }

        private string _strBlue;

        public string strBlue
        {
            get { return _strBlue; }
            set
            {
                if (value != _strBlue)
                {
                    _strBlue = value;
                    OnPropertyChanged(nameof(strBlue));
                }
            }
        }

        private string _strRGBLWelcomeMode;

        public string strRGBLWelcomeMode
        {
            get { return _strRGBLWelcomeMode; }
            set
            {
                if (value != _strRGBLWelcomeMode)
                {
                    _strRGBLWelcomeMode = value;
                    OnPropertyChanged(nameof(strRGBLWelcomeMode));
                }
            }
        }

        private string _strBreathingLightEffect;

        public string strBreathingLightEffect
        {
            get { return _strBreathingLightEffect; }
            set
            {
                if (value != _strBreathingLightEffect)
                {
                    _strBreathingLightEffect = value;
                    OnPropertyChanged(nameof(strBreathingLightEffect));
                }
            }
        }

        private string _strNightMode;

        public string strNightMode
        {
            get { return _strNightMode; }
            set
            {
                if (value != _strNightMode)
                {
                    _strNightMode = value;
                    OnPropertyChanged(nameof(strNightMode));
                }
            }
        }

        private string _strClear;

        public string strClear
        {
            get { return _strClear; }
            set
            {
                if (value != _strClear)
                {
                    _strClear = value;
                    OnPropertyChanged(nameof(strClear));
                }
            }
        }

        private string _strTypehere;

        public string strTypehere
        {
            get { return _strTypehere; }
            set
            {
                if (value != _strTypehere)
                {
                    _strTypehere = value;
                    OnPropertyChanged(nameof(strTypehere));
                }
            }
        }

        private string _strUserMode;

        public string strUserMode
        {
            get { return _strUserMode; }
            set
            {
                if (value != _strUserMode)
                {
                    _strUserMode = value;
                    OnPropertyChanged(nameof(strUserMode));
                }
            }
        }

        private string _strDefault;

        public string strDefault
        {
            get { return _strDefault; }
            set
            {
                if (value != _strDefault)
                {
                    _strDefault = value;
                    OnPropertyChanged(nameof(strDefault));
                }
            }
        }

        private string _strColorPick;

        public string strColorPick
        {
            get { return _strColorPick; }
            set
            {
                if (value != _strColorPick)
                {
                    _strColorPick = value;
                    OnPropertyChanged(nameof(strColorPick));
                }
            }
        }

        /// <summary>
        /// Besides its own binding, this text replaces strSingle when the keyboard info reports a
        /// FourZone keyboard.
        /// </summary>
        private string _strFourSingleColor;
        public string strFourSingleColor
        {
            get { return _strFourSingleColor; }
            set
            {
                if (value != _strFourSingleColor)
                {
                    _strFourSingleColor = value;
                    OnPropertyChanged(nameof(strFourSingleColor));
                }
            }
        }

        /// <summary>
        /// On a FourZone keyboard, ReflashUIString overwrites this with the strFourSingleColor text
        /// straight after the normal assignment.
        /// </summary>
        private string _strSingle;

        public string strSingle
        {
            get { return _strSingle; }
            set
            {
                if (value != _strSingle)
                {
                    _strSingle = value;
                    OnPropertyChanged(nameof(strSingle));
                }
            }
        }

        private string _strBreathing;

        public string strBreathing
        {
            get { return _strBreathing; }
            set
            {
                if (value != _strBreathing)
                {
                    _strBreathing = value;
                    OnPropertyChanged(nameof(strBreathing));
                }
            }
        }

        private string _strWave;

        public string strWave
        {
            get { return _strWave; }
            set
            {
                if (value != _strWave)
                {
                    _strWave = value;
                    OnPropertyChanged(nameof(strWave));
                }
            }
        }

        private string _strReactive;

        public string strReactive
        {
            get { return _strReactive; }
            set
            {
                if (value != _strReactive)
                {
                    _strReactive = value;
                    OnPropertyChanged(nameof(strReactive));
                }
            }
        }

        private string _strRainbow;

        public string strRainbow
        {
            get { return _strRainbow; }
            set
            {
                if (value != _strRainbow)
                {
                    _strRainbow = value;
                    OnPropertyChanged(nameof(strRainbow));
                }
            }
        }

        private string _strRipple;

        public string strRipple
        {
            get { return _strRipple; }
            set
            {
                if (value != _strRipple)
                {
                    _strRipple = value;
                    OnPropertyChanged(nameof(strRipple));
                }
            }
        }

        private string _strRaindrop;

        public string strRaindrop
        {
            get { return _strRaindrop; }
            set
            {
                if (value != _strRaindrop)
                {
                    _strRaindrop = value;
                    OnPropertyChanged(nameof(strRaindrop));
                }
            }
        }

        private string _strNeon;

        public string strNeon
        {
            get { return _strNeon; }
            set
            {
                if (value != _strNeon)
                {
                    _strNeon = value;
                    OnPropertyChanged(nameof(strNeon));
                }
            }
        }

        private string _strMarquee;

        public string strMarquee
        {
            get { return _strMarquee; }
            set
            {
                if (value != _strMarquee)
                {
                    _strMarquee = value;
                    OnPropertyChanged(nameof(strMarquee));
                }
            }
        }

        private string _strStack;

        public string strStack
        {
            get { return _strStack; }
            set
            {
                if (value != _strStack)
                {
                    _strStack = value;
                    OnPropertyChanged(nameof(strStack));
                }
            }
        }

        private string _strImpact;

        public string strImpact
        {
            get { return _strImpact; }
            set
            {
                if (value != _strImpact)
                {
                    _strImpact = value;
                    OnPropertyChanged(nameof(strImpact));
                }
            }
        }

        private string _strSpark;

        public string strSpark
        {
            get { return _strSpark; }
            set
            {
                if (value != _strSpark)
                {
                    _strSpark = value;
                    OnPropertyChanged(nameof(strSpark));
                }
            }
        }

        private string _strAurora;

        public string strAurora
        {
            get { return _strAurora; }
            set
            {
                if (value != _strAurora)
                {
                    _strAurora = value;
                    OnPropertyChanged(nameof(strAurora));
                }
            }
        }

        private string _strMusic;

        public string strMusic
        {
            get { return _strMusic; }
            set
            {
                if (value != _strMusic)
                {
                    _strMusic = value;
                    OnPropertyChanged(nameof(strMusic));
                }
            }
        }

        private string _strGaming;

        public string strGaming
        {
            get { return _strGaming; }
            set
            {
                if (value != _strGaming)
                {
                    _strGaming = value;
                    OnPropertyChanged(nameof(strGaming));
                }
            }
        }

        private string _strAlphabet;

        public string strAlphabet
        {
            get { return _strAlphabet; }
            set
            {
                if (value != _strAlphabet)
                {
                    _strAlphabet = value;
                    OnPropertyChanged(nameof(strAlphabet));
                }
            }
        }

        private string _strFlash;

        public string strFlash
        {
            get { return _strFlash; }
            set
            {
                if (value != _strFlash)
                {
                    _strFlash = value;
                    OnPropertyChanged(nameof(strFlash));
                }
            }
        }

        private string _strMix;

        public string strMix
        {
            get { return _strMix; }
            set
            {
                if (value != _strMix)
                {
                    _strMix = value;
                    OnPropertyChanged(nameof(strMix));
                }
            }
        }



        /// <summary>
        /// True when either the keyboard is RGB or the lightbar supports RGB. Both DataChange
        /// branches recompute it after changing those inputs.
        /// </summary>
        private bool _EffectLightSupport = false;

        public bool EffectLightSupport
        {
            get
            {
                return _EffectLightSupport;
            }

            set
            {
                if (value != _EffectLightSupport)
                {
                    _EffectLightSupport = value;
                    OnPropertyChanged(nameof(EffectLightSupport));
                }
            }
        }

        /// <summary>
        /// True when any lighting target exists: an RGB or single-colour keyboard, an RGB lightbar,
        /// or a single-colour lightbar. The Customize/Info lightbar step leaves out the
        /// single-colour keyboard, but its keyboard step then recomputes the flag with it included.
        /// </summary>
        private bool _EffectTitleSupport = false;

        public bool EffectTitleSupport
        {
            get
            {
                return _EffectTitleSupport;
            }

            set
            {
                if (value != _EffectTitleSupport)
                {
                    _EffectTitleSupport = value;
                    OnPropertyChanged(nameof(EffectTitleSupport));
                }
            }
        }

        #endregion

        #region data section
        /// <summary>
        /// Replaced with a newly deserialized object on each MyRgbLightbar/Status message, so
        /// references handed out earlier keep the old values.
        /// </summary>
        private MyLightBar _myLighbar = new MyLightBar();
        /// <summary>
        /// Passed as the data argument of the LightDataChange call that ends every DataChange run.
        /// </summary>
        private MyKeyBoard _myKeyBoard = new MyKeyBoard();
        #endregion

        #region service section
        /// <summary>
        /// The shared MQTT service. It delivers incoming topics to DataChange and publishes the
        /// commands sent from SendTopicToServer.
        /// </summary>
        private MQTTDatsService mQTTDatsService = MQTTDatsService.Instance;
        /// <summary>
        /// Shared keyboard type info. DataChange writes the detected keyboard type into it, and
        /// ReflashUIString and the effect getters read from it.
        /// </summary>
        private MyKeyboardTypeInfo keyboarTypeInfo = MyKeyboardTypeInfo.CreateInstance;
        /// <summary>
        /// Returned as is by GetLanguageMappingString, so callers get this same dictionary
        /// instance.
        /// </summary>
        private readonly Dictionary<string, string> effectLanguageMappingDictionary = new Dictionary<string, string>();
        #endregion

        private object keyboardEffectIcon = new object();

        /// <summary>
        /// Language codes whose text needs smaller fonts. List.Contains compares exactly, so the
        /// code passed in must match this lower-case form.
        /// </summary>
        private List<string> LangFontSizeChangeList = new List<string>()
        {
            "ja-jp","de-de","hu-hu","pl-pl","ru-ru"
        };

        /// <summary>
        /// Switch languge
        /// </summary>
        /// <param name="language"></param>
        public override async void ChangeLanguage(string language)
        {
            try
            {
                // The embedded resource name is built from the language code. For example, "de-de"
                // gives GamingCenterU.Resources.de-de from the running assembly.
                var rem = new ResourceManager($"GamingCenterU.Resources.{ language}", Assembly.GetExecutingAssembly());
                // Embedded strings are applied first, so any matching key in the file resource
                // loaded next overrides them.
                ReflashUIString(rem);
                
                #region Change resource +add
                // An optional resource loaded from a path for the same language. When it returns
                // null, the embedded strings stay as they are.
                dynamic fileResource = await ThemesImageLoader.LoadLanguageResourceFromPath<Object>(language, Assembly.GetExecutingAssembly());
                if (fileResource != null)
                {
                    this.ReflashUIString(fileResource);
                }
                #endregion

                #region  UI設定延伸
                // Worked case: "ja-jp" is in the list, so strKBBL_FontSize becomes 15 and
                // strModeFontSize becomes 10; "en-us" gives 24 and 12. An exception earlier in the
                // try skips both settings.
                if (LangFontSizeChangeList.Contains(language))
                   strKBBL_FontSize = 15;
                else
                   strKBBL_FontSize = 24;

                if (LangFontSizeChangeList.Contains(language))
                    strModeFontSize = 10;
                else
                    strModeFontSize = 12;
                #endregion
            }
            catch (Exception ex)
            {

            }
        }
        /// <summary>
        /// Dynamic overload used for the file-based resource. The object is used as a dictionary
        /// through ContainsKey and the indexer, and its GetString is called only in the four-zone
        /// step.
        /// </summary>
        private void ReflashUIString(dynamic resourceMap)
        {

            if (resourceMap != null)
            {

                var T = typeof(LightViewModel);
                // Selects every public property of this type whose name starts with "str",
                // including the two int font-size properties, and tries to fill each one from the
                // resource by its own name.
                foreach (var prop in T.GetProperties().Where(n => n.Name.StartsWith("str")))
                {
                    try
                    {
                        // A missing key yields null, and null leaves the property's current text
                        // untouched rather than clearing it.
                        string str = resourceMap.ContainsKey(prop.Name) ? resourceMap[prop.Name] : null;
                        if (str != null)
                        {
                            prop.SetValue(this, str);                    
                        }

                        // 針對四區類型的特別處理
                        if (prop.Name.Replace("str", "").ToString().Equals("Single") && keyboarTypeInfo.GetKeyboardType().Equals(RGBKB_Type.FourZone.ToString()))
                        {
                            // Runs after the normal assignment for strSingle and wins over it. For
                            // example, with a FourZone keyboard, strSingle ends up with the
                            // strFourSingleColor text.
                            prop.SetValue(this, resourceMap?.GetString("strFourSingleColor"));
                        }

                    }
                    catch (Exception ex)
                    {

                    }
                }
            }
        }


        /// <summary>
        /// Overload used for the embedded ResourceManager. It follows the same property loop as the
        /// dynamic overload but looks each name up with GetString.
        /// </summary>
        private void ReflashUIString(ResourceManager resourceMap)
        {

            if (resourceMap != null)
            {

                var T = typeof(LightViewModel);
                foreach (var prop in T.GetProperties().Where(n => n.Name.StartsWith("str")))
                {
                    try
                    {
                        // A null result leaves the property unchanged. A lookup or assignment
                        // exception is caught per property, so the loop goes on to the next one.
                        string str = resourceMap?.GetString(prop.Name);
                        if (str != null)
                        {
                            prop.SetValue(this, str);
                        }

                        // 針對四區類型的特別處理
                        if (prop.Name.Replace("str", "").ToString().Equals("Single") && keyboarTypeInfo.GetKeyboardType().Equals(RGBKB_Type.FourZone.ToString()))
                        {
                            // Same four-zone override as the dynamic overload: strSingle is
                            // replaced with the strFourSingleColor string from this resource.
                            prop.SetValue(this, resourceMap?.GetString("strFourSingleColor"));
                        }

                    }
                    catch (Exception ex)
                    {

                    }
                }
            }
        }


        #region 初始化鍵盤配置
        /// <summary>
        /// Reads the stored keyboard power switch under the name of
        /// RGBKeyboardEnums.KeyboardSwitch, the same key SavePoweSwitch writes, and assigns the
        /// result once the read completes.
        /// </summary>
        private async void InitalizeKeyboardSwtich()
        {
            var defaultSettingKey = RGBKeyboardEnums.KeyboardSwitch;
            this.KEYBOARDSwitch = await SettingsStorageExtensions.ReadAsync<bool>(defaultSettingKey.ToString());

        }
        #endregion

        #region 儲存新狀態
        /// <summary>
        /// Writes the current KEYBOARDSwitch under the same key InitalizeKeyboardSwtich reads.
        /// Being async void, it returns to the caller before the write finishes.
        /// </summary>
        public async void SavePoweSwitch()
        {
            var defaultSettingKey = RGBKeyboardEnums.KeyboardSwitch;
            await SettingsStorageExtensions.SaveAsync<bool>(defaultSettingKey.ToString(), this.KEYBOARDSwitch);
        }
        #endregion

        #region 透過型號取得設定資訊
        /// <summary>
        /// This Function will get effectList from GamingCenterU.Models.MyKeyboardTypeInfo
        /// </summary>
        /// <returns></returns>
        public List<RGBKB_Effect> GetEffectList()
        {
            // Delegates to the shared keyboard type info, so the result depends on the type last
            // set there by a Keyboard/Status message.
            return keyboarTypeInfo.GetEffectList();
        }

        public List<RGBKB_Effect> GetWelcomeList()
        {
            // Returns the welcome effect list from the shared keyboard type info.
            return keyboarTypeInfo.GetWeclomeEffectList();
        }


        /// <summary>
        /// Returns the dictionary field itself, not a copy.
        /// </summary>
        public Dictionary<string, string> GetLanguageMappingString()
        {
            return this.effectLanguageMappingDictionary;
        }

        /// <summary>
        /// This Function will get EffectCmd from GamingCenterU.Models.MyKeyboardTypeInfo
        /// </summary>
        /// <param name="effectString"></param>
        /// <returns></returns>
        public List<RGBKB_Direction> GetDirectionList(string effectString)
        {
            // Looks up the effect entry matching effectString and returns its allowed directions.
            // When the list is empty or nothing matches, the result is a one-item list holding
            // None.
            var directionList = keyboarTypeInfo.Get_EffectDirectionList();
            EffectCmd mCMD = null;

            if (directionList.Count > 0)
            {
                // Both sides are lower-cased with the en-us culture, so matching ignores case; for
                // example, "Wave" matches an effect named WAVE. SingleOrDefault throws if two
                // entries match, and that exception is not caught here.
                mCMD = directionList.SingleOrDefault(n => n.Effect.ToString().ToLower(new CultureInfo("en-us",false)).Equals(effectString.ToLower(new CultureInfo("en-us", false))));
            }

            // Callers always get a non-empty list: either the matched directions or the single
            // None entry.
            if (mCMD != null)
                return mCMD.DirectionList;
            else
                return new List<RGBKB_Direction>()
                    {
                        RGBKB_Direction.None,
                    };
        }
        #endregion

        /// <summary>
        /// 顯示資料
        /// </summary>
        #region 燈條與鍵盤資訊
        public MyKeyBoard GetCurrentKeyBoardData()
        {
            return _myKeyBoard;
        }

        public MyLightBar GetCurrentLibarData()
        {
            return _myLighbar;
        }
        #endregion

        /// <summary>
        /// Server端更正呼叫
        /// </summary>
        /// <param name="topic"></param>
        /// <param name="payload"></param>
        #region 多工狀態下的數據交換
        private async void DataChange(object topic, object payload)
        {
            // Every run, whatever the topic, ends with one more LightDataChange call carrying
            // _myKeyBoard. A lightbar status message therefore raises the event twice, first with
            // the lightbar data and then with the keyboard data. Exceptions thrown before the
            // dispatched actions run are swallowed here.
            try
            {
                // Topics are matched with Contains in this order, and only the first match is
                // handled, so a topic containing both MyRgbLightbar/Status and another pattern
                // takes this branch.
                if (topic.ToString().Contains("MyRgbLightbar/Status"))
                {
                    // The payload is serialized and then deserialized so that whatever object the
                    // service delivers becomes a typed MyLightBar.
                    string jsonString = await Json.StringifyAsync(payload);

                    _myLighbar = await Json.ToObjectAsync<MyLightBar>(jsonString);
                    dispatcher?.BeginInvoke(new Action(() => {
                        // Only the exact string "1" turns a switch on. "0", null or any other text
                        // turns it off.
                        LightBarSwitch = _myLighbar.POWER == "1" ? true : false;
                        COLORFULSwitch = _myLighbar.COLORFUL == "1" ? true : false;
                        BreathingLightSwitch = _myLighbar.BREATHINGLIGHT == "1" ? true : false;
                        ACLineStatus = _myLighbar.ACLINESTATUS == "1" ? true : false;

                        // Worked case: with ACLINESTATUS "1", the values in RL/GL/BL are shown;
                        // with "0", the values in RL_DC/GL_DC/BL_DC are shown. Each is converted
                        // to an int.
                        if (ACLineStatus)
                        {
                            RL = Convert.ToInt32(_myLighbar.RL);
                            GL = Convert.ToInt32(_myLighbar.GL);
                            BL = Convert.ToInt32(_myLighbar.BL);
                        }
                        else
                        {
                            RL = Convert.ToInt32(_myLighbar.RL_DC);
                            GL = Convert.ToInt32(_myLighbar.GL_DC);
                            BL = Convert.ToInt32(_myLighbar.BL_DC);
                        }


                    }), DispatcherPriority.Background);

                    // Raised right after scheduling the UI update, so listeners can run before the
                    // dispatched property changes have been applied.
                    if (LightDataChange != null)
                    {
                        LightDataChange(topic.ToString(), _myLighbar);
                    }
                }
                // 燈條的基本資料
                else if (topic.ToString().Contains("Customize/Info"))
                {

                    string jsonString = await Json.StringifyAsync(payload);


                    // Parsed as a dynamic object so each field can be tested for null by name
                    // before use.
                    dynamic Support = await Json.ToObjectAsync<Object>(jsonString);
                    dispatcher?.BeginInvoke(new Action(() => {

                        // 設定主板型號與燈條演算顏色支援
                        if (Support["CustomizeTarget"] != null)
                        {
                            // Each CustomizeTarget value sets at most one support flag: 17
                            // WelvoLin, 6 LightMaster, 3 Zenvalio, 18 Elsavia, 19
                            // SOLRELOR_PRIDARA, 20 ESI, 9 BRATEVEL. Other values change nothing,
                            // and flags set earlier are never cleared here.
                            if (Convert.ToInt32(Support["CustomizeTarget"]) == 17)
                            {
                                WelvoLinSupport = true;

                            }
                            else if (Convert.ToInt32(Support["CustomizeTarget"]) == 6)
                                LightMasterSupport = true;

                            else if (Convert.ToInt32(Support["CustomizeTarget"]) == 3)
                                ZenvalioSupport = true;

                            else if (Convert.ToInt32(Support["CustomizeTarget"]) == 18)
                                ElsaviaSupport = true;

                            else if (Convert.ToInt32(Support["CustomizeTarget"]) == 19)
                                SOLRELOR_PRIDARASupport = true;

                            else if (Convert.ToInt32(Support["CustomizeTarget"]) == 20)
                                ESISupport = true;

                            else if (Convert.ToInt32(Support["CustomizeTarget"]) == 9)
                                BRATEVELSupport = true;
                        }



                        // 機種設定
                        if (Support["ProjectID"] != null)
                            this.NBProjectID = Support["ProjectID"];

                        // 燈條設定
                        if (Support["LightbarType"] != null)
                        {
                            // Lightbar types: "2" means RGB lightbar only, "1" means single-colour
                            // lightbar only, anything else means neither.
                            if (Support.LightbarType == "2")
                            {
                                // 真2區
                                this.RGBLightbarSupport = true;
                                this.ProjectLightbarSupport = false;
                            }
                            else if (Support.LightbarType == "1")
                            {
                                // ex: b170 燈條用1區的鍵盤設定 b170 1區鍵盤
                                this.RGBLightbarSupport = false;
                                this.ProjectLightbarSupport = true;

                            }
                            else
                            {
                                this.RGBLightbarSupport = false;
                                this.ProjectLightbarSupport = false;
                            }

                            // Depends on Keyboard_IsRgbKeyboard, which only a Keyboard/Status
                            // message sets. If that message has not arrived yet, only the lightbar
                            // decides the result.
                            if (!Keyboard_IsRgbKeyboard && !RGBLightbarSupport)
                            {
                                EffectLightSupport = false;
                            }
                            else
                            {
                                EffectLightSupport = true;
                            }


                            // This version of the check leaves out the single-colour keyboard. The
                            // KeyboardType step below recomputes the flag when that field is
                            // present.
                            if (!Keyboard_IsRgbKeyboard && !RGBLightbarSupport && !ProjectLightbarSupport)
                            {
                                EffectTitleSupport = false;
                            }
                            else
                            {
                                EffectTitleSupport = true;
                            }

                            // 發光演算設定
                            if (Support.LEDLightbarColorful == "1")
                            {
                                // Either supported LED effect turns LightBarEffectSupport on. A
                                // mix such as "1" and "0" leaves it on, because the clearing check
                                // below needs both to be "0".
                                LEDLightbarColorfulSupport = true;
                                LightBarEffectSupport = true;
                            }

                            if (Support.LEDLightbarBreathEffect == "1")
                            {
                                LEDLightbarBreathEffectSupport = true;
                                LightBarEffectSupport = true;
                            }

                            // Only this case clears LightBarEffectSupport. A missing field on
                            // either side leaves the flag at its current value.
                            if (Support.LEDLightbarColorful == "0" && Support.LEDLightbarBreathEffect == "0")
                            {
                                LightBarEffectSupport = false;
                            }
                        }

                        // 鍵盤支援
                        if (Support["KeyboardType"] != null)
                        {
                            // For type "2", the single-colour flag is set only when no RGB
                            // keyboard has been detected, so an RGB keyboard keeps precedence.
                            if (Support["KeyboardType"] == "2")
                            {
                                // 區段式鍵盤
                                if (!Keyboard_IsRgbKeyboard)
                                    Keyboard_IsSingleColorKeyboard = true;

                            }
                            else
                            {
                                Keyboard_IsSingleColorKeyboard = false;
                            }

                            // Recomputed here with the single-colour keyboard included, so a
                            // single-colour keyboard alone keeps the effect title shown.
                            if (!Keyboard_IsRgbKeyboard && !Keyboard_IsSingleColorKeyboard && !RGBLightbarSupport && !ProjectLightbarSupport)
                            {
                                EffectTitleSupport = false;
                            }
                            else
                            {
                                EffectTitleSupport = true;
                            }
                        }



                    }), DispatcherPriority.Background);



                }
                // 鍵盤狀態
                else if (topic.ToString().Contains("Keyboard/Status"))
                {
                    // Keyboard->Server


                    string jsonString = await Json.StringifyAsync(payload);


                    // Unlike the other branches, the type flags below are set on the calling
                    // thread. Only the power, brightness and welcome values go through the
                    // dispatcher.
                    dynamic keyBoardStatus = await Json.ToObjectAsync<Object>(jsonString);

                    // 針對鍵盤類型與支援的設定
                    if (keyBoardStatus["type"] != null)
                    {
                        // Compared by exact, case-sensitive string equality with enum names in the
                        // checks below.
                        string m_KB_Type = keyBoardStatus["type"];

                        // Takes every RGBKB_Type after the first four as returned by
                        // EnumHelper.ToList; a reported type that matches one of these is treated
                        // as a second-generation multi-zone RGB keyboard.
                        List<RGBKB_Type> _2ndkeyboardList = EnumHelper.ToList<RGBKB_Type>().Skip(4).ToList();
                        //Check from keyboard id

                        if (_2ndkeyboardList.Where(n => n.ToString().Equals(m_KB_Type)).Count() > 0)
                        {
                            // Marks the keyboard as RGB and stores the type in the shared info,
                            // which changes the effect and welcome lists and the four-zone text
                            // choice.
                            this.Keyboard_IsRgbKeyboard = true;
                            this.Keyboard_MEZone_2nd_TypeSupport = true;
                            this.Keyboard_IsSingleColorKeyboard = false;
                            keyboarTypeInfo.SetKeyboardInfoType(m_KB_Type);

                        }
                        else
                        if (m_KB_Type.Equals(RGBKB_Type.FourZone.ToString()))
                        {
                            // FourZone is handled separately from the later types but also counts
                            // as an RGB keyboard, and its type is stored in the shared info as
                            // well.
                            this.Keyboard_IsRgbKeyboard = true;
                            this.Keyboard_FourZone_TypeSupport = true;
                            this.Keyboard_IsSingleColorKeyboard = false;
                            keyboarTypeInfo.SetKeyboardInfoType(m_KB_Type);
                        }
                        else
                        {
                            // Unrecognised types clear the RGB flags but leave
                            // Keyboard_IsSingleColorKeyboard and the shared keyboard info as they
                            // were.
                            this.Keyboard_IsRgbKeyboard = false;
                            this.Keyboard_MEZone_2nd_TypeSupport = false;
                            this.Keyboard_FourZone_TypeSupport = false;
                        }

                        // Same rule as in the Customize/Info branch, recomputed because
                        // Keyboard_IsRgbKeyboard may have just changed.
                        if (!Keyboard_IsRgbKeyboard && !RGBLightbarSupport)
                        {
                            EffectLightSupport = false;
                        }
                        else
                        {
                            EffectLightSupport = true;
                        }

                        if (!Keyboard_IsRgbKeyboard && !Keyboard_IsSingleColorKeyboard && !RGBLightbarSupport && !ProjectLightbarSupport)
                        {
                            EffectTitleSupport = false;
                        }
                        else
                        {
                            EffectTitleSupport = true;
                        }
                    }

                    // Runs at Background priority, after the type flags above have already been
                    // set, so the RGB check inside sees the new value.
                    dispatcher?.BeginInvoke(new Action(() => {
                        // The power switch follows the device only for RGB keyboards; otherwise
                        // KEYBOARDSwitch keeps its stored or user-set value.
                        if (Keyboard_IsRgbKeyboard)
                        {
                            if (keyBoardStatus["powerStatus"] != null)
                            {
                                string m_KB_PowerStats = keyBoardStatus["powerStatus"];

                                // True only when powerStatus equals the On enum name exactly; any
                                // other text switches it off.
                                KEYBOARDSwitch = m_KB_PowerStats.Equals(RGBKB_PowerStatus.On.ToString()) ? true : false;

                            }
                        }

                        if (keyBoardStatus["brightNess"] != null)
                        {
                            // Brightness is taken as reported, with no range check.
                            KeyboardBrightness = Convert.ToDouble(keyBoardStatus["brightNess"]);
                        }

                        if (keyBoardStatus["welcomeStatus"] != null)
                        {
                            WelcomePointer = Convert.ToString(keyBoardStatus["welcomeStatus"]);
                        }

                        if (keyBoardStatus["welcomeDirectionStatus"] != null)
                        {
                            WelcomeDirection = Convert.ToString(keyBoardStatus["welcomeDirectionStatus"]);
                        }
                    }), DispatcherPriority.Background);
                }

                // 通知都過來
                if (LightDataChange != null)
                    LightDataChange(topic.ToString(), _myKeyBoard);
            }
            catch (Exception ex)
            {

            }

        }
        #endregion

        #region 發送指令到Server端

        /// <summary>
        /// Lets SendNumbersTopicToServer handle one dictionary item at a time; an item that cannot
        /// get the lock within 300 ms is skipped.
        /// </summary>
        private   SemaphoreSlim _CommandLock = new SemaphoreSlim(1, 1);
        /// <summary>
        /// Becomes false while SendTopicToServer is publishing and holding its 300 ms pause, and
        /// true again when that call finishes.
        /// </summary>
        private  Boolean _CommadStatus = true;
        // 禁止mqtt 重複發送指令而erors
        public async void SendNumbersTopicToServer(Dictionary<string, object> cmdList)
        {

            // Lock
            foreach (var item in cmdList)
            {
                // WaitAsync returns false on timeout, and that item is then dropped without being
                // sent.
                if (await _CommandLock.WaitAsync(300))
                {
                    try
                    {
                        // Polls every 50 ms until the previous publish finishes. For example, with
                        // three items the second and third each wait about 300 ms behind the one
                        // before.
                        do
                        {
                            if (_CommadStatus)
                                break;

                            // This statement is blocked here as true
                            await Task.Delay(TimeSpan.FromMilliseconds(50));

                        }while(!_CommadStatus);
                       
                        // Not awaited. SendTopicToServer runs synchronously up to its Task.Delay,
                        // so _CommadStatus is already false when control returns here and the next
                        // item waits.
                        SendTopicToServer(item.Key, item.Value);
                    }
                    finally
                    {
                        // Released right after starting the send rather than after it completes;
                        // the spacing between items comes from the status poll.
                        _CommandLock.Release();
                    }
                }

            }

        }

        /// <summary>
        /// Allows one publish at a time. Its count is read directly to decide whether to park a
        /// command instead of waiting.
        /// </summary>
        private  SemaphoreSlim LightsemporeSlim = new SemaphoreSlim(1, 1);
        /// <summary>
        /// Times each publish including the 300 ms pause; the result is stored only in a local
        /// variable.
        /// </summary>
        private  Stopwatch stopwatch = new Stopwatch();
        /// <summary>
        /// Holds the newest command per topic that arrived while busy. A new one on the same
        /// topic replaces the previous, so intermediate values are dropped.
        /// </summary>
        private readonly List<KeyValuePair<string, object>> ParkedCommands = new List<KeyValuePair<string, object>>();
        // Mqtt Server client
        public async void SendTopicToServer(string topic, object data)
        {

#region 指令控制
            // While a publish holds the semaphore, the command is parked. Any older parked entry
            // for the same topic is removed first, so the newest value goes to the end of the
            // list.
            if (LightsemporeSlim.CurrentCount == 0)
            {
                ParkedCommands.RemoveAll(c => c.Key == topic);
                ParkedCommands.Add(new KeyValuePair<string, object>(topic, data));
                return;
            }
#endregion


            // When the check above passed, this completes without waiting, and the publish starts
            // synchronously.
            await LightsemporeSlim.WaitAsync();
            try
            {
#region 多工控制與時間測量
                // Makes SendNumbersTopicToServer hold its next item until the finally block runs.
                _CommadStatus = false;
                stopwatch.Reset();
                stopwatch.Start();
                // Publishes with the third argument set to true; the call is not awaited, and its
                // outcome is not checked here.
                mQTTDatsService.PublishTopic(topic, data, true);
                // Holds the semaphore for 300 ms after publishing, which sets the minimum spacing
                // between consecutive commands.
                await Task.Delay(300);
                stopwatch.Stop();
                long time = stopwatch.ElapsedMilliseconds;
#endregion
            }
            catch
            {
            }
            finally
            {
#region 指令發送完成 開始釋放資源與控制
                // Released before _CommadStatus is set back to true and before the parked command
                // is resent, so the resend finds the semaphore free and publishes at once.
                LightsemporeSlim.Release();
                // Lets a waiting SendNumbersTopicToServer loop send its next item on its next 50
                // ms poll.
                _CommadStatus = true;

                // 重要的指令不應該被剔除
                if (ParkedCommands.Count > 0)
                {
                    // The resend is not awaited and runs up to its own delay first. The command
                    // is taken off the list before it is resent.
                    var next = ParkedCommands[0];
                    ParkedCommands.RemoveAt(0);
                    SendTopicToServer(next.Key, next.Value);
                }
#endregion
            }

        }
        #endregion
    }
}
