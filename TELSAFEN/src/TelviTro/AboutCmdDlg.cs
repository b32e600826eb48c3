/*
 * Shows a fixed-size About box, titled with the product name, that lists the product name and
 * version from TELSAFENGlobal. The single OK button is both the accept and the cancel button, so
 * Enter or Esc closes it with DialogResult.OK.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.ComponentModel;

using TELSAFEN;

namespace TelviTro
{
    /// <summary>
    /// Modal dialog showing the product name and version.
    /// </summary>
    public class AboutCmdDlg : Form
    {
        private IContainer components = null;
        private Label lblProduct;
        private Button cmdOK;

        public AboutCmdDlg()
        {
            InitializeComponent();
            this.Text = "About " + TELSAFENGlobal.GetProductName();
            // The newline splits the text into two lines, which the 40-pixel-high, centred label
            // is sized to hold.
            lblProduct.Text = TELSAFENGlobal.GetProductNameAndVersion() + "\nVersion " + TELSAFENGlobal.GetVersion();
        }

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
            this.lblProduct = new Label();
            this.cmdOK = new Button();
            this.SuspendLayout();
            // 
            // lblProduct
            // 
            this.lblProduct.Location = new Point(12, 12);
            this.lblProduct.Name = "lblProduct";
            this.lblProduct.Size = new Size(236, 40);
            this.lblProduct.TabIndex = 0;
            this.lblProduct.TextAlign = ContentAlignment.MiddleCenter;
            // 
            // cmdOK
            // 
            this.cmdOK.DialogResult = DialogResult.OK;
            this.cmdOK.Location = new Point(92, 60);
            this.cmdOK.Name = "cmdOK";
            this.cmdOK.Size = new Size(75, 23);
            this.cmdOK.TabIndex = 1;
            this.cmdOK.Text = "OK";
            this.cmdOK.UseVisualStyleBackColor = true;
            // 
            // AboutCmdDlg
            // 
            this.AcceptButton = this.cmdOK;
            this.CancelButton = this.cmdOK;
            this.ClientSize = new Size(260, 95);
            this.Controls.Add(this.lblProduct);
            this.Controls.Add(this.cmdOK);
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "AboutCmdDlg";
            this.ShowInTaskbar = false;
            this.StartPosition = FormStartPosition.CenterParent;
            this.ResumeLayout(false);
        }
        #endregion
    }
}
