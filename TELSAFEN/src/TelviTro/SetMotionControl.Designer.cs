using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;
using System.Drawing;
using TELSAFEN;
using BriveTor;

namespace TelviTro
{
    public class SetMotionControl : UserControl
    {
        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.TabControl tabControl;
        private System.Windows.Forms.TabPage tabConstant;
        private System.Windows.Forms.TabPage tabPeriodic;
        private System.Windows.Forms.TabPage tabEquation;
        private System.Windows.Forms.TextBox txtAmplitude;
        private System.Windows.Forms.Label label6;
        private System.Windows.Forms.TextBox txtFrequency;
        private System.Windows.Forms.TextBox txtOffset;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.Label label8;
        private System.Windows.Forms.TextBox txtConstantValue;
        private System.Windows.Forms.TextBox txtEquation;
        private System.Windows.Forms.CheckBox chkEnableActiveJointInput;
        private System.Windows.Forms.Button cmdCancel;
        private System.Windows.Forms.Button cmdOK;
        private System.Windows.Forms.Button cmdApply;
        private System.Windows.Forms.Label lblValueUnit;
        private System.Windows.Forms.Label lblOffsetUnit;
        private System.Windows.Forms.Label lblFrequencyUnit;
        private System.Windows.Forms.Label lblAmplitudeUnit;
        private System.Windows.Forms.ComboBox cmbEquation;
        private System.Windows.Forms.ToolTip toolTip1;
        private System.Windows.Forms.Button cmdEquationHelp;
        private System.Windows.Forms.TabPage tabPage1;
        private System.Windows.Forms.Button cmdShowInputGrapher;
        private System.Windows.Forms.RadioButton radEquationRelative;
        private System.Windows.Forms.RadioButton radEquationAbsolute;
        private System.Windows.Forms.RadioButton radInputGrapherRelative;
        private System.Windows.Forms.RadioButton radInputGrapherAbsolute;
        #region Commonly used instance variable

        private JointMotion jointInput;
        private JointInputValueType activeJointInputValueType;
        private JointInputEquationType jointInputEquationType;
        private SetJointInputCmdDlg parentJointInputCmdDlg;
        private EquationHelpForm equationHelpForm;
        private InputGraphClass inputGraph;

        #endregion
        #region Overrides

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

        #endregion

        #region UI constructor

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(SetMotionControl));
            this.tabControl = new System.Windows.Forms.TabControl();
            this.tabConstant = new System.Windows.Forms.TabPage();
            this.lblValueUnit = new System.Windows.Forms.Label();
            this.label8 = new System.Windows.Forms.Label();
            this.txtConstantValue = new System.Windows.Forms.TextBox();
            this.tabPeriodic = new System.Windows.Forms.TabPage();
            this.lblOffsetUnit = new System.Windows.Forms.Label();
            this.lblFrequencyUnit = new System.Windows.Forms.Label();
            this.lblAmplitudeUnit = new System.Windows.Forms.Label();
            this.txtAmplitude = new System.Windows.Forms.TextBox();
            this.label6 = new System.Windows.Forms.Label();
            this.txtFrequency = new System.Windows.Forms.TextBox();
            this.txtOffset = new System.Windows.Forms.TextBox();
            this.label1 = new System.Windows.Forms.Label();
            this.label4 = new System.Windows.Forms.Label();
            this.tabEquation = new System.Windows.Forms.TabPage();
            this.radEquationRelative = new System.Windows.Forms.RadioButton();
            this.radEquationAbsolute = new System.Windows.Forms.RadioButton();
            this.cmdEquationHelp = new System.Windows.Forms.Button();
            this.cmbEquation = new System.Windows.Forms.ComboBox();
            this.txtEquation = new System.Windows.Forms.TextBox();
            this.chkEnableActiveJointInput = new System.Windows.Forms.CheckBox();
            this.cmdCancel = new System.Windows.Forms.Button();
            this.cmdOK = new System.Windows.Forms.Button();
            this.cmdApply = new System.Windows.Forms.Button();
            this.toolTip1 = new System.Windows.Forms.ToolTip(this.components);
            this.tabPage1 = new System.Windows.Forms.TabPage();
            this.cmdShowInputGrapher = new System.Windows.Forms.Button();
            this.radInputGrapherAbsolute = new System.Windows.Forms.RadioButton();
            this.radInputGrapherRelative = new System.Windows.Forms.RadioButton();
            this.tabControl.SuspendLayout();
            this.tabConstant.SuspendLayout();
            this.tabPeriodic.SuspendLayout();
            this.tabEquation.SuspendLayout();
            this.tabPage1.SuspendLayout();
            this.SuspendLayout();
            // 
            // tabControl
            // 
            this.tabControl.Controls.Add(this.tabConstant);
            this.tabControl.Controls.Add(this.tabPeriodic);
            this.tabControl.Controls.Add(this.tabEquation);
            this.tabControl.Controls.Add(this.tabPage1);
            this.tabControl.Location = new System.Drawing.Point(1, 24);
            this.tabControl.Name = "tabControl";
            this.tabControl.SelectedIndex = 0;
            this.tabControl.Size = new System.Drawing.Size(218, 120);
            this.tabControl.TabIndex = 1;
            this.tabControl.SelectedIndexChanged += new System.EventHandler(tabControl_SelectedIndexChanged);
            // 
            // tabConstant
            // 
            this.tabConstant.Controls.Add(this.lblValueUnit);
            this.tabConstant.Controls.Add(this.label8);
            this.tabConstant.Controls.Add(this.txtConstantValue);
            this.tabConstant.Location = new System.Drawing.Point(4, 22);
            this.tabConstant.Name = "tabConstant";
            this.tabConstant.Padding = new System.Windows.Forms.Padding(3);
            this.tabConstant.Size = new System.Drawing.Size(210, 94);
            this.tabConstant.TabIndex = 0;
            this.tabConstant.Text = "Constant";
            this.tabConstant.UseVisualStyleBackColor = true;
            // 
            // lblValueUnit
            // 
            this.lblValueUnit.AutoSize = true;
            this.lblValueUnit.Location = new System.Drawing.Point(113, 40);
            this.lblValueUnit.Name = "lblValueUnit";
            this.lblValueUnit.Size = new System.Drawing.Size(24, 13);
            this.lblValueUnit.TabIndex = 17;
            this.lblValueUnit.Text = "unit";
            // 
            // label8
            // 
            this.label8.AutoSize = true;
            this.label8.Location = new System.Drawing.Point(14, 40);
            this.label8.Name = "label8";
            this.label8.Size = new System.Drawing.Size(37, 13);
            this.label8.TabIndex = 17;
            this.label8.Text = "Value:";
            // 
            // txtConstantValue
            // 
            this.txtConstantValue.Location = new System.Drawing.Point(53, 37);
            this.txtConstantValue.Name = "txtConstantValue";
            this.txtConstantValue.Size = new System.Drawing.Size(55, 20);
            this.txtConstantValue.TabIndex = 0;
            this.txtConstantValue.TextChanged += new System.EventHandler(this.txtConstantValue_TextChanged);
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
            this.tabPeriodic.Location = new System.Drawing.Point(4, 22);
            this.tabPeriodic.Name = "tabPeriodic";
            this.tabPeriodic.Padding = new System.Windows.Forms.Padding(3);
            this.tabPeriodic.Size = new System.Drawing.Size(210, 94);
            this.tabPeriodic.TabIndex = 1;
            this.tabPeriodic.Text = "Periodic";
            this.tabPeriodic.UseVisualStyleBackColor = true;
            // 
            // lblOffsetUnit
            // 
            this.lblOffsetUnit.AutoSize = true;
            this.lblOffsetUnit.Location = new System.Drawing.Point(128, 68);
            this.lblOffsetUnit.Name = "lblOffsetUnit";
            this.lblOffsetUnit.Size = new System.Drawing.Size(40, 13);
            this.lblOffsetUnit.TabIndex = 3;
            this.lblOffsetUnit.Text = "degree";
            // 
            // lblFrequencyUnit
            // 
            this.lblFrequencyUnit.AutoSize = true;
            this.lblFrequencyUnit.Location = new System.Drawing.Point(128, 42);
            this.lblFrequencyUnit.Name = "lblFrequencyUnit";
            this.lblFrequencyUnit.Size = new System.Drawing.Size(20, 13);
            this.lblFrequencyUnit.TabIndex = 24;
            this.lblFrequencyUnit.Text = "Hz";
            // 
            // lblAmplitudeUnit
            // 
            this.lblAmplitudeUnit.AutoSize = true;
            this.lblAmplitudeUnit.Location = new System.Drawing.Point(128, 16);
            this.lblAmplitudeUnit.Name = "lblAmplitudeUnit";
            this.lblAmplitudeUnit.Size = new System.Drawing.Size(24, 13);
            this.lblAmplitudeUnit.TabIndex = 24;
            this.lblAmplitudeUnit.Text = "unit";
            // 
            // txtAmplitude
            // 
            this.txtAmplitude.Location = new System.Drawing.Point(70, 13);
            this.txtAmplitude.Name = "txtAmplitude";
            this.txtAmplitude.Size = new System.Drawing.Size(55, 20);
            this.txtAmplitude.TabIndex = 0;
            this.txtAmplitude.TextChanged += new System.EventHandler(this.txtAmplitude_TextChanged);
            // 
            // label6
            // 
            this.label6.AutoSize = true;
            this.label6.Location = new System.Drawing.Point(5, 68);
            this.label6.Name = "label6";
            this.label6.Size = new System.Drawing.Size(65, 13);
            this.label6.TabIndex = 23;
            this.label6.Text = "Initial Offset:";
            // 
            // txtFrequency
            // 
            this.txtFrequency.BackColor = System.Drawing.SystemColors.Window;
            this.txtFrequency.Location = new System.Drawing.Point(70, 39);
            this.txtFrequency.Name = "txtFrequency";
            this.txtFrequency.Size = new System.Drawing.Size(55, 20);
            this.txtFrequency.TabIndex = 1;
            this.txtFrequency.TextChanged += new System.EventHandler(this.txtFrequency_TextChanged);
            // 
            // txtOffset
            // 
            this.txtOffset.Location = new System.Drawing.Point(70, 65);
            this.txtOffset.Name = "txtOffset";
            this.txtOffset.Size = new System.Drawing.Size(55, 20);
            this.txtOffset.TabIndex = 2;
            this.txtOffset.TextChanged += new System.EventHandler(this.txtOffset_TextChanged);
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(5, 42);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(60, 13);
            this.label1.TabIndex = 21;
            this.label1.Text = "Frequency:";
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.Location = new System.Drawing.Point(5, 16);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(56, 13);
            this.label4.TabIndex = 22;
            this.label4.Text = "Amplitude:";
            // 
            // tabEquation
            // 
            this.tabEquation.Controls.Add(this.radEquationRelative);
            this.tabEquation.Controls.Add(this.radEquationAbsolute);
            this.tabEquation.Controls.Add(this.cmdEquationHelp);
            this.tabEquation.Controls.Add(this.cmbEquation);
            this.tabEquation.Controls.Add(this.txtEquation);
            this.tabEquation.Location = new System.Drawing.Point(4, 22);
            this.tabEquation.Name = "tabEquation";
            this.tabEquation.Padding = new System.Windows.Forms.Padding(3);
            this.tabEquation.Size = new System.Drawing.Size(210, 94);
            this.tabEquation.TabIndex = 2;
            this.tabEquation.Text = "Equation";
            this.tabEquation.UseVisualStyleBackColor = true;
            // 
            // radEquationRelative
            // 
            this.radEquationRelative.AutoSize = true;
            this.radEquationRelative.Location = new System.Drawing.Point(109, 74);
            this.radEquationRelative.Name = "radEquationRelative";
            this.radEquationRelative.Size = new System.Drawing.Size(94, 17);
            this.radEquationRelative.TabIndex = 4;
            this.radEquationRelative.Text = "Relative Value";
            this.radEquationRelative.UseVisualStyleBackColor = true;
            this.radEquationRelative.CheckedChanged += new System.EventHandler(this.radEquationRelative_CheckedChanged);
            // 
            // radEquationAbsolute
            // 
            this.radEquationAbsolute.AutoSize = true;
            this.radEquationAbsolute.Checked = true;
            this.radEquationAbsolute.Location = new System.Drawing.Point(8, 74);
            this.radEquationAbsolute.Name = "radEquationAbsolute";
            this.radEquationAbsolute.Size = new System.Drawing.Size(96, 17);
            this.radEquationAbsolute.TabIndex = 3;
            this.radEquationAbsolute.TabStop = true;
            this.radEquationAbsolute.Text = "Absolute Value";
            this.radEquationAbsolute.UseVisualStyleBackColor = true;
            this.radEquationAbsolute.CheckedChanged += new System.EventHandler(this.radEquationAbsolute_CheckedChanged);
            // 
            // cmdEquationHelp
            // 
            this.cmdEquationHelp.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("cmdEquationHelp.BackgroundImage")));
            this.cmdEquationHelp.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Center;
            this.cmdEquationHelp.Location = new System.Drawing.Point(180, 7);
            this.cmdEquationHelp.Name = "cmdEquationHelp";
            this.cmdEquationHelp.Size = new System.Drawing.Size(24, 24);
            this.cmdEquationHelp.TabIndex = 2;
            this.cmdEquationHelp.UseVisualStyleBackColor = true;
            this.cmdEquationHelp.Click += new System.EventHandler(this.cmdEquationHelp_Click);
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
            this.cmbEquation.Location = new System.Drawing.Point(6, 7);
            this.cmbEquation.Name = "cmbEquation";
            this.cmbEquation.Size = new System.Drawing.Size(168, 21);
            this.cmbEquation.TabIndex = 1;
            this.cmbEquation.DropDownClosed += new System.EventHandler(this.cmbEquation_DropDownClosed);
            // 
            // txtEquation
            // 
            this.txtEquation.Location = new System.Drawing.Point(6, 34);
            this.txtEquation.Multiline = true;
            this.txtEquation.Name = "txtEquation";
            this.txtEquation.Size = new System.Drawing.Size(198, 36);
            this.txtEquation.TabIndex = 0;
            this.txtEquation.TextChanged += new System.EventHandler(this.txtEquation_TextChanged);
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
            // cmdCancel
            // 
            this.cmdCancel.Location = new System.Drawing.Point(141, 150);
            this.cmdCancel.Name = "cmdCancel";
            this.cmdCancel.Size = new System.Drawing.Size(50, 23);
            this.cmdCancel.TabIndex = 4;
            this.cmdCancel.Text = "Cancel";
            this.cmdCancel.UseVisualStyleBackColor = true;
            this.cmdCancel.Click += new System.EventHandler(this.cmdCancel_Click);
            // 
            // cmdOK
            // 
            this.cmdOK.Location = new System.Drawing.Point(85, 150);
            this.cmdOK.Name = "cmdOK";
            this.cmdOK.Size = new System.Drawing.Size(50, 23);
            this.cmdOK.TabIndex = 3;
            this.cmdOK.Text = "OK";
            this.cmdOK.UseVisualStyleBackColor = true;
            this.cmdOK.Click += new System.EventHandler(this.cmdOK_Click);
            // 
            // cmdApply
            // 
            this.cmdApply.Location = new System.Drawing.Point(29, 150);
            this.cmdApply.Name = "cmdApply";
            this.cmdApply.Size = new System.Drawing.Size(50, 23);
            this.cmdApply.TabIndex = 2;
            this.cmdApply.Text = "Apply";
            this.cmdApply.UseVisualStyleBackColor = true;
            this.cmdApply.Click += new System.EventHandler(this.cmdApply_Click);
            // 
            // toolTip1
            // 
            this.toolTip1.IsBalloon = true;
            this.toolTip1.ShowAlways = true;
            // 
            // tabPage1
            // 
            this.tabPage1.Controls.Add(this.radInputGrapherRelative);
            this.tabPage1.Controls.Add(this.radInputGrapherAbsolute);
            this.tabPage1.Controls.Add(this.cmdShowInputGrapher);
            this.tabPage1.Location = new System.Drawing.Point(4, 22);
            this.tabPage1.Name = "tabPage1";
            this.tabPage1.Padding = new System.Windows.Forms.Padding(3);
            this.tabPage1.Size = new System.Drawing.Size(210, 94);
            this.tabPage1.TabIndex = 3;
            this.tabPage1.Text = "Graph";
            this.tabPage1.UseVisualStyleBackColor = true;
            // 
            // cmdShowInputGrapher
            // 
            this.cmdShowInputGrapher.Location = new System.Drawing.Point(45, 21);
            this.cmdShowInputGrapher.Name = "cmdShowInputGrapher";
            this.cmdShowInputGrapher.Size = new System.Drawing.Size(121, 23);
            this.cmdShowInputGrapher.TabIndex = 0;
            this.cmdShowInputGrapher.Text = "Input Grapher";
            this.cmdShowInputGrapher.UseVisualStyleBackColor = true;
            this.cmdShowInputGrapher.Click += new System.EventHandler(this.cmdShowInputGrapher_Click);
            // 
            // radInputGrapherAbsolute
            // 
            this.radInputGrapherAbsolute.AutoSize = true;
            this.radInputGrapherAbsolute.Checked = true;
            this.radInputGrapherAbsolute.Location = new System.Drawing.Point(7, 56);
            this.radInputGrapherAbsolute.Name = "radInputGrapherAbsolute";
            this.radInputGrapherAbsolute.Size = new System.Drawing.Size(96, 17);
            this.radInputGrapherAbsolute.TabIndex = 1;
            this.radInputGrapherAbsolute.TabStop = true;
            this.radInputGrapherAbsolute.Text = "Absolute Value";
            this.radInputGrapherAbsolute.UseVisualStyleBackColor = true;
            this.radInputGrapherAbsolute.CheckedChanged += new System.EventHandler(this.radInputGrapherAbsolute_CheckedChanged);
            // 
            // radInputGrapherRelative
            // 
            this.radInputGrapherRelative.AutoSize = true;
            this.radInputGrapherRelative.Location = new System.Drawing.Point(108, 56);
            this.radInputGrapherRelative.Name = "radInputGrapherRelative";
            this.radInputGrapherRelative.Size = new System.Drawing.Size(94, 17);
            this.radInputGrapherRelative.TabIndex = 1;
            this.radInputGrapherRelative.Text = "Relative Value";
            this.radInputGrapherRelative.UseVisualStyleBackColor = true;
            this.radInputGrapherRelative.CheckedChanged += new System.EventHandler(this.radInputGrapherRelative_CheckedChanged);
            // 
            // SetMotionControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = Color.WhiteSmoke;
            this.Controls.Add(this.cmdCancel);
            this.Controls.Add(this.cmdApply);
            this.Controls.Add(this.cmdOK);
            this.Controls.Add(this.chkEnableActiveJointInput);
            this.Controls.Add(this.tabControl);
            this.Name = "SetMotionControl";
            this.Size = new System.Drawing.Size(220, 184);
            this.tabControl.ResumeLayout(false);
            this.tabConstant.ResumeLayout(false);
            this.tabConstant.PerformLayout();
            this.tabPeriodic.ResumeLayout(false);
            this.tabPeriodic.PerformLayout();
            this.tabEquation.ResumeLayout(false);
            this.tabEquation.PerformLayout();
            this.tabPage1.ResumeLayout(false);
            this.tabPage1.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();
        }
        
        /// <summary>
        /// Constructor for motion input view control
        /// </summary>
        /// <param name="_jointInput"></param>
        /// <param name="_parentJointInputCmdDlg"></param>
        public SetMotionControl(JointMotion _jointInput, SetJointInputCmdDlg _parentJointInputCmdDlg)
        {
            InitializeComponent();
            jointInput = _jointInput;
            parentJointInputCmdDlg = _parentJointInputCmdDlg;
            PopulateControl();
        }

        #endregion  

        #region Populate GUI panel

        /// <summary>
        /// Populate motion input panel. Accessible for private only.
        /// </summary>
        private void PopulateControl()
        {
            this.chkEnableActiveJointInput.Text = "Enable " + jointInput.Label;
            cmdApply.Enabled = false;
            cmdOK.Enabled = false;
            PopulateUnits();
            cmbEquation.SelectedIndex = 0;       
            if (jointInput.IsEnabled)
            {
                this.chkEnableActiveJointInput.Checked = true;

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

                        jointInputEquationType = jointInput.JointInputEquationType;
                        if (jointInput.IsEquationRelativeToCurrentValue)
                        {
                            radEquationRelative.Checked = true;
                        }
                        else
                        {
                            radEquationAbsolute.Checked = true;
                        }

                        PopulateEquationPanel();
                        break;

                    case JointInputValueType.InputGrapher:

                        inputGraph = jointInput.InputGraph;
                        tabControl.SelectedIndex = 3;
                        if (jointInput.InputGraph.IsEquationRelativeToCurrentValue)
                        {
                            radInputGrapherRelative.Checked = true;
                        }
                        else
                        {
                            radInputGrapherAbsolute.Checked = true;
                        }

                        break;

                }

                activeJointInputValueType = jointInput.JointInputValueType;

            }
            else
            {
                this.chkEnableActiveJointInput.Checked = false;              
                activeJointInputValueType = JointInputValueType.Constant;
                tabControl.SelectedIndex = 0;
            }

            equationHelpForm = new EquationHelpForm();

        }

        private void PopulateUnits()
        {
            if (jointInput is JointRotation)
            {
                lblValueUnit.Text = "degree/s";
                lblAmplitudeUnit.Text = "degree";
            }
            else
            {
                lblValueUnit.Text = "m/s";
                lblAmplitudeUnit.Text = "m";
            }                
        }

        #endregion

        #region Control events

        private void txtConstantValue_TextChanged(object sender, EventArgs e)
        {
            ValidateConstantValue();
        }

        private void ValidateConstantValue()
        {
            ValidateValue(txtConstantValue);
        }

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
            cmdApply.Enabled &= valid;
            cmdOK.Enabled &= valid;
        }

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

        private void tabControl_SelectedIndexChanged(object sender, EventArgs e)
        {
            ValidateAllFields();
        }

        private void ValidateAllFields()
        {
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
                    activeJointInputValueType =JointInputValueType.Equation;
                    ValidateEquation();
                    break;

                case 3:
                    activeJointInputValueType = JointInputValueType.InputGrapher;
                    ValidateInputGrapher();
                    break;
                
                default:
                    break;
            }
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

        private void ValidateInputGrapher()
        {
            if (inputGraph != null)
            {
                cmdApply.Enabled = true;
                cmdOK.Enabled = true;
            }
            else
            {
               cmdApply.Enabled = false;
                cmdOK.Enabled = false;
            }
        }

        private void txtEquation_TextChanged(object sender, EventArgs e)
        {
            ValidateEquation();
        }

        /// <summary>
        /// Checks the validity of the equation.
        /// </summary>
        /// <param name="_input"></param>
        /// <returns></returns>
        private bool CheckEquation(string _input)
        {
            return true;
        }

        #endregion

        #region Button events

        private void cmdCancel_Click(object sender, EventArgs e)
        {
            equationHelpForm.Close();
           parentJointInputCmdDlg.Close();
        }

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
                        jointInput.IsEquationRelativeToCurrentValue = radEquationRelative.Checked;
                        break;

                    case JointInputValueType.InputGrapher:

                        jointInput.InputGraph = inputGraph;
                        if (radInputGrapherRelative.Checked)
                        {
                            jointInput.InputGraph.IsEquationRelativeToCurrentValue = true;
                        }
                        else
                        {
                            jointInput.InputGraph.IsEquationRelativeToCurrentValue = false;
                        }
                        break;

                    default:
                        break;
                }

                jointInput.IsEnabled = true;
                jointInput.JointInputValueType = activeJointInputValueType;

            }
            else
            {
                jointInput.IsEnabled = false;
                jointInput.JointInputValueType = JointInputValueType.Constant;
                jointInputEquationType = JointInputEquationType.None;
               
            }
            
        }

        private void cmdOK_Click(object sender, EventArgs e)
        {
            SetActiveJointInput();
            equationHelpForm.Close();
            parentJointInputCmdDlg.Close();
        }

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

       
        private void cmbEquation_DropDownClosed(object sender, EventArgs e)
        {
            switch (cmbEquation.SelectedIndex)
            {
                case 0:
                    txtEquation.Text = "VEL*time";
                    jointInputEquationType = JointInputEquationType.Linear;
                    break;

                case 1:
                    txtEquation.Text = "VEL*time + ACC*time^2";
                    jointInputEquationType = JointInputEquationType.Quadratic;
                    break;

                case 2:
                    txtEquation.Text = "AMP*sin(VEL*time - PHASE)";
                    jointInputEquationType = JointInputEquationType.Harmonic;
                    break;

                case 3:
                    txtEquation.Text = "C*exp(time/TIMEC)";
                    jointInputEquationType = JointInputEquationType.Exponential;
                    break;

                case 4:
                    txtEquation.Text = "L1 + (L2 - L1)*((1/2) + (1/pi)*arctan(SLOPE*(time - T0)))";
                    jointInputEquationType = JointInputEquationType.SmoothStep;
                    break;

                case 5:
                    txtEquation.Text = "(H/pi)*(arctan(SLOPE*(time - T1)) - arctan(SLOPE*(time - T2)))";
                    jointInputEquationType = JointInputEquationType.SmoothSquareImpulse;
                    break;

                case 6:
                    txtEquation.Text = "((1/pi)*(arctan(1000*(time - T1)) - arctan(1000*(time - T2))))*(((H2 - H1)/(T2 - T1))*(time - T1) + H1)";
                    jointInputEquationType = JointInputEquationType.SmoothRampTopImpulse;
                    break;

                default:
                    break;
            }
        }

        private void PopulateEquationPanel()
        {
            switch (jointInputEquationType)
            {
                case JointInputEquationType.Linear:

                    cmbEquation.SelectedIndex = 0;
                    break;

                case JointInputEquationType.Quadratic:

                    cmbEquation.SelectedIndex = 1;
                    break;

                case JointInputEquationType.Harmonic:

                    cmbEquation.SelectedIndex = 2;
                    break;

                case JointInputEquationType.Exponential:

                    cmbEquation.SelectedIndex = 3;
                    break;

                case JointInputEquationType.SmoothStep:

                    cmbEquation.SelectedIndex = 4;
                    break;

                case JointInputEquationType.SmoothSquareImpulse:

                    cmbEquation.SelectedIndex = 5;
                    break;

                case JointInputEquationType.SmoothRampTopImpulse:

                    cmbEquation.SelectedIndex = 6;
                    break;

                case JointInputEquationType.Custom:

                    break;

                case JointInputEquationType.None:

                    cmbEquation.SelectedIndex = 0;
                    break;

                default:
                    break;
            }
        }
      
        private void cmdEquationHelp_Click(object sender, EventArgs e)
        {
            equationHelpForm.Show();
        }

        #endregion

        #region Input grapher

        private void cmdShowInputGrapher_Click(object sender, EventArgs e)
        {
            InputGrapherCmdDlg _inputGrapherCmdDlg = new InputGrapherCmdDlg(jointInput);
            if (_inputGrapherCmdDlg.ShowDialog(this) == DialogResult.OK)
            {
                List<PlotPoint> _plotPointsList = _inputGrapherCmdDlg.PlotPointsList;
                if (_plotPointsList.Count > 0)
                {
                    inputGraph = new InputGraphClass();
                    inputGraph.PlotPoints = _plotPointsList;
                    inputGraph.JointInput = jointInput;
                    inputGraph.IsCustomTrajectory = _inputGrapherCmdDlg.IsCustomTrajectory;
                }
            }

            ValidateAllFields();
        }


        #endregion

        private void radInputGrapherAbsolute_CheckedChanged(object sender, EventArgs e)
        {
            ValidateAllFields();
        }

        private void radInputGrapherRelative_CheckedChanged(object sender, EventArgs e)
        {
            ValidateAllFields();

        }

        private void radEquationAbsolute_CheckedChanged(object sender, EventArgs e)
        {
            ValidateAllFields();
        }

        private void radEquationRelative_CheckedChanged(object sender, EventArgs e)
        {
            ValidateAllFields();
        }     

    }
}
