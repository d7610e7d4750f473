// Stand-in for Windows.ApplicationModel.AppService: a connection to an app service of an installed
// package. Opening succeeds only when a package with that family name is installed.
using System;
using System.Linq;
using System.Threading.Tasks;
using Windows.Foundation;
using Windows.Foundation.Collections;
using Windows.Management.Deployment;

namespace Windows.ApplicationModel.AppService
{
    public enum AppServiceConnectionStatus
    {
        Success,
        AppNotInstalled,
        AppServiceUnavailable,
    }

    public class AppServiceClosedEventArgs
    {
    }

    public class AppServiceConnection
    {
        private bool opened;

        public string PackageFamilyName { get; set; }
        public string AppServiceName { get; set; }

        public event TypedEventHandler<AppServiceConnection, AppServiceClosedEventArgs> ServiceClosed;

        public Task<AppServiceConnectionStatus> OpenAsync()
        {
            if (!new PackageManager().FindPackagesForUserWithPackageTypes("", PackageTypes.Main).Any(p => p.Id.FamilyName == PackageFamilyName))
            {
                return Task.FromResult(AppServiceConnectionStatus.AppNotInstalled);
            }
            if (string.IsNullOrEmpty(AppServiceName))
            {
                return Task.FromResult(AppServiceConnectionStatus.AppServiceUnavailable);
            }
            opened = true;
            return Task.FromResult(AppServiceConnectionStatus.Success);
        }

        /// <summary>
        /// Sends over an open connection; when the package is gone the service closes.
        /// </summary>
        public Task SendMessageAsync(ValueSet message)
        {
            if (!opened)
            {
                throw new InvalidOperationException("The app service connection is not open.");
            }
            if (!new PackageManager().FindPackagesForUserWithPackageTypes("", PackageTypes.Main).Any(p => p.Id.FamilyName == PackageFamilyName))
            {
                opened = false;
                ServiceClosed?.Invoke(this, new AppServiceClosedEventArgs());
            }
            return Task.FromResult(0);
        }
    }
}
