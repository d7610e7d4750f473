/*
 * Builds the on-screen key grid for one keyboard layout and sends its per-key colours to the
 * device. The constructor first passes selected key images to the base class's
 * SetInitlizationKeyBoard and trims trailing images off each row of KeyBoardImages. It then lays
 * out the remaining images as one horizontal StackPanel per row inside VerticalKeyboard. Each key
 * becomes a Grid whose first child is a coloured Rectangle and whose second child is the key
 * image. SetColorKeyNumbers_Mapping depends on that child order: it reads each key's colour back
 * from the Rectangle, packs the colours into a fixed 126-slot buffer, sends the buffer with the
 * UserMode effect and then saves the colour table.
 */
namespace GamingCenterU.Views
{
    using System.Collections.Generic;
    using System.Linq;
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Media;
    using System.Windows.Shapes;
    using UWP_Refactor;
    using UWP_Refactor.ViewModels;

    internal class MEZone_2p1nd_86 : MEZoneLayout
    {
        /// <summary>
        /// This lock is taken only while the ordinary keys are built in KeyboardLyout86; the two
        /// special-case keys are built outside it.
        /// </summary>
        private object _addUILock = new object();
        private LightViewModel viewModel = LightViewModel.CreateInstance;

        /// <summary>
        /// The adjust step must run before the layout step. Adjusting removes trailing images, and
        /// the layout walks whatever is left in KeyBoardImages, so swapping the two calls would lay
        /// out the images that the adjust step drops.
        /// </summary>
        public MEZone_2p1nd_86(Grid grid, StackPanel panel, List<List<string>> saveTable) : base(grid, panel, saveTable)
        {
            this.KeyboardAdject86(this.KeyBoardImages);
            this.KeyboardLyout86();
        }

        private async void KeyboardLyout86()
        {
            // Clearing first means a repeated call rebuilds the rows rather than appending a
            // second copy of every row.
            this.VerticalKeyboard.Children.Clear();
            for (var i = 0; i < this.KeyBoardImages.Count; i++)
            {
                // One horizontal panel is built per row of KeyBoardImages, and the panels are
                // stacked in VerticalKeyboard in list order.
                var HorizalKeyboard = new StackPanel();
                HorizalKeyboard.Orientation = Orientation.Horizontal;
                HorizalKeyboard.VerticalAlignment = VerticalAlignment.Center;
                HorizalKeyboard.HorizontalAlignment = HorizontalAlignment.Left;
                for (var j = 0; j < this.KeyBoardImages[i].Count; j++)
                {
                    // Row 3, column 13 gets a left margin of one key width plus two margins, which
                    // leaves a one-key gap before it. For example, with keyMargin 2 and keyWidth
                    // 40 its left margin is 44 instead of 2.
                    if (i == 3 && j == 13)
                    {
                        var keyimage = this.KeyBoardImages[i][j];
                        keyimage.Stretch = Stretch.Fill;
                        var keygird = new Grid();
                        keygird.Margin = new Thickness(this.keyMargin * 2 + this.keyWidth, this.keyMargin, 0, 0);
                        var keyrectangle = new Rectangle();
                        keyrectangle.Fill = this.defaultColor;
                        keygird.Children.Add(keyrectangle);
                        keygird.Children.Add(keyimage);
                        // The default fill is replaced at once by the colour stored for this
                        // position. The Rectangle must stay the Grid's first child, because
                        // SetColorKeyNumbers_Mapping reads Children[0] as the key's colour.
                        keyrectangle.Fill = Utility.GetSolidColorBrush(this.KeyboardColor[i][j]);
                        HorizalKeyboard.Children.Add(keygird);
                    }
                    else if (i == 2 && j == 13)
                    {
                        var keyimage = this.KeyBoardImages[i][j];
                        keyimage.VerticalAlignment = VerticalAlignment.Top;
                        keyimage.Stretch = Stretch.Fill;
                        var keygird = new Grid();
                        keygird.Height = keyimage.Height;
                        keygird.Margin = new Thickness(this.keyMargin, 0, 0, -45);
                        var keyrectangle = new Rectangle();
                        keyrectangle.Fill = this.defaultColor;
                        keygird.Children.Add(keyrectangle);
                        keygird.Children.Add(keyimage);
                        keyrectangle.Fill = Utility.GetSolidColorBrush(this.KeyboardColor[i][j]);
                        // This black rectangle is added last, so it is drawn over the colour and
                        // the image. It covers the bottom-left corner of the tall key, one third
                        // of the image's width and half of its height.
                        var blackRetangle = new Rectangle();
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
                        lock (this._addUILock)
                        {
                            var keyimage = this.KeyBoardImages[i][j];
                            keyimage.Stretch = Stretch.Fill;
                            var keygird = new Grid();
                            keygird.Margin = new Thickness(this.keyMargin, this.keyMargin, 0, 0);
                            var keyrectangle = new Rectangle();
                            keyrectangle.Fill = this.defaultColor;
                            keygird.Children.Add(keyrectangle);
                            keygird.Children.Add(keyimage);
                            keyrectangle.Fill = Utility.GetSolidColorBrush(this.KeyboardColor[i][j]);
                            HorizalKeyboard.Children.Add(keygird);
                        }
                    }
                }

                this.VerticalKeyboard.Children.Add(HorizalKeyboard);
            }
        }

        /// <summary>
        /// For each column index up to the first row's count, the method visits every row and calls
        /// SetInitlizationKeyBoard with a per-key number at eleven fixed positions. Only those
        /// positions are indexed, so a row shorter than the first fails only if it lacks one of the
        /// listed columns.
        /// </summary>
        private void KeyboardAdject86(List<List<Image>> keyBoardImages)
        {
            for (var j = 0; j < keyBoardImages.First().Count; j++)
            {
                for (var i = 0; i < keyBoardImages.Count; i++)
                {
                    if (j == 13 && i == 1)
                    {
                        this.SetInitlizationKeyBoard(this.KeyBoardImages[i][j], 2);
                    }

                    if (j == 0 && i == 2)
                    {
                        this.SetInitlizationKeyBoard(this.KeyBoardImages[i][j], 3);
                    }

                    if (j == 13 && i == 2)
                    {
                        this.SetInitlizationKeyBoard(this.KeyBoardImages[i][j], 12);
                    }

                    if (j == 17 && i == 2)
                    {
                        this.SetInitlizationKeyBoard(this.KeyBoardImages[i][j], 11);
                    }

                    if (j == 0 && i == 3)
                    {
                        this.SetInitlizationKeyBoard(this.KeyBoardImages[i][j], 2);
                    }

                    if (j == 0 && i == 4)
                    {
                        this.SetInitlizationKeyBoard(this.KeyBoardImages[i][j], 3);
                    }

                    if (j == 12 && i == 4)
                    {
                        this.SetInitlizationKeyBoard(this.KeyBoardImages[i][j], 3);
                    }

                    if (j == 16 && i == 4)
                    {
                        this.SetInitlizationKeyBoard(this.KeyBoardImages[i][j], 11);
                    }

                    if (j == 0 && i == 5)
                    {
                        this.SetInitlizationKeyBoard(this.KeyBoardImages[i][j], 3);
                    }

                    if (j == 4 && i == 5)
                    {
                        this.SetInitlizationKeyBoard(this.KeyBoardImages[i][j], 10);
                    }

                    if (j == 7 && i == 5)
                    {
                        this.SetInitlizationKeyBoard(this.KeyBoardImages[i][j], 3);
                    }
                }
            }

            // Trimming runs after the position checks, so the columns above count from the
            // untrimmed rows. Rows 0 to 5 lose their last 3, 4, 4, 5, 4 and 8 images, which are
            // then never laid out or coloured. A row with fewer images than that makes Last()
            // throw.
            keyBoardImages[0].Remove(keyBoardImages[0].Last());
            keyBoardImages[0].Remove(keyBoardImages[0].Last());
            keyBoardImages[0].Remove(keyBoardImages[0].Last());

            keyBoardImages[1].Remove(keyBoardImages[1].Last());
            keyBoardImages[1].Remove(keyBoardImages[1].Last());
            keyBoardImages[1].Remove(keyBoardImages[1].Last());
            keyBoardImages[1].Remove(keyBoardImages[1].Last());

            keyBoardImages[2].Remove(keyBoardImages[2].Last());
            keyBoardImages[2].Remove(keyBoardImages[2].Last());
            keyBoardImages[2].Remove(keyBoardImages[2].Last());
            keyBoardImages[2].Remove(keyBoardImages[2].Last());

            for (var count = 0; count < 5; count++)
            {
                keyBoardImages[3].Remove(keyBoardImages[3].Last());
            }

            for (var count = 0; count < 4; count++)
            {
                keyBoardImages[4].Remove(keyBoardImages[4].Last());
            }

            for (var count = 0; count < 8; count++)
            {
                keyBoardImages[5].Remove(keyBoardImages[5].Last());
            }
        }

        /// <summary>
        /// Rebuilds the device colour buffer from the on-screen Rectangles and sends it. Slots are
        /// filled in KeyBoardImages order rather than by screen position, and colorindex jumps over
        /// some slot numbers.
        /// </summary>
        internal override async void SetColorKeyNumbers_Mapping()
        {
            UWP_Refactor.Models.MyKeyBoard KeboardStatus = new UWP_Refactor.Models.MyKeyBoard();
            KeboardStatus.function = UWP_Refactor.Models.MyKeyBoardCmd.SetEffectALL;
            List<UWP_Refactor.Models.RGB_S> colorlist = new List<UWP_Refactor.Models.RGB_S>();
            // There are 126 slots, all black, each with its own index as ID. Any slot that the
            // walk below never reaches is sent as black.
            for (int i = 0; i < 126; i++)
            {
                colorlist.Add(new UWP_Refactor.Models.RGB_S()
                {
                    R = 0x00,
                    G = 0x00,
                    B = 0x00,
                    ID = (uint)i
                });
            }

            int colorindex = 0;
            for (var index1 = 0; index1 < this.KeyBoardImages.Count; index1++)
            {
                for (var index2 = 0; index2 < this.KeyBoardImages[index1].Count; index2++)
                {
                    // A key whose image is not inside a Grid writes no colour and does not advance
                    // colorindex, so every later key would move down one slot.
                    if (this.KeyBoardImages[index1][index2].Parent is Grid rootGrid)
                    {
                        var rectangle = rootGrid.Children[0] as Rectangle;
                        if (rectangle != null)
                        {
                            // This direct cast throws if the Fill is any brush type other than
                            // SolidColorBrush.
                            var recColor = (SolidColorBrush)rectangle.Fill;
                            // The keys reached at 101 and 102 trade slots: the key at 101 is
                            // written to slot 102, and the key at 102 is written to slot 101.
                            if (colorindex == 101)
                            {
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

                            // The colour read back is also written into KeyboardColor, so the
                            // table saved below matches what was sent to the device.
                            this.KeyboardColor[index1][index2] = recColor.Color.ToString();
                        }

                        // The key reached at 84 fills slot 85 as well as slot 84, and the switch
                        // below then jumps straight to 86.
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

                        // Advances to the next key's slot. Traced: after the key at 18 the index
                        // becomes 21, so 19 and 20 stay black. After 80 it becomes 84, leaving 81
                        // to 83 black. After 84 it becomes 86, because 85 was already filled.
                        // After 102 it becomes 105.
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
                                colorindex += 1;
                                break;
                        }
                    }
                }
            }

            // Brightness comes from the base class's bright field. Speed and direction are fixed,
            // and nv_save is NOT_SAVE.
            KeboardStatus.function = UWP_Refactor.Models.MyKeyBoardCmd.SetEffectALL;
            KeboardStatus.mode = UWP_Refactor.Models.RGBKB_Mode.Lighting.ToString();
            KeboardStatus.speed = "1";
            KeboardStatus.light = this.bright.ToString();
            KeboardStatus.effect = "UserMode";
            KeboardStatus.direction = UWP_Refactor.Models.RGBKB_Direction.None.ToString();
            KeboardStatus.nv_save = UWP_Refactor.Models.RGBKB_NV_SAVE.NOT_SAVE.ToString();
            KeboardStatus.color = new UWP_Refactor.Models.color()
            {
                isCircular = false,
                ColorBlocks = colorlist.Count,
                ColorBuffer = colorlist.ToArray()
            };
            // The send happens before the save. An exception from the save is caught and
            // discarded, so a failed save is neither reported nor able to affect the send that has
            // already gone out.
            this.viewModel.SendTopicToServer(keyBoardTopic, KeboardStatus);
            try
            {
                await UWP_Refactor.Helpers.SettingsStorageExtensions.SaveAsync(this._SaveCustomerColorCmd + "_UserMode_Color", this.KeyboardColor);
            }
            catch (System.Exception)
            {
            }
        }
    }
}
