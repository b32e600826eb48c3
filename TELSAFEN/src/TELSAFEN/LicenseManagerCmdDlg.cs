/*
 * Shows the licence status, type and days left passed to ShowLicenseManager in a fixed modal
 * dialog, and lets the user register for an evaluation licence. ShowLicenseManager must store the
 * values in the static fields before it builds the form, because the constructor reads them to
 * fill the label. IsInvalidOrExpired later answers from the same fields, so it reflects the last
 * values passed in. The Register button passes both text boxes to RegisterEvaluation, which sends
 * the trimmed name and e-mail and a network physical address to Eval.Evaluation and writes the
 * returned text to license.xml. The button handler turns the null-or-message result into a message
 * box.
 */
using System;
using System.Drawing;
using System.IO;
using System.Net.NetworkInformation;
using System.Windows.Forms;
using System.ComponentModel;

using Rhino.Licensing;

namespace TELSAFEN
{
    /// <summary>
    /// Modal dialog showing the licence state that LicenseManager found, and registering for an
    /// evaluation licence. The last state shown is kept for IsInvalidOrExpired.
    /// </summary>
    public class LicenseManagerCmdDlg : Form
    {
        /// <summary>
        /// Before ShowLicenseManager is first called, these defaults make IsInvalidOrExpired return
        /// true.
        /// </summary>
        private static LicenseStatus licenseStatus = LicenseStatus.Invalid;
        private static LicenseType licenseType = LicenseType.None;
        /// <summary>
        /// May be zero or negative: the label shows such a value as 0, and IsInvalidOrExpired
        /// treats any value of 0 or less as expired.
        /// </summary>
        private static int daysLeft;

        private IContainer components = null;
        private Label lblLicenseState;
        private GroupBox grpEvaluation;
        private Label lblName;
        private TextBox txtName;
        private Label lblEmail;
        private TextBox txtEmail;
        private Button cmdRegister;
        private Button cmdClose;

        /// <summary>
        /// Private, so the dialog is built only through ShowLicenseManager, which sets the static
        /// fields read here first.
        /// </summary>
        private LicenseManagerCmdDlg()
        {
            InitializeComponent();
            this.Text = TELSAFENGlobal.GetProductName() + " - License Manager";
            lblLicenseState.Text = "License status: " + licenseStatus.ToString() + Environment.NewLine +
                "License type: " + licenseType.ToString();
            // Days left are shown only for trials; for example, a daysLeft of -3 is shown as "Days
            // left: 0".
            if (licenseType == LicenseType.Trial)
            {
                lblLicenseState.Text += Environment.NewLine + "Days left: " + Math.Max(daysLeft, 0).ToString();
            }
        }

        /// <summary>
        /// Keeps the state for IsInvalidOrExpired and shows it modally.
        /// </summary>
        public static void ShowLicenseManager(LicenseStatus _licenseStatus, LicenseType _licenseType, int _daysLeft)
        {
            licenseStatus = _licenseStatus;
            licenseType = _licenseType;
            daysLeft = _daysLeft;

            // The using block disposes the form once ShowDialog returns, because a modal form is
            // only hidden when it closes.
            using (LicenseManagerCmdDlg licenseManagerCmdDlg = new LicenseManagerCmdDlg())
            {
                licenseManagerCmdDlg.ShowDialog();
            }
        }

        /// <summary>
        /// False only for a valid licence that is not a trial, or a valid trial with days left.
        /// </summary>
        public static bool IsInvalidOrExpired()
        {
            // Any status other than Valid counts as invalid, whatever the type.
            if (licenseStatus != LicenseStatus.Valid)
                return true;

            // Example: a valid trial with daysLeft 0 gives true, and with 1 gives false; a valid
            // non-trial gives false whatever daysLeft holds.
            return licenseType == LicenseType.Trial && daysLeft <= 0;
        }

        /// <summary>
        /// Asks the registration service for an evaluation licence and saves it as license.xml in
        /// the add-in folder. Returns null when a licence was saved, otherwise why none was.
        /// Empty name or e-mail is refused before any call.
        /// </summary>
        public static string RegisterEvaluation(string _name, string _email)
        {
            // Whitespace-only input counts as empty, because the check is made on trimmed text.
            if (_name.Trim().Length == 0 || _email.Trim().Length == 0)
                return "Please enter your name and e-mail address.";

            string license;
            try
            {
                // The proxy is disposed whether Register returns or throws; an exception becomes a
                // refusal carrying its message, so no file is written.
                using (Eval.Evaluation evaluation = new Eval.Evaluation())
                {
                    license = evaluation.Register(_name.Trim(), _email.Trim(), GetMacAddress());
                }
            }
            catch (Exception ex)
            {
                return "Registration refused: " + ex.Message;
            }

            // A null or empty answer is also a refusal, so license.xml is replaced only by
            // non-empty text.
            if (string.IsNullOrEmpty(license))
                return "Registration refused: no license was issued.";

            // Overwrites any existing license.xml in that folder.
            File.WriteAllText(TELSAFENGlobal.GetAddinCommonAppDataDir() + @"\license.xml", license);
            return null;
        }

        /// <summary>
        /// Physical address of the first working network interface that is not the loopback, or
        /// an empty string when there is none.
        /// </summary>
        private static string GetMacAddress()
        {
            // Interfaces are checked in the order GetAllNetworkInterfaces returns them, so with
            // several up the first one wins.
            foreach (NetworkInterface networkInterface in NetworkInterface.GetAllNetworkInterfaces())
            {
                if (networkInterface.OperationalStatus == OperationalStatus.Up &&
                    networkInterface.NetworkInterfaceType != NetworkInterfaceType.Loopback)
                {
                    // PhysicalAddress.ToString gives the address bytes as hex digits with no
                    // separators.
                    return networkInterface.GetPhysicalAddress().ToString();
                }
            }
            // Registration still goes ahead with this empty string as the address.
            return "";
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
            this.lblLicenseState = new Label();
            this.grpEvaluation = new GroupBox();
            this.lblName = new Label();
            this.txtName = new TextBox();
            this.lblEmail = new Label();
            this.txtEmail = new TextBox();
            this.cmdRegister = new Button();
            this.cmdClose = new Button();
            this.grpEvaluation.SuspendLayout();
            this.SuspendLayout();
            // 
            // lblLicenseState
            // 
            this.lblLicenseState.Location = new Point(12, 9);
            this.lblLicenseState.Name = "lblLicenseState";
            this.lblLicenseState.Size = new Size(300, 45);
            this.lblLicenseState.TabIndex = 0;
            // 
            // grpEvaluation
            // 
            this.grpEvaluation.Controls.Add(this.lblName);
            this.grpEvaluation.Controls.Add(this.txtName);
            this.grpEvaluation.Controls.Add(this.lblEmail);
            this.grpEvaluation.Controls.Add(this.txtEmail);
            this.grpEvaluation.Controls.Add(this.cmdRegister);
            this.grpEvaluation.Location = new Point(12, 60);
            this.grpEvaluation.Name = "grpEvaluation";
            this.grpEvaluation.Size = new Size(300, 105);
            this.grpEvaluation.TabIndex = 1;
            this.grpEvaluation.TabStop = false;
            this.grpEvaluation.Text = "Register for an evaluation license";
            // 
            // lblName
            // 
            this.lblName.AutoSize = true;
            this.lblName.Location = new Point(6, 22);
            this.lblName.Name = "lblName";
            this.lblName.Size = new Size(38, 13);
            this.lblName.TabIndex = 0;
            this.lblName.Text = "Name:";
            // 
            // txtName
            // 
            this.txtName.Location = new Point(60, 19);
            this.txtName.Name = "txtName";
            this.txtName.Size = new Size(230, 20);
            this.txtName.TabIndex = 1;
            // 
            // lblEmail
            // 
            this.lblEmail.AutoSize = true;
            this.lblEmail.Location = new Point(6, 48);
            this.lblEmail.Name = "lblEmail";
            this.lblEmail.Size = new Size(38, 13);
            this.lblEmail.TabIndex = 2;
            this.lblEmail.Text = "E-mail:";
            // 
            // txtEmail
            // 
            this.txtEmail.Location = new Point(60, 45);
            this.txtEmail.Name = "txtEmail";
            this.txtEmail.Size = new Size(230, 20);
            this.txtEmail.TabIndex = 3;
            // 
            // cmdRegister
            // 
            this.cmdRegister.Location = new Point(215, 71);
            this.cmdRegister.Name = "cmdRegister";
            this.cmdRegister.Size = new Size(75, 23);
            this.cmdRegister.TabIndex = 4;
            this.cmdRegister.Text = "Register";
            this.cmdRegister.UseVisualStyleBackColor = true;
            this.cmdRegister.Click += new EventHandler(this.cmdRegister_Click);
            // 
            // cmdClose
            // 
            this.cmdClose.DialogResult = DialogResult.OK;
            this.cmdClose.Location = new Point(237, 175);
            this.cmdClose.Name = "cmdClose";
            this.cmdClose.Size = new Size(75, 23);
            this.cmdClose.TabIndex = 2;
            this.cmdClose.Text = "Close";
            this.cmdClose.UseVisualStyleBackColor = true;
            // 
            // LicenseManagerCmdDlg
            // 
            this.CancelButton = this.cmdClose;
            this.ClientSize = new Size(324, 210);
            this.Controls.Add(this.lblLicenseState);
            this.Controls.Add(this.grpEvaluation);
            this.Controls.Add(this.cmdClose);
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "LicenseManagerCmdDlg";
            this.StartPosition = FormStartPosition.CenterScreen;
            this.grpEvaluation.ResumeLayout(false);
            this.grpEvaluation.PerformLayout();
            this.ResumeLayout(false);
        }
        #endregion

        /// <summary>
        /// The call is synchronous, so the dialog waits for the service. The form stays open after
        /// either outcome, so the user can correct the input and try again.
        /// </summary>
        private void cmdRegister_Click(object sender, EventArgs e)
        {
            string refusal = RegisterEvaluation(txtName.Text, txtEmail.Text);
            if (refusal == null)
            {
                MessageBox.Show("The evaluation license was saved. It is checked the next time " + TELSAFENGlobal.GetProductName() + " starts.", TELSAFENGlobal.GetProductName(), MessageBoxButtons.OK, MessageBoxIcon.Information);
            }
            else
            {
                MessageBox.Show(refusal, TELSAFENGlobal.GetProductName(), MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }
        }
    }
}
