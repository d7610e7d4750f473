using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Text;
using uPLibrary.Networking.M2Mqtt;
using UWP_Refactor.DataService;
using UWP_Refactor.Helpers;
using UWP_Refactor.Models;
using UWP_Refactor.ViewModels;
using Xunit;

// GamingCenterU's view models (003) as the program joins them: the shared MQTTDatsService on the
// broker that the fixture runs, other parties played by M2Mqtt clients on plugin accounts.
[Collection("Broker")]
public class ViewModelTests : IDisposable, IClassFixture<ViewModelTests.ViewModelService>
{
    // The service stays up for this class and closes after it, so that its broker id
    // (UWPClient_<process id % 20>) cannot drop another class's UWPClient login later on.
    public class ViewModelService : IDisposable
    {
        public void Dispose() { MQTTDatsService.Instance.Dispose(); }
    }

    readonly List<MqttClient> clients = new List<MqttClient>();
    readonly BrokerFixture broker;

    public ViewModelTests(BrokerFixture broker) { this.broker = broker; }

    public void Dispose()
    {
        foreach (var client in clients)
            if (client.IsConnected) client.Disconnect();
    }

    MqttClient Plugin(int i)
    {
        var client = new MqttClient(BrokerFixture.Host, BrokerFixture.Port);
        clients.Add(client);
        Assert.Equal(0, client.Connect("PluginClient_" + i, "PluginClient_User_" + i, "PluginClient_PwdPASSWORD_PLACEHOLDER_" + i));
        return client;
    }

    static byte[] Utf8(string text) { return Encoding.UTF8.GetBytes(text); }

    [Fact]
    public void MainPageTakesLanguagesAndVersionFromTheBroker()
    {
        var viewModel = MainPageViewModel.CreateInstance;
        var backend = Plugin(17);
        // published until the view model shows it, as the service's subscriptions may still be on their way
        Assert.True(BrokerFixture.Wait(() =>
        {
            backend.Publish("Languages/Info", Utf8("{\"LanguageList\":\"en-us, ko-kr\"}"), 0, false);
            return string.Join("|", viewModel.GetLanguages().ToArray()) == "en-us|ko-kr";
        }));
        Assert.True(BrokerFixture.Wait(() =>
        {
            backend.Publish("Customize/Info", Utf8("{\"AppVersion\":\"1.2.3,build 7\",\"CustomizeTarget\":\"17\"}"), 0, false);
            return viewModel.VersionNumber == "1.2.3";
        }));
    }

    [Fact]
    public void PublishesGoOutInOrderAndWaitForTheLink()
    {
        var listener = Plugin(18);
        var received = new BlockingCollection<string>();
        MqttClient.MqttMsgPublishEventHandler collect = (s, e) => { if (e.Message.Length > 0) received.Add(e.Topic + " " + Encoding.UTF8.GetString(e.Message)); };
        listener.MqttMsgPublishReceived += collect;
        string[] topics = { "Setting/Control", "System/Control", "Customize/Control", "Test/Probe" };
        listener.Subscribe(topics, new byte[] { 0, 0, 0, 0 });
        listener.Publish("Test/Probe", Utf8("{}"), 0, false);
        string got;
        Assert.True(received.TryTake(out got, 5000));
        Assert.True(BrokerFixture.Wait(() => MQTTDatsService.Instance.Connected));

        MainPageViewModel.CreateInstance.SendNumbersTopicToServer(new List<Command>
        {
            new Command { key = "Setting/Control", value = new { Action = "GETSTATUS" } },
            new Command { key = "System/Control", value = new { Action = "System_OFF" } },
            new Command { key = "Customize/Control", value = new { Action = "GETSUPPORT" } },
        });
        try
        {
            foreach (var expected in new[] { "Setting/Control {\"Action\":\"GETSTATUS\"}", "System/Control {\"Action\":\"System_OFF\"}", "Customize/Control {\"Action\":\"GETSUPPORT\"}" })
            {
                Assert.True(received.TryTake(out got, 5000));
                Assert.Equal(expected, got);
            }
        }
        finally
        {
            // the view model publishes its commands retained; an empty retained message clears them
            foreach (var topic in topics) listener.Publish(topic, new byte[0], 0, true);
        }

        // MainWindow's start-up message, sent while the link is down, goes out once the broker is back
        broker.Stop();
        Assert.True(BrokerFixture.Wait(() => !MQTTDatsService.Instance.Connected));
        MainPageViewModel.CreateInstance.SendTopicToServer("System/Control", new { Time = "start" }, true);
        broker.Start();
        var late = Plugin(19);
        late.MqttMsgPublishReceived += collect;
        late.Subscribe(new[] { "System/Control" }, new byte[] { 0 });
        try
        {
            Assert.True(received.TryTake(out got, 5000));
            Assert.Equal("System/Control {\"Time\":\"start\"}", got);
        }
        finally
        {
            late.Publish("System/Control", new byte[0], 0, true);
        }
    }

    [Fact]
    public void CommandsParkedWhileAPublishIsBusyAreAllSentPerTopic()
    {
        var listener = Plugin(16);
        var received = new BlockingCollection<string>();
        listener.MqttMsgPublishReceived += (s, e) => { if (e.Message.Length > 0) received.Add(e.Topic + " " + Encoding.UTF8.GetString(e.Message)); };
        string[] topics = { "MyRgbLightbar/Control", "Customize/Control", "Setting/Control", "Test/Probe" };
        listener.Subscribe(topics, new byte[] { 0, 0, 0, 0 });
        listener.Publish("Test/Probe", Utf8("{}"), 0, false);
        string got;
        Assert.True(received.TryTake(out got, 5000));
        Assert.True(BrokerFixture.Wait(() => MQTTDatsService.Instance.Connected));

        // SettingView's load through LightViewModel and SettingViewModel: the first command of each
        // takes the 300 ms slot, the two after it wait on their own topics, and the newest per topic wins
        var expected = new List<string>();
        foreach (var send in new Action<string, object>[] { LightViewModel.CreateInstance.SendTopicToServer, SettingViewModel.CreateInstance.SendTopicToServer })
        {
            send("MyRgbLightbar/Control", new { Topic = "GETSTATUS" });
            send("Customize/Control", new { Topic = "GETSUPPORT" });
            send("Setting/Control", new { Topic = "OLD" });
            send("Setting/Control", new { Topic = "GETSTATUS" });
            expected.AddRange(new[] { "MyRgbLightbar/Control {\"Topic\":\"GETSTATUS\"}", "Customize/Control {\"Topic\":\"GETSUPPORT\"}", "Setting/Control {\"Topic\":\"GETSTATUS\"}" });
        }
        try
        {
            var all = new List<string>();
            while (received.TryTake(out got, 3000)) all.Add(got);
            all.Sort(StringComparer.Ordinal);
            expected.Sort(StringComparer.Ordinal);
            Assert.Equal(expected, all);
        }
        finally
        {
            foreach (var topic in topics) listener.Publish(topic, new byte[0], 0, true);
        }
    }

    [Fact]
    public void GamerOnActionsGoOutOneAfterAnother()
    {
        var listener = Plugin(15);
        var received = new BlockingCollection<string>();
        // live messages only: an earlier test's retained command on Setting/Control may still be held
        listener.MqttMsgPublishReceived += (s, e) => { if (e.Message.Length > 0 && !e.Retain) received.Add(Encoding.UTF8.GetString(e.Message)); };
        listener.Subscribe(new[] { "Setting/Control", "Test/Probe" }, new byte[] { 0, 0 });
        listener.Publish("Test/Probe", Utf8("{}"), 0, false);
        string got;
        Assert.True(received.TryTake(out got, 5000));
        Assert.True(BrokerFixture.Wait(() => MQTTDatsService.Instance.Connected));

        // SettingView's GamerOn batch, started here off the UI thread: the later items wait for the send window
        SettingViewModel.CreateInstance.SendNumbersTopicToServer("Setting/Control", new List<SettingAciton> { SettingAciton.WINKEY_LOCK, SettingAciton.DISPLAY_GAMING_MODE, SettingAciton.GETSTATUS });
        try
        {
            foreach (var action in new[] { "WINKEY_LOCK", "DISPLAY_GAMING_MODE", "GETSTATUS" })
            {
                Assert.True(received.TryTake(out got, 5000));
                Assert.Equal("{\"Action\":\"" + action + "\"}", got);
            }
        }
        finally
        {
            listener.Publish("Setting/Control", new byte[0], 0, true);
        }
    }

    [Fact]
    public void SavedSettingIsReadBackAndAKeyNeverSavedReadsAsDefault()
    {
        string file = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.UserProfile), "Settings", "KeyboardSwitch.xml");
        string before = File.Exists(file) ? File.ReadAllText(file) : null;
        var viewModel = LightViewModel.CreateInstance;
        try
        {
            viewModel.KEYBOARDSwitch = true;
            viewModel.SavePoweSwitch();
            Assert.True(BrokerFixture.Wait(() => SettingsStorageExtensions.ReadAsync<bool>("KeyboardSwitch").Result));

            // the view model's own start-up read, as its constructor runs it; read again on each poll,
            // as the constructor's own read, made before the save, may still land late
            viewModel.KEYBOARDSwitch = false;
            var startUpRead = typeof(LightViewModel).GetMethod("InitalizeKeyboardSwtich", BindingFlags.Instance | BindingFlags.NonPublic);
            Assert.True(BrokerFixture.Wait(() => { startUpRead.Invoke(viewModel, null); return viewModel.KEYBOARDSwitch; }));

            string neverSaved = "NeverSaved_" + Guid.NewGuid().ToString("N");
            Assert.Null(SettingsStorageExtensions.ReadAsync<string>(neverSaved).Result);
            Assert.Equal(0, SettingsStorageExtensions.ReadAsync<int>(neverSaved).Result);
        }
        finally
        {
            if (before != null) File.WriteAllText(file, before); else File.Delete(file);
        }
    }
}
