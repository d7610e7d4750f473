/*
 * Renders a keyboard as a grid of key images in WPF, lets the user paint keys by clicking or by
 * dragging a selection box across them, and pushes the resulting per-key colours to the lighting
 * server. On Loaded, a saved colour table is read and handed to KeyboardLayoutFactory, whose key
 * images replace KeyBoardImages and get mouse handlers. Pressing a key, or entering keys during a
 * drag, paints every key inside the min/max row-column box with selectColor; the press handler and
 * the release and exit handlers then call SetUserModelColor. That method picks a mapping by
 * keyboard type, which reads each key rectangle's fill into a 126-slot RGB buffer, sends it on the
 * "Keyboard/Ctrl" topic and saves the colour strings. KeyBoardImages, KeyboardColor, the selection
 * bounds and _isDragging are the state these handlers share.
 */
using GamingCenterU.Models;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Shapes;
using UWP_Refactor;
using UWP_Refactor.Helpers;
using UWP_Refactor.Models;
using UWP_Refactor.ViewModels;

namespace GamingCenterU.Views
{
    public sealed partial class KeyBoardUserControl : UserControl
    {
        /// <summary>
        /// View model obtained from LightViewModel.CreateInstance; every mapping method publishes
        /// its finished keyboard command through its SendTopicToServer.
        /// </summary>
        LightViewModel viewModel = LightViewModel.CreateInstance;
        /// <summary>
        /// Holds the colour table read back at load time; only its ColorTable is used, and it is
        /// passed straight to InitlizationKeyboard.
        /// </summary>
        private KeyboardSave myKeyboardSaved = new KeyboardSave();
        int RecordIndex = 0;
        /// <summary>
        /// Key images indexed [row][column]. It starts as a 6-by-19 grid of placeholders and is
        /// then replaced by the layout's own images, so rows may differ in length; FindImageIndex
        /// reports positions as x = column and y = row.
        /// </summary>
        List<List<Image>> KeyBoardImages = new List<List<Image>>();//放置圖片物件        
        /// <summary>
        /// Colour strings in Color.ToString form (for example "#96000000") kept at the same
        /// [row][column] positions as KeyBoardImages. It is built as 6 rows of 19 in
        /// InitlizationKeyboard, handed to the layout factory, rewritten by each mapping method and
        /// saved as a whole, so the mapping loops rely on the layout's image grid fitting inside
        /// that 6-by-19 shape.
        /// </summary>
        List<List<string>> KeyboardColor = new List<List<string>>();//放置圖片顏色
        /// <summary>
        /// Only loads the XAML; the key grid is built later from the Loaded handler.
        /// </summary>
        public KeyBoardUserControl()
        {
            InitializeComponent();
        }
        /// <summary>
        /// Wraps keyWidthProperty; its change callback copies the value into the private keyWidth
        /// field, which is what SetInitlizationKeyBoard actually reads.
        /// </summary>
        public double KeyWidth
        {
            get { return (double)GetValue(keyWidthProperty); }
            set { this.SetValue(keyWidthProperty, value); }
        }
        /// <summary>
        /// Same pattern as KeyWidth, mirrored into keyHeight.
        /// </summary>
        public double KeyHeight
        {
            get { return (double)GetValue(keyHeightProperty); }
            set { this.SetValue(keyHeightProperty, value); }
        }
        /// <summary>
        /// Exposed as a double but mirrored into the int keyMargin through Convert.ToInt32, which
        /// rounds to nearest with ties to even: 3.6 becomes 4 and 2.5 becomes 2.
        /// </summary>
        public double KeyMargin
        {
            get { return (double)GetValue(keyMarginProperty); }
            set { this.SetValue(keyMarginProperty, value); }
        }
        /// <summary>
        /// Only the value "White" has an effect, handled in OnBackGroundPropertyChanged.
        /// </summary>
        public string BackGround
        {
            get { return (string)GetValue(BackGroundProperty); }
            set { this.SetValue(BackGroundProperty, value); }
        }
        /// <summary>
        /// Default is an empty string; the callback runs only when the effective value changes, so
        /// the default alone never alters the background.
        /// </summary>
        public static readonly DependencyProperty BackGroundProperty = DependencyProperty.Register(
            "BackGround",
            typeof(string),
            typeof(KeyBoardUserControl),
            new PropertyMetadata("", new PropertyChangedCallback(OnBackGroundPropertyChanged)));
        /// <summary>
        /// Defaults to 30.0, matching the private keyWidth field so both start in step before any
        /// value is set.
        /// </summary>
        public static readonly DependencyProperty keyWidthProperty = DependencyProperty.Register(
            "keyWidth",
            typeof(double),
            typeof(KeyBoardUserControl),
            new PropertyMetadata(30.0, new PropertyChangedCallback(OnWidthPropertyChanged)));
        /// <summary>
        /// Defaults to 30.0, matching keyHeight.
        /// </summary>
        public static readonly DependencyProperty keyHeightProperty = DependencyProperty.Register(
            "keyHeight",
            typeof(double),
            typeof(KeyBoardUserControl),
            new PropertyMetadata(30.0, new PropertyChangedCallback(OnHeightPropertyChanged)));
        /// <summary>
        /// Defaults to 3.0, matching the int keyMargin field.
        /// </summary>
        public static readonly DependencyProperty keyMarginProperty = DependencyProperty.Register(
            "keyMargin",
            typeof(double),
            typeof(KeyBoardUserControl),
            new PropertyMetadata(3.0, new PropertyChangedCallback(OnMarginPropertyChanged)));
        /// <summary>
        /// For "White", installs a white brush with alpha 10 of 255 as the VerticalKeyboard
        /// background and as defaultColor. That brush formats as "#0AFFFFFF", which
        /// InitlizationKeyboard checks to skip loading saved colours, so it only matters if set
        /// before Loaded. Other values leave the background and defaultColor unchanged.
        /// </summary>
        private static void OnBackGroundPropertyChanged
                   (DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            if ((d as KeyBoardUserControl) is KeyBoardUserControl boardControl)
            {
                // When the new value is a string, writing it back here changes nothing, so the
                // callback does not run again.
                boardControl.BackGround = Convert.ToString(e.NewValue);
                if (boardControl.BackGround == "White")
                {
                    SolidColorBrush brush = new SolidColorBrush(Color.FromArgb(10, 255, 255, 255));
                    boardControl.VerticalKeyboard.Background = brush;
                    boardControl.defaultColor = brush;
                }
               }
            else
            {
                throw new ArgumentOutOfRangeException
                                        ("Width", "Width must be a double value");
            }
        }
        /// <summary>
        /// Copies the new width into keyWidth; images already created keep their old size, since
        /// only SetInitlizationKeyBoard reads the field.
        /// </summary>
        private static void OnWidthPropertyChanged
                  (DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            if ((d as KeyBoardUserControl) is KeyBoardUserControl boardControl)
            {
                boardControl.keyWidth = Convert.ToDouble(e.NewValue);
            }
            else
            {
                throw new ArgumentOutOfRangeException
                                        ("Width", "Width must be a double value");
            }
        }
        /// <summary>
        /// Copies the new height into keyHeight, which likewise affects only images created
        /// afterwards.
        /// </summary>
        private static void OnHeightPropertyChanged
                  (DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            if ((d as KeyBoardUserControl) is KeyBoardUserControl boardControl)
            {
                boardControl.keyHeight = Convert.ToDouble(e.NewValue);
            }
            else
            {
                throw new ArgumentOutOfRangeException
                                        ("Height", "Height must be a double value");
            }
        }
        /// <summary>
        /// Rounds the margin into the int keyMargin field, as described at KeyMargin.
        /// </summary>
        private static void OnMarginPropertyChanged
                  (DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            if ((d as KeyBoardUserControl) is KeyBoardUserControl boardControl)
            {
                boardControl.keyMargin = Convert.ToInt32(e.NewValue);
            }
            else
            {
                throw new ArgumentOutOfRangeException
                                        ("Margin", "Margin must be a int value");
            }
        }
        private double keyWidth = 30;
        private double keyHeight = 30;
        private int keyMargin = 3;
        /// <summary>
        /// Default layout name until InitlizationKeyboard overwrites it with MyKeyboardTypeInfo's
        /// answer; SetUserModelColor compares it against RGBKB_Type names to choose a mapping.
        /// </summary>
        private string keyboardType = RGBKB_Type.MEZone_2nd_101.ToString();
        /// <summary>
        /// Brightness sent as the light field of every colour command; defaults to 4.
        /// </summary>
        private int bright = 4;
        /// <summary>
        /// Only stores the level; nothing is sent until the next SetUserModelColor call.
        /// </summary>
        public void SetUserModeBright(int bright)
        {
            this.bright = bright;
        }
        /// <summary>
        /// Chooses the colour mapping that matches keyboardType by comparing enum names as strings;
        /// a type outside the six listed sends nothing and saves nothing.
        /// </summary>
        public void SetUserModelColor()
        {
            if (keyboardType == RGBKB_Type.MEZone_2nd_101.ToString())
            {
                try
                {
                    SetColorKeyNumbers101_Mapping();
                }
                catch(Exception e)
                {
                    Console.WriteLine(e.ToString());
                }
            }
            else if (keyboardType == RGBKB_Type.MEZone_2nd_102.ToString())
            {
                SetColorKeyNumbers102_Mapping();
            }
            else if (keyboardType == RGBKB_Type.MEZone_2p1nd_85.ToString())
            {
                SetColorKeyNumbers85_Mapping();
            }
            else if (keyboardType == RGBKB_Type.MEZone_2p1nd_86.ToString())
            {
                SetColorKeyNumbers86_Mapping();
            }
            else if (keyboardType == RGBKB_Type.MEZone_2p1nd_87.ToString())
            {
                SetColorKeyNumbers87_Mapping();
            }
            else if (keyboardType == RGBKB_Type.MEZone_2p1nd_88.ToString())
            {
                SetColorKeyNumbers88_Mapping();
            }
        }
        /// <summary>
        /// Sends the current key colours for the 88 layout. It starts with 126 black slots whose
        /// IDs are 0 to 125, walks KeyBoardImages row by row, copies each key rectangle's RGB fill
        /// into slot colorindex and its string into KeyboardColor, then advances colorindex by the
        /// switch below. Afterwards it sends a SetEffectALL UserMode lighting command with speed
        /// "0", the stored brightness and no NV save, and saves KeyboardColor under the user-mode
        /// file name.
        /// </summary>
        private async void SetColorKeyNumbers88_Mapping()
        {
            var KeboardStatus = new MyKeyBoard();
            KeboardStatus.function = MyKeyBoardCmd.SetEffectALL; //Set All effect
            List<RGB_S> colorlist = new List<RGB_S>();

            // 126 slots are always sent, whatever the layout; slots no key reaches stay black.
            for(int i = 0; i < 126; i++)
            {
                colorlist.Add(new RGB_S { R = 0, G = 0, B =0, ID = Convert.ToUInt32(i) });
            }
            // Next slot to fill; it moves only through the switch below and never backwards.
            int colorindex = 0;
            for(int j = 0; j < KeyBoardImages.Count;j++)
            {
                for (int i = 0; i < KeyBoardImages[j].Count; i++)
                {
                    // The index only advances for images whose parent is a Grid, so an image
                    // outside a Grid neither takes a slot nor shifts the ones after it.
                    if(KeyBoardImages[j][i].Parent is Grid rootGrid)
                    {
                        //拿到Grid後要拿到Rectangle
                        if (rootGrid.Children[0] is Rectangle rectangle)
                        {
                            // Hard cast: a rectangle filled with anything but a SolidColorBrush
                            // throws here. Alpha is dropped, and only R, G and B go into the slot.
                            SolidColorBrush recColor = (SolidColorBrush)rectangle.Fill;
                            colorlist[colorindex].R = recColor.Color.R;
                            colorlist[colorindex].G = recColor.Color.G;
                            colorlist[colorindex].B = recColor.Color.B;
                            KeyboardColor[j][i] = recColor.Color.ToString();
                        }
                        // Jumps past slots that no key fills. After the key at 15 the next key
                        // lands at 21, leaving 16 to 20 black; after the space at 78 the next
                        // lands at 85; after 42 it lands at 44; after 109 it lands at 112, and
                        // after 112 at 115. Every slot reached must stay below 126.
                        switch (colorindex)
                        {
                            case 78: //Space
                                colorindex += 7;
                                break;
                            case 15:
                            case 36:
                            case 57:
                            case 99:
                            case 122://Enter
                                colorindex += 6;
                                break;
                            case 42:
                            case 63:
                            case 75:
                            case 105:
                                colorindex += 2; // Right Shift
                                break;
                            case 109:
                            case 112://left Windows
                                colorindex += 3; // Left Function
                                break;
                            default:
                                colorindex++;
                                break;
                        }
                        
                    }

                }
            }
            // The command fields are fixed strings apart from brightness; only the colour buffer
            // carries the key state.
            KeboardStatus.function = MyKeyBoardCmd.SetEffectALL; //Set All effect
            KeboardStatus.mode = RGBKB_Mode.Lighting.ToString();
            KeboardStatus.speed = "0";
            KeboardStatus.light = bright.ToString();
            KeboardStatus.effect = "UserMode";
            KeboardStatus.direction = RGBKB_Direction.None.ToString();
            KeboardStatus.nv_save = RGBKB_NV_SAVE.NOT_SAVE.ToString();
            // ColorBlocks is the list length, always 126, and the buffer goes out as a new array
            // built from the list.
            KeboardStatus.color = new color { isCircular = false, ColorBlocks = colorlist.Count, ColorBuffer = colorlist.ToArray() };
            // The command goes out before the save, so a failed save still leaves the keyboard
            // updated.
            viewModel.SendTopicToServer(keyBoardTopic, KeboardStatus);
            try
            {
                //Save User Mode Color
                var filename = _SaveCustomerColorCmd + "_UserMode_Color";
                // The file name is "CustomerSave_UserMode_Color", the same name
                // InitializeKeyboardSetting reads; any save failure is swallowed.
                await SettingsStorageExtensions.SaveAsync(filename, KeyboardColor);
            }
            catch(Exception e)
            {

            }
        }
        /// <summary>
        /// Same walk, skip table and command as SetColorKeyNumbers88_Mapping, except that speed is
        /// sent as "1".
        /// </summary>
        private async void SetColorKeyNumbers87_Mapping()
        {
            var KeboardStatus = new MyKeyBoard();
            KeboardStatus.function = MyKeyBoardCmd.SetEffectALL; //Set All effect
            List<RGB_S> colorlist = new List<RGB_S>();

            for (int i = 0; i < 126; i++)
            {
                colorlist.Add(new RGB_S { R = 0, G = 0, B = 0, ID = Convert.ToUInt32(i) });
            }
            int colorindex = 0;
            for (int j = 0; j < KeyBoardImages.Count; j++)
            {
                for (int i = 0; i < KeyBoardImages[j].Count; i++)
                {
                    if (KeyBoardImages[j][i].Parent is Grid rootGrid)
                    {
                        //拿到Grid後要拿到Rectangle
                        if (rootGrid.Children[0] is Rectangle rectangle)
                        {
                            SolidColorBrush recColor = (SolidColorBrush)rectangle.Fill;
                            colorlist[colorindex].R = recColor.Color.R;
                            colorlist[colorindex].G = recColor.Color.G;
                            colorlist[colorindex].B = recColor.Color.B;
                            KeyboardColor[j][i] = recColor.Color.ToString();
                        }
                        switch (colorindex)
                        {
                            case 78: //Space
                                colorindex += 7;
                                break;
                            case 15:
                            case 36:
                            case 57:
                            case 99:
                            case 122://Enter
                                colorindex += 6;
                                break;
                            case 42:
                            case 63:
                            case 75:
                            case 105:
                                colorindex += 2; // Right Shift
                                break;
                            case 109:
                            case 112://left Windows
                                colorindex += 3; // Left Function
                                break;
                            default:
                                colorindex++;
                                break;
                        }

                    }

                }
            }
            KeboardStatus.function = MyKeyBoardCmd.SetEffectALL; //Set All effect
            KeboardStatus.mode = RGBKB_Mode.Lighting.ToString();
            KeboardStatus.speed = "1";
            KeboardStatus.light = bright.ToString();
            KeboardStatus.effect = "UserMode";
            KeboardStatus.direction = RGBKB_Direction.None.ToString();
            KeboardStatus.nv_save = RGBKB_NV_SAVE.NOT_SAVE.ToString();
            KeboardStatus.color = new color { isCircular = false, ColorBlocks = colorlist.Count, ColorBuffer = colorlist.ToArray() };
            viewModel.SendTopicToServer(keyBoardTopic, KeboardStatus);
            try
            {
                //Save User Mode Color
                var filename = _SaveCustomerColorCmd + "_UserMode_Color";
                await SettingsStorageExtensions.SaveAsync(filename, KeyboardColor);
            }
            catch (Exception e)
            {

            }
        }
        /// <summary>
        /// Same as the 87 mapping except that the key at slot 33 also skips one slot, so the next
        /// key lands at 35.
        /// </summary>
        private async void SetColorKeyNumbers86_Mapping()
        {
            var KeboardStatus = new MyKeyBoard();
            KeboardStatus.function = MyKeyBoardCmd.SetEffectALL; //Set All effect
            List<RGB_S> colorlist = new List<RGB_S>();

            for (int i = 0; i < 126; i++)
            {
                colorlist.Add(new RGB_S { R = 0, G = 0, B = 0, ID = Convert.ToUInt32(i) });
            }
            int colorindex = 0;
            for (int j = 0; j < KeyBoardImages.Count; j++)
            {
                for (int i = 0; i < KeyBoardImages[j].Count; i++)
                {
                    if (KeyBoardImages[j][i].Parent is Grid rootGrid)
                    {
                        //拿到Grid後要拿到Rectangle
                        if (rootGrid.Children[0] is Rectangle rectangle)
                        {
                            SolidColorBrush recColor = (SolidColorBrush)rectangle.Fill;
                            colorlist[colorindex].R = recColor.Color.R;
                            colorlist[colorindex].G = recColor.Color.G;
                            colorlist[colorindex].B = recColor.Color.B;
                            KeyboardColor[j][i] = recColor.Color.ToString();
                        }
                        switch (colorindex)
                        {
                            case 78: //Space
                                colorindex += 7;
                                break;
                            case 15:
                            case 36:
                            case 57:
                            case 99:
                            case 122://Enter
                                colorindex += 6;
                                break;
                            case 33: //Left Shift
                            case 42:
                            case 63:
                            case 75:
                            case 105:
                                colorindex += 2; // Right Shift
                                break;
                            case 109:
                            case 112://left Windows
                                colorindex += 3; // Left Function
                                break;
                            default:
                                colorindex++;
                                break;
                        }

                    }

                }
            }
            KeboardStatus.function = MyKeyBoardCmd.SetEffectALL; //Set All effect
            KeboardStatus.mode = RGBKB_Mode.Lighting.ToString();
            KeboardStatus.speed = "1";
            KeboardStatus.light = bright.ToString();
            KeboardStatus.effect = "UserMode";
            KeboardStatus.direction = RGBKB_Direction.None.ToString();
            KeboardStatus.nv_save = RGBKB_NV_SAVE.NOT_SAVE.ToString();
            KeboardStatus.color = new color { isCircular = false, ColorBlocks = colorlist.Count, ColorBuffer = colorlist.ToArray() };
            viewModel.SendTopicToServer(keyBoardTopic, KeboardStatus);
            try
            {
                //Save User Mode Color
                var filename = _SaveCustomerColorCmd + "_UserMode_Color";
                await SettingsStorageExtensions.SaveAsync(filename, KeyboardColor);
            }
            catch (Exception e)
            {

            }
        }
        /// <summary>
        /// Mapping for the 85 layout: the 86 skip table plus special handling around slots 84 to
        /// 87.
        /// </summary>
        private async void SetColorKeyNumbers85_Mapping()
        {
            var KeboardStatus = new MyKeyBoard();
            KeboardStatus.function = MyKeyBoardCmd.SetEffectALL; //Set All effect
            List<RGB_S> colorlist = new List<RGB_S>();

            for (int i = 0; i < 126; i++)
            {
                colorlist.Add(new RGB_S { R = 0, G = 0, B = 0, ID = Convert.ToUInt32(i) });
            }
            int colorindex = 0;
            for (int j = 0; j < KeyBoardImages.Count; j++)
            {
                for (int i = 0; i < KeyBoardImages[j].Count; i++)
                {
                    if (KeyBoardImages[j][i].Parent is Grid rootGrid)
                    {
                        //拿到Grid後要拿到Rectangle
                        Rectangle rectangle = rootGrid.Children[0] as Rectangle;
                        if (rectangle != null)
                        {
                            SolidColorBrush recColor = (SolidColorBrush)rectangle.Fill;
                            colorlist[colorindex].R = recColor.Color.R;
                            colorlist[colorindex].G = recColor.Color.G;
                            colorlist[colorindex].B = recColor.Color.B;
                            KeyboardColor[j][i] = recColor.Color.ToString();
                        }
                        // The key at 84 also copies its colour into slot 85. The default branch
                        // then moves to 85, so the next key overwrites that copy with its own
                        // colour and jumps to 87, leaving 86 black.
                        if(colorindex == 84)
                        {
                            SolidColorBrush recColor = (SolidColorBrush)rectangle.Fill;
                            colorlist[colorindex +1].R = recColor.Color.R;
                            colorlist[colorindex + 1].G = recColor.Color.G;
                            colorlist[colorindex + 1].B = recColor.Color.B;
                        }
                        // Cases 85 and the left-shift 33 both add 2; the rest follow the 86 table.
                        switch (colorindex)
                        {
                            case 85:
                                colorindex += 2;
                                break;
                            case 78: //Space
                                colorindex += 7;
                                break;
                            case 15:
                            case 36:
                            case 57:
                            case 99:
                            case 122://Enter
                                colorindex += 6;
                                break;
                            case 33: //Left Shift
                            case 42:
                            case 63:
                            case 75:
                            case 105:
                                colorindex += 2; // Right Shift
                                break;
                            case 109:
                            case 112://left Windows
                                colorindex += 3; // Left Function
                                break;
                            default:
                                colorindex++;
                                break;
                        }

                    }

                }
            }
            KeboardStatus.function = MyKeyBoardCmd.SetEffectALL; //Set All effect
            KeboardStatus.mode = RGBKB_Mode.Lighting.ToString();
            KeboardStatus.speed = "1";
            KeboardStatus.light = bright.ToString();
            KeboardStatus.effect = "UserMode";
            KeboardStatus.direction = RGBKB_Direction.None.ToString();
            KeboardStatus.nv_save = RGBKB_NV_SAVE.NOT_SAVE.ToString();
            KeboardStatus.color = new color { isCircular = false, ColorBlocks = colorlist.Count, ColorBuffer = colorlist.ToArray() };
            viewModel.SendTopicToServer(keyBoardTopic, KeboardStatus);
            try
            {
                //Save User Mode Color
                var filename = _SaveCustomerColorCmd + "_UserMode_Color";
                await SettingsStorageExtensions.SaveAsync(filename, KeyboardColor);
            }
            catch (Exception e)
            {

            }
        }

        /// <summary>
        /// Mapping for the 102 layout, whose skip table differs from the 85 to 88 layouts and which
        /// swaps slots 101 and 102.
        /// </summary>
        private async void SetColorKeyNumbers102_Mapping()
        {
            var KeboardStatus = new MyKeyBoard();
            KeboardStatus.function = MyKeyBoardCmd.SetEffectALL; //Set All effect
            List<RGB_S> colorlist = new List<RGB_S>();

            for (int i = 0; i < 126; i++)
            {
                colorlist.Add(new RGB_S { R = 0, G = 0, B = 0 , ID = Convert.ToUInt32(i) });
            }
            int colorindex = 0;
            for (int j = 0; j < KeyBoardImages.Count; j++)
            {
                
                for (int i = 0; i < KeyBoardImages[j].Count; i++)
                {
                    if (KeyBoardImages[j][i].Parent is Grid rootGrid)
                    {
                        //拿到Grid後要拿到Rectangle
                        Rectangle rectangle = rootGrid.Children[0] as Rectangle;
                        if (rectangle != null)
                        {
                            SolidColorBrush recColor = (SolidColorBrush)rectangle.Fill;
                            // Swaps the two slots: the key visited at 101 lands in slot 102 and
                            // the key visited at 102 lands in slot 101. Trace: the key at 101
                            // writes slot 102, the default branch moves to 102, the next key
                            // writes slot 101 and then jumps by 3 to 105.
                            if (colorindex == 101)
                            {
                                colorlist[colorindex + 1].R = recColor.Color.R;
                                colorlist[colorindex + 1].G = recColor.Color.G;
                                colorlist[colorindex + 1].B = recColor.Color.B;
                            }
                            else if (colorindex == 102)
                            {
                                colorlist[colorindex - 1].R = recColor.Color.R;
                                colorlist[colorindex - 1].G = recColor.Color.G;
                                colorlist[colorindex - 1].B = recColor.Color.B;
                            }
                            else
                            {
                                colorlist[colorindex].R = recColor.Color.R;
                                colorlist[colorindex].G = recColor.Color.G;
                                colorlist[colorindex].B = recColor.Color.B;
                            }
                            KeyboardColor[j][i] = recColor.Color.ToString();
                        }
                        // The key at 84 also fills slot 85; case 84 below then skips to 86, so
                        // this copy survives.
                        if (colorindex == 84)
                        {
                            SolidColorBrush recColor = (SolidColorBrush)rectangle.Fill;
                            colorlist[colorindex + 1].R = recColor.Color.R;
                            colorlist[colorindex + 1].G = recColor.Color.G;
                            colorlist[colorindex + 1].B = recColor.Color.B;
                        }
                        // Repeats the 101/102 swap done above with the same values, so those slots
                        // end up as already written.
                        if(colorindex == 101)
                        {
                            SolidColorBrush recColor = (SolidColorBrush)rectangle.Fill;
                            colorlist[colorindex + 1].R = recColor.Color.R;
                            colorlist[colorindex + 1].G = recColor.Color.G;
                            colorlist[colorindex + 1].B = recColor.Color.B;
                        }
                        else if(colorindex == 102)
                        {
                            SolidColorBrush recColor = (SolidColorBrush)rectangle.Fill;
                            colorlist[colorindex - 1].R = recColor.Color.R;
                            colorlist[colorindex - 1].G = recColor.Color.G;
                            colorlist[colorindex - 1].B = recColor.Color.B;
                        }
                        // For example, after the key at 80 the next lands at 84, leaving 81 to 83
                        // black, and after 18 the next lands at 21.
                        switch (colorindex)
                        {
                            case 84:
                                colorindex += 2;
                                break;
                            case 80:
                                colorindex += 4;
                                break;
                            case 18://Tilde
                            case 39:
                            case 60:
                            case 102: //ISO Enter
                            case 109:
                            case 112://left Windows
                                colorindex += 3; // Left Function
                                break;
                            case 33: //Left Shift
                            case 42:
                            case 63:
                            case 75:
                                colorindex += 2; // Right Shift
                                break;
                            // 105 has its own case but advances by 2 like the shift group above.
                            case 105:
                                colorindex += 2; // Right Shift
                                break;
                            default:
                                colorindex++;
                                break;
                        }

                    }

                }
            }
            KeboardStatus.function = MyKeyBoardCmd.SetEffectALL; //Set All effect
            KeboardStatus.mode = RGBKB_Mode.Lighting.ToString();
            KeboardStatus.speed = "1";
            KeboardStatus.light = bright.ToString();
            KeboardStatus.effect = "UserMode";
            KeboardStatus.direction = RGBKB_Direction.None.ToString();
            KeboardStatus.nv_save = RGBKB_NV_SAVE.NOT_SAVE.ToString();
            KeboardStatus.color = new color{ isCircular = false, ColorBlocks = colorlist.Count, ColorBuffer = colorlist.ToArray()};
            viewModel.SendTopicToServer(keyBoardTopic, KeboardStatus);
            try
            {
                //Save User Mode Color
                var filename = _SaveCustomerColorCmd + "_UserMode_Color";
                await SettingsStorageExtensions.SaveAsync(filename, KeyboardColor);
            }
            catch(Exception e)
            {
                
            }
        }
        /// <summary>
        /// Mapping for the 101 layout. Like the 85 layout it copies the key at slot 84 into 85, but
        /// here case 84 skips by 3, so slot 85 keeps that copy, 86 stays black and the next key
        /// lands at 87. After the key at 80 the next key lands at 84.
        /// </summary>
        private async void SetColorKeyNumbers101_Mapping()
        {
            var KeboardStatus = new MyKeyBoard();
            KeboardStatus.function = MyKeyBoardCmd.SetEffectALL; //Set All effect
            List<RGB_S> colorlist = new List<RGB_S>();

            for (int i = 0; i < 126; i++)
            {
                colorlist.Add(new RGB_S { R = 0, G = 0, B =0, ID = Convert.ToUInt32(i) });
            }
            int colorindex = 0;
            for(int j = 0; j < KeyBoardImages.Count;j++)
            {
                for (int i = 0; i < KeyBoardImages[j].Count; i++)
                {
                    if(KeyBoardImages[j][i].Parent is Grid rootGrid)
                    {
                        //拿到Grid後要拿到Rectangle
                        Rectangle rectangle = rootGrid.Children[0] as Rectangle;
                        if (rectangle != null)
                        {
                            SolidColorBrush recColor = (SolidColorBrush)rectangle.Fill;
                            colorlist[colorindex].R = recColor.Color.R;
                            colorlist[colorindex].G = recColor.Color.G;
                            colorlist[colorindex].B = recColor.Color.B;
                            KeyboardColor[j][i] = recColor.Color.ToString();
                        }
                        if (colorindex == 84)
                        {
                            SolidColorBrush recColor = (SolidColorBrush)rectangle.Fill;
                            colorlist[colorindex + 1].R = recColor.Color.R;
                            colorlist[colorindex + 1].G = recColor.Color.G;
                            colorlist[colorindex + 1].B = recColor.Color.B;
                        }
                        // After 18, 39 and 60 the next key lands three slots on; 102, 109 and 112
                        // do the same, and 33, 42, 63, 75 and 105 skip one slot.
                        switch (colorindex)
                        {
                            case 80: //Right Alt
                                colorindex += 4;
                                break;
                            case 18://Tilde
                            case 39:
                            case 60:
                            case 84: //ISO Enter
                            case 102:
                            case 109:
                            case 112://left Windows
                                colorindex += 3; // Left Function
                                break;
                            case 33: //Left Shift
                            case 42:
                            case 63:
                            case 75:
                            case 105:
                                colorindex += 2; // Right Shift
                                break;
                            default:
                                colorindex++;
                                break;
                        }
                        
                    }

                }
            }
            KeboardStatus.function = MyKeyBoardCmd.SetEffectALL; //Set All effect
            KeboardStatus.mode = RGBKB_Mode.Lighting.ToString();
            KeboardStatus.speed = "1";
            KeboardStatus.light = bright.ToString();
            KeboardStatus.effect = "UserMode";
            KeboardStatus.direction = RGBKB_Direction.None.ToString();
            KeboardStatus.nv_save = RGBKB_NV_SAVE.NOT_SAVE.ToString();
            KeboardStatus.color = new color { isCircular = false, ColorBlocks = colorlist.Count, ColorBuffer = colorlist.ToArray() };
            viewModel.SendTopicToServer(keyBoardTopic, KeboardStatus);
            try
            {
                //Save User Mode Color
                var filename = _SaveCustomerColorCmd + "_UserMode_Color";
                await SettingsStorageExtensions.SaveAsync(filename, KeyboardColor);
            }
            catch(Exception e)
            {
                
            }
        }
        /// <summary>
        /// Reads the saved colour table and builds the keyboard with it; if reading throws, the
        /// keyboard is built with default colours instead. A read that returns null without
        /// throwing also ends up with default colours, because InitlizationKeyboard ignores a null
        /// table.
        /// </summary>
        private async void InitializeKeyboardSetting()
        {
            try
            {
                string filename = _SaveCustomerColorCmd + "_UserMode_Color";
                // Expects rows of colour strings, the same shape the mapping methods save from
                // KeyboardColor.
                var keyboardObject = await SettingsStorageExtensions.ReadAsync<List<List<string>>>(filename);
                myKeyboardSaved.ColorTable = keyboardObject;
                InitlizationKeyboard(myKeyboardSaved.ColorTable);
            }
            catch
            {
                InitlizationKeyboard();
            }
        }
        /// <summary>
        /// Builds the keyboard in two stages. First it fills a 6-by-19 placeholder grid and a
        /// matching colour table with defaultColor's string ("#96000000" for the alpha-150 black
        /// default), then overlays a saved table if one was given. After a 0.2-second await,
        /// KeyboardLayoutFactory builds the real layout into KeyBoardGrid and VerticalKeyboard from
        /// that colour table, and its images replace the placeholders.
        /// </summary>
        private async void InitlizationKeyboard(List<List<string>> colorTable=null)
        {
            KeyBoardImages.Clear();
            for(int i = 0; i < 6; i++)
            {
                List<Image> rowImages = new List<Image>();
                List<string> colorlist = new List<string>();
                for(int j = 0; j < 19; j++)
                {
                    Image image = new Image();
                    SetInitlizationKeyBoard(image, 1);
                    rowImages.Add(image);
                  
                    // Each placeholder starts with defaultColor's string.
                    colorlist.Add(defaultColor.Color.ToString()); //Init Color Buffer
                }
                KeyBoardImages.Add(rowImages); //Add Image gird list
                KeyboardColor.Add(colorlist); //Add Color List
            }
            //Read usermode color table...
           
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
            // keyboardType is refreshed from MyKeyboardTypeInfo on every build, so
            // SetUserModelColor follows the layout built last.
            var keyboarTypeInfo = MyKeyboardTypeInfo.CreateInstance;
            keyboardType = keyboarTypeInfo.GetKeyboardType();
            // The layout is built after this await, on a later dispatcher turn than the call from
            // Loaded, and after keyboardType has been set.
            await Task.Delay(TimeSpan.FromSeconds(0.2));
            
            try
            {
                // The factory receives KeyboardColor itself, so the keys are drawn from the
                // default or saved strings filled in above.
                MEZoneLayout keyboardlayout = KeyboardLayoutFactory.Instance(keyboardType, KeyBoardGrid, VerticalKeyboard, KeyboardColor);
                // From here on KeyBoardImages holds the layout's images; any reference obtained
                // earlier through GetKeyboardImages points at the old placeholder list.
                KeyBoardImages = keyboardlayout.GetLayoutImage(); //Grep Image List from KeyboardLayout

                foreach (var list in KeyBoardImages)
                {
                    foreach (var img in list)
                    {
                        // Layout images get enter and press handlers but no leave handler;
                        // together these drive drag painting and the immediate send on press.
                        img.MouseEnter += new MouseEventHandler(Image_MouseEnter);
                        img.MouseLeftButtonDown += new MouseButtonEventHandler(Image_MouseLeftButtonDown);
                    }
                }
            }
            catch
            {

            }
        }
        /// <summary>
        /// Sizes a placeholder key and loads its bitmap by style number, using keyWidth, keyHeight
        /// and keyMargin. With the defaults 30, 30 and 3: style 2 is 63 wide, style 3 is 46.8,
        /// style 4 is 45, styles 5 and 7 are 75, style 6 is 43, style 8 is 79.5, style 10 is 159 by
        /// 33, style 11 is 30 by 63.3 and style 12 is 45.9 by 63. Any other style, such as 9, gets
        /// no size or image but still gets the handlers.
        /// </summary>
        private async void SetInitlizationKeyBoard(Image image, int keyStyle)
        {
            if (keyStyle == 1)
            {
                image.Width = keyWidth;
                image.Height = keyHeight;
                string UriPath = "keyboard-01.png";
                image.Source = ThemesImageLoader.LoadBitmapFromResource(UriPath);
            }
            else if (keyStyle == 2)
            {
                image.Width = (keyWidth * 2) + keyMargin;
                image.Height = keyHeight;
                string UriPath = "keyboard-02.png";
                image.Source = ThemesImageLoader.LoadBitmapFromResource(UriPath); 
            }
            else if (keyStyle == 3)
            {
                image.Width = (keyWidth + (keyWidth / 2)) + (keyMargin * 0.6);
                image.Height = keyHeight;
                string UriPath = "keyboard-03.png";
                image.Source = ThemesImageLoader.LoadBitmapFromResource(UriPath); 
            }
            else if (keyStyle == 4)
            {
                image.Width = keyWidth + (keyWidth / 2);
                image.Height = keyHeight;
                string UriPath = "keyboard-04.png";
                image.Source = ThemesImageLoader.LoadBitmapFromResource(UriPath);  
            }
            else if (keyStyle == 5)
            {
                image.Width = (keyWidth * 2) + (keyWidth / 2);
                image.Height = keyHeight;
                string UriPath = "keyboard-05.png";
                image.Source = ThemesImageLoader.LoadBitmapFromResource(UriPath);  
            }
            else if (keyStyle == 6)
            {
                image.Width = keyWidth + (keyWidth / 3) + keyMargin;
                image.Height = keyHeight;
                string UriPath = "keyboard-06.png";
                image.Source = ThemesImageLoader.LoadBitmapFromResource(UriPath); 

            }
            else if (keyStyle == 7)
            {
                image.Width = ((keyWidth * 2) + (keyWidth / 2));
                image.Height = keyHeight;
                string UriPath = "keyboard-07.png";
                image.Source = ThemesImageLoader.LoadBitmapFromResource(UriPath);  
            }
            else if (keyStyle == 8)
            {
                image.Width = (keyWidth * 2) + (keyWidth / 2) + (keyMargin * 1.5);
                image.Height = keyHeight;
                string UriPath = "keyboard-08.png";
                image.Source = ThemesImageLoader.LoadBitmapFromResource(UriPath);                
            }
            else if (keyStyle == 10)
            {
                image.Width = keyWidth * 5.3;
                image.Height = keyHeight + keyMargin;
                // Style 10 reuses the style 6 bitmap at a wider size.
                string UriPath = "keyboard-06.png";
                image.Source = ThemesImageLoader.LoadBitmapFromResource(UriPath); 
            }
            else if (keyStyle == 11)
            {
                image.Width = keyWidth;
                image.Height = (keyHeight * 2.11);
                string UriPath = "keyboard-11.png";
                image.Source = ThemesImageLoader.LoadBitmapFromResource(UriPath);
            }
            else if (keyStyle == 12)
            {
                // A negative bottom margin of 45 lets this double-height image extend below its
                // layout slot.
                image.Margin = new Thickness(0, 0, 0, -45);
                image.Width = keyWidth * 1.53;
                image.Height = (keyHeight * 2.1);
                string UriPath = "keyboard-12.png";
                image.Source = ThemesImageLoader.LoadBitmapFromResource(UriPath);
            }
            // Handlers attached here belong to the placeholder images; the layout images get
            // theirs in InitlizationKeyboard.
            image.MouseEnter += new MouseEventHandler(Image_MouseEnter);
            image.MouseLeave += new MouseEventHandler(Image_MouseLeave);
            image.MouseLeftButtonDown += new MouseButtonEventHandler(Image_MouseLeftButtonDown);            
        }
        /// <summary>
        /// Topic every colour command is published on.
        /// </summary>
        private const string keyBoardTopic = "Keyboard/Ctrl";
        /// <summary>
        /// True between a press on the control and the next release or exit; MouseEnter only
        /// extends the selection while it is set.
        /// </summary>
        private bool _isDragging = false;
        /// <summary>
        /// Press position relative to KeyBoardGrid, the fixed corner of the selection rectangle.
        /// </summary>
        private Point _anchorPoint;
        /// <summary>
        /// Initial key colour, black at alpha 150, formatting as "#96000000"; replaced by the
        /// translucent white brush when BackGround is "White".
        /// </summary>
        SolidColorBrush defaultColor = new SolidColorBrush(Color.FromArgb(150, 0, 0, 0));
        /// <summary>
        /// Fill painted on selected keys, and therefore the colour the mappings send for them;
        /// changed through SetSelectColor.
        /// </summary>
        SolidColorBrush selectColor = new SolidColorBrush(Color.FromArgb(255, 255, 0, 0));       
        /// <summary>
        /// Fill of the drag selection rectangle, set on each press.
        /// </summary>
        SolidColorBrush selectRectangleColor = new SolidColorBrush(Color.FromArgb(255, 20, 0, 220));       
        /// <summary>
        /// Prefix of the saved colour file; "_UserMode_Color" is appended on both save and read, so
        /// both sides keep the same prefix.
        /// </summary>
        private string _SaveCustomerColorCmd = "CustomerSave";
        /// <summary>
        /// Ends a drag: hides the selector, puts the bounds back to sentinels so the next
        /// SelectImage starts a new box at the first key it gets, and sends the current colours to
        /// the keyboard.
        /// </summary>
        private void RestRectangle()
        {
            _isDragging = false;
            SelectorRectangle.Visibility = Visibility.Hidden;
            // Max bounds start at int.MinValue and min bounds at int.MaxValue, so the first x and
            // y passed to SelectImage always become both the min and the max.
            maxX = int.MinValue;
            maxY = int.MinValue;
            minX = int.MaxValue;
            minY = int.MaxValue;
            SetUserModelColor();
        }
        /// <summary>
        /// Paints exactly one key with selectColor, matching x against the column and y against the
        /// row; it does not touch the selection bounds.
        /// </summary>
        private void SinglePickImage(int x, int y)
        {
            for (int j = 0; j < KeyBoardImages.Count; j++)
            {
                for (int i = 0; i < KeyBoardImages[j].Count; i++)
                {
                    if (i == x && j == y)
                    {
                        Image image = (Image)KeyBoardImages[j][i];
                        Grid rootGrid = image.Parent as Grid;
                        Rectangle rectangle = rootGrid.Children[0] as Rectangle;
                        rectangle.Fill = selectColor;
                    }
                }
            }
        }
        /// <summary>
        /// Inclusive column (X) and row (Y) bounds of the current selection box in grid indices,
        /// grown by SelectImage and reset by RestRectangle.
        /// </summary>
        private int maxX = int.MinValue;
        private int maxY = int.MinValue;
        private int minX = int.MaxValue;
        private int minY = int.MaxValue;
        /// <summary>
        /// Grows the box to include column x and row y, then paints every key inside it, so keys
        /// the pointer never entered are painted too. Example: pressing at (2,1) and entering (5,3)
        /// gives columns 2 to 5 and rows 1 to 3, twelve keys where each row is long enough. With
        /// isSelect false the keys get a fully transparent fill instead, which the mappings then
        /// send as black.
        /// </summary>
        private void SelectImage(int x, int y, bool isSelect)
        {
            if (x >= maxX)
            {
                maxX = x;
            }
            if (y >= maxY)
            {
                maxY = y;
            }
            if (x <= minX)
            {
                minX = x;
            }
            if (y <= minY)
            {
                minY = y;
            }

            // Columns are checked against each row's own length, so on short rows the box simply
            // covers fewer keys.
            for (int j = 0; j < KeyBoardImages.Count; j++)
            {
                for (int i = 0; i < KeyBoardImages[j].Count; i++)
                {
                    if(i >= minX && i <= maxX)
                    {
                        if(j>=minY && j <= maxY)
                        {
                            Image image = (Image)KeyBoardImages[j][i];
                            // Each key image is expected to sit in a Grid whose first child is the
                            // coloured Rectangle; that Rectangle's fill is what the mappings read
                            // back.
                            Grid rootGrid = image.Parent as Grid;
                            Rectangle rectangle = rootGrid.Children[0] as Rectangle;
                            if (isSelect)
                            {
                                rectangle.Fill = selectColor;
                            }
                            else
                            {
                                SolidColorBrush brush = new SolidColorBrush();
                                brush.Color = Color.FromArgb(0, 0, 0, 0);
                                rectangle.Fill = brush;
                            }
                        }
                               
                    }
                    
                }
            }
          
        }
        /// <summary>
        /// Ends any drag and sends the colours.
        /// </summary>
        private void UserControl_PointerReleased(object sender, MouseButtonEventArgs e)
        {            
            RestRectangle();
        }

        /// <summary>
        /// Pressing a key paints the box grown to include it and sends the colours straight away.
        /// </summary>
        private void Image_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            if (sender is Image image)
            {
                Grid gridContainer = image.Parent as Grid;
                // Null when the image is not in the current KeyBoardImages, in which case nothing
                // is painted or sent.
                dynamic obj = FindImageIndex(image);
                if (gridContainer != null && obj != null)
                {
                    SelectImage(obj.x, obj.y, true);
                    SetUserModelColor();
                }
                
            }
        }

        private void Image_MouseLeave(object sender, MouseEventArgs e)
        {
            
        }

        /// <summary>
        /// While dragging, each key the pointer enters grows the selection box and repaints it;
        /// nothing is sent until the drag ends.
        /// </summary>
        private void Image_MouseEnter(object sender, MouseEventArgs e)
        {

            if (_isDragging)
            {
                Image image = sender as Image;
                Grid gridContainer = image.Parent as Grid;
                dynamic obj = FindImageIndex(image);
                if (gridContainer != null)
                {
                    SelectImage(obj.x, obj.y, true);
                }
           
            }
            return;    
        }
        /// <summary>
        /// Linear search by reference over the grid; returns an anonymous object with x = column
        /// and y = row, read through dynamic by the callers, or null when the image is absent.
        /// </summary>
        private object FindImageIndex(Image image)
        {
            for (int j = 0; j < KeyBoardImages.Count; j++)
            {
                for (int i = 0; i < KeyBoardImages[j].Count; i++)
                {
                    if (KeyBoardImages[j][i].Equals(image))
                    {
                            return new { x = i, y = j };
                    }
                }
            }
            return null;
        }
        /// <summary>
        /// Sets the colour used for later selections. Fully transparent white is replaced by fully
        /// transparent black because the mappings read only R, G and B: left as is, it would be
        /// sent as 255,255,255 although it looks clear on screen.
        /// </summary>
        public void SetSelectColor(SolidColorBrush color)
        {
            SolidColorBrush whiteColor = new SolidColorBrush(Color.FromArgb(0, 255, 255, 255));
            if(color.Color == whiteColor.Color)
            {
                color = new SolidColorBrush(Color.FromArgb(0, 0, 0, 0));
            }
            selectColor = color;
        }
        /// <summary>
        /// Returns the live list, not a copy; it is replaced when the layout is built.
        /// </summary>
        public List<List<Image>> GetKeyboardImages()
        {
            return KeyBoardImages;
        }
        /// <summary>
        /// Draws the selection rectangle between the anchor and the pointer. Example: anchor
        /// (100,40) and pointer (60,70) give left 60, top 40, width 40 and height 30. The rectangle
        /// becomes visible on the first move of a drag.
        /// </summary>
        private void UserControl_PointerMoved(object sender, MouseEventArgs e)
        {
            
            if (_isDragging)
            {                
                // Taken relative to KeyBoardGrid, the same element the anchor uses, so both
                // corners share one coordinate space.
                var endpoint = e.GetPosition(KeyBoardGrid);
                double endX = endpoint.X;
                double endY= endpoint.Y;

                SelectorRectangle.SetValue(Canvas.LeftProperty, Math.Min(endX, _anchorPoint.X));
                SelectorRectangle.SetValue(Canvas.TopProperty, Math.Min(endY, _anchorPoint.Y));
                SelectorRectangle.Width = Math.Abs(endX - _anchorPoint.X);
                SelectorRectangle.Height = Math.Abs(endY - _anchorPoint.Y);

                if (SelectorRectangle.Visibility != Visibility.Visible)
                    SelectorRectangle.Visibility = Visibility.Visible;

            }
        }

        /// <summary>
        /// Starts a drag at the pointer position, shrinking the selection rectangle to zero size;
        /// it stays hidden until the first move.
        /// </summary>
        private void UserControl_PointerPressed(object sender, MouseButtonEventArgs e)
        { 
            var startpoint = e.GetPosition(KeyBoardGrid);
            double startX = startpoint.X;
            double startY = startpoint.Y;
            _anchorPoint.X = startX;
            _anchorPoint.Y = startY;
            _isDragging = true;
            //Init rectangle
            SelectorRectangle.Width = 0;
            SelectorRectangle.Height = 0;
            SelectorRectangle.Fill = selectRectangleColor;
        }

        /// <summary>
        /// Leaving the control ends a drag the same way as releasing, and also sends the colours.
        /// </summary>
        private void UserControl_PointerExited(object sender, MouseEventArgs e)
        {
            RestRectangle();
        }

        private void UserControl_KeyDown(object sender, KeyEventArgs e)
        {     
        }

        /// <summary>
        /// Builds the keyboard each time Loaded fires; in WPF that can happen more than once if the
        /// control is re-added to a visual tree.
        /// </summary>
        private void UserControl_Loaded(object sender, RoutedEventArgs e)
        {
            InitializeKeyboardSetting();
        }
    }
}
