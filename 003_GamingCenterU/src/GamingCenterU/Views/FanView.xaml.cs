/*
 * A single shared fan page that hosts the FanMainView singleton in its frame. Reflash refreshes
 * every Image inside it, rebinding some and reloading the rest from theme resources.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace GamingCenterU.Views
{
    /// <summary>
    /// FanView.xaml 的互動邏輯
    /// </summary>
    public partial class FanView : ContentControl
    {
        /// <summary>
        /// Created once when the type is initialised; CreateInstance always returns this object.
        /// </summary>
        private static readonly FanView _FanView = new FanView();
        public static FanView CreateInstance
        {
            get { return _FanView; }
        }

        /// <summary>
        /// 部分微軟的資源無法透過頒佈URI取得 需要刷新
        /// </summary>
        public void Reflash()
        {
            // Only the file-name part of each image's source URI is used below.
            System.Collections.Generic.List<Image> images = UWP_Refactor.Utility.FindVisualChildList<Image>(this);
            foreach (var image in images)
            {
                // Any failure, such as a null Source, skips that image, so the remaining images
                // are still refreshed.
                try
                {
                    string name = image.Source.ToString().Split('/')[image.Source.ToString().Split('/').Length - 1];
                    if (name.Contains("switch") || name.Contains("radio") || name.Contains("btn-small") || name.Contains("btn-check"))
                    {

                        // Setting DataContext to null and back makes this image's bindings
                        // evaluate again.
                        object o = image.DataContext;
                        image.DataContext = null;
                        image.DataContext = o;
                    }
                    else
                    {
                        // Other images are reloaded by file name through ThemesImageLoader.
                        image.Source = UWP_Refactor.ThemesImageLoader.LoadBitmapFromResource(name, null);
                    }

                }
                catch (Exception) { }
            }
        }

        private FanView()
        {
            InitializeComponent();
            FanViewRootFrame.Content = FanMainView.CreateInstance;
        }

        private void Text_PointerPressed(object sender, MouseButtonEventArgs e)
        {

        }

        private void Page_Loaded(object sender, RoutedEventArgs e)
        {

        }

        private void ContentControl_Unloaded(object sender, RoutedEventArgs e)
        {
            // Forces a garbage collection each time this view is unloaded.
            GC.Collect();
        }
    }
}
