/*
 * Builds the on-screen keyboard layout from the shared key images. The constructor runs
 * KeyboardAdject85 first, which passes a number to SetInitlizationKeyBoard for chosen cells and
 * then trims trailing images from every row. Only then does it run KeyboardLayout85, which wraps
 * each remaining image in a Grid over a Rectangle coloured from KeyboardColor. Two keys are moved
 * into a stacked panel at the right, and KeyBoardGrid is shifted up.
 */
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Shapes;
using UWP_Refactor;

namespace GamingCenterU.Views
{
    /// <summary>
    /// MEZone_2p1nd.xaml 的交互逻辑
    /// </summary>
    internal class MEZone_2p1nd_85 : MEZoneLayout
    {
        /// <summary>
        /// Taken only around the general-key branch of KeyboardLayout85.
        /// </summary>
        private object _addUILock = new object();

        public MEZone_2p1nd_85(Grid grid, StackPanel panel, List<List<string>> saveTable) : base(grid, panel, saveTable)
        {
            // The adjustment must come first, because the layout walks the trimmed rows and its
            // special indices assume the trimmed lengths.
            KeyboardAdject85(KeyBoardImages);
            KeyboardLayout85();
        }

        /// <summary>
        /// Ordinary keys go into one horizontal StackPanel per row inside VerticalKeyboard, while
        /// row 2 key 17 and row 4 key 16 go into ExceptionPanel. Indices are positions after
        /// KeyboardAdject85 trimmed the rows.
        /// </summary>
        private async void KeyboardLayout85()
        {
            VerticalKeyboard.Children.Clear();         
            StackPanel ExceptionPanel = new StackPanel();
            ExceptionPanel.Orientation = Orientation.Vertical;
            ExceptionPanel.HorizontalAlignment = HorizontalAlignment.Right;
            ExceptionPanel.VerticalAlignment = VerticalAlignment.Bottom;

            for (int horizontalCount = 0; horizontalCount < KeyBoardImages.Count; horizontalCount++)
            {
                StackPanel HorizalKeyboard = new StackPanel();
                HorizalKeyboard.Orientation = Orientation.Horizontal;
                HorizalKeyboard.VerticalAlignment = VerticalAlignment.Center;
                HorizalKeyboard.HorizontalAlignment = HorizontalAlignment.Left;

                for (int keyCount = 0; keyCount < KeyBoardImages[horizontalCount].Count; keyCount++)
                {
                    if (horizontalCount == 2 && keyCount == 17)
                    {
                        var keyimage = KeyBoardImages[horizontalCount][keyCount];
                        keyimage.Stretch = Stretch.Fill;
                        Grid keygird = new Grid();
                        // Row 2 key 17 gets no top margin and sits above row 4 key 16 in
                        // ExceptionPanel. Row 2 loses four images in trimming, so it must start
                        // with 22 to reach index 17.
                        keygird.Margin = new Thickness(keyMargin, 0, 0, 0);
                        Rectangle keyrectangle = new Rectangle();
                        // The Rectangle is filled straight from KeyboardColor and added before the
                        // image, which keeps it at Children[0] beneath the key picture.
                        keyrectangle.Fill = KeyboardColor[horizontalCount][keyCount].GetSolidColorBrush();
                        keygird.Children.Add(keyrectangle);
                        keygird.Children.Add(keyimage);
                        ExceptionPanel.Children.Add(keygird);

                    }
                    else if (horizontalCount == 4 && keyCount == 16)
                    {
                        var keyimage = KeyBoardImages[horizontalCount][keyCount];
                        keyimage.Stretch = Stretch.Fill;
                        Grid keygird = new Grid();
                        // The lower ExceptionPanel key gets a 1-unit bottom margin. Row 4 loses
                        // five images in trimming, so it needs 22 before to reach index 16.
                        keygird.Margin = new Thickness(keyMargin, keyMargin, 0, 1);
                        Rectangle keyrectangle = new Rectangle();
                        keyrectangle.Fill = KeyboardColor[horizontalCount][keyCount].GetSolidColorBrush();
                        keygird.Children.Add(keyrectangle);
                        keygird.Children.Add(keyimage);
                        ExceptionPanel.Children.Add(keygird);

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
                            keyrectangle.Fill = KeyboardColor[horizontalCount][keyCount].GetSolidColorBrush();
                            keygird.Children.Add(keyrectangle);
                            keygird.Children.Add(keyimage);
                            HorizalKeyboard.Children.Add(keygird);
                        }
                    }
                }
                VerticalKeyboard.Children.Add(HorizalKeyboard);
            }
            // KeyBoardGrid moves up by 10 and right by keyMargin. ExceptionPanel then becomes its
            // last child, drawn above children added earlier.
            KeyBoardGrid.Margin = new Thickness(keyMargin, -10, 0, 0);
            KeyBoardGrid.Children.Remove(ExceptionPanel);
            KeyBoardGrid.Children.Add(ExceptionPanel);

        }
        //是否包含长按的Key
        //是否为空格Key
        private void KeyboardAdject85(List<List<Image>> keyBoardImages)
        {

            // The loop names are swapped: keyCount indexes the row and horizontalCount the key
            // within it. Keys are visited only up to the first row's untrimmed length.
            for (int horizontalCount = 0; horizontalCount < keyBoardImages.First().Count; horizontalCount++)
            {
                for (int keyCount = 0; keyCount < keyBoardImages.Count; keyCount++)
                {
                    // Some numbers differ from MEZone_2nd_102, e.g. row 2 key 13 gets 3 and row 4
                    // key 0 gets 8. Trimming only cuts row ends, so these indices still match the
                    // layout's.
                    if (horizontalCount == 13 && keyCount == 1)
                        SetInitlizationKeyBoard(KeyBoardImages[keyCount][horizontalCount], 2);

                    if (horizontalCount == 0 && keyCount == 2)
                        SetInitlizationKeyBoard(KeyBoardImages[keyCount][horizontalCount], 3);
                    if (horizontalCount == 13 && keyCount == 2)
                        SetInitlizationKeyBoard(KeyBoardImages[keyCount][horizontalCount], 3);
                    if (horizontalCount == 17 && keyCount == 2)
                        SetInitlizationKeyBoard(KeyBoardImages[keyCount][horizontalCount], 11);

                    if (horizontalCount == 0 && keyCount == 3)
                        SetInitlizationKeyBoard(KeyBoardImages[keyCount][horizontalCount], 2);
                    if (horizontalCount == 12 && keyCount == 3)
                        SetInitlizationKeyBoard(KeyBoardImages[keyCount][horizontalCount], 2);

                    if (horizontalCount == 0 && keyCount == 4)
                        SetInitlizationKeyBoard(KeyBoardImages[keyCount][horizontalCount], 8);
                    if (horizontalCount == 11 && keyCount == 4)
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

            // Every row loses trailing images: three from row 0, four from rows 1 and 2, five from
            // rows 3 and 4, and eight from row 5. Last() throws on an empty row, so each row must
            // hold at least that many.
            keyBoardImages[0].Remove(KeyBoardImages[0].Last());
            keyBoardImages[0].Remove(KeyBoardImages[0].Last());
            keyBoardImages[0].Remove(KeyBoardImages[0].Last());

            keyBoardImages[1].Remove(KeyBoardImages[1].Last());
            keyBoardImages[1].Remove(KeyBoardImages[1].Last());
            keyBoardImages[1].Remove(KeyBoardImages[1].Last());
            keyBoardImages[1].Remove(KeyBoardImages[1].Last());

            keyBoardImages[2].Remove(KeyBoardImages[2].Last());
            keyBoardImages[2].Remove(KeyBoardImages[2].Last());
            keyBoardImages[2].Remove(KeyBoardImages[2].Last());
            keyBoardImages[2].Remove(KeyBoardImages[2].Last());

            for (int i = 0; i < 5; i++)
                keyBoardImages[3].Remove(KeyBoardImages[3].Last());

            for (int i = 0; i < 5; i++)
                keyBoardImages[4].Remove(KeyBoardImages[4].Last());

            for (int i = 0; i < 8; i++)
                keyBoardImages[5].Remove(KeyBoardImages[5].Last());

        }
    }
}
