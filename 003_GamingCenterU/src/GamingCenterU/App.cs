using System;
using System.Reflection;
using System.Windows;
using Newtonsoft.Json.Linq;
using UWP_Refactor;

namespace GamingCenterU
{
    /// <summary>
    /// The start: merges the theme dictionary that Style.json names (ChangeThemesStyle replaces the
    /// last merged dictionary), then opens MainWindow_PRIDARA when its type is "PRIDARA", else
    /// MainWindow, and ends when that window closes.
    /// </summary>
    public class App : Application
    {
        [STAThread]
        public static void Main()
        {
            var app = new App { ShutdownMode = ShutdownMode.OnMainWindowClose };
            JObject style = ThemesImageLoader.LoadStyleResourceFromPath<JObject>("Style", Assembly.GetExecutingAssembly()).GetAwaiter().GetResult();
            string theme = (string)style?["style"] ?? "V1";
            app.Resources.MergedDictionaries.Add(new ResourceDictionary
            {
                Source = new Uri("pack://application:,,,/GamingCenterU;component/Themes/" + theme + ".xaml", UriKind.Absolute)
            });
            // The window is built once the dispatcher runs, so its async start-up code comes back
            // to the UI thread. The first window built becomes Application.MainWindow.
            app.Startup += (sender, e) =>
            {
                if ((string)style?["type"] == "PRIDARA")
                    new ControlCenter_PRIDARA.MainWindow_PRIDARA().Show();
                else
                    new MainWindow().Show();
            };
            app.Run();
        }
    }
}
