using System.Windows.Forms;

namespace Binder.ZALRONORProgramEditorTime.GUI
{
    /// <summary>
    /// Unsaved changes: OK = save, No = discard, Cancel = stay
    /// </summary>
    public partial class SaveFilePrompt : Form
    {
        public SaveFilePrompt()
            : base()
        {
            InitializeComponent();
        }
    }
}
