/*
 * Keeps one shared view model for the fan screen in step with messages from the MQTT data service.
 * "Fan/Status" payloads are parsed into a MyFan object and copied onto mode switches, speed
 * values, temperature thresholds and a one-series fan-curve chart. "Customize/Info" payloads set
 * the feature-support flags. Status updates reach the bound properties only through the assigned
 * dispatcher, at background priority, and FanDataChange listeners get the parsed object right
 * after that work is queued. Localized text properties are filled by reflection, and outgoing
 * commands pass through a one-at-a-time gate that keeps only the newest waiting command.
 */
#region

using System;
using System.Diagnostics;
using System.Resources;
using System.Threading;
using System.Threading.Tasks;
using System.Windows.Threading;
using UWP_Refactor.DataService;
using UWP_Refactor.Helpers;
using UWP_Refactor.Models;
using System.Collections.Generic;
using LiveCharts;
using LiveCharts.Wpf;
using LiveCharts.Definitions.Series;
using System.Windows.Media;
using System.Windows;
using System.Linq;
using System.Reflection;
using Newtonsoft.Json;

#endregion

namespace UWP_Refactor.ViewModels
{
    public class FanViewModel : ViewModelBase
    {
        #region Property

        /// <summary>
        /// Called from DataChange with the topic and the freshly parsed MyFan after each status
        /// message. It is invoked directly, not through the dispatcher.
        /// </summary>
        public ChangedHandler FanDataChange;

        /// <summary>
        /// Returns the single instance built by the static field initializer. The private
        /// constructor keeps other code from creating more.
        /// </summary>
        public static FanViewModel CreateInstance { get { return fanmodel; } }
        /// <summary>
        /// Must be assigned before status messages can reach the bound properties. While it is
        /// null, DataChange skips the whole UI update block, but FanDataChange listeners are still
        /// called.
        /// </summary>
        public Dispatcher dispatcher { get; internal set; }

        private static readonly FanViewModel fanmodel = new FanViewModel();

        /// <summary>
        /// The constructor subscribes to this service's DataChange event, and SendTopicToServer
        /// publishes through it.
        /// </summary>
        private MQTTDatsService mQTTDatsService = MQTTDatsService.Instance;

        /// <summary>
        /// Replaced by a new object on every status message, so GetMyfan returns whatever the most
        /// recent parse produced.
        /// </summary>
        private MyFan MyFan = new MyFan();

        private const string FanContrlTopic = "Fan/Control";
        /// <summary>
        /// Cached copy of T1Value to T5Value in order, taken from the last status message and used
        /// by AdvanceCommandChecking. Before any status arrives, all five entries are 1.
        /// </summary>
        private List<int> AdvanceTerm = new List<int>() { 1, 1, 1, 1, 1 };

        #region Binding UI Control Property

        private bool _NbTypeIsGaming;
        private bool _MechRevoSupport;
        private bool _PowerManagementSupport;
        private bool _TurboModeSwitch;
        private bool _FanBoostBtnSupport;
        private bool _TurboSupport;
        private bool _Turbo_LV1;
        private bool _Turbo_LV2;
        private bool _Turbo_LV3;
        private bool _Turbo_LV4;
        /// <summary>
        /// Holds PercentToAngle output, from -153 to 153, not a percentage.
        /// </summary>
        private double _PerformaceStickValue = 0;
        private bool _GamingModeSwitch;
        private bool _FanBoostSwitch;
        private bool _OfficeModeSwitch;
        private bool _BasicModeSwitch;
        private bool _AdvanceModeSwitch;
        private bool _SpeedAdjustEnable;
        /// <summary>
        /// Set to 5 by BasicModeSwitch and to 7 times the level in the advanced branch of
        /// DataChange. The gaming branch sets it to 50 or 7.
        /// </summary>
        private int _SpeedRatio = 1;
        private int _T1Value = 1;
        private int _T2Value = 1;
        private int _T3Value = 1;
        private int _T4Value = 1;
        private int _T5Value = 1;
        private bool _PowerMode;
        private string _strSmartMode;
        private string _strSmartMode_PF_Platform;
        private string _strSmartModeInfo;
        private string _strFanEnhanced;
        private string _strCustomize;
        private string _strCustomize_PF_Platform;
        private string _strBasicSetting;
        private string _strAdvancedSettings;
        private string _strPerformance;
        private string _strTurboMode;
        private string _strTurboModeInfo;
        private string _strTurboModeHigh;
        private string _strTurboModeMiddle;
        private string _strTurboModeLow;
        private string _strAdvanceStd;
        private string _strAdvanceEco;
        private int _HeatDissipationFontSize = 15;
        private string _strHeatDissipationFast;
        private string _strHeatDissipationMiddle;
        private string _strHeatDissipationSlow;
        private bool _DisplaySwitch;
        /// <summary>
        /// Starting chart bounds, overwritten from Default_Max_PWM and Default_Min_PWM when an
        /// advanced-mode status arrives.
        /// </summary>
        private double _DefaultMaxValue = 60;
        private double _DefaultMinValue = 20;

        #endregion
        #endregion

        #region Control

        /// <summary>
        /// Runs once, for the static instance. It subscribes to MQTT data and builds a placeholder
        /// chart so that SeriesCollection[0] exists before DataChange casts and refills it.
        /// </summary>
        private FanViewModel()
        {
            mQTTDatsService.DataChange += DataChange;

            #region Chart
             // The layout is one NaN followed by five points, the same shape DataChange rebuilds
             // for each advanced level.
             InitalizeChart("T3", new ChartValues<double> { double.NaN, 1, 2, 3, 4, 5 });
           
            #endregion
        }

        /// <summary>
        /// Replaces the whole SeriesCollection with a single LineSeries, and DataChange depends on
        /// index 0 being a LineSeries. SeriesCollection, Labels and YFormatter are auto-properties,
        /// so assigning them here raises no PropertyChanged.
        /// </summary>
        public void InitalizeChart(string title, ChartValues<double> chartValues)
        {
            SeriesCollection = new SeriesCollection
            {
                new LineSeries
                {
                    Title = title,
                    Values = chartValues,
                    LineSmoothness = 0,
                }
            };
            
            //設定折線圖名稱
            Labels = new[] { "0", "45", "", "", "", "65", "100" };
            // Shows axis values with the default double ToString formatting.
            YFormatter = value => value.ToString();
        }

        /// <summary>
        /// Removes the handler from the shared service when the object is finalized.
        /// </summary>
        ~FanViewModel()
        {
            mQTTDatsService.DataChange -= DataChange;
        }

        #endregion

        #region Property

        /// <summary>
        /// This setter and every setter below that compares against its field ignore a value equal
        /// to the stored one. PropertyChanged is raised only on a real change.
        /// </summary>
        public bool NbTypeIsGaming
        {
            get { return _NbTypeIsGaming; }
            set
            {
                if (value == _NbTypeIsGaming)
                    return;

                _NbTypeIsGaming = value;
                OnPropertyChanged();
            }
        }

        public bool MechRevoSupport
        {
            get { return _MechRevoSupport; }
            set
            {
                if (value == _MechRevoSupport)
                    return;

                _MechRevoSupport = value;
                OnPropertyChanged();
            }
        }

        public bool PowerManagementSupport
        {
            get { return _PowerManagementSupport; }
            set
            {
                if (value == _PowerManagementSupport)
                    return;

                _PowerManagementSupport = value;
                OnPropertyChanged();
            }
        }

        /// <summary>
        /// DataChange clears LV1 to LV3 and sets at most one of them. LV4 is never touched there.
        /// </summary>
        public bool Turbo_LV1
        {
            get { return _Turbo_LV1; }
            set
            {
                if (value == _Turbo_LV1)
                    return;
                _Turbo_LV1 = value;
                OnPropertyChanged();
            }
        }

        public bool Turbo_LV2
        {
            get { return _Turbo_LV2; }
            set
            {
                if (value == _Turbo_LV2)
                    return;
                _Turbo_LV2 = value;
                OnPropertyChanged();
            }
        }

        public bool Turbo_LV3
        {
            get { return _Turbo_LV3; }
            set
            {
                if (value == _Turbo_LV3)
                    return;
                _Turbo_LV3 = value;
                OnPropertyChanged();
            }
        }

        public bool Turbo_LV4
        {
            get { return _Turbo_LV4; }
            set
            {
                if (value == _Turbo_LV4)
                    return;
                _Turbo_LV4 = value;
                OnPropertyChanged();
            }
        }

        public double PerformaceStickValue {
            get { return _PerformaceStickValue; }
            set
            {
                if (value == _PerformaceStickValue)
                    return;
                _PerformaceStickValue = value; OnPropertyChanged();
            }
        }

        public bool FanBoostSwitch
        {
            get { return _FanBoostSwitch; }
            set
            {
                if (value == _FanBoostSwitch)
                    return;

                _FanBoostSwitch = value;

                OnPropertyChanged();
            }
        }

        public bool TurboModeSwitch
        {
            get { return _TurboModeSwitch; }
            set
            {

                if (value == _TurboModeSwitch)
                    return;

                _TurboModeSwitch = value;

                OnPropertyChanged();
            }
        }

        public bool GamingModeSwitch
        {
            get { return _GamingModeSwitch; }
            set
            {
                if (value == _GamingModeSwitch)
                    return;

                _GamingModeSwitch = value;

                OnPropertyChanged();
            }
        }

        public bool OfficeModeSwitch
        {
            get { return _OfficeModeSwitch; }
            set
            {
                if (value == _OfficeModeSwitch)
                    return;

                _OfficeModeSwitch = value;

                OnPropertyChanged();
            }
        }


        public bool TurboSupport
        {
            get { return _TurboSupport; }
            set
            {
                if (value == _TurboSupport)
                    return;

                _TurboSupport = value;

                OnPropertyChanged();
            }
        }

        public bool FanBoostBtnSupport
        {
            get { return _FanBoostBtnSupport; }
            set
            {
                if (value == _FanBoostBtnSupport)
                    return;

                _FanBoostBtnSupport = value;

                OnPropertyChanged();
            }
        }

        public bool BasicModeSwitch
        {
            get { return _BasicModeSwitch; }
            set
            {
                if (value == _BasicModeSwitch)
                    return;

                _BasicModeSwitch = value;

                // Entering basic mode forces SpeedRatio to 5. SpeedRatio's notification is raised
                // before this property's own. Leaving basic mode leaves SpeedRatio unchanged.
                if (_BasicModeSwitch)
                    SpeedRatio = 5;
                OnPropertyChanged();
            }
        }

        public bool AdvanceModeSwitch
        {
            get { return _AdvanceModeSwitch; }
            set
            {
                if (value == _AdvanceModeSwitch)
                    return;

                _AdvanceModeSwitch = value;

                OnPropertyChanged();
            }
        }

        public int SpeedRatio
        {
            get { return _SpeedRatio; }
            set
            {
                if (value == _SpeedRatio)
                    return;

                _SpeedRatio = value;

                OnPropertyChanged();
            }
        }

        public bool SpeedAdjustEnable
        {
            get { return _SpeedAdjustEnable; }
            set
            {
                if (value == _SpeedAdjustEnable)
                    return;
                _SpeedAdjustEnable = value;
                OnPropertyChanged();
            }
        }

        public int T1Value
        {
            get { return _T1Value; }
            set
            {
                if (value == _T1Value)
                    return;
                _T1Value = value;
                OnPropertyChanged();
            }
        }

        public int T2Value
        {
            get { return _T2Value; }
            set
            {
                if (value == _T2Value)
                    return;
                _T2Value = value;
                OnPropertyChanged();
            }
        }

        public int T3Value
        {
            get { return _T3Value; }
            set
            {
                if (value == _T3Value)
                    return;
                _T3Value = value;
                OnPropertyChanged();
            }
        }

        public int T4Value
        {
            get { return _T4Value; }
            set
            {
                if (value == _T4Value)
                    return;
                _T4Value = value;
                OnPropertyChanged();
            }
        }

        public int T5Value
        {
            get { return _T5Value; }
            set
            {
                if (value == _T5Value)
                    return;
                _T5Value = value;
                OnPropertyChanged();
            }
        }

        public bool PowerMode
        {
            get { return _PowerMode; }
            set
            {
                if (value == _PowerMode)
                    return;
                _PowerMode = value;
                OnPropertyChanged();
            }
        }

        /// <summary>
        /// Every public property whose name starts with "str" is filled by ReflashUIString, using
        /// the property name itself as the resource key. Renaming one of these properties breaks
        /// its lookup.
        /// </summary>
        public string strSmartMode
        {
            get
            {
                return _strSmartMode;
            }

            set
            {
                if (value != _strSmartMode)
                {
                    _strSmartMode = value;
                    OnPropertyChanged();
                }
            }
        }

        public string strSmartMode_PF_Platform
        {
            get
            {
                return _strSmartMode_PF_Platform;
            }

            set
            {
                if (value != _strSmartMode_PF_Platform)
                {
                    _strSmartMode_PF_Platform = value;
                    OnPropertyChanged();
                }
            }
        }

        public string strSmartModeInfo
        {
            get
            {
                return _strSmartModeInfo;
            }

            set
            {
                if (value != _strSmartModeInfo)
                {
                    _strSmartModeInfo = value;
                    OnPropertyChanged();
                }
            }
        }

        public string strFanEnhanced
        {
            get
            {
                return _strFanEnhanced;
            }

            set
            {
                if (value != _strFanEnhanced)
                {
                    _strFanEnhanced = value;
                    OnPropertyChanged();
                }
            }
        }

        public string strCustomize
        {
            get
            {
                return _strCustomize;
            }

            set
            {
                if (value != _strCustomize)
                {
                    _strCustomize = value;
                    OnPropertyChanged();
                }
            }
        }

        public string strCustomize_PF_Platform
        {
            get
            {
                return _strCustomize_PF_Platform;
            }

            set
            {
                if (value != _strCustomize_PF_Platform)
                {
                    _strCustomize_PF_Platform = value;
                    OnPropertyChanged();
                }
            }
        }

        public string strBasicSetting
        {
            get
            {
                return _strBasicSetting;
            }
            set
            {
                if (value != _strBasicSetting)
                {
                    _strBasicSetting = value;
                    OnPropertyChanged();
                }
            }
        }

        public string strAdvancedSettings
        {
            get
            {
                return _strAdvancedSettings;
            }
            set
            {
                if (value != _strAdvancedSettings)
                {
                    _strAdvancedSettings = value;
                    OnPropertyChanged();
                }
            }
        }

        public string strPerformance
        {
            get
            {
                return _strPerformance;
            }

            set
            {
                if (value != _strPerformance)
                {
                    _strPerformance = value;
                    OnPropertyChanged();
                }
            }
        }

        public string strTurboMode
        {
            get
            {
                return _strTurboMode;
            }

            set
            {
                if (value != _strTurboMode)
                {
                    _strTurboMode = value;
                    OnPropertyChanged();
                }
            }
        }

        public string strTurboModeInfo
        {
            get
            {
                return _strTurboModeInfo;
            }
            set
            {
                if (value != _strTurboModeInfo)
                {
                    _strTurboModeInfo = value;
                    OnPropertyChanged();
                }
            }
        }

        public string strTurboModeHigh
        {
            get
            {
                return _strTurboModeHigh;
            }

            set
            {
                if (value != _strTurboModeHigh)
                {
                    _strTurboModeHigh = value;
                    OnPropertyChanged();
                }
            }
        }

        public string strTurboModeMiddle
        {
            get
            {
                return _strTurboModeMiddle;
            }

            set
            {
                if (value != _strTurboModeMiddle)
                {
                    _strTurboModeMiddle = value;
                    OnPropertyChanged();
                }
            }
        }

        public string strTurboModeLow
        {
            get
            {
                return _strTurboModeLow;
            }

            set
            {
                if (value != _strTurboModeLow)
                {
                    _strTurboModeLow = value;
                    OnPropertyChanged();
                }
            }
        }

        public string strAdvanceStd
        {
            get
            {
                return _strAdvanceStd;
            }
            set
            {
                if (value != _strAdvanceStd)
                {
                    _strAdvanceStd = value;
                    OnPropertyChanged();
                }
            }
        }

        public string strAdvanceEco
        {
            get
            {
                return _strAdvanceEco;
            }
            set
            {
                if (value != _strAdvanceEco)
                {
                    _strAdvanceEco = value;
                    OnPropertyChanged();
                }
            }
        }

        /// <summary>
        /// Set by ChangeLanguage: 11 for "ja-jp", 15 for any other language.
        /// </summary>
        public int HeatDissipationFontSize
        {
            get { return _HeatDissipationFontSize; }
            set
            {
                if (value == _HeatDissipationFontSize)
                    return;
                _HeatDissipationFontSize = value;
                OnPropertyChanged();
            }
        }

        public string strHeatDissipationFast
        {
            get
            {
                return _strHeatDissipationFast;
            }

            set
            {
                if (value != _strHeatDissipationFast)
                {
                    _strHeatDissipationFast = value;
                    OnPropertyChanged();
                }
            }
        }

        public string strHeatDissipationMiddle
        {
            get
            {
                return _strHeatDissipationMiddle;
            }

            set
            {
                if (value != _strHeatDissipationMiddle)
                {
                    _strHeatDissipationMiddle = value;
                    OnPropertyChanged();
                }
            }
        }

        public string strHeatDissipationSlow
        {
            get
            {
                return _strHeatDissipationSlow;
            }

            set
            {
                if (value != _strHeatDissipationSlow)
                {
                    _strHeatDissipationSlow = value;
                    OnPropertyChanged();
                }
            }
        }

        public bool DisplaySwitch
        {
            get { return _DisplaySwitch; }
            set
            {
                if (value == _DisplaySwitch)
                    return;
                _DisplaySwitch = value;
                OnPropertyChanged();
            }
        }

        public double DefaultMaxValue
        {
            get { return _DefaultMaxValue; }
            set
            {
                if (value == _DefaultMaxValue)
                    return;
                _DefaultMaxValue = value;
                OnPropertyChanged();
            }
        }

        public double DefaultMinValue
        {
            get { return _DefaultMinValue; }
            set
            {
                if (value == _DefaultMinValue)
                    return;
                _DefaultMinValue = value;
                OnPropertyChanged();
            }
        }

        #region Chart Binding Objects

        /// <summary>
        /// Its first series has its Values cleared and refilled in place by DataChange on each
        /// advanced-mode status, so a bound chart sees the points change without a new collection.
        /// </summary>
        public SeriesCollection SeriesCollection { get; set; }
        public string[] Labels { get; set; }
        public string[] YFormatterLables { get; set; }
        public Func<double, string> YFormatter { get; set; }

        #endregion

        #endregion

        #region Method

        #region UIFunction

        /// <summary>
        /// Fills the text in two layers. Strings from the embedded resource set named
        /// "GamingCenterU.Resources." plus the language come first. Entries from ThemesImageLoader
        /// are applied after them and overwrite any key both sources share. Any exception ends the
        /// method silently, and the font-size step comes last, so a failure while loading skips it.
        /// </summary>
        public override async void ChangeLanguage(string language)
        {
            try
            {
                ResourceManager rem = new ResourceManager("GamingCenterU.Resources." + language,
                    Assembly.GetExecutingAssembly());

                ReflashUIString(rem);

                // Because the variable is dynamic, the ReflashUIString overload is chosen at run
                // time from the loaded object's actual type. A ResourceManager goes to the
                // GetString version, and anything else goes to the ContainsKey and indexer
                // version.
                dynamic fileResource;

                fileResource = await ThemesImageLoader.LoadLanguageResourceFromPath<object>(language, Assembly.GetExecutingAssembly());

                if (fileResource != null)
                {
                    ReflashUIString(fileResource);
                }

                if (language == "ja-jp")
                    HeatDissipationFontSize = 11;
                else
                    HeatDissipationFontSize = 15;
            }

            catch (Exception ex)
            {
            }
        }

        /// <summary>
        /// Expects a map that exposes ContainsKey and an indexer returning text. Each property is
        /// tried on its own, so a missing member or a bad value only skips that property. A missing
        /// key or a null value leaves the current text in place.
        /// </summary>
        private void ReflashUIString(dynamic resourceMap)
        {
            if (resourceMap != null)
            {
                Type type = typeof(FanViewModel);
                // GetProperties returns the public properties of this type, and the "str" prefix
                // narrows them to the localized text properties. SetValue passes a string, so
                // every matched property must accept one.
                foreach (var propertyInfo in type.GetProperties().Where(n => n.Name.StartsWith("str")))
                {
                    try
                    {
                        string propertyText = null;
                        var hasKey = resourceMap.ContainsKey(propertyInfo.Name);
                        if (hasKey)
                            propertyText = resourceMap[propertyInfo.Name];
                        if (propertyText != null)
                        {
                            propertyInfo.SetValue(this, propertyText);
                        }
                    }
                    catch (Exception ex)
                    {
                    
                    }
                }
            }
        }

        /// <summary>
        /// Looks up each "str" property name through GetString. A key that is not in the set
        /// returns null and keeps the existing text, while a lookup exception is swallowed for that
        /// property only.
        /// </summary>
        private void ReflashUIString(ResourceManager resourceMap)
        {
            if (resourceMap != null)
            {
                Type type = typeof(FanViewModel);
                foreach (var propertyInfo in type.GetProperties().Where(n => n.Name.StartsWith("str")))
                {
                    try
                    {
                        var propertyText = resourceMap?.GetString(propertyInfo.Name);
                        if (propertyText != null)
                        {
                            propertyInfo.SetValue(this, propertyText);
                        }
                    }
                    catch (Exception ex)
                    {
                    
                    }
                }
            }
        }

        #endregion

        /// <summary>
        /// Returns the object from the latest status parse, or the empty one created with the field
        /// if no status has arrived yet.
        /// </summary>
        public MyFan GetMyfan()
        {
            return MyFan;
        }

        /// <summary>
        /// Maps a percentage linearly onto -153 to 153, with 50 at 0. Both branches reduce to
        /// (percent - 50) * 153 / 50. For example, 10 gives ((0.2 * 153 * -1) + 153) * -1 = -122.4,
        /// 80 gives 91.8, 66 gives 48.96, and 100 gives 153.
        /// </summary>
        private double PercentToAngle(double percent)
        {
            var tempangel = 153.0;
            double angle = 0;
            if (percent == 50)
                angle = 0;
            else if (percent > 50)
            {
                angle = (percent - 50) * tempangel / (50);
            }
            else
            {
                angle = ((percent / 50) * tempangel * -1 + tempangel) * -1;
            }

            return angle;
        }

        /// <summary>
        /// Handles every MQTT message from the data service. The topic is matched with Contains, so
        /// a topic holding both strings runs both blocks in turn. Errors anywhere are swallowed.
        /// </summary>
        private async void DataChange(object topic, object payload)
        {
            try
            {
                if (topic.ToString().Contains("Fan/Status"))
                {
                    // The payload goes through a JSON round trip, first serialized and then
                    // deserialized, to obtain a typed MyFan whatever object type the service
                    // delivered.
                    var jsonString = await Json.StringifyAsync(payload);
                    MyFan = await Json.ToObjectAsync<MyFan>(jsonString);
                    // The lambda reads the MyFan field when it runs, not when it is queued. If
                    // another status parse lands first, the queued update uses the newer object.
                    dispatcher?.BeginInvoke(new Action(() =>
                    {
                        // Mode "1" turns on OfficeModeSwitch. OfficeMode "2" then selects the
                        // advanced layout with a curve; any other OfficeMode value selects the
                        // basic layout.
                        if (MyFan.Mode == "1")
                        {
                            if (MyFan.OfficeMode == "2") {
                                TurboModeSwitch = false;
                                GamingModeSwitch = false;
                                OfficeModeSwitch = true;
                                BasicModeSwitch = false;
                                AdvanceModeSwitch = true;
                                SpeedAdjustEnable = true;
                                int AdvLevel = 1;
                                // If parsing fails, TryParse writes 0 into AdvLevel and discards
                                // the initial 1. SpeedRatio then becomes 0, and the final else
                                // branch draws the "T3" curve. Level 2 gives SpeedRatio 14.
                                Int32.TryParse(MyFan.AdvanceFanLevel, out AdvLevel);
                                SpeedRatio = (7 * AdvLevel);

                                // Points are cleared before the null check, so a status without
                                // Default_Min_PWM leaves the chart empty.
                                SeriesCollection[0].Values.Clear();
                                if (MyFan.Default_Min_PWM != null)
                                {
                                    // Each level draws its own five AdvLn points with its own
                                    // title and colour, after a leading NaN slot. The three
                                    // branches differ only in these choices.
                                    if (AdvLevel == 1)
                                    {
                                        var series = SeriesCollection[0] as LineSeries;
                                        series.Title = "T1";
                                        series.DataLabels = false;
                                        series.Fill = new SolidColorBrush(Color.FromArgb(20, 0, 255, 0));
                                        series.Stroke = new SolidColorBrush(Color.FromArgb(255, 0, 255, 0));
                                        // If a conversion fails partway, the points added so far
                                        // stay, and the error is swallowed.
                                        try
                                        {
                                            DefaultMinValue = Convert.ToDouble(MyFan.Default_Min_PWM);
                                            DefaultMaxValue = Convert.ToDouble(MyFan.Default_Max_PWM);
                                            SeriesCollection[0].Values.Add(Double.NaN);
                                            SeriesCollection[0].Values.Add(Convert.ToDouble(MyFan.AdvL1_T1_PWM));
                                            SeriesCollection[0].Values.Add(Convert.ToDouble(MyFan.AdvL1_T2_PWM));
                                            SeriesCollection[0].Values.Add(Convert.ToDouble(MyFan.AdvL1_T3_PWM));
                                            SeriesCollection[0].Values.Add(Convert.ToDouble(MyFan.AdvL1_T4_PWM));
                                            SeriesCollection[0].Values.Add(Convert.ToDouble(MyFan.AdvL1_T5_PWM));
                                        }
                                        catch (Exception ex)
                                        {
                                        }
                                    }
                                    else if (AdvLevel == 2)
                                    {
                                        var series = SeriesCollection[0] as LineSeries;
                                        series.Title = "T2";
                                        series.DataLabels = false;
                                        series.Fill = new SolidColorBrush(Color.FromArgb(20, 0, 0, 255));
                                        series.Stroke = new SolidColorBrush(Color.FromArgb(255, 0, 0, 255));
                                        try
                                        {
                                            DefaultMinValue = Convert.ToDouble(MyFan.Default_Min_PWM);
                                            DefaultMaxValue = Convert.ToDouble(MyFan.Default_Max_PWM);
                                            SeriesCollection[0].Values.Add(Double.NaN);
                                            SeriesCollection[0].Values.Add(Convert.ToDouble(MyFan.AdvL2_T1_PWM));
                                            SeriesCollection[0].Values.Add(Convert.ToDouble(MyFan.AdvL2_T2_PWM));
                                            SeriesCollection[0].Values.Add(Convert.ToDouble(MyFan.AdvL2_T3_PWM));
                                            SeriesCollection[0].Values.Add(Convert.ToDouble(MyFan.AdvL2_T4_PWM));
                                            SeriesCollection[0].Values.Add(Convert.ToDouble(MyFan.AdvL2_T5_PWM));
                                        }
                                        catch (Exception ex)
                                        {
                                        }
                                    }
                                    else
                                    {
                                        var series = SeriesCollection[0] as LineSeries;
                                        series.Title = "T3";
                                        series.DataLabels = false;
                                        series.Fill = new SolidColorBrush(Color.FromArgb(20, 255, 0, 0));
                                        series.Stroke = new SolidColorBrush(Color.FromArgb(255, 255, 0, 0));
                                        try
                                        {
                                            DefaultMinValue = Convert.ToDouble(MyFan.Default_Min_PWM);
                                            DefaultMaxValue = Convert.ToDouble(MyFan.Default_Max_PWM);
                                            SeriesCollection[0].Values.Add(Double.NaN);
                                            SeriesCollection[0].Values.Add(Convert.ToDouble(MyFan.AdvL3_T1_PWM));
                                            SeriesCollection[0].Values.Add(Convert.ToDouble(MyFan.AdvL3_T2_PWM));
                                            SeriesCollection[0].Values.Add(Convert.ToDouble(MyFan.AdvL3_T3_PWM));
                                            SeriesCollection[0].Values.Add(Convert.ToDouble(MyFan.AdvL3_T4_PWM));
                                            SeriesCollection[0].Values.Add(Convert.ToDouble(MyFan.AdvL3_T5_PWM));
                                        }
                                        catch (Exception ex)
                                        {
                                        }
                                    }
                                }

                            }
                            else
                            {
                                // The basic layout enables BasicModeSwitch, which also forces
                                // SpeedRatio to 5, and turns speed adjustment off.
                                TurboModeSwitch = false;
                                GamingModeSwitch = false;
                                OfficeModeSwitch = true;
                                BasicModeSwitch = true;
                                AdvanceModeSwitch = false;
                                SpeedAdjustEnable = false;
                            }

                            // PowerSettingMode "1" places the stick at PercentToAngle(10) =
                            // -122.4. Any other value places it at PercentToAngle(20) = -91.8.
                            if (MyFan.PowerSettingMode == "1")
                                PerformaceStickValue = PercentToAngle(10);
                            else
                                PerformaceStickValue = PercentToAngle(20);
                        }
                        else if (MyFan.Mode == "2")
                        {
                            TurboModeSwitch = true;
                            GamingModeSwitch = false;
                            OfficeModeSwitch = false;
                            AdvanceModeSwitch = false;
                            
                            if (MyFan.FanEnhanced == "1")
                            {
                                FanBoostSwitch = true;
                            }
                            else
                            {
                                FanBoostSwitch = false;
                            }

                            // LV1 to LV3 are cleared first so that at most one stays on. A level
                            // other than "1" to "3" leaves all three off and the stick unchanged.
                            Turbo_LV1 = false;
                            Turbo_LV2 = false;
                            Turbo_LV3 = false;

                            if (MyFan.FanTurboModeLevel == "1")
                            {
                                Turbo_LV1 = true;
                                PerformaceStickValue = PercentToAngle(80);
                            }
                            else if (MyFan.FanTurboModeLevel == "2")
                            {
                                Turbo_LV2 = true;
                                PerformaceStickValue = PercentToAngle(100);
                            }
                            else if (MyFan.FanTurboModeLevel == "3")
                            {
                                Turbo_LV3 = true;
                                PerformaceStickValue = PercentToAngle(100);
                            }
                        }
                        else if (MyFan.Mode == "0")
                        {
                            TurboModeSwitch = false;
                            GamingModeSwitch = true;
                            OfficeModeSwitch = false;
                            AdvanceModeSwitch = false;
                            SpeedAdjustEnable = false;

                            
                            if (MyFan.FanEnhanced == "1")
                            {
                                FanBoostSwitch = true;
                                // TurboSupport comes from a "Customize/Info" message. If none has
                                // arrived, the stick goes to 153 rather than 48.96. FanEnhanced
                                // only changes FanBoostSwitch and SpeedRatio (50 vs 7).
                                PerformaceStickValue = TurboSupport ? PercentToAngle(66) : PercentToAngle(100);
                                SpeedRatio = 50;
                            }
                            else
                            {
                                FanBoostSwitch = false;
                                PerformaceStickValue = TurboSupport ? PercentToAngle(66) : PercentToAngle(100);
                                SpeedRatio = 7;
                            }
                        }
                        else
                        {
                            //超出範圍錯誤
                        }

                        // Applied after every mode branch, including an unrecognized Mode value.
                        if (MyFan.PowerMode == "1")
                            PowerMode = true;
                        else
                            PowerMode = false;

                        T1Value = Convert.ToInt32(MyFan.FanLeveTem1);
                        T2Value = Convert.ToInt32(MyFan.FanLeveTem2);
                        T3Value = Convert.ToInt32(MyFan.FanLeveTem3);
                        T4Value = Convert.ToInt32(MyFan.FanLeveTem4);
                        T5Value = Convert.ToInt32(MyFan.FanLeveTem5);

                        // Keeps the bounds used by AdvanceCommandChecking equal to the thresholds
                        // just shown.
                        AdvanceTerm[0] = T1Value;
                        AdvanceTerm[1] = T2Value;
                        AdvanceTerm[2] = T3Value;
                        AdvanceTerm[3] = T4Value;
                        AdvanceTerm[4] = T5Value;

                    }), DispatcherPriority.Background);



                    // Called as soon as the UI work is queued, so listeners may run before the
                    // bound properties reflect this message.
                    if (FanDataChange != null)
                    {
                        FanDataChange(topic, MyFan);
                    }
                }
                if (topic.ToString().Contains("Customize/Info"))
                {
                    try
                    {
                        var jsonString2 = await Json.StringifyAsync(payload);
                        var sppout = await Json.ToObjectAsync<dynamic>(jsonString2);
                        // TurboSupport, FanBoostBtnSupport and MechRevoSupport are only ever set
                        // to true here, never reset. FanBoostBtn is examined only when
                        // TurboModeOption is present.
                        if (sppout["TurboModeOption"] != null)
                        {
                            if (sppout.TurboModeOption == "1")
                            {
                                TurboSupport = true;
                            }
                            if (sppout.FanBoostBtn == "1")
                            {
                                FanBoostBtnSupport = true;
                            }
                        }
                        if (sppout["CustomizeTarget"] != null)
                        {
                            // Example: target 17 sets MechRevoSupport and PowerManagementSupport.
                            // Target 4 clears PowerManagementSupport, and any other number sets
                            // it.
                            int customerTarget = Convert.ToInt32(sppout["CustomizeTarget"]);
                            if (customerTarget == 17)
                                MechRevoSupport = true;
                            if (customerTarget == 4)
                            {
                                PowerManagementSupport = false;
                            }
                            else
                            {
                                PowerManagementSupport = true;
                                
                            }
                        }
                        if (sppout["ProjectID"] != null)
                        {
                            // The dynamic value is converted to the ProjectID enum. If this
                            // throws, the flags set earlier in this block remain applied.
                            ProjectID NBProjectID = sppout["ProjectID"];
                            if (NBProjectID == ProjectID.PF)
                            {
                                NbTypeIsGaming = false;
                            }
                            else
                            {
                                NbTypeIsGaming = true;
                            }
                        }
                    }
                    catch (Exception ex)
                    {
                    
                    }

                }
            }
            catch (Exception ex)
            {
            
            }
        }

        /// <summary>
        /// Returns false when NewValue would break the non-decreasing order of the cached
        /// thresholds: it may be neither below any earlier entry nor above any later one. Equal
        /// values pass. With [40,50,60,70,80] and WhosCommand 2, the value 65 passes and 75 fails
        /// against 70. Any exception during the checks is swallowed and the method returns true.
        /// </summary>
        public bool AdvanceCommandChecking(int WhosCommand, int NewValue)
        {
            try
            {
                // The last index has no later entries, so it is compared only with earlier ones.
                if (WhosCommand == AdvanceTerm.Count-1)
                {
                    for (var i = 0; i < WhosCommand; i++)
                    {
                        if (NewValue < AdvanceTerm[i])
                        {
                            return false;
                        }
                    }
                }
                else if (WhosCommand == 0)
                {
                    for (var i = WhosCommand + 1; i < AdvanceTerm.Count; i++)
                    {
                        if (NewValue > AdvanceTerm[i])
                        {
                            return false;
                        }
                    }

                }
                else
                {
                    for (var i = WhosCommand + 1; i < AdvanceTerm.Count; i++)
                    {
                        if (NewValue > AdvanceTerm[i])
                        {
                            return false;
                        }
                    }
                    for (var i = 0; i < WhosCommand; i++)
                    {
                        if (NewValue < AdvanceTerm[i])
                        {
                            return false;
                        }
                    }

                }
            }
            catch (Exception ex)
            {
            }
            return true;
        }

        #region Fan Setting

        /// <summary>
        /// Allows one publish at a time; its count is 0 while a send and its following delay are in
        /// progress.
        /// </summary>
        SemaphoreSlim FansemporeSlim = new SemaphoreSlim(1, 1);

        Stopwatch stopwatch = new Stopwatch();

        /// <summary>
        /// Holds at most one pending command. A newer one arriving while the gate is busy replaces
        /// it.
        /// </summary>
        private dynamic LastCommand = null;
        /// <summary>
        /// Fire-and-forget sender. If the gate is busy, the command is stored and the call returns.
        /// Otherwise the method publishes, keeps the gate for 200 ms, then releases it and sends
        /// any stored command. Example: A is being sent when B and then C arrive. C overwrites B,
        /// only C follows A, and B is never published.
        /// </summary>
        public async void SendTopicToServer(string topic, object data)
        {
            if (FansemporeSlim.CurrentCount == 0)
            {
                LastCommand = new { topic, data };
                return;
            }
            await FansemporeSlim.WaitAsync();
            try
            {
                stopwatch.Reset();
                stopwatch.Start();
                mQTTDatsService.PublishTopic(topic, data, true);
                // Holding the gate through this delay spaces publishes at least 200 ms apart and
                // collapses bursts into the newest command.
                await Task.Delay(200);
                stopwatch.Stop();
                var time = stopwatch.ElapsedMilliseconds;
            }
            catch
            {
            }
            finally
            {
                // Released before the stored command is resent so that the nested call finds the
                // gate free and does not store the command again.
                FansemporeSlim.Release();
                if (LastCommand != null)
                {
                    // Not awaited. The nested call runs synchronously up to its own delay, which
                    // is after it has taken the gate and called PublishTopic. LastCommand is
                    // cleared only after that point.
                    SendTopicToServer(LastCommand.topic, LastCommand.data);
                    LastCommand = null;
                }
            }
        }

        #endregion

        #endregion
    }
}
