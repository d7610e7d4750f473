/*
 * Turns raw system values into display text by looking up localized words through rem, and
 * publishes commands to the MQTT service.
 */
using LiveCharts.Wpf;
using System;
using System.Resources;
using System.Runtime.CompilerServices;
using UWP_Refactor.DataService;
using UWP_Refactor.Models;
namespace UWP_Refactor.ViewModels
{
    public partial class SystemViewModel : ViewModelBase
    {
		//设置模式分区
		private static readonly SystemViewModel systemmodel = new SystemViewModel();

		#region 系统信息语言翻译部分
		/// <summary>
		/// Code "0" returns the fixed English "Normal". Codes "1" to "3" return resource strings,
		/// or null if rem is null. Any other code returns null.
		/// </summary>
		private string BatteryErrorMessageSelected(string batteryAbnormal)
		{
			switch (batteryAbnormal) 
			{
				case "0":
					return "Normal";
				case "1":
					return rem?.GetString("strabnormalSysNoBat");
				case "2":
					return rem?.GetString("strabnormalBatYear");
				case "3":
					return rem?.GetString("strabnormalBatCharge");
				default:
					return null;
			}
		}

		//应用数据再次处理
		private string HoursChangeFormat(object timeFormat)
		{
			// The literal text "null" is handled like a missing value. Otherwise the input is read
			// as total minutes: 135 gives "2 <hour> 15 <minutes>". Non-numeric text makes
			// Convert.ToInt32 throw.
			if(timeFormat != null && timeFormat.ToString() != "null")
			{
				int Hour = Convert.ToInt32(timeFormat.ToString()) / 60;
				int Minute = Convert.ToInt32(timeFormat.ToString()) % 60;
				string strMinutes = rem?.GetString("strMinutes");
				return $"{Hour} {rem?.GetString("strDiskHour")} {Minute} {strMinutes}";
			}
			else
			{
				return "0";
			}
		}

		//应用数据再次处理
		private string TimeChangeFormat(object timeFormat)
		{
			if(timeFormat != null && timeFormat.ToString() != "null")
			{
				// The input is read as total hours: 50 gives 2 days and 2 hours.
				int Day = Convert.ToInt32(timeFormat.ToString()) / 24;
				int Hour = Convert.ToInt32(timeFormat.ToString()) % 24;
				string s1 = rem?.GetString("strDiskDay"); //"天"
				string s2 = rem?.GetString("strDiskHour");//"小时"
				return $"{Day} {s1} {Hour} {s2}";
			}
			else
			{
				return "0";
			}

		}
		#endregion

		//命令发送模块
		public async void SendTopicToServer(string topic, object data)
		{
			// There is no await here, so the publish runs synchronously, and any exception it
			// raises is discarded.
			try
			{
				mQTTDatsService.PublishTopic(topic, data, true);
			}
			catch
			{

			}

		}

	}
}
