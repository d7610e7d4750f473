// Stand-in for Windows.Management.Deployment: the package manager of this machine. No packaged app
// is installed here, so the list starts empty; Installed holds the packages added to this machine.
using System.Collections.Generic;
using System.Linq;
using Windows.ApplicationModel;

namespace Windows.Management.Deployment
{
    public enum PackageTypes
    {
        None = 0,
        Main = 1,
    }

    public class PackageManager
    {
        public static readonly List<Package> Installed = new List<Package>();

        public IEnumerable<Package> FindPackagesForUserWithPackageTypes(string userSecurityId, PackageTypes packageTypes)
        {
            lock (Installed)
            {
                return packageTypes == PackageTypes.Main ? Installed.ToList() : new List<Package>();
            }
        }
    }
}
