using System;
using System.Windows.Forms;

namespace Binder.fDORRIRIO.ProgNoAsk
{
    /// <summary>
    /// Asks for the program number (shown 1-based, handed on zero-based)
    /// </summary>
    public partial class BfMB2ProgNoAsk : Form
    {
        private bool blOK = false;

        public BfMB2ProgNoAsk()
        {
            InitializeComponent();
        }

        /// <summary>
        /// true: week program, false: time program
        /// </summary>
        public bool SetWeekProg
        {
            set { Text = value ? "Week program number" : "Time program number"; }
        }

        public bool GetOK { get { return (blOK); } }

        /// <summary>
        /// Program number, zero-based
        /// </summary>
        public int GetProgNo { get { return ((int)nudProgNo.Value - 1); } }

        private void btOK_Click(object sender, EventArgs e)
        {
            blOK = true;
            Close();
        }

        private void btCancel_Click(object sender, EventArgs e)
        {
            blOK = false;
            Close();
        }
    }
}
