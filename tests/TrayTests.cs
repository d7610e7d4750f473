/*
 * Drives the tray's application context end to end. Each test writes values under the OEM registry
 * key, starts a Tray on the shared STA UI thread, and then either clicks menu items or has an
 * M2Mqtt backend publish until the tray's private fields show the effect. Tray reads those fields
 * by reflection, closes the message boxes the context opens, and on disposal ends the message loop
 * and unhooks the context's handlers from its service. Dispose clears registry values and
 * disconnects clients so one test's state doesn't leak into the next.
 */
extern alias tray;

using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Text;
using System.Threading;
using System.Windows.Forms;
using Microsoft.Win32;
using uPLibrary.Networking.M2Mqtt;
using Windows.ApplicationModel;
using Windows.Management.Deployment;
using Xunit;
using MQTTDatsService = tray::UWP_Refactor.DataService.MQTTDatsService;
using Resources = tray::SystrayComponent.Properties.Resources;
using SystrayApplicationContext = tray::SystrayComponent.SystrayApplicationContext;

// The tray (002) as Program.Main runs it: the real SystrayApplicationContext in a WinForms message
// loop under Xvfb, its MQTTDatsService on the broker that the fixture runs, the backend played by
// an M2Mqtt client on a keyboard account. Registry values go to the fixture's MONO_REGISTRY_PATH.
[Collection("Broker")]
public class TrayTests : IDisposable
{
    /// <summary>
    /// The values StartTray writes here are the brand and item-support inputs the menu-layout cases
    /// vary.
    /// </summary>
    const string Key = @"SOFTWARE\OEM\GamingCenter2";
    /// <summary>
    /// Every started tray and backend is recorded so Dispose can end it even when an assertion
    /// fails partway through a test.
    /// </summary>
    readonly List<Tray> trays = new List<Tray>();
    readonly List<MqttClient> clients = new List<MqttClient>();

    /// <summary>
    /// Clearing at construction too means each test starts with no CustomizeTarget and no
    /// ItemSupport subtree.
    /// </summary>
    public TrayTests() { ClearRegistry(); }

    public void Dispose()
    {
        foreach (var t in trays) t.Dispose();
        // Only connected clients are disconnected, because a client is listed before Connect and
        // may have failed its login.
        foreach (var client in clients)
            if (client.IsConnected) client.Disconnect();
        ClearRegistry();
    }

    static void ClearRegistry()
    {
        using (var key = Registry.LocalMachine.CreateSubKey(Key))
        {
            // Passing false keeps both deletes quiet when the value or subtree is absent.
            key.DeleteValue("CustomizeTarget", false);
            key.DeleteSubKeyTree("ItemSupport", false);
        }
    }

    // Each tray runs in a message loop on one shared UI thread: Mono's WinForms ends a loop
    // (ExitThread) through the thread that started WinForms first. The test host's
    // Application.StartupPath is the SDK's testhost folder, which holds no Resources_String: the tray
    // then shows its modal "Resources_String is not found" box, which the test reads and closes, and
    // the menu items carry no text.
    static readonly BlockingCollection<Action> uiWork = StartUiThread();

    static BlockingCollection<Action> StartUiThread()
    {
        var work = new BlockingCollection<Action>();
        // Queued actions run strictly one after another, and a Tray's action stays inside
        // Application.Run until its loop ends, so a second Tray can start only after the first
        // one's loop has ended, which Dispose brings about.
        var thread = new Thread(() => { foreach (var action in work.GetConsumingEnumerable()) action(); }) { IsBackground = true };
        // WinForms forms and modal boxes need a single-threaded apartment.
        thread.SetApartmentState(ApartmentState.STA);
        thread.Start();
        return work;
    }

    sealed class Tray : IDisposable
    {
        /// <summary>
        /// Assigned on the UI thread; it stays null if the constructor throws, and Application.Run
        /// is then skipped.
        /// </summary>
        public SystrayApplicationContext Context;
        /// <summary>
        /// Texts of the boxes closed so far, in close order. It is locked because polling code
        /// reads it while CloseBoxes adds to it.
        /// </summary>
        public readonly List<string> Boxes = new List<string>();
        /// <summary>
        /// Set once Application.Run returns, or at once when construction failed; Dispose and the
        /// Exit test wait on it.
        /// </summary>
        public readonly ManualResetEventSlim Ended = new ManualResetEventSlim();
        SynchronizationContext ui;

        public Tray()
        {
            var uiReady = new ManualResetEventSlim();
            var ready = new ManualResetEventSlim();
            Exception error = null;
            uiWork.Add(() =>
            {
                // ui is assigned before the constructor runs, so OnUiThread can post work even
                // while construction is held up by a modal box.
                SynchronizationContext.SetSynchronizationContext(ui = new WindowsFormsSynchronizationContext());
                uiReady.Set();
                try { Context = new SystrayApplicationContext(); }
                catch (Exception e) { error = e; }
                ready.Set();
                if (Context != null) Application.Run(Context);
                Ended.Set();
            });
            // While waiting, each poll closes open message boxes; otherwise the constructor's
            // modal not-found box would block it and ready would never be set. Both timeouts are
            // 20 s.
            Assert.True(uiReady.Wait(20000) && BrokerFixture.Wait(() => { CloseBoxes(); return ready.IsSet; }, 20000), "the tray did not start");
            // A constructor exception is caught on the UI thread and checked here on the test
            // thread.
            Assert.Null(error);
        }

        public void CloseBoxes()
        {
            // Mono's box form is matched by its type name, and the open forms are copied before
            // the loop so the live collection isn't iterated.
            foreach (Form box in Application.OpenForms.Cast<Form>().Where(f => f.GetType().Name == "MessageBoxForm").ToList())
            {
                // The text is read from the box's private msgbox_text field.
                lock (Boxes) Boxes.Add((string)box.GetType().GetField("msgbox_text", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(box));
                // BeginInvoke queues Close onto the box's own thread rather than closing it from
                // the polling thread.
                box.BeginInvoke(new Action(box.Close));
            }
        }

        public T Field<T>(string name)
        {
            // GetField returns null for a misspelt name, so the GetValue call then throws;
            // value-type fields such as bool are unboxed by the cast.
            return (T)typeof(SystrayApplicationContext).GetField(name, BindingFlags.Instance | BindingFlags.NonPublic).GetValue(Context);
        }

        /// <summary>
        /// Items the layout leaves out read as null, and MenuLayoutFollowsBrandAndItemSupport
        /// relies on that.
        /// </summary>
        public MenuItem Item(string name) { return Field<MenuItem>(name); }

        /// <summary>
        /// Post returns at once, and the action runs later inside the tray's loop.
        /// </summary>
        public void OnUiThread(Action action) { ui.Post(_ => action(), null); }

        // Ends the loop and takes the tray's handlers off the shared service, which outlives it here.
        public void Dispose()
        {
            // ExitThread runs on the loop's thread and is skipped when the loop has already ended,
            // for example after Exit was clicked.
            if (!Ended.IsSet) OnUiThread(Context.ExitThread);
            Ended.Wait(5000);
            var service = Field<MQTTDatsService>("service");
            // The field is null when the context never created its service.
            if (service == null) return;
            // CreateDelegate binds the private handler methods to this Context; removal works
            // because delegates with the same target and method compare equal.
            service.DataChange -= (Action<object, object>)Delegate.CreateDelegate(typeof(Action<object, object>), Context, "Service_DataChange");
            service.ClientConnectionEvent -= (Action<bool>)Delegate.CreateDelegate(typeof(Action<bool>), Context, "Service_ClientConnectionEvent");
        }
    }

    /// <summary>
    /// A customizeTarget of -1 leaves CustomizeTarget unset, while both ItemSupport flags are
    /// always written. For example, StartTray(9, true) writes CustomizeTarget 9, TurboModeSupport 1
    /// and IsProjectIdCommercial 0.
    /// </summary>
    Tray StartTray(int customizeTarget = -1, bool turbo = false, bool commercial = false)
    {
        using (var key = Registry.LocalMachine.CreateSubKey(Key))
        {
            if (customizeTarget >= 0) key.SetValue("CustomizeTarget", customizeTarget, RegistryValueKind.DWord);
            using (var support = key.CreateSubKey("ItemSupport"))
            {
                support.SetValue("TurboModeSupport", turbo ? 1 : 0, RegistryValueKind.DWord);
                support.SetValue("IsProjectIdCommercial", commercial ? 1 : 0, RegistryValueKind.DWord);
            }
        }
        var t = new Tray();
        trays.Add(t);
        return t;
    }

    // A backend on a keyboard account; what it receives on the given topics is queued as "topic payload".
    MqttClient Backend(int i, BlockingCollection<string> received, params string[] topics)
    {
        var client = new MqttClient(BrokerFixture.Host, BrokerFixture.Port);
        clients.Add(client);
        // Connect returns 0 when the broker accepts the login; the client id, user and password
        // all carry i, so each test uses its own account.
        Assert.Equal(0, client.Connect("MyKeyboard_" + i, "MyKeyboard_User_" + i, "MyKeyboard_PwdPASSWORD_PLACEHOLDER_" + i));
        if (received != null)
        {
            client.MqttMsgPublishReceived += (s, e) => received.Add(e.Topic + " " + Encoding.UTF8.GetString(e.Message));
            // There is one QoS 0 byte per topic plus one for the probe, so the two arrays have
            // equal length.
            client.Subscribe(topics.Concat(new[] { "Test/TrayProbe" }).ToArray(), topics.Select(_ => (byte)0).Concat(new byte[] { 0 }).ToArray());
            // the subscription is in place once the backend's own probe comes back
            client.Publish("Test/TrayProbe", Encoding.UTF8.GetBytes("{}"), 0, false);
            Expect(received, "Test/TrayProbe {}");
        }
        return client;
    }

    // Takes messages until the expected one (others, e.g. from trays of earlier tests, are skipped).
    static void Expect(BlockingCollection<string> received, params string[] expected)
    {
        foreach (var message in expected)
        {
            string got;
            // The 5 s limit applies to each message taken, so skipped messages pass as long as
            // each arrives within 5 s.
            do Assert.True(received.TryTake(out got, 5000), "no " + message);
            while (got != message);
        }
    }

    // Publishes until the tray shows the effect: its subscriptions may still be on their way.
    static void PublishUntil(MqttClient backend, string topic, string json, Func<bool> done)
    {
        // Each round publishes once and then polls done for 300 ms, so a lost publish is sent
        // again until the outer Wait's default timeout.
        Assert.True(BrokerFixture.Wait(() =>
        {
            backend.Publish(topic, Encoding.UTF8.GetBytes(json), 0, false);
            return BrokerFixture.Wait(done, 300);
        }), topic + " " + json);
    }

    [Fact]
    public void ExitDisconnectsAndEndsTheTray()
    {
        // the packaged app that hosts the tray's app service, so that Exit can tell it to exit
        var package = new Package("ControlCenter3_test", "Control Center", "ControlCenter3_test!App");
        // PackageManager.Installed is shared, hence the lock both here and on removal.
        lock (PackageManager.Installed) PackageManager.Installed.Add(package);
        try
        {
            var t = StartTray();
            var service = t.Field<MQTTDatsService>("service");
            Assert.True(BrokerFixture.Wait(() => service.Connected));
            var events = new BlockingCollection<bool>();
            service.ClientConnectionEvent += events.Add;
            // The first event read must report true; after Exit, the next one must report false.
            Assert.True(events.TryTake(out bool connected, 5000) && connected);

            // The click is posted so the Exit handler runs inside the tray's loop.
            t.OnUiThread(() => t.Item("exitMenuItem").PerformClick());
            Assert.True(t.Ended.Wait(10000), "the message loop did not end");
            Assert.True(events.TryTake(out connected, 1000));
            Assert.False(connected);
            Assert.False(service.Connected);
            Assert.Null(t.Field<NotifyIcon>("notifyIcon"));
        }
        finally
        {
            lock (PackageManager.Installed) PackageManager.Installed.Remove(package);
        }
    }

    [Fact]
    public void OnConnectItAsksForSupportAndStatusAndEachModeItemPublishesItsCommand()
    {
        var received = new BlockingCollection<string>();
        Backend(10, received, "Customize/SupportControl", "Fan/Control");
        var t = StartTray(turbo: true);

        // Unrelated messages are skipped, but these two must arrive in this order.
        Expect(received, "Customize/SupportControl {\"Command\":\"GETSUPPORT\"}", "Fan/Control {\"Command\":\"GETSTATUS\"}");
        foreach (var item in new[] { "officeModeItem", "gamingModeItem", "turboModeItem", "customModeItem" })
            t.Item(item).PerformClick();
        Expect(received, "Fan/Control {\"Command\":\"OPERATING_OFFICE_MODE\"}", "Fan/Control {\"Command\":\"OPERATING_GAMING_MODE\"}",
            "Fan/Control {\"Command\":\"OPERATING_TURBO_MODE\"}", "Fan/Control {\"Command\":\"OPERATING_CUSTOM_MODE\"}");
    }

    [Fact]
    public void BrokerMessagesMoveModeAndIconSetTurboSupportAndReloadStrings()
    {
        var t = StartTray();
        var backend = Backend(11, null);
        // Joins the names of the checked mode items with commas, so a single checked item reads as
        // its bare name.
        Func<string> checkedItems = () => string.Join(",", new[] { "officeModeItem", "gamingModeItem", "turboModeItem", "customModeItem" }.Where(n => t.Item(n).Checked));
        Func<object> icon = () => t.Field<NotifyIcon>("notifyIcon").Icon;

        Assert.False(t.Field<bool>("bTurboModeSupport"));
        // The value starts false because StartTray wrote TurboModeSupport 0.
        PublishUntil(backend, "Customize/SupportInfo", "{\"TurboModeSupport\":1}", () => t.Field<bool>("bTurboModeSupport"));

        // OperatingMode is sent both quoted and as a number, on Fan/Status and on Tray/Status: 2
        // checks turbo, 1 gaming, 0 office and 3 custom.
        PublishUntil(backend, "Fan/Status", "{\"OperatingMode\":\"2\",\"FanBoostEnable\":\"0\"}", () => checkedItems() == "turboModeItem");
        Assert.Same(Resources.tray_icon_turbo_mode, icon());
        PublishUntil(backend, "Tray/Status", "{\"OperatingMode\":1,\"FanBoostEnable\":0}", () => checkedItems() == "gamingModeItem");
        Assert.Same(Resources.tray_icon_gaming_mode, icon());
        PublishUntil(backend, "Tray/Status", "{\"OperatingMode\":\"0\"}", () => checkedItems() == "officeModeItem");
        Assert.Same(Resources.tray_icon_office_mode, icon());
        PublishUntil(backend, "Fan/Status", "{\"OperatingMode\":\"3\"}", () => checkedItems() == "customModeItem");
        Assert.Same(Resources.gamingcenter_STD, icon());

        // the strings are read again from the file of the language asked for
        PublishUntil(backend, "Languages/Control", "{\"Command\":\"SET\",\"Language\":\"de-de\"}", () => { t.CloseBoxes(); lock (t.Boxes) return t.Boxes.Any(b => b.Contains("de-de.resx")); });
        Assert.Equal("de-de", t.Field<string>("m_sLang"));
        // Boxes[0] is the constructor's box, which names the language in use before the switch.
        Assert.Contains("en-us.resx", t.Boxes[0]);
    }

    [Theory]
    [InlineData(-1, false, false, "open|mode[office,gaming,custom]|exit")]
    [InlineData(9, true, false, "open|office|gaming|turbo|custom|exit")]
    [InlineData(39, true, false, "open|mode[office,gaming,turbo]|exit")]
    [InlineData(1, true, true, "open|mode[office,gaming]|exit")]
    public void MenuLayoutFollowsBrandAndItemSupport(int customizeTarget, bool turbo, bool commercial, string layout)
    {
        var t = StartTray(customizeTarget, turbo, commercial);
        // Maps each present item to a short name, such as openMenuItem to open and officeModeItem
        // to office. Absent items are dropped first because a null key would throw.
        var names = new[] { "openMenuItem", "modeMenuItem", "officeModeItem", "gamingModeItem", "turboModeItem", "customModeItem", "exitMenuItem" }
            .Where(n => t.Item(n) != null).ToDictionary(n => t.Item(n), n => n.Replace("MenuItem", "").Replace("ModeItem", ""));
        Func<Menu.MenuItemCollection, string> render = null;
        // render starts as null so the lambda can call itself. Sub-items render in brackets with
        // commas, so a mode item with three children gives mode[office,gaming,custom].
        render = items => string.Join("|", items.Cast<MenuItem>().Select(i => names[i] + (i.MenuItems.Count > 0 ? "[" + render(i.MenuItems).Replace("|", ",") + "]" : "")));
        Assert.Equal(layout, render(t.Field<ContextMenu>("contextMenu").MenuItems));
    }
}
