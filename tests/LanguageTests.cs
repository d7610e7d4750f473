using UWP_Refactor.ViewModels;
using Xunit;

// GamingCenterU's language switch: the view models read GamingCenterU.Resources.<lang> from their own
// assembly; the view models subscribe to the data service, so the broker runs.
[Collection("Broker")]
public class LanguageTests
{
    [Fact]
    public void ChangeLanguage_FillsTheStringsFromTheLanguageFile_AndKeepsThemForALanguageWithoutOne()
    {
        var main = MainPageViewModel.CreateInstance;
        var setting = SettingViewModel.CreateInstance;
        var light = LightViewModel.CreateInstance;
        var system = SystemViewModel.CreateInstance;
        var all = new ViewModelBase[] { main, setting, light, system };

        foreach (var vm in all) vm.ChangeLanguage("ko-kr");
        Assert.Equal("예", main.strYes);
        Assert.Equal("휴먼 게임 기계 센터", main.strDigLogoTitle);
        Assert.Equal("스위치", setting.strShow);
        Assert.Equal("밝기", light.strkeyboardBrightness);
        Assert.Equal("인터넷", system.strInternet);

        // no GamingCenterU.Resources.xx-yy: every text stays
        foreach (var vm in all) vm.ChangeLanguage("xx-yy");
        Assert.Equal("예", main.strYes);
        Assert.Equal("스위치", setting.strShow);
        Assert.Equal("밝기", light.strkeyboardBrightness);
        Assert.Equal("인터넷", system.strInternet);

        // en-us holds no texts in the repository: each key is its own text
        foreach (var vm in all) vm.ChangeLanguage("en-us");
        Assert.Equal("strYes", main.strYes);
        Assert.Equal("strLogoTitle", main.strDigLogoTitle);
        Assert.Equal("strShow", setting.strShow);
        Assert.Equal("strkeyboardBrightness", light.strkeyboardBrightness);
        Assert.Equal("strInternet", system.strInternet);
    }
}
