/*
 * Modal prompt for editing a time span in seconds. The value passed in is shown through
 * IntTimeConverter in a masked text box, and Accept is enabled only while every mask position is
 * filled. Accepting converts the text back and closes the form with DialogResult.OK. The caller
 * then reads TimeSpanInView, which on Cancel keeps the constructor value.
 */
using System;
using System.Windows.Forms;
using Binder.ZALRONORProgramEditorTime.Common;

namespace Binder.CustomControls
{
    public partial class SetTimeInViewPrompt : Form
    {

        public int TimeSpanInView { get; set; }
        private IntTimeConverter _timeConverter = new IntTimeConverter();
        public SetTimeInViewPrompt(int timeSpanInView)
            : base()
        {
            InitializeComponent();
            this.TimeSpanInView = timeSpanInView;
            // Mask and text are filled on Shown, once the form is displayed.
            this.Shown += InitTextBox;
            this.buttonAccept.Click += AcceptButtonClicked;
            this.buttonCancel.Click += CancelButtonClicked;
            this.maskedTextBox1.TextChanged += CheckIfAcceptAvailable;
        }

        private void InitTextBox(object sender, EventArgs e)
        {
            // Each 0 demands a digit, so MaskCompleted is true only when all six digits are
            // entered.
            this.maskedTextBox1.Mask = "00:00:00";
            this.maskedTextBox1.Text = (string)_timeConverter.ConvertTo(TimeSpanInView, typeof(string));
            
        }

        private void CheckIfAcceptAvailable(object sender, EventArgs e)
        {
            if (this.maskedTextBox1.MaskCompleted) { this.buttonAccept.Enabled = true; }
            else { this.buttonAccept.Enabled = false; }
        }

        private void AcceptButtonClicked(object sender, EventArgs e)
        {
            if (this.maskedTextBox1.MaskCompleted)
            {
                // Assigned before DialogResult so the value is in place when the modal dialog
                // returns.
                TimeSpanInView = (int)_timeConverter.ConvertFrom(this.maskedTextBox1.Text);
                DialogResult = DialogResult.OK;
            }
        }

        private void CancelButtonClicked(object sender, EventArgs e)
        {
            this.DialogResult = DialogResult.Cancel;
        }


    }
}
