/*
 * Runs a Windows Forms notification-area icon whose menu opens a packaged companion app, switches
 * fan operating modes and exits. The constructor reads brand, language and feature flags from the
 * 64-bit HKLM registry view. It then loads menu labels from a resx file and a JSON file, builds
 * the menu, and subscribes to the messaging service and to display changes. Mode clicks only
 * publish commands; the icon and check marks change when Fan/Status or Tray/Status messages come
 * back through Service_DataChange. Exit tears down the service, tells the packaged app to exit
 * over an app service connection and ends the message loop.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Resources;
using System.Runtime.InteropServices.WindowsRuntime;
using System.Threading.Tasks;
using System.Windows.Forms;
using UWP_Refactor.DataService;
using UWP_Refactor.Helpers;
using Windows.ApplicationModel;
using Windows.ApplicationModel.AppService;
using Windows.Foundation.Collections;
using Windows.Management.Deployment;
using WDI = Windows.ApplicationModel;
using Windows.ApplicationModel.Core;
using Microsoft.Win32;
using SystrayComponent.Models;
using UWP_Refactor.Models;

namespace SystrayComponent
{
    using SystrayComponent.Helpers;
    using SystrayComponent.Properties;

    partial class SystrayApplicationContext : ApplicationContext
    {
        /// <summary>
        /// Created on first use by SendToUWP and reused by every later call, so the package lookup
        /// and the open happen once per instance.
        /// </summary>
        private AppServiceConnection connection;
        /// <summary>
        /// Null until InitSystray runs and again after Exit; the event handlers test it before
        /// touching the icon.
        /// </summary>
        private NotifyIcon notifyIcon = null;
        /// <summary>
        /// Set true from the registry ItemSupport value or a later Customize/SupportInfo message,
        /// and never set back to false. The menu is built only once, so a later true changes the
        /// turbo item's check mark and caption but does not add the item to the menu.
        /// </summary>
        private bool bTurboModeSupport = false;
        /// <summary>
        /// Read only from the registry, before the menu is built; it picks the commercial layout in
        /// InitSystray and the matching captions in LoadJsonLanguage.
        /// </summary>
        private bool bIsProjectIdCommercial = false;
        private ContextMenu contextMenu;
        private MenuItem openMenuItem;
        private MenuItem modeMenuItem;
        private MenuItem gamingModeItem;
        private MenuItem officeModeItem;
        private MenuItem turboModeItem;
        private MenuItem customModeItem;
        private MenuItem exitMenuItem;
        /// <summary>
        /// Static, so every instance shares it; OpenApp holds it for the length of one launch, so a
        /// double click and a menu click that arrive together start the app once.
        /// </summary>
        private static bool isRunning = false;

        Form1 configWindow = new Form1();
        /// <summary>
        /// Shared service instance taken from its static Instance; the constructor subscribes to
        /// its events, and Exit disposes it and drops this reference.
        /// </summary>
        UWP_Refactor.DataService.MQTTDatsService service = UWP_Refactor.DataService.MQTTDatsService.Instance;
        /// <summary>
        /// Holds the current label text; LoadResourceLanguage and LoadJsonLanguage write it, and
        /// InitSystray and LoadJsonLanguage copy it into menu items.
        /// </summary>
        MainModel mainModel = MainModel.CreateInstance;
        /// <summary>
        /// Brand read from the registry, left at STD when that read fails. It selects the menu
        /// layout, the icon set, the CYBELIO boost rule and the Zenvalio_LC label keys.
        /// </summary>
        CustomizeNumber m_customid = CustomizeNumber.STD;
        /// <summary>
        /// Language tag used to build the resx and JSON file names; replaced from the registry at
        /// start and by Languages/Control messages.
        /// </summary>
        string m_sLang = "en-us";
        /// <summary>
        /// Last fan status object; each Fan/Status message replaces it whole. Its OperatingMode
        /// picks the first icon in InitSystray.
        /// </summary>
        MyRamFan1p5 MyRamFan1p5 = new MyRamFan1p5();
        /// <summary>
        /// Last known mode code. It is only overwritten with non-null modes, so the display-change
        /// redraw always has a value to pass to GetTrayIcon.
        /// </summary>
        string m_OperatingMode = "0";
        /// <summary>
        /// Keys that LoadJsonLanguage looks up in the JSON file; each one also needs a branch in
        /// its if chain, or its translation is read and then dropped.
        /// </summary>
        List<string> LanguageKey = new List<string>() {
            "strTrayLaunch",
            "strTrayLaunchControlCenter",
            "strTrayOperatingModes",
            "strTrayGamingMode",
            "strTrayOfficeMode",
            "strTrayBalanceMode",
            "strTray20dbMode",
            "strTrayBasicMode",
            "strTraySilentMode",
            "strTrayTurboMode",
            "strTrayCustomMode",
            "strTrayExit"
        };

        /// <summary>
        /// Order matters here. LoadRegistry runs first because the brand and language it reads
        /// choose the label files and the menu layout. The resx labels must be in mainModel before
        /// InitSystray copies them into the new menu items. Events are subscribed last, after
        /// notifyIcon exists.
        /// </summary>
        public SystrayApplicationContext()
        {
            // log
            StorageExtensions.WriteLog("SystrayComponent", "SystrayApplicationContext start");

            LoadRegistry();

            LoadResourceLanguage(m_sLang);
            // Runs after the resx load, so any key found in the JSON overrides the resx text. It
            // is async void, so the constructor does not wait for it; once its file is read, it
            // sets the menu item captions itself.
            LoadJsonLanguage(m_sLang); 

            InitSystray();

            // Listen for events
            service.DataChange += Service_DataChange;
            service.ClientConnectionEvent += Service_ClientConnectionEvent;
            // Lets the icon be reassigned whenever the display settings change.
            Microsoft.Win32.SystemEvents.DisplaySettingsChanged += new EventHandler(SystemEvents_DisplaySettingsChanged);
        }

        private void SystemEvents_DisplaySettingsChanged(object sender, EventArgs e)
        {
            if (notifyIcon != null)
            {
                // Pauses the calling thread for one second, then reassigns the icon from
                // m_OperatingMode. That field tracks both Fan/Status and Tray/Status, unlike the
                // cached fan status object.
                System.Threading.Thread.Sleep(1000);
                notifyIcon.Icon = GetTrayIcon(m_OperatingMode);
                LogCtrl.TraceMessageProgramData("SystemEvents_DisplaySettingsChanged m_OperatingMode: " + m_OperatingMode.ToString());
            }
        }

        /// <summary>
        /// Builds the menu once, from the registry flags and the brand. The commercial layout has
        /// no custom or turbo item. BRATEVEL puts the mode items at the top level. The Veldarex
        /// brands have no custom item. All other brands nest office, gaming, optional turbo and
        /// custom under the modes submenu.
        /// </summary>
        private void InitSystray()
        {
            contextMenu = new ContextMenu();
            modeMenuItem = new MenuItem(mainModel.strTrayOperatingModes);
            // Turbo and exit items are created in every layout. Turbo is added to the menu only in
            // the non-commercial layouts, and only if bTurboModeSupport is already true at this
            // point.
            turboModeItem = new MenuItem(mainModel.strTrayTurboMode, new EventHandler(TurboMode));
            exitMenuItem = new MenuItem(mainModel.strTrayExit, new EventHandler(Exit));
            if (bIsProjectIdCommercial)
            {
                // Commercial layout: open item, a modes submenu with office then gaming, then
                // exit. customModeItem is not created on this path, so it stays null for this
                // layout.
                openMenuItem = new MenuItem(mainModel.strTrayLaunchControlCenter, new EventHandler(OpenApp));
                // SOLRELOR relabels the same two handlers, with gaming using the basic label and
                // office the silent label; other commercial brands use the balance and 20 dB
                // labels. LoadJsonLanguage repeats this choice when it relabels.
                if (m_customid == CustomizeNumber.SOLRELOR)
                {
                    gamingModeItem = new MenuItem(mainModel.strTrayBasicMode, new EventHandler(GamingMode));
                    officeModeItem = new MenuItem(mainModel.strTraySilentMode, new EventHandler(OfficeMode));
                }
                else
                {
                    gamingModeItem = new MenuItem(mainModel.strTrayBalanceMode, new EventHandler(GamingMode));
                    officeModeItem = new MenuItem(mainModel.strTray20dbMode, new EventHandler(OfficeMode));
                }
                contextMenu.MenuItems.Add(openMenuItem);
                contextMenu.MenuItems.Add(modeMenuItem);
                modeMenuItem.MenuItems.Add(officeModeItem);
                modeMenuItem.MenuItems.Add(gamingModeItem);
            }
            else
            {
                openMenuItem = new MenuItem(mainModel.strTrayLaunch, new EventHandler(OpenApp));
                gamingModeItem = new MenuItem(mainModel.strTrayGamingMode, new EventHandler(GamingMode));
                officeModeItem = new MenuItem(mainModel.strTrayOfficeMode, new EventHandler(OfficeMode));
                customModeItem = new MenuItem(mainModel.strTrayCustomMode, new EventHandler(CustomMode));
                // Makes Launch the bold default item; only the non-commercial layout sets this.
                openMenuItem.DefaultItem = true;

                // BRATEVEL puts every mode item at the top level, in the order office, gaming,
                // optional turbo, custom.
                if (m_customid == CustomizeNumber.BRATEVEL)
                {
                    contextMenu.MenuItems.Add(openMenuItem);
                    contextMenu.MenuItems.Add(officeModeItem);
                    contextMenu.MenuItems.Add(gamingModeItem);
                    if (bTurboModeSupport)
                    {
                        contextMenu.MenuItems.Add(turboModeItem);
                    }
                    contextMenu.MenuItems.Add(customModeItem);
                }
                else if (m_customid == CustomizeNumber.Veldarex || m_customid == CustomizeNumber.Veldarex_lorlevio)
                {
                    // Veldarex brands get a submenu with office, gaming and optional turbo;
                    // customModeItem is created but never added, so its check mark changes without
                    // being shown.
                    contextMenu.MenuItems.Add(openMenuItem);
                    contextMenu.MenuItems.Add(modeMenuItem);
                    modeMenuItem.MenuItems.Add(officeModeItem);
                    modeMenuItem.MenuItems.Add(gamingModeItem);
                    if (bTurboModeSupport)
                    {
                        modeMenuItem.MenuItems.Add(turboModeItem);
                    }
                }
                else
                {
                    // Layout for every other brand, STD included.
                    contextMenu.MenuItems.Add(openMenuItem);
                    contextMenu.MenuItems.Add(modeMenuItem);
                    modeMenuItem.MenuItems.Add(officeModeItem);
                    modeMenuItem.MenuItems.Add(gamingModeItem);
                    if (bTurboModeSupport)
                    {
                        modeMenuItem.MenuItems.Add(turboModeItem);
                    }
                    modeMenuItem.MenuItems.Add(customModeItem);
                }
            }

            // Exit is the last entry in every layout.
            contextMenu.MenuItems.Add(exitMenuItem);

            notifyIcon = new NotifyIcon();
            // A double click does the same as the open menu item and shares its isRunning guard.
            notifyIcon.DoubleClick += OpenApp;

            // The first icon comes from the freshly constructed fan status object, before any
            // Fan/Status message arrives; if its OperatingMode is null, GetTrayIcon gives the
            // brand's fallback icon.
            notifyIcon.Icon = GetTrayIcon(MyRamFan1p5.OperatingMode);
            notifyIcon.ContextMenu = contextMenu;
            // Visible is set last, so the icon appears only once its image and menu are in place.
            notifyIcon.Visible = true;
        }

        /// <summary>
        /// On a new connection, asks for the support flags and the current fan status in one batch;
        /// nothing is sent when the connection drops.
        /// </summary>
        private void Service_ClientConnectionEvent(bool connection)
        {
            LogCtrl.TraceMessageProgramData("--------------------------------Service_ClientConnectionEvent");
            if (connection)
            {
                List<Command> list = new List<Command>();
                list.Add(new Command() { key = "Customize/SupportControl", value = new { Command = "GETSUPPORT" } });
                list.Add(new Command() { key = "Fan/Control", value = new { Command = "GETSTATUS" } });
                service.SendNumbersTopicToServer(list);
            }
        }

        /// <summary>
        /// Dispatches incoming topics. Each case serializes the payload and parses it back, which
        /// turns whatever object the service delivered into a dynamic or typed model. Each case
        /// catches its own exceptions, and unknown topics fall to default and are ignored.
        /// </summary>
        private async void Service_DataChange(object topic, object data)
        {
            switch (topic as string)
            {
                case "KeyboardManager/EnableStatus":
                    try
                    {
                        // The keyboard manager engine starts only when Enable converts to true; a
                        // false value does nothing here.
                        var cmdModel = await Json.ToObjectAsync<dynamic>(await Json.StringifyAsync(data));
                        if (Convert.ToBoolean(cmdModel.Enable))
                        {
                            System.Threading.Thread.Sleep(200);     //System slower, need time to wait previous message clear.
                            // Builds the engine path from this assembly's folder. For an assembly
                            // at X\Tray\a.dll, the text up to the last backslash plus "\..\" gives
                            // X\Tray\..\, and the combine appends Win32 and the executable name,
                            // which resolves to X\Win32.
                            var path = System.Reflection.Assembly.GetExecutingAssembly().Location;
                            int lastSpaceIndex = path.LastIndexOf("\\");
                            string aPPPath = path.Substring(0, lastSpaceIndex) + "\\..\\";
                            var KeyboardManagerPath = System.IO.Path.Combine(aPPPath, "Win32", "PowerToys.KeyboardManagerEngine.exe");
                            // Process.Start throws if the file is not there; that error and any
                            // parse error end in the empty catch below, with nothing logged.
                            System.Diagnostics.Process.Start(KeyboardManagerPath);
                        }
                    }
                    catch (Exception e)
                    {
                    }

                    break;
                case "Fan/Status":
                    try
                    {
                        Console.WriteLine("MqttData  {0} {1}", topic, data);
                        // Replaces the whole cached status object with the parsed message.
                        MyRamFan1p5 = await Json.ToObjectAsync<MyRamFan1p5>(await Json.StringifyAsync(data));

                        // A null mode leaves m_OperatingMode at its last value, so a later display
                        // change still redraws a mode icon.
                        if (MyRamFan1p5.OperatingMode != null)
                        {
                            m_OperatingMode = MyRamFan1p5.OperatingMode;
                        }

                        if (notifyIcon != null)
                        {
                            // For CYBELIO, boost "1" shows the mode "2" icon whatever the mode is,
                            // and boost "0" lets the icon follow the mode. Any other boost value
                            // leaves the icon unchanged; unlike Tray/Status, a missing boost is
                            // not read as "0" here. Example: boost "1" with mode "0" calls
                            // GetTrayIcon("2").
                            if (m_customid == CustomizeNumber.CYBELIO)
                            {
                                if (MyRamFan1p5.FanBoostEnable == "1")
                                {
                                    notifyIcon.Icon = GetTrayIcon("2");
                                }
                                else if (MyRamFan1p5.FanBoostEnable == "0")
                                {
                                    if (MyRamFan1p5.OperatingMode == "0")
                                    {
                                        notifyIcon.Icon = GetTrayIcon("0");
                                    }
                                    else if (MyRamFan1p5.OperatingMode == "1")
                                    {
                                        notifyIcon.Icon = GetTrayIcon("1");
                                    }
                                    else if (MyRamFan1p5.OperatingMode == "2")
                                    {
                                        notifyIcon.Icon = GetTrayIcon("2");
                                    }
                                    else if (MyRamFan1p5.OperatingMode == "3")
                                    {
                                        notifyIcon.Icon = GetTrayIcon("3");
                                    }
                                }
                            }
                            else
                            {
                                // Other brands change the icon only for "0" to "3"; any other
                                // mode, null included, keeps the current icon, even though
                                // GetTrayIcon would give a fallback for it.
                                if (MyRamFan1p5.OperatingMode == "0")
                                {
                                    notifyIcon.Icon = GetTrayIcon("0");
                                }
                                else if (MyRamFan1p5.OperatingMode == "1")
                                {
                                    notifyIcon.Icon = GetTrayIcon("1");
                                }
                                else if (MyRamFan1p5.OperatingMode == "2")
                                {
                                    notifyIcon.Icon = GetTrayIcon("2");
                                }
                                else if (MyRamFan1p5.OperatingMode == "3")
                                {
                                    notifyIcon.Icon = GetTrayIcon("3");
                                }
                            }
                        }
                        StorageExtensions.WriteLog("SystrayComponent", "Service_DataChange Fan/Status, OperatingMode: " + MyRamFan1p5.OperatingMode);
                        // Check marks follow the raw mode in the message; a null or unmapped mode
                        // leaves them as they are.
                        UpdateItemStatus(MyRamFan1p5.OperatingMode);
                    }
                    catch (Exception e)
                    {
                        LogCtrl.TraceMessageProgramData("Update to UI error --> " + e.Message);
                    }

                    break;
                case "Tray/Status":
                    try
                    {
                        Console.WriteLine("MqttData  {0} {1}", topic, data);
                        var cmdModel = await Json.ToObjectAsync<dynamic>(await Json.StringifyAsync(data));

                        if (cmdModel.OperatingMode != null)     //Special biosId will set "OperatingMode = null"
                        {
                            // Convert.ToString turns the dynamic value, whether a number or a
                            // string, into text, so the "0" to "3" comparisons work for either.
                            string m_tempOperatingMode = Convert.ToString(cmdModel.OperatingMode);
                            // Starts at "0" so that a missing FanBoostEnable is read as boost off.
                            // With boost off, CYBELIO picks its icon from the operating mode like
                            // every other brand.
                            string m_tempFanBoostEnable = "0";

                            if (cmdModel.FanBoostEnable != null)     //Special biosId will set "FanBoostEnable = null"
                            {
                                m_tempFanBoostEnable = Convert.ToString(cmdModel.FanBoostEnable);
                            }

                            if (m_tempOperatingMode != null)
                            {
                                // Unlike Fan/Status, this case does not replace the cached fan
                                // status object; only m_OperatingMode, the icon and the check
                                // marks change.
                                m_OperatingMode = m_tempOperatingMode;
                            }

                            if (notifyIcon != null)
                            {
                                if (m_customid == CustomizeNumber.CYBELIO)
                                {
                                    // On CYBELIO an active fan boost always shows the mode "2"
                                    // icon, whatever the operating mode is. Mode values outside
                                    // "0" to "3" leave the icon unchanged.
                                    if (m_tempFanBoostEnable == "1")
                                    {
                                        notifyIcon.Icon = GetTrayIcon("2");
                                    }
                                    else if (m_tempFanBoostEnable == "0")
                                    {
                                        if (m_tempOperatingMode == "0")
                                        {
                                            notifyIcon.Icon = GetTrayIcon("0");
                                        }
                                        else if (m_tempOperatingMode == "1")
                                        {
                                            notifyIcon.Icon = GetTrayIcon("1");
                                        }
                                        else if (m_tempOperatingMode == "2")
                                        {
                                            notifyIcon.Icon = GetTrayIcon("2");
                                        }
                                        else if (m_tempOperatingMode == "3")
                                        {
                                            notifyIcon.Icon = GetTrayIcon("3");
                                        }
                                    }
                                }
                                else
                                {
                                    // Same mapping as in Fan/Status for non-CYBELIO brands: only
                                    // "0" to "3" change the icon.
                                    if (m_tempOperatingMode == "0")
                                    {
                                        notifyIcon.Icon = GetTrayIcon("0");
                                    }
                                    else if (m_tempOperatingMode == "1")
                                    {
                                        notifyIcon.Icon = GetTrayIcon("1");
                                    }
                                    else if (m_tempOperatingMode == "2")
                                    {
                                        notifyIcon.Icon = GetTrayIcon("2");
                                    }
                                    else if (m_tempOperatingMode == "3")
                                    {
                                        notifyIcon.Icon = GetTrayIcon("3");
                                    }
                                }
                            }

                            StorageExtensions.WriteLog("SystrayComponent", "Service_DataChange Tray/Status, OperatingMode: " + m_tempOperatingMode);
                            // Runs whenever OperatingMode was present, CYBELIO with boost on
                            // included. The check mark then follows the mode, not the icon: mode
                            // "1" with boost "1" checks gaming while the icon shows mode "2".
                            UpdateItemStatus(m_tempOperatingMode);
                        }
                    }
                    catch (Exception e)
                    {
                        LogCtrl.TraceMessageProgramData("Update to UI error --> " + e.Message);
                    }

                    break;
                case "Customize/SupportInfo":
                    try
                    {
                        var cmdModel = await Json.ToObjectAsync<dynamic>(await Json.StringifyAsync(data));

                        // Only a value equal to 1 turns turbo support on; 0 or an absent value
                        // leaves the current flag, so a true read from the registry is never
                        // cleared here.
                        if (cmdModel.TurboModeSupport != null)
                        {
                            if (Convert.ToInt32(cmdModel.TurboModeSupport) == 1)
                            {
                                bTurboModeSupport = true;
                            }
                        }

                    }
                    catch (Exception e)
                    {
                        LogCtrl.TraceMessageProgramData("Update to UI error --> " + e.Message);
                    }

                    break;
                case "Languages/Control":
                    try
                    {
                        var cmdModel = await Json.ToObjectAsync<dynamic>(await Json.StringifyAsync(data));

                        if (cmdModel.Language != null)
                        {
                            // A new language reloads both label sources. LoadResourceLanguage only
                            // updates mainModel, and the menu captions change through
                            // LoadJsonLanguage, so if the JSON file is absent the items keep their
                            // old captions.
                            m_sLang = Convert.ToString(cmdModel.Language);
                            LoadResourceLanguage(m_sLang);
                            LoadJsonLanguage(m_sLang);
                        }
                    }
                    catch (Exception e)
                    {
                        LogCtrl.TraceMessageProgramData("Update to UI error --> " + e.Message);
                    }

                    break;
                default:
                    break;
            }
        }

        /// <summary>
        /// Maps a mode code and the brand from the registry to a tray icon. "3" and any other
        /// value, including null, share the brand's fallback icon. The Zenvalio brands use one icon
        /// for every mode. With m_customid STD or an unlisted brand, the final generic set is used.
        /// </summary>
        private Icon GetTrayIcon(string mode = null)
        {
            // Each brand branch has the same shape: "0" office, "1" gaming, "2" turbo, and "3" or
            // any other value a fallback. A new brand needs its own branch before the final else,
            // or it gets the generic set.
            if (m_customid == CustomizeNumber.BRIRATIX)
            {
                if (mode == "0")
                {
                    return Resources.tray_icon_office_mode_BRIRATIX;
                }
                else if (mode == "1")
                {
                    return Resources.tray_icon_gaming_mode_BRIRATIX;
                }
                else if (mode == "2")
                {
                    return Resources.tray_icon_turbo_mode_BRIRATIX;
                }
                else if (mode == "3")
                {
                    return Resources.controlcenter_BRIRATIX;
                }
                else
                {
                    return Resources.controlcenter_BRIRATIX;
                }
            }
            else if (m_customid == CustomizeNumber.Monster || m_customid == CustomizeNumber.Monster_GR || m_customid == CustomizeNumber.Monster_GX)
            {
                if (mode == "0")
                {
                    return Resources.tray_icon_office_mode_Monster;
                }
                else if (mode == "1")
                {
                    return Resources.tray_icon_gaming_mode_Monster;
                }
                else if (mode == "2")
                {
                    return Resources.tray_icon_turbo_mode_Monster;
                }
                else if (mode == "3")
                {
                    return Resources.controlcenter_Monster;
                }
                else
                {
                    return Resources.controlcenter_Monster;
                }
            }
            else if (m_customid == CustomizeNumber.Zenvalio || m_customid == CustomizeNumber.Zenvalio_LC)
            {
                // Zenvalio and Zenvalio_LC return one icon for every mode; Zenvalio_Z is a
                // separate branch with per-mode icons.
                if (mode == "0")
                {
                    return Resources.controlcenter_Zenvalio;
                }
                else if (mode == "1")
                {
                    return Resources.controlcenter_Zenvalio;
                }
                else if (mode == "2")
                {
                    return Resources.controlcenter_Zenvalio;
                }
                else if (mode == "3")
                {
                    return Resources.controlcenter_Zenvalio;
                }
                else
                {
                    return Resources.controlcenter_Zenvalio;
                }
            }
            else if (m_customid == CustomizeNumber.Zenvalio_Z)
            {
                if (mode == "0")
                {
                    return Resources.tray_icon_office_mode_zenvalio_z;
                }
                else if (mode == "1")
                {
                    return Resources.tray_icon_gaming_mode_zenvalio_z;
                }
                else if (mode == "2")
                {
                    return Resources.tray_icon_turbo_mode_zenvalio_z;
                }
                else if (mode == "3")
                {
                    return Resources.controlcenter_Zenvalio_z;
                }
                else
                {
                    return Resources.controlcenter_Zenvalio_z;
                }
            }
            else if (m_customid == CustomizeNumber.Welvolin)
            {
                if (mode == "0")
                {
                    return Resources.tray_icon_office_mode_MR;
                }
                else if (mode == "1")
                {
                    return Resources.tray_icon_gaming_mode_MR;
                }
                else if (mode == "2")
                {
                    return Resources.tray_icon_turbo_mode_MR;
                }
                else if (mode == "3")
                {
                    return Resources.controlcenter_MR;
                }
                else
                {
                    return Resources.controlcenter_MR;
                }
            }
            else if (m_customid == CustomizeNumber.Elsavia)
            {
                if (mode == "0")
                {
                    return Resources.tray_icon_office_mode_Elsavia;
                }
                else if (mode == "1")
                {
                    return Resources.tray_icon_gaming_mode_Elsavia;
                }
                else if (mode == "2")
                {
                    return Resources.tray_icon_turbo_mode_Elsavia;
                }
                else if (mode == "3")
                {
                    return Resources.controlcenter_Elsavia;
                }
                else
                {
                    return Resources.controlcenter_Elsavia;
                }
            }
            else if (m_customid == CustomizeNumber.Cyberex)
            {
                if (mode == "0")
                {
                    return Resources.tray_icon_office_mode_Cyberex;
                }
                else if (mode == "1")
                {
                    return Resources.tray_icon_gaming_mode_Cyberex;
                }
                else if (mode == "2")
                {
                    return Resources.tray_icon_turbo_mode_Cyberex;
                }
                else if (mode == "3")
                {
                    return Resources.controlcenter_Cyberex;
                }
                else
                {
                    return Resources.controlcenter_Cyberex;
                }
            }
            else if (m_customid == CustomizeNumber.BRABEVIA)
            {
                if (mode == "0")
                {
                    return Resources.tray_icon_office_mode_BRABEVIA;
                }
                else if (mode == "1")
                {
                    return Resources.tray_icon_gaming_mode_BRABEVIA;
                }
                else if (mode == "2")
                {
                    return Resources.tray_icon_turbo_mode_BRABEVIA;
                }
                else if (mode == "3")
                {
                    return Resources.controlcenter_BRABEVIA;
                }
                else
                {
                    return Resources.controlcenter_BRABEVIA;
                }
            }
            else if (m_customid == CustomizeNumber.TorveDex)
            {
                if (mode == "0")
                {
                    return Resources.tray_icon_office_mode_TorveDex;
                }
                else if (mode == "1")
                {
                    return Resources.tray_icon_gaming_mode_TorveDex;
                }
                else if (mode == "2")
                {
                    return Resources.tray_icon_turbo_mode_TorveDex;
                }
                else if (mode == "3")
                {
                    return Resources.controlcenter_TorveDex;
                }
                else
                {
                    return Resources.controlcenter_TorveDex;
                }
            }
            else if (m_customid == CustomizeNumber.QUADATIX)
            {
                if (mode == "0")
                {
                    return Resources.tray_icon_office_mode_QUADATIX;
                }
                else if (mode == "1")
                {
                    return Resources.tray_icon_gaming_mode_QUADATIX;
                }
                else if (mode == "2")
                {
                    return Resources.tray_icon_turbo_mode_QUADATIX;
                }
                else if (mode == "3")
                {
                    return Resources.controlcenter_QUADATIX;
                }
                else
                {
                    return Resources.controlcenter_QUADATIX;
                }
            }
            else if (m_customid == CustomizeNumber.TorvoMex)
            {
                if (mode == "0")
                {
                    return Resources.tray_icon_office_mode_TorvoMex;
                }
                else if (mode == "1")
                {
                    return Resources.tray_icon_gaming_mode_TorvoMex;
                }
                else if (mode == "2")
                {
                    return Resources.tray_icon_turbo_mode_TorvoMex;
                }
                else if (mode == "3")
                {
                    return Resources.controlcenter_TorvoMex;
                }
                else
                {
                    return Resources.controlcenter_TorvoMex;
                }
            }
            else if (m_customid == CustomizeNumber.CYBELIO)
            {
                if (mode == "0")
                {
                    return Resources.tray_icon_office_mode_CYBELIO;
                }
                else if (mode == "1")
                {
                    return Resources.tray_icon_gaming_mode_CYBELIO;
                }
                else if (mode == "2")
                {
                    return Resources.tray_icon_turbo_mode_CYBELIO;
                }
                else if (mode == "3")
                {
                    return Resources.controlcenter_CYBELIO;
                }
                else
                {
                    return Resources.controlcenter_CYBELIO;
                }
            }
            else if (m_customid == CustomizeNumber.ZENDELIN)
            {
                if (mode == "0")
                {
                    return Resources.tray_icon_office_mode_ZENDELIN;
                }
                else if (mode == "1")
                {
                    return Resources.tray_icon_gaming_mode_ZENDELIN;
                }
                else if (mode == "2")
                {
                    return Resources.tray_icon_turbo_mode_ZENDELIN;
                }
                else if (mode == "3")
                {
                    return Resources.controlcenter_ZENDELIN;
                }
                else
                {
                    return Resources.controlcenter_ZENDELIN;
                }
            }
            else if (m_customid == CustomizeNumber.ZALNOREX)
            {
                // ZALNOREX uses its game icon for "1" and also as the fallback for "3" and any
                // other value.
                if (mode == "0")
                {
                    return Resources.tray_icon_office_mode_ZALNOREX;
                }
                else if (mode == "1")
                {
                    return Resources.tray_icon_game_mode_ZALNOREX;
                }
                else if (mode == "2")
                {
                    return Resources.tray_icon_turbo_mode_ZALNOREX;
                }
                else if (mode == "3")
                {
                    return Resources.tray_icon_game_mode_ZALNOREX;
                }
                else
                {
                    return Resources.tray_icon_game_mode_ZALNOREX;
                }
            }
            else if (m_customid == CustomizeNumber.Galmefen)
            {
                // Galmefen's fallback is a resource whose name does not carry the brand.
                if (mode == "0")
                {
                    return Resources.tray_icon_office_mode_Galmefen;
                }
                else if (mode == "1")
                {
                    return Resources.tray_icon_gaming_mode_Galmefen;
                }
                else if (mode == "2")
                {
                    return Resources.tray_icon_turbo_mode_Galmefen;
                }
                else if (mode == "3")
                {
                    return Resources.Tray_icon_A_mode;
                }
                else
                {
                    return Resources.Tray_icon_A_mode;
                }
            }
            else if (m_customid == CustomizeNumber.Calriria)
            {
                // Calriria's fallback is its own disable-mode icon.
                if (mode == "0")
                {
                    return Resources.tray_icon_office_mode_Calriria;
                }
                else if (mode == "1")
                {
                    return Resources.tray_icon_gaming_mode_Calriria;
                }
                else if (mode == "2")
                {
                    return Resources.tray_icon_turbo_mode_Calriria;
                }
                else if (mode == "3")
                {
                    return Resources.tray_icon_disable_mode_Calriria;
                }
                else
                {
                    return Resources.tray_icon_disable_mode_Calriria;
                }
            }
            else if (m_customid == CustomizeNumber.Bluechip)
            {
                // Bluechip shares the generic office, gaming and turbo icons with the final branch
                // and differs only in its fallback.
                if (mode == "0")
                {
                    return Resources.tray_icon_office_mode;
                }
                else if (mode == "1")
                {
                    return Resources.tray_icon_gaming_mode;
                }
                else if (mode == "2")
                {
                    return Resources.tray_icon_turbo_mode;
                }
                else if (mode == "3")
                {
                    return Resources.controlcenter_Bluechip;
                }
                else
                {
                    return Resources.controlcenter_Bluechip;
                }
            }
            else if (m_customid == CustomizeNumber.Zendefen)
            {
                if (mode == "0")
                {
                    return Resources.tray_icon_office_mode_Zendefen;
                }
                else if (mode == "1")
                {
                    return Resources.tray_icon_gaming_mode_Zendefen;
                }
                else if (mode == "2")
                {
                    return Resources.tray_icon_turbo_mode_Zendefen;
                }
                else if (mode == "3")
                {
                    return Resources.controlcenter_Zendefen;
                }
                else
                {
                    return Resources.controlcenter_Zendefen;
                }
            }
            else if (m_customid == CustomizeNumber.PC_Components)
            {
                // PC_Components and DAC use a gamingcenter resource as their fallback, as the
                // generic branch does.
                if (mode == "0")
                {
                    return Resources.tray_icon_office_pc_components;
                }
                else if (mode == "1")
                {
                    return Resources.tray_icon_gaming_pc_components;
                }
                else if (mode == "2")
                {
                    return Resources.tray_icon_turbo_pc_components;
                }
                else if (mode == "3")
                {
                    return Resources.gamingcenter_pc_components;
                }
                else
                {
                    return Resources.gamingcenter_pc_components;
                }
            }
            else if (m_customid == CustomizeNumber.Tera)
            {
                if (mode == "0")
                {
                    return Resources.tray_icon_office_mode_Tera;
                }
                else if (mode == "1")
                {
                    return Resources.tray_icon_gaming_mode_Tera;
                }
                else if (mode == "2")
                {
                    return Resources.tray_icon_turbo_mode_Tera;
                }
                else if (mode == "3")
                {
                    return Resources.controlcenter_Tera;
                }
                else
                {
                    return Resources.controlcenter_Tera;
                }
            }
            else if (m_customid == CustomizeNumber.DAC)
            {
                if (mode == "0")
                {
                    return Resources.tray_icon_office_mode_DAC;
                }
                else if (mode == "1")
                {
                    return Resources.tray_icon_gaming_mode_DAC;
                }
                else if (mode == "2")
                {
                    return Resources.tray_icon_turbo_mode_DAC;
                }
                else if (mode == "3")
                {
                    return Resources.gamingcenter_DAC;
                }
                else
                {
                    return Resources.gamingcenter_DAC;
                }
            }
            else
            {
                // Reached by STD and by every brand without a branch above, such as SOLRELOR,
                // BRATEVEL, Veldarex and Veldarex_lorlevio.
                if (mode == "0")
                {
                    return Resources.tray_icon_office_mode;
                }
                else if (mode == "1")
                {
                    return Resources.tray_icon_gaming_mode;
                }
                else if (mode == "2")
                {
                    return Resources.tray_icon_turbo_mode;
                }
                else if (mode == "3")
                {
                    return Resources.gamingcenter_STD;
                }
                else
                {
                    return Resources.gamingcenter_STD;
                }
            }
        }

        /// <summary>
        /// Checks exactly one mode item for "0" to "3" and leaves every mark unchanged for any
        /// other value, null included. The turbo item is touched only when bTurboModeSupport is
        /// true. customModeItem exists only in the non-commercial layout; in the commercial one,
        /// reading it throws after the gaming and office marks are set, and the catch logs it.
        /// </summary>
        public void UpdateItemStatus(string mode)
        {
            try
            {
                switch (mode)
                {
                    case "0":
                        gamingModeItem.Checked = false;
                        officeModeItem.Checked = true;
                        if (bTurboModeSupport)
                        {
                            turboModeItem.Checked = false;
                        }
                        customModeItem.Checked = false;
                        break;
                    case "1":
                        gamingModeItem.Checked = true;
                        officeModeItem.Checked = false;
                        if (bTurboModeSupport)
                        {
                            turboModeItem.Checked = false;
                        }
                        customModeItem.Checked = false;
                        break;
                    case "2":
                        gamingModeItem.Checked = false;
                        officeModeItem.Checked = false;
                        if (bTurboModeSupport)
                        {
                            turboModeItem.Checked = true;
                        }
                        customModeItem.Checked = false;
                        break;
                    case "3":
                        gamingModeItem.Checked = false;
                        officeModeItem.Checked = false;
                        if (bTurboModeSupport)
                        {
                            turboModeItem.Checked = false;
                        }
                        customModeItem.Checked = true;
                        break;
                    default:
                        break;
                }
            }
            catch (Exception e)
            {
                LogCtrl.TraceMessageProgramData(string.Format("UpdateItemStatus Failed {0}", e.ToString()));
            }
        }

        /// <summary>
        /// Reads the brand first, then the language, then the feature flags. If one step throws,
        /// the later steps are skipped and their fields keep their initial values, such as "en-us"
        /// and false.
        /// </summary>
        private void LoadRegistry()
        {
            try
            {
                m_customid = GetCustomId();
                m_sLang = GetAppLanguageName();
                UpdateItemSupport();
            }

            catch (System.Exception e)
            {
                LogCtrl.TraceMessageProgramData(e.ToString());
            }
        }

        /// <summary>
        /// Opens the 64-bit registry view explicitly, so a 32-bit process on 64-bit Windows reads
        /// the same key as a 64-bit one. The STD default applies when the key exists but has no
        /// CustomizeTarget value.
        /// </summary>
        private CustomizeNumber GetCustomId()
        {
            RegistryKey localMachineX64View = Microsoft.Win32.RegistryKey.OpenBaseKey(RegistryHive.LocalMachine, RegistryView.Registry64);
            RegistryKey hPlatform = localMachineX64View.OpenSubKey(@"SOFTWARE\OEM\GamingCenter2");
            return (CustomizeNumber)hPlatform?.GetValue("CustomizeTarget", (object)CustomizeNumber.STD);
        }

        /// <summary>
        /// When the subkey is absent, the ?. yields null and this returns null, not "en-us"; the
        /// default covers only a missing value under an existing key.
        /// </summary>
        private string GetAppLanguageName()
        {
            RegistryKey localMachineX64View = Microsoft.Win32.RegistryKey.OpenBaseKey(RegistryHive.LocalMachine, RegistryView.Registry64);
            RegistryKey subKey = localMachineX64View.OpenSubKey(@"SOFTWARE\OEM\GamingCenter2");
            return (string)subKey?.GetValue("Language", (object)"en-us");
        }

        /// <summary>
        /// Reads two 0/1 flags from the ItemSupport subkey. Convert.ToInt32 of null gives 0, so a
        /// missing subkey or value leaves both flags false, and only the value 1 sets a flag; 2,
        /// for example, does not.
        /// </summary>
        private void UpdateItemSupport()
        {
            RegistryKey localMachineX64View = Microsoft.Win32.RegistryKey.OpenBaseKey(RegistryHive.LocalMachine, RegistryView.Registry64);
            RegistryKey hPlatform = localMachineX64View.OpenSubKey(@"SOFTWARE\OEM\GamingCenter2\ItemSupport");
            if (Convert.ToInt32(hPlatform?.GetValue("TurboModeSupport", (object)0)) == 1)
            {
                bTurboModeSupport = true;
            }

            if (Convert.ToInt32(hPlatform?.GetValue("IsProjectIdCommercial", (object)0)) == 1)
            {
                bIsProjectIdCommercial = true;
            }
        }

        /// <summary>
        /// Launches the packaged app through explorer with a shell:AppsFolder target built from its
        /// app user model ID. The ID lookup and Process.Start run in a thread pool task, and the
        /// continuation that follows the await clears isRunning. Start failures are swallowed
        /// without logging.
        /// </summary>
        private async void OpenApp(object sender, EventArgs e)
        {
            StorageExtensions.WriteLog("SystrayComponent", "OpenApp");
            try
            {
                // Returns at once while another launch is in progress.
                if (isRunning)
                {
                    return;
                }

                isRunning = true;
                await Task.Run(async () =>
                {
                    // With no matching package the ID is an empty string, and a lookup error gives
                    // a fixed fallback text; explorer receives either one.
                    var aumid = await GetAppUserModelIdAsync();
                    var psi = new System.Diagnostics.ProcessStartInfo
                    {
                        FileName = "explorer.exe",
                        Arguments = @"shell:AppsFolder\" + aumid,
                        UseShellExecute = true
                    };

                    try
                    {
                        System.Diagnostics.Process.Start(psi);
                    }
                    catch (Exception ex)
                    {
                    }

                    return;
                });
                // Cleared only after the launch task finishes, so clicks that arrive during the
                // lookup are ignored.
                isRunning = false;
            }
            catch (Exception ex)
            {
            }
        }

        /// <summary>
        /// Sends a fixed content message through the shared app service connection.
        /// </summary>
        private async void SendToUWP(object sender, EventArgs e)
        {
            StorageExtensions.WriteLog("SystrayComponent", "SendToUWP");
            var message = new ValueSet
            {
                { "content", "Message from Systray Extension" },
            };
            await SendToUWP(message);
        }

        /// <summary>
        /// Opens a new Form1 on each call, separate from the configWindow field.
        /// </summary>
        private void OpenLegacy(object sender, EventArgs e)
        {
            StorageExtensions.WriteLog("SystrayComponent", "OpenLegacy");
            var parent = new Form1();
            parent.Show();
        }

        /// <summary>
        /// Only publishes the request on Fan/Control; the icon and check marks change when the
        /// resulting status message arrives, not here.
        /// </summary>
        private void GamingMode(object sender, EventArgs e)
        {
            service.PublishTopic("Fan/Control", new { Command = "OPERATING_GAMING_MODE" }, false);
        }

        /// <summary>
        /// Same pattern as GamingMode, with the office command.
        /// </summary>
        private void OfficeMode(object sender, EventArgs e)
        {
            service.PublishTopic("Fan/Control", new { Command = "OPERATING_OFFICE_MODE" }, false);
        }

        /// <summary>
        /// Same pattern as GamingMode, with the turbo command.
        /// </summary>
        private void TurboMode(object sender, EventArgs e)
        {
            service.PublishTopic("Fan/Control", new { Command = "OPERATING_TURBO_MODE" }, false);
        }

        /// <summary>
        /// Same pattern as GamingMode, with the custom command.
        /// </summary>
        private void CustomMode(object sender, EventArgs e)
        {
            service.PublishTopic("Fan/Control", new { Command = "OPERATING_CUSTOM_MODE" }, false);
        }

        /// <summary>
        /// Shuts down in order: disconnect and dispose the service so no more messages arrive, send
        /// "exit" to the packaged app, then hide and drop the icon. An exception at any step skips
        /// the rest, hiding the icon included, but the finally still calls ExitThreadCore.
        /// </summary>
        private async void Exit(object sender, EventArgs e)
        {
            StorageExtensions.WriteLog("SystrayComponent", "Exit");

            try
            {
                // Disconnect is attempted only on a connected service; Dispose runs either way.
                if (service.Connected)
                {
                    service.Disconnect();
                }

                service.Dispose();
                service = null;

                var message = new ValueSet
                {
                    { "exit", ""}
                };
                // If no earlier message opened the app service connection, this call opens it
                // first.
                await SendToUWP(message);

                // The icon is hidden before the reference is dropped; afterwards the null
                // notifyIcon makes the handlers skip icon updates.
                notifyIcon.Visible = false;
                notifyIcon = null;
            }
            catch (Exception ex)
            {
                LogCtrl.TraceMessageProgramData("Disconnect failed: " + ex?.ToString());
            }
            finally
            {
                this.ExitThreadCore();
            }
        }

        /// <summary>
        /// Adds nothing to the base call, which ends the message loop run for this context.
        /// </summary>
        protected override async void ExitThreadCore()
        {
            base.ExitThreadCore();
        }

        /// <summary>
        /// On first use, finds the package family name, opens a connection to
        /// SystrayExtensionService and subscribes to its close event. If opening fails, the status
        /// is shown in a message box and logged, and this message is not sent. Later calls reuse
        /// the stored connection.
        /// </summary>
        private async Task SendToUWP(ValueSet message)
        {
            if (connection == null)
            {
                connection = new AppServiceConnection();
                var packageFamilyName = await GetPackageFamilyNameAsync();
                connection.PackageFamilyName = packageFamilyName;
                connection.AppServiceName = "SystrayExtensionService";
                connection.ServiceClosed += Connection_ServiceClosed;
                var status = await connection.OpenAsync();

                if (status != AppServiceConnectionStatus.Success)
                {
                    MessageBox.Show($"Status: {status.ToString()}");
                    LogCtrl.TraceMessageProgramData($"Status: {status.ToString()}");
                    return;
                }
            }

            await connection.SendMessageAsync(message);
        }
        /// <summary>
        /// Lists main packages and returns the family name of the first one that contains the fixed
        /// marker, or an empty string if none does. It has no await, so it runs synchronously and
        /// returns a completed task. On any exception it returns a fixed fallback text, which
        /// SendToUWP then uses as the family name.
        /// </summary>
        public static async Task<string> GetPackageFamilyNameAsync()
        {
            try
            {
                string packageFamilyName = "";
                var pkg = new PackageManager().FindPackagesForUserWithPackageTypes("", PackageTypes.Main);
                foreach (var pkg2 in pkg)
                {
                    string id = pkg2.Id.FamilyName;
                    string name = pkg2.DisplayName;
                    if (id.Contains("ControlCenter3"))
                    {
                        packageFamilyName = id;
                        break;
                    }
                }
                return packageFamilyName;
            }
            catch
            {
                return "无法获取packageFamilyName";
            }

        }
        /// <summary>
        /// Searches packages the same way as GetPackageFamilyNameAsync, but reads the app list
        /// entries of each matching package. The outer loop does not stop at a match, so if several
        /// packages match, the last one's entry wins; with no match it returns an empty string.
        /// </summary>
        public static async Task<string> GetAppUserModelIdAsync()
        {
            try
            {
                string aumid = "";
                var pkg = new PackageManager().FindPackagesForUserWithPackageTypes("", PackageTypes.Main);
                foreach (var pkg2 in pkg)
                {
                    string id = pkg2.Id.FamilyName;
                    string name = pkg2.DisplayName;
                    if (id.Contains("ControlCenter3"))
                    {
                        IReadOnlyList<AppListEntry> apps = await pkg2.GetAppListEntriesAsync();
                        foreach (var app in apps)
                        {
                            aumid = GetAumidAsync(app);
                            // Only the first entry of a package is used.
                            break;
                        }
                    }
                }
                return aumid;
            }
            catch
            {
                return "无法获取AUMID";
            }


        }

        /// <summary>
        /// Synchronous despite its name; returns the entry's AppUserModelId, or a fixed fallback
        /// text if reading it throws.
        /// </summary>
        public static string GetAumidAsync(WDI.Core.AppListEntry app)
        {
            try
            {
                string aumid = app.AppUserModelId;
                return aumid;
            }
            catch
            {
                return "无法获取AUMID";
            }

        }

        /// <summary>
        /// Loads labels from the language's resx file in Resources_String under the startup path
        /// (zero levels up). A language that resolves outside that folder, such as one containing
        /// "..\", is logged and skipped, leaving the labels unchanged. A missing or unreadable file
        /// shows a message box. Only mainModel is filled here.
        /// </summary>
        private void LoadResourceLanguage(string language)
        {
            try
            {
                string ExePath = GetParentDirectoryPath(Application.StartupPath, 0);
                string FilePath = ExePath + "\\Resources_String\\" + language + ".resx";
                if (!IsPathInsideFolder(ExePath + "\\Resources_String", FilePath))
                {
                    LogCtrl.TraceMessageProgramData("LoadResourceLanguage invalid language: " + language);
                    return;
                }
                // GetString returns null for a key the file does not contain, so a missing key
                // clears that label.
                using (ResXResourceSet resXResourceSet = new ResXResourceSet(FilePath))
                {
                    mainModel.strTrayLaunch = resXResourceSet.GetString("strTrayLaunch");
                    mainModel.strTrayLaunchControlCenter = resXResourceSet.GetString("strTrayLaunchControlCenter");
                    mainModel.strTrayOperatingModes = resXResourceSet.GetString("strTrayOperatingModes");
                    mainModel.strTrayGamingMode = resXResourceSet.GetString("strTrayGamingMode");
                    mainModel.strTrayOfficeMode = resXResourceSet.GetString("strTrayOfficeMode");
                    mainModel.strTrayBalanceMode = resXResourceSet.GetString("strTrayBalanceMode");
                    mainModel.strTray20dbMode = resXResourceSet.GetString("strTray20dbMode");
                    mainModel.strTrayBasicMode = resXResourceSet.GetString("strTrayBasicMode");
                    mainModel.strTraySilentMode = resXResourceSet.GetString("strTraySilentMode");
                    mainModel.strTrayTurboMode = resXResourceSet.GetString("strTrayTurboMode");
                    mainModel.strTrayCustomMode = resXResourceSet.GetString("strTrayCustomMode");
                    mainModel.strTrayExit = resXResourceSet.GetString("strTrayExit");

                    // Zenvalio_LC replaces the gaming and turbo labels with their alternate
                    // resource keys.
                    if (m_customid == CustomizeNumber.Zenvalio_LC)
                    {
                        mainModel.strTrayGamingMode = resXResourceSet.GetString("strTrayGamingMode1");
                        mainModel.strTrayTurboMode = resXResourceSet.GetString("strTrayTurboMode1");
                    }
                }
            }
            catch (Exception e)
            {
                MessageBox.Show("Resources_String is not found. " + e.ToString());
            }
        }

        /// <summary>
        /// Overlays labels from the language's JSON file on top of the resx values, then copies the
        /// chosen labels into the menu items using the same layout rules as InitSystray. A missing
        /// file or a path outside Strings_Json gives null and changes nothing. Errors are logged.
        /// </summary>
        private async void LoadJsonLanguage(string language)
        {
            dynamic JsonLanguage = null;
            try
            {
                JsonLanguage = await LoadLanguageResourceFromPath<dynamic>(language, Assembly.GetExecutingAssembly());

                if (JsonLanguage != null)
                {
                    foreach (var s in LanguageKey)
                    {
                        // Null for a key the JSON does not contain, so that label keeps its resx
                        // text.
                        string transName = JsonLanguage.ContainsKey(s) ? JsonLanguage[s] : null;

                        if (transName != null)
                        {
                            if (s == "strTrayLaunch")
                            {
                                mainModel.strTrayLaunch = transName;
                            }
                            else if (s == "strTrayLaunchControlCenter")
                            {
                                mainModel.strTrayLaunchControlCenter = transName;
                            }
                            else if (s == "strTrayOperatingModes")
                            {
                                mainModel.strTrayOperatingModes = transName;
                            }
                            else if (s == "strTrayGamingMode")
                            {
                                mainModel.strTrayGamingMode = transName;
                            }
                            else if (s == "strTrayOfficeMode")
                            {
                                mainModel.strTrayOfficeMode = transName;
                            }
                            else if (s == "strTrayBalanceMode")
                            {
                                mainModel.strTrayBalanceMode = transName;
                            }
                            else if (s == "strTray20dbMode")
                            {
                                mainModel.strTray20dbMode = transName;
                            }
                            else if (s == "strTrayBasicMode")
                            {
                                mainModel.strTrayBasicMode = transName;
                            }
                            else if (s == "strTraySilentMode")
                            {
                                mainModel.strTraySilentMode = transName;
                            }
                            else if (s == "strTrayTurboMode")
                            {
                                mainModel.strTrayTurboMode = transName;
                            }
                            else if (s == "strTrayCustomMode")
                            {
                                mainModel.strTrayCustomMode = transName;
                            }
                            else if (s == "strTrayExit")
                            {
                                mainModel.strTrayExit = transName;
                            }
                        }
                    }

                    // The submenu caption is set in every layout, BRATEVEL included, where the
                    // submenu is not in the menu.
                    modeMenuItem.Text = mainModel.strTrayOperatingModes;
                    if (bIsProjectIdCommercial)
                    {
                        openMenuItem.Text = mainModel.strTrayLaunchControlCenter;
                        if (m_customid == CustomizeNumber.SOLRELOR)
                        {
                            gamingModeItem.Text = mainModel.strTrayBasicMode;
                            officeModeItem.Text = mainModel.strTraySilentMode;
                        }
                        else
                        {
                            gamingModeItem.Text = mainModel.strTrayBalanceMode;
                            officeModeItem.Text = mainModel.strTray20dbMode;
                        }
                    }
                    else
                    {
                        openMenuItem.Text = mainModel.strTrayLaunch;
                        gamingModeItem.Text = mainModel.strTrayGamingMode;
                        officeModeItem.Text = mainModel.strTrayOfficeMode;
                        // The turbo caption is refreshed only while turbo support is on; the
                        // custom caption is set for every non-commercial brand, even where that
                        // item is not shown.
                        if (bTurboModeSupport)
                        {
                            turboModeItem.Text = mainModel.strTrayTurboMode;
                        }
                        customModeItem.Text = mainModel.strTrayCustomMode;
                    }
                    exitMenuItem.Text = mainModel.strTrayExit;
                }
            }
            catch (Exception e)
            {
                LogCtrl.TraceMessageProgramData(e.ToString());
            }
        }

         /// <summary>
         /// Builds the language's JSON path in Strings_Json one level above the startup path; with
         /// startup path X\Tray and language "en-us", it reads X\Strings_Json\en-us.json. It
         /// returns default(T), which is null for dynamic, when the path leaves that folder or the
         /// file does not exist.
         /// </summary>
         static async Task<T> LoadLanguageResourceFromPath<T>(string language, Assembly assembly)
        {
            string ExePath = SystrayComponent.SystrayApplicationContext.GetParentDirectoryPath(Application.StartupPath, 1);
            string JsonPath1 = ExePath + "\\Strings_Json\\" + language + ".json";

            if (!IsPathInsideFolder(ExePath + "\\Strings_Json", JsonPath1))
            {
                return default(T);
            }

            if (File.Exists(JsonPath1))
            {
                return await Json.ToObjectAsync<T>(File.ReadAllText(JsonPath1));
            }

            return default(T);
        }

        /// <summary>
        /// Makes both paths absolute, gives the folder exactly one trailing separator, and tests
        /// for a case-insensitive prefix. Example: folder X\Strings_Json and file
        /// X\Strings_Json\..\a.json resolve to X\Strings_Json\ and X\a.json, so the result is
        /// false. The added separator also stops a sibling folder such as X\Strings_JsonOld from
        /// passing.
        /// </summary>
        private static bool IsPathInsideFolder(string folder, string filePath)
        {
            string baseFull = Path.GetFullPath(folder).TrimEnd(Path.DirectorySeparatorChar, Path.AltDirectorySeparatorChar) + Path.DirectorySeparatorChar;
            return Path.GetFullPath(filePath).StartsWith(baseFull, StringComparison.OrdinalIgnoreCase);
        }

        /// <summary>
        /// Climbs the given number of parent directories from folderPath. Zero levels returns the
        /// input unchanged, and reaching a root stops early and returns the root. Example:
        /// X\App\Tray with 1 gives X\App.
        /// </summary>
        public static string GetParentDirectoryPath(string folderPath, int levels)
        {
            string currentDirectory = folderPath;

            for (int i = 0; i < levels; i++)
            {
                if (Directory.GetParent(currentDirectory) != null)
                {
                    currentDirectory = Directory.GetParent(currentDirectory).FullName;
                }
                else
                {
                    return currentDirectory;
                }
            }

            return currentDirectory;
        }
    }
}
