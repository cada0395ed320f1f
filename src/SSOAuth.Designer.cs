namespace Excel4Cytetia
{
    partial class SSOAuth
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
            this.extendedWebBrowser1 = new ExtendedBrowser.ExtendedWebBrowser();
            this.SuspendLayout();
            // 
            // extendedWebBrowser1
            // 
            this.extendedWebBrowser1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.extendedWebBrowser1.IsWebBrowserContextMenuEnabled = false;
            this.extendedWebBrowser1.Location = new System.Drawing.Point(0, 0);
            this.extendedWebBrowser1.MinimumSize = new System.Drawing.Size(20, 20);
            this.extendedWebBrowser1.Name = "extendedWebBrowser1";
            this.extendedWebBrowser1.Size = new System.Drawing.Size(987, 428);
            this.extendedWebBrowser1.TabIndex = 0;
            this.extendedWebBrowser1.WebBrowserShortcutsEnabled = false;
            this.extendedWebBrowser1.DocumentCompleted += new System.Windows.Forms.WebBrowserDocumentCompletedEventHandler(this.extendedWebBrowser1_DocumentCompleted);
            this.extendedWebBrowser1.Navigated += new System.Windows.Forms.WebBrowserNavigatedEventHandler(this.extendedWebBrowser1_Navigated);
            this.extendedWebBrowser1.Navigating += new System.Windows.Forms.WebBrowserNavigatingEventHandler(this.extendedWebBrowser1_Navigating);
            // 
            // SSOAuth
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(987, 428);
            this.Controls.Add(this.extendedWebBrowser1);
            this.Name = "SSOAuth";
            this.ShowIcon = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Sign in";
            this.Load += new System.EventHandler(this.SSOAuth_Load);
            this.ResumeLayout(false);

        }

        #endregion

        private ExtendedBrowser.ExtendedWebBrowser extendedWebBrowser1;
    }
}
