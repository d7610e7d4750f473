/*
 * Declares MainModel, an internal class with no members.
 */
using LiveCharts.Wpf;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media.TextFormatting;
using UWP_Refactor.DataService;
using UWP_Refactor.Helpers;

namespace UWP_Refactor.Models
{
    class MainModel
    {
    }
}
