using System;
using System.Windows.Forms;

namespace Binder.ZALRONORProgramEditorTime.GUI
{
    public partial class EnterProgramnamePrompt : Form
    {
        public string ProgramName { get; set; }

        public EnterProgramnamePrompt(string suggestedName)
            : base()
        {
            InitializeComponent();
            this.textBox1.Text = suggestedName;
            this.textBox1.TextChanged += CheckIfAcceptAvailable;
            this.buttonAccept.Click += AcceptButtonClicked;
            CheckIfAcceptAvailable(this, EventArgs.Empty);
        }

        private void CheckIfAcceptAvailable(object sender, EventArgs e)
        {
            this.buttonAccept.Enabled = !String.IsNullOrEmpty(this.textBox1.Text.Trim());
        }

        private void AcceptButtonClicked(object sender, EventArgs e)
        {
            if (!String.IsNullOrEmpty(this.textBox1.Text.Trim()))
            {
                ProgramName = this.textBox1.Text.Trim();
                DialogResult = DialogResult.OK;
            }
        }
    }
}
