namespace Binder.ZALRONORProgramEditorTime.GUI
{
    partial class SelectTemperatureUnitPrompt
    {
        private System.ComponentModel.IContainer components = null;
        private System.Windows.Forms.RadioButton radioCelsius;
        private System.Windows.Forms.RadioButton radioFahrenheit;
        private System.Windows.Forms.RadioButton radioKelvin;
        private System.Windows.Forms.Button buttonAccept;
        private System.Windows.Forms.Button buttonCancel;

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
            this.radioCelsius = new System.Windows.Forms.RadioButton();
            this.radioFahrenheit = new System.Windows.Forms.RadioButton();
            this.radioKelvin = new System.Windows.Forms.RadioButton();
            this.buttonAccept = new System.Windows.Forms.Button();
            this.buttonCancel = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // radioCelsius
            // 
            this.radioCelsius.Location = new System.Drawing.Point(12, 12);
            this.radioCelsius.Name = "radioCelsius";
            this.radioCelsius.Size = new System.Drawing.Size(60, 20);
            this.radioCelsius.TabIndex = 0;
            // 
            // radioFahrenheit
            // 
            this.radioFahrenheit.Location = new System.Drawing.Point(80, 12);
            this.radioFahrenheit.Name = "radioFahrenheit";
            this.radioFahrenheit.Size = new System.Drawing.Size(60, 20);
            this.radioFahrenheit.TabIndex = 1;
            // 
            // radioKelvin
            // 
            this.radioKelvin.Location = new System.Drawing.Point(148, 12);
            this.radioKelvin.Name = "radioKelvin";
            this.radioKelvin.Size = new System.Drawing.Size(60, 20);
            this.radioKelvin.TabIndex = 2;
            // 
            // buttonAccept
            // 
            this.buttonAccept.Location = new System.Drawing.Point(12, 45);
            this.buttonAccept.Name = "buttonAccept";
            this.buttonAccept.Size = new System.Drawing.Size(75, 23);
            this.buttonAccept.TabIndex = 3;
            this.buttonAccept.Text = "OK";
            this.buttonAccept.UseVisualStyleBackColor = true;
            // 
            // buttonCancel
            // 
            this.buttonCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.buttonCancel.Location = new System.Drawing.Point(133, 45);
            this.buttonCancel.Name = "buttonCancel";
            this.buttonCancel.Size = new System.Drawing.Size(75, 23);
            this.buttonCancel.TabIndex = 4;
            this.buttonCancel.Text = "Cancel";
            this.buttonCancel.UseVisualStyleBackColor = true;
            // 
            // SelectTemperatureUnitPrompt
            // 
            this.AcceptButton = this.buttonAccept;
            this.CancelButton = this.buttonCancel;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(222, 80);
            this.Controls.Add(this.buttonCancel);
            this.Controls.Add(this.buttonAccept);
            this.Controls.Add(this.radioKelvin);
            this.Controls.Add(this.radioFahrenheit);
            this.Controls.Add(this.radioCelsius);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "SelectTemperatureUnitPrompt";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Temperature Unit";
            this.ResumeLayout(false);
        }
        #endregion
    }
}
