namespace Binder.fDORRIRIO.ProgNoAsk
{
    partial class BfMB2ProgNoAsk
    {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        private void InitializeComponent()
        {
            this.lbProgNo = new System.Windows.Forms.Label();
            this.nudProgNo = new System.Windows.Forms.NumericUpDown();
            this.btOK = new System.Windows.Forms.Button();
            this.btCancel = new System.Windows.Forms.Button();
            ((System.ComponentModel.ISupportInitialize)(this.nudProgNo)).BeginInit();
            this.SuspendLayout();
            // 
            // lbProgNo
            // 
            this.lbProgNo.Location = new System.Drawing.Point(12, 15);
            this.lbProgNo.Size = new System.Drawing.Size(110, 20);
            this.lbProgNo.Text = "Program number";
            // 
            // nudProgNo
            // 
            this.nudProgNo.Location = new System.Drawing.Point(130, 12);
            this.nudProgNo.Maximum = new decimal(new int[] { 100, 0, 0, 0 });
            this.nudProgNo.Minimum = new decimal(new int[] { 1, 0, 0, 0 });
            this.nudProgNo.Name = "nudProgNo";
            this.nudProgNo.Size = new System.Drawing.Size(60, 20);
            this.nudProgNo.TabIndex = 0;
            this.nudProgNo.Value = new decimal(new int[] { 1, 0, 0, 0 });
            // 
            // btOK
            // 
            this.btOK.Location = new System.Drawing.Point(30, 50);
            this.btOK.Name = "btOK";
            this.btOK.Size = new System.Drawing.Size(75, 23);
            this.btOK.TabIndex = 1;
            this.btOK.Text = "OK";
            this.btOK.Click += new System.EventHandler(this.btOK_Click);
            // 
            // btCancel
            // 
            this.btCancel.Location = new System.Drawing.Point(115, 50);
            this.btCancel.Name = "btCancel";
            this.btCancel.Size = new System.Drawing.Size(75, 23);
            this.btCancel.TabIndex = 2;
            this.btCancel.Text = "Cancel";
            this.btCancel.Click += new System.EventHandler(this.btCancel_Click);
            // 
            // BfMB2ProgNoAsk
            // 
            this.AcceptButton = this.btOK;
            this.CancelButton = this.btCancel;
            this.ClientSize = new System.Drawing.Size(220, 85);
            this.Controls.Add(this.lbProgNo);
            this.Controls.Add(this.nudProgNo);
            this.Controls.Add(this.btOK);
            this.Controls.Add(this.btCancel);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "BfMB2ProgNoAsk";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Program number";
            ((System.ComponentModel.ISupportInitialize)(this.nudProgNo)).EndInit();
            this.ResumeLayout(false);
        }

        #endregion

        private System.Windows.Forms.Label lbProgNo;
        private System.Windows.Forms.NumericUpDown nudProgNo;
        private System.Windows.Forms.Button btOK;
        private System.Windows.Forms.Button btCancel;
    }
}
