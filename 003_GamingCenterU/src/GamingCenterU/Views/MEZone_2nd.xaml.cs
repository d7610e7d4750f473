/*
 * Builds the on-screen keyboard view and sends each key's colour to the lighting device. The
 * constructor runs KeyboardAdject102 first: it passes a number to SetInitlizationKeyBoard for
 * chosen cells, then trims trailing images from rows 1 to 5. Only then does it run
 * KeyboardLayout102, which wraps each remaining image in a Grid over a coloured Rectangle and
 * places it in a row panel or in a stacked panel at the right. SetColorKeyNumbers_Mapping later
 * reads those Rectangles back in list order, packs their colours into a 126-slot buffer sent on
 * keyBoardTopic, and saves KeyboardColor.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Shapes;
using UWP_Refactor;
using UWP_Refactor.Helpers;
using UWP_Refactor.Models;
using UWP_Refactor.ViewModels;

namespace GamingCenterU.Views
{
    /// <summary>
    /// MEZone_2nd.xaml 的交互逻辑
    /// </summary>
    internal class MEZone_2nd_102 : MEZoneLayout
    {
        /// <summary>
        /// Taken only around the general-key branch of KeyboardLayout102; no other member of this
        /// class locks on it.
        /// </summary>
        private object _addUILock = new object();
        /// <summary>
        /// Lighting view model from LightViewModel.CreateInstance; SetColorKeyNumbers_Mapping uses
        /// it only to send the finished colour command.
        /// </summary>
        private LightViewModel viewModel = LightViewModel.CreateInstance;
        public MEZone_2nd_102(Grid grid, StackPanel panel, List<List<string>> saveTable) : base(grid, panel, saveTable)
        {
            // The adjustment must come before the layout, because the layout walks the trimmed
            // rows and its special indices, such as row 2 key 17, assume the trimmed lengths.
            KeyboardAdject102(KeyBoardImages);
            KeyboardLayout102();
        }


        /// <summary>
        /// Each image is stacked over a Rectangle inside its own Grid, with the Rectangle added
        /// first so it stays Children[0]; SetColorKeyNumbers_Mapping relies on that to read the key
        /// colour back. Ordinary keys go into one horizontal StackPanel per row. Row 2 key 17 and
        /// row 4 key 16 go into ExceptionPanel instead, and row 2 key 13 and row 3 key 13 get their
        /// own geometry.
        /// </summary>
        private async void KeyboardLayout102()
        {
            VerticalKeyboard.Children.Clear();
            //横向是否回车的Key
            StackPanel ExceptionPanel = new StackPanel();
            // ExceptionPanel stacks its keys top to bottom and is pinned to the bottom-right of
            // KeyBoardGrid, outside the row flow.
            ExceptionPanel.Orientation = Orientation.Vertical;
            ExceptionPanel.HorizontalAlignment = HorizontalAlignment.Right;
            ExceptionPanel.VerticalAlignment = VerticalAlignment.Bottom;

            for (int horizontalCount = 0; horizontalCount < KeyBoardImages.Count; horizontalCount++)
            {
                //键盘横向键
                StackPanel HorizalKeyboard = new StackPanel();
                HorizalKeyboard.Orientation = Orientation.Horizontal;
                HorizalKeyboard.VerticalAlignment = VerticalAlignment.Center;
                HorizalKeyboard.HorizontalAlignment = HorizontalAlignment.Left;

                for (int keyCount = 0; keyCount < KeyBoardImages[horizontalCount].Count; keyCount++)
                {
                    // Row 2 key 17 is met before row 4 key 16, so it sits above that key in
                    // ExceptionPanel. Row 2 must still hold 18 images after trimming, 19 before,
                    // for this branch to be reached.
                    if (horizontalCount == 2 && keyCount == 17)
                    {
                        var keyimage = KeyBoardImages[horizontalCount][keyCount];
                        keyimage.Stretch = Stretch.Fill;

                        //grid的作用在于将keyimage叠加rectangle上面，以实现快捷键显示
                        Grid keygird = new Grid();
                        keygird.Margin = new Thickness(keyMargin, keyMargin, 0, 0);
                        Rectangle keyrectangle = new Rectangle();
                        // The default fill is replaced a few lines below by the saved colour for
                        // this cell, so KeyboardColor needs an entry at every [row][key] index
                        // visited here.
                        keyrectangle.Fill = defaultColor;
                        keygird.Children.Add(keyrectangle);
                        keygird.Children.Add(keyimage);
                        keyrectangle.Fill = KeyboardColor[horizontalCount][keyCount].GetSolidColorBrush();
                        ExceptionPanel.Children.Add(keygird);
                    }
                    else if (horizontalCount == 4 && keyCount == 16)
                    {
                        //回车Key
                        var keyimage = KeyBoardImages[horizontalCount][keyCount];
                        keyimage.Stretch = Stretch.Fill;
                        Grid keygird = new Grid();
                        // The lower ExceptionPanel key gets a 1-unit bottom margin. Row 4 loses
                        // one image in trimming, so it needs 18 images before trimming to reach
                        // index 16.
                        keygird.Margin = new Thickness(keyMargin, keyMargin, 0, 1);
                        Rectangle keyrectangle = new Rectangle();
                        keyrectangle.Fill = defaultColor;
                        keygird.Children.Add(keyrectangle);
                        keygird.Children.Add(keyimage);
                        keyrectangle.Fill = KeyboardColor[horizontalCount][keyCount].GetSolidColorBrush();
                        ExceptionPanel.Children.Add(keygird);

                    }
                    else if (horizontalCount == 3 && keyCount == 13)
                    {
                        var keyimage = KeyBoardImages[horizontalCount][keyCount];
                        keyimage.Stretch = Stretch.Fill;
                        Grid keygird = new Grid();
                        // The left margin is one key width plus two margins, which leaves an empty
                        // key-sized gap before this key. For example, with keyWidth 40 and
                        // keyMargin 5 it starts 50 units after its neighbour instead of 5.
                        keygird.Margin = new Thickness(keyMargin * 2 + keyWidth, keyMargin, 0, 0);
                        Rectangle keyrectangle = new Rectangle();
                        keyrectangle.Fill = defaultColor;
                        keygird.Children.Add(keyrectangle);
                        keygird.Children.Add(keyimage);
                        keyrectangle.Fill = KeyboardColor[horizontalCount][keyCount].GetSolidColorBrush();
                        HorizalKeyboard.Children.Add(keygird);
                    }
                    else if (horizontalCount == 2 && keyCount == 13)
                    {
                        var keyimage = KeyBoardImages[horizontalCount][keyCount];
                        // The image is top-aligned and the Grid takes the image's full height. The
                        // -45 bottom margin shrinks the space the row reserves for it, so the key
                        // hangs down over the following row.
                        keyimage.VerticalAlignment = VerticalAlignment.Top;
                        keyimage.Stretch = Stretch.Fill;
                        Grid keygird = new Grid();
                        keygird.Height = keyimage.Height;
                        keygird.Margin = new Thickness(keyMargin, 0, 0, -45);
                        Rectangle keyrectangle = new Rectangle();
                        keyrectangle.Fill = defaultColor;
                        keygird.Children.Add(keyrectangle);
                        keygird.Children.Add(keyimage);
                        keyrectangle.Fill = KeyboardColor[horizontalCount][keyCount].GetSolidColorBrush();
                        // An opaque black rectangle in the bottom-left corner covers a third of
                        // the key's width and half its height, e.g. 30 by 40 on a 90 by 80 image.
                        // It is added last so it draws over the image.
                        Rectangle blackRetangle = new Rectangle();
                        blackRetangle.Fill = new SolidColorBrush(Color.FromArgb(255, 0, 0, 0));
                        blackRetangle.HorizontalAlignment = HorizontalAlignment.Left;
                        blackRetangle.VerticalAlignment = VerticalAlignment.Bottom;
                        blackRetangle.Width = keyimage.Width * 1.0 / 3.0;
                        blackRetangle.Height = keyimage.Height * 1.0 / 2.0;
                        keygird.Children.Add(blackRetangle);
                        HorizalKeyboard.Children.Add(keygird);
                    }
                    else
                    {
                        // Every other key gets the same left and top margin and stays in its row's
                        // panel.
                        lock (_addUILock)
                        {
                            var keyimage = KeyBoardImages[horizontalCount][keyCount];
                            keyimage.Stretch = Stretch.Fill;
                            Grid keygird = new Grid();
                            keygird.Margin = new Thickness(keyMargin, keyMargin, 0, 0);
                            Rectangle keyrectangle = new Rectangle();
                            keyrectangle.Fill = defaultColor;
                            keygird.Children.Add(keyrectangle);
                            keygird.Children.Add(keyimage);
                            keyrectangle.Fill = KeyboardColor[horizontalCount][keyCount].GetSolidColorBrush();
                            HorizalKeyboard.Children.Add(keygird);
                        }
                    }
                }
                // Row panels are added in list order, so rows stack top to bottom in
                // VerticalKeyboard.
                VerticalKeyboard.Children.Add(HorizalKeyboard);
            }

            // ExceptionPanel is added after the rows so it is the last child of KeyBoardGrid and
            // draws above children added there before it.
            KeyBoardGrid.Children.Remove(ExceptionPanel);
            KeyBoardGrid.Children.Add(ExceptionPanel);

        }

        //是否包含长按Key
        //是否为空格Key
        private void KeyboardAdject102(List<List<Image>> keyBoardImages)
        {
            //horizontalCount=键盘横向排列的key，keyCount=垂直排列的key数量
            for (int horizontalCount = 0; horizontalCount < keyBoardImages.First().Count; horizontalCount++)
            {
                // The loop names are swapped: keyCount indexes the row and horizontalCount the key
                // within it. Keys are visited only up to the first row's length, so row 2 key 17
                // is reached only if row 0 has at least 18 images.
                for (int keyCount = 0; keyCount < keyBoardImages.Count; keyCount++)
                {
                    // Trimming only cuts row ends, so these indices match the layout's. For
                    // example, row 2 key 13, the tall key, gets 12, and row 2 key 17 and row 4 key
                    // 16, the two ExceptionPanel keys, get 11.
                    if (horizontalCount == 13 && keyCount == 1)
                        SetInitlizationKeyBoard(KeyBoardImages[keyCount][horizontalCount], 2);

                    if (horizontalCount == 0 && keyCount == 2)
                        SetInitlizationKeyBoard(KeyBoardImages[keyCount][horizontalCount], 3);
                    if (horizontalCount == 13 && keyCount == 2)
                        SetInitlizationKeyBoard(KeyBoardImages[keyCount][horizontalCount], 12);
                    if (horizontalCount == 17 && keyCount == 2)
                        SetInitlizationKeyBoard(KeyBoardImages[keyCount][horizontalCount], 11);

                    if (horizontalCount == 0 && keyCount == 3)
                        SetInitlizationKeyBoard(KeyBoardImages[keyCount][horizontalCount], 2);

                    if (horizontalCount == 0 && keyCount == 4)
                        SetInitlizationKeyBoard(KeyBoardImages[keyCount][horizontalCount], 3);
                    if (horizontalCount == 12 && keyCount == 4)
                        SetInitlizationKeyBoard(KeyBoardImages[keyCount][horizontalCount], 3);
                    if (horizontalCount == 16 && keyCount == 4)
                        SetInitlizationKeyBoard(KeyBoardImages[keyCount][horizontalCount], 11);

                    if (horizontalCount == 0 && keyCount == 5)
                        SetInitlizationKeyBoard(KeyBoardImages[keyCount][horizontalCount], 3);
                    if (horizontalCount == 4 && keyCount == 5)
                        SetInitlizationKeyBoard(KeyBoardImages[keyCount][horizontalCount], 10);
                    if (horizontalCount == 7 && keyCount == 5)
                        SetInitlizationKeyBoard(KeyBoardImages[keyCount][horizontalCount], 3);

                }
            }

            // Trailing images are dropped: one each from rows 1, 2 and 4, three from row 3 and six
            // from row 5, while row 0 keeps all. Last() throws on an empty row, so each row must
            // hold at least that many images.
            keyBoardImages[1].Remove(KeyBoardImages[1].Last());

            keyBoardImages[2].Remove(KeyBoardImages[2].Last());

            for (int i = 0; i < 3; i++)
                keyBoardImages[3].Remove(KeyBoardImages[3].Last());

            for (int i = 0; i < 1; i++)
                keyBoardImages[4].Remove(KeyBoardImages[4].Last());

            for (int i = 0; i < 6; i++)
                keyBoardImages[5].Remove(KeyBoardImages[5].Last());

        }

        /// <summary>
        /// Reads every laid-out key's colour from the Rectangle under its image, writes it back
        /// into KeyboardColor as a string, and packs it into a device slot. Slots follow
        /// KeyBoardImages row by row, so the two ExceptionPanel keys take slots by list position,
        /// not screen position.
        /// </summary>
        internal override async void SetColorKeyNumbers_Mapping()
        {
            MyKeyBoard KeboardStatus = new MyKeyBoard();
            KeboardStatus.function = MyKeyBoardCmd.SetEffectALL;
            List<RGB_S> colorlist = new List<RGB_S>();

            // All 126 slots start black with ID equal to their index, and any slot the walk skips
            // stays black.
            for (int i = 0; i < 126; i++)
                colorlist.Add(new RGB_S { R = 0, G = 0, B = 0, ID = Convert.ToUInt32(i) });


            // Device slot for the next key. It advances only for images whose parent is a Grid, so
            // an image without one takes no slot.
            int colorindex = 0;

            for (int horizontalCount = 0; horizontalCount < KeyBoardImages.Count; horizontalCount++)
            {
                for (int keyCount = 0; keyCount < KeyBoardImages[horizontalCount].Count; keyCount++)
                {
                    //矩形是后面一个控件，其父级是Grid
                    if (KeyBoardImages[horizontalCount][keyCount].Parent is Grid rootGrid)
                    {
                        Rectangle rectangle = rootGrid.Children[0] as Rectangle;
                        if (rectangle != null)
                        {
                            // The cast needs each key Rectangle to be filled with a
                            // SolidColorBrush, which KeyboardLayout102 sets.
                            var recColor = (SolidColorBrush)rectangle.Fill;

                            //回车出现两个Key填色异常，这里单独更改填色
                            if (colorindex == 101)
                            {
                                // The keys counted as 101 and 102 trade places: the 101st goes to
                                // slot 102 and the 102nd to slot 101.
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
                            // The shown colour is written back so that the save below stores what
                            // is on screen.
                            KeyboardColor[horizontalCount][keyCount] = recColor.Color.ToString();
                        }

                        // The key at slot 84 is also copied into slot 85, so both slots carry one
                        // colour, and the switch then steps past 85.
                        if (colorindex == 84)
                        {
                            var recColor = (SolidColorBrush)rectangle.Fill;
                            colorlist[85].R = recColor.Color.R;
                            colorlist[85].G = recColor.Color.G;
                            colorlist[85].B = recColor.Color.B;
                        }

                        if (colorindex == 101)
                        {
                            var recColor = (SolidColorBrush)rectangle.Fill;
                            colorlist[102].R = recColor.Color.R;
                            colorlist[102].G = recColor.Color.G;
                            colorlist[102].B = recColor.Color.B;
                        }
                        else if (colorindex == 102)
                        {
                            var recColor = (SolidColorBrush)rectangle.Fill;
                            colorlist[101].R = recColor.Color.R;
                            colorlist[101].G = recColor.Color.G;
                            colorlist[101].B = recColor.Color.B;
                        }

                        // Steps over slots no key uses. After 18 the next key takes 21, leaving 19
                        // and 20 black; after 80 the next takes 84; after 102 the next takes 105,
                        // then 107. An index reaching 126 would throw from the list indexer.
                        switch (colorindex)
                        {
                            case 84:
                                colorindex += 2;
                                break;
                            case 80:
                                colorindex += 4;
                                break;
                            case 18:
                            case 39:
                            case 60:
                            case 102:
                            case 109:
                            case 112:
                                colorindex += 3;
                                break;
                            case 33:
                            case 42:
                            case 63:
                            case 75:
                                colorindex += 2;
                                break;
                            case 105:
                                colorindex += 2;
                                break;
                            default:
                                colorindex++;
                                break;
                        }
                    }
                }
            }

            // The whole buffer goes as one SetEffectALL command with the UserMode effect and
            // NOT_SAVE. ColorBlocks is the full 126, not the number of keys.
            KeboardStatus.function = MyKeyBoardCmd.SetEffectALL;
            KeboardStatus.mode = RGBKB_Mode.Lighting.ToString();
            KeboardStatus.speed = "1";
            KeboardStatus.light = bright.ToString();
            KeboardStatus.effect = "UserMode";
            KeboardStatus.direction = RGBKB_Direction.None.ToString();
            KeboardStatus.nv_save = RGBKB_NV_SAVE.NOT_SAVE.ToString();
            KeboardStatus.color = new color() { isCircular = false, ColorBlocks = colorlist.Count, ColorBuffer = colorlist.ToArray() };
            viewModel.SendTopicToServer(keyBoardTopic, KeboardStatus);

            try
            {
                // Colours are saved under a name built from _SaveCustomerColorCmd. Any exception
                // is swallowed, so the command already sent stands even if saving fails.
                await SettingsStorageExtensions.SaveAsync(_SaveCustomerColorCmd + "_UserMode_Color", KeyboardColor);
            }
            catch (Exception)
            {

            }
        }
    }
}
