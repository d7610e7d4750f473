/*
 * Code-behind for a single shared system page, bound to the shared SystemViewModel. It can re-skin
 * its divider images for the active theme. The private constructor hands the view model this
 * view's dispatcher and subscribes to its system-data and property-change events, so the view
 * model can raise them from any thread. System data for the CPU, GPU and memory topics is routed
 * onto the UI thread at background priority. Reflash walks the visual tree through Utility and
 * reloads images through ThemesImageLoader, so it depends on the image path that ThemesImageLoader
 * currently holds.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UWP_Refactor;
using UWP_Refactor.ViewModels;
using System.Windows.Input;
using System.Windows.Controls;
using System.Windows.Threading;
using System.Windows;

namespace ControlCenter_PRIDARA.Views_Pridara
{
    /// <summary>
    /// SystemView.xaml 的互動邏輯
    /// </summary>
    public partial class SystemView : ContentControl
    {
        /// <summary>
        /// Returns the one instance created when the type is first used, so every caller shares the
        /// same view and its bindings.
        /// </summary>
        public static SystemView CreateInstance => _SystemView;
        private static readonly SystemView _SystemView = new SystemView();
        const string systemControlTopic = "System/Control";

        public SystemViewModel ViewModel
        {
            get
            {
                return viewModel;
            }
        }
        /// <summary>
        /// Refreshes every Image in this view's visual tree, depth-first, for a theme change. Each
        /// image has its DataContext cleared and restored, which makes its bindings re-evaluate.
        /// The three divider images are then reloaded from ThemesImageLoader's current image
        /// folder.
        /// </summary>
        public void Reflash()
        {
            List<Image> result = Utility.FindVisualChildList<Image>(this);

            foreach (Image image in result)
            {
                // An image that fails, for example one with a null Source, is skipped without
                // stopping the loop for the rest.
                try
                {
                    // Uses the last segment of the source URI, so "…/Assets/V1/div-base-R.png"
                    // yields "div-base-R.png".
                    string name = image.Source.ToString().Split('/').Last();
                    object ds = image.DataContext;
                    image.DataContext = null;
                    image.DataContext = ds;

                    if (name.Equals("div-base-R.png"))
                        image.Source = ThemesImageLoader.LoadBitmapFromResource(name);
                    if (name.Equals("div-base-L.png"))
                        image.Source = ThemesImageLoader.LoadBitmapFromResource(name);
                    if (name.Equals("div-base.png"))
                        image.Source = ThemesImageLoader.LoadBitmapFromResource(name);

                }
                catch (Exception)
                { }

            }
        }
      
        /// <summary>
        /// These instance fields are initialized before the constructor body runs, so viewModel is
        /// already the shared instance when the constructor uses it.
        /// </summary>
        LightViewModel lightViewmodel = LightViewModel.CreateInstance;
        SystemViewModel viewModel = SystemViewModel.CreateInstance;
        private SystemView()
        {
            InitializeComponent();           
            viewModel.dispatcher = this.Dispatcher;
            this.DataContext = ViewModel;
            // Clears any handlers already on the shared view model's event, so this view's handler
            // is the only one attached.
            viewModel.SystemDataChange = null;
            viewModel.SystemDataChange += SystemDataChange;
            viewModel.PropertyChangeCode += ViewModel_PropertyChangeCode;                                                     
        }      

        private   async void SystemDataChange(object sender, object e)
        {

            // The event's sender carries the topic string; a sender that is not a string becomes
            // null and goes to the default branch.
            switch (sender as string)
            {
                case "System/CpuInfo":
                case "System/GpuInfo":
                case "System/MemoryInfo":
                    {
                        this.Dispatcher?.BeginInvoke(new Action(() =>
                         {
                         }), DispatcherPriority.Background);
                    }
                    break;                           
                default:                  
                    break;
            }
         

        }

        private void ViewModel_PropertyChangeCode(object sender)
        {
            try
            {

              
            }
            catch
            {
                return;
            }
        }
     
        private void Page_Loaded(object sender, RoutedEventArgs e)
        {
        }
      
        private void Page_Unloaded(object sender, RoutedEventArgs e)
        {
        }

        private void BatteryError_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
        }

       
    }
}
