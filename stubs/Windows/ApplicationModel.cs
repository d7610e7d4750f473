// Stand-in for Windows.ApplicationModel (Package, PackageId) and Windows.ApplicationModel.Core
// (AppListEntry): an installed packaged app, as the package manager lists it.
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;

namespace Windows.ApplicationModel
{
    public class PackageId
    {
        public string FamilyName { get; internal set; }
    }

    public class Package
    {
        private readonly List<Core.AppListEntry> entries;

        /// <summary>
        /// A package with its family name, display name and the app user model ids of its apps.
        /// </summary>
        public Package(string familyName, string displayName, params string[] appUserModelIds)
        {
            Id = new PackageId { FamilyName = familyName };
            DisplayName = displayName;
            entries = appUserModelIds.Select(a => new Core.AppListEntry { AppUserModelId = a }).ToList();
        }

        public PackageId Id { get; }
        public string DisplayName { get; }

        public Task<IReadOnlyList<Core.AppListEntry>> GetAppListEntriesAsync()
        {
            return Task.FromResult<IReadOnlyList<Core.AppListEntry>>(entries.AsReadOnly());
        }
    }
}

namespace Windows.ApplicationModel.Core
{
    public class AppListEntry
    {
        public string AppUserModelId { get; internal set; }
    }
}
