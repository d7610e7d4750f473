/*
 * Builds and drives the on-screen key map for one keyboard model. The constructor first tags
 * selected key images with lighting effect modes and trims surplus images off the ends of several
 * rows, then lays the rest out as rows of colored keys. Each key becomes a Grid holding a
 * Rectangle under its Image, and SetColorKeyNumbers_Mapping later finds each key's color through
 * that Grid. It then packs the colors in row order into a 126-slot buffer that skips certain
 * slots, sends it as a user-mode lighting command and saves the color table.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Media;
using System.Windows.Shapes;
using GamingCenterU.Helpers;
using GamingCenterU.Interface;
using GamingCenterU.Models;
using UWP_Refactor;
using UWP_Refactor.Helpers;
using UWP_Refactor.Models;
using UWP_Refactor.ViewModels;

namespace GamingCenterU.Views
{
    class MEZone_2nd_101:MEZoneLayout
    {
        /// <summary>
        /// Taken only around building ordinary key cells in KeyboardLayout101; nothing else here
        /// locks on it.
        /// </summary>
        private readonly object _addUILock = new object();
        private readonly LightViewModel viewModel = LightViewModel.CreateInstance;
        public MEZone_2nd_101(Grid grid, StackPanel panel, List<List<string>> saveTable):base(grid, panel, saveTable)
        {

            // Tagging and trimming must come first: KeyboardAdject101 works on untrimmed
            // positions, and KeyboardLayout101 then lays out only what is left, so its special
            // positions refer to the shortened rows.
            KeyboardAdject101(KeyBoardImages);
            KeyboardLayout101();
        }

        /// <summary>
        /// Declared async void but never awaits, so it runs to the end inside the constructor. Each
        /// row becomes a horizontal StackPanel stacked into VerticalKeyboard, except two keys that
        /// go into a separate panel.
        /// </summary>
        private async void KeyboardLayout101()
        {

            VerticalKeyboard.Children.Clear();
            // Holds the keys at (2,17) and (4,16), stacked vertically at the bottom right of
            // KeyBoardGrid instead of in their rows.
            StackPanel ExceptionPanel = new StackPanel();

            ExceptionPanel.Orientation = Orientation.Vertical;
            ExceptionPanel.HorizontalAlignment = HorizontalAlignment.Right;
            ExceptionPanel.VerticalAlignment = VerticalAlignment.Bottom;

            for (int i = 0; i < KeyBoardImages.Count; i++)
            {
                StackPanel HorizalKeyboard = new StackPanel();
                HorizalKeyboard.Orientation = Orientation.Horizontal;
                HorizalKeyboard.VerticalAlignment = VerticalAlignment.Center;
                HorizalKeyboard.HorizontalAlignment = HorizontalAlignment.Left;

                for (int j = 0; j < KeyBoardImages[i].Count; j++)
                {
                    // This key gets only a left margin; the one at (4,16) gets top margin and a
                    // 1-unit bottom margin, while ordinary keys get left and top.
                    if (i == 2 && j == 17)
                    {
                        Image keyimage = KeyBoardImages[i][j];
                        keyimage.Stretch = System.Windows.Media.Stretch.Fill;
                        
                        Grid keygird = new Grid();
                        keygird.Margin = new Thickness(keyMargin, 0, 0, 0);

                        Rectangle keyrectangle = new Rectangle();
                        keyrectangle.Fill = Utility.GetSolidColorBrush(KeyboardColor[i][j]);

                        // The rectangle must be the first child: SetColorKeyNumbers_Mapping reads
                        // Children[0] of each key's Grid as its color, and the stretched image
                        // drawn after it covers it.
                        keygird.Children.Add(keyrectangle);
                        keygird.Children.Add(keyimage);

                        ExceptionPanel.Children.Add(keygird);
                    }
                    else if (i == 4 && j == 16)
                    {
                        Image keyimage = KeyBoardImages[i][j];
                        keyimage.Stretch = System.Windows.Media.Stretch.Fill;

                        Grid keygird = new Grid();
                        keygird.Margin = new Thickness(keyMargin, keyMargin, 0, 1);

                        Rectangle keyrectangle = new Rectangle();
                        keyrectangle.Fill = Utility.GetSolidColorBrush(KeyboardColor[i][j]);

                        keygird.Children.Add(keyrectangle);
                        keygird.Children.Add(keyimage);

                        ExceptionPanel.Children.Add(keygird);
                    }
                    else
                    {
                        lock (_addUILock)
                        {
                            Image keyimage = KeyBoardImages[i][j];
                            keyimage.Stretch = System.Windows.Media.Stretch.Fill;

                            Grid keygird = new Grid();
                            keygird.Margin = new Thickness(keyMargin, keyMargin, 0, 0);

                            Rectangle keyrectangle = new Rectangle();
                            keyrectangle.Fill = Utility.GetSolidColorBrush(KeyboardColor[i][j]);

                            keygird.Children.Add(keyrectangle);
                            keygird.Children.Add(keyimage);

                            HorizalKeyboard.Children.Add(keygird);
                        }

                    }

                }
                VerticalKeyboard.Children.Add(HorizalKeyboard);
            }

            KeyBoardGrid.Margin = new Thickness(keyMargin, -10, 0, 0);

            KeyBoardGrid.Children.Remove(ExceptionPanel);
            // Added last among KeyBoardGrid's children, so it draws above the key rows where they
            // overlap.
            KeyBoardGrid.Children.Add(ExceptionPanel);

        }

        /// <summary>
        /// The outer loop runs over columns up to the first row's length, so a tag at column j
        /// applies only if the first row has more than j images.
        /// </summary>
        private void KeyboardAdject101(List<List<Image>> keyBoardImages)
        {
            for (int j = 0; j < keyBoardImages.First().Count; j++)
            {
                for (int i = 0; i < keyBoardImages.Count; i++)
                {
                    if (j == 13 && i == 1)
                    {
                        SetInitlizationKeyBoard(KeyBoardImages[i][j], EffectMode.SwitchChange);
                    }
                    if (j == 0 && i == 2)
                    {
                        SetInitlizationKeyBoard(KeyBoardImages[i][j], EffectMode.Platform);
                    }
                    if (j == 13 && i == 2)
                    {
                        SetInitlizationKeyBoard(KeyBoardImages[i][j], EffectMode.Platform);
                    }
                    if (j == 17 && i == 2)
                    {
                        SetInitlizationKeyBoard(KeyBoardImages[i][j], EffectMode.fnRow);
                    }
                    if (j == 0 && i == 3)
                    {
                        SetInitlizationKeyBoard(KeyBoardImages[i][j], EffectMode.SwitchChange);
                    }
                    if (j == 12 && i == 3)
                    {
                        SetInitlizationKeyBoard(KeyBoardImages[i][j], EffectMode.SwitchChange);
                    }
                    if (j == 0 && i == 4)
                    {
                        SetInitlizationKeyBoard(KeyBoardImages[i][j], EffectMode.LogoRailing);
                    }
                    if (j == 11 && i == 4)
                    {
                        SetInitlizationKeyBoard(KeyBoardImages[i][j], EffectMode.Platform);
                    }
                    if (j == 16 && i == 4)
                    {
                        SetInitlizationKeyBoard(KeyBoardImages[i][j], EffectMode.fnRow);
                    }
                    if (j == 0 && i == 5)
                    {
                        SetInitlizationKeyBoard(KeyBoardImages[i][j], EffectMode.Platform);
                    }
                    if (j == 4 && i == 5)
                    {
                        SetInitlizationKeyBoard(KeyBoardImages[i][j], EffectMode.Railing);
                    }
                    if (j == 7 && i == 5)
                    {
                        SetInitlizationKeyBoard(KeyBoardImages[i][j], EffectMode.Platform);
                    }
                }
            }

            // Trims trailing images after tagging: one each from rows 1 and 2, three from row 3,
            // two from row 4 and six from row 5, so these rows are shorter when laid out and
            // mapped to slots.
            keyBoardImages[1].Remove(KeyBoardImages[1].Last());
            keyBoardImages[2].Remove(KeyBoardImages[2].Last());
            for (int i = 0; i < 3; i++)
            {
                keyBoardImages[3].Remove(KeyBoardImages[3].Last());
            }
            for (int i = 0; i < 2; i++)
            {
                keyBoardImages[4].Remove(KeyBoardImages[4].Last());
            }
            for (int i = 0; i < 6; i++)
            {
                keyBoardImages[5].Remove(KeyBoardImages[5].Last());
            }

        }

        /// <summary>
        /// Must run after layout, since it reaches each key's color through its Image's parent
        /// Grid; a key with no Grid parent is skipped and does not advance the slot index.
        /// </summary>
        internal override async void SetColorKeyNumbers_Mapping()
        {
            var KeboardStatus = new MyKeyBoard();
            KeboardStatus.function = MyKeyBoardCmd.SetEffectALL;
            var colorlist = new List<RGB_S>();
            // Starts with 126 black slots whose IDs equal their index; any slot no key maps to is
            // sent as black.
            for (int i = 0; i < 126; i++)
            {
                colorlist.Add(new RGB_S { R = 0, G = 0, B = 0, ID = Convert.ToUInt32(i) });
            }

            // Slot for the current key; it must stay at or below 125 for every key, or the list
            // indexer throws.
            int colorindex = 0;
            for (int i = 0; i < KeyBoardImages.Count; i++)
            {
                for (int j = 0; j < KeyBoardImages[i].Count; j++)
                {

                    Grid rootGrid = KeyBoardImages[i][j].Parent as Grid;
                    if (rootGrid != null)
                    {
                        Rectangle rectangle = rootGrid.Children[0] as Rectangle;
                        if (rectangle != null)
                        {
                            SolidColorBrush recColor = (SolidColorBrush)rectangle.Fill;

                            colorlist[colorindex].R = recColor.Color.R;
                            colorlist[colorindex].G = recColor.Color.G;
                            colorlist[colorindex].B = recColor.Color.B;

                            KeyboardColor[i][j] = recColor.Color.ToString();
                        }
                        // Slot 84's color is also copied into slot 85, so both slots carry this
                        // key's color.
                        if (colorindex == 84)
                        {
                            SolidColorBrush recColor = (SolidColorBrush)rectangle.Fill;
                            colorlist[85].R = recColor.Color.R;
                            colorlist[85].G = recColor.Color.G;
                            colorlist[85].B = recColor.Color.B;
                        }


                        // Jumps leave slots black. Example: the key at slot 80 is followed by slot
                        // 84, which also fills 85, then +3 moves to 87; a key at 18 is followed by
                        // 21, and one at 33 by 35.
                        switch (colorindex)
                        {
                            case 80: colorindex += 4; break;
                            case 18:
                            case 39:
                            case 60:
                            case 84:
                            case 102:
                            case 109:
                            case 112: colorindex += 3; break;
                            case 33:
                            case 42:
                            case 63:
                            case 75:
                            case 105: colorindex += 2; break;
                            default: colorindex++; break;

                        }
                    }
                }
            }
            // Sends all 126 slots as a non-circular buffer with the UserMode effect and nv_save
            // set to NOT_SAVE; the color table is kept by the SaveAsync call below.
            KeboardStatus.function = MyKeyBoardCmd.SetEffectALL;
            KeboardStatus.mode = RGBKB_Mode.Lighting.ToString();
            KeboardStatus.speed = "1";
            KeboardStatus.light = bright.ToString();
            KeboardStatus.effect = "UserMode";
            KeboardStatus.direction = RGBKB_Direction.None.ToString();
            KeboardStatus.nv_save = RGBKB_NV_SAVE.NOT_SAVE.ToString();
            KeboardStatus.color = new color { isCircular = false, ColorBlocks = colorlist.Count, ColorBuffer = colorlist.ToArray() };
            viewModel.SendTopicToServer(keyBoardTopic, KeboardStatus);
            // The command is sent before saving, so a failed save does not undo the lighting
            // change; save errors are swallowed.
            try
            {
                await SettingsStorageExtensions.SaveAsync(_SaveCustomerColorCmd + "_UserMode_Color", KeyboardColor);
            }
            catch (Exception)
            {

            }
        }
    }
}
