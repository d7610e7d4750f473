/*
 * Keeps one shared view model for the main page that relays MQTT traffic to the UI and supplies
 * its localized strings. The private constructor subscribes to the MQTT service's connection and
 * data events, and CreateInstance hands out the single static instance. Incoming messages are
 * sorted by topic: the language list and app version are stored in fields, and selected payloads
 * are passed on through the MainDataChange delegate. ChangeLanguage loads an embedded resource set
 * and then an optional file resource, and copies matching entries by reflection onto public
 * properties whose names start with "str". Outgoing commands go through the same service, and a
 * semaphore and a status flag pace batch sends.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UWP_Refactor.DataService;
using UWP_Refactor.Factories;
using UWP_Refactor.Helpers;
using UWP_Refactor.Models;
using System.Resources;
using System.Reflection;
using System.Windows.Threading;
using System.Threading.Tasks;
using System.Threading;

namespace UWP_Refactor.ViewModels
{
    public class MainPageViewModel : ViewModelBase
    {
        /// <summary>
        /// Receives (topic, payload) pairs forwarded from MQTTDatsService_DataChange; each call
        /// checks it for null, so if it is unassigned the forwarded messages are dropped.
        /// </summary>
        public ChangedHandler MainDataChange;
        public Dispatcher dispatcher { get; internal set; }

        /// <summary>
        /// Topic whose payload carries the comma-separated LanguageList that fills _LanguageList.
        /// </summary>
        private const string LanguageTopic = "Languages/Info";
        /// <summary>
        /// Last value reported by the service's connection event, written in Connetction.
        /// </summary>
        public bool ConnectionStatus;

        #region DTBString        
        /// <summary>
        /// Each setter below raises the change notification only when the new value differs by
        /// string comparison, so reapplying the same language raises no events. The reflection
        /// loops in ReflashUIString fill every public property here whose name starts with "str"
        /// from the resource key of the same name, so renaming one changes which key fills it.
        /// </summary>
        private string _title;
        /// <summary>
        /// Filled from the resource key strLogoTitle rather than its own name. A key named
        /// strDigLogoTitle, if one exists, overrides that value, because the reflection pass runs
        /// after the explicit copy.
        /// </summary>
        public string strDigLogoTitle
        {
            get { return _title; }
            set
            {
                if (value != _title)
                {
                    _title = value;
                    OnPropertyChanged("strDigLogoTitle");
                }
            }
        }
        private string _message;
        public string strMsgBoxMessage
        {
            get { return _message; }
            set
            {
                if (value != _message)
                {
                    _message = value;
                    OnPropertyChanged("strMsgBoxMessage");
                }
            }
        }

        private string _strYes;
        public string strYes
        {
            get { return _strYes; }
            set
            {
                if (value != _strYes)
                {
                    _strYes = value;
                    OnPropertyChanged("strYes");
                }
            }
        }
        private string _strNo;
        public string strNo
        {
            get { return _strNo; }
            set
            {
                if (value != _strNo)
                {
                    _strNo = value;
                    OnPropertyChanged("strNo");
                }
            }
        }

        private string _strFastSwitch;
        public string strFastSwitch
        {
            get { return _strFastSwitch; }
            set
            {
                if (value != _strFastSwitch)
                {
                    _strFastSwitch = value;
                    OnPropertyChanged("strFastSwitch");
                }
            }
        }

        private string _strKBLight;
        public string strKBLight
        {
            get { return _strKBLight; }
            set
            {
                if (value != _strKBLight)
                {
                    _strKBLight = value;
                    OnPropertyChanged("strKBLight");
                }
            }
        }
        private string _strPowerManagement;
        public string strPowerManagement
        {
            get { return _strPowerManagement; }
            set
            {
                if (value != _strPowerManagement)
                {
                    _strPowerManagement = value;
                    OnPropertyChanged("strPowerManagement");
                }
            }
        }
        private string _strComputerMonitor;
        public string strComputerMonitor
        {
            get { return _strComputerMonitor; }
            set
            {
                if (value != _strComputerMonitor)
                {
                    _strComputerMonitor = value;
                    OnPropertyChanged("strComputerMonitor");
                }
            }
        }
        private string _strLang_de_de;
        public string strLang_de_de
        {
            get { return _strLang_de_de; }
            set
            {
                if (value != _strLang_de_de)
                {
                    _strLang_de_de = value;
                    OnPropertyChanged("strLang_de_de");
                }
            }
        }
        private string _strLang_en_us;
        public string strLang_en_us
        {
            get { return _strLang_en_us; }
            set
            {
                if (value != _strLang_en_us)
                {
                    _strLang_en_us = value;
                    OnPropertyChanged("strLang_en_us");
                }
            }
        }
        private string _strLang_hu_hu;
        public string strLang_hu_hu
        {
            get { return _strLang_hu_hu; }
            set
            {
                if (value != _strLang_hu_hu)
                {
                    _strLang_hu_hu = value;
                    OnPropertyChanged("strLang_hu_hu");
                }
            }
        }
        private string _strLang_ja_jp;
        public string strLang_ja_jp
        {
            get { return _strLang_ja_jp; }
            set
            {
                if (value != _strLang_ja_jp)
                {
                    _strLang_ja_jp = value;
                    OnPropertyChanged("strLang_ja_jp");
                }
            }
        }
        private string _strLang_ko_kr;
        public string strLang_ko_kr
        {
            get { return _strLang_ko_kr; }
            set
            {
                if (value != _strLang_ko_kr)
                {
                    _strLang_ko_kr = value;
                    OnPropertyChanged("strLang_ko_kr");
                }
            }
        }
        private string _strLang_pl_pl;
        public string strLang_pl_pl
        {
            get { return _strLang_pl_pl; }
            set
            {
                if (value != _strLang_pl_pl)
                {
                    _strLang_pl_pl = value;
                    OnPropertyChanged("strLang_pl_pl");
                }
            }
        }
        private string _strLang_ru_ru;
        public string strLang_ru_ru
        {
            get { return _strLang_ru_ru; }
            set
            {
                if (value != _strLang_ru_ru)
                {
                    _strLang_ru_ru = value;
                    OnPropertyChanged("strLang_ru_ru");
                }
            }
        }
        private string _strLang_tr_tr;
        public string strLang_tr_tr
        {
            get { return _strLang_tr_tr; }
            set
            {
                if (value != _strLang_tr_tr)
                {
                    _strLang_tr_tr = value;
                    OnPropertyChanged("strLang_tr_tr");
                }
            }
        }
        private string _strLang_zh_cn;
        public string strLang_zh_cn
        {
            get { return _strLang_zh_cn; }
            set
            {
                if (value != _strLang_zh_cn)
                {
                    _strLang_zh_cn = value;
                    OnPropertyChanged("strLang_zh_cn");
                }
            }
        }
        private string _strLang_zh_tw;
        public string strLang_zh_tw
        {
            get { return _strLang_zh_tw; }
            set
            {
                if (value != _strLang_zh_tw)
                {
                    _strLang_zh_tw = value;
                    OnPropertyChanged("strLang_zh_tw");
                }
            }
        }
        private string _strLogoTitle;
        public string strLogoTitle
        {
            get { return _strLogoTitle; }
            set
            {
                if (value != _strLogoTitle)
                {
                    _strLogoTitle = value;
                    OnPropertyChanged("strLogoTitle");
                }
            }
        }
        private string _strVersion;
        public string strVersion
        {
            get { return _strVersion; }
            set
            {
                if (value != _strVersion)
                {
                    _strVersion = value;
                    OnPropertyChanged("strVersion");
                }
            }
        }
        private string _strSettings;
        public string strSettings
        {
            get { return _strSettings; }
            set
            {
                if (value != _strSettings)
                {
                    _strSettings = value;
                    OnPropertyChanged("strSettings");
                }
            }
        }
        private string _strNavigation;
        public string strNavigation
        {
            get { return _strNavigation; }
            set
            {
                if (value != _strNavigation)
                {
                    _strNavigation = value;
                    OnPropertyChanged("strNavigation");
                }
            }
        }
        private string _strOK;
        public string strOK
        {
            get { return _strOK; }
            set
            {
                if (value != _strOK)
                {
                    _strOK = value;
                    OnPropertyChanged("strOK");
                }
            }
        } 
        private string _strAbout;
        public string strAbout
        {
            get { return _strAbout; }
            set
            {
                if (value != _strAbout)
                {
                    _strAbout = value;
                    OnPropertyChanged("strAbout");
                }
            }
        }
        private string _VersionNumber;
        /// <summary>
        /// Has no "str" prefix, so language resources never touch it; it is set only from the
        /// AppVersion field of Customize/Info messages.
        /// </summary>
        public string VersionNumber
        {
            get { return _VersionNumber; }
            set
            {
                if (value != _VersionNumber)
                {
                    _VersionNumber = value;
                    OnPropertyChanged("VersionNumber");
                }
            }
        }
        #endregion

        /// <summary>
        /// Shared service taken once, when the instance is built; the constructor's subscriptions
        /// and every publish and disconnect go through it.
        /// </summary>
        private MQTTDatsService mQTTDatsService = MQTTDatsService.Instance;
        public string CurrentLanguage { get; set; } = "auto";
        /// <summary>
        /// Cleared and refilled in place on each language message that carries a list. GetLanguages
        /// hands out this same list object, so callers see later updates.
        /// </summary>
        private List<string> _LanguageList = new List<string>();
        private string _Version = "N/A";
        /// <summary>
        /// Cleared while a SendTopicToServer call is running; SendNumbersTopicToServer waits for it
        /// to be true before it sends each command.
        /// </summary>
        private bool _CommadStatus = true;
        /// <summary>
        /// Capacity 1, so at most one batch item is sent at a time across all concurrent
        /// SendNumbersTopicToServer calls; items from two batches can still interleave.
        /// </summary>
        private SemaphoreSlim _CommandLock = new SemaphoreSlim(1, 1);
        #region Singleton Pattern

        /// <summary>
        /// Private, so the static MainViewModel is the only instance, and the event handlers below
        /// are attached exactly once.
        /// </summary>
        private MainPageViewModel()
        {
            mQTTDatsService.ClientConnectionEvent += Connetction;
            mQTTDatsService.DataChange += MQTTDatsService_DataChange;
        }

        /// <summary>
        /// Routes service messages by topic string and ignores any other topic. For the language
        /// and customize topics, the payload is serialized and parsed back into a dynamic object so
        /// its fields can be read by key.
        /// </summary>
        private async void MQTTDatsService_DataChange(object topic, object data)
        {
            if(topic.ToString() == LanguageTopic)
            {
                string jsonString = await Json.StringifyAsync(data);
                dynamic language = await Json.ToObjectAsync<dynamic>(jsonString);
                // Only a present LanguageList replaces the stored list: "en-us, de-de" becomes
                // ["en-us", "de-de"] after splitting on commas and trimming. The parsed object,
                // not the raw payload, is forwarded even when the list is absent.
                if(language["LanguageList"] != null)
                {
                    string[] lanData = Convert.ToString(language["LanguageList"]).Split(',');
                    _LanguageList.Clear();
                    foreach (var item in lanData)
                    {
                        _LanguageList.Add(item.Trim());
                    }
                }
                MainDataChange?.Invoke(topic, language);
            }
            else if(topic.ToString() == "Openvino/HandWave")
            {
                // Hand-wave and face-detection payloads pass through unchanged.
                MainDataChange?.Invoke(topic, data);
            }
            else if (topic.ToString() == "Openvino/Facedetection")
            {
                MainDataChange?.Invoke(topic, data);
            }
            else if(topic.ToString() == "Customize/Info")
            {
                string jsonString = await Json.StringifyAsync(data);
                dynamic version = await Json.ToObjectAsync<dynamic>(jsonString);
                // Only the part before the first comma is kept: an AppVersion of "2.1.0,beta" sets
                // VersionNumber to "2.1.0", and a value without commas is used whole.
                if (version["AppVersion"] != null)
                {
                    string[] verData = Convert.ToString(version["AppVersion"]).Split(',');
                    VersionNumber = verData[0];
                }
                // Forwarding depends on CustomizeTarget alone. A message that carries only
                // AppVersion updates VersionNumber without calling MainDataChange; when forwarding
                // happens, the raw payload is passed on.
                if (version["CustomizeTarget"] != null)
                {
                    MainDataChange?.Invoke(topic, data);
                }
            }
        }
        /// <summary>
        /// Access point for the single instance built by the static field below.
        /// </summary>
        public static MainPageViewModel CreateInstance
        {
            get { return MainViewModel; }
        }

        /// <summary>
        /// Built during the type's static initialization, which runs the constructor and its event
        /// subscriptions before any caller can get the instance.
        /// </summary>
        private static readonly MainPageViewModel MainViewModel = new MainPageViewModel();


        #endregion

        #region Method
        /// <summary>
        /// Returns the live list, not a copy; it stays empty until the first language message with
        /// a LanguageList arrives.
        /// </summary>
        public List<string> GetLanguages()
        {
            return _LanguageList;
        }

        /// <summary>
        /// Handler for the service's connection event; it stores the flag before calling
        /// OnPropertyChangedCode.
        /// </summary>
        private void Connetction(bool connectionSatus)
        {
            ConnectionStatus = connectionSatus;
            OnPropertyChangedCode();
        }
        /// <summary>
        /// Applies the embedded resource set first and the file resource for the same language
        /// second. A key present in both ends up with the file's value, and keys found only in the
        /// embedded set keep theirs. Any exception ends the switch silently and leaves the
        /// properties already set in place; an exception in the embedded step skips the file step
        /// entirely.
        /// </summary>
        public async override void ChangeLanguage(string language)
        {
            try
            {
                // The base name is the fixed prefix followed by the language argument, so that
                // argument must match an embedded resource name.
                ResourceManager rem = new ResourceManager("GamingCenterU.Resources." + language, Assembly.GetExecutingAssembly());
                ReflashUIString(rem);

                dynamic fileResource = await ThemesImageLoader.LoadLanguageResourceFromPath<object>(language, Assembly.GetExecutingAssembly());
                
                if (fileResource != null)
                {
                    ReflashUIString(fileResource);
                }
            }
            catch(Exception)
            {
            }
        }
        /// <summary>
        /// Overload for the file resource. Its type is resolved at runtime, and it must offer
        /// ContainsKey and a string-keyed indexer. Keys that are absent or mapped to null leave the
        /// matching property unchanged.
        /// </summary>
        private void ReflashUIString(dynamic resourceMap)
        {
            #region DTBString
            if (resourceMap != null)
            {
                if (resourceMap != null && resourceMap.ContainsKey("strLogoTitle"))
                {
                    strDigLogoTitle = resourceMap["strLogoTitle"]; ;
                }
                try
                {
                    Type t = this.GetType();
                    // Covers every public property that begins with "str", strDigLogoTitle
                    // included. A value that cannot convert to string throws inside the loop, and
                    // the catch then ends the pass with the remaining properties unchanged.
                    // GetProperties returns no fixed order, so which properties remain cannot be
                    // predicted.
                    foreach (PropertyInfo p in t.GetProperties().Where(n => n.Name.StartsWith("str")))
                    {
                        string dicValue = (resourceMap != null && resourceMap.ContainsKey(p.Name)) ? resourceMap[p.Name] : null;
                        if (dicValue != null)
                        {
                            p.SetValue(this, dicValue);
                        }
                    }
                }
                catch (Exception)
                {
                }
            }
            #endregion
        }

        /// <summary>
        /// Overload for embedded resources: GetString returns null for a name missing from the set,
        /// so absent keys keep the current text. The first GetString call is outside the inner try,
        /// so a missing resource set reaches the catch in ChangeLanguage as an exception.
        /// </summary>
        private void ReflashUIString(ResourceManager resourceMap)
        {
            #region DTBString
            if (resourceMap != null)
            {
                string dic = resourceMap.GetString("strLogoTitle");
                if (dic != null) strDigLogoTitle = dic; ;
                try
                {
                    Type t = this.GetType();
                    foreach (PropertyInfo p in t.GetProperties().Where(n => n.Name.StartsWith("str")))
                    {
                        string dicValue = (resourceMap != null) ? resourceMap.GetString(p.Name) : null;
                        if (dicValue != null)
                        {
                            p.SetValue(this, dicValue);
                        }
                    }
                }
                catch (Exception)
                {
                }
            }
            #endregion
        }

        /// <summary>
        /// Forwards to the service's Disconnect; the event subscriptions made in the constructor
        /// stay attached.
        /// </summary>
        public void MqttDisconncet()
        {
            if (mQTTDatsService != null) mQTTDatsService.Disconnect();
        }

        public void SaveSetting(String command, Object value)
        {
            try
            {
            }
            catch
            {
            }
        }

        /// <summary>
        /// Sends each command in list order through SendTopicToServer with save set to true. If the
        /// lock cannot be taken within 800 ms, that command is skipped, not retried, and the loop
        /// moves on. Because the method is async void, the caller gets control back at the first
        /// await and cannot observe completion.
        /// </summary>
        public async void SendNumbersTopicToServer(List<Command> cmdList)
        {
            foreach (var cmdItem in cmdList)
            {
                if(await _CommandLock.WaitAsync(800))
                {
                    try
                    {
                        // Polls every 300 ms while another send keeps the flag cleared. This wait
                        // has no upper bound, and the lock stays held during it.
                        while(!_CommadStatus)
                        {
                            await Task.Delay(TimeSpan.FromMilliseconds(300));
                        }
                        Command cmd = cmdItem;
                        // SendTopicToServer contains no await, so it runs through its finally
                        // before returning, and the flag is already set again when the lock is
                        // released.
                        SendTopicToServer(cmd.key, cmd.value, true);
                    }
                    finally
                    {
                        _CommandLock.Release();
                    }
                }
            }
        }
        /// <summary>
        /// Publishes one topic through the service and passes save through unchanged. Exceptions
        /// from PublishTopic are swallowed, so callers never see a failed publish.
        /// </summary>
        public async void SendTopicToServer(string topic, object data, bool save = true)
        {
            // Cleared before publishing and restored once the publish attempt has finished,
            // whether or not it succeeded.
            _CommadStatus = false;
            try
            {
                if(mQTTDatsService != null)
                {
                    mQTTDatsService.PublishTopic(topic, data, save);
                }
            }
            catch { }
            finally
            {
                _CommadStatus = true;
            }
        }
        #endregion
    }
}
