using System.Windows.Forms;
using FormControlEx;

namespace MECG
{
    /// <summary>
    /// Shows the help page of the given name, the embedded resource Help/&lt;name&gt;.txt, as
    /// read-only text.
    /// </summary>
    public partial class torvoVik_form_helpbrowser : Form
    {
        public torvoVik_form_helpbrowser(string helpName)
        {
            InitializeComponent();
            this.UpdateFormIcon();
            txtHelp.Lines = Utils.LoadRescFileLines("Multichannel_ECG.Help." + helpName + ".txt");
            txtHelp.Select(0, 0);
        }
    }
}
