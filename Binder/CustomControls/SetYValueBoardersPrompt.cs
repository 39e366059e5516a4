using System;
using System.Windows.Forms;

namespace Binder.CustomControls
{
    public partial class SetYValueBoardersPrompt : Form
    {

        public float LowerBoarder { get; set; }
        public float UpperBoarder { get; set; }
        public SetYValueBoardersPrompt(float lowerBoarder, float upperBoarder)
            : base()
        {
            InitializeComponent();
            this.LowerBoarder = lowerBoarder;
            this.UpperBoarder = upperBoarder;
            this.textBoxLower.Text = lowerBoarder.ToString();
            this.textBoxUpper.Text = upperBoarder.ToString();
            this.buttonAccept.Click += AcceptButtonClicked;
            this.buttonCancel.Click += CancelButtonClicked;
            this.textBoxLower.TextChanged += CheckIfAcceptAvailable;
            this.textBoxUpper.TextChanged += CheckIfAcceptAvailable;
        }

        private bool ReadBoarders(out float lower, out float upper)
        {
            upper = 0;
            return float.TryParse(this.textBoxLower.Text, out lower) && float.TryParse(this.textBoxUpper.Text, out upper) && lower < upper;
        }

        private void CheckIfAcceptAvailable(object sender, EventArgs e)
        {
            float lower, upper;
            this.buttonAccept.Enabled = ReadBoarders(out lower, out upper);
        }

        private void AcceptButtonClicked(object sender, EventArgs e)
        {
            float lower, upper;
            if (ReadBoarders(out lower, out upper))
            {
                LowerBoarder = lower;
                UpperBoarder = upper;
                DialogResult = DialogResult.OK;
            }
        }

        private void CancelButtonClicked(object sender, EventArgs e)
        {
            this.DialogResult = DialogResult.Cancel;
        }
    }
}
