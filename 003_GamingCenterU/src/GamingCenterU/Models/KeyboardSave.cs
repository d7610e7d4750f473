using System.Collections.Generic;

namespace GamingCenterU.Models
{
    /// <summary>
    /// The per-key colour table of the User Mode keyboard, rows of "#AARRGGBB" strings.
    /// </summary>
    class KeyboardSave
    {
        public List<List<string>> ColorTable { get; set; }
    }
}
