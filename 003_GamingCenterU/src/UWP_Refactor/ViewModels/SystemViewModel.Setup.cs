/*
 * Updates a view model's interface text and holds its default performance readings.
 * ReflashUIString copies strings from a key-value map into every public property whose name starts
 * with "str". The constructor connects the instance to the shared MQTT data service, and the
 * finalizer disconnects it. CreateInstance returns the shared instance held in systemmodel.
 */
using LiveCharts;
using LiveCharts.Wpf;
using System;
using System.Collections.Generic;
using System.Dynamic;
using System.Linq;
using System.Reflection;
using System.Windows;
using UWP_Refactor.DataService;
using System.Windows.Threading;

namespace UWP_Refactor.ViewModels
{
    public partial class SystemViewModel : ViewModelBase
    {
        #region [字符]
        /// <summary>
        /// A null map leaves every property as it is. Otherwise each matching property is looked up
        /// by its exact name as the key.
        /// </summary>
        private void ReflashUIString(dynamic resourceMap)
        {
            if (resourceMap != null)
            {
                Type type = typeof(SystemViewModel);
                var listNames = type.GetProperties().Where(n => n.Name.StartsWith("str"));
                //枚举所有以str开头的属性
                foreach (var proName in listNames)
                {
                    // Each property has its own try block. If one lookup or setter throws, for
                    // example because a property is not a string or has no setter, only that
                    // property is skipped and the loop goes on.
                    try
                    {
                        string tmp = null;
                        // A missing key leaves tmp null, so the property keeps its current text.
                        if (resourceMap.ContainsKey(proName.Name)) tmp = resourceMap[proName.Name];
                        if (tmp != null)
                        {
                            proName.SetValue(this, tmp);
                            // Only strCPU also calls OnPropertyChangedCode after its value is set.
                            if (proName.Name.Equals("strCPU"))
                            {
                                OnPropertyChangedCode();
                            }
                        }
                    }
                    catch (Exception) { }
                }
            }
        }
        #endregion

        /// <summary>
        /// 构造函数
        /// </summary>
        private SystemViewModel()
        {
            // The service field initializer runs before this body, so mQTTDatsService is already
            // assigned when the handler is added.
            mQTTDatsService.DataChange += DataChange;
        }
        /// <summary>
        /// 析构
        /// </summary>
        ~SystemViewModel()
        {
            mQTTDatsService.DataChange -= DataChange;
        }

        /// <summary>
        /// 外部可以访问的实例
        /// </summary>
        public static SystemViewModel CreateInstance
        {
            get
            {
                return systemmodel;
            }
        }
        /// <summary>
        /// 线程执行对象
        /// </summary>
        public Dispatcher dispatcher { get; internal set; }

        private MQTTDatsService mQTTDatsService = MQTTDatsService.Instance;

        #region [性能页面]
        /// <summary>
        /// Readings are kept as display strings. Until the first update they show "0", or "N/A" for
        /// the GPU details.
        /// </summary>
        private string _Memory = "0";
        private string _CpuUsage = "0";
        private string _CpuTemperature = "0";
        private string _GpuUsage = "0";
        private string _GpuTemperature = "N/A";
        private string _GpuCoreFreq = "N/A";
        private string _GpuMemFreq = "N/A";
        private string _GpuPState = "N/A";
        private string _NetworkUpload = "0";
        private string _NetworkDownload = "0";
        private string _BatteryLifePercent = "0";
        private string _BatteryLifeRemaining = "0";
        private string _BatteryErrorMessage = "0";
        private string _SSD_One_Temperature = "0";
        private string _SSD_One_PowerOnCount = "0";
        private string _SSD_One_PowerOnHours = "0";
        private string _SSD_One_Interface = "0";
        private string _SSD_Two_Temperature = "0";
        private string _SSD_Two_PowerOnCount = "0";
        private string _SSD_Two_PowerOnHours = "0";
        private string _SSD_Two_Interface = "0";
        private string _HDDTemperature = "0";
        private string _HDDPowerOnCount = "0";
        private string _HDDPowerOnHours = "0";
        private string _HDDInterface = "0";
        private int _HDDTempTempFontSize = 15;
        private int _TipFontSize = 13;
        List<string> LangFontSizeChangeList = new List<string> { 
            "ja-jp",
            "de-de",
            "hu-hu",
            "pl-pl",
            "ru-ru"
        };
        #endregion
    }
}
