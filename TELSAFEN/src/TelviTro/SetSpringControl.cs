/*
 * Lets the user enable a spring joint input and set its stiffness and free length, or its initial
 * angle for a rotary spring, with matching units. Both text boxes go through ValidateAllFields. It
 * colours each field and leaves Apply and OK enabled only when both values pass. Unchecking the
 * box enables the buttons without validation so the spring can be switched off.
 * SetActiveJointInput writes the stiffness to Value and the free length to Offset; OK and Cancel
 * close the owning dialog.
 */
namespace TelviTro {
    using System;
    using System.ComponentModel;
    using System.Drawing;
    using System.Windows.Forms;
    using BriveTor;
    using ARMWrapper;
    using TELSAFEN;
    using ZedGraph;
    using Label = System.Windows.Forms.Label;


    public class SetSpringControl : UserControl {
        private IContainer components;
        private Button cmdCancel;
        private Button cmdApply;
        private Button cmdOK;
        private CheckBox chkEnableActiveJointInput;
        private TextBox txtStiffness;
        private TextBox txtFreeLength;
        private Label lblFreeLength;
        private Label label4;
        private Label lblValueUnit;
        private Label lblOffsetUnit;

        private JointSpring jointInput;
        private SetJointInputCmdDlg parentJointInputCmdDlg;

        /// <summary>
        /// constructor
        /// </summary>
        public SetSpringControl(JointSpring _jointInput, SetJointInputCmdDlg _parentJointInputCmdDlg) {
            InitializeComponent();
            this.jointInput = _jointInput;
            this.parentJointInputCmdDlg = _parentJointInputCmdDlg;
            PopulateControl();
        }

        private void PopulateControl() {
            chkEnableActiveJointInput.Text = "Enable " + jointInput.Label;
            // Buttons stay off until a change event validates both fields.
            cmdApply.Enabled = false;
            cmdOK.Enabled = false;

            PopulateUnits();

            if (jointInput.IsEnabled) {
                chkEnableActiveJointInput.Checked = true;
                // Each assignment fires TextChanged. After the stiffness is set, the still-empty
                // free length fails and the buttons turn off. Setting the free length then
                // validates both fields and enables the buttons.
                txtStiffness.Text = jointInput.Value.ToString();
                txtFreeLength.Text = jointInput.Offset.ToString();
            }
            else {
                chkEnableActiveJointInput.Checked = false;
            }

            // A rotary spring's offset is an angle, matching the degree unit set by PopulateUnits.
            if (jointInput is JointRotarySpring) {
                lblFreeLength.Text = "Initial Angle :";
            }

        }

        private void PopulateUnits() {
            if (jointInput is JointRotarySpring) {
                lblValueUnit.Text = "N.m/rad";
                lblOffsetUnit.Text = "degree";
            } else {
                lblValueUnit.Text = "N/m";
                lblOffsetUnit.Text = "m";
            }
        }

        private void txtStiffness_TextChanged(object sender, EventArgs e) {
            ValidateAllFields();
        }

        /// <summary>
        /// Sets the buttons from the stiffness alone. It is called only through ValidateAllFields,
        /// where the free length check runs after it.
        /// </summary>
        private void ValidateStiffness() {
            if (CADSession.ValidatePositiveDoubleInput(txtStiffness.Text)) {
                txtStiffness.ForeColor = Color.Black;
                cmdApply.Enabled = true;
                cmdOK.Enabled = true;
            }
            else {
                txtStiffness.ForeColor = Color.Red;
                cmdApply.Enabled = false;
                cmdOK.Enabled = false;
            }
        }

        private void txtFreeLength_TextChanged(object sender, EventArgs e) {
            ValidateAllFields();
        }

        private void ValidateFreeLength() {
            // The free length uses ValidateDoubleInput instead of the positive check applied to
            // the stiffness.
            if (CADSession.ValidateDoubleInput(txtFreeLength.Text)) {
                txtFreeLength.ForeColor = Color.Black;
                cmdApply.Enabled = true;
                cmdOK.Enabled = true;
            }
            else {
                txtFreeLength.ForeColor = Color.Red;
                cmdApply.Enabled = false;
                cmdOK.Enabled = false;
            }
        }

        private void cmdApply_Click(object sender, EventArgs e) {
            SetActiveJointInput();
            // Apply disables itself until the next edit; OK stays available and the control
            // remains open.
            cmdApply.Enabled = false;
        }

        private void cmdOK_Click(object sender, EventArgs e) {
            SetActiveJointInput();
            parentJointInputCmdDlg.Close();
        }

        private void SetActiveJointInput() {
            if (chkEnableActiveJointInput.Checked) {
                // Both texts have passed validation whenever the buttons are enabled with the box
                // checked.
                jointInput.Value = Convert.ToDouble(txtStiffness.Text.Trim());
                jointInput.Offset = Convert.ToDouble(txtFreeLength.Text.Trim());
                jointInput.IsEnabled = true;
            }
            else {
                // Turning the spring off keeps the stored stiffness and free length.
                jointInput.IsEnabled = false;
            }
        }

        private void cmdCancel_Click(object sender, EventArgs e) {
            parentJointInputCmdDlg.Close();
        }

        private void chkEnableActiveJointInput_CheckedChanged(object sender, EventArgs e) {
            if (chkEnableActiveJointInput.Checked) {
                ValidateAllFields();
            }
            else {
                // Switching off needs no values, so both buttons are enabled without checking the
                // text.
                cmdApply.Enabled = true;
                cmdOK.Enabled = true;
            }
        }

        /// <summary>
        /// For example, take a stiffness that fails the positive check and a free length of 0.2.
        /// The stiffness turns red and disables the buttons, the free length turns black and
        /// enables them, and the final stiffness test turns them off again.
        /// </summary>
        private void ValidateAllFields() {
            ValidateStiffness();
            ValidateFreeLength();
            // The free length set the buttons last; they stay enabled only if the stiffness passes too.
            bool valid = CADSession.ValidatePositiveDoubleInput(txtStiffness.Text);
            cmdApply.Enabled &= valid;
            cmdOK.Enabled &= valid;
        }

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing) {
            if (disposing && (components != null)) {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code
        private void InitializeComponent() {
            this.cmdCancel = new System.Windows.Forms.Button();
            this.cmdApply = new System.Windows.Forms.Button();
            this.cmdOK = new System.Windows.Forms.Button();
            this.chkEnableActiveJointInput = new System.Windows.Forms.CheckBox();
            this.txtStiffness = new System.Windows.Forms.TextBox();
            this.txtFreeLength = new System.Windows.Forms.TextBox();
            this.lblFreeLength = new System.Windows.Forms.Label();
            this.label4 = new System.Windows.Forms.Label();
            this.lblValueUnit = new System.Windows.Forms.Label();
            this.lblOffsetUnit = new System.Windows.Forms.Label();
            this.SuspendLayout();
            // 
            // cmdCancel
            // 
            this.cmdCancel.Location = new System.Drawing.Point(120, 146);
            this.cmdCancel.Name = "cmdCancel";
            this.cmdCancel.Size = new System.Drawing.Size(50, 23);
            this.cmdCancel.TabIndex = 5;
            this.cmdCancel.Text = "Cancel";
            this.cmdCancel.UseVisualStyleBackColor = true;
            this.cmdCancel.Click += new System.EventHandler(this.cmdCancel_Click);
            // 
            // cmdApply
            // 
            this.cmdApply.Location = new System.Drawing.Point(8, 146);
            this.cmdApply.Name = "cmdApply";
            this.cmdApply.Size = new System.Drawing.Size(50, 23);
            this.cmdApply.TabIndex = 3;
            this.cmdApply.Text = "Apply";
            this.cmdApply.UseVisualStyleBackColor = true;
            this.cmdApply.Click += new System.EventHandler(this.cmdApply_Click);
            // 
            // cmdOK
            // 
            this.cmdOK.Location = new System.Drawing.Point(64, 146);
            this.cmdOK.Name = "cmdOK";
            this.cmdOK.Size = new System.Drawing.Size(50, 23);
            this.cmdOK.TabIndex = 4;
            this.cmdOK.Text = "OK";
            this.cmdOK.UseVisualStyleBackColor = true;
            this.cmdOK.Click += new System.EventHandler(this.cmdOK_Click);
            // 
            // chkEnableActiveJointInput
            // 
            this.chkEnableActiveJointInput.AutoSize = true;
            this.chkEnableActiveJointInput.Location = new System.Drawing.Point(10, 6);
            this.chkEnableActiveJointInput.Name = "chkEnableActiveJointInput";
            this.chkEnableActiveJointInput.Size = new System.Drawing.Size(108, 17);
            this.chkEnableActiveJointInput.TabIndex = 0;
            this.chkEnableActiveJointInput.Text = "Enable JointInput";
            this.chkEnableActiveJointInput.UseVisualStyleBackColor = true;
            this.chkEnableActiveJointInput.CheckedChanged += new System.EventHandler(this.chkEnableActiveJointInput_CheckedChanged);
            // 
            // txtStiffness
            // 
            this.txtStiffness.Location = new System.Drawing.Point(76, 61);
            this.txtStiffness.Name = "txtStiffness";
            this.txtStiffness.Size = new System.Drawing.Size(55, 20);
            this.txtStiffness.TabIndex = 1;
            this.txtStiffness.TextChanged += new System.EventHandler(this.txtStiffness_TextChanged);
            // 
            // txtFreeLength
            // 
            this.txtFreeLength.BackColor = System.Drawing.SystemColors.Window;
            this.txtFreeLength.Location = new System.Drawing.Point(76, 87);
            this.txtFreeLength.Name = "txtFreeLength";
            this.txtFreeLength.Size = new System.Drawing.Size(55, 20);
            this.txtFreeLength.TabIndex = 2;
            this.txtFreeLength.TextChanged += new System.EventHandler(this.txtFreeLength_TextChanged);
            // 
            // lblFreeLength
            // 
            this.lblFreeLength.AutoSize = true;
            this.lblFreeLength.Location = new System.Drawing.Point(8, 90);
            this.lblFreeLength.Name = "lblFreeLength";
            this.lblFreeLength.Size = new System.Drawing.Size(67, 13);
            this.lblFreeLength.TabIndex = 25;
            this.lblFreeLength.Text = "Free Length:";
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.Location = new System.Drawing.Point(8, 64);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(50, 13);
            this.label4.TabIndex = 26;
            this.label4.Text = "Stiffness:";
            // 
            // lblValueUnit
            // 
            this.lblValueUnit.AutoSize = true;
            this.lblValueUnit.Location = new System.Drawing.Point(134, 64);
            this.lblValueUnit.Name = "lblValueUnit";
            this.lblValueUnit.Size = new System.Drawing.Size(24, 13);
            this.lblValueUnit.TabIndex = 27;
            this.lblValueUnit.Text = "unit";
            // 
            // lblOffsetUnit
            // 
            this.lblOffsetUnit.AutoSize = true;
            this.lblOffsetUnit.Location = new System.Drawing.Point(134, 90);
            this.lblOffsetUnit.Name = "lblOffsetUnit";
            this.lblOffsetUnit.Size = new System.Drawing.Size(24, 13);
            this.lblOffsetUnit.TabIndex = 27;
            this.lblOffsetUnit.Text = "unit";
            // 
            // SetSpringControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.WhiteSmoke;
            this.Controls.Add(this.lblOffsetUnit);
            this.Controls.Add(this.lblValueUnit);
            this.Controls.Add(this.txtStiffness);
            this.Controls.Add(this.txtFreeLength);
            this.Controls.Add(this.lblFreeLength);
            this.Controls.Add(this.label4);
            this.Controls.Add(this.cmdCancel);
            this.Controls.Add(this.cmdApply);
            this.Controls.Add(this.cmdOK);
            this.Controls.Add(this.chkEnableActiveJointInput);
            this.Name = "SetSpringControl";
            this.Size = new System.Drawing.Size(180, 184);
            this.ResumeLayout(false);
            this.PerformLayout();

        }
        #endregion
    }
}
