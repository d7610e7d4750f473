/*
 * Turns hardware readings and localized labels into bindable properties for the system monitoring
 * screen. Each property setter does nothing when the new value equals the stored one; otherwise it
 * stores the value and raises OnPropertyChanged with the property's own name, so bound UI
 * refreshes only on real changes. ChangeLanguage loads the strings for a language into every
 * public property whose name starts with "str": first from an embedded ResourceManager, then from
 * a file-based resource whose values overwrite the first. It then picks font sizes from
 * LangFontSizeChangeList. The #define makes the UI_LOG symbol available to conditional compilation
 * in this file only.
 */
#define UI_LOG
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Windows;
using GamingCenterU.ViewModels.MessageCenter;
using System.Runtime.CompilerServices;
using System.Windows.Controls;
using static UWP_Refactor.Models.ControlBaseType;
using LiveCharts;
using LiveCharts.Defaults;
using System.Timers;
using static UWP_Refactor.Models.MQTTMassageType;
using UWP_Refactor.Models;
using static UWP_Refactor.Models.UserIPAdressData;
using GamingCenterU.ViewModels.SubFunctions;
using GamingCenterU.Devices;
using GamingCenterU.Util;
using System.Security.AccessControl;
using System.Security.Principal;
using System.Resources;
using uPLibrary.Networking.M2Mqtt;
using GamingCenterU.Util.Json;
using System.Reflection;

namespace UWP_Refactor.ViewModels
{
    public partial class SystemViewModel : ViewModelBase
    {
        /// <summary>
        /// Public delegate field rather than an event, so any code holding the view model can
        /// replace the whole handler list or invoke it directly, not only add or remove handlers.
        /// </summary>
        public ChangedHandler SystemDataChange;

        /// <summary>
        /// Compile-time constants inlined at each use; changing one means recompiling the code that
        /// reads it.
        /// </summary>
        const int _TempatureError = 90;
        /// <summary>
        /// Besides its name, this value is also used as the tip font size for languages in
        /// LangFontSizeChangeList (see ChangeLanguage), so changing it changes that font size too.
        /// </summary>
        const int _BatteryError = 10;

        #region progress
        /// <summary>
        /// Starts at 0 and is raised only through the setter so the bound meter bar gets a change
        /// notification.
        /// </summary>
        private double _MeterTempatureProgress = 0;
        /// <summary>
        /// Meter Bar Progress into UI
        /// </summary>
        public double MeterTempatureProgress
        {
            get => _MeterTempatureProgress;
            set
            {
                // Exact double comparison: 42.0 then 42.0 raises nothing, but NaN never equals
                // itself, so assigning NaN repeatedly raises a notification every time.
                if (value == _MeterTempatureProgress) return;
                _MeterTempatureProgress = value;
                OnPropertyChanged(nameof(MeterTempatureProgress));
            }
        }

        /// <summary>
        /// Same guarded pattern as the temperature meter; the two bars are independent and neither
        /// setter touches the other.
        /// </summary>
        private double _MeterProgress = 0;
        /// <summary>
        /// Meter Bar Progress into UI
        /// </summary>
        public double MeterProgress
        {
            get => _MeterProgress;
            set
            {
                // A value like 0.1 + 0.2 differs from 0.3 under ==, so arithmetic that lands near
                // the stored value still counts as a change and notifies.
                if (value == _MeterProgress) return;
                _MeterProgress = value;
                OnPropertyChanged(nameof(MeterProgress));
            }
        }

        /// <summary>
        /// The error flags all start false, so no error marker is shown until a reading sets one to
        /// true.
        /// </summary>
        private bool _BatteryErrorVisibility = false;
        public bool BatteryErrorVisibility
        {
            get => _BatteryErrorVisibility;
            set
            {
                if (value == _BatteryErrorVisibility) return;
                _BatteryErrorVisibility = value;
                OnPropertyChanged(nameof(BatteryErrorVisibility));
            }
        }
        /// <summary>
        /// Notifies through this.OnPropertyChanged, which is the same call the other setters make
        /// without the explicit this.
        /// </summary>
        private bool _CPUErrorVisibility = false;
        public bool CPUErrorVisibility
        {
            get => _CPUErrorVisibility;
            set
            {
                if (value == _CPUErrorVisibility) return;
                _CPUErrorVisibility = value;

                this.OnPropertyChanged(nameof(CPUErrorVisibility));
            }
        }

        /// <summary>
        /// Each flag is independent; setting the GPU flag has no effect on the CPU, fan or battery
        /// flags.
        /// </summary>
        private bool _GPUErrorVisibility = false;
        public bool GPUErrorVisibility
        {
            get => _GPUErrorVisibility;
            set
            {
                if (value == _GPUErrorVisibility) return;
                _GPUErrorVisibility = value;
                OnPropertyChanged(nameof(GPUErrorVisibility));
            }
        }

        /// <summary>
        /// Setting true twice raises only one notification because the second assignment hits the
        /// equality guard.
        /// </summary>
        private bool _FanErrorVisibility = false;
        public bool FanErrorVisibility
        {
            get => _FanErrorVisibility;
            set
            {
                if (value == _FanErrorVisibility) return;
                _FanErrorVisibility = value;
                OnPropertyChanged(nameof(FanErrorVisibility));
            }
        }

        /// <summary>
        /// String == compares contents, so assigning a new string instance with the same text, for
        /// example "8 GB" again, raises no notification.
        /// </summary>
        public string Memory
        {
            get => _Memory;
            set
            {
                if (value == _Memory) return;
                _Memory = value;
                OnPropertyChanged(nameof(Memory));
            }
        }
        public string CpuUsage
        {
            get => _CpuUsage;
            set
            {
                if (value == _CpuUsage) return;
                _CpuUsage = value;
                OnPropertyChanged(nameof(CpuUsage));
            }
        }
        /// <summary>
        /// Holds preformatted text; the setter does no parsing or range checking, so any string,
        /// including null, is stored as given.
        /// </summary>
        public string CpuTemperature
        {
            get => _CpuTemperature;
            set
            {
                if (value == _CpuTemperature) return;
                _CpuTemperature = value;
                OnPropertyChanged(nameof(CpuTemperature));
            }
        }

        /// <summary>
        /// Starts with the text "25°c", so bindings show that until the first assignment replaces
        /// it.
        /// </summary>
        private string _CpuErrormessage = "25°c";
        public string CpuErrormessage
        {
            get => _CpuErrormessage;
            set
            {
                if (value == _CpuErrormessage) return;
                _CpuErrormessage = value;
                OnPropertyChanged(nameof(CpuErrormessage));
            }
        }
        /// <summary>
        /// Like the other usage strings, null is accepted and stored, and null to null is treated
        /// as no change.
        /// </summary>
        public string GpuUsage
        {
            get => _GpuUsage;
            set
            {
                if (value == _GpuUsage) return;
                _GpuUsage = value;
                OnPropertyChanged(nameof(GpuUsage));
            }
        }
        public string GpuTemperature
        {
            get => _GpuTemperature;
            set
            {
                if (value == _GpuTemperature) return;
                _GpuTemperature = value;
                OnPropertyChanged(nameof(GpuTemperature));
            }
        }

        /// <summary>
        /// Core and memory frequency are separate properties and are updated independently.
        /// </summary>
        public string GpuCoreFreq
        {
            get => _GpuCoreFreq;
            set
            {
                if (value == _GpuCoreFreq) return;
                _GpuCoreFreq = value;
                OnPropertyChanged(nameof(GpuCoreFreq));
            }
        }

        /// <summary>
        /// GPU Memory Frequency
        /// </summary>
        public string GpuMemFreq
        {
            get => _GpuMemFreq;
            set
            {
                if (value == _GpuMemFreq) return;
                _GpuMemFreq = value;
                OnPropertyChanged(nameof(GpuMemFreq));
            }
        }

        /// <summary>
        /// Stored as a string; whatever form the caller writes is what the UI shows.
        /// </summary>
        public string GpuPState
        {
            get => _GpuPState;
            set
            {
                if (value == _GpuPState) return;
                _GpuPState = value;
                OnPropertyChanged(nameof(GpuPState));
            }
        }

        /// <summary>
        /// Starts with the text "40°c" and shows it until the first assignment.
        /// </summary>
        private string _GpuErrormessage = "40°c";
        public string GpuErrormessage
        {
            get => _GpuErrormessage;
            set
            {
                if (value == _GpuErrormessage) return;
                _GpuErrormessage = value;
                OnPropertyChanged(nameof(GpuErrormessage));
            }
        }
        /// <summary>
        /// Upload and download are separate properties, so updating one never notifies the other.
        /// </summary>
        public string NetworkUpload
        {
            get => _NetworkUpload;
            set
            {
                if (value == _NetworkUpload) return;
                _NetworkUpload = value;
                OnPropertyChanged(nameof(NetworkUpload));
            }
        }
        public string NetworkDownload
        {
            get => _NetworkDownload;
            set
            {
                if (value == _NetworkDownload) return;
                _NetworkDownload = value;
                OnPropertyChanged(nameof(NetworkDownload));
            }
        }

        /// <summary>
        /// Kept as text; it is not checked against any range or compared with _BatteryError here.
        /// </summary>
        public string BatteryLifePercent
        {
            get => _BatteryLifePercent;
            set
            {
                if (value == _BatteryLifePercent) return;
                _BatteryLifePercent = value;
                OnPropertyChanged(nameof(BatteryLifePercent));
            }
        }

        /// <summary>
        /// Hidden by default; it must be set true before the remaining-time text becomes visible
        /// through this binding.
        /// </summary>
        private bool _BatteryLifeRemainingVisibility = false;
        public bool BatteryLifeRemainingVisibility
        {
            get => _BatteryLifeRemainingVisibility;
            set
            {
                if (value == _BatteryLifeRemainingVisibility) return;
                _BatteryLifeRemainingVisibility = value;
                OnPropertyChanged(nameof(BatteryLifeRemainingVisibility));
            }
        }

        /// <summary>
        /// Can be updated while its visibility flag is false; the value is kept and appears once
        /// the flag turns true.
        /// </summary>
        public string BatteryLifeRemaining
        {
            get => _BatteryLifeRemaining;
            set
            {
                if (value == _BatteryLifeRemaining) return;
                _BatteryLifeRemaining = value;
                OnPropertyChanged(nameof(BatteryLifeRemaining));
            }
        }

        /// <summary>
        /// Changes only when assigned; raising BatteryErrorVisibility does not fill in this text.
        /// </summary>
        public string BatteryErrorMessage
        {
            get => _BatteryErrorMessage;
            set
            {
                if (value == _BatteryErrorMessage) return;
                _BatteryErrorMessage = value;
                OnPropertyChanged(nameof(BatteryErrorMessage));
            }
        }

        /// <summary>
        /// The first drive slot starts hidden, with the model text "3425468" shown until it is
        /// assigned.
        /// </summary>
        private bool _SSD_One_Visible = false;
        private string _SSD_One_Model = "3425468";
        public string SSD_One_Model
        {
            get => _SSD_One_Model;
            set
            {
                if (value == _SSD_One_Model) return;
                _SSD_One_Model = value;
                OnPropertyChanged(nameof(SSD_One_Model));
            }
        }
        public bool SSD_One_Visible
        {
            get => _SSD_One_Visible;
            set
            {
                if (value == _SSD_One_Visible) return;
                _SSD_One_Visible = value;
                OnPropertyChanged(nameof(SSD_One_Visible));
            }
        }

        /// <summary>
        /// Unlike the HDD properties, the SSD setters accept null, so assigning null clears the
        /// text and notifies.
        /// </summary>
        public string SSD_One_Temperature
        {
            get => _SSD_One_Temperature;
            set
            {
                if (value == _SSD_One_Temperature) return;
                _SSD_One_Temperature = value;
                OnPropertyChanged(nameof(SSD_One_Temperature));
            }
        }

        /// <summary>
        /// Count and hours are separate properties and are notified separately.
        /// </summary>
        public string SSD_One_PowerOnCount {
            get => _SSD_One_PowerOnCount;
            set
            {
                if (value == _SSD_One_PowerOnCount) return;
                _SSD_One_PowerOnCount = value;
                OnPropertyChanged(nameof(SSD_One_PowerOnCount));
            }
        }

        public string SSD_One_PowerOnHours
        {
            get => _SSD_One_PowerOnHours;
            set
            {
                if (value == _SSD_One_PowerOnHours) return;
                _SSD_One_PowerOnHours = value;
                OnPropertyChanged(nameof(SSD_One_PowerOnHours));
            }
        }

        /// <summary>
        /// Interface text for the first drive; the second drive has its own set of properties with
        /// the same rules.
        /// </summary>
        public string SSD_One_Interface
        {
            get => _SSD_One_Interface;
            set
            {
                if (value == _SSD_One_Interface) return;
                _SSD_One_Interface = value;
                OnPropertyChanged(nameof(SSD_One_Interface));
            }
        }

        /// <summary>
        /// The second drive slot starts hidden with the same initial model text as the first.
        /// </summary>
        private bool _SSD_Two_Visible = false;
        private string _SSD_Two_Model = "3425468";
        public string SSD_Two_Model
        {
            get => _SSD_Two_Model;
            set
            {
                if (value == _SSD_Two_Model) return;
                _SSD_Two_Model = value;
                OnPropertyChanged(nameof(SSD_Two_Model));
            }
        }
        public bool SSD_Two_Visible
        {
            get => _SSD_Two_Visible;
            set
            {
                if (value == _SSD_Two_Visible) return;
                _SSD_Two_Visible = value;
                OnPropertyChanged(nameof(SSD_Two_Visible));
            }
        }
        /// <summary>
        /// Independent of SSD_One_Temperature; each slot is notified only for its own changes.
        /// </summary>
        public string SSD_Two_Temperature
        {
            get => _SSD_Two_Temperature;
            set
            {
                if (value == _SSD_Two_Temperature) return;
                _SSD_Two_Temperature = value;
                OnPropertyChanged(nameof(SSD_Two_Temperature));
            }
        }

        public string SSD_Two_PowerOnCount
        {
            get => _SSD_Two_PowerOnCount;
            set
            {
                if (value == _SSD_Two_PowerOnCount) return;
                _SSD_Two_PowerOnCount = value;
                OnPropertyChanged(nameof(SSD_Two_PowerOnCount));
            }
        }

        public string SSD_Two_PowerOnHours
        {
            get => _SSD_Two_PowerOnHours;
            set
            {
                if (value == _SSD_Two_PowerOnHours) return;
                _SSD_Two_PowerOnHours = value;
                OnPropertyChanged(nameof(SSD_Two_PowerOnHours));
            }
        }

        public string SSD_Two_Interface
        {
            get => _SSD_Two_Interface;
            set
            {
                if (value == _SSD_Two_Interface) return;
                _SSD_Two_Interface = value;
                OnPropertyChanged(nameof(SSD_Two_Interface));
            }
        }

        /// <summary>
        /// Hidden by default, independent of both SSD visibility flags.
        /// </summary>
        private bool _HDD_Visible = false;
        public bool HDD_Visible
        {
            get => _HDD_Visible;
            set
            {
                if (value == _HDD_Visible) return;
                _HDD_Visible = value;
                OnPropertyChanged(nameof(HDD_Visible));
            }
        }

        public string HDDTemperature
        {
            get => _HDDTemperature;
            set
            {
                // Null is ignored here: with "41" stored, assigning null leaves "41" and raises
                // nothing, so a failed read keeps the last known value on screen.
                if (value == _HDDTemperature || value == null) return;
                _HDDTemperature = value;
                OnPropertyChanged(nameof(HDDTemperature));
            }
        }

        public string HDDPowerOnCount
        {
            get => _HDDPowerOnCount;
            set
            {
                // Same null rule as the temperature: null never replaces the stored count.
                if (value == _HDDPowerOnCount || value == null) return;
                _HDDPowerOnCount = value;
                OnPropertyChanged(nameof(HDDPowerOnCount));
            }
        }

        public string HDDPowerOnHours
        {
            get => _HDDPowerOnHours;
            set
            {
                // Null is skipped, so the last non-null hours value stays until a new non-null
                // value arrives.
                if (value == _HDDPowerOnHours || value == null) return;
                _HDDPowerOnHours = value;
                OnPropertyChanged(nameof(HDDPowerOnHours));
            }
        }

        public string HDDInterface
        {
            get => _HDDInterface;
            set
            {
                // Unlike the other three HDD setters, this one has no null check, so assigning
                // null clears the interface text and notifies.
                if (value == _HDDInterface) return;
                _HDDInterface = value;
                OnPropertyChanged(nameof(HDDInterface));
            }
        }
        
        #endregion

        #region internet 
        /// <summary>
        /// Labels whose property names start with "str" are filled by ReflashUIString under the
        /// same resource key, so a property rename must be matched by a key rename.
        /// </summary>
        private string _strInternet;

        /// <summary>
        /// Reflection sets this through the public setter, so the equality guard and the
        /// notification still apply during a language change.
        /// </summary>
        public string strInternet
        {
            get => _strInternet;
            set
            {
                if (value == _strInternet) return;
                _strInternet = value;
                OnPropertyChanged(nameof(strInternet));
            }
        }

        private string _strUp;

        public string strUp
        {
            get => _strUp;
            set
            {
                if (value == _strUp) return;
                _strUp = value;
                OnPropertyChanged(nameof(strUp));
            }
        }

        private string _strDownload;

        public string strDownload
        {
            get => _strDownload;
            set
            {
                if (value == _strDownload) return;
                _strDownload = value;
                OnPropertyChanged(nameof(strDownload));
            }
        }
        #endregion

        #region battery

        /// <summary>
        /// Battery labels follow the same naming rule; the key in the resource must be exactly
        /// "strBattery".
        /// </summary>
        private string _strBattery;
        public string strBattery
        {
            get => _strBattery;
            set
            {
                if (value == _strBattery) return;
                _strBattery = value;
                OnPropertyChanged(nameof(strBattery));
            }
        }

        private string _strLifePercent;

        public string strLifePercent
        {
            get => _strLifePercent;
            set
            {
                if (value == _strLifePercent) return;
                _strLifePercent = value;
                OnPropertyChanged(nameof(strLifePercent));
            }
        }

        /// <summary>
        /// The key used by ChangeLanguage is the property name as written, "strRemaingTime", not a
        /// corrected spelling.
        /// </summary>
        private string _strRemaingTime;
        public string strRemaingTime
        {
            get => _strRemaingTime;
            set
            {
                if (value == _strRemaingTime) return;
                _strRemaingTime = value;
                OnPropertyChanged(nameof(strRemaingTime));
            }
        }

        private string _strBatAlert;
        public string strBatAlert
        {
            get => _strBatAlert;
            set
            {
                if (value == _strBatAlert) return;
                _strBatAlert = value;
                OnPropertyChanged(nameof(strBatAlert));
            }
        }
        #endregion

        #region ok comfirm 

        /// <summary>
        /// Confirmation and hardware section labels below are all localized; none of them is set
        /// from readings in this code.
        /// </summary>
        private string _strOK;

        public string strOK
        {
            get => _strOK;
            set
            {
                if (value == _strOK) return;
                _strOK = value;
                OnPropertyChanged(nameof(strOK));
            }
        }

        private string _strGPUInfo;

        /// <summary>
        /// GPU label strings are separate from the GPU reading properties and are not changed when
        /// readings update.
        /// </summary>
        public string strGPUInfo
        {
            get => _strGPUInfo;
            set
            {
                if (value == _strGPUInfo) return;
                _strGPUInfo = value;
                OnPropertyChanged(nameof(strGPUInfo));
            }
        }

        private string _strGPUFreq;

        public string strGPUFreq
        {
            get => _strGPUFreq;
            set
            {
                if (value == _strGPUFreq) return;
                _strGPUFreq = value;
                OnPropertyChanged(nameof(strGPUFreq));
            }
        }

        private string _strGPUMemFreq;

        public string strGPUMemFreq
        {
            get => _strGPUMemFreq;
            set
            {
                if (value == _strGPUMemFreq) return;
                _strGPUMemFreq = value;
                OnPropertyChanged(nameof(strGPUMemFreq));
            }
        }

        private string _strGPUPerformanceState;

        public string strGPUPerformanceState
        {
            get => _strGPUPerformanceState;
            set
            {
                if (value == _strGPUPerformanceState) return;
                _strGPUPerformanceState = value;
                OnPropertyChanged(nameof(strGPUPerformanceState));
            }
        }

        /// <summary>
        /// Shared SSD label alongside per-slot labels; each is looked up under its own key.
        /// </summary>
        private string _strSSDTemp;
        public string strSSDTemp
        {
            get => _strSSDTemp;
            set
            {
                if (value == _strSSDTemp) return;
                _strSSDTemp = value;
                OnPropertyChanged(nameof(strSSDTemp));
            }
        }

        /// <summary>
        /// Per-slot labels for the first SSD; a resource without the "strSSD1..." keys leaves them
        /// unchanged.
        /// </summary>
        private string _strSSD1Interface;
        
        public string strSSD1Interface
        {
            get => _strSSD1Interface;
            set
            {
                if (value == _strSSD1Interface) return;
                _strSSD1Interface = value;
                OnPropertyChanged(nameof(strSSD1Interface));
            }
        }

        private string _strSSD1PowerCount;

        public string strSSD1PowerCount
        {
            get => _strSSD1PowerCount;
            set
            {
                if (value == _strSSD1PowerCount) return;
                _strSSD1PowerCount = value;
                OnPropertyChanged(nameof(strSSD1PowerCount));
            }
        }

        private string _strSSD1PowerHour;

        public string strSSD1PowerHour
        {
            get => _strSSD1PowerHour;
            set
            {
                if (value == _strSSD1PowerHour) return;
                _strSSD1PowerHour = value;
                OnPropertyChanged(nameof(strSSD1PowerHour));
            }
        }

        private string _strSSD1Temp;

        public string strSSD1Temp
        {
            get => _strSSD1Temp;
            set
            {
                if (value == _strSSD1Temp) return;
                _strSSD1Temp = value;
                OnPropertyChanged(nameof(strSSD1Temp));
            }
        }

        /// <summary>
        /// Second-slot labels mirror the first slot's and use "strSSD2..." keys.
        /// </summary>
        private string _strSSD2Interface;

        public string strSSD2Interface
        {
            get => _strSSD2Interface;
            set
            {
                if (value == _strSSD2Interface) return;
                _strSSD2Interface = value;
                OnPropertyChanged(nameof(strSSD2Interface));
            }
        }

        private string _strSSD2PowerCount;

        public string strSSD2PowerCount
        {
            get => _strSSD2PowerCount;
            set
            {
                if (value == _strSSD2PowerCount) return;
                _strSSD2PowerCount = value;
                OnPropertyChanged(nameof(strSSD2PowerCount));
            }
        }

        private string _strSSD2PowerHour;

        public string strSSD2PowerHour
        {
            get => _strSSD2PowerHour;
            set
            {
                if (value == _strSSD2PowerHour) return;
                _strSSD2PowerHour = value;
                OnPropertyChanged(nameof(strSSD2PowerHour));
            }
        }

        private string _strSSD2Temp;

        public string strSSD2Temp
        {
            get => _strSSD2Temp;
            set
            {
                if (value == _strSSD2Temp) return;
                _strSSD2Temp = value;
                OnPropertyChanged(nameof(strSSD2Temp));
            }
        }

        /// <summary>
        /// HDD temperature label; its font size is controlled separately by HDDTempTempFontSize.
        /// </summary>
        private string _strHDDTemp;

        public string strHDDTemp
        {
            get => _strHDDTemp;
            set
            {
                if (value == _strHDDTemp) return;
                _strHDDTemp = value;
                OnPropertyChanged(nameof(strHDDTemp));
            }
        }

        /// <summary>
        /// Not prefixed with "str", so ReflashUIString skips it; ChangeLanguage sets it to 12 for
        /// languages in LangFontSizeChangeList and 15 for all others.
        /// </summary>
        public int HDDTempTempFontSize
        {
            get => _HDDTempTempFontSize;
            set
            {
                if (value == _HDDTempTempFontSize) return;
                _HDDTempTempFontSize = value;
                OnPropertyChanged(nameof(HDDTempTempFontSize));
            }
        }

        /// <summary>
        /// Also skipped by the reflection loop; ChangeLanguage sets it to 10 for listed languages
        /// (the value of _BatteryError) and 13 otherwise.
        /// </summary>
        public int TipFontSize
        {
            get => _TipFontSize;
            set
            {
                if (value == _TipFontSize) return;
                _TipFontSize = value;
                OnPropertyChanged(nameof(TipFontSize));
            }
        }

        private string _strDiskInfo;

        /// <summary>
        /// Heading label for the disk section, looked up under "strDiskInfo".
        /// </summary>
        public string strDiskInfo
        {
            get => _strDiskInfo;
            set
            {
                if (value == _strDiskInfo) return;
                _strDiskInfo = value;
                OnPropertyChanged(nameof(strDiskInfo));
            }
        }

        #region Storage Power info
        /// <summary>
        /// Power labels exist for the HDD and the generic SSD; the per-slot SSD labels above have
        /// their own keys.
        /// </summary>
        private string _strHDDPowerCount;

        public string strHDDPowerCount
        {
            get => _strHDDPowerCount;
            set
            {
                if (value == _strHDDPowerCount) return;
                _strHDDPowerCount = value;
                OnPropertyChanged(nameof(strHDDPowerCount));
            }
        }

        private string _strHDDPowerHour;
        public string strHDDPowerHour
        {
            get => _strHDDPowerHour;
            set
            {
                if (value == _strHDDPowerHour) return;
                _strHDDPowerHour = value;
                OnPropertyChanged(nameof(strHDDPowerHour));
            }
        }

        private string _strSSDPowerCount;
        public string strSSDPowerCount
        {
            get => _strSSDPowerCount;
            set
            {
                if (value == _strSSDPowerCount) return;
                _strSSDPowerCount = value;
                OnPropertyChanged(nameof(strSSDPowerCount));
            }
        }

        private string _strSSDPowerHour;

        public string strSSDPowerHour
        {
            get => _strSSDPowerHour;
            set
            {
                if (value == _strSSDPowerHour) return;
                _strSSDPowerHour = value;
                OnPropertyChanged(nameof(strSSDPowerHour));
            }
        }

        private string _strSSDInterface;

        public string strSSDInterface
        {
            get => _strSSDInterface;
            set
            {
                if (value == _strSSDInterface) return;
                _strSSDInterface = value;
                OnPropertyChanged(nameof(strSSDInterface));
            }
        }
        #endregion

        /// <summary>
        /// Alert labels are text only; whether an alert shows depends on the matching error
        /// visibility flag.
        /// </summary>
        private string _strCPUAlert;

        public string strCPUAlert
        {
            get => _strCPUAlert;
            set
            {
                if (value == _strCPUAlert) return;
                _strCPUAlert = value;
                OnPropertyChanged(nameof(strCPUAlert));
            }
        }

        private string _strGPUAlert;

        public string strGPUAlert
        {
            get => _strGPUAlert;
            set
            {
                if (value == _strGPUAlert) return;
                _strGPUAlert = value;
                OnPropertyChanged(nameof(strGPUAlert));
            }
        }
        private string _strConfirm;

        public string strConfirm
        {
            get => _strConfirm;
            set
            {
                if (value == _strConfirm) return;
                _strConfirm = value;
                OnPropertyChanged(nameof(strConfirm));
            }
        }

        private string _strGPU;

        public string strGPU
        {
            get => _strGPU;
            set
            {
                if (value == _strGPU) return;
                _strGPU = value;
                OnPropertyChanged(nameof(strGPU));
            }
        }

        private string _strMemoryCurrentUsage;

        /// <summary>
        /// Memory usage label; the Memory property holds the value shown beside it.
        /// </summary>
        public string strMemoryCurrentUsage
        {
            get => _strMemoryCurrentUsage;
            set
            {
                if (value == _strMemoryCurrentUsage) return;
                _strMemoryCurrentUsage = value;
                OnPropertyChanged(nameof(strMemoryCurrentUsage));
            }
        }
        private string _strCPU;

        /// <summary>
        /// Special-cased in ReflashUIString: once this property is set from a resource string,
        /// OnPropertyChangedCode is called.
        /// </summary>
        public string strCPU
        {
            get => _strCPU;
            set
            {
                if (value == _strCPU) return;
                _strCPU = value;
                OnPropertyChanged(nameof(strCPU));
            }
        }

        private string _strFanAlert;

        /// <summary>
        /// Fan alert label; visibility comes from FanErrorVisibility.
        /// </summary>
        public string strFanAlert
        {
            get => _strFanAlert;
            set
            {
                if (value == _strFanAlert) return;
                _strFanAlert = value;
                OnPropertyChanged(nameof(strFanAlert));
            }
        }

        private string _strFanErrorMessage;
        /// <summary>
        /// Localized like the other "str" properties, so the fan error text follows the language
        /// and not the readings.
        /// </summary>
        public string strFanErrorMessage
        {
            get => _strFanErrorMessage;
            set
            {
                if (value == _strFanErrorMessage) return;
                _strFanErrorMessage = value;
                OnPropertyChanged(nameof(strFanErrorMessage));
            }
        }

        /// <summary>
        /// A field, not a property, so GetProperties in ReflashUIString never sees it and a
        /// resource key of "strAbout" has no effect on it.
        /// </summary>
        private string _strAbout;
        #endregion

        /// <summary>
        /// Auto-property with no change notification: replacing the list or changing its items does
        /// not refresh any binding.
        /// </summary>
        public List<string> IPAdress { get; set; }

        /// <summary>
        /// Auto-property with no change notification; bindings read it only when they are created
        /// or refreshed by other means.
        /// </summary>
        public string PowerMode { get; set; }

        /// <summary>
        /// Holds the ResourceManager from the latest language change; each call replaces it.
        /// </summary>
        ResourceManager rem;
        /// <summary>
        /// Async void, so callers cannot await it or see its exceptions. Everything up to the first
        /// await, including the ResourceManager strings, runs before control returns to the caller.
        /// </summary>
        public override async void ChangeLanguage(string language)
        {
            // One try covers every step, so if the file load or the list check throws, the font
            // sizes are not updated and the error is swallowed.
            try
            {
                // Base name "GamingCenterU.Resources." plus the language, from the executing
                // assembly. The constructor does not look for the resource, so a missing one fails
                // later, inside GetString.
                rem = new ResourceManager("GamingCenterU.Resources." + language, System.Reflection.Assembly.GetExecutingAssembly());
                // Embedded strings go first so the file-based values loaded next overwrite them
                // wherever both define a key.
                ReflashUIString(rem);
                // Loaded as dynamic, so the type of the result is settled at runtime.
                var fileResource = await ThemesImageLoader.LoadLanguageResourceFromPath<dynamic>(language, Assembly.GetExecutingAssembly());

                // A null result skips the second pass and leaves the embedded strings in place.
                if (fileResource != null)
                {
                    // The argument is dynamic, so overload resolution happens at runtime; if the
                    // loaded object cannot be passed as a ResourceManager, the call throws and the
                    // catch swallows it, skipping the font sizes.
                    ReflashUIString(fileResource);
                }
                // Both size checks use the same list test; for a listed language the result is 12
                // and 10, for any other 15 and 13.
                if (LangFontSizeChangeList.Contains(language))
                    HDDTempTempFontSize = 12;
                else
                    HDDTempTempFontSize = 15;
                if (LangFontSizeChangeList.Contains(language))
                    TipFontSize = _BatteryError;
                else
                    TipFontSize = 13;
            }
            catch (Exception ex)
            {
            }
        }
        /// <summary>
        /// Walks the public properties of SystemViewModel whose names start with "str" and copies
        /// in the resource string with the same name. Properties with no matching key keep their
        /// current text, so a partial resource only changes the labels it defines.
        /// </summary>
        private void ReflashUIString(System.Resources.ResourceManager resourceMap)
        {
            // Uses the static type, so the property list comes from SystemViewModel, including
            // members declared in other parts of the partial class.
            Type type = typeof(SystemViewModel);
            // StartsWith here is case-sensitive, so "strCPU" matches but a property named "StrCPU"
            // would be skipped.
            var ViewPrporty = type.GetProperties().Where(n => n.Name.StartsWith("str"));
            // The order of properties from GetProperties is not guaranteed, so no label may depend
            // on another having been set first.
            foreach (var mProperty in ViewPrporty)
            {
                // The try is per property, so one failed lookup or assignment skips only that
                // property and the loop goes on.
                try
                {
                    string name = mProperty.Name;
                    // With a null manager the ?. yields null and every property is skipped. If the
                    // embedded resource cannot be found, GetString throws and the catch skips that
                    // property.
                    string key = resourceMap?.GetString(name);
                    // Null means the key is absent, so the existing text stays. An empty string is
                    // not null and does overwrite the label.
                    if (key != null)
                    {
                        // Goes through the public setter, so the equality guard applies and a
                        // notification is raised only when the text changes; a non-string "str"
                        // property would throw here and be skipped.
                        mProperty.SetValue(this, key);
                        // Exact, case-sensitive name match, checked only after a successful
                        // assignment.
                        if (mProperty.Name.Equals("strCPU"))
                        {
                            // Runs once per refresh, and only when strCPU got a non-null string,
                            // even if that text equals the old value.
                            OnPropertyChangedCode();
                        }
                    }
                }
                catch (Exception ex)
                {
                }
            }
        }
    }
}
