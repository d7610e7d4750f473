/*
 * Subclasses MEZoneLayout, handing the given grid and panel to its constructor with null as the
 * third argument.
 */
using System.Windows.Controls;

namespace GamingCenterU.Views
{
    class MEZone_2p1nd : MEZoneLayout
    {
        public MEZone_2p1nd(Grid grid, StackPanel panel) : base(grid, panel, null)
        {

        }
    }
}
