/*
 * Dialog bound to the MainPageViewModel instance that lets the user choose whether navigation is
 * shown. Its ShowNavigation checkbox starts unchecked, and its button saves the choice as the
 * "NavigationSwitch" setting, then closes the window.
 */
using System;
using System.Windows;
using System.Windows.Controls;

namespace GamingCenterU.Views
{
    /// <summary>
    /// ShowNext.xaml 的互動邏輯
    /// </summary>
    public partial class ShowNext : Window
    {
        UWP_Refactor.ViewModels.MainPageViewModel viewModel = UWP_Refactor.ViewModels.MainPageViewModel.CreateInstance;
        public ShowNext()
        {
            InitializeComponent();
            InitializeShowNavigation();
            this.DataContext = viewModel;
        }

        private async void InitializeShowNavigation()
        {
            ShowNavigation.IsChecked = false;
        }

        private async void Btn_Click(object sender, RoutedEventArgs e)
        {
            // Awaited so the setting is written before the window closes.
            await UWP_Refactor.Helpers.SettingsStorageExtensions.SaveAsync("NavigationSwitch", ShowNavigation.IsChecked);

            Close();
        }
    }
}
