/*
 * Drives the keyboard backlight settings view. A single shared instance builds the effect and
 * direction image buttons at runtime and tracks the user's choices in two MyKeyBoard objects, one
 * for lighting and night mode and one for welcome mode. It pushes them on the "Keyboard/Ctrl"
 * topic through LightViewModel.SendTopicToServer. On load it reads the chosen profile slot and
 * asks for status, and the first "Keyboard/Status" reply arriving through LightDataChange restores
 * that slot's saved settings into the sliders, palette and effect buttons. Most edits funnel into
 * setEffectFinally, which sends the welcome object in Welcome mode and otherwise updates, saves
 * and sends the lighting object. Slider handlers act only while a focus flag is set, so values
 * written by code send nothing.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Documents;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Shapes;
using System.Windows.Threading;
using UWP_Refactor;
using UWP_Refactor.Helpers;
using UWP_Refactor.Models;
using UWP_Refactor.Views;

namespace GamingCenterU.Views.LightView_SubView
{
    /// <summary>
    /// KeboardLightView.xaml 的互動邏輯
    /// </summary>
    public sealed partial class KeboardLightView : ContentControl
    {
        /// <summary>
        /// The single instance is created when the class is first used. The constructor is private,
        /// so CreateInstance is the only way to reach it, and every caller shares the same buttons
        /// and state.
        /// </summary>
        private static readonly KeboardLightView _KeboardLightView = new KeboardLightView();
        /// <summary>
        /// Returns the shared LightViewModel held in viewModel. The constructor also makes it the
        /// DataContext, so XAML bindings and the tooltips built in code resolve against it.
        /// </summary>
        public UWP_Refactor.ViewModels.LightViewModel ViewModel
        {
            get { return viewModel; }
        }
        public static KeboardLightView CreateInstance { get { return _KeboardLightView; } }
        private UWP_Refactor.ViewModels.LightViewModel viewModel = UWP_Refactor.ViewModels.LightViewModel.CreateInstance;
        private UWP_Refactor.ViewModels.SettingViewModel settingViewmodel = UWP_Refactor.ViewModels.SettingViewModel.CreateInstance;
        /// <summary>
        /// Holds lighting and night settings. It is what gets sent for those modes and what is
        /// saved for the current slot, and InitializeKeyborad replaces it outright with the object
        /// loaded from storage.
        /// </summary>
        private UWP_Refactor.Models.MyKeyBoard LightingKeboardStatus = null;
        /// <summary>
        /// Holds welcome-mode settings. It is filled from the sliders and palette and sent, but
        /// this view never writes it to storage.
        /// </summary>
        private UWP_Refactor.Models.MyKeyBoard WelcomeKeyBoardStatus = null;
        private List<RGBKB_Effect> effectList = new List<RGBKB_Effect>();   //燈光模式選單列表
        private List<RGBKB_Effect> welcomeffList = new List<RGBKB_Effect>();  //迎賓模式選單列表
        private List<RGBKB_Direction> directList = new List<RGBKB_Direction>();
        private const string lighBarTopic = "MyRgbLightbar/Control";
        /// <summary>
        /// Topic for every keyboard command in this view, including the GETSTATUS request and the
        /// brightness, power and effect messages.
        /// </summary>
        private const string keyBoardTopic = "Keyboard/Ctrl";
        /// <summary>
        /// Index of the palette ellipse the next picked color will fill. -1 means no slot has been
        /// chosen yet, and SelectColorChanged ignores colors until Ellipse_MouseLeftButtonDown or
        /// ChangeEffectColorCount sets it.
        /// </summary>
        private int ColorStartIndex = -1;  //設定目前將顏色帶入按鍵色盤的開始值
        /// <summary>
        /// Decides in setEffectFinally which object is sent: Welcome sends WelcomeKeyBoardStatus,
        /// while Lighting and Night both send LightingKeboardStatus.
        /// </summary>
        private RGBKB_Mode SelectedModeStatus;  //選取目前迎賓或者燈光模式
        /// <summary>
        /// One-based profile slot. It forms storage keys such as "CustomerSave_1" and picks
        /// CustomerSatackPanel.Children[slot - 1] in InitalizeConfigBtn.
        /// </summary>
        private int _CustomerChoiceIndex = 1;  //選取自定義的索引位置
        /// <summary>
        /// Prefix to which an underscore and the slot number are appended to build each slot's
        /// storage key.
        /// </summary>
        private string _SaveCustomerColorCmd = "CustomerSave";  //儲存自定義色盤
        private string _SaveCustomerIndex = "CusomerIndex"; //儲存目前自定義色盤的使用索引
        /// <summary>
        /// Names of the highlighted lighting and welcome effect buttons. The mouse-leave handlers
        /// compare against them so the selected button keeps its highlighted image.
        /// </summary>
        private string SelectEffectName = null;
        private string SelectWelcomeName = null;
        /// <summary>
        /// Re-armed on every Page_Loaded. The first "Keyboard/Status" after that restores the saved
        /// slot and clears this flag, so later status messages only update brightness.
        /// </summary>
        private bool FristInLightPage = true;
        /// <summary>
        /// Gates the brightness and speed ValueChanged handlers. The flags are set by focus or
        /// mouse-enter events, so values written from code, as in InitializeKeyborad or status
        /// updates, send nothing while the flags are off.
        /// </summary>
        private bool brightFoucs = false;
        private bool speedFoucs = false;
        /// <summary>
        /// Number of palette ellipses in use: 7 normally, or 4 for the single effect on four-zone
        /// keyboards. Ellipses from this index on are collapsed, and SelectColorChanged wraps back
        /// to slot 0 when it reaches this index.
        /// </summary>
        private int ColorMax = 7;
        private SolidColorBrush rainbowColor;
        private static readonly int _decimaldigits = 2;  //錄取小數點後位數來比較數值配合圖型演算法
        /// <summary>
        /// 構造
        /// </summary>
        private KeboardLightView()
        {
            InitializeComponent();
            this.DataContext = ViewModel;
            // Gives the view model this view's dispatcher so it can reach the UI thread.
            viewModel.dispatcher = this.Dispatcher;
            // The page starts on the Lighting tab, matching the highlighted LightingImage set
            // below.
            SelectedModeStatus = RGBKB_Mode.Lighting;

            // Both state objects exist from the start with their mode strings set, so handlers can
            // write to them before any saved slot is loaded.
            LightingKeboardStatus = new MyKeyBoard();
            LightingKeboardStatus.mode = RGBKB_Mode.Lighting.ToString();
            WelcomeKeyBoardStatus = new MyKeyBoard();
            WelcomeKeyBoardStatus.mode = RGBKB_Mode.Welcome.ToString();
            effectList = viewModel.GetEffectList();
            welcomeffList = viewModel.GetWelcomeList();

            // Removing before adding keeps exactly one subscription of each handler on the shared
            // view model.
            viewModel.PropertyChangeCode -= ViewModel_PropertyChangeCode;
            viewModel.PropertyChangeCode += ViewModel_PropertyChangeCode;
            ViewModel.LightDataChange -= KeyboardDataChange;
            ViewModel.LightDataChange += KeyboardDataChange;   //加載背光模組的數值改變時，UI跟隨者更改數值
            LightingImage.Source = ThemesImageLoader.LoadBitmapFromResource("btn-small-h.png");
            WelcomeImage.Source = ThemesImageLoader.LoadBitmapFromResource("btn-small-n.png");
            InitlizeEffectIcon();
        }
      
        //初始化顏色特效按鈕
        private void InitlizeEffectIcon()
        {
            // The lighting list is split into rows of 6, 6 and 4, holding indexes 0-5, 6-11 and
            // 12-15. A shorter list leaves later rows short or empty, and entries past index 15
            // get no button.
            InitlaizeEffectList(effectList, Lighting_Efflist_1, 0, 6);
            InitlaizeEffectList(effectList, Lighting_Efflist_2, 6, 6);
            InitlaizeEffectList(effectList, Lighting_Efflist_3, 12, 4);
            // Every welcome effect goes into one row.
            InitlaizeWelcomeEffectList(welcomeffList, Welcome_Efflist_1, 0, welcomeffList.Count);
        }
        //初始化背光的顏色特效按鈕
        private void InitlaizeEffectList(List<RGBKB_Effect> _EffectList, StackPanel panel, int skipNums, int takeNums)
        {
            // Any exception while building a row is swallowed, leaving whatever buttons were added
            // before it.
            try
            {
                panel.Children.Clear();
                foreach (var effectItem in _EffectList.Skip(skipNums).Take(takeNums))
                {
                    Image tempImage = new Image();
                    // The effect's enum name becomes the image's Name. The effect string stored
                    // and sent, the lookups by FindImage and the image file names are all derived
                    // from it.
                    tempImage.Name = effectItem.ToString();
                    tempImage.MouseLeftButtonDown += EffectImage_PointerPressed;
                    tempImage.MouseEnter += EffectImage_PointerEntered;
                    tempImage.MouseLeave += EffectImage_PointerExited;
                    tempImage.Width = 30;
                    tempImage.Height = 30;
                    // For effect Single this gives "btn-single-n.png". The same name ending in
                    // "h.png" is the highlighted image used on hover and selection.
                    String imageName = String.Join("-", "btn", effectItem.ToString().ToLowerInvariant(), "n.png");
                    tempImage.Source = ThemesImageLoader.LoadBitmapFromResource(imageName);
                    tempImage.Margin = new Thickness(5, 5, 0, 0);
                    tempImage.DataContext = viewModel;
                    // The tooltip binds one way to a view-model property named "str" plus the
                    // effect name, for example "strSingle", so its text follows the view model.
                    Binding myBinding = new Binding("str" + effectItem.ToString());
                    myBinding.Mode = BindingMode.OneWay;
                    tempImage.SetBinding(ToolTipService.ToolTipProperty, myBinding);
                    panel.Children.Add(tempImage);
                }
            }
            catch (Exception)
            {

            }
        }
        //初始化迎賓的顏色特效按鈕
        private void InitlaizeWelcomeEffectList(List<RGBKB_Effect> _EffectList, StackPanel panel, int skipNums, int takeNums)
        {
            // Same construction as the lighting rows, but without a try block and with the welcome
            // handlers, which record selections in SelectWelcomeName and WelcomeKeyBoardStatus.
            panel.Children.Clear();
            foreach (var effectItem in _EffectList.Skip(skipNums).Take(takeNums))
            {
                Image tempImage = new Image();
                tempImage.Name = effectItem.ToString();
                tempImage.MouseLeftButtonDown += WelcomeEffectImage_PointerPressed;
                tempImage.MouseEnter += WelcomeEffectImage_PointerEntered;
                tempImage.MouseLeave += WelcomeEffectImage_PointerExited;
                tempImage.Width = 30;
                tempImage.Height = 30;
                String imageName = "btn-" + effectItem.ToString().ToLowerInvariant() + "-n.png";
                tempImage.Source = ThemesImageLoader.LoadBitmapFromResource(imageName);
                tempImage.Margin = new Thickness(5, 5, 0, 0);
                tempImage.DataContext = viewModel;
                Binding myBinding = new Binding("str" + effectItem.ToString());
                myBinding.Mode = BindingMode.OneWay;
                tempImage.SetBinding(ToolTipService.ToolTipProperty, myBinding);
                panel.Children.Add(tempImage);
            }
        }
        /// <summary>
        /// Reverts to the normal image on mouse leave unless this button is the selected welcome
        /// effect.
        /// </summary>
        private void WelcomeEffectImage_PointerExited(object sender, MouseEventArgs e)
        {
            Image img = sender as Image;

            if (img != null)
            {
                if (SelectWelcomeName != img.Name)
                {
                    string imageName = "btn-" + img.Name.ToString().ToLowerInvariant() + "-n.png";
                    img.Source = ThemesImageLoader.LoadBitmapFromResource(imageName);
                }

            }
        }

        /// <summary>
        /// Hover always shows the highlighted "-h.png" image, whether or not the button is
        /// selected.
        /// </summary>
        private void WelcomeEffectImage_PointerEntered(object sender, MouseEventArgs e)
        {
            Image img = sender as Image;
            if (img != null)
            {
                string imageName = "btn-" + img.Name.ToString().ToLowerInvariant() + "-h.png";
                img.Source = ThemesImageLoader.LoadBitmapFromResource(imageName);
            }
        }

        /// <summary>
        /// Selecting a welcome effect clears highlights in the effect list and resizes the palette.
        /// It fills WelcomeKeyBoardStatus from the sliders and palette, rebuilds the direction
        /// buttons for the effect and then presses a direction. That press is the step that
        /// actually sends the command.
        /// </summary>
        private void WelcomeEffectImage_PointerPressed(object sender, MouseButtonEventArgs e)
        {
            Image tempImage = sender as Image;
            if (tempImage != null)
            {
                EffectImageClear(tempImage);
                SelectWelcomeName = tempImage.Name;
                String imageName = "btn-" + tempImage.Name.ToString().ToLowerInvariant() + "-h.png";
                // Resizes the visible palette for this effect before the buffer is built.
                // GetColorList still reads every ellipse, collapsed or not.
                ChangeEffectColorCount(tempImage.Name.ToLowerInvariant());
                tempImage.Source = ThemesImageLoader.LoadBitmapFromResource(imageName);

                WelcomeKeyBoardStatus.mode = RGBKB_Mode.Welcome.ToString();
                WelcomeKeyBoardStatus.effect = tempImage.Name;
                WelcomeKeyBoardStatus.function = MyKeyBoardCmd.SetEffectALL;
                // Convert.ToInt32 rounds a double to the nearest integer with ties to even, so a
                // slider value of 2.5 is sent as "2" and 3.5 as "4".
                WelcomeKeyBoardStatus.light = Convert.ToInt32(Bright.Value).ToString();
                WelcomeKeyBoardStatus.speed = Convert.ToInt32(Speed.Value).ToString();
                // A direction already chosen is kept across effect changes; only an unset one
                // becomes None.
                if (WelcomeKeyBoardStatus.direction == null) WelcomeKeyBoardStatus.direction = RGBKB_Direction.None.ToString();
                WelcomeKeyBoardStatus.nv_save = RGBKB_NV_SAVE.NOT_SAVE.ToString();
                WelcomeKeyBoardStatus.color = new color()
                {
                    isCircular = true,
                    ColorBlocks = GetColorList().Count,
                    ColorBuffer = GetColorList().ToArray()
                };

                //Initlaize effect Direction icon

                EffectDirection.Children.Clear();
                // Direction buttons differ per effect. The view model supplies the allowed set for
                // the effect name just stored.
                foreach (var direction in viewModel.GetDirectionList(WelcomeKeyBoardStatus.effect))
                {
                    Image directimage = new Image();
                    directimage.Name = direction.ToString();
                    directimage.MouseLeftButtonDown += WelcomeDirection_PointerPressed1;
                    directimage.MouseEnter += Directimage_PointerEntered;
                    directimage.MouseLeave += Directimage_PointerExited;
                    directimage.Width = 30;
                    directimage.Height = 30;
                    // Directions map to shared arrow images: RightLeft uses the "L" image,
                    // LeftRight "R", DownUp "up", UpDown "down", and OnKeyPressed "click".
                    if (direction.Equals(RGBKB_Direction.RightLeft)) imageName = "btn-L-n.png";
                    else if (direction.Equals(RGBKB_Direction.LeftRight)) imageName = "btn-R-n.png";
                    else if (direction.Equals(RGBKB_Direction.DownUp)) imageName = "btn-up-n.png";
                    else if (direction.Equals(RGBKB_Direction.UpDown)) imageName = "btn-down-n.png";
                    else if (direction.Equals(RGBKB_Direction.None)) imageName = "btn-none-n.png";
                    else if (direction.Equals(RGBKB_Direction.OnKeyPressed)) imageName = "btn-click-n.png";
                    directimage.Source = ThemesImageLoader.LoadBitmapFromResource(imageName);
                    directimage.Margin = new Thickness(5, 5, 0, 0);
                    EffectDirection.Children.Add(directimage);
                }
                // Reselects the direction already held if the new effect offers it; otherwise the
                // first button is pressed. A null direction matches no button, so it also falls
                // back to the first. The handler never reads its event args, so code calls it with
                // null.
                Image SelectDirectionImage = DirectionImagePointer(WelcomeKeyBoardStatus.direction);
                if (SelectDirectionImage == null)
                    WelcomeDirection_PointerPressed1(EffectDirection.Children[0], null);
                else
                    WelcomeDirection_PointerPressed1(SelectDirectionImage, null);
            }

        }

        /// <summary>
        /// Highlights the pressed direction, stores its enum name in WelcomeKeyBoardStatus and
        /// sends through setEffectFinally. Code also calls it with null event args.
        /// </summary>
        private void WelcomeDirection_PointerPressed1(object sender, MouseEventArgs e)
        {
            Image tempImage = sender as Image;
            if (tempImage != null)
            {
                DirectionImageClear();
                if (tempImage != null)
                {
                    string imageName = tempImage.Name;
                    // Fallback file name used when the button's name matches none of the known
                    // directions.
                    string finalDirectionName = " Assets/StoreLogo.png";
                    if (imageName.Equals(RGBKB_Direction.RightLeft.ToString())) finalDirectionName = "btn-L-h.png";
                    else if (imageName.Equals(RGBKB_Direction.LeftRight.ToString())) finalDirectionName = "btn-R-h.png";
                    else if (imageName.Equals(RGBKB_Direction.DownUp.ToString())) finalDirectionName = "btn-up-h.png";
                    else if (imageName.Equals(RGBKB_Direction.UpDown.ToString())) finalDirectionName = "btn-down-h.png";
                    else if (imageName.Equals(RGBKB_Direction.None.ToString())) finalDirectionName = "btn-none-h.png";
                    else if (imageName.Equals(RGBKB_Direction.OnKeyPressed.ToString())) finalDirectionName = "btn-click-h.png";

                    tempImage.Source = ThemesImageLoader.LoadBitmapFromResource(finalDirectionName);
                    WelcomeKeyBoardStatus.direction = imageName;
                    if (WelcomeKeyBoardStatus != null)
                        setEffectFinally("WelcomeDirection");
                }
            }
        }

        /// <summary>
        /// Resets every effect image in the list that holds the given one. Its parent is a row and
        /// the row's parent holds all rows, so the three lighting rows are cleared together and the
        /// welcome row on its own.
        /// </summary>
        private void EffectImageClear(Image image)
        {
            StackPanel stackpanel = image.Parent as StackPanel;
            if (stackpanel != null)
            {
                StackPanel ScrollViewerLighingEffectList = stackpanel.Parent as StackPanel;
                foreach (var tempPanelItem in ScrollViewerLighingEffectList.Children)
                {
                    if (tempPanelItem is StackPanel)
                    {
                        StackPanel panelItem = tempPanelItem as StackPanel;
                        foreach (var item in panelItem.Children)
                        {
                            if (item is Image)
                            {
                                Image currentPressedImage = item as Image;
                                String imageName = String.Join("-", "btn", currentPressedImage.Name.ToString().ToLowerInvariant(), "n.png");
                                currentPressedImage.Source = ThemesImageLoader.LoadBitmapFromResource(imageName);
                            }
                        }
                    }
                }
            }

        }

        /// <summary>
        /// Lighting counterpart of the welcome mouse-leave handler; the selected effect keeps its
        /// highlight.
        /// </summary>
        private void EffectImage_PointerExited(object sender, MouseEventArgs e)
        {
            Image img = sender as Image;

            if (img != null)
            {
                if (SelectEffectName != img.Name)
                {
                    String imageName = String.Join("-", "btn", img.Name.ToString().ToLowerInvariant(), "n.png");
                    img.Source = ThemesImageLoader.LoadBitmapFromResource(imageName);
                }

            }
        }

        private void EffectImage_PointerEntered(object sender, MouseEventArgs e)
        {
            Image img = sender as Image;
            if (img != null)
            {
                String imageName = String.Join("-", "btn", img.Name.ToString().ToLowerInvariant(), "h.png");
                img.Source = ThemesImageLoader.LoadBitmapFromResource(imageName);
            }
        }

        /// <summary>
        /// Selecting a lighting effect clears highlights, resizes the palette, stores the effect
        /// name, rebuilds the direction buttons and presses one of them; that press saves and sends
        /// LightingKeboardStatus. InitializeKeyborad, SetDefault and the Alphabet shortcuts call it
        /// with null event args.
        /// </summary>
        private void EffectImage_PointerPressed(object sender, MouseButtonEventArgs e)
        {
            Image tempImage = sender as Image;
            if (tempImage != null)
            {
                EffectImageClear(tempImage);
                String imageName = String.Join("-", "btn", tempImage.Name.ToString().ToLowerInvariant(), "h.png");
                ChangeEffectColorCount(tempImage.Name.ToLowerInvariant());
                tempImage.Source = ThemesImageLoader.LoadBitmapFromResource(imageName);
                LightingKeboardStatus.effect = tempImage.Name;
                SelectEffectName = tempImage.Name.ToString();
                // For the Alphabet effect the text box content is copied in. setEffect copies it
                // again before each send.
                if (SelectEffectName.ToLowerInvariant().Contains("alphabet")) LightingKeboardStatus.alphabet = AlphabetText.Text;
                //Initlaize effect Direction icon
                EffectDirection.Children.Clear();
                foreach (var direction in viewModel.GetDirectionList(LightingKeboardStatus.effect))
                {
                    Image directimage = new Image();
                    directimage.Name = direction.ToString();
                    directimage.MouseLeftButtonDown += Direction_PointerPressed1;
                    directimage.MouseEnter += Directimage_PointerEntered;
                    directimage.MouseLeave += Directimage_PointerExited;
                    directimage.Width = 30;
                    directimage.Height = 30;
                    if (direction.Equals(RGBKB_Direction.RightLeft)) imageName = "btn-L-n.png";
                    else if (direction.Equals(RGBKB_Direction.LeftRight)) imageName = "btn-R-n.png";
                    else if (direction.Equals(RGBKB_Direction.DownUp)) imageName = "btn-up-n.png";
                    else if (direction.Equals(RGBKB_Direction.UpDown)) imageName = "btn-down-n.png";
                    else if (direction.Equals(RGBKB_Direction.None)) imageName = "btn-none-n.png";
                    else if (direction.Equals(RGBKB_Direction.OnKeyPressed)) imageName = "btn-click-n.png";
                    directimage.Source = ThemesImageLoader.LoadBitmapFromResource(imageName);
                    directimage.Margin = new Thickness(5, 5, 0, 0);
                    EffectDirection.Children.Add(directimage);
                }
                // Same direction reuse as the welcome handler: LightingKeboardStatus.direction is
                // kept when the new effect offers it; otherwise the first button is pressed.
                Image SelectDirectionImage = DirectionImagePointer(LightingKeboardStatus.direction);
                if (SelectDirectionImage == null)
                    Direction_PointerPressed1(EffectDirection.Children[0], null);
                else
                    Direction_PointerPressed1(SelectDirectionImage, null);
            }
        }


        private ToolTip GetMutilanguageMapping(String effectName)
        {
            ToolTip tooltip = new ToolTip();
            tooltip.Background = new SolidColorBrush(Colors.DarkGray);
            if (viewModel.GetLanguageMappingString().Count > 0)
                tooltip.Content = viewModel.GetLanguageMappingString()[effectName];
            return tooltip;
        }

        /// <summary>
        /// Returns every direction button to its normal image before one is highlighted.
        /// </summary>
        private void DirectionImageClear()
        {
            string imageName = null;
            foreach (var item in EffectDirection.Children)
            {
                var image = item as Image;
                if (image != null)
                {
                    if (image.Name.Equals(RGBKB_Direction.RightLeft.ToString())) imageName = "btn-L-n.png";
                    else if (image.Name.Equals(RGBKB_Direction.LeftRight.ToString())) imageName = "btn-R-n.png";
                    else if (image.Name.Equals(RGBKB_Direction.DownUp.ToString())) imageName = "btn-up-n.png";
                    else if (image.Name.Equals(RGBKB_Direction.UpDown.ToString())) imageName = "btn-down-n.png";
                    else if (image.Name.Equals(RGBKB_Direction.None.ToString())) imageName = "btn-none-n.png";
                    else if (image.Name.Equals(RGBKB_Direction.OnKeyPressed.ToString())) imageName = "btn-click-n.png";
                    image.Source = ThemesImageLoader.LoadBitmapFromResource(imageName);
                }
            }
        }

        private void Directimage_PointerExited(object sender, MouseEventArgs e)
        {

        }

        private void Directimage_PointerEntered(object sender, MouseEventArgs e)
        {

        }

        /// <summary>
        /// Lighting counterpart of WelcomeDirection_PointerPressed1. It also recognises Sync, shown
        /// with the click image, and stores the direction in LightingKeboardStatus.
        /// setEffectFinally still chooses by SelectedModeStatus, so Night mode takes the same path.
        /// </summary>
        private void Direction_PointerPressed1(object sender, MouseEventArgs e)
        {
            Image tempImage = sender as Image;
            if (tempImage != null)
            {
                DirectionImageClear();
                if (tempImage != null)
                {
                    string imageName = tempImage.Name;
                    string finalDirectionName = " Assets/StoreLogo.png";
                    if (imageName.Equals(RGBKB_Direction.RightLeft.ToString())) finalDirectionName = "btn-L-h.png";
                    else if (imageName.Equals(RGBKB_Direction.LeftRight.ToString())) finalDirectionName = "btn-R-h.png";
                    else if (imageName.Equals(RGBKB_Direction.DownUp.ToString())) finalDirectionName = "btn-up-h.png";
                    else if (imageName.Equals(RGBKB_Direction.UpDown.ToString())) finalDirectionName = "btn-down-h.png";
                    else if (imageName.Equals(RGBKB_Direction.None.ToString())) finalDirectionName = "btn-none-h.png";
                    else if (imageName.Equals(RGBKB_Direction.OnKeyPressed.ToString())) finalDirectionName = "btn-click-h.png";
                    else if (imageName.Equals(RGBKB_Direction.Sync.ToString())) finalDirectionName = "btn-click-h.png";
                    tempImage.Source = ThemesImageLoader.LoadBitmapFromResource(finalDirectionName);
                    LightingKeboardStatus.direction = imageName;
                    setEffectFinally("Direction");
                }
            }
        }

        /// <summary>
        /// Restores the stored slot number, highlights its button and asks for keyboard status. The
        /// slot's settings are restored later, when the "Keyboard/Status" reply reaches
        /// KeyboardDataChange with FristInLightPage set.
        /// </summary>
        private async void Page_Loaded(object sender, RoutedEventArgs e)
        {
            var custumerindex = await SettingsStorageExtensions.ReadAsync<int>(_SaveCustomerIndex);
            // A stored 0 is treated as no choice and leaves slot 1, which also keeps
            // InitalizeConfigBtn from indexing Children[-1].
            if (custumerindex != 0) _CustomerChoiceIndex = custumerindex;
            InitalizeConfigBtn(_CustomerChoiceIndex);
            FristInLightPage = true;
            ViewModel.SendTopicToServer(keyBoardTopic, new a<String>("GETSTATUS"));
            ViewModel.SendTopicToServer("Customize/Control", new a<String>(SupportAction.GETSETUPINFO.ToString()));
        }


        /// <summary>
        /// Loads the saved settings for a slot and pushes them into the controls. brightness
        /// overrides the saved light level unless it is -1; callers pass the device's current
        /// brightness or, from the slot buttons, the default 3. With no saved data, SetDefault's
        /// values are applied instead. Any exception ends the restore silently.
        /// </summary>
        private async void InitializeKeyborad(int ChoiceIndex, double brightness = 3)
        {
            // The key is the prefix, an underscore and the slot, for example "CustomerSave_2".
            MyKeyBoard LightingKeyboardSaveTemp = await SettingsStorageExtensions.ReadAsync<MyKeyBoard>(_SaveCustomerColorCmd + "_" + ChoiceIndex);
            try
            {
                if (LightingKeyboardSaveTemp != null)
                {
                    // The loaded object replaces the lighting state outright, so all later
                    // handlers edit and save it.
                    LightingKeboardStatus = LightingKeyboardSaveTemp;
                    // Example: brightness 5 stores "5", while brightness -1 keeps the saved
                    // string.
                    LightingKeboardStatus.light = brightness == -1 ? LightingKeboardStatus.light : brightness.ToString();
                    if (LightingKeboardStatus.mode == RGBKB_Mode.Lighting.ToString())
                    {
                        // Calls the tab handlers directly with LightingGrid so the Lighting tab
                        // image and panels appear. The button-up handler resets SelectedModeStatus
                        // to Lighting, which the following lines then settle.
                        Lighting_MouseLeftButtonDown(LightingGrid, null);
                        Lighting_MouseLeftButtonUp(LightingGrid, null);
                        viewModel.NightModeSwitch = false;
                        SelectedModeStatus = RGBKB_Mode.Lighting;
                        ReflashNightColorPicker();
                        // backgroundcolor is one-based, because NightMode_Rectangle_PointerPressed
                        // stores index + 1. So 3 outlines the third rectangle, and 0 is treated as
                        // the first.
                        int colorindex = LightingKeboardStatus.backgroundcolor - 1;
                        if (colorindex == -1) colorindex = 0;
                        if (NightModeColorSelector.Children[colorindex] is Rectangle)
                        {
                            Rectangle rectangle = NightModeColorSelector.Children[colorindex] as Rectangle;
                            rectangle.Stroke = new SolidColorBrush(Color.FromArgb(255, 255, 255, 255));
                        }
                    }
                    else if (LightingKeboardStatus.mode == RGBKB_Mode.Night.ToString())
                    {
                        Lighting_MouseLeftButtonDown(LightingGrid, null);
                        Lighting_MouseLeftButtonUp(LightingGrid, null);
                        viewModel.NightModeSwitch = true;
                        // Set after the tab calls, because Lighting_MouseLeftButtonUp has just
                        // reset it to Lighting.
                        SelectedModeStatus = RGBKB_Mode.Night;
                        ReflashNightColorPicker();
                        int colorindex = LightingKeboardStatus.backgroundcolor - 1;
                        if (colorindex == -1) colorindex = 0;
                        if (NightModeColorSelector.Children[colorindex] is Rectangle)
                        {
                            Rectangle rectangle = NightModeColorSelector.Children[colorindex] as Rectangle;
                            rectangle.Stroke = new SolidColorBrush(Color.FromArgb(255, 255, 255, 255));
                        }
                    }
                    else
                    {
                        // Any other mode string is treated as Welcome; the tab panels are not
                        // switched in this branch.
                        viewModel.NightModeSwitch = false;
                        SelectedModeStatus = RGBKB_Mode.Welcome;
                    }

                    AlphabetText.Text = LightingKeboardStatus.alphabet;
                    // The ValueChanged handlers send only while their focus flag is set, so these
                    // assignments normally just move the sliders.
                    Speed.Value = Convert.ToDouble(LightingKeboardStatus.speed);
                    Bright.Value = Convert.ToDouble(LightingKeboardStatus.light);
                    int index = 0;
                    // Palette ellipses are filled from ColorBuffer in child order, so the saved
                    // buffer needs at least as many entries as ColorSelector has children. A
                    // shorter buffer throws, and the catch ends the restore at this point.
                    foreach (var color in ColorSelector.Children)
                    {
                        RGB_S currentColor = LightingKeboardStatus.color.ColorBuffer[index];
                        Ellipse elisp = color as Ellipse;
                        SolidColorBrush brush = new SolidColorBrush(new Color() { A = 0xFF, R = (byte)currentColor.R, G = (byte)currentColor.G, B = (byte)currentColor.B });
                        elisp.Fill = brush;
                        index++;
                    }

                    if (LightingKeboardStatus.effect != null)
                    {
                        Image SelectImage;
                        // A saved welcome effect is looked up in the welcome row and any other in
                        // the lighting rows. Either way the lighting press handler runs, which
                        // rebuilds direction buttons and sends the lighting object through
                        // setEffectFinally.
                        if (LightingKeboardStatus.mode == RGBKB_Mode.Welcome.ToString())
                            SelectImage = WelcomeImagePointer(LightingKeboardStatus.effect);
                        else
                            SelectImage = EffectImagePointer(LightingKeboardStatus.effect);
                        if (SelectImage != null)
                        {
                            EffectImage_PointerPressed(SelectImage, null);
                        }
                    }
                }
                else
                {
                    // With no saved slot, starts in Lighting mode with defaults at the requested
                    // brightness.
                    SelectedModeStatus = RGBKB_Mode.Lighting;
                    viewModel.NightModeSwitch = false;
                    SetDefault(Convert.ToInt32(brightness));
                    Lighting_MouseLeftButtonDown(LightingImage, null);
                    Lighting_MouseLeftButtonUp(LightingImage, null);
                }
                // Selects the first palette slot, so the next picked color fills slot 0.
                Ellipse_MouseLeftButtonDown(FirstColor, null);
            }
            catch (Exception)
            {

            }
        }

        /// <summary>
        /// Linear search of one row by element Name; returns null when no image matches.
        /// </summary>
        public Image FindImage(StackPanel panel, String itemName)
        {
            foreach (var item in panel.Children)
            {
                if (item is Image)
                {
                    Image img = item as Image;
                    if (img.Name.Equals(itemName))
                        return img;
                }
            }
            return null;
        }

        private Image WelcomeImagePointer(String ImageName)
        {
            Image img = FindImage(Welcome_Efflist_1, ImageName);
            if (img != null)
            {
                return img;
            }
            return null;
        }

        /// <summary>
        /// Searches the three lighting rows; the first row holding a match wins.
        /// </summary>
        private Image EffectImagePointer(String ImageName)
        {
            Image img = FindImage(Lighting_Efflist_1, ImageName);
            Image img1 = FindImage(Lighting_Efflist_2, ImageName);
            Image img2 = FindImage(Lighting_Efflist_3, ImageName);
            if (img != null)
            {
                return img;
            }
            else if (img1 != null)
            {
                return img1;
            }
            else if (img2 != null)
            {
                return img2;
            }
            return null;
        }

        /// <summary>
        /// Finds the direction button whose Name equals the given enum name. A null or unknown name
        /// gives null.
        /// </summary>
        private Image DirectionImagePointer(String ImageName)
        {
            foreach (var item in EffectDirection.Children)
            {
                Image img = item as Image;
                if (img != null)
                {
                    if (img.Name.Equals(ImageName))
                        return img;
                }

            }
            return null;
        }

        private void ViewModel_PropertyChangeCode(object sender)
        {
        }

        private void ChangeTipLanguage(StackPanel Efflist)
        {
        }

        /// <summary>
        /// Handles LightDataChange, where sender carries the topic string; only "Keyboard/Status"
        /// is acted on. The work is marshalled to the UI thread with a synchronous
        /// Dispatcher.Invoke at Background priority, and exceptions are swallowed.
        /// </summary>
        private async void KeyboardDataChange(object sender, object v)
        {
            // If no state object exists yet, the view model's current keyboard data is used.
            if (LightingKeboardStatus == null)
                LightingKeboardStatus = viewModel.GetCurrentKeyBoardData();
            switch (sender)
            {
                case "Keyboard/Status":
                    try
                    {
                        this.Dispatcher?.Invoke(new Action(async () =>
                        {
                            // The slider follows the device's level. The brightness handler sends
                            // only while brightFoucs is set, so this does not echo a command.
                            Bright.Value = ViewModel.KeyboardBrightness;
                            if (LightingKeboardStatus != null)
                            {
                                LightingKeboardStatus.light = ViewModel.KeyboardBrightness.ToString();
                            }


                            if (FristInLightPage)
                            {
                                // InitializeKeyborad is async void and not awaited. It returns at
                                // its first await on storage, so the welcome highlighting below
                                // runs before the saved slot is applied.
                                InitializeKeyborad(_CustomerChoiceIndex, ViewModel.KeyboardBrightness);
                                foreach (var item in Welcome_Efflist_1.Children)
                                {
                                    if (item is Image)
                                    {
                                        Image img = item as Image;
                                        // Highlights the welcome effect button named by the view
                                        // model's WelcomePointer, if any.
                                        var welcomeString = viewModel.WelcomePointer;
                                        if (welcomeString != null && welcomeString.Equals(img.Name))
                                        {
                                            string imageName = "btn-" + img.Name.ToString().ToLowerInvariant() + "-h.png";
                                            img.Source = ThemesImageLoader.LoadBitmapFromResource(imageName);
                                        }

                                    }
                                }
                                // Cleared so later status messages only update brightness.
                                FristInLightPage = false;
                            }

                            // Keeps the per-key user-mode control at the same brightness.
                            UserModeControl.SetBrightness(Convert.ToInt32(ViewModel.KeyboardBrightness));
                        }), DispatcherPriority.Background);
                    }
                    catch (Exception)
                    {
                    }
                    break;
            }
        }
        private void setColor()
        {
            List<RGB_S> customercolor = new List<RGB_S>();
            uint count = 0;
            foreach (object element in ColorSelector.Children)
            {
                Ellipse btn = element as Ellipse;
                SolidColorBrush fillcolor = (SolidColorBrush)btn.Fill;
                customercolor.Add(new RGB_S { ID = count, R = fillcolor.Color.R, G = fillcolor.Color.G, B = fillcolor.Color.B });
                count++;
            }
            LightingKeboardStatus.function = MyKeyBoardCmd.SetColor;
            LightingKeboardStatus.color = new color()
            {
                isCircular = true,
                ColorBlocks = customercolor.Count,
                ColorBuffer = customercolor.ToArray()
            };
        }

        /// <summary>
        /// Copies the given values into LightingKeboardStatus as a full SetEffectALL command, with
        /// the palette as a circular buffer, then saves EffectItem under the current slot key.
        /// setEffectFinally passes LightingKeboardStatus itself, so the saved object is the updated
        /// one. The method is async void, so the caller's send does not wait for the save.
        /// </summary>
        private async void setEffect(MyKeyBoard EffectItem, List<RGB_S> colorlist, String direction, int bright, int speed)
        {
            if (EffectItem != null)
            {
                LightingKeboardStatus.mode = EffectItem.mode;
                LightingKeboardStatus.function = MyKeyBoardCmd.SetEffectALL;
                LightingKeboardStatus.light = bright.ToString();
                LightingKeboardStatus.speed = speed.ToString();
                LightingKeboardStatus.direction = direction;
                LightingKeboardStatus.nv_save = RGBKB_NV_SAVE.NOT_SAVE.ToString();
                LightingKeboardStatus.color = new color()
                {
                    isCircular = true,
                    ColorBlocks = colorlist.Count,
                    ColorBuffer = colorlist.ToArray()
                };
                LightingKeboardStatus.alphabet = AlphabetText.Text;
                await SettingsStorageExtensions.SaveAsync(_SaveCustomerColorCmd + "_" + _CustomerChoiceIndex, EffectItem);
            }

        }
        /// <summary>
        /// 調整亮度
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private async void bright_ValueChanged(object sender, RoutedPropertyChangedEventArgs<double> e)
        {
            // Acts only while brightFoucs is set. In Welcome mode the new level goes into
            // WelcomeKeyBoardStatus and the whole welcome effect is resent. Otherwise only a
            // SetLightingLevel command carrying mode, light and speed is sent, and the user-mode
            // control and lighting state are updated. Both paths then save LightingKeboardStatus
            // for the slot.
            try
            {
                if (brightFoucs)
                {
                    if (SelectedModeStatus == RGBKB_Mode.Welcome)
                    {
                        WelcomeKeyBoardStatus.light = Convert.ToInt32(e.NewValue).ToString();
                        setEffectFinally("light");
                    }
                    else
                    {
                        MyKeyBoard mylight = new MyKeyBoard();
                        mylight.mode = LightingKeboardStatus.mode;
                        // Example: a slider value of 2.6 is sent as "3".
                        mylight.light = Convert.ToInt32(e.NewValue).ToString();
                        mylight.speed = LightingKeboardStatus.speed;
                        UserModeControl.SetBrightness(Convert.ToInt32(e.NewValue));
                        mylight.function = MyKeyBoardCmd.SetLightingLevel;
                        viewModel.SendTopicToServer(keyBoardTopic, mylight);
                        LightingKeboardStatus.light = Convert.ToInt32(e.NewValue).ToString();
                    }

                    // In Welcome mode this saves the lighting object unchanged, since only the
                    // welcome object's level was edited.
                    await SettingsStorageExtensions.SaveAsync(_SaveCustomerColorCmd + "_" + _CustomerChoiceIndex, LightingKeboardStatus);
                }

            }
            catch
            {
            }
        }
        /// <summary>
        /// 調整速度
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private async void Speed_ValueChanged(object sender, RoutedPropertyChangedEventArgs<double> e)
        {
            // Acts only while speedFoucs is set. Both state objects get the new speed, so
            // switching modes keeps it, and setEffectFinally sends whichever object the current
            // mode selects.
            try
            {
                if (speedFoucs)
                {
                    WelcomeKeyBoardStatus.speed = Convert.ToInt32(e.NewValue).ToString();
                    LightingKeboardStatus.speed = Convert.ToInt32(e.NewValue).ToString();
                    setEffectFinally("Speed");
                }
            }
            catch
            {
            }
        }

        /// <summary>
        /// Builds one RGB_S per palette ellipse, with IDs 0, 1, 2 and so on in child order.
        /// Collapsed ellipses are included, so a four-slot effect still sends seven colors.
        /// </summary>
        private List<RGB_S> GetColorList()
        {
            List<RGB_S> customercolor = new List<RGB_S>();
            uint count = 0;
            foreach (object element in ColorSelector.Children)
            {
                Ellipse btn = element as Ellipse;
                SolidColorBrush fillcolor = (SolidColorBrush)btn.Fill;
                customercolor.Add(new RGB_S { ID = count, R = fillcolor.Color.R, G = fillcolor.Color.G, B = fillcolor.Color.B });
                count++;
            }
            return customercolor;
        }

        /// <summary>
        /// Central send path. In Welcome mode the welcome object gets the current palette and is
        /// sent. In Lighting or Night mode, setEffect refreshes the lighting object from the
        /// palette and sliders and saves it for the slot, and then it is sent.
        /// </summary>
        private void setEffectFinally(String whosCall)
        {
            if (SelectedModeStatus == RGBKB_Mode.Welcome)
            {
                WelcomeKeyBoardStatus.color = new color()
                {
                    isCircular = true,
                    ColorBlocks = GetColorList().Count,
                    ColorBuffer = GetColorList().ToArray()
                };
                if (WelcomeKeyBoardStatus != null) viewModel.SendTopicToServer(keyBoardTopic, WelcomeKeyBoardStatus);
            }
            else
            {
                if (LightingKeboardStatus != null)
                {
                    setEffect(LightingKeboardStatus, GetColorList(), LightingKeboardStatus.direction, Convert.ToInt32(Bright.Value), Convert.ToInt32(Speed.Value));
                    viewModel.SendTopicToServer(keyBoardTopic, LightingKeboardStatus);
                }
            }
        }

        /// <summary>
        /// Highlights the button for the one-based slot and shows the rest as normal, with files
        /// such as "btn-2-h.png" and "btn-2-n.png" chosen by position. A slot of 0, or one beyond
        /// the button count, makes the index throw.
        /// </summary>
        private void InitalizeConfigBtn(int customerindex)
        {
            int count = 1;
            foreach (object element in CustomerSatackPanel.Children)
            {
                Image btn = element as Image;
                if (btn.Equals(CustomerSatackPanel.Children[customerindex - 1]))
                {
                    btn.Source = ThemesImageLoader.LoadBitmapFromResource("btn-" + count + "-h.png");
                }
                else
                {
                    btn.Source = ThemesImageLoader.LoadBitmapFromResource("btn-" + count + "-n.png");
                }
                count++;
            }
        }

        private void Bright_LostFocus(object sender, RoutedEventArgs e)
        {
            brightFoucs = false;
        }

        private void Bright_GotFocus(object sender, RoutedEventArgs e)
        {
            brightFoucs = true;
        }

        private void Speed_LostFocus(object sender, RoutedEventArgs e)
        {
            speedFoucs = false;
        }

        private void Speed_GotFocus(object sender, RoutedEventArgs e)
        {
            speedFoucs = true;
        }

        /// <summary>
        /// Makes the clicked slot current: highlights it, saves its number and reloads its
        /// settings. The reload uses the default brightness 3, so the slot's saved level is
        /// replaced by "3" rather than kept.
        /// </summary>
        private void CustomerImage_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            int count = 1;
            foreach (object element in CustomerSatackPanel.Children)
            {
                Image btn = element as Image;
                if (btn.Equals(sender))
                {
                    btn.Source = ThemesImageLoader.LoadBitmapFromResource("btn-" + count + "-h.png");
                    // The save is async void and runs without being waited on.
                    SaveCustomerIndex(count);
                    _CustomerChoiceIndex = count;
                    InitializeKeyborad(_CustomerChoiceIndex);
                }
                else
                {
                    btn.Source = ThemesImageLoader.LoadBitmapFromResource("btn-" + count + "-n.png");
                }
                count++;
            }
        }

        private async void SaveCustomerIndex(int imageindex)
        {
            await SettingsStorageExtensions.SaveAsync<int>(_SaveCustomerIndex, imageindex);
        }
        private void RectangleClear_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            // A preset color rectangle puts its fill color into the current palette slot.
            Rectangle rectgrid = sender as Rectangle;
            if (rectgrid != null)
            {
                SolidColorBrush _color = (SolidColorBrush)rectgrid.Fill;
                SelectColorChanged(_color.Color);
            }
        }

        /// <summary>
        /// Shows the rainbow panel and flips its Tag between "Show" and an empty string. Tag must
        /// already be set, because ToString is called on it.
        /// </summary>
        private void EllipseRainbowColorSelector_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            RainbowColorSelectPanel.Visibility = Visibility.Visible;
            if (RainbowColorSelectPanel.Tag.ToString() == "Show")
                RainbowColorSelectPanel.Tag = "";
            else
                RainbowColorSelectPanel.Tag = "Show";
        }

        /// <summary>
        /// Selects a palette slot: clears all outlines, outlines the clicked ellipse in white and
        /// sets ColorStartIndex to its position, 0 to 6. Nothing happens until
        /// LightingKeboardStatus exists.
        /// </summary>
        private void Ellipse_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            Ellipse obj = sender as Ellipse;
            StackPanel stackPanel = obj.Parent as StackPanel;
            if (stackPanel != null && LightingKeboardStatus != null)
            {
                foreach (var element in ColorSelector.Children)
                {
                    Ellipse btn = element as Ellipse;
                    SolidColorBrush scolor = new SolidColorBrush();
                    scolor.Color = Color.FromArgb(0, 0, 0, 0);
                    btn.Stroke = scolor;
                }
                ColorStartIndex = stackPanel.Children.IndexOf(obj);  //設定點選色盤開始值0~6

                SolidColorBrush s = new SolidColorBrush();
                s.Color = Color.FromArgb(255, 255, 255, 255);
                obj.Stroke = s;

                // With Keyboard_MEZone_2nd_TypeSupport and the Single or Gaming effect, clicking a
                // slot sends a preview at once. It is a separate SetEffectALL command whose buffer
                // repeats the clicked color seven times. The stored state and the saved slot are
                // not changed.
                if (LightingKeboardStatus.effect != null && ViewModel.Keyboard_MEZone_2nd_TypeSupport)
                {
                    if (LightingKeboardStatus.effect.Equals(RGBKB_Effect.Single.ToString()) || LightingKeboardStatus.effect.Equals(RGBKB_Effect.Gaming.ToString()))
                    {
                        MyKeyBoard tempkeyboardItem = new MyKeyBoard();
                        tempkeyboardItem.mode = SelectedModeStatus.ToString();
                        tempkeyboardItem.effect = LightingKeboardStatus.effect;
                        tempkeyboardItem.function = MyKeyBoardCmd.SetEffectALL;
                        tempkeyboardItem.direction = RGBKB_Direction.None.ToString();
                        tempkeyboardItem.nv_save = RGBKB_NV_SAVE.NOT_SAVE.ToString();
                        tempkeyboardItem.backgroundcolor = LightingKeboardStatus.backgroundcolor;
                        List<RGB_S> customercolor = new List<RGB_S>();
                        RGB_S customerTempColor = new RGB_S();
                        SolidColorBrush fillcolor = (SolidColorBrush)obj.Fill;
                        customerTempColor.R = fillcolor.Color.R; customerTempColor.G = fillcolor.Color.G; customerTempColor.B = fillcolor.Color.B;
                        for (var count = 0; count < 7; count++)
                        {
                            customercolor.Add(customerTempColor);
                        }

                        tempkeyboardItem.color = new color()
                        {
                            isCircular = true,
                            ColorBlocks = customercolor.Count(),
                            ColorBuffer = customercolor.ToArray()
                        };
                        viewModel.SendTopicToServer(keyBoardTopic, tempkeyboardItem);
                    }
                }
            }
        }

        private void Image_MouseLeave(object sender, MouseEventArgs e)
        {
            Image obj = sender as Image;
            if (obj != null)
            {
                obj.Source = ThemesImageLoader.LoadBitmapFromResource("btn-small-n.png");
            }
        }

        /// <summary>
        /// Generic small-button visuals: a press shows "btn-small-h.png", and release or leave
        /// restores "btn-small-n.png".
        /// </summary>
        private void Image_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            Image obj = sender as Image;
            if (obj != null)
            {
                obj.Source = ThemesImageLoader.LoadBitmapFromResource("btn-small-h.png");
            }
        }

        private void Image_MouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            Image obj = sender as Image;

            if (obj != null)
            {
                obj.Source = ThemesImageLoader.LoadBitmapFromResource("btn-small-n.png");
            }

        }
        //挑選燈光特效
        private void Lighting_MouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            // Switches to the Lighting tab and shows the night-mode, lighting-effect and alphabet
            // panels. It sends nothing, and it sets SelectedModeStatus to Lighting even while
            // night mode is on.
            SelectedModeStatus = RGBKB_Mode.Lighting;
            LightingKeboardStatus.function = MyKeyBoardCmd.SetEffectALL;
            NightModeGrid.Visibility = Visibility.Visible;
            WelcomeModeEffectlist.Visibility = Visibility.Collapsed;
            LightingModeEfflist.Visibility = Visibility.Visible;
            AlphabetGrid.Visibility = Visibility.Visible; ;
        }
        //挑選迎賓燈光特效
        private void Welcome_MouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            // Switches to the Welcome tab and hides the lighting-only panels. Nothing is sent
            // until a welcome effect or direction is pressed.
            SelectedModeStatus = RGBKB_Mode.Welcome;
            NightModeGrid.Visibility = Visibility.Collapsed;
            WelcomeModeEffectlist.Visibility = Visibility.Visible;
            LightingModeEfflist.Visibility = Visibility.Collapsed;
            AlphabetGrid.Visibility = Visibility.Collapsed;

        }

        private void Welcome_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            try
            {
                // The sender is expected to be a Grid whose second child is the tab image. Any
                // other sender throws inside the try and is ignored.
                Grid obj = sender as Grid;
                Image img = obj.Children[1] as Image;
                if (img != null)
                {
                    img.Source = ThemesImageLoader.LoadBitmapFromResource("btn-small-h.png");
                    LightingImage.Source = ThemesImageLoader.LoadBitmapFromResource("btn-small-n.png");
                }
            }
            catch
            {

            }

        }

        private void Lighting_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            try
            {
                // Same layout as the Welcome handler: highlights the Lighting tab image and clears
                // the Welcome one.
                Grid obj = sender as Grid;
                Image img = obj.Children[1] as Image;
                if (img != null)
                {
                    img.Source = ThemesImageLoader.LoadBitmapFromResource("btn-small-h.png");
                    WelcomeImage.Source = ThemesImageLoader.LoadBitmapFromResource("btn-small-n.png");
                }

            }
            catch
            {

            }

        }
        /// <summary>
        /// 控制燈光啟閉
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void PowerSwitch_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            try
            {
                Image img = sender as Image;
                if (img != null)
                {
                    // Toggles the view model's switch and sends a SetPower command in the lighting
                    // object, with powerstatus 1 for on and 0 for off. The object's other fields
                    // are sent along unchanged.
                    viewModel.KEYBOARDSwitch = !viewModel.KEYBOARDSwitch;
                    LightingKeboardStatus.powerstatus = viewModel.KEYBOARDSwitch ? 1 : 0;
                    LightingKeboardStatus.function = MyKeyBoardCmd.SetPower;
                    viewModel.SendTopicToServer(keyBoardTopic, LightingKeboardStatus);
                }
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// Picks the preset palette from the view model's support flags. The first true flag in
        /// this order wins, and with none set the general list from ColorMaker is used.
        /// </summary>
        private List<Color> GetCustomerColorList()
        {
            List<Color> customerColorList = new List<Color>();
            ColorMaker cm = new ColorMaker(ViewModel.NBProjectID);
            if (ViewModel.LightMasterSupport)
            {
                customerColorList = cm.GetLightMasterColorList();
            }
            else if (ViewModel.ElsaviaSupport)
            {
                customerColorList = cm.GetElsaViaColorList();
            }
            else if (ViewModel.SOLRELOR_PRIDARASupport)
            {
                customerColorList = cm.GetSOLRELOR_PRIDARAColorList(ViewModel.NBProjectID);
            }
            else if (ViewModel.ESISupport)
            {
                customerColorList = cm.GetESIColorList();
            }
            else
                customerColorList = cm.GetColorList();
            return customerColorList;

        }

        /// <summary>
        /// Sets how many palette slots the effect uses and collapses the rest. On four-zone
        /// keyboards "single" uses 4 and every other effect uses 7; dropping from 7 to 4 resets the
        /// selection to slot 0 with only the first ellipse outlined. On MEZone 2nd keyboards it is
        /// always 7, and on others ColorMax stays as it was.
        /// </summary>
        private void ChangeEffectColorCount(String effectname)
        {
            if (ViewModel.Keyboard_FourZone_TypeSupport)
            {
                if (effectname == "single")
                {
                    int temp = ColorMax;
                    ColorMax = 4;
                    if (temp == 7)
                    {
                        foreach (var element in ColorSelector.Children)
                        {
                            Ellipse btn = element as Ellipse;
                            SolidColorBrush scolor = new SolidColorBrush();
                            if (element.Equals(ColorSelector.Children[0]))
                            {
                                scolor.Color = Color.FromArgb(255, 255, 255, 255);
                            }
                            else
                            {
                                scolor.Color = Color.FromArgb(0, 0, 0, 0);
                            }
                            btn.Stroke = scolor;
                        }
                        ColorStartIndex = 0;
                    }

                }
                else
                {
                    int temp = ColorMax;
                    ColorMax = 7;
                }
            }
            else if (viewModel.Keyboard_MEZone_2nd_TypeSupport)
            {
                ColorMax = 7;
            }

            // count advances for every child, Ellipse or not, so visibility follows child
            // position. With ColorMax 4, children 0 to 3 show and 4 to 6 collapse.
            int count = 0;
            foreach (var effectColorItem in ColorSelector.Children)
            {
                if (effectColorItem is Ellipse)
                {
                    Ellipse colorellispse = effectColorItem as Ellipse;
                    if (count < ColorMax)
                        colorellispse.Visibility = Visibility.Visible;
                    else
                        colorellispse.Visibility = Visibility.Collapsed;

                }
                count++;
            }

        }

        /// <summary>
        /// Refills the palette from the preset list in child order, up to the shorter of the two;
        /// extra ellipses keep their colors. It then sends through setEffectFinally. SetDefault
        /// calls it with null arguments.
        /// </summary>
        private void Reflash_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {

            List<Color> elsaViaColorList = GetCustomerColorList();
            int index = 0;
            foreach (var item in ColorSelector.Children)
            {
                if (item is Ellipse && index < elsaViaColorList.Count)
                {
                    Ellipse tempitem = item as Ellipse;
                    SolidColorBrush scolor = new SolidColorBrush();
                    scolor.Color = elsaViaColorList[index];
                    tempitem.Fill = scolor;
                    index++;
                }
            }

            setEffectFinally("Reflash");
        }

        private void UserMode_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            // Shows the per-key grid and hides the normal settings, passing the current power
            // state to UserModeControl.
            NormalLightSetting.Visibility = Visibility.Collapsed;
            RgbKeyboardGrid.Visibility = Visibility.Visible;
            UserModeControl.UserModeSwitch(ViewModel.KEYBOARDSwitch);
        }

        private void ColorWizard_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            // The reverse switch, back to the normal settings.
            NormalLightSetting.Visibility = Visibility.Visible;
            RgbKeyboardGrid.Visibility = Visibility.Collapsed;
            UserModeControl.UserModeSwitch(viewModel.KEYBOARDSwitch);
        }
        /// <summary>
        /// 根據顏色改變顏色配置
        /// </summary>
        /// <param name="c"></param>
        private void SelectColorChanged(Color c)
        {
            // Writes a picked color into the current palette slot and advances, outlining the next
            // slot; after the last slot in use it wraps to slot 0. Colors are ignored while no
            // slot is chosen (-1) or the index is at or past ColorMax, for instance 5 after the
            // palette shrank to 4.
            if (ColorSelector != null && ColorStartIndex != -1)
            {
                if (ColorStartIndex >= ColorMax)   //設定小於特效色盤最大數目
                    return;
                Ellipse obj = ColorSelector.Children[ColorStartIndex] as Ellipse;
                obj.Fill = new SolidColorBrush(c);
                // Example with ColorMax 4 and ColorStartIndex 3: slot 3 is filled, the index
                // becomes 4, which equals ColorMax, and the selection wraps to slot 0 with the
                // first ellipse outlined.
                ColorStartIndex++;
                if (ColorStartIndex < ColorMax)
                {
                    foreach (var element in ColorSelector.Children)
                    {
                        Ellipse btn = element as Ellipse;
                        SolidColorBrush scolor = new SolidColorBrush();
                        scolor.Color = Color.FromArgb(0, 0, 0, 0);
                        btn.Stroke = scolor;
                    }
                    Ellipse obj1 = ColorSelector.Children[ColorStartIndex] as Ellipse;
                    SolidColorBrush s = new SolidColorBrush();
                    s.Color = Color.FromArgb(255, 255, 255, 255);
                    obj1.Stroke = s;
                }
                if (ColorStartIndex == ColorMax)
                {
                    foreach (var element in ColorSelector.Children)
                    {
                        Ellipse btn = element as Ellipse;
                        SolidColorBrush scolor = new SolidColorBrush();
                        if (element.Equals(ColorSelector.Children[0]))
                        {
                            scolor.Color = Color.FromArgb(255, 255, 255, 255);
                        }
                        else
                        {
                            scolor.Color = Color.FromArgb(0, 0, 0, 0);
                        }
                        btn.Stroke = scolor;
                    }

                    ColorStartIndex = 0; //還原選色初始值
                }
                // Every picked color is sent at once.
                setEffectFinally("ChangeColor");
            }
        }
        /// <summary>
        /// 取得顏色盤挑選的顏色
        /// </summary>
        /// <param name="sender">顏色填充</param>
        /// <param name="color">選中的顏色</param>
        private void ColorWheelPicker_OnSelectColorProperty(object sender, SolidColorBrush color)
        {
            SelectColorChanged(color.Color);
        }

        private void ReflashNightColorPicker()
        {
            // Removes the outline from every night-color rectangle.
            foreach (var element in NightModeColorSelector.Children)
            {
                if (element is Rectangle)
                {
                    Rectangle rect = element as Rectangle;
                    rect.Stroke = new SolidColorBrush(Color.FromArgb(0, 0, 0, 0));
                }
            }
        }

        /// <summary>
        /// Chooses a night-mode background color. It outlines the rectangle, switches the lighting
        /// object to Night and stores the rectangle's one-based position, so the third rectangle
        /// gives 3. The function and save flag are set, and the command is sent even when sender is
        /// not a Rectangle. SelectedModeStatus is left as it is.
        /// </summary>
        private void NightMode_Rectangle_PointerPressed(object sender, MouseButtonEventArgs e)
        {
            Rectangle obj = sender as Rectangle;
            if (obj != null)
            {
                ReflashNightColorPicker();
                obj.Stroke = new SolidColorBrush(Color.FromArgb(255, 255, 255, 255));
                LightingKeboardStatus.mode = RGBKB_Mode.Night.ToString();
                SolidColorBrush s = (SolidColorBrush)obj.Fill;
                int index = NightModeColorSelector.Children.IndexOf(obj);
                LightingKeboardStatus.backgroundcolor = index + 1;
            }
            LightingKeboardStatus.function = MyKeyBoardCmd.SetEffectALL;
            LightingKeboardStatus.nv_save = RGBKB_NV_SAVE.NOT_SAVE.ToString();
            setEffectFinally("NightMode");
        }

        private void ContentControl_Unloaded(object sender, RoutedEventArgs e)
        {
            GC.Collect();
        }

        private void NightModeReflash_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            // Reapplies with NightModeColorReflashBtn. Its position among NightModeColorSelector's
            // children sets backgroundcolor; IndexOf gives -1, stored as 0, if it is not one of
            // them.
            NightMode_Rectangle_PointerPressed(NightModeColorReflashBtn, null);
        }

        private void Bright_MouseEnter(object sender, MouseEventArgs e)
        {
            // Hovering also arms the brightness handler, so dragging the slider with the mouse
            // sends changes without keyboard focus.
            brightFoucs = true;
        }

        private void Bright_MouseLeave(object sender, MouseEventArgs e)
        {
            brightFoucs = false;
        }

        private void Welvolin_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            // Reapplies the Alphabet effect, which picks up the current text. Only the third
            // lighting row is searched for its button.
            Image img = FindImage(Lighting_Efflist_3, "Alphabet");
            if (img != null)
                EffectImage_PointerPressed(img, null);
        }

        /// <summary>
        /// Allows only letters and the digit 0. Each typed text is upper-cased and checked against
        /// the pattern, and anything else is marked handled so it never reaches the box; for
        /// example, "a" passes and "5" is blocked. CJK ideographs are also stripped from the
        /// current text on each keystroke.
        /// </summary>
        private void AlphabetText_PreviewTextInput(object sender, TextCompositionEventArgs e)
        {

            string str = "^[A-Za-z0]+$";
            System.Text.RegularExpressions.Regex r = new System.Text.RegularExpressions.Regex(str, System.Text.RegularExpressions.RegexOptions.Compiled | System.Text.RegularExpressions.RegexOptions.Singleline);
            string EditText = DeleteChineseWord(AlphabetText.Text);
            AlphabetText.Text = EditText;
            if (!r.IsMatch(e.Text.ToUpperInvariant()))
            {
                e.Handled = true;
            }
        }

        /// <summary>
        /// Removes characters in U+4E00 to U+9FA5, the main CJK Unified Ideographs block. The
        /// string is rebuilt only when at least one such character is present, so "AB中C" becomes
        /// "ABC".
        /// </summary>
        public string DeleteChineseWord(string str)
        {
            string text = str;
            if (System.Text.RegularExpressions.Regex.IsMatch(str, @"[\u4e00-\u9fa5]"))
            {
                text = string.Empty;
                char[] arr = str.ToCharArray();
                for (int i = 0; i < arr.Length; i++)
                {
                    if (arr[i] >= 0x4E00 && arr[i] <= 0x9FA5)
                    { }
                    else
                    {
                        text += arr[i].ToString();
                    }
                }
            }
            return text;
        }
        private void OnKeyDownHandler(object sender, KeyEventArgs e)
        {
            // Enter in the text box applies the Alphabet effect with the typed text.
            if (e.Key == Key.Return)
            {
                Image img = FindImage(Lighting_Efflist_3, "Alphabet");
                if (img != null)
                    EffectImage_PointerPressed(img, null);
            }
        }
        /// <summary>
        /// Resets to defaults: brightness from the argument (3 if omitted), speed 2, empty alphabet
        /// text, night color 1 and the preset palette. It then presses the default effect named by
        /// DefaultEffectByCustom. That effect is looked up only in the first lighting row; if it is
        /// not there, no effect is pressed.
        /// </summary>
        private void SetDefault(int _bright = 3)
        {
            Bright.Value = _bright;
            Speed.Value = 2;
            AlphabetText.Text = "";
            LightingKeboardStatus.backgroundcolor = 1;
            // Sends via setEffectFinally with the preset colors before the default effect is
            // chosen.
            Reflash_MouseLeftButtonDown(null, null);
            Image img = null;
            DefaultEffectByCustom defaulteffect = new DefaultEffectByCustom(ViewModel);
            var defaultString = defaulteffect.GetEffectString();
            img = FindImage(Lighting_Efflist_1, defaultString);
            if (img != null)
                EffectImage_PointerPressed(img, null);
        }
        private void EffectReflash_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            // Resets with the default brightness 3.
            SetDefault();

        }

        private void ColorWheelPicker_OnMovingColorProperty(object sender, SolidColorBrush color)
        {
            // Remembers the color under the wheel pointer. A fully transparent black value hides
            // the preview ellipse, and any other value shows it.
            rainbowColor = color;
            if (rainbowColor.Color == Color.FromArgb(0, 0, 0, 0))
            {
                selectRainbowColor.Visibility = Visibility.Collapsed;
            }
            else
            {
                selectRainbowColor.Visibility = Visibility.Visible;
            }
        }

        private void ColorWheelPicker_MouseMoving(object sender, MouseEventArgs e)
        {
        }

        private Point PositionConvertCenterRadius(double x, double y)
        {
            double center_x = ZoomOutEllipse.Width / 2;
            double center_y = ZoomOutEllipse.Height / 2;
            double circle_x = -1;
            double circle_y = -1;
            if (x >= center_x && y <= center_y)
            {
                Point pos = FindCircleEfgePosition(x, y, center_x, center_y, 240, 480, 0, 240);
                if (pos.X != 0 && pos.Y != 0)
                {
                    circle_x = center_x + (pos.X - center_x) * 0.5 + 20;
                    circle_y = center_y - (center_y - pos.Y) * 0.5 - 40;
                }
            }
            else if (x <= center_x && y <= center_y)
            {
                Point pos = FindCircleEfgePosition(x, y, center_x, center_y, 0, 240, 0, 240);
                if (pos.X != 0 && pos.Y != 0)
                {
                    circle_x = center_x - (center_x - pos.X) * 0.5 - 40;
                    circle_y = center_y - (center_y - pos.Y) * 0.5 - 40;
                }
            }
            else if (x <= center_x && y >= center_y)
            {
                Point pos = FindCircleEfgePosition(x, y, center_x, center_y, 0, 240, 240, 480);
                if (pos.X != 0 && pos.Y != 0)
                {
                    circle_x = center_x - (center_x - pos.X) * 0.5 - 40;
                    circle_y = center_y + (pos.Y - center_y) * 0.5 + 20;
                }
            }
            else if (x >= center_x && y >= center_y)
            {
                Point pos = FindCircleEfgePosition(x, y, center_x, center_y, 240, 480, 240, 480);
                if (pos.X != 0 && pos.Y != 0)
                {
                    circle_x = center_x + (pos.X - center_x) * 0.5 + 20;
                    circle_y = center_y + (pos.Y - center_y) * 0.5 + 10;
                }
            }
            return new Point(circle_x, circle_y);
        }

        private Point FindCircleEfgePosition(double x, double y, double cx, double cy, double xfrom, double xto, double yfrom, double yto)
        {
            float getkvalue = 0;
            float getbvalue = 0;
            Calculate(Convert.ToSingle(x), Convert.ToSingle(cx), Convert.ToSingle(y), Convert.ToSingle(cy), ref getkvalue, ref getbvalue);
            double rx = 0;
            double ry = 0;
            for (double tx = xfrom; tx <= xto; tx++)
            {
                for (double ty = yfrom; ty <= yto; ty++)
                {
                    if (IsLinePoint(getkvalue, getbvalue, tx, ty))
                    {
                        if (IsLineDistance(cx, cy, tx, ty))
                        {
                            rx = tx;
                            ry = ty;
                            break;
                        }
                        break;
                    }
                }
            }
            return new Point(rx, ry);
        }

        private bool IsLinePoint(float kvalue, float bvalue, double x, double y)
        {
            try
            {
                if (!float.IsInfinity(bvalue))
                {
                    if (Convert.ToInt32((kvalue * x + bvalue)) == Convert.ToInt32(y))
                        return true;
                }
                else
                    return false;
            }
            catch
            {

                return false;
            }
            return false;
        }
        /// <summary>
        /// 設定找尋的圓心距離為240 設定平方為57600，設定誤差值為1000
        /// </summary>
        /// <param name="cx"></param>
        /// <param name="cy"></param>
        /// <param name="x"></param>
        /// <param name="y"></param>
        /// <returns></returns>
        private bool IsLineDistance(double cx, double cy, double x, double y)
        {
            int TempValue = Convert.ToInt32(Math.Pow(x - cx, 2) + Math.Pow(y - cy, 2));
            int TargetValue = Convert.ToInt32(Math.Pow(240, 2));
            if (Math.Abs(TargetValue - TempValue) <= 1000)
                return true;
            else
                return false;
        }
        /// <summary>  
        /// 求兩點間組成的線性函數的桉率和截距
        /// </summary>  
        /// <param name="x1">點1的x坐標</param>  
        /// <param name="x2">點2的x坐標</param>  
        /// <param name="y1">點1的y坐標</param>  
        /// <param name="y2">點2的y坐標</param>  
        /// <param name="kvalue">桉率</param>  
        /// <param name="bvalue">截距</param> 
        private static void Calculate(float x1, float x2, float y1, float y2, ref float kvalue, ref float bvalue)
        {
            float temp = 1;
            try
            {
                if (x1 == 0 || x2 == 0 || x1 == x2) return;
                float y = 0;
                if (x1 >= x2)
                {
                    temp = (float)Math.Round(x1 / x2, _decimaldigits);
                    y = y2 * temp;
                    bvalue = (float)Math.Round((y - y1) / (temp - 1), _decimaldigits);
                    kvalue = (float)Math.Round((y1 - bvalue) / x1, _decimaldigits);

                }
                else
                {
                    temp = x2 / x1;
                    y = y1 * temp;
                    bvalue = (float)Math.Round((y - y2) / (temp - 1), _decimaldigits);
                    kvalue = (float)Math.Round((y2 - bvalue) / x2, _decimaldigits);
                }
            }
            catch
            {
                Console.WriteLine("x系數不能為0或相等");
            }
        }

        private void SelectRainbowColor_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            // Applies the previewed wheel color to the current palette slot.
            if (sender is Ellipse)
            {
                Ellipse ellipse = sender as Ellipse;
                SolidColorBrush brush = ellipse.Fill as SolidColorBrush;
                SelectColorChanged(brush.Color);
            }
        }

        private void ColorWheelPicker_MouseLeave(object sender, MouseEventArgs e)
        {

        }

        private async void NightMode_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            // Toggles night mode. The lighting object's mode string and SelectedModeStatus both
            // follow the switch: Night when on, Lighting when off.
            viewModel.NightModeSwitch = !viewModel.NightModeSwitch;
            LightingKeboardStatus.mode = viewModel.NightModeSwitch ? RGBKB_Mode.Night.ToString() : RGBKB_Mode.Lighting.ToString();
            SelectedModeStatus = viewModel.NightModeSwitch ? RGBKB_Mode.Night : RGBKB_Mode.Lighting;
            // On Zenvalio models, entering night mode saves the slot's brightness under
            // "NightLight<slot>", for example "NightLight2", before light is forced to 0. Leaving
            // night mode reads it back. The save must come before the overwrite.
            if (ViewModel.ZenvalioSupport && viewModel.NightModeSwitch == true)
            {
                await SettingsStorageExtensions.SaveAsync<string>("NightLight" + _CustomerChoiceIndex, LightingKeboardStatus.light);
                LightingKeboardStatus.light = "0";
                Bright.Value = 0;
            }
            else if (ViewModel.ZenvalioSupport && viewModel.NightModeSwitch == false)
            {
                var tempLight = await SettingsStorageExtensions.ReadAsync<string>("NightLight" + _CustomerChoiceIndex);
                LightingKeboardStatus.light = tempLight;
                Bright.Value = Convert.ToInt32(LightingKeboardStatus.light);
            }
            // Sends the lighting object in its new mode and saves it for the slot.
            setEffectFinally("NightModeSwitch");
        }

        private void Speed_LostFocus(object sender, MouseEventArgs e)
        {
            // Mouse overloads of the speed focus handlers: hovering the slider arms the speed
            // handler.
            speedFoucs = false;
        }

        private void Speed_GotFocus(object sender, MouseEventArgs e)
        {
            speedFoucs = true;
        }
    }
}
