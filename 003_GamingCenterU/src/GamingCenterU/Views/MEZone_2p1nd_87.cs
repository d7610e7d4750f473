/*
 * Builds the on-screen key grid for a second keyboard layout and sends its per-key colours to the
 * device. The constructor adjusts selected key images and trims trailing images off each row, then
 * builds one horizontal row panel per row. Two keys are not placed in their rows: they go into a
 * separate vertical panel at the bottom-right of KeyBoardGrid. Every key is a Grid holding a
 * coloured Rectangle first and the image second. SetColorKeyNumbers_Mapping reads the colours back
 * from those Rectangles in list order, so moving the two keys on screen does not change their
 * colour slots.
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

    internal class MEZone_2p1nd_87 : MEZoneLayout
    {
        /// <summary>
        /// This lock guards only the building of ordinary keys in KeyboardLyout87; the four
        /// special-case keys are built without it.
        /// </summary>
        private object _addUILock = new object();
        private LightViewModel viewModel = LightViewModel.CreateInstance;

        /// <summary>
        /// Adjusting must come first, because it removes the trailing images that the layout step
        /// would otherwise place on screen.
        /// </summary>
        public MEZone_2p1nd_87(Grid grid, StackPanel panel, List<List<string>> saveTable) : base(grid, panel, saveTable)
        {
            this.KeyboardAdject87(this.KeyBoardImages);
            this.KeyboardLyout87();
        }

        private async void KeyboardLyout87()
        {
            // Only VerticalKeyboard is cleared here; the extra panel is created new on each call
            // and added to KeyBoardGrid at the end.
            this.VerticalKeyboard.Children.Clear();
            // This vertical panel collects the keys at row 2, column 17 and row 4, column 16,
            // stacked one above the other at the bottom-right.
            var ExceptionPanel = new StackPanel();
            ExceptionPanel.Orientation = Orientation.Vertical;
            ExceptionPanel.HorizontalAlignment = HorizontalAlignment.Right;
            ExceptionPanel.VerticalAlignment = VerticalAlignment.Bottom;
            for (var i = 0; i < this.KeyBoardImages.Count; i++)
            {
                var HorizalKeyboard = new StackPanel();
                HorizalKeyboard.Orientation = Orientation.Horizontal;
                HorizalKeyboard.VerticalAlignment = VerticalAlignment.Center;
                HorizalKeyboard.HorizontalAlignment = HorizontalAlignment.Left;
                for (var j = 0; j < this.KeyBoardImages[i].Count; j++)
                {
                    // The image at row 2, column 17 goes into the side panel instead of its row,
                    // so that row ends one key shorter on screen.
                    if (i == 2 && j == 17)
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
                        ExceptionPanel.Children.Add(keygird);
                    }
                    else if (i == 4 && j == 16)
                    {
                        var keyimage = this.KeyBoardImages[i][j];
                        keyimage.Stretch = Stretch.Fill;
                        var keygird = new Grid();
                        keygird.Margin = new Thickness(this.keyMargin, this.keyMargin, 0, 1);
                        var keyrectangle = new Rectangle();
                        keyrectangle.Fill = this.defaultColor;
                        keygird.Children.Add(keyrectangle);
                        keygird.Children.Add(keyimage);
                        keyrectangle.Fill = Utility.GetSolidColorBrush(this.KeyboardColor[i][j]);
                        ExceptionPanel.Children.Add(keygird);
                    }
                    else if (i == 3 && j == 13)
                    {
                        var keyimage = this.KeyBoardImages[i][j];
                        keyimage.Stretch = Stretch.Fill;
                        var keygird = new Grid();
                        keygird.Margin = new Thickness(this.keyMargin * 2 + this.keyWidth, this.keyMargin, 0, 0);
                        var keyrectangle = new Rectangle();
                        keyrectangle.Fill = this.defaultColor;
                        keygird.Children.Add(keyrectangle);
                        keygird.Children.Add(keyimage);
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
                        // A black rectangle is drawn over the tall key's bottom-left corner, one
                        // third of the image width and half of its height, on top of both the
                        // colour and the image.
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
                            // The colour stored in KeyboardColor replaces the default fill. The
                            // Rectangle stays at Children[0], which is where
                            // SetColorKeyNumbers_Mapping reads it.
                            keyrectangle.Fill = Utility.GetSolidColorBrush(this.KeyboardColor[i][j]);
                            HorizalKeyboard.Children.Add(keygird);
                        }
                    }
                }

                this.VerticalKeyboard.Children.Add(HorizalKeyboard);
            }

            // The side panel is added after all rows are built, as the last child of KeyBoardGrid.
            this.KeyBoardGrid.Children.Remove(ExceptionPanel);
            this.KeyBoardGrid.Children.Add(ExceptionPanel);
        }

        /// <summary>
        /// Calls SetInitlizationKeyBoard at nine fixed positions, checked against the untrimmed
        /// rows. It differs from the other layout in the positions it treats and in the number
        /// passed for row 4, column 0.
        /// </summary>
        private void KeyboardAdject87(List<List<Image>> keyBoardImages)
        {
            for (var j = 0; j < keyBoardImages.First().Count; j++)
            {
                for (var i = 0; i < keyBoardImages.Count; i++)
                {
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
                        this.SetInitlizationKeyBoard(this.KeyBoardImages[i][j], 2);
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

            // Rows 0 to 5 lose their last 3, 3, 4, 5, 4 and 8 images. A row holding fewer images
            // than that makes Last() throw.
            keyBoardImages[0].Remove(keyBoardImages[0].Last());
            keyBoardImages[0].Remove(keyBoardImages[0].Last());
            keyBoardImages[0].Remove(keyBoardImages[0].Last());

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
        /// Rebuilds the 126-slot colour buffer from the key Rectangles in KeyBoardImages order and
        /// sends it. The two side-panel keys still sit inside Grids, so they take their slots in
        /// list order.
        /// </summary>
        internal override async void SetColorKeyNumbers_Mapping()
        {
            UWP_Refactor.Models.MyKeyBoard KeboardStatus = new UWP_Refactor.Models.MyKeyBoard();
            KeboardStatus.function = UWP_Refactor.Models.MyKeyBoardCmd.SetEffectALL;
            List<UWP_Refactor.Models.RGB_S> colorlist = new List<UWP_Refactor.Models.RGB_S>();
            // Every slot starts black, with its index as ID. Slots that the walk skips are sent as
            // black.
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
                    // Keys without a Grid parent are skipped without advancing colorindex, which
                    // would shift every later key's slot down by one.
                    if (this.KeyBoardImages[index1][index2].Parent is Grid rootGrid)
                    {
                        var rectangle = rootGrid.Children[0] as Rectangle;
                        if (rectangle != null)
                        {
                            // The cast throws if the Rectangle's Fill is not a SolidColorBrush.
                            var recColor = (SolidColorBrush)rectangle.Fill;
                            // The keys reached at 101 and 102 trade places in the buffer: 101
                            // writes slot 102, and 102 writes slot 101.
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

                            // Writing the colour string back into KeyboardColor keeps the saved
                            // table in step with the buffer that is sent.
                            this.KeyboardColor[index1][index2] = recColor.Color.ToString();
                        }

                        // The key reached at 84 also fills slot 85, which is why the switch below
                        // moves from 84 straight to 86.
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

                        // Moves to the next key's slot, skipping some numbers. For example, 18
                        // goes to 21, leaving 19 and 20 black; 80 goes to 84, leaving 81 to 83
                        // black; 102 goes to 105; 105 goes to 107.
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

            // Brightness is taken from the base class's bright field, while speed, direction and
            // nv_save are fixed values.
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
            // The colours are sent first and saved afterwards under _SaveCustomerColorCmd plus a
            // suffix. Any exception from the save is swallowed, so the send is not affected.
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
