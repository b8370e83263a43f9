using System.Windows.Forms;

namespace WindowsApplication1
{
    /// <summary>
    /// Form1 creates this window and shows it nowhere.
    /// </summary>
    public class Form3 : Form
    {
    }
}
