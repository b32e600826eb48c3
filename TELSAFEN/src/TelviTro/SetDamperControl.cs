/*
 * Lets the user switch a damper joint input on or off and set its damping coefficient. The
 * constructor fills the controls from the JointDamper, and the unit label depends on whether it is
 * a rotary damper. Apply and OK start disabled and are then set by validation on each text or
 * checkbox change. The exception is unchecking, which always enables them so the input can be
 * turned off without a value. Apply and OK both write back through SetActiveJointInput; OK and
 * Cancel close the owning dialog.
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


    public class SetDamperControl : UserControl {
        private IContainer components;
        private TextBox txtDamping;
        private Label label4;
        private Button cmdCancel;
        private Button cmdApply;
        private Button cmdOK;
        private CheckBox chkEnableActiveJointInput;
        private Label lblValueUnit;

        private JointDamper jointInput;
        private SetJointInputCmdDlg parentJointInputCmdDlg;

        /// <summary>
        /// constructor
        /// </summary>
        public SetDamperControl(JointDamper _jointInput, SetJointInputCmdDlg _parentJointInputCmdDlg) {
            InitializeComponent();
            this.jointInput = _jointInput;
            this.parentJointInputCmdDlg = _parentJointInputCmdDlg;
            PopulateControl();
        }

        private void PopulateControl() {
            chkEnableActiveJointInput.Text = "Enable " + jointInput.Label;
            // Both buttons stay off until a change event validates the input, so OK cannot write
            // anything before then.
            cmdApply.Enabled = false;
            cmdOK.Enabled = false;

            PopulateUnits();

            if (jointInput.IsEnabled) {
                // Checking fires CheckedChanged, which validates the still-empty text and disables
                // the buttons. Setting the text then fires TextChanged, which validates the stored
                // value and enables them.
                chkEnableActiveJointInput.Checked = true;
                txtDamping.Text = jointInput.Value.ToString();
            }
            else {
                chkEnableActiveJointInput.Checked = false;
            }
        }

        private void PopulateUnits() {
            // Rotary dampers show an angular unit and all others a linear one; only the label
            // changes, not the value.
            if (jointInput is JointRotaryDamper) {
                lblValueUnit.Text = "N.m.s/rad";
            }
            else {
                lblValueUnit.Text = "N.s/m";
            }
        }

        private void txtDamping_TextChanged(object sender, EventArgs e) {
            ValidateDamping();
        }

        private void ValidateDamping() {
            if (CADSession.ValidatePositiveDoubleInput(txtDamping.Text)) {
                txtDamping.ForeColor = Color.Black;
                cmdApply.Enabled = true;
                cmdOK.Enabled = true;
            }
            else {
                txtDamping.ForeColor = Color.Red;
                cmdApply.Enabled = false;
                cmdOK.Enabled = false;
            }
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
            this.txtDamping = new System.Windows.Forms.TextBox();
            this.label4 = new System.Windows.Forms.Label();
            this.cmdCancel = new System.Windows.Forms.Button();
            this.cmdApply = new System.Windows.Forms.Button();
            this.cmdOK = new System.Windows.Forms.Button();
            this.chkEnableActiveJointInput = new System.Windows.Forms.CheckBox();
            this.lblValueUnit = new System.Windows.Forms.Label();
            this.SuspendLayout();
            // 
            // txtDamping
            // 
            this.txtDamping.Location = new System.Drawing.Point(15, 80);
            this.txtDamping.Name = "txtDamping";
            this.txtDamping.Size = new System.Drawing.Size(75, 20);
            this.txtDamping.TabIndex = 1;
            this.txtDamping.TextChanged += new System.EventHandler(this.txtDamping_TextChanged);
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.Location = new System.Drawing.Point(12, 64);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(105, 13);
            this.label4.TabIndex = 34;
            this.label4.Text = "Damping Coefficient:";
            // 
            // cmdCancel
            // 
            this.cmdCancel.Location = new System.Drawing.Point(120, 146);
            this.cmdCancel.Name = "cmdCancel";
            this.cmdCancel.Size = new System.Drawing.Size(50, 23);
            this.cmdCancel.TabIndex = 4;
            this.cmdCancel.Text = "Cancel";
            this.cmdCancel.UseVisualStyleBackColor = true;
            this.cmdCancel.Click += new System.EventHandler(this.cmdCancel_Click);
            // 
            // cmdApply
            // 
            this.cmdApply.Location = new System.Drawing.Point(8, 146);
            this.cmdApply.Name = "cmdApply";
            this.cmdApply.Size = new System.Drawing.Size(50, 23);
            this.cmdApply.TabIndex = 2;
            this.cmdApply.Text = "Apply";
            this.cmdApply.UseVisualStyleBackColor = true;
            this.cmdApply.Click += new System.EventHandler(this.cmdApply_Click);
            // 
            // cmdOK
            // 
            this.cmdOK.Location = new System.Drawing.Point(64, 146);
            this.cmdOK.Name = "cmdOK";
            this.cmdOK.Size = new System.Drawing.Size(50, 23);
            this.cmdOK.TabIndex = 3;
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
            // lblValueUnit
            // 
            this.lblValueUnit.AutoSize = true;
            this.lblValueUnit.Location = new System.Drawing.Point(90, 83);
            this.lblValueUnit.Name = "lblValueUnit";
            this.lblValueUnit.Size = new System.Drawing.Size(24, 13);
            this.lblValueUnit.TabIndex = 35;
            this.lblValueUnit.Text = "unit";
            // 
            // SetDamperControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.WhiteSmoke;
            this.Controls.Add(this.lblValueUnit);
            this.Controls.Add(this.txtDamping);
            this.Controls.Add(this.label4);
            this.Controls.Add(this.cmdCancel);
            this.Controls.Add(this.cmdApply);
            this.Controls.Add(this.cmdOK);
            this.Controls.Add(this.chkEnableActiveJointInput);
            this.Name = "SetDamperControl";
            this.Size = new System.Drawing.Size(180, 184);
            this.ResumeLayout(false);
            this.PerformLayout();

        }
        #endregion

        private void chkEnableActiveJointInput_CheckedChanged(object sender, EventArgs e) {
            if (chkEnableActiveJointInput.Checked) {
                ValidateDamping();
            }
            else {
                // Turning the input off needs no coefficient, so both buttons are enabled whatever
                // the text holds.
                cmdApply.Enabled = true;
                cmdOK.Enabled = true;
            }
        }

        private void cmdCancel_Click(object sender, EventArgs e) {
            parentJointInputCmdDlg.Close();
        }

        private void cmdOK_Click(object sender, EventArgs e) {
            SetActiveJointInput();
            parentJointInputCmdDlg.Close();
        }

        private void cmdApply_Click(object sender, EventArgs e) {
            SetActiveJointInput();
            // Apply stays off until the next edit validates again; OK stays enabled and the
            // control remains open.
            cmdApply.Enabled = false;
        }

        private void SetActiveJointInput() {
            if (chkEnableActiveJointInput.Checked) {
                // While the box is checked, the buttons are enabled only after the current text
                // has passed the positive check.
                jointInput.Value = Convert.ToDouble(txtDamping.Text.Trim());
                jointInput.IsEnabled = true;
            }
            else {
                // Disabling keeps the previously stored coefficient.
                jointInput.IsEnabled = false;
            }
        }
    }
}
