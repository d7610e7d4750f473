/*
 * Builds the lighting page and the on-screen 88-key keyboard used to pick per-key colours.
 * LightView is a single shared ContentControl that shows either the keyboard page or the light-bar
 * page in LightViewRootFrame and swaps the left/right menu button images when the user switches
 * between them. MEZoneLayout creates a 6×19 grid of key images and sizes them by key style, and
 * MEZone_2p1nd_88 trims that grid to 88 keys and lays each key out as a coloured rectangle under
 * its image. SetColorKeyNumbers_Mapping later reads those rectangles back, packs the colours into
 * a 126-entry buffer in device key order, sends it to the server on the keyboard topic and saves
 * the grid of colour strings.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using UWP_Refactor.Models;
using UWP_Refactor.Helpers;
using GamingCenterU.Views.LightView_SubView;
using System.Windows.Shapes;
using UWP_Refactor.ViewModels;
using UWP_Refactor;
using System.Windows.Media.Animation;
using static UWP_Refactor.Utility;
using ControlCenter_PRIDARA.Views_Pridara;

namespace GamingCenterU.Views
{
    /// <summary>
    /// LightView.xaml 的互動邏輯
    /// </summary>
    public partial class LightView : ContentControl
    {
        #region >>>Singleton Pattern
        /// <summary>
        /// Created once, eagerly, when the type is first used; the constructor is private, so
        /// CreateInstance always hands out this same object.
        /// </summary>
        private static readonly LightView _LightView = new LightView();
        public static LightView CreateInstance
        {
            get
            {
                return LightView._LightView;
            }
        }
        #endregion

        #region >>>更換menu button theme
        /// <summary>
        /// 更換menu button theme
        /// </summary>
        public void Reflash()
        {
            // Walks every Image in this control's visual tree and reloads its bitmap by file name
            // through ThemesImageLoader, so a theme change is picked up.
            List<Image> images = UWP_Refactor.Utility.FindVisualChildList<Image>(this);
            foreach (Image image in images)
            {
                // An image with a null Source throws on ToString; the empty catch skips it and the
                // loop goes on with the next image.
                try
                {
                    //not menu btn jyust continue...
                    string imgName = image.Source.ToString().Split('/').Last();
                    // Only the last path segment is kept, e.g. a source ending in
                    // ".../btn-side-L-h.png" gives "btn-side-L-h.png". Names holding any of these
                    // four words are not reloaded here.
                    if (imgName.Contains("switch") | imgName.Contains("radio") | imgName.Contains("btn-small") | imgName.Contains("btn-check"))
                    {
                        // Setting DataContext to null and back makes the image's bindings evaluate
                        // again, so images whose Source comes from a binding refresh themselves
                        // instead of being overwritten.
                        var temp = image.DataContext;
                        image.DataContext = null;
                        image.DataContext = temp;
                        continue;
                    }
                    image.Source = ThemesImageLoader.LoadBitmapFromResource(imgName);
                }
                catch (Exception) { }

            }
        }
        #endregion

        /// <summary>
        /// Name of the sub-view now shown in LightViewRootFrame. Text_PointerPressed compares
        /// against it so that clicking the button of the page already shown does nothing.
        /// </summary>
        private string CurrentPage = "KeboardLightView";

        /// <summary>
        /// PageView ViewModel.
        /// </summary>
        private LightViewModel viewModel = LightViewModel.CreateInstance;

        /// <summary>
        /// Models.MyKeyBoard 佔存中取得RGB燈條相對資訊
        /// </summary>
        private MyKeyBoard LightingKeboardStatus = null;

        #region >>Constructors

        private LightView()
        {
            InitializeComponent();
            // The view model gets this view's Dispatcher before it becomes the DataContext.
            viewModel.dispatcher = this.Dispatcher;
            DataContext = viewModel;

            // Needs InitializeComponent to have run first, because it sets
            // LightViewRootFrame.Content.
            InitlizeRGBKeyboardPage();

        }

        /// <summary>
        /// Starts on the per-key keyboard page when the view model reports an RGB keyboard,
        /// otherwise on the light-bar page, and records the choice in CurrentPage.
        /// </summary>
        private void InitlizeRGBKeyboardPage()
        {
            if (viewModel.Keyboard_IsRgbKeyboard)
            {
                LightViewRootFrame.Content = KeboardLightView.CreateInstance;
                CurrentPage = "KeboardLightView";
            }
            else
            {
                LightViewRootFrame.Content = LightbarView.CreateInstance;
                CurrentPage = "LightbarView";
            }
        }
        #endregion

        /// <summary>
        /// Handles a click on one of the two menu Grids inside a StackPanel: child 0 is the
        /// keyboard button ("L" images), child 1 the light-bar button ("R" images). The clicked
        /// side gets highlighted images, the other side normal ones, and the frame switches page.
        /// Any cast or index failure is swallowed.
        /// </summary>
        private void Text_PointerPressed(object sender, MouseButtonEventArgs e)
        {
            try
            {
                Grid current = (sender as Grid);
                StackPanel btnStack = (current.Parent as StackPanel);
                // The CurrentPage check keeps a second click on the active button from reloading
                // images and content.
                if (btnStack.Children[0].Equals(current) && CurrentPage != "KeboardLightView")
                {
                    //Light
                    foreach (var item in current.Children)
                    {
                        SetMenuImage(item, true, "L"); ;
                    }

                    // Child 1 is assumed to be a Grid; if it is not, the cast gives null and the
                    // catch below ends the handler.
                    foreach (var item in (btnStack.Children[1] as Grid).Children)
                    {
                        SetMenuImage(item, false, "R");
                    }

                    LightViewRootFrame.Content = KeboardLightView.CreateInstance;
                    CurrentPage = "KeboardLightView";
                }
                else if (btnStack.Children[1].Equals(current) && CurrentPage != "LightbarView")
                {
                    //Light
                    foreach (var item in current.Children)
                    {
                        SetMenuImage(item, true, "R");
                    }

                    foreach (var item in (btnStack.Children[0] as Grid).Children)
                    {
                        SetMenuImage(item, false, "L");
                    }
                    LightViewRootFrame.Content = LightbarView.CreateInstance;
                    CurrentPage = "LightbarView";
                }
            }
            catch { }
        }

        /// <summary>
        /// Builds the file name from side and state: enable true with LR "L" loads
        /// "btn-side-L-h.png", false with "R" loads "btn-side-R-n.png". Children that are not
        /// Images are left alone.
        /// </summary>
        private void SetMenuImage(object item, bool enable, string LR)
        {
            if (enable)
            {
                if (item is Image)
                    (item as Image).Source = ThemesImageLoader.LoadBitmapFromResource("btn-side-" + LR + "-h.png");
            }
            else
            {
                if (item is Image)
                    (item as Image).Source = ThemesImageLoader.LoadBitmapFromResource("btn-side-" + LR + "-n.png");
            }
        }

        private void Page_Loaded(object sender, RoutedEventArgs e)
        {
        }

        /// <summary>
        /// Forces a full garbage collection each time this control leaves the visual tree.
        /// </summary>
        private void ContentControl_Unloaded(object sender, RoutedEventArgs e)
        {
            GC.Collect();
        }
    }

    /// <summary>
    /// Holds the key images and their colour strings as parallel row lists indexed [row][column],
    /// plus the size settings that SetInitlizationKeyBoard uses to size each key style.
    /// </summary>
    class MEZoneLayout
    {
        internal StackPanel VerticalKeyboard;
        internal Grid KeyBoardGrid;
        /// <summary>
        /// Rows of key images. The constructor fills 6 rows of 19, and subclasses may shorten the
        /// rows afterwards.
        /// </summary>
        internal List<List<Image>> KeyBoardImages = new List<List<Image>>();
        /// <summary>
        /// Colour per key as a "#AARRGGBB" string, read with the same [row][column] indices as
        /// KeyBoardImages.
        /// </summary>
        internal List<List<string>> KeyboardColor = new List<List<string>>();

        /// <summary>
        /// Base key size in pixels. Every wider or taller key style is derived from these values
        /// and keyMargin.
        /// </summary>
        internal double keyWidth = 40;
        internal double keyHeight = 40;
        internal int keyMargin = 3;

        /// <summary>
        /// Semi-transparent black with alpha 0x96, used as the starting fill of every key rectangle
        /// and as the default colour string.
        /// </summary>
        internal SolidColorBrush defaultColor = new SolidColorBrush(Color.FromArgb(0x96, 0, 0, 0));
        internal SolidColorBrush selectColor = new SolidColorBrush(Color.FromArgb(0xff, 0xff, 0, 0));
        /// <summary>
        /// Brightness sent as the "light" value with each colour update; SetBrightness changes it.
        /// </summary>
        internal int bright = 4;
        internal const string keyBoardTopic = "Keyboard/Ctrl";
        internal string _SaveCustomerColorCmd = "CustomerSave";

        /// <summary>
        /// The image grid is built before the panels are stored. The caller's colorTable then
        /// replaces the colour rows that InitlizationKeyboard just added, so the table must cover
        /// every row and column a subclass reads.
        /// </summary>
        public MEZoneLayout(Grid keyboardGrid, StackPanel keyboardLayout, List<List<string>> colorTable)
        {
            InitlizationKeyboard();
            KeyBoardGrid = keyboardGrid;
            VerticalKeyboard = keyboardLayout;
            KeyboardColor = colorTable;
        }

        /// <summary>
        /// Fills KeyBoardImages with 6 rows of 19 style-1 images and adds a matching row of default
        /// colour strings per row. KeyBoardImages is cleared first; KeyboardColor is not.
        /// </summary>
        internal async void InitlizationKeyboard(List<List<string>> colorTable = null)
        {
            KeyBoardImages.Clear();
            for (int i = 0; i < 6; i++)
            {

                List<Image> rowImages = new List<Image>();
                List<string> colorlist = new List<string>();
                for (int j = 0; j < 19; j++)
                {
                    Image image = new Image();
                    SetInitlizationKeyBoard(image, 1);
                    rowImages.Add(image);
                    colorlist.Add(defaultColor.Color.ToString());
                }
                KeyBoardImages.Add(rowImages);
                KeyboardColor.Add(colorlist);
            }
            // Copies a given table over the defaults only when defaultColor's string differs from
            // "#0AFFFFFF". With the #96000000 default this holds, and the table must then be at
            // least 6×19.
            if (colorTable != null && !defaultColor.Color.ToString().Equals("#0AFFFFFF"))
            {
                for (int i = 0; i < 6; i++)
                {
                    for (int j = 0; j < 19; j++)
                    {
                        KeyboardColor[i][j] = colorTable[i][j];
                    }
                }
            }
        }
        /// <summary>
        /// Sizes a key image and loads its bitmap by style number. With keyWidth 40, keyHeight 40
        /// and keyMargin 3: style 1 is 40×40, style 2 is 83 wide, style 4 is 60 wide, styles 5 and
        /// 7 are 100 wide. Style 9 or any unknown number leaves the image without size or source.
        /// </summary>
        internal void SetInitlizationKeyBoard(Image image, int keyStyle)
        {
            if (keyStyle == 1)
            {
                image.Width = keyWidth;
                image.Height = keyHeight;
                String image_path = "keyboard-01.png";
                image.Source = ThemesImageLoader.LoadBitmapFromResource(image_path);
            }
            else if (keyStyle == 2)
            {
                image.Width = keyWidth * 2 + keyMargin;
                image.Height = keyHeight;
                String image_path = "keyboard-02.png";
                image.Source = ThemesImageLoader.LoadBitmapFromResource(image_path);
            }
            else if (keyStyle == 3)
            {
                // 40 + 20 + 1.8 = 61.8 pixels wide.
                image.Width = keyWidth + keyWidth / 2 + (keyMargin * 0.6);
                image.Height = keyHeight;
                String image_path = "keyboard-03.png";
                image.Source = ThemesImageLoader.LoadBitmapFromResource(image_path);
            }
            else if (keyStyle == 4)
            {
                image.Width = keyWidth + keyWidth / 2;
                image.Height = keyHeight;
                String image_path = "keyboard-04.png";
                image.Source = ThemesImageLoader.LoadBitmapFromResource(image_path);
            }
            else if (keyStyle == 5)
            {
                image.Width = keyWidth * 2 + keyWidth / 2;
                image.Height = keyHeight;
                String image_path = "keyboard-05.png";
                image.Source = ThemesImageLoader.LoadBitmapFromResource(image_path);
            }
            else if (keyStyle == 6)
            {
                // 40 + 13.33 + 3 ≈ 56.3 pixels wide.
                image.Width = keyWidth + keyWidth / 3 + keyMargin;
                image.Height = keyHeight;
                String image_path = "keyboard-06.png";
                image.Source = ThemesImageLoader.LoadBitmapFromResource(image_path);
            }
            else if (keyStyle == 7)
            {
                image.Width = keyWidth * 2 + keyWidth / 2;
                image.Height = keyHeight;
                String image_path = "keyboard-07.png";
                image.Source = ThemesImageLoader.LoadBitmapFromResource(image_path);
            }
            else if (keyStyle == 8)
            {
                image.Width = keyWidth * 2 + keyWidth / 2 + (keyMargin * 1.5);
                image.Height = keyHeight;
                String image_path = "keyboard-08.png";
                image.Source = ThemesImageLoader.LoadBitmapFromResource(image_path);
            }
            else if (keyStyle == 10)
            {
                // 212 wide and 43 high, reusing the style-6 bitmap.
                image.Width = keyWidth * 5.3;
                image.Height = keyHeight + keyMargin;
                String image_path = "keyboard-06.png";
                image.Source = ThemesImageLoader.LoadBitmapFromResource(image_path);
            }
            else if (keyStyle == 11)
            {
                image.Width = keyWidth;
                // 40 wide and 84.4 high, spanning about two rows.
                image.Height = (keyHeight * 2.11);
                String image_path = "keyboard-11.png";
                image.Source = ThemesImageLoader.LoadBitmapFromResource(image_path);
            }
            else if (keyStyle == 12)
            {
                // The -45 bottom margin lets this 61.2×84 key reach into the row below without
                // pushing that row down.
                image.Margin = new Thickness(0, 0, 0, -45);
                image.Width = keyWidth * 1.53;
                image.Height = keyHeight * 2.1;
                String image_path = "keyboard-12.png";
                image.Source = ThemesImageLoader.LoadBitmapFromResource(image_path);
            }
        }


        /// <summary>
        /// The base version does nothing. MEZone_2p1nd_88 overrides it to send and save the
        /// colours.
        /// </summary>
        internal virtual void SetColorKeyNumbers_Mapping() { }

        /// <summary>
        /// Returns the live list, not a copy, so changes made by the caller show up in this layout.
        /// </summary>
        public List<List<Image>> GetLayoutImage()
        {
            return KeyBoardImages;
        }
        /// <summary>
        /// Only stores the value; it is sent with the next SetColorKeyNumbers_Mapping call.
        /// </summary>
        public void SetBrightness(int brightness)
        {
            bright = brightness;
        }
    }

    /// <summary>
    /// The 88-key layout. The base constructor builds the 6×19 images, then this constructor
    /// resizes special keys, trims the rows and puts the keys into the StackPanel.
    /// </summary>
    class MEZone_2p1nd_88 : MEZoneLayout
    {
        object _addUILock = new object();
        #region >>Constructors
        private LightViewModel viewModel = LightViewModel.CreateInstance;
        /// <summary>
        /// The order matters: KeyboardAdject88 must trim and resize the images before
        /// KeyboardLyout88 wraps each one in a Grid.
        /// </summary>
        public MEZone_2p1nd_88(Grid grid, StackPanel panel, List<List<string>> saveTable) : base(grid, panel, saveTable)
        {
            KeyboardAdject88(KeyBoardImages);
            KeyboardLyout88();
        }

        /// <summary>
        /// Rebuilds the visual keyboard. Each row becomes a horizontal StackPanel, and each key
        /// becomes a Grid with a colour Rectangle as child 0 and the key image as child 1.
        /// SetColorKeyNumbers_Mapping relies on that child order to read colours back. Colours come
        /// from KeyboardColor[row][column].
        /// </summary>
        private async void KeyboardLyout88()
        {
            VerticalKeyboard.Children.Clear();
            for (int i = 0; i < KeyBoardImages.Count; i++)
            {
                StackPanel HorizalKeyboard = new StackPanel();
                HorizalKeyboard.Orientation = System.Windows.Controls.Orientation.Horizontal;
                HorizalKeyboard.VerticalAlignment = System.Windows.VerticalAlignment.Center;
                HorizalKeyboard.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;
                for (int j = 0; j < KeyBoardImages[i].Count; j++)
                {
                    //Specale task
                    if (i == 3 && j == 13)
                    {
                        //Page28上方Enter
                        Image keyimage = KeyBoardImages[i][j];
                        // Fill stretches the bitmap to the width and height set by the key's
                        // style.
                        keyimage.Stretch = System.Windows.Media.Stretch.Fill;
                        Grid keygird = new Grid();
                        // Left margin of 46 (2×3 + 40) leaves a gap one key wide before this key,
                        // where the tall key from the row above hangs down.
                        keygird.Margin = new Thickness(keyMargin * 2 + keyWidth, keyMargin, 0, 0);
                        Rectangle keyrectangle = new Rectangle();
                        keyrectangle.Fill = defaultColor;
                        keygird.Children.Add(keyrectangle);
                        keygird.Children.Add(keyimage);

                        keyrectangle.Fill = GetSolidColorBrush(KeyboardColor[i][j]);

                        HorizalKeyboard.Children.Add(keygird);

                    }
                    else if (i == 2 && j == 13)
                    {
                        Image keyimage = KeyBoardImages[i][j];
                        keyimage.VerticalAlignment = VerticalAlignment.Top;
                        keyimage.Stretch = System.Windows.Media.Stretch.Fill;
                        Grid keygird = new Grid();
                        // The Grid takes the 84-pixel height of the style-12 image. Its -45 bottom
                        // margin keeps the row from growing, so the key overlaps into row 3.
                        keygird.Height = keyimage.Height;
                        keygird.Margin = new Thickness(0 + (keyMargin * 1), 0, 0, -(45));

                        Rectangle keyrectangle = new Rectangle();
                        keyrectangle.Fill = defaultColor;
                        keygird.Children.Add(keyrectangle);
                        keygird.Children.Add(keyimage);
                        keyrectangle.Fill = GetSolidColorBrush(KeyboardColor[i][j]);

                        //At there have a individual key!

                        Rectangle blackRetangle = new Rectangle();
                        // An opaque black block over the lower-left third of the tall key (about
                        // 20.4×42), giving the visible shape the notch of the key below.
                        blackRetangle.Fill = new SolidColorBrush(Color.FromArgb(0xff, 0x00, 0x00, 0x00));
                        blackRetangle.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;
                        blackRetangle.VerticalAlignment = System.Windows.VerticalAlignment.Bottom;
                        blackRetangle.Width = keyimage.Width * 1 / 3;
                        blackRetangle.Height = keyimage.Height * 1 / 2;
                        keygird.Children.Add(blackRetangle);
                        HorizalKeyboard.Children.Add(keygird);

                    }
                    else
                    {
                        // Standard key: 3-pixel left and top gap, rectangle under image.
                        lock (_addUILock)
                        {
                            Image keyimage = KeyBoardImages[i][j];
                            keyimage.Stretch = System.Windows.Media.Stretch.Fill;
                            Grid keygird = new Grid();
                            keygird.Margin = new Thickness(keyMargin, keyMargin, 0, 0);
                            Rectangle keyrectangle = new Rectangle();
                            keyrectangle.Fill = defaultColor;
                            keygird.Children.Add(keyrectangle);
                            keygird.Children.Add(keyimage);

                            keyrectangle.Fill = GetSolidColorBrush(KeyboardColor[i][j]);
                            HorizalKeyboard.Children.Add(keygird);
                        }
                    }
                }

                // Row panels are added top to bottom, so visual row order matches list index.
                VerticalKeyboard.Children.Add(HorizalKeyboard);
            }
        }

        /// <summary>
        /// Gives special keys their wider or taller styles, then drops trailing images so the rows
        /// hold 16, 16, 15, 14, 16 and 11 keys: 88 in all. Removing Last() deletes the final
        /// element because every image is a distinct object.
        /// </summary>
        private void KeyboardAdject88(List<List<Image>> keyBoardImages)
        {
            // Iterates column first over the 19 columns of row 0, so it must run before any row is
            // shortened.
            for (int j = 0; j < keyBoardImages.First().Count; j++)
            {
                for (int i = 0; i < keyBoardImages.Count; i++)
                {
                    if (j == 0 && i == 2)
                    {
                        //tab
                        SetInitlizationKeyBoard(KeyBoardImages[i][j], 3);
                    }
                    if (j == 13 && i == 2)
                    {
                        //Delete to Delete + Back 
                        SetInitlizationKeyBoard(KeyBoardImages[i][j], 12);
                    }
                    if (j == 17 && i == 2)
                    {
                        //左中[]
                        SetInitlizationKeyBoard(KeyBoardImages[i][j], 11);
                    }
                    if (j == 0 && i == 3)
                    {
                        //capslock
                        SetInitlizationKeyBoard(KeyBoardImages[i][j], 2);
                    }
                    if (j == 16 && i == 4)
                    {
                        //right shift
                        SetInitlizationKeyBoard(KeyBoardImages[i][j], 11);
                    }
                    if (j == 0 && i == 5)
                    {
                        //ctrl
                        SetInitlizationKeyBoard(KeyBoardImages[i][j], 3);
                    }
                    if (j == 4 && i == 5)
                    {
                        //win
                        SetInitlizationKeyBoard(KeyBoardImages[i][j], 10);
                    }
                    if (j == 7 && i == 5)
                    {
                        //win
                        SetInitlizationKeyBoard(KeyBoardImages[i][j], 3);
                    }
                }
            }
            //移除Function鍵
            KeyBoardImages[0].Remove(KeyBoardImages[0].Last());
            KeyBoardImages[0].Remove(KeyBoardImages[0].Last());
            KeyBoardImages[0].Remove(KeyBoardImages[0].Last());

            //移除number
            KeyBoardImages[1].Remove(KeyBoardImages[1].Last());
            KeyBoardImages[1].Remove(KeyBoardImages[1].Last());
            KeyBoardImages[1].Remove(KeyBoardImages[1].Last());

            KeyBoardImages[2].Remove(KeyBoardImages[2].Last());
            KeyBoardImages[2].Remove(KeyBoardImages[2].Last());
            KeyBoardImages[2].Remove(KeyBoardImages[2].Last());
            KeyBoardImages[2].Remove(KeyBoardImages[2].Last());

            //移除功能鍵和
            for (int c = 0; c < 5; c++)
            {
                KeyBoardImages[3].Remove(KeyBoardImages[3].Last());
            }
            for (int c = 0; c < 3; c++)
            {
                KeyBoardImages[4].Remove(KeyBoardImages[4].Last());
            }
            // Row 5 keeps 11 of its 19 images.
            for (int c = 0; c < 8; c++)
            {
                KeyBoardImages[5].Remove(KeyBoardImages[5].Last());
            }
        }
        #endregion
        /// <summary>
        /// Reads every key rectangle's colour into a 126-slot buffer addressed by device key
        /// number, sends it as a "UserMode" lighting effect, then saves the colour strings. Keys
        /// are visited row by row, and colorindex jumps over device slots that have no key of their
        /// own in this layout.
        /// </summary>
        internal override async void SetColorKeyNumbers_Mapping()
        {
            MyKeyBoard KeboardStatus = new MyKeyBoard();

            KeboardStatus.function = MyKeyBoardCmd.SetEffectALL;
            //color list
            List<RGB_S> colorlist = new List<RGB_S>();
            // One entry per device slot, IDs 0–125, all black to start, so slots no key maps to
            // are sent as off.
            for (int i = 0; i < 126; i++)
            {
                colorlist.Add(new RGB_S() { R = 0, G = 0, B = 0, ID = Convert.ToUInt32(i) });
            }

            // Example from the switch below: row 1's third key lands on 18, and the next key jumps
            // to 21. Row 4's eleventh key lands on 84, fills slots 84 and 85, and the next key
            // continues at 86.
            int colorindex = 0;
            for (int j = 0; j < KeyBoardImages.Count; j++)
            {
                //row
                for (int i = 0; i < KeyBoardImages[j].Count; i++)
                {
                    // Keys only have a Grid parent after KeyboardLyout88 has run; images without
                    // one are skipped and do not advance colorindex.
                    var rootGrid = (KeyBoardImages[j][i].Parent as Grid);
                    if (rootGrid != null)
                    {
                        var rectangle = (rootGrid.Children[0] as Rectangle);
                        if (rectangle != null)
                        {
                            SolidColorBrush recColor = (SolidColorBrush)rectangle.Fill;

                            //===For 2.1std 88 , Special Keys!===

                            //end and up is reverse
                            if (colorindex == 101)
                            {
                                // Device slots 101 and 102 are swapped relative to the walk order:
                                // the key visited as 101 writes slot 102, and the reverse.
                                colorlist[102].R = recColor.Color.R;
                                colorlist[102].G = recColor.Color.G;
                                colorlist[102].B = recColor.Color.B;
                            }
                            else if (colorindex == 102)
                            {
                                colorlist[101].R = recColor.Color.R;
                                colorlist[101].G = recColor.Color.G;
                                colorlist[101].B = recColor.Color.B;
                            }
                            else
                            {
                                colorlist[colorindex].R = recColor.Color.R;
                                colorlist[colorindex].G = recColor.Color.G;
                                colorlist[colorindex].B = recColor.Color.B;
                            }

                            // The colour string is written back, so the saved table matches what
                            // was sent.
                            KeyboardColor[j][i] = recColor.Color.ToString();
                        }

                        //Page 下底部正中為空格但在使用上要填滿
                        if (colorindex == 84)
                        {
                            // The key at 84 also lights slot 85, so one wide on-screen key drives
                            // both device slots.
                            SolidColorBrush recColor = (SolidColorBrush)rectangle.Fill;
                            colorlist[85].R = recColor.Color.R;
                            colorlist[85].G = recColor.Color.G;
                            colorlist[85].B = recColor.Color.B;
                        }


                        if (colorindex == 101)
                        {
                            SolidColorBrush recColor = (SolidColorBrush)rectangle.Fill;
                            colorlist[102].R = recColor.Color.R;
                            colorlist[102].G = recColor.Color.G;
                            colorlist[102].B = recColor.Color.B;
                        }
                        else if (colorindex == 102)
                        {
                            SolidColorBrush recColor = (SolidColorBrush)rectangle.Fill;
                            colorlist[101].R = recColor.Color.R;
                            colorlist[101].G = recColor.Color.G;
                            colorlist[101].B = recColor.Color.B;
                        }

                        // After writing, the index advances by 1, or by 2–4 for the keys listed,
                        // to skip device slots that the previous wide key covers or that this
                        // layout lacks.
                        switch (colorindex)
                        {
                            //Page29右上第二空key跳過
                            case 84: colorindex += 2; break;

                            //大寫開啟鍵
                            case 80: colorindex += 4; break;
                            //---特殊功能鍵---
                            //左win 左alt 右alt 右win 跳過
                            case 102: colorindex += 3; break;
                            //左ctrl 左alt 右alt跳過
                            case 109: colorindex += 3; break;
                            //跳過右ctrl 左alt 右alt
                            case 112: colorindex += 3; break;

                            //---特殊按鍵---
                            //左shift 因厚度實體按鍵設定顏色跳2
                            case 39: colorindex += 3; break;
                            //左ctrl 特殊
                            case 60: colorindex += 3; break;
                            //右shift
                            case 75: colorindex += 2; break;

                            //Back鍵
                            case 18: colorindex += 3; break;
                            //Space
                            case 105: colorindex += 2; break;
                            //Tab鍵
                            case 33: colorindex += 2; break;

                            //其他跳過右shift
                            case 42: colorindex += 2; break;
                            case 63: colorindex += 2; break;
                            default:
                                colorindex++; break;
                        }
                    }
                }
            }

            // Lighting mode at speed "1", with brightness from bright, no direction and no save to
            // the keyboard's non-volatile storage.
            KeboardStatus.function = MyKeyBoardCmd.SetEffectALL;
            KeboardStatus.mode = RGBKB_Mode.Lighting.ToString();
            KeboardStatus.speed = "1";
            KeboardStatus.light = bright.ToString();
            KeboardStatus.effect = "UserMode";
            KeboardStatus.direction = RGBKB_Direction.None.ToString();
            KeboardStatus.nv_save = RGBKB_NV_SAVE.NOT_SAVE.ToString();
            //color
            KeboardStatus.color = new color();
            KeboardStatus.color.isCircular = false;
            // ColorBlocks is 126, the full buffer length, not the number of visible keys.
            KeboardStatus.color.ColorBlocks = colorlist.Count;
            KeboardStatus.color.ColorBuffer = colorlist.ToArray();

            // Sent before saving, so a failure to save does not stop the keyboard update.
            viewModel.SendTopicToServer(keyBoardTopic, KeboardStatus);
            try
            {
                // Stored under "CustomerSave_UserMode_Color". Failures are swallowed, and because
                // the method is async void the caller cannot await or observe the save.
                await SettingsStorageExtensions.SaveAsync(_SaveCustomerColorCmd + "_UserMode_Color", KeyboardColor);
            }
            catch (System.Exception)
            {
            }
        }
    }
}
