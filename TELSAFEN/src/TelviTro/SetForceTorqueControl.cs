/*
 * Edits the force or torque input of one joint through a Constant, Periodic or Equation tab,
 * hosted inside a parent dialog. The constructor builds the controls and then loads the joint's
 * stored settings into the matching tab. Text and tab changes re-run validation, which colours the
 * boxes and enables or disables Apply and OK. Apply and OK then copy the fields of the tab
 * recorded in activeJointInputValueType back onto the joint. OK and Cancel close the parent
 * dialog.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using TELSAFEN;
using BriveTor;

namespace TelviTro
{
    /// <summary>
    /// Only a JointTorque gets N.m unit labels; any other JointForceTorque gets N.
    /// </summary>
    public class SetForceTorqueControl : UserControl
    {
        JointForceTorque jointInput;
        /// <summary>
        /// Kind of input the user has picked. It is set from the selected tab by ValidateAllFields
        /// and read by SetActiveJointInput to decide which boxes to parse.
        /// </summary>
        JointInputValueType activeJointInputValueType;
        /// <summary>
        /// Equation template picked in the combo box. It is written to the joint only when an
        /// Equation input is applied.
        /// </summary>
        JointInputEquationType jointInputEquationType;
        /// <summary>
        /// Dialog that hosts this control; OK and Cancel close it.
        /// </summary>
        SetJointInputCmdDlg parentJointInputCmdDlg;

        /// <summary>
        /// Created once in PopulateControl, so every help click shows the same form instance.
        /// </summary>
        EquationHelpForm equationHelpForm;

        private IContainer components;
        private Label lblOffsetUnit;
        private TabControl tabControl;
        private TabPage tabConstant;
        private Label lblValueUnit;
        private Label label8;
        private TextBox txtConstantValue;
        private TabPage tabPeriodic;
        private Label lblFrequencyUnit;
        private Label lblAmplitudeUnit;
        private TextBox txtAmplitude;
        private Label label6;
        private TextBox txtFrequency;
        private TextBox txtOffset;
        private Label label1;
        private Label label4;
        private TabPage tabEquation;
        private Button cmdCancel;
        private Button cmdOK;
        private CheckBox chkEnableActiveJointInput;
        private Button cmdApply;
        private Button cmdEquationHelp;
        private ComboBox cmbEquation;
        private TextBox txtEquation;

        /// <summary>
        /// InitializeComponent must run first because PopulateControl writes into the controls it
        /// creates and relies on the event handlers it wires.
        /// </summary>
        public SetForceTorqueControl(JointForceTorque _jointInput, SetJointInputCmdDlg _parentJointInputCmdDlg)
        {
            InitializeComponent();
            this.jointInput = _jointInput;

            this.parentJointInputCmdDlg = _parentJointInputCmdDlg;
            PopulateControl();
        }

        private void PopulateControl()
        {
            this.chkEnableActiveJointInput.Text = "Enable " +  jointInput.Label;
            // Both buttons start disabled. Filling a text box below fires its TextChanged handler,
            // which can enable them again if the stored value passes validation.
            cmdApply.Enabled = false;
            cmdOK.Enabled = false;
            PopulateUnits();
            // Setting SelectedIndex in code does not raise DropDownClosed, so this only selects
            // Linear and leaves txtEquation empty.
            this.cmbEquation.SelectedIndex = 0;

            if (jointInput.IsEnabled)
            {
                chkEnableActiveJointInput.Checked = true;
                // A move to tab 1 or 2 raises SelectedIndexChanged, which validates that tab and
                // records its kind. Tab 0 is already selected, so selecting it raises nothing.
                switch (jointInput.JointInputValueType)
                {
                    case JointInputValueType.Constant:
                        txtConstantValue.Text = jointInput.Value.ToString();
                        tabControl.SelectedIndex = 0;
                        break;
                    case JointInputValueType.Periodic:
                        txtAmplitude.Text = jointInput.Amplitude.ToString();
                        txtFrequency.Text = jointInput.Frequency.ToString();
                        txtOffset.Text = jointInput.Offset.ToString();
                        tabControl.SelectedIndex = 1;
                        break;
                    case JointInputValueType.Equation:
                        txtEquation.Text = jointInput.Equation;
                        tabControl.SelectedIndex = 2;
                        // Must be set before PopulateEquationPanel, which reads this field to pick
                        // the combo entry. The stored equation text stays in the box because no
                        // DropDownClosed fires.
                        jointInputEquationType = jointInput.JointInputEquationType;
                        PopulateEquationPanel();
                        break;
                    default:
                        break;
                }
                // Covers the Constant case, where no tab event ran to record the kind.
                activeJointInputValueType = jointInput.JointInputValueType;
            }
            else
            {
                chkEnableActiveJointInput.Checked = false;
                // A disabled joint opens on the Constant tab with its boxes empty.
                activeJointInputValueType = JointInputValueType.Constant;
                tabControl.SelectedIndex = 0;
            }

            equationHelpForm = new EquationHelpForm();
        }

        private void PopulateUnits()
        {
            // For example, a JointTorque shows "N.m" beside Value and Amplitude. A force shows
            // "N". The frequency and offset labels keep their designer text.
            if (jointInput is JointTorque)
            {
                this.lblValueUnit.Text = "N.m";
                this.lblAmplitudeUnit.Text = "N.m";
            }
            else
            {
                this.lblValueUnit.Text = "N";
                this.lblAmplitudeUnit.Text = "N";
            }
        }

        private void txtConstantValue_TextChanged(object sender, EventArgs e)
        {
            ValidateConstantValue();
        }

        private void ValidateConstantValue() 
        {
            ValidateValue(txtConstantValue);
        }

        /// <summary>
        /// All three periodic boxes route to the combined check, so editing one box re-checks the
        /// other two as well.
        /// </summary>
        private void txtAmplitude_TextChanged(object sender, EventArgs e)
        {
            ValidatePeriodicValues();
        }

        private void ValidateAmplitude()
        {
            ValidateValue(txtAmplitude);
        }

        private void txtFrequency_TextChanged(object sender, EventArgs e)
        {
            ValidatePeriodicValues();
        }

        private void ValidateFrequency()
        {
            ValidateValue(txtFrequency);
        }

        private void txtOffset_TextChanged(object sender, EventArgs e)
        {
            ValidatePeriodicValues();
        }

        private void ValidateOffset()
        {
            ValidateValue(txtOffset);
        }

        private void ValidatePeriodicValues()
        {
            ValidateAmplitude();
            ValidateFrequency();
            ValidateOffset();
            // Each call above sets the buttons from its own box; they stay enabled only if all three parse.
            bool valid = CADSession.ValidateDoubleInput(txtAmplitude.Text) && CADSession.ValidateDoubleInput(txtFrequency.Text);
            // Example: amplitude "abc", frequency "2", offset "0". The offset call leaves the
            // buttons enabled, but valid is false, so the AND disables them.
            cmdApply.Enabled &= valid;
            cmdOK.Enabled &= valid;
        }

        /// <summary>
        /// Each call sets the buttons from this box alone; ValidatePeriodicValues then keeps them
        /// enabled only if all its boxes parse.
        /// </summary>
        private void ValidateValue(TextBox _txtBox)
        {
            if (CADSession.ValidateDoubleInput(_txtBox.Text))
            {
                _txtBox.ForeColor = Color.Black;
                cmdApply.Enabled = true;
                cmdOK.Enabled = true;
            }
            else
            {
                _txtBox.ForeColor = Color.Red;
                cmdApply.Enabled = false;
                cmdOK.Enabled = false;
            }
        }

        /// <summary>
        /// Switching tabs records the new kind and re-validates only that tab's boxes. The buttons
        /// therefore reflect the visible fields only.
        /// </summary>
        private void tabControl_SelectedIndexChanged(object sender, EventArgs e)
        {
            ValidateAllFields();
        }

        private void ValidateAllFields()
        {
            // The indexes follow the order in which InitializeComponent adds the tab pages:
            // Constant, Periodic, Equation.
            switch (tabControl.SelectedIndex)
            {
                case 0:
                    activeJointInputValueType = JointInputValueType.Constant;
                    ValidateConstantValue();
                    break;
                case 1:
                    activeJointInputValueType = JointInputValueType.Periodic;
                    ValidatePeriodicValues();
                    break;
                case 2:
                    activeJointInputValueType = JointInputValueType.Equation;
                    ValidateEquation();
                    break;
                default:
                    break;
            }
        }

        private void txtEquation_TextChanged(object sender, EventArgs e)
        {
        }

        private void ValidateEquation()
        {
            if (CheckEquation(txtEquation.Text))
            {
                txtEquation.ForeColor = Color.Black;
                cmdApply.Enabled = true;
                cmdOK.Enabled = true;
            }
            else
            {
                txtEquation.ForeColor = Color.Red;
                cmdApply.Enabled = false;
                cmdOK.Enabled = false;
            }
        }

        private bool CheckEquation(String _input)
        {
            return true;
        }

        private void cmdCancel_Click(object sender, EventArgs e)
        {
            this.parentJointInputCmdDlg.Close();
        }

        /// <summary>
        /// Apply stays disabled after writing until a later validation enables it again. OK is left
        /// as it was.
        /// </summary>
        private void cmdApply_Click(object sender, EventArgs e)
        {
            SetActiveJointInput();
            cmdApply.Enabled = false;
        }

        private void SetActiveJointInput()
        {

            if (chkEnableActiveJointInput.Checked)
            {
                switch (activeJointInputValueType)
                {
                    case JointInputValueType.Constant:
                        jointInput.Value = Convert.ToDouble(txtConstantValue.Text.Trim());
                        // This resets only the control's field. The joint's own equation type is
                        // assigned only in the Equation case.
                        jointInputEquationType = JointInputEquationType.None;
                        break;
                    case JointInputValueType.Periodic:
                        jointInput.Amplitude = Convert.ToDouble(txtAmplitude.Text.Trim());
                        jointInput.Frequency = Convert.ToDouble(txtFrequency.Text.Trim());
                        jointInput.Offset = Convert.ToDouble(txtOffset.Text.Trim());
                        jointInputEquationType = JointInputEquationType.None;
                        break;
                    case JointInputValueType.Equation:
                        jointInput.Equation = txtEquation.Text.Trim();
                        jointInput.JointInputEquationType = jointInputEquationType; 
                        break;
                    default:
                        break;
                }
                // Enabled is set after the values, and the kind is recorded last from the active
                // tab.
                this.jointInput.IsEnabled = true;
                jointInput.JointInputValueType = activeJointInputValueType;
            }
            else
            {
                // Disabling resets the kind to Constant but leaves the joint's stored values in
                // place.
                this.jointInput.IsEnabled = false;
                jointInput.JointInputValueType = JointInputValueType.Constant;
                jointInputEquationType = JointInputEquationType.None;
            }
        }

        private void cmdOK_Click(object sender, EventArgs e)
        {
            SetActiveJointInput();
            this.parentJointInputCmdDlg.Close();
        }     

        /// <summary>
        /// Checking the box validates the current tab. Unchecking enables both buttons, because
        /// disabling the input needs no valid field.
        /// </summary>
        private void chkEnableActiveJointInput_CheckedChanged(object sender, EventArgs e)
        {
            if (chkEnableActiveJointInput.Checked)
            {
                ValidateAllFields();
            }
            else
            {
                cmdApply.Enabled = true;
                cmdOK.Enabled = true;
            }
        }

        /// <summary>
        /// DropDownClosed fires whenever the list closes, even with no new choice, so the template
        /// replaces any edited text in txtEquation. Example: index 2 writes the sine template and
        /// Harmonic. An index of -1 changes nothing.
        /// </summary>
        private void cmbEquation_DropDownClosed(object sender, EventArgs e)
        {
            switch (cmbEquation.SelectedIndex)
            {
                case 0:
                    this.txtEquation.Text = "VEL*time";
                    jointInputEquationType = JointInputEquationType.Linear;
                    break;
                case 1:
                    this.txtEquation.Text = "VEL*time + ACC*time^2";
                    this.jointInputEquationType = JointInputEquationType.Quadratic;
                    break;
                case 2:
                    this.txtEquation.Text = "AMP*sin(VEL*time - PHASE)";
                    this.jointInputEquationType = JointInputEquationType.Harmonic;
                    break;
                case 3:
                    this.txtEquation.Text = "C*exp(time/TIMEC)";
                    this.jointInputEquationType = JointInputEquationType.Exponential;
                    break;
                case 4:
                    this.txtEquation.Text = "L1 + (L2 - L1)*((1/2) + (1/pi)*arctan(SLOPE*(time - T0)))";
                    this.jointInputEquationType = JointInputEquationType.SmoothStep;
                    break;
                case 5:
                    this.txtEquation.Text = "(H/pi)*(arctan(SLOPE*(time - T1)) - arctan(SLOPE*(time - T2)))";
                    this.jointInputEquationType = JointInputEquationType.SmoothSquareImpulse;
                    break;
               case 6:
                    this.txtEquation.Text = "((1/pi)*(arctan(1000*(time - T1)) - arctan(1000*(time - T2))))*(((H2 - H1)/(T2 - T1))*(time - T1) + H1)";
                    this.jointInputEquationType = JointInputEquationType.SmoothRampTopImpulse;
                    break;
                default:
                    break;
            }
        }

        /// <summary>
        /// Inverse of the cmbEquation_DropDownClosed mapping, with None falling back to Linear
        /// (index 0). Reordering the combo items requires updating both switches and the AddRange
        /// list.
        /// </summary>
        private void PopulateEquationPanel()
        {
            switch (this.jointInputEquationType)
            {
                case JointInputEquationType.Linear:
                    this.cmbEquation.SelectedIndex = 0;
                    break;
                case JointInputEquationType.Quadratic:
                    this.cmbEquation.SelectedIndex = 1;
                    break;
                case JointInputEquationType.Harmonic:
                    this.cmbEquation.SelectedIndex = 2;
                    break;
                case JointInputEquationType.Exponential:
                    this.cmbEquation.SelectedIndex = 3;
                    break;
                case JointInputEquationType.SmoothStep:
                    this.cmbEquation.SelectedIndex = 4;
                    break;
                case JointInputEquationType.SmoothSquareImpulse:
                    this.cmbEquation.SelectedIndex = 5;
                    break;
                case JointInputEquationType.SmoothRampTopImpulse:
                    this.cmbEquation.SelectedIndex = 6;
                    break;
                case JointInputEquationType.None:
                    this.cmbEquation.SelectedIndex = 0;
                    break;
                default:
                    break;
            }

        }

        /// <summary>
        /// Show on the single shared instance created in PopulateControl.
        /// </summary>
        private void cmdEquationHelp_Click(object sender, EventArgs e)
        {
            equationHelpForm.Show();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Builds and lays out the controls and wires their events. The tab order here must match
        /// ValidateAllFields, and the cmbEquation item order must match the two equation switches.
        /// </summary>
        private void InitializeComponent()
        {
            ComponentResourceManager resources = new ComponentResourceManager(typeof(SetForceTorqueControl));
            this.lblOffsetUnit = new Label();
            this.tabControl = new TabControl();
            this.tabConstant = new TabPage();
            this.lblValueUnit = new Label();
            this.label8 = new Label();
            this.txtConstantValue = new TextBox();
            this.tabPeriodic = new TabPage();
            this.lblFrequencyUnit = new Label();
            this.lblAmplitudeUnit = new Label();
            this.txtAmplitude = new TextBox();
            this.label6 = new Label();
            this.txtFrequency = new TextBox();
            this.txtOffset = new TextBox();
            this.label1 = new Label();
            this.label4 = new Label();
            this.tabEquation = new TabPage();
            this.cmdEquationHelp = new Button();
            this.cmbEquation = new ComboBox();
            this.txtEquation = new TextBox();
            this.cmdCancel = new Button();
            this.cmdOK = new Button();
            this.chkEnableActiveJointInput = new CheckBox();
            this.cmdApply = new Button();
            this.tabControl.SuspendLayout();
            this.tabConstant.SuspendLayout();
            this.tabPeriodic.SuspendLayout();
            this.tabEquation.SuspendLayout();
            this.SuspendLayout();
            // 
            // lblOffsetUnit
            // 
            this.lblOffsetUnit.AutoSize = true;
            this.lblOffsetUnit.Location = new Point(128, 68);
            this.lblOffsetUnit.Name = "lblOffsetUnit";
            this.lblOffsetUnit.Size = new Size(40, 13);
            this.lblOffsetUnit.TabIndex = 3;
            this.lblOffsetUnit.Text = "degree";
            // 
            // tabControl
            // 
            this.tabControl.Controls.Add(this.tabConstant);
            this.tabControl.Controls.Add(this.tabPeriodic);
            this.tabControl.Controls.Add(this.tabEquation);
            this.tabControl.Location = new Point(0, 24);
            this.tabControl.Name = "tabControl";
            this.tabControl.SelectedIndex = 0;
            this.tabControl.Size = new Size(180, 120);
            this.tabControl.TabIndex = 6;
            this.tabControl.SelectedIndexChanged += new EventHandler(this.tabControl_SelectedIndexChanged);
            // 
            // tabConstant
            // 
            this.tabConstant.Controls.Add(this.lblValueUnit);
            this.tabConstant.Controls.Add(this.label8);
            this.tabConstant.Controls.Add(this.txtConstantValue);
            this.tabConstant.Location = new Point(4, 22);
            this.tabConstant.Name = "tabConstant";
            this.tabConstant.Padding = new Padding(3);
            this.tabConstant.Size = new Size(172, 94);
            this.tabConstant.TabIndex = 0;
            this.tabConstant.Text = "Constant";
            this.tabConstant.UseVisualStyleBackColor = true;
            // 
            // lblValueUnit
            // 
            this.lblValueUnit.AutoSize = true;
            this.lblValueUnit.Location = new Point(113, 40);
            this.lblValueUnit.Name = "lblValueUnit";
            this.lblValueUnit.Size = new Size(24, 13);
            this.lblValueUnit.TabIndex = 17;
            this.lblValueUnit.Text = "unit";
            // 
            // label8
            // 
            this.label8.AutoSize = true;
            this.label8.Location = new Point(14, 40);
            this.label8.Name = "label8";
            this.label8.Size = new Size(37, 13);
            this.label8.TabIndex = 17;
            this.label8.Text = "Value:";
            // 
            // txtConstantValue
            // 
            this.txtConstantValue.Location = new Point(53, 37);
            this.txtConstantValue.Name = "txtConstantValue";
            this.txtConstantValue.Size = new Size(55, 20);
            this.txtConstantValue.TabIndex = 0;
            this.txtConstantValue.TextChanged += new EventHandler(this.txtConstantValue_TextChanged);
            // 
            // tabPeriodic
            // 
            this.tabPeriodic.Controls.Add(this.lblOffsetUnit);
            this.tabPeriodic.Controls.Add(this.lblFrequencyUnit);
            this.tabPeriodic.Controls.Add(this.lblAmplitudeUnit);
            this.tabPeriodic.Controls.Add(this.txtAmplitude);
            this.tabPeriodic.Controls.Add(this.label6);
            this.tabPeriodic.Controls.Add(this.txtFrequency);
            this.tabPeriodic.Controls.Add(this.txtOffset);
            this.tabPeriodic.Controls.Add(this.label1);
            this.tabPeriodic.Controls.Add(this.label4);
            this.tabPeriodic.Location = new Point(4, 22);
            this.tabPeriodic.Name = "tabPeriodic";
            this.tabPeriodic.Padding = new Padding(3);
            this.tabPeriodic.Size = new Size(172, 94);
            this.tabPeriodic.TabIndex = 1;
            this.tabPeriodic.Text = "Periodic";
            this.tabPeriodic.UseVisualStyleBackColor = true;
            // 
            // lblFrequencyUnit
            // 
            this.lblFrequencyUnit.AutoSize = true;
            this.lblFrequencyUnit.Location = new Point(128, 42);
            this.lblFrequencyUnit.Name = "lblFrequencyUnit";
            this.lblFrequencyUnit.Size = new Size(20, 13);
            this.lblFrequencyUnit.TabIndex = 24;
            this.lblFrequencyUnit.Text = "Hz";
            // 
            // lblAmplitudeUnit
            // 
            this.lblAmplitudeUnit.AutoSize = true;
            this.lblAmplitudeUnit.Location = new Point(128, 16);
            this.lblAmplitudeUnit.Name = "lblAmplitudeUnit";
            this.lblAmplitudeUnit.Size = new Size(24, 13);
            this.lblAmplitudeUnit.TabIndex = 24;
            this.lblAmplitudeUnit.Text = "unit";
            // 
            // txtAmplitude
            // 
            this.txtAmplitude.Location = new Point(70, 13);
            this.txtAmplitude.Name = "txtAmplitude";
            this.txtAmplitude.Size = new Size(55, 20);
            this.txtAmplitude.TabIndex = 0;
            this.txtAmplitude.TextChanged += new EventHandler(this.txtAmplitude_TextChanged);
            // 
            // label6
            // 
            this.label6.AutoSize = true;
            this.label6.Location = new Point(5, 68);
            this.label6.Name = "label6";
            this.label6.Size = new Size(65, 13);
            this.label6.TabIndex = 23;
            this.label6.Text = "Initial Offset:";
            // 
            // txtFrequency
            // 
            this.txtFrequency.BackColor = SystemColors.Window;
            this.txtFrequency.Location = new Point(70, 39);
            this.txtFrequency.Name = "txtFrequency";
            this.txtFrequency.Size = new Size(55, 20);
            this.txtFrequency.TabIndex = 1;
            this.txtFrequency.TextChanged += new EventHandler(this.txtFrequency_TextChanged);
            // 
            // txtOffset
            // 
            this.txtOffset.Location = new Point(70, 65);
            this.txtOffset.Name = "txtOffset";
            this.txtOffset.Size = new Size(55, 20);
            this.txtOffset.TabIndex = 2;
            this.txtOffset.TextChanged += new EventHandler(this.txtOffset_TextChanged);
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new Point(5, 42);
            this.label1.Name = "label1";
            this.label1.Size = new Size(60, 13);
            this.label1.TabIndex = 21;
            this.label1.Text = "Frequency:";
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.Location = new Point(5, 16);
            this.label4.Name = "label4";
            this.label4.Size = new Size(56, 13);
            this.label4.TabIndex = 22;
            this.label4.Text = "Amplitude:";
            // 
            // tabEquation
            // 
            this.tabEquation.Controls.Add(this.cmdEquationHelp);
            this.tabEquation.Controls.Add(this.cmbEquation);
            this.tabEquation.Controls.Add(this.txtEquation);
            this.tabEquation.Location = new Point(4, 22);
            this.tabEquation.Name = "tabEquation";
            this.tabEquation.Padding = new Padding(3);
            this.tabEquation.Size = new Size(172, 94);
            this.tabEquation.TabIndex = 2;
            this.tabEquation.Text = "Equation";
            this.tabEquation.UseVisualStyleBackColor = true;
            // 
            // cmdEquationHelp
            // 
            this.cmdEquationHelp.BackgroundImage = ((Image)(resources.GetObject("cmdEquationHelp.BackgroundImage")));
            this.cmdEquationHelp.BackgroundImageLayout = ImageLayout.Center;
            this.cmdEquationHelp.Location = new Point(143, 6);
            this.cmdEquationHelp.Name = "cmdEquationHelp";
            this.cmdEquationHelp.Size = new Size(24, 24);
            this.cmdEquationHelp.TabIndex = 5;
            this.cmdEquationHelp.UseVisualStyleBackColor = true;
            this.cmdEquationHelp.Click += new EventHandler(this.cmdEquationHelp_Click);
            // 
            // cmbEquation
            // 
            this.cmbEquation.FormattingEnabled = true;
            this.cmbEquation.Items.AddRange(new object[] {
            "Linear",
            "Quadratic",
            "Harmonic",
            "Exponential",
            "SmoothStep",
            "SmoothSquareImpulse",
            "SmoothRampTopImpulse"});
            this.cmbEquation.Location = new Point(6, 7);
            this.cmbEquation.Name = "cmbEquation";
            this.cmbEquation.Size = new Size(135, 21);
            this.cmbEquation.TabIndex = 4;
            this.cmbEquation.DropDownClosed += new EventHandler(this.cmbEquation_DropDownClosed);
            // 
            // txtEquation
            // 
            this.txtEquation.Location = new Point(6, 34);
            this.txtEquation.Multiline = true;
            this.txtEquation.Name = "txtEquation";
            this.txtEquation.Size = new Size(160, 54);
            this.txtEquation.TabIndex = 3;
            this.txtEquation.TextChanged += new EventHandler(this.txtEquation_TextChanged);
            // 
            // cmdCancel
            // 
            this.cmdCancel.Location = new Point(120, 147);
            this.cmdCancel.Name = "cmdCancel";
            this.cmdCancel.Size = new Size(50, 23);
            this.cmdCancel.TabIndex = 9;
            this.cmdCancel.Text = "Cancel";
            this.cmdCancel.UseVisualStyleBackColor = true;
            this.cmdCancel.Click += new EventHandler(this.cmdCancel_Click);
            // 
            // cmdOK
            // 
            this.cmdOK.Location = new Point(64, 147);
            this.cmdOK.Name = "cmdOK";
            this.cmdOK.Size = new Size(50, 23);
            this.cmdOK.TabIndex = 8;
            this.cmdOK.Text = "OK";
            this.cmdOK.UseVisualStyleBackColor = true;
            this.cmdOK.Click += new EventHandler(this.cmdOK_Click);
            // 
            // chkEnableActiveJointInput
            // 
            this.chkEnableActiveJointInput.AutoSize = true;
            this.chkEnableActiveJointInput.Location = new Point(10, 6);
            this.chkEnableActiveJointInput.Name = "chkEnableActiveJointInput";
            this.chkEnableActiveJointInput.Size = new Size(108, 17);
            this.chkEnableActiveJointInput.TabIndex = 5;
            this.chkEnableActiveJointInput.Text = "Enable JointInput";
            this.chkEnableActiveJointInput.UseVisualStyleBackColor = true;
            this.chkEnableActiveJointInput.CheckedChanged += new EventHandler(this.chkEnableActiveJointInput_CheckedChanged);
            // 
            // cmdApply
            // 
            this.cmdApply.Location = new Point(8, 147);
            this.cmdApply.Name = "cmdApply";
            this.cmdApply.Size = new Size(50, 23);
            this.cmdApply.TabIndex = 7;
            this.cmdApply.Text = "Apply";
            this.cmdApply.UseVisualStyleBackColor = true;
            this.cmdApply.Click += new EventHandler(this.cmdApply_Click);
            // 
            // SetForceTorqueControl
            // 
            this.AutoScaleDimensions = new SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.BackColor = Color.WhiteSmoke;
            this.Controls.Add(this.tabControl);
            this.Controls.Add(this.cmdCancel);
            this.Controls.Add(this.cmdOK);
            this.Controls.Add(this.chkEnableActiveJointInput);
            this.Controls.Add(this.cmdApply);
            this.Name = "SetForceTorqueControl";
            this.Size = new Size(180, 184);
            this.tabControl.ResumeLayout(false);
            this.tabConstant.ResumeLayout(false);
            this.tabConstant.PerformLayout();
            this.tabPeriodic.ResumeLayout(false);
            this.tabPeriodic.PerformLayout();
            this.tabEquation.ResumeLayout(false);
            this.tabEquation.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
