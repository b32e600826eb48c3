/*
 * Shows a small tool window for editing the inputs of a single joint. It builds one editor control
 * per input kind that the joint's type supports, and makes the matching toolbar buttons visible.
 * Only one editor at a time is placed in the right-hand panel. The constructor order matters: the
 * designer setup creates all buttons hidden, PopulateJointInputControls reveals the supported
 * buttons and builds their editors, and ShowEnabledJointInput picks which editor to show first.
 * Clicking a button swaps in that editor. Closing the window hands the joint to the global motion
 * panel.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.ComponentModel;

using TELSAFEN;
using ARMWrapper;

namespace TelviTro
{
    /// <summary>
    /// A cylindrical joint gets eight editors (rotary and translatory), while a revolute joint gets
    /// four (rotary only). For any other joint type, no buttons become visible and the panel stays
    /// empty.
    /// </summary>
    public class SetJointInputCmdDlg : Form
    {
        private IContainer components = null;
        private ToolStrip toolStrip1;
        private ToolStripButton cmdRotation;
        private ToolStripButton cmdTorque;
        private ToolStripButton cmdRotarySpring;
        private ToolStripButton cmdRotaryDamper;
        private ToolStripButton cmdTranslation;
        private ToolStripButton cmdForce;
        private ToolStripButton cmdLinearDamper;
        private Panel panelJointInput;
        private ToolStripButton cmdLinearSpring;

        /// <summary>
        /// The joint being edited. It is read while building and choosing editors, and it is passed
        /// on again when the form closes.
        /// </summary>
        private CADJoint cadJoint;

        // rotation control data
        private SetMotionControl rotationControl;
        // torque control data
        private SetForceTorqueControl torqueControl;
        // rotation spring control
        private SetSpringControl rotarySpringControl;
        // rotationDamper control
        private SetDamperControl rotaryDamperControl;
        // translation control data
        private SetMotionControl translationControl;
        // force control data
        private SetForceTorqueControl forceControl;
        // translation spring data
        private SetSpringControl linearSpringControl;
        // translation damper data
        private SetDamperControl linearDamperControl;

        // Constructor
        public SetJointInputCmdDlg(CADJoint _cadJoint)
        {
            // This must run first, because the buttons and panel it creates are touched by the two
            // calls below.
            InitializeComponent();

            cadJoint = _cadJoint;

            // Populating must come before showing: the Show methods add the editor fields to the
            // panel, and those fields are still null until this call assigns them.
            PopulateJointInputControls();
            ShowEnabledJointInput();
        }

        /// <summary>
        /// Releases the designer's component container along with the form itself.
        /// </summary>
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
        /// All eight buttons start hidden. The toolbar is docked left at 26 pixels wide, and the
        /// panel fills the remaining 220 by 184 client area.
        /// </summary>
        private void InitializeComponent()
        {
            ComponentResourceManager resources = new ComponentResourceManager(typeof(SetJointInputCmdDlg));
            this.toolStrip1 = new ToolStrip();
            this.cmdRotation = new ToolStripButton();
            this.cmdTorque = new ToolStripButton();
            this.cmdRotarySpring = new ToolStripButton();
            this.cmdRotaryDamper = new ToolStripButton();
            this.cmdTranslation = new ToolStripButton();
            this.cmdForce = new ToolStripButton();
            this.cmdLinearSpring = new ToolStripButton();
            this.cmdLinearDamper = new ToolStripButton();
            this.panelJointInput = new Panel();
            this.toolStrip1.SuspendLayout();
            this.SuspendLayout();
            // 
            // toolStrip1
            // 
            this.toolStrip1.BackColor = Color.WhiteSmoke;
            this.toolStrip1.Dock = DockStyle.Left;
            this.toolStrip1.GripStyle = ToolStripGripStyle.Hidden;
            this.toolStrip1.Items.AddRange(new ToolStripItem[] {
                this.cmdRotation,
                this.cmdTorque,
                this.cmdRotarySpring,
                this.cmdRotaryDamper,
                this.cmdTranslation,
                this.cmdForce,
                this.cmdLinearSpring,
                this.cmdLinearDamper});
            this.toolStrip1.Location = new Point(0, 0);
            this.toolStrip1.Name = "toolStrip1";
            this.toolStrip1.RenderMode = ToolStripRenderMode.System;
            this.toolStrip1.Size = new Size(26, 184);
            this.toolStrip1.TabIndex = 1;
            this.toolStrip1.Text = "toolStrip1";
            // 
            // cmdRotation
            // 
            this.cmdRotation.CheckOnClick = true;
            this.cmdRotation.DisplayStyle = ToolStripItemDisplayStyle.Image;
            this.cmdRotation.Image = ((Image)(resources.GetObject("cmdRotation.Image")));
            this.cmdRotation.ImageTransparentColor = Color.Magenta;
            this.cmdRotation.Name = "cmdRotation";
            this.cmdRotation.Size = new Size(21, 20);
            this.cmdRotation.Text = "Rotation";
            this.cmdRotation.Visible = false;
            this.cmdRotation.Click += new EventHandler(this.cmdRotation_Click);
            // 
            // cmdTorque
            // 
            this.cmdTorque.CheckOnClick = true;
            this.cmdTorque.DisplayStyle = ToolStripItemDisplayStyle.Image;
            this.cmdTorque.Image = ((Image)(resources.GetObject("cmdTorque.Image")));
            this.cmdTorque.ImageTransparentColor = Color.Magenta;
            this.cmdTorque.Name = "cmdTorque";
            this.cmdTorque.Size = new Size(21, 20);
            this.cmdTorque.Text = "Torque";
            this.cmdTorque.Visible = false;
            this.cmdTorque.Click += new EventHandler(this.cmdTorque_Click);
            // 
            // cmdRotarySpring
            // 
            this.cmdRotarySpring.CheckOnClick = true;
            this.cmdRotarySpring.DisplayStyle = ToolStripItemDisplayStyle.Image;
            this.cmdRotarySpring.Image = ((Image)(resources.GetObject("cmdRotarySpring.Image")));
            this.cmdRotarySpring.ImageTransparentColor = Color.Magenta;
            this.cmdRotarySpring.Name = "cmdRotarySpring";
            this.cmdRotarySpring.Size = new Size(21, 20);
            this.cmdRotarySpring.Text = "Rotary Spring";
            this.cmdRotarySpring.Visible = false;
            this.cmdRotarySpring.Click += new EventHandler(this.cmdRotarySpring_Click);
            // 
            // cmdRotaryDamper
            // 
            this.cmdRotaryDamper.CheckOnClick = true;
            this.cmdRotaryDamper.DisplayStyle = ToolStripItemDisplayStyle.Image;
            this.cmdRotaryDamper.Image = ((Image)(resources.GetObject("cmdRotaryDamper.Image")));
            this.cmdRotaryDamper.ImageTransparentColor = Color.Magenta;
            this.cmdRotaryDamper.Name = "cmdRotaryDamper";
            this.cmdRotaryDamper.Size = new Size(21, 20);
            this.cmdRotaryDamper.Text = "Rotary Damper";
            this.cmdRotaryDamper.Visible = false;
            this.cmdRotaryDamper.Click += new EventHandler(this.cmdRotaryDamper_Click);
            // 
            // cmdTranslation
            // 
            this.cmdTranslation.CheckOnClick = true;
            this.cmdTranslation.DisplayStyle = ToolStripItemDisplayStyle.Image;
            this.cmdTranslation.Image = ((Image)(resources.GetObject("cmdTranslation.Image")));
            this.cmdTranslation.ImageTransparentColor = Color.Magenta;
            this.cmdTranslation.Name = "cmdTranslation";
            this.cmdTranslation.Size = new Size(21, 20);
            this.cmdTranslation.Text = "Translation";
            this.cmdTranslation.Visible = false;
            this.cmdTranslation.Click += new EventHandler(this.cmdTranslation_Click);
            // 
            // cmdForce
            // 
            this.cmdForce.CheckOnClick = true;
            this.cmdForce.DisplayStyle = ToolStripItemDisplayStyle.Image;
            this.cmdForce.Image = ((Image)(resources.GetObject("cmdForce.Image")));
            this.cmdForce.ImageTransparentColor = Color.Magenta;
            this.cmdForce.Name = "cmdForce";
            this.cmdForce.Size = new Size(21, 20);
            this.cmdForce.Text = "Force";
            this.cmdForce.Visible = false;
            this.cmdForce.Click += new EventHandler(this.cmdForce_Click);
            // 
            // cmdLinearSpring
            // 
            this.cmdLinearSpring.DisplayStyle = ToolStripItemDisplayStyle.Image;
            this.cmdLinearSpring.Image = ((Image)(resources.GetObject("cmdLinearSpring.Image")));
            this.cmdLinearSpring.ImageTransparentColor = Color.Magenta;
            this.cmdLinearSpring.Name = "cmdLinearSpring";
            this.cmdLinearSpring.Size = new Size(21, 20);
            this.cmdLinearSpring.Text = "Linear Spring";
            this.cmdLinearSpring.Visible = false;
            this.cmdLinearSpring.Click += new EventHandler(this.cmdLinearSpring_Click);
            // 
            // cmdLinearDamper
            // 
            this.cmdLinearDamper.CheckOnClick = true;
            this.cmdLinearDamper.DisplayStyle = ToolStripItemDisplayStyle.Image;
            this.cmdLinearDamper.Image = ((Image)(resources.GetObject("cmdLinearDamper.Image")));
            this.cmdLinearDamper.ImageTransparentColor = Color.Magenta;
            this.cmdLinearDamper.Name = "cmdLinearDamper";
            this.cmdLinearDamper.Size = new Size(21, 20);
            this.cmdLinearDamper.Text = "LinearDamper";
            this.cmdLinearDamper.Visible = false;
            this.cmdLinearDamper.Click += new EventHandler(this.cmdLinearDamper_Click);
            // 
            // panelJointInput
            // 
            this.panelJointInput.BackColor = Color.White;
            this.panelJointInput.Dock = DockStyle.Fill;
            this.panelJointInput.Location = new Point(26, 0);
            this.panelJointInput.Name = "panelJointInput";
            this.panelJointInput.Size = new Size(220, 184);
            this.panelJointInput.TabIndex = 2;
            // 
            // SetJointInputCmdDlg
            // 
            this.AutoScaleDimensions = new SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.ClientSize = new Size(246, 184);
            this.Controls.Add(this.panelJointInput);
            this.Controls.Add(this.toolStrip1);
            this.FormBorderStyle = FormBorderStyle.FixedToolWindow;
            this.MaximizeBox = false;
            this.Name = "SetJointInputCmdDlg";
            this.Text = " Joint Input";
            this.FormClosing += new FormClosingEventHandler(this.SetJointInputCmdDlg_FormClosing);
            this.toolStrip1.ResumeLayout(false);
            this.toolStrip1.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();
        }
        #endregion

        #region SHOW JOINT INPUTS	
        /// <summary>
        /// The cylindrical test runs first, so a cylindrical joint always takes the eight-input
        /// path even if it would also pass the revolute test. A joint of neither type shows
        /// nothing.
        /// </summary>
        private void ShowEnabledJointInput()
        {
            if (cadJoint is CADCylindricalJoint)
                ShowEnabledJointInput((CADCylindricalJoint)cadJoint);
            else if (cadJoint is CADRevoluteJoint)
                ShowEnabledJointInput((CADRevoluteJoint)cadJoint);
        }

        /// <summary>
        /// The first enabled input in this fixed order wins, and rotation is the fallback when none
        /// is enabled. For example, if both torque and rotary spring are enabled, the torque editor
        /// is shown.
        /// </summary>
        private void ShowEnabledJointInput(CADRevoluteJoint _revJoint)
        {
            if (_revJoint.JointRotation.IsEnabled)
                ShowRotationControl();
            else if (_revJoint.JointTorque.IsEnabled)
                ShowTorqueControl();
            else if (_revJoint.JointRotarySpring.IsEnabled)
                ShowRotarySpringControl();
            else if (_revJoint.JointRotaryDamper.IsEnabled)
                ShowRotaryDamperControl();
            else
                ShowRotationControl();
        }

        /// <summary>
        /// Rotary inputs are checked before translatory ones, using the same first-match rule. For
        /// example, if only the linear spring is enabled, seven checks fail and the linear spring
        /// editor is shown. If nothing is enabled, rotation is shown.
        /// </summary>
        private void ShowEnabledJointInput(CADCylindricalJoint _cylJoint)
        {
            if (_cylJoint.JointRotation.IsEnabled)
                ShowRotationControl();
            else if (_cylJoint.JointTorque.IsEnabled)
                ShowTorqueControl();
            else if (_cylJoint.JointRotarySpring.IsEnabled)
                ShowRotarySpringControl();
            else if (_cylJoint.JointRotaryDamper.IsEnabled)
                ShowRotaryDamperControl();
            else if (_cylJoint.JointTranslation.IsEnabled)
                ShowTranslationControl();
            else if (_cylJoint.JointForce.IsEnabled)
                ShowForceControl();
            else if (_cylJoint.JointLinearSpring.IsEnabled)
                ShowLinearSpringControl();
            else if (_cylJoint.JointLinearDamper.IsEnabled)
                ShowLinearDamperControl();
            else
                ShowRotationControl();
        }
        #endregion


        #region INITIALIZE CONTROLS
        /// <summary>
        /// Creates the editor objects once per dialog. Later switching only re-adds these same
        /// instances to the panel, so values typed into an editor stay in it while another editor
        /// is shown.
        /// </summary>
        private void PopulateJointInputControls()
        {
            if (cadJoint is CADCylindricalJoint)
            {
                InitializeRotaryControls((CADCylindricalJoint)cadJoint);
                InitializeTranslatoryControls((CADCylindricalJoint)cadJoint);
            }
            else if (cadJoint is CADRevoluteJoint)
                InitializeRotaryControls((CADRevoluteJoint)cadJoint);
        }

        /// <summary>
        /// Each editor receives the joint's matching input object together with this dialog.
        /// </summary>
        private void InitializeRotaryControls(CADRevoluteJoint _revJoint)
        {
            cmdRotation.Visible = true;
            cmdTorque.Visible = true;
            cmdRotarySpring.Visible = true;
            cmdRotaryDamper.Visible = true;

            rotationControl = new SetMotionControl(_revJoint.JointRotation, this);
            torqueControl = new SetForceTorqueControl(_revJoint.JointTorque, this);
            rotarySpringControl = new SetSpringControl(_revJoint.JointRotarySpring, this);
            rotaryDamperControl = new SetDamperControl(_revJoint.JointRotaryDamper, this);
        }

        /// <summary>
        /// Same as the revolute version, but reads the rotary inputs from the cylindrical joint.
        /// </summary>
        private void InitializeRotaryControls(CADCylindricalJoint _cylJoint)
        {
            cmdRotation.Visible = true;
            cmdTorque.Visible = true;
            cmdRotarySpring.Visible = true;
            cmdRotaryDamper.Visible = true;

            rotationControl = new SetMotionControl(_cylJoint.JointRotation, this);
            torqueControl = new SetForceTorqueControl(_cylJoint.JointTorque, this);
            rotarySpringControl = new SetSpringControl(_cylJoint.JointRotarySpring, this);
            rotaryDamperControl = new SetDamperControl(_cylJoint.JointRotaryDamper, this);
        }

        /// <summary>
        /// Only cylindrical joints reach this method. It fills the four translatory editor fields,
        /// which stay null for revolute joints.
        /// </summary>
        private void InitializeTranslatoryControls(CADCylindricalJoint _cylJoint)
        {
            cmdTranslation.Visible = true;
            cmdForce.Visible = true;
            cmdLinearSpring.Visible = true;
            cmdLinearDamper.Visible = true;

            translationControl = new SetMotionControl(_cylJoint.JointTranslation, this);
            forceControl = new SetForceTorqueControl(_cylJoint.JointForce, this);
            linearSpringControl = new SetSpringControl(_cylJoint.JointLinearSpring, this);
            linearDamperControl = new SetDamperControl(_cylJoint.JointLinearDamper, this);
        }
        #endregion


        #region SHOW/HIDE JOINT INPUT
        /// <summary>
        /// Every Show method follows the same steps: clear the panel and uncheck every button, then
        /// add one editor and check its button. This keeps exactly one editor in the panel and one
        /// button checked.
        /// </summary>
        private void ShowRotationControl()
        {
            ClearJointInputPanel();
            panelJointInput.Controls.Add(rotationControl);
            cmdRotation.Checked = true;
            rotationControl.Show();
        }

        private void ShowTorqueControl()
        {
            ClearJointInputPanel();
            panelJointInput.Controls.Add(torqueControl);
            cmdTorque.Checked = true;
            torqueControl.Show();
        }

        private void ShowRotarySpringControl()
        {
            ClearJointInputPanel();
            panelJointInput.Controls.Add(rotarySpringControl);
            cmdRotarySpring.Checked = true;
            rotarySpringControl.Show();
        }

        private void ShowRotaryDamperControl()
        {
            ClearJointInputPanel();
            panelJointInput.Controls.Add(rotaryDamperControl);
            cmdRotaryDamper.Checked = true;
            rotaryDamperControl.Show();
        }

        private void ShowTranslationControl()
        {
            ClearJointInputPanel();
            panelJointInput.Controls.Add(translationControl);
            cmdTranslation.Checked = true;
            translationControl.Show();
        }

        private void ShowForceControl()
        {
            ClearJointInputPanel();
            panelJointInput.Controls.Add(forceControl);
            cmdForce.Checked = true;
            forceControl.Show();
        }

        private void ShowLinearSpringControl()
        {
            ClearJointInputPanel();
            panelJointInput.Controls.Add(linearSpringControl);
            cmdLinearSpring.Checked = true;
            linearSpringControl.Show();
        }

        private void ShowLinearDamperControl()
        {
            ClearJointInputPanel();
            panelJointInput.Controls.Add(linearDamperControl);
            cmdLinearDamper.Checked = true;
            linearDamperControl.Show();
        }

        /// <summary>
        /// Removes the current editor from the panel and unchecks all eight buttons. The editors
        /// themselves stay referenced by their fields, so they can be shown again later.
        /// </summary>
        public void ClearJointInputPanel()
        {
            panelJointInput.Controls.Clear();
            cmdRotation.Checked = false;
            cmdTorque.Checked = false;
            cmdRotarySpring.Checked = false;
            cmdRotaryDamper.Checked = false;
            cmdTranslation.Checked = false;
            cmdForce.Checked = false;
            cmdLinearSpring.Checked = false;
            cmdLinearDamper.Checked = false;
        }
        #endregion


        #region COMMAND EVENT HANDLERS
        /// <summary>
        /// With CheckOnClick, clicking an already-checked button first unchecks it. The Show call
        /// then checks it again, so the current choice stays highlighted.
        /// </summary>
        private void cmdRotation_Click(object sender, EventArgs e)
        {
            ShowRotationControl();
        }

        private void cmdTorque_Click(object sender, EventArgs e)
        {
            ShowTorqueControl();
        }

        private void cmdRotarySpring_Click(object sender, EventArgs e)
        {
            ShowRotarySpringControl();
        }

        private void cmdRotaryDamper_Click(object sender, EventArgs e)
        {
            ShowRotaryDamperControl();
        }

        private void cmdTranslation_Click(object sender, EventArgs e)
        {
            ShowTranslationControl();
        }

        private void cmdForce_Click(object sender, EventArgs e)
        {
            ShowForceControl();
        }

        private void cmdLinearSpring_Click(object sender, EventArgs e)
        {
            ShowLinearSpringControl();
        }

        private void cmdLinearDamper_Click(object sender, EventArgs e)
        {
            ShowLinearDamperControl();
        }
        #endregion

        /// <summary>
        /// Runs on every close, however the window is dismissed, and passes the edited joint to the
        /// global motion panel's check-and-highlight call.
        /// </summary>
        private void SetJointInputCmdDlg_FormClosing(object sender, FormClosingEventArgs e)
        {
            TELSAFENGlobal.ARMotionPanel.CheckAndHighlightJointNode(cadJoint);
        }
    }
}
