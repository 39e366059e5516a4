namespace Binder.CustomControls
{
    partial class SetYValueBoardersPrompt
    {
        private System.ComponentModel.IContainer components = null;
        private System.Windows.Forms.Label labelLower;
        private System.Windows.Forms.Label labelUpper;
        private System.Windows.Forms.TextBox textBoxLower;
        private System.Windows.Forms.TextBox textBoxUpper;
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
            this.labelLower = new System.Windows.Forms.Label();
            this.labelUpper = new System.Windows.Forms.Label();
            this.textBoxLower = new System.Windows.Forms.TextBox();
            this.textBoxUpper = new System.Windows.Forms.TextBox();
            this.buttonAccept = new System.Windows.Forms.Button();
            this.buttonCancel = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // labelLower
            // 
            this.labelLower.AutoSize = true;
            this.labelLower.Location = new System.Drawing.Point(12, 15);
            this.labelLower.Name = "labelLower";
            this.labelLower.Text = "Lower Value:";
            // 
            // labelUpper
            // 
            this.labelUpper.AutoSize = true;
            this.labelUpper.Location = new System.Drawing.Point(12, 41);
            this.labelUpper.Name = "labelUpper";
            this.labelUpper.Text = "Upper Value:";
            // 
            // textBoxLower
            // 
            this.textBoxLower.Location = new System.Drawing.Point(100, 12);
            this.textBoxLower.Name = "textBoxLower";
            this.textBoxLower.Size = new System.Drawing.Size(96, 20);
            this.textBoxLower.TabIndex = 0;
            // 
            // textBoxUpper
            // 
            this.textBoxUpper.Location = new System.Drawing.Point(100, 38);
            this.textBoxUpper.Name = "textBoxUpper";
            this.textBoxUpper.Size = new System.Drawing.Size(96, 20);
            this.textBoxUpper.TabIndex = 1;
            // 
            // buttonAccept
            // 
            this.buttonAccept.Location = new System.Drawing.Point(12, 71);
            this.buttonAccept.Name = "buttonAccept";
            this.buttonAccept.Size = new System.Drawing.Size(75, 23);
            this.buttonAccept.TabIndex = 2;
            this.buttonAccept.Text = "Apply";
            this.buttonAccept.UseVisualStyleBackColor = true;
            // 
            // buttonCancel
            // 
            this.buttonCancel.Location = new System.Drawing.Point(121, 71);
            this.buttonCancel.Name = "buttonCancel";
            this.buttonCancel.Size = new System.Drawing.Size(75, 23);
            this.buttonCancel.TabIndex = 3;
            this.buttonCancel.Text = "Cancel";
            this.buttonCancel.UseVisualStyleBackColor = true;
            // 
            // SetYValueBoardersPrompt
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(213, 106);
            this.Controls.Add(this.textBoxLower);
            this.Controls.Add(this.textBoxUpper);
            this.Controls.Add(this.buttonCancel);
            this.Controls.Add(this.buttonAccept);
            this.Controls.Add(this.labelLower);
            this.Controls.Add(this.labelUpper);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "SetYValueBoardersPrompt";
            this.ShowInTaskbar = false;
            this.Text = "Set Displayed Values";
            this.ResumeLayout(false);
            this.PerformLayout();
        }
        #endregion
    }
}
