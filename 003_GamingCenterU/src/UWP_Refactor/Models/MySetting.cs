/*
 * Holds device settings as plain strings, from the Windows key, light bar, USB charger, DGpu and
 * OSD toggles through display-mode tuning to the power mode and close timer.
 */
using UWP_Refactor.Helpers;

namespace UWP_Refactor.Models
{
	public class MySetting
	{
		public string WinKey;
		public string LightBar;
		public string UsbCharger;
		public string DGpu;
		public string OSD;
		public string DisplayFeatureStatus;
		/// <summary>
		/// The Gaming, Video, Read and Cutomized groups below each keep a brightness and a color
		/// temperature. Only Gaming and Cutomized also carry contrast and all three RGB channels,
		/// and Read has blue only.
		/// </summary>
		public string DisplayMode;
		public string GamingBrightness;
		public string GamingRed;
		public string GamingGreen;
		public string GamingBlue;
		public string GamingColorTemp;
		public string GamingContrast;
		public string VideoBrightness;
		public string VideoColorTemp;
		public string ReadBrightness;
		public string ReadBlue;
		public string ReadColorTemp;
		public string CutomizedBrightness;
		public string CutomizedRed;
		public string CutomizedGreen;
		public string CutomizedBlue;
		public string CutomizedColorTemp;
		public string CutomizedContrast;
		public string PowerMode;
		public string SingleColorKBBL;
		public string CloseTimer;
    }
}
