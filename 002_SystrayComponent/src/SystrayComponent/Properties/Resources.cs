/*
 * Serves icons by property name. Each property calls Get without an argument, so the compiler
 * passes the property's own name. On the first read of a name, Get builds an Icon from the
 * embedded resource stream and stores it in the dictionary, and later reads of that property
 * return the stored instance. Different names get separate Icon objects even though every one is
 * built from the same resource. All access goes through one lock, so two threads reading a new
 * name at once build only one Icon.
 */
using System.Collections.Generic;
using System.Drawing;
using System.Runtime.CompilerServices;

namespace SystrayComponent.Properties
{
    /// <summary>
    /// The tray icons by name. The repository holds no art: every name is the one blank
    /// placeholder (embedded once), one Icon instance per name.
    /// </summary>
    internal static class Resources
    {
        /// <summary>
        /// Entries are never removed or disposed, so each Icon lives for the rest of the process. A
        /// caller must not dispose a returned Icon, because the next read of that property hands
        /// out the same object.
        /// </summary>
        private static readonly Dictionary<string, Icon> icons = new Dictionary<string, Icon>();

        /// <summary>
        /// Called from a getter, name holds the property's name, for example
        /// "tray_icon_turbo_mode". Passing null explicitly would make the dictionary lookup throw.
        /// </summary>
        private static Icon Get([CallerMemberName] string name = null)
        {
            // The dictionary is private, so no outside code can take this lock and stall icon
            // reads.
            lock (icons)
            {
                // On a miss the Icon is built; on a hit the stored instance is returned without
                // touching the resource.
                if (!icons.TryGetValue(name, out Icon icon))
                {
                    // A fresh resource stream is opened for each new name. If the resource is
                    // absent the stream is null and construction fails before anything is stored,
                    // so the next read of that name tries again.
                    using (var stream = typeof(Resources).Assembly.GetManifestResourceStream("SystrayComponent.Properties.placeholder.ico"))
                    {
                        icon = new Icon(stream);
                    }
                    // The name is stored only after the Icon was built successfully.
                    icons[name] = icon;
                }
                return icon;
            }
        }

        /// <summary>
        /// Each property below is one cache key. Renaming a property changes the key, and its body
        /// must stay Get() with no argument so the compiler keeps supplying the name. Whatever
        /// their prefix, all of these properties read the same embedded resource; only their cache
        /// entries differ.
        /// </summary>
        internal static Icon Tray_icon_A_mode => Get();
        internal static Icon controlcenter_BRABEVIA => Get();
        internal static Icon controlcenter_BRIRATIX => Get();
        internal static Icon controlcenter_Bluechip => Get();
        internal static Icon controlcenter_CYBELIO => Get();
        internal static Icon controlcenter_Cyberex => Get();
        internal static Icon controlcenter_Elsavia => Get();
        internal static Icon controlcenter_MR => Get();
        internal static Icon controlcenter_Monster => Get();
        internal static Icon controlcenter_QUADATIX => Get();
        internal static Icon controlcenter_Tera => Get();
        internal static Icon controlcenter_TorveDex => Get();
        internal static Icon controlcenter_TorvoMex => Get();
        internal static Icon controlcenter_ZENDELIN => Get();
        internal static Icon controlcenter_Zendefen => Get();
        internal static Icon controlcenter_Zenvalio => Get();
        internal static Icon controlcenter_Zenvalio_z => Get();
        internal static Icon gamingcenter_DAC => Get();
        internal static Icon gamingcenter_STD => Get();
        internal static Icon gamingcenter_pc_components => Get();
        /// <summary>
        /// The tray_icon_ properties are grouped by mode (disable, game, gaming, office, turbo),
        /// each with per-variant suffixes. Some variants exist only for some modes, so a missing
        /// combination is a compile error, not a runtime fallback.
        /// </summary>
        internal static Icon tray_icon_disable_mode_Calriria => Get();
        internal static Icon tray_icon_game_mode_ZALNOREX => Get();
        internal static Icon tray_icon_gaming_mode => Get();
        internal static Icon tray_icon_gaming_mode_BRABEVIA => Get();
        internal static Icon tray_icon_gaming_mode_BRIRATIX => Get();
        internal static Icon tray_icon_gaming_mode_CYBELIO => Get();
        internal static Icon tray_icon_gaming_mode_Calriria => Get();
        internal static Icon tray_icon_gaming_mode_Cyberex => Get();
        internal static Icon tray_icon_gaming_mode_DAC => Get();
        internal static Icon tray_icon_gaming_mode_Elsavia => Get();
        internal static Icon tray_icon_gaming_mode_Galmefen => Get();
        internal static Icon tray_icon_gaming_mode_MR => Get();
        internal static Icon tray_icon_gaming_mode_Monster => Get();
        internal static Icon tray_icon_gaming_mode_QUADATIX => Get();
        internal static Icon tray_icon_gaming_mode_Tera => Get();
        internal static Icon tray_icon_gaming_mode_TorveDex => Get();
        internal static Icon tray_icon_gaming_mode_TorvoMex => Get();
        internal static Icon tray_icon_gaming_mode_ZENDELIN => Get();
        internal static Icon tray_icon_gaming_mode_Zendefen => Get();
        internal static Icon tray_icon_gaming_mode_zenvalio_z => Get();
        internal static Icon tray_icon_gaming_pc_components => Get();
        internal static Icon tray_icon_office_mode => Get();
        internal static Icon tray_icon_office_mode_BRABEVIA => Get();
        internal static Icon tray_icon_office_mode_BRIRATIX => Get();
        internal static Icon tray_icon_office_mode_CYBELIO => Get();
        internal static Icon tray_icon_office_mode_Calriria => Get();
        internal static Icon tray_icon_office_mode_Cyberex => Get();
        internal static Icon tray_icon_office_mode_DAC => Get();
        internal static Icon tray_icon_office_mode_Elsavia => Get();
        internal static Icon tray_icon_office_mode_Galmefen => Get();
        internal static Icon tray_icon_office_mode_MR => Get();
        internal static Icon tray_icon_office_mode_Monster => Get();
        internal static Icon tray_icon_office_mode_QUADATIX => Get();
        internal static Icon tray_icon_office_mode_Tera => Get();
        internal static Icon tray_icon_office_mode_TorveDex => Get();
        internal static Icon tray_icon_office_mode_TorvoMex => Get();
        internal static Icon tray_icon_office_mode_ZALNOREX => Get();
        internal static Icon tray_icon_office_mode_ZENDELIN => Get();
        internal static Icon tray_icon_office_mode_Zendefen => Get();
        internal static Icon tray_icon_office_mode_zenvalio_z => Get();
        internal static Icon tray_icon_office_pc_components => Get();
        internal static Icon tray_icon_turbo_mode => Get();
        internal static Icon tray_icon_turbo_mode_BRABEVIA => Get();
        internal static Icon tray_icon_turbo_mode_BRIRATIX => Get();
        internal static Icon tray_icon_turbo_mode_CYBELIO => Get();
        internal static Icon tray_icon_turbo_mode_Calriria => Get();
        internal static Icon tray_icon_turbo_mode_Cyberex => Get();
        internal static Icon tray_icon_turbo_mode_DAC => Get();
        internal static Icon tray_icon_turbo_mode_Elsavia => Get();
        internal static Icon tray_icon_turbo_mode_Galmefen => Get();
        internal static Icon tray_icon_turbo_mode_MR => Get();
        internal static Icon tray_icon_turbo_mode_Monster => Get();
        internal static Icon tray_icon_turbo_mode_QUADATIX => Get();
        internal static Icon tray_icon_turbo_mode_Tera => Get();
        internal static Icon tray_icon_turbo_mode_TorveDex => Get();
        internal static Icon tray_icon_turbo_mode_TorvoMex => Get();
        internal static Icon tray_icon_turbo_mode_ZALNOREX => Get();
        internal static Icon tray_icon_turbo_mode_ZENDELIN => Get();
        internal static Icon tray_icon_turbo_mode_Zendefen => Get();
        internal static Icon tray_icon_turbo_mode_zenvalio_z => Get();
        internal static Icon tray_icon_turbo_pc_components => Get();
    }
}
