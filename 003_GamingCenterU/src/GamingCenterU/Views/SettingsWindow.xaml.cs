/*
 * Code-behind for a settings window that loads stored preferences into its controls and writes
 * user changes back. The constructor fills the theme and language combo boxes and the navigation
 * check box from the Style resource and settings storage, and asks the server for setup info. A
 * language change is applied to every view model passed in, then saved and sent to the server. A
 * theme change swaps the image path and style, sets the bg images, reloads the images under
 * _windows, and refreshes the view set picked by typeName. typeName is filled while loading themes
 * and read later by Reflash and SaveThemes.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Threading;
using UWP_Refactor;
using UWP_Refactor.Helpers;
using UWP_Refactor.ViewModels;

namespace GamingCenterU.Views
{
    /// <summary>
    /// SettingsWindow.xaml 的互動邏輯
    /// </summary>
    public partial class SettingsWindow : Window
    {

        /// <summary>
        /// Replaced by the list given to the two-argument constructor; ChangeLanguage calls
        /// ChangeLanguage on each entry in it.
        /// </summary>
        List<ViewModelBase> _viewmodelList = new List<ViewModelBase>();

        private Task task;


        /// <summary>
        /// viewModel is the window's DataContext and sends the server commands; light is the
        /// DataContext of the ShowNavigation check box only.
        /// </summary>
        private MainPageViewModel viewModel = MainPageViewModel.CreateInstance;
        private LightViewModel light = LightViewModel.CreateInstance;

        /// <summary>
        /// Set from the "type" key of the stored Style resource by InitializeThemesCombox and stays
        /// null if the resource or key is missing; SaveThemes writes it back, using "GAME" when it
        /// is null.
        /// </summary>
        private string typeName = null;

        /// <summary>
        /// Only builds the XAML tree; no combo box items, selections or DataContext are set on this
        /// path.
        /// </summary>
        public SettingsWindow()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Being async void, it returns to the constructor at the await, so the check box is set
        /// only once the stored value has been read.
        /// </summary>
        private async void InitializeShowNavigation()
        {
            bool nav = await SettingsStorageExtensions.ReadAsync<bool>("NavigationSwitch");
            ShowNavigation.IsChecked = nav;
        }

        private int flagtest = 0;

        /// <summary>
        /// The async initializers return at their first await, so their selections land after the
        /// constructor finishes; laguageList must be non-null because its Count is read.
        /// </summary>
        public SettingsWindow(List<ViewModelBase> vml, List<string> laguageList)
        {
            InitializeComponent();
            InitializeThemesCombox();
            InitializeVersionTextBlock();
            InitializeLanguageCombox(laguageList);
            InitializeShowNavigation();
            _viewmodelList = vml;
            // Window-wide DataContext; the next two lines override it for individual controls.
            this.DataContext = viewModel;

            ShowNavigation.DataContext = light;
            NavigationText.DataContext = viewModel;

        }

        /// <summary>
        /// Maps a stored theme code to its combo label, e.g. "V2" gives "Blue"; any other value,
        /// null included, gives null, which matches no item, so InitializeThemesCombox falls back
        /// to index 0.
        /// </summary>
        private string TranlateToFriendlyName(string ThemesVersion)
        {
            string result = null;

            if (ThemesVersion == "V1")
                result = "Green";
            else if (ThemesVersion == "V2")
                result = "Blue";
            else if (ThemesVersion == "V3")
                result = "Purple";
            return result;
        }

        /// <summary>
        /// Inverse of TranlateToFriendlyName; a label outside the three gives null, which
        /// SaveThemes then stores as the style.
        /// </summary>
        private string TranlateToVersion(string FriendlyName)
        {
            string result = null;

            if (FriendlyName == "Green")
                result = "V1";
            else if (FriendlyName == "Blue")
                result = "V2";
            else if (FriendlyName == "Purple")
                result = "V3";

            return result;
        }

        /// <summary>
        /// Items are added before the await, so the list is filled at once; the selection is made
        /// only after the Style resource has loaded.
        /// </summary>
        private async void InitializeThemesCombox()
        {
            themesCombox.Items.Add("Green");
            themesCombox.Items.Add("Blue");
            themesCombox.Items.Add("Purple");
            string theme = "Green";

            // Read as dynamic and indexed by key: "style" holds the theme code and "type" the
            // value kept in typeName.
            var prefVersionObj = await ThemesImageLoader.LoadStyleResourceFromPath<dynamic>("Style", System.Reflection.Assembly.GetExecutingAssembly());

            if (prefVersionObj != null)
            {
                if (prefVersionObj["style"] != null)
                {
                    string ThemesVersion = prefVersionObj["style"];
                    theme = TranlateToFriendlyName(ThemesVersion);
                }

                if (prefVersionObj["type"] != null)
                {
                    typeName = prefVersionObj["type"];
                }
            }

            //尋找目前的版本並選取
            int index = 0;
            // The loop does not break, so with duplicate labels the last match would win; the
            // three labels added above are distinct.
            foreach (var item in themesCombox.Items)
            {
                if (item.ToString() == theme)
                {
                    themesCombox.SelectedIndex = index;
                }
                index++;
            }

            // Covers no match, e.g. an unknown stored code that translated to null, which selects
            // Green.
            if (themesCombox.SelectedIndex == -1)
            {
                themesCombox.SelectedIndex = 0;
            }
        }

        /// <summary>
        /// Same pattern as InitializeThemesCombox for the types combo, with "GAME" as the default
        /// and the "type" key as the source.
        /// </summary>
        private async void InitializeTypeCombox()
        {
            typesCombox.Items.Add("GAME");
            typesCombox.Items.Add("PRIDARA");

            string typeVersion = "GAME";

            var prefVersionObj = await ThemesImageLoader.LoadStyleResourceFromPath<dynamic>("Style", System.Reflection.Assembly.GetExecutingAssembly());

            if (prefVersionObj != null)
            {
                if (prefVersionObj["type"] != null)
                {
                    var ThemesVersion = prefVersionObj["type"];
                    typeVersion = ThemesVersion;
                }
            }

            //尋找目前的版本並選取
            int index = 0;
            foreach (var item in typesCombox.Items)
            {
                if (item.ToString() == typeVersion)
                {
                    typesCombox.SelectedIndex = index;
                }
                index++;
            }

            if (typesCombox.SelectedIndex == -1)
            {
                typesCombox.SelectedIndex = 0;
            }
        }

        private void InitializeVersionTextBlock()
        {
            // Sends a GETSETUPINFO command on the Customize/Control topic; nothing in this method
            // reads a reply.
            viewModel.SendTopicToServer("Customize/Control", new { Command = "GETSETUPINFO" }, true);
        }

        /// <summary>
        /// Each item's Uid keeps the raw language code used for matching and saving, while Content
        /// is bound to a property named strLang_ plus the code with hyphens turned into
        /// underscores, e.g. "en-us" binds to strLang_en_us; an empty list yields one en-us item.
        /// </summary>
        private async void InitializeLanguageCombox(List<string> laguageList)
        {
            if (laguageList.Count == 0)
            {
                string lang = "en-us";
                ComboBoxItem cbItem = new ComboBoxItem();

                cbItem.Content = lang;
                // The binding replaces the literal Content set above and resolves against the
                // DataContext the item inherits.
                cbItem.SetBinding(ComboBoxItem.ContentProperty, "strLang_" + lang.Replace("-", "_"));
                cbItem.SetValue(ComboBoxItem.UidProperty, lang);

                languageCombox.Items.Add(cbItem);
            }
            else
            {
                foreach (string lang in laguageList)
                {
                    ComboBoxItem cbItem = new ComboBoxItem();

                    cbItem.Content = lang;
                    cbItem.SetBinding(ComboBoxItem.ContentProperty, "strLang_" + lang.Replace("-", "_"));
                    cbItem.SetValue(ComboBoxItem.UidProperty, lang);

                    languageCombox.Items.Add(cbItem);
                }
            }
            // The stored code is compared with each Uid; a null or unknown value leaves
            // SelectedIndex at -1, so the first item is selected.
            var lng = await SettingsStorageExtensions.ReadAsync<string>("Language");
            //尋找目前的版本並選取
            int index = 0;
            foreach (var item in languageCombox.Items)
            {
                if ((item as ComboBoxItem).Uid == lng)
                {
                    languageCombox.SelectedIndex = index;
                }
                index++;
            }

            if (languageCombox.SelectedIndex == -1)
            {
                languageCombox.SelectedIndex = 0;
            }
        }

        private void Window_Closed(object sender, EventArgs e)
        {
        }

        private void ShowNavigation_MouseDown(object sender, MouseButtonEventArgs e)
        {

        }

        private void Btn_Click(object sender, RoutedEventArgs e)
        {
            Close();
        }

        private async void LanguageCombox_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            if (sender is ComboBox)
            {
                // Assumes every item is a ComboBoxItem, as InitializeLanguageCombox adds them.
                string selectedstring = ((sender as ComboBox).SelectedItem as ComboBoxItem).Uid;

                // View models switch first, then the choice is saved, then the server is told.
                ChangeLanguage(selectedstring);

                await SettingsStorageExtensions.SaveAsync<string>("Language", selectedstring);

                viewModel.SendTopicToServer("Languages/Control", new { Command = "SET", Language = selectedstring }, true);
            }
        }

        /// <summary>
        /// The try wraps the whole loop, so an exception from one view model is swallowed and the
        /// entries after it are not updated.
        /// </summary>
        private void ChangeLanguage(string language)
        {
            try
            {
                foreach (var item in _viewmodelList)
                {
                    item.ChangeLanguage(language);
                }
            }
            catch (Exception)
            {
            }
        }

        private async void ShowNavigation_Checked(object sender, RoutedEventArgs e)
        {
            if (sender is CheckBox)
            {
                CheckBox chk = sender as CheckBox;
                // IsChecked is a nullable bool and is saved in that form; InitializeShowNavigation
                // reads it back as bool.
                await SettingsStorageExtensions.SaveAsync("NavigationSwitch", chk.IsChecked);
            }
        }

        /// <summary>
        /// A label outside the three cases changes nothing, and any exception from the background
        /// methods is swallowed here.
        /// </summary>
        private void ChangeThemes(string selectedstring)
        {
            try
            {
                switch (selectedstring)
                {
                    case "Green":
                        GreenBackGround();
                        break;
                    case "Blue":
                        BlueBackGround();
                        break;
                    case "Purple":
                        PurpleGround();
                        break;
                    default:
                        break;
                }
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// bg, bg_mask and _windows are set from outside: bg must be non-null before a theme
        /// change, bg_mask may be null, and _windows is the tree Reflash walks.
        /// </summary>
        public System.Windows.Controls.Image bg { get; set; }

        public System.Windows.Controls.Image bg_mask { get; set; }

        public Window _windows { get; set; }

        /// <summary>
        /// The path and style are set before bg.png is loaded, so the image is read from the V1
        /// set; Green and Blue clear the mask while Purple loads "cloudy smoke.png".
        /// </summary>
        public void GreenBackGround()
        {
            ThemesImageLoader.SetImageLoadPath("V1");
            ThemesImageLoader.ChangeThemesStyle("V1");
            bg.Source = ThemesImageLoader.LoadBitmapFromResource("bg.png");
            if (bg_mask != null)
                bg_mask.Source = null;
            Reflash();
        }

        public void BlueBackGround()
        {
            ThemesImageLoader.SetImageLoadPath("V2");
            ThemesImageLoader.ChangeThemesStyle("V2");
            bg.Source = ThemesImageLoader.LoadBitmapFromResource("bg.png");
            if (bg_mask != null)
                bg_mask.Source = null;
            Reflash();
        }

        public void PurpleGround()
        {
            ThemesImageLoader.SetImageLoadPath("V3");
            ThemesImageLoader.ChangeThemesStyle("V3");
            bg.Source = ThemesImageLoader.LoadBitmapFromResource("bg.png");
            if (bg_mask != null)
                bg_mask.Source = ThemesImageLoader.LoadBitmapFromResource("cloudy smoke.png");
            Reflash();
        }

        /// <summary>
        /// Returns false when the name contains any listed substring, e.g. "btn-small-a.png" gives
        /// false and "bg.png" gives true.
        /// </summary>
        private bool CheckResource(string sourceName)
        {
            List<string> noReflash = new List<string>() { "switch", "radio", "btn-small", "btn-check" };
            foreach (var item in noReflash)
            {
                if (sourceName.Contains(item))
                    return false;
            }
            return true;
        }

        private void Reflash()
        {
            // Collects every Image under _windows so each can be reloaded from the newly selected
            // theme path.
            var imgList = Utility.FindVisualChildList<System.Windows.Controls.Image>(this._windows);
            foreach (var item in imgList)
            {
                try
                {
                    // Takes the last segment of the source URI, e.g. ".../fan.png" gives
                    // "fan.png"; an Image with a null Source throws here and is skipped by the
                    // catch.
                    var imgName = item.Source.ToString().Split('/').Last();
                    if (CheckResource(imgName))
                    {
                        item.Source = ThemesImageLoader.LoadBitmapFromResource(imgName);
                    }
                    // Both names contain "switch", so CheckResource rejects them; these two are
                    // reloaded explicitly.
                    if (imgName.Equals("btn-main-switch-h.png"))
                        item.Source = ThemesImageLoader.LoadBitmapFromResource(imgName);
                    if (imgName.Equals("btn-main-switch-n.png"))
                        item.Source = ThemesImageLoader.LoadBitmapFromResource(imgName);
                }
                catch (Exception)
                {
                }
            }
            // typeName comes from the stored Style resource. Null or any value other than "PRIDARA"
            // refreshes the default views.
            if (typeName == "PRIDARA")
            {
                ControlCenter_PRIDARA.Views_Pridara.SettingView.CreateInstance.Reflash();
                ControlCenter_PRIDARA.Views_Pridara.SystemView.CreateInstance.Reflash();
                ControlCenter_PRIDARA.Views_Pridara.LightView.CreateInstance.Reflash();
                ControlCenter_PRIDARA.Views_Pridara.FanView.CreateInstance.Reflash();
            }
            else
            {
                LightView.CreateInstance.Reflash();
                FanView.CreateInstance.Reflash();
                SettingView.CreateInstance.Reflash();
                SystemView.CreateInstance.Reflash();
            }
        }

        private void LightFadeIn(Image image)
        {
            // Raises opacity in 0.05 steps from 0 to about 0.3, one step every 150 ms, queued at
            // Background priority.
            this.Dispatcher?.BeginInvoke((Action)(async () =>
            {
                for (float i = 0; i <= 0.3; i += 0.05f)
                {
                    image.Opacity = i;
                    await Task.Delay(150);
                }
            }), DispatcherPriority.Background);
        }

        private void LightFadeOut(Image image)
        {
            // Lowers opacity from 0.3 toward 0 in 0.05 steps, one every 100 ms.
            this.Dispatcher?.BeginInvoke((Action)(async () =>
            {
                for (float i = 0.3f; i >= 0; i -= 0.05f)
                {

                    image.Opacity = i;
                    await Task.Delay(100);
                }
            }), DispatcherPriority.Background);
        }

        private void LightSwitch_MouseDown(object sender, RoutedEventArgs e)
        {
            if (sender is CheckBox)
            {
                CheckBox chk = sender as CheckBox;
                var flag = chk.IsChecked.Value;
                RunLightEffect(flag);
            }
        }

        private bool lightEffectRunning = false;

        /// <summary>
        /// The loop checks both the captured argument and the shared field, so a later call with
        /// false stops an earlier loop at its next pass; Next(1, 10) gives 1 to 9, and lighIndex
        /// cycles from 1 to 10.
        /// </summary>
        private void RunLightEffect(bool runEffect)
        {
            lightEffectRunning = runEffect;
            // Seeded with the current second, so runs started within the same second produce the
            // same sequence.
            Random rnd = new Random(DateTime.Now.Second);
            this.Dispatcher?.BeginInvoke((Action)(async () =>
            {
                int lighIndex = 1;
                while (runEffect && lightEffectRunning)
                {
                    int selectIndex1 = rnd.Next(1, 10);
                    int selectIndex2 = rnd.Next(1, 10);
                    var light1String = "light" + selectIndex1.ToString() + ".png";
                    var light2String = "light" + selectIndex2.ToString() + ".png";
                    lighIndex++;
                    if (lighIndex == 11) lighIndex = 1;
                    await Task.Delay(150);
                }
            }), DispatcherPriority.Background);
        }

        private async void ThemesCombox_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            if (sender is ComboBox)
            {
                string selectedstring = (sender as ComboBox).SelectedItem.ToString();
                // Only acts while the pointer is over the combo, so selections set by code, such
                // as in InitializeThemesCombox, neither change the theme nor save it.
                if (mouseSelected)
                {
                    ChangeThemes(selectedstring);
                    SaveThemes(selectedstring);
                }
            }
        }

        private void TypesCombox_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
        }

        /// <summary>
        /// Stores the type and the theme code, e.g. "Purple" with a null typeName saves type "GAME"
        /// and style "V3".
        /// </summary>
        private async void SaveThemes(string selectedstring)
        {
            if (typeName != null)
            {
                ThemesImageLoader.SaveStyleResourceFromPath("Style", new { type = typeName, style = TranlateToVersion(selectedstring) });
            }
            else {
                ThemesImageLoader.SaveStyleResourceFromPath("Style", new { type = "GAME", style = TranlateToVersion(selectedstring) });
            }
        }

        /// <summary>
        /// Set by ThemesCombox_MouseEnter and cleared by ThemesCombox_MouseLeave.
        /// </summary>
        private bool mouseSelected = false;

        private void ThemesCombox_MouseEnter(object sender, MouseEventArgs e)
        {
            mouseSelected = true;
        }

        private void ThemesCombox_MouseLeave(object sender, MouseEventArgs e)
        {
            mouseSelected = false;
        }

    }
}
