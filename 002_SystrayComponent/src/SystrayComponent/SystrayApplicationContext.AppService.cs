using Windows.ApplicationModel.AppService;
using SystrayComponent.Helpers;

namespace SystrayComponent
{
    partial class SystrayApplicationContext
    {
        /// <summary>
        /// The app service went away: drop the connection so that the next SendToUWP opens a new one.
        /// </summary>
        private void Connection_ServiceClosed(AppServiceConnection sender, AppServiceClosedEventArgs args)
        {
            LogCtrl.TraceMessageProgramData("Connection_ServiceClosed");
            sender.ServiceClosed -= Connection_ServiceClosed;
            connection = null;
        }
    }
}
