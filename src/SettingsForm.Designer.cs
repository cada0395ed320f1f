namespace Excel4Cytetia
{
    partial class SettingsForm
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.lblApiUrl = new System.Windows.Forms.Label();
            this.txtApiUrl = new System.Windows.Forms.TextBox();
            this.chkForceCustomApiUrl = new System.Windows.Forms.CheckBox();
            this.lblHttpHeaders = new System.Windows.Forms.Label();
            this.txtHttpHeaders = new System.Windows.Forms.TextBox();
            this.btnRestoreDefault = new System.Windows.Forms.Button();
            this.btnOK = new System.Windows.Forms.Button();
            this.btnCancel = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // lblApiUrl
            // 
            this.lblApiUrl.AutoSize = true;
            this.lblApiUrl.Location = new System.Drawing.Point(12, 15);
            this.lblApiUrl.Name = "lblApiUrl";
            this.lblApiUrl.Size = new System.Drawing.Size(85, 13);
            this.lblApiUrl.TabIndex = 0;
            this.lblApiUrl.Text = "Custom API URL:";
            // 
            // txtApiUrl
            // 
            this.txtApiUrl.Location = new System.Drawing.Point(15, 33);
            this.txtApiUrl.Name = "txtApiUrl";
            this.txtApiUrl.Size = new System.Drawing.Size(397, 20);
            this.txtApiUrl.TabIndex = 1;
            // 
            // chkForceCustomApiUrl
            // 
            this.chkForceCustomApiUrl.AutoSize = true;
            this.chkForceCustomApiUrl.Location = new System.Drawing.Point(15, 61);
            this.chkForceCustomApiUrl.Name = "chkForceCustomApiUrl";
            this.chkForceCustomApiUrl.Size = new System.Drawing.Size(330, 17);
            this.chkForceCustomApiUrl.TabIndex = 2;
            this.chkForceCustomApiUrl.Text = "Always use this URL (ignore the server location the service returns)";
            this.chkForceCustomApiUrl.UseVisualStyleBackColor = true;
            // 
            // lblHttpHeaders
            // 
            this.lblHttpHeaders.AutoSize = true;
            this.lblHttpHeaders.Location = new System.Drawing.Point(12, 92);
            this.lblHttpHeaders.Name = "lblHttpHeaders";
            this.lblHttpHeaders.Size = new System.Drawing.Size(250, 13);
            this.lblHttpHeaders.TabIndex = 3;
            this.lblHttpHeaders.Text = "Custom HTTP headers (one per line, Name: Value):";
            // 
            // txtHttpHeaders
            // 
            this.txtHttpHeaders.AcceptsReturn = true;
            this.txtHttpHeaders.Location = new System.Drawing.Point(15, 110);
            this.txtHttpHeaders.Multiline = true;
            this.txtHttpHeaders.Name = "txtHttpHeaders";
            this.txtHttpHeaders.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
            this.txtHttpHeaders.Size = new System.Drawing.Size(397, 90);
            this.txtHttpHeaders.TabIndex = 4;
            this.txtHttpHeaders.WordWrap = false;
            // 
            // btnRestoreDefault
            // 
            this.btnRestoreDefault.Location = new System.Drawing.Point(15, 216);
            this.btnRestoreDefault.Name = "btnRestoreDefault";
            this.btnRestoreDefault.Size = new System.Drawing.Size(100, 23);
            this.btnRestoreDefault.TabIndex = 5;
            this.btnRestoreDefault.Text = "Restore Default";
            this.btnRestoreDefault.UseVisualStyleBackColor = true;
            this.btnRestoreDefault.Click += new System.EventHandler(this.btnRestoreDefault_Click);
            // 
            // btnOK
            // 
            this.btnOK.Location = new System.Drawing.Point(256, 216);
            this.btnOK.Name = "btnOK";
            this.btnOK.Size = new System.Drawing.Size(75, 23);
            this.btnOK.TabIndex = 6;
            this.btnOK.Text = "OK";
            this.btnOK.UseVisualStyleBackColor = true;
            this.btnOK.Click += new System.EventHandler(this.btnOK_Click);
            // 
            // btnCancel
            // 
            this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnCancel.Location = new System.Drawing.Point(337, 216);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(75, 23);
            this.btnCancel.TabIndex = 7;
            this.btnCancel.Text = "Cancel";
            this.btnCancel.UseVisualStyleBackColor = true;
            // 
            // SettingsForm
            // 
            this.AcceptButton = this.btnOK;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.btnCancel;
            this.ClientSize = new System.Drawing.Size(427, 252);
            this.Controls.Add(this.btnCancel);
            this.Controls.Add(this.btnOK);
            this.Controls.Add(this.btnRestoreDefault);
            this.Controls.Add(this.txtHttpHeaders);
            this.Controls.Add(this.lblHttpHeaders);
            this.Controls.Add(this.chkForceCustomApiUrl);
            this.Controls.Add(this.txtApiUrl);
            this.Controls.Add(this.lblApiUrl);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "SettingsForm";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Connection Settings";
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.Label lblApiUrl;
        private System.Windows.Forms.TextBox txtApiUrl;
        private System.Windows.Forms.CheckBox chkForceCustomApiUrl;
        private System.Windows.Forms.Label lblHttpHeaders;
        private System.Windows.Forms.TextBox txtHttpHeaders;
        private System.Windows.Forms.Button btnRestoreDefault;
        private System.Windows.Forms.Button btnOK;
        private System.Windows.Forms.Button btnCancel;
    }
}
