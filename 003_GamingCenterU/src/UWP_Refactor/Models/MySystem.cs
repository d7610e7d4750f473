/*
 * Provides one lazily created MySystem that exposes an InfoChange handler and reports a timer
 * status flag, which starts false and is only read in this class.
 */
namespace UWP_Refactor.Models
{
	class MySystem : ChangedListener//引用监视函数
	{
		private static MySystem mySystem;
		public ChangedHandler InfoChange;
		public static MySystem CreateInstance()
		{
			if (mySystem == null)
			{
				mySystem = new MySystem();
				return mySystem;
			}
			else
			{
				return mySystem;
			}
		}

		private bool _SystemTimerStatus = false;

		public bool GetSystemStatus() { return _SystemTimerStatus; }
	}
}
