using System.Windows.Forms;

namespace Binder.ZALRONORProgramEditorTime.GUI
{
    public partial class YesNoPrompt : Form
    {
        public string LabelText
        {
            get { return this.label1.Text; }
            set { this.label1.Text = value; }
        }

        public YesNoPrompt()
            : base()
        {
            InitializeComponent();
        }
    }
}
