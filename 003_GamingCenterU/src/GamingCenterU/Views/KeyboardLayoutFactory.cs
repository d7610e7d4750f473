/*
 * Maps a keyboard type name to the matching MEZoneLayout subclass, passing the key grid, layout
 * panel and saved color table to its constructor; an unknown name yields null.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using UWP_Refactor.Models;

namespace GamingCenterU.Views
{
    class KeyboardLayoutFactory
    {
        public static MEZoneLayout Instance(string keyboardType,Grid keyGrid, StackPanel layoutPanel, List<List<string>> colorTable)
        {
            // Each test is an exact, case-sensitive string match against an RGBKB_Type name as
            // ToString writes it, and a null keyboardType throws here before any match.
            if (keyboardType.Equals(RGBKB_Type.MEZone_2nd_101.ToString()))
                return new MEZone_2nd_101(keyGrid, layoutPanel, colorTable);
            else if (keyboardType.Equals(RGBKB_Type.MEZone_2nd_102.ToString()))
                return new MEZone_2nd_102(keyGrid, layoutPanel, colorTable);
            else if (keyboardType.Equals(RGBKB_Type.MEZone_2p1nd_85.ToString()))
                return new MEZone_2p1nd_85(keyGrid, layoutPanel, colorTable);
            else if (keyboardType.Equals(RGBKB_Type.MEZone_2p1nd_86.ToString()))
                return new MEZone_2p1nd_86(keyGrid, layoutPanel, colorTable);
            else if (keyboardType.Equals(RGBKB_Type.MEZone_2p1nd_87.ToString()))
                return new MEZone_2p1nd_87(keyGrid, layoutPanel, colorTable);
            else if (keyboardType.Equals(RGBKB_Type.MEZone_2p1nd_88.ToString()))
                return new MEZone_2p1nd_88(keyGrid, layoutPanel, colorTable);
            else
                return null;
        }
    }
}
