using System.Drawing;
using System.Windows.Forms;

namespace FormControlEx
{
    public static class FormExtensions
    {
        /// <summary>
        /// Gives the form the program's own icon, the one of its executable.
        /// </summary>
        public static void UpdateFormIcon(this Form form)
        {
            form.Icon = Icon.ExtractAssociatedIcon(Application.ExecutablePath);
        }
    }
}
