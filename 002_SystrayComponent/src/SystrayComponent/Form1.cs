using System.Windows.Forms;

namespace SystrayComponent
{
    /// <summary>
    /// The configuration window; it has no content.
    /// </summary>
    public class Form1 : Form
    {
    }
}
