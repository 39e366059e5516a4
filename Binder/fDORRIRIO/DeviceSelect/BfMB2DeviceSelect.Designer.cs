namespace Binder.fDORRIRIO.DeviceSelect
{
    partial class BfMB2DeviceSelect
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
            this.lbIP = new System.Windows.Forms.Label();
            this.tbIP = new System.Windows.Forms.TextBox();
            this.lbPort = new System.Windows.Forms.Label();
            this.tbPort = new System.Windows.Forms.TextBox();
            this.lbMAC = new System.Windows.Forms.Label();
            this.tbMAC = new System.Windows.Forms.TextBox();
            this.lbSlaveAddress = new System.Windows.Forms.Label();
            this.nudSlaveAddress = new System.Windows.Forms.NumericUpDown();
            this.lbError = new System.Windows.Forms.Label();
            this.btOK = new System.Windows.Forms.Button();
            this.btCancel = new System.Windows.Forms.Button();
            ((System.ComponentModel.ISupportInitialize)(this.nudSlaveAddress)).BeginInit();
            this.SuspendLayout();
            // 
            // lbIP, tbIP
            // 
            this.lbIP.Location = new System.Drawing.Point(12, 15);
            this.lbIP.Size = new System.Drawing.Size(130, 20);
            this.lbIP.Text = "IP address";
            this.tbIP.Location = new System.Drawing.Point(150, 12);
            this.tbIP.Name = "tbIP";
            this.tbIP.Size = new System.Drawing.Size(160, 20);
            this.tbIP.TabIndex = 0;
            // 
            // lbPort, tbPort
            // 
            this.lbPort.Location = new System.Drawing.Point(12, 45);
            this.lbPort.Size = new System.Drawing.Size(130, 20);
            this.lbPort.Text = "Port";
            this.tbPort.Location = new System.Drawing.Point(150, 42);
            this.tbPort.Name = "tbPort";
            this.tbPort.Size = new System.Drawing.Size(160, 20);
            this.tbPort.TabIndex = 1;
            this.tbPort.Text = "10001";
            // 
            // lbMAC, tbMAC
            // 
            this.lbMAC.Location = new System.Drawing.Point(12, 75);
            this.lbMAC.Size = new System.Drawing.Size(130, 20);
            this.lbMAC.Text = "MAC address";
            this.tbMAC.Location = new System.Drawing.Point(150, 72);
            this.tbMAC.Name = "tbMAC";
            this.tbMAC.Size = new System.Drawing.Size(160, 20);
            this.tbMAC.TabIndex = 2;
            // 
            // lbSlaveAddress, nudSlaveAddress
            // 
            this.lbSlaveAddress.Location = new System.Drawing.Point(12, 105);
            this.lbSlaveAddress.Size = new System.Drawing.Size(130, 20);
            this.lbSlaveAddress.Text = "MODBus slave address";
            this.nudSlaveAddress.Location = new System.Drawing.Point(150, 102);
            this.nudSlaveAddress.Maximum = new decimal(new int[] { 247, 0, 0, 0 });
            this.nudSlaveAddress.Minimum = new decimal(new int[] { 1, 0, 0, 0 });
            this.nudSlaveAddress.Name = "nudSlaveAddress";
            this.nudSlaveAddress.Size = new System.Drawing.Size(60, 20);
            this.nudSlaveAddress.TabIndex = 3;
            this.nudSlaveAddress.Value = new decimal(new int[] { 1, 0, 0, 0 });
            // 
            // lbError
            // 
            this.lbError.ForeColor = System.Drawing.Color.Red;
            this.lbError.Location = new System.Drawing.Point(12, 126);
            this.lbError.Name = "lbError";
            this.lbError.Size = new System.Drawing.Size(300, 32);
            // 
            // btOK
            // 
            this.btOK.Location = new System.Drawing.Point(150, 160);
            this.btOK.Name = "btOK";
            this.btOK.Size = new System.Drawing.Size(75, 23);
            this.btOK.TabIndex = 4;
            this.btOK.Text = "OK";
            this.btOK.Click += new System.EventHandler(this.btOK_Click);
            // 
            // btCancel
            // 
            this.btCancel.Location = new System.Drawing.Point(235, 160);
            this.btCancel.Name = "btCancel";
            this.btCancel.Size = new System.Drawing.Size(75, 23);
            this.btCancel.TabIndex = 5;
            this.btCancel.Text = "Cancel";
            this.btCancel.Click += new System.EventHandler(this.btCancel_Click);
            // 
            // BfMB2DeviceSelect
            // 
            this.AcceptButton = this.btOK;
            this.CancelButton = this.btCancel;
            this.ClientSize = new System.Drawing.Size(324, 195);
            this.Controls.Add(this.lbIP);
            this.Controls.Add(this.tbIP);
            this.Controls.Add(this.lbPort);
            this.Controls.Add(this.tbPort);
            this.Controls.Add(this.lbMAC);
            this.Controls.Add(this.tbMAC);
            this.Controls.Add(this.lbSlaveAddress);
            this.Controls.Add(this.nudSlaveAddress);
            this.Controls.Add(this.lbError);
            this.Controls.Add(this.btOK);
            this.Controls.Add(this.btCancel);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "BfMB2DeviceSelect";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Select MB2 device";
            ((System.ComponentModel.ISupportInitialize)(this.nudSlaveAddress)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion

        private System.Windows.Forms.Label lbIP;
        private System.Windows.Forms.TextBox tbIP;
        private System.Windows.Forms.Label lbPort;
        private System.Windows.Forms.TextBox tbPort;
        private System.Windows.Forms.Label lbMAC;
        private System.Windows.Forms.TextBox tbMAC;
        private System.Windows.Forms.Label lbSlaveAddress;
        private System.Windows.Forms.NumericUpDown nudSlaveAddress;
        private System.Windows.Forms.Label lbError;
        private System.Windows.Forms.Button btOK;
        private System.Windows.Forms.Button btCancel;
    }
}
