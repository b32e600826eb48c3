/*
 * Edits the mass, centre of mass, inertia tensor and initial linear and angular velocity of one
 * CADPart in a WinForms dialog. The constructor fills the text boxes from one of two sources on
 * the part's mass marker. In manual mode it uses the values already stored on the marker;
 * otherwise it uses the results of the marker's GetMassProperties. The Manual check box switches
 * between the two and makes the ten mass fields editable or read-only. Every text edit reruns the
 * full validation to enable or disable OK and recolours the edited box, and OK writes the fields
 * back to the part before closing.
 */
using System;
using System.Windows.Forms;
using System.Drawing;
using ARMWrapper;
using SpaceClaim.Api.V9;

namespace TELSAFEN
{
    public class SetMassPropertiesCmdDlg : Form
    {
        /// <summary>
        /// The part whose mass marker and initial velocities are shown and edited; it is read while
        /// filling the form and written only by cmdOK_Click. The parameterless constructor leaves
        /// it unassigned.
        /// </summary>
        private CADPart cadPart;
        /// <summary>
        /// Designer component container, disposed with the form in Dispose when it is not null.
        /// </summary>
        private System.ComponentModel.IContainer components;
        /// <summary>
        /// The numbered labels and the group boxes are static captions and unit text placed by
        /// InitializeComponent; code reads or wires only the text boxes, the check box and the
        /// buttons.
        /// </summary>
        private Label label1;
        private TextBox txtMass;
        private Label label2;
        private GroupBox groupBox1;
        private Label label8;
        private Label label6;
        private Label label3;
        private TextBox txtCGZ;
        private Label label7;
        private TextBox txtCGY;
        private Label label5;
        private TextBox txtCGX;
        private Label label4;
        private GroupBox groupBox2;
        private Label label21;
        private Label label30;
        private Label label27;
        private Label label24;
        private Label label18;
        private Label label15;
        private Label label20;
        private Label label29;
        private Label label26;
        private Label label23;
        private Label label17;
        private Label label11;
        private TextBox txtIzz;
        private TextBox txtIyz;
        private TextBox txtIxz;
        private TextBox txtIyy;
        private Label label28;
        private TextBox txtIxy;
        private Label label25;
        private Label label19;
        private Label label22;
        private Label label16;
        private TextBox txtIxx;
        private Label label14;
        private Button cmdOK;
        private Button cmdCancel;
        private CheckBox chkManual;
        private GroupBox groupBox3;
        private GroupBox groupBox4;
        private TextBox txtVelZ;
        private Label labelz;
        private TextBox txtVelY;
        private Label labely;
        private TextBox txtVelX;
        private Label label35;
        private Label label31;
        private Label label34;
        private Label label10;
        private GroupBox groupBox5;
        private TextBox txtOmegaZ;
        private Label label33;
        private TextBox txtOmegaY;
        private Label label36;
        private TextBox txtOmegaX;
        private Label label37;
        private Label label13;
        private Label label39;
        private Label label41;

        #region Constructor
        /// <summary>
        /// Designer-style constructor: builds the controls only, with no part attached and no
        /// values loaded, so every field starts empty.
        /// </summary>
        public SetMassPropertiesCmdDlg()
        {
            InitializeComponent();
        }

        /// <summary>
        /// InitializeComponent must run first so the controls exist, and cadPart must be set before
        /// PopulateData, which reads it. Filling the boxes raises their TextChanged handlers, so
        /// OK's enabled state and the box colours are already computed when the form is shown.
        /// </summary>
        public SetMassPropertiesCmdDlg(CADPart _cadPart)
        {
            this.InitializeComponent();
            this.cadPart = _cadPart;
            this.PopulateData();
        }
        #endregion

        /// <summary>
        /// In manual mode the stored values are shown; setting Checked also raises
        /// chkManual_CheckedChanged, which enables the fields a second time. Otherwise the check
        /// box keeps its default unchecked state, the mass fields become read-only and the marker's
        /// GetMassProperties results are shown. Velocities are filled last in both modes.
        /// </summary>
        private void PopulateData()
        {
            if (this.cadPart.CADMassMarker.ManualMassInertiaProperties)
            {
                this.chkManual.Checked = true;
                this.EnableTextFields(true);
                this.RetrieveDataFromMassMarker();
            }
            else
            {
                this.EnableTextFields(false);
                this.AutoExtractDataFromMassMarker();
            }
            this.PopulateInitialVelocity();
        }

        /// <summary>
        /// Turning Manual on keeps whatever is shown, so the automatic values become the starting
        /// point for editing. Turning it off discards edits by refilling the ten mass fields from
        /// GetMassProperties; the six velocity fields are untouched either way.
        /// </summary>
        private void chkManual_CheckedChanged(object sender, EventArgs e)
        {
            if (this.chkManual.Checked)
            {
                this.EnableTextFields(true);
            }
            else
            {
                this.EnableTextFields(false);
                this.AutoExtractDataFromMassMarker();
            }
        }

        private void AutoExtractDataFromMassMarker()
        {
            double _mass;
            ARMVector _cog;
            ARMInertiaTensor _inertia;
            this.cadPart.CADMassMarker.GetMassProperties(out _mass,out _cog,out _inertia);
            this.txtMass.Text = _mass.ToString();
            this.txtCGX.Text = _cog.X.ToString();
            this.txtCGY.Text = _cog.Y.ToString();
            this.txtCGZ.Text = _cog.Z.ToString();
            this.txtIxx.Text = _inertia.Ixx.ToString();
            this.txtIyy.Text = _inertia.Iyy.ToString();
            this.txtIzz.Text = _inertia.Izz.ToString();
            this.txtIxy.Text = _inertia.Ixy.ToString();
            this.txtIxz.Text = _inertia.Ixz.ToString();
            this.txtIyz.Text = _inertia.Iyz.ToString();
        }

        /// <summary>
        /// Shows the values kept on the marker itself, the ones cmdOK_Click writes in manual mode,
        /// so reopening the dialog shows what was last entered there.
        /// </summary>
        private void RetrieveDataFromMassMarker()
        {
            this.txtMass.Text = this.cadPart.CADMassMarker.Mass.ToString();
            this.txtCGX.Text = this.cadPart.CADMassMarker.CGVector.X.ToString();
            this.txtCGY.Text = this.cadPart.CADMassMarker.CGVector.Y.ToString();
            this.txtCGZ.Text = this.cadPart.CADMassMarker.CGVector.Z.ToString();
            this.txtIxx.Text = this.cadPart.CADMassMarker.InertiaTensor.Ixx.ToString();
            this.txtIyy.Text = this.cadPart.CADMassMarker.InertiaTensor.Iyy.ToString();
            this.txtIzz.Text = this.cadPart.CADMassMarker.InertiaTensor.Izz.ToString();
            this.txtIxy.Text = this.cadPart.CADMassMarker.InertiaTensor.Ixy.ToString();
            this.txtIxz.Text = this.cadPart.CADMassMarker.InertiaTensor.Ixz.ToString();
            this.txtIyz.Text = this.cadPart.CADMassMarker.InertiaTensor.Iyz.ToString();
        }

        /// <summary>
        /// Velocity and angular velocity stay editable in both modes, since EnableTextFields never
        /// touches these six boxes.
        /// </summary>
        private void PopulateInitialVelocity()
        {
            this.txtVelX.Text = this.cadPart.InitialVelocity.X.ToString();
            this.txtVelY.Text = this.cadPart.InitialVelocity.Y.ToString();
            this.txtVelZ.Text = this.cadPart.InitialVelocity.Z.ToString();
            this.txtOmegaX.Text = this.cadPart.InitialAngularVelocity.X.ToString();
            this.txtOmegaY.Text = this.cadPart.InitialAngularVelocity.Y.ToString();
            this.txtOmegaZ.Text = this.cadPart.InitialAngularVelocity.Z.ToString();
        }

        /// <summary>
        /// ReadOnly rather than Enabled is set, so the ten mass boxes stay selectable and their
        /// text still goes through ValidateAllTextBoxes even when it will not be saved.
        /// </summary>
        private void EnableTextFields( bool _enable )
        {
            bool _bReadonly = !_enable;
            this.txtMass.ReadOnly = _bReadonly;
            this.txtCGX.ReadOnly = _bReadonly;
            this.txtCGY.ReadOnly = _bReadonly;
            this.txtCGZ.ReadOnly = _bReadonly;
            this.txtIxx.ReadOnly = _bReadonly;
            this.txtIyy.ReadOnly = _bReadonly;
            this.txtIzz.ReadOnly = _bReadonly;
            this.txtIxy.ReadOnly = _bReadonly;
            this.txtIxz.ReadOnly = _bReadonly;
            this.txtIyz.ReadOnly = _bReadonly;
        }

        /// <summary>
        /// The Manual flag is saved first and saved in both modes. When it is off, the marker's
        /// mass, centre of mass and inertia are computed again from the design.
        /// </summary>
        private void cmdOK_Click(object sender, EventArgs e)
        {
            this.cadPart.CADMassMarker.ManualMassInertiaProperties = this.chkManual.Checked;
            if (this.chkManual.Checked)
            {
                this.cadPart.CADMassMarker.Mass = Convert.ToDouble(this.txtMass.Text);
                this.cadPart.CADMassMarker.CGVector.X = Convert.ToDouble(this.txtCGX.Text);
                this.cadPart.CADMassMarker.CGVector.Y = Convert.ToDouble(this.txtCGY.Text);
                this.cadPart.CADMassMarker.CGVector.Z = Convert.ToDouble(this.txtCGZ.Text);
                this.cadPart.CADMassMarker.InertiaTensor.Ixx = Convert.ToDouble(this.txtIxx.Text);
                this.cadPart.CADMassMarker.InertiaTensor.Iyy = Convert.ToDouble(this.txtIyy.Text);
                this.cadPart.CADMassMarker.InertiaTensor.Izz = Convert.ToDouble(this.txtIzz.Text);
                this.cadPart.CADMassMarker.InertiaTensor.Ixy = Convert.ToDouble(this.txtIxy.Text);
                this.cadPart.CADMassMarker.InertiaTensor.Iyz = Convert.ToDouble(this.txtIyz.Text);
                this.cadPart.CADMassMarker.InertiaTensor.Ixz = Convert.ToDouble(this.txtIxz.Text);
            }
            else
            {
                // The ten mass boxes are ignored in this branch; whatever they show is not written
                // to the marker.
                this.cadPart.CADMassMarker.PopulateCADItem();
            }
            // Velocities are written in both modes after the mass data, and Close runs only after
            // every conversion; if a conversion throws, the form stays open with the earlier
            // assignments already made.
            this.cadPart.InitialVelocity.X = Convert.ToDouble(this.txtVelX.Text);
            this.cadPart.InitialVelocity.Y = Convert.ToDouble(this.txtVelY.Text);
            this.cadPart.InitialVelocity.Z = Convert.ToDouble(this.txtVelZ.Text);
            this.cadPart.InitialAngularVelocity.X = Convert.ToDouble(this.txtOmegaX.Text);
            this.cadPart.InitialAngularVelocity.Y = Convert.ToDouble(this.txtOmegaY.Text);
            this.cadPart.InitialAngularVelocity.Z = Convert.ToDouble(this.txtOmegaZ.Text);
            this.Close();
        }

        /// <summary>
        /// Closes without writing anything back, so the part keeps the values it had before the
        /// dialog opened.
        /// </summary>
        private void cmdCancel_Click(object sender, EventArgs e)
        {
            this.Close();
        }

        /// <summary>
        /// Every field handler follows this pattern: it validates the whole form to set OK's state,
        /// then recolours only the changed box. Mass alone uses the positive check, matching the
        /// first test in ValidateAllTextBoxes.
        /// </summary>
        private void txtMass_TextChanged(object sender, EventArgs e)
        {
            if (this.ValidateAllTextBoxes())
            {
                this.cmdOK.Enabled = true;
            }
            else
            {
                this.cmdOK.Enabled = false;
            }
            this.ValidatePositiveDoubleInput(this.txtMass);
        }

        private void txtCGX_TextChanged(object sender, EventArgs e)
        {
            if (this.ValidateAllTextBoxes())
            {
                this.cmdOK.Enabled = true;
            }
            else
            {
                this.cmdOK.Enabled = false;
            }
            // Centre-of-mass coordinates use the general double check, not the positive one used
            // for mass.
            this.ValidateDoubleInput(this.txtCGX);
        }

        private void txtCGY_TextChanged(object sender, EventArgs e)
        {
            if (this.ValidateAllTextBoxes())
            {
                this.cmdOK.Enabled = true;
            }
            else
            {
                this.cmdOK.Enabled = false;
            }

            this.ValidateDoubleInput(this.txtCGY);
        }

        private void txtCGZ_TextChanged(object sender, EventArgs e)
        {
            if (this.ValidateAllTextBoxes())
            {
                this.cmdOK.Enabled = true;
            }
            else
            {
                this.cmdOK.Enabled = false;
            }
            this.ValidateDoubleInput(this.txtCGZ);
        }

        private void txtIxx_TextChanged(object sender, EventArgs e)
        {
            if (this.ValidateAllTextBoxes())
            {
                this.cmdOK.Enabled = true;
            }
            else
            {
                this.cmdOK.Enabled = false;
            }
            // Diagonal and off-diagonal tensor terms all use the same per-box check; nothing in
            // this form tests the tensor as a whole.
            this.ValidateDoubleInput(this.txtIxx);
        }

        private void txtIxy_TextChanged(object sender, EventArgs e)
        {
            if (this.ValidateAllTextBoxes())
            {
                this.cmdOK.Enabled = true;
            }
            else
            {
                this.cmdOK.Enabled = false;
            }
            this.ValidateDoubleInput(this.txtIxy);
        }

        private void txtIyy_TextChanged(object sender, EventArgs e)
        {
            if (this.ValidateAllTextBoxes())
            {
                this.cmdOK.Enabled = true;
            }
            else
            {
                this.cmdOK.Enabled = false;
            }
            this.ValidateDoubleInput(this.txtIyy);
        }

        private void txtIxz_TextChanged(object sender, EventArgs e)
        {
            if (this.ValidateAllTextBoxes())
            {
                this.cmdOK.Enabled = true;
            }
            else
            {
                this.cmdOK.Enabled = false;
            }
            this.ValidateDoubleInput(this.txtIxz);
        }

        private void txtIyz_TextChanged(object sender, EventArgs e)
        {
            if (this.ValidateAllTextBoxes())
            {
                this.cmdOK.Enabled = true;
            }
            else
            {
                this.cmdOK.Enabled = false;
            }
            this.ValidateDoubleInput(this.txtIyz);
        }

        private void txtIzz_TextChanged(object sender, EventArgs e)
        {
            if (this.ValidateAllTextBoxes())
            {
                this.cmdOK.Enabled = true;
            }
            else
            {
                this.cmdOK.Enabled = false;
            }
            this.ValidateDoubleInput(this.txtIzz);
        }

        private void txtVelX_TextChanged(object sender, EventArgs e)
        {
            if (this.ValidateAllTextBoxes())
            {
                this.cmdOK.Enabled = true;
            }
            else
            {
                this.cmdOK.Enabled = false;
            }
            // Linear velocity has an m/s caption, but the value is passed to the part exactly as
            // typed; this form does no unit conversion.
            this.ValidateDoubleInput(this.txtVelX);
        }

        private void txtVelY_TextChanged(object sender, EventArgs e)
        {
            if (this.ValidateAllTextBoxes())
            {
                this.cmdOK.Enabled = true;
            }
            else
            {
                this.cmdOK.Enabled = false;
            }
            this.ValidateDoubleInput(this.txtVelY);
        }

        private void txtVelZ_TextChanged(object sender, EventArgs e)
        {
            if (this.ValidateAllTextBoxes())
            {
                this.cmdOK.Enabled = true;
            }
            else
            {
                this.cmdOK.Enabled = false;
            }
            this.ValidateDoubleInput(this.txtVelZ);
        }

        private void txtOmegaX_TextChanged(object sender, EventArgs e)
        {
            if (this.ValidateAllTextBoxes())
            {
                this.cmdOK.Enabled = true;
            }
            else
            {
                this.cmdOK.Enabled = false;
            }
            // The angular velocity captions read deg/s, but the number is stored as typed; this
            // form does no conversion between degrees and radians.
            this.ValidateDoubleInput(this.txtOmegaX);
        }

        private void txtOmegaY_TextChanged(object sender, EventArgs e)
        {
            if (this.ValidateAllTextBoxes())
            {
                this.cmdOK.Enabled = true;
            }
            else
            {
                this.cmdOK.Enabled = false;
            }
            this.ValidateDoubleInput(this.txtOmegaY);
        }

        private void txtOmegaZ_TextChanged(object sender, EventArgs e)
        {
            if (this.ValidateAllTextBoxes())
            {
                this.cmdOK.Enabled = true;
            }
            else
            {
                this.cmdOK.Enabled = false;
            }
            this.ValidateDoubleInput(this.txtOmegaZ);
        }

        /// <summary>
        /// Black marks text that CADSession's positive check accepts and red marks text it rejects.
        /// The colour is only feedback; OK's state comes from ValidateAllTextBoxes.
        /// </summary>
        private void ValidatePositiveDoubleInput( TextBox _txtBox )
        {
            if (CADSession.ValidatePositiveDoubleInput(_txtBox.Text))
            {
                _txtBox.ForeColor = Color.Black;
            }
            else
            {
                _txtBox.ForeColor = Color.Red;
            }
        }

        /// <summary>
        /// Applies the same colouring with CADSession's general double check, used for every box
        /// except mass.
        /// </summary>
        private void ValidateDoubleInput( TextBox _txtBox )
        {
            if (CADSession.ValidateDoubleInput(_txtBox.Text))
            {
                _txtBox.ForeColor = Color.Black;
            }
            else
            {
                _txtBox.ForeColor = Color.Red;
            }
        }

        /// <summary>
        /// Checks all sixteen boxes: mass, three centre-of-mass coordinates, six tensor terms, and
        /// three linear and three angular velocity components. It stops at the first failure
        /// because &amp;&amp; short-circuits. Read-only boxes are checked too, so invalid automatic
        /// values also disable OK.
        /// </summary>
        private bool ValidateAllTextBoxes()
        {
            if (CADSession.ValidatePositiveDoubleInput(this.txtMass.Text) && CADSession.ValidateDoubleInput(this.txtCGX.Text) && CADSession.ValidateDoubleInput(this.txtCGY.Text) && CADSession.ValidateDoubleInput(this.txtCGZ.Text) && CADSession.ValidateDoubleInput(this.txtIxx.Text) && CADSession.ValidateDoubleInput(this.txtIyy.Text) && CADSession.ValidateDoubleInput(this.txtIzz.Text) && CADSession.ValidateDoubleInput(this.txtIxy.Text) && CADSession.ValidateDoubleInput(this.txtIxz.Text) && CADSession.ValidateDoubleInput(this.txtIyz.Text) && CADSession.ValidateDoubleInput(this.txtVelX.Text) && CADSession.ValidateDoubleInput(this.txtVelY.Text) && CADSession.ValidateDoubleInput(this.txtVelZ.Text) && CADSession.ValidateDoubleInput(this.txtOmegaX.Text) && CADSession.ValidateDoubleInput(this.txtOmegaY.Text) && CADSession.ValidateDoubleInput(this.txtOmegaZ.Text))
            {
                return true;
            }
            else
            {
                return false;
            }
        }

        /// <summary>
        /// Standard form disposal: the container is disposed only on an explicit Dispose, not from
        /// the finalizer, and the base class then disposes the child controls.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (this.components != null))
            {
                this.components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code
        /// <summary>
        /// Creates and lays out the controls while layout is suspended. The mass box, the check box
        /// and the centre-of-mass and inertia group boxes sit in one outer group, followed by
        /// groups for linear and angular velocity and then the OK and Cancel buttons. Each of the
        /// sixteen text boxes is wired here to its own TextChanged handler, as are the check box
        /// and both buttons. The small "2" labels beside each "Kg m" caption use a smaller font so
        /// they read as exponents.
        /// </summary>
        private void InitializeComponent()
        {
            this.label1 = new Label();
            this.txtMass = new TextBox();
            this.label2 = new Label();
            this.groupBox1 = new GroupBox();
            this.label8 = new Label();
            this.label6 = new Label();
            this.txtCGZ = new TextBox();
            this.label7 = new Label();
            this.txtCGY = new TextBox();
            this.txtCGX = new TextBox();
            this.label5 = new Label();
            this.label4 = new Label();
            this.label3 = new Label();
            this.groupBox2 = new GroupBox();
            this.label21 = new Label();
            this.label30 = new Label();
            this.label27 = new Label();
            this.label24 = new Label();
            this.label18 = new Label();
            this.label15 = new Label();
            this.label20 = new Label();
            this.label29 = new Label();
            this.label26 = new Label();
            this.label23 = new Label();
            this.label17 = new Label();
            this.label11 = new Label();
            this.txtIzz = new TextBox();
            this.txtIyz = new TextBox();
            this.txtIxz = new TextBox();
            this.txtIyy = new TextBox();
            this.label28 = new Label();
            this.txtIxy = new TextBox();
            this.label25 = new Label();
            this.label19 = new Label();
            this.label22 = new Label();
            this.label16 = new Label();
            this.txtIxx = new TextBox();
            this.label14 = new Label();
            this.cmdOK = new Button();
            this.cmdCancel = new Button();
            this.chkManual = new CheckBox();
            this.groupBox3 = new GroupBox();
            this.groupBox4 = new GroupBox();
            this.txtVelZ = new TextBox();
            this.labelz = new Label();
            this.txtVelY = new TextBox();
            this.labely = new Label();
            this.txtVelX = new TextBox();
            this.label35 = new Label();
            this.label31 = new Label();
            this.label34 = new Label();
            this.label10 = new Label();
            this.groupBox5 = new GroupBox();
            this.txtOmegaZ = new TextBox();
            this.label33 = new Label();
            this.txtOmegaY = new TextBox();
            this.label36 = new Label();
            this.txtOmegaX = new TextBox();
            this.label37 = new Label();
            this.label13 = new Label();
            this.label39 = new Label();
            this.label41 = new Label();
            this.groupBox1.SuspendLayout();
            this.groupBox2.SuspendLayout();
            this.groupBox3.SuspendLayout();
            this.groupBox4.SuspendLayout();
            this.groupBox5.SuspendLayout();
            this.SuspendLayout();
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new Point(146, 20);
            this.label1.Name = "label1";
            this.label1.Size = new Size(32, 13);
            this.label1.TabIndex = 2;
            this.label1.Text = "Mass";
            // 
            // txtMass
            // 
            this.txtMass.Location = new Point(180, 17);
            this.txtMass.Name = "txtMass";
            this.txtMass.Size = new Size(75, 20);
            this.txtMass.TabIndex = 1;
            this.txtMass.TextChanged += new EventHandler(this.txtMass_TextChanged);
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new Point(258, 20);
            this.label2.Name = "label2";
            this.label2.Size = new Size(20, 13);
            this.label2.TabIndex = 2;
            this.label2.Text = "Kg";
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.label8);
            this.groupBox1.Controls.Add(this.label6);
            this.groupBox1.Controls.Add(this.txtCGZ);
            this.groupBox1.Controls.Add(this.label7);
            this.groupBox1.Controls.Add(this.txtCGY);
            this.groupBox1.Controls.Add(this.txtCGX);
            this.groupBox1.Controls.Add(this.label5);
            this.groupBox1.Controls.Add(this.label4);
            this.groupBox1.Controls.Add(this.label3);
            this.groupBox1.Location = new Point(17, 49);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new Size(125, 151);
            this.groupBox1.TabIndex = 2;
            this.groupBox1.TabStop = false;
            this.groupBox1.Text = " Center of Mass ";
            // 
            // label8
            // 
            this.label8.AutoSize = true;
            this.label8.Location = new Point(6, 116);
            this.label8.Name = "label8";
            this.label8.Size = new Size(14, 13);
            this.label8.TabIndex = 2;
            this.label8.Text = "Z";
            // 
            // label6
            // 
            this.label6.AutoSize = true;
            this.label6.Location = new Point(6, 77);
            this.label6.Name = "label6";
            this.label6.Size = new Size(14, 13);
            this.label6.TabIndex = 2;
            this.label6.Text = "Y";
            // 
            // txtCGZ
            // 
            this.txtCGZ.Location = new Point(23, 113);
            this.txtCGZ.Name = "txtCGZ";
            this.txtCGZ.Size = new Size(75, 20);
            this.txtCGZ.TabIndex = 2;
            this.txtCGZ.TextChanged += new EventHandler(this.txtCGZ_TextChanged);
            // 
            // label7
            // 
            this.label7.AutoSize = true;
            this.label7.Location = new Point(101, 116);
            this.label7.Name = "label7";
            this.label7.Size = new Size(15, 13);
            this.label7.TabIndex = 2;
            this.label7.Text = "m";
            // 
            // txtCGY
            // 
            this.txtCGY.Location = new Point(23, 70);
            this.txtCGY.Name = "txtCGY";
            this.txtCGY.Size = new Size(75, 20);
            this.txtCGY.TabIndex = 1;
            this.txtCGY.TextChanged += new EventHandler(this.txtCGY_TextChanged);
            // 
            // txtCGX
            // 
            this.txtCGX.Location = new Point(23, 30);
            this.txtCGX.Name = "txtCGX";
            this.txtCGX.Size = new Size(75, 20);
            this.txtCGX.TabIndex = 0;
            this.txtCGX.TextChanged += new EventHandler(this.txtCGX_TextChanged);
            // 
            // label5
            // 
            this.label5.AutoSize = true;
            this.label5.Location = new Point(101, 73);
            this.label5.Name = "label5";
            this.label5.Size = new Size(15, 13);
            this.label5.TabIndex = 2;
            this.label5.Text = "m";
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.Location = new Point(101, 33);
            this.label4.Name = "label4";
            this.label4.Size = new Size(15, 13);
            this.label4.TabIndex = 2;
            this.label4.Text = "m";
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Location = new Point(6, 33);
            this.label3.Name = "label3";
            this.label3.Size = new Size(14, 13);
            this.label3.TabIndex = 2;
            this.label3.Text = "X";
            // 
            // groupBox2
            // 
            this.groupBox2.Controls.Add(this.label21);
            this.groupBox2.Controls.Add(this.label30);
            this.groupBox2.Controls.Add(this.label27);
            this.groupBox2.Controls.Add(this.label24);
            this.groupBox2.Controls.Add(this.label18);
            this.groupBox2.Controls.Add(this.label15);
            this.groupBox2.Controls.Add(this.label20);
            this.groupBox2.Controls.Add(this.label29);
            this.groupBox2.Controls.Add(this.label26);
            this.groupBox2.Controls.Add(this.label23);
            this.groupBox2.Controls.Add(this.label17);
            this.groupBox2.Controls.Add(this.label11);
            this.groupBox2.Controls.Add(this.txtIzz);
            this.groupBox2.Controls.Add(this.txtIyz);
            this.groupBox2.Controls.Add(this.txtIxz);
            this.groupBox2.Controls.Add(this.txtIyy);
            this.groupBox2.Controls.Add(this.label28);
            this.groupBox2.Controls.Add(this.txtIxy);
            this.groupBox2.Controls.Add(this.label25);
            this.groupBox2.Controls.Add(this.label19);
            this.groupBox2.Controls.Add(this.label22);
            this.groupBox2.Controls.Add(this.label16);
            this.groupBox2.Controls.Add(this.txtIxx);
            this.groupBox2.Controls.Add(this.label14);
            this.groupBox2.Location = new Point(148, 49);
            this.groupBox2.Name = "groupBox2";
            this.groupBox2.Size = new Size(300, 151);
            this.groupBox2.TabIndex = 3;
            this.groupBox2.TabStop = false;
            this.groupBox2.Text = "Inertia Tensor with Respect to Center of Mass";
            // 
            // label21
            // 
            this.label21.AutoSize = true;
            this.label21.Font = new Font("Microsoft Sans Serif", 6.75F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            this.label21.Location = new Point(277, 109);
            this.label21.Name = "label21";
            this.label21.Size = new Size(10, 12);
            this.label21.TabIndex = 4;
            this.label21.Text = "2";
            // 
            // label30
            // 
            this.label30.AutoSize = true;
            this.label30.Font = new Font("Microsoft Sans Serif", 6.75F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            this.label30.Location = new Point(134, 109);
            this.label30.Name = "label30";
            this.label30.Size = new Size(10, 12);
            this.label30.TabIndex = 4;
            this.label30.Text = "2";
            // 
            // label27
            // 
            this.label27.AutoSize = true;
            this.label27.Font = new Font("Microsoft Sans Serif", 6.75F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            this.label27.Location = new Point(277, 66);
            this.label27.Name = "label27";
            this.label27.Size = new Size(10, 12);
            this.label27.TabIndex = 4;
            this.label27.Text = "2";
            // 
            // label24
            // 
            this.label24.AutoSize = true;
            this.label24.Font = new Font("Microsoft Sans Serif", 6.75F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            this.label24.Location = new Point(134, 66);
            this.label24.Name = "label24";
            this.label24.Size = new Size(10, 12);
            this.label24.TabIndex = 4;
            this.label24.Text = "2";
            // 
            // label18
            // 
            this.label18.AutoSize = true;
            this.label18.Font = new Font("Microsoft Sans Serif", 6.75F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            this.label18.Location = new Point(277, 26);
            this.label18.Name = "label18";
            this.label18.Size = new Size(10, 12);
            this.label18.TabIndex = 4;
            this.label18.Text = "2";
            // 
            // label15
            // 
            this.label15.AutoSize = true;
            this.label15.Font = new Font("Microsoft Sans Serif", 6.75F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            this.label15.Location = new Point(134, 26);
            this.label15.Name = "label15";
            this.label15.Size = new Size(10, 12);
            this.label15.TabIndex = 4;
            this.label15.Text = "2";
            // 
            // label20
            // 
            this.label20.AutoSize = true;
            this.label20.Location = new Point(155, 116);
            this.label20.Name = "label20";
            this.label20.Size = new Size(20, 13);
            this.label20.TabIndex = 2;
            this.label20.Text = "Ixz";
            // 
            // label29
            // 
            this.label29.AutoSize = true;
            this.label29.Location = new Point(10, 116);
            this.label29.Name = "label29";
            this.label29.Size = new Size(20, 13);
            this.label29.TabIndex = 2;
            this.label29.Text = "Izz";
            // 
            // label26
            // 
            this.label26.AutoSize = true;
            this.label26.Location = new Point(155, 73);
            this.label26.Name = "label26";
            this.label26.Size = new Size(20, 13);
            this.label26.TabIndex = 2;
            this.label26.Text = "Iyz";
            // 
            // label23
            // 
            this.label23.AutoSize = true;
            this.label23.Location = new Point(10, 73);
            this.label23.Name = "label23";
            this.label23.Size = new Size(20, 13);
            this.label23.TabIndex = 2;
            this.label23.Text = "Iyy";
            // 
            // label17
            // 
            this.label17.AutoSize = true;
            this.label17.Location = new Point(155, 33);
            this.label17.Name = "label17";
            this.label17.Size = new Size(20, 13);
            this.label17.TabIndex = 2;
            this.label17.Text = "Ixy";
            // 
            // label11
            // 
            this.label11.AutoSize = true;
            this.label11.Location = new Point(10, 33);
            this.label11.Name = "label11";
            this.label11.Size = new Size(20, 13);
            this.label11.TabIndex = 2;
            this.label11.Text = "Ixx";
            // 
            // txtIzz
            // 
            this.txtIzz.Location = new Point(32, 113);
            this.txtIzz.Name = "txtIzz";
            this.txtIzz.Size = new Size(75, 20);
            this.txtIzz.TabIndex = 2;
            this.txtIzz.TextChanged += new EventHandler(this.txtIzz_TextChanged);
            // 
            // txtIyz
            // 
            this.txtIyz.Location = new Point(176, 70);
            this.txtIyz.Name = "txtIyz";
            this.txtIyz.Size = new Size(75, 20);
            this.txtIyz.TabIndex = 4;
            this.txtIyz.TextChanged += new EventHandler(this.txtIyz_TextChanged);
            // 
            // txtIxz
            // 
            this.txtIxz.Location = new Point(176, 113);
            this.txtIxz.Name = "txtIxz";
            this.txtIxz.Size = new Size(75, 20);
            this.txtIxz.TabIndex = 5;
            this.txtIxz.TextChanged += new EventHandler(this.txtIxz_TextChanged);
            // 
            // txtIyy
            // 
            this.txtIyy.Location = new Point(32, 70);
            this.txtIyy.Name = "txtIyy";
            this.txtIyy.Size = new Size(75, 20);
            this.txtIyy.TabIndex = 1;
            this.txtIyy.TextChanged += new EventHandler(this.txtIyy_TextChanged);
            // 
            // label28
            // 
            this.label28.AutoSize = true;
            this.label28.Location = new Point(110, 116);
            this.label28.Name = "label28";
            this.label28.Size = new Size(31, 13);
            this.label28.TabIndex = 2;
            this.label28.Text = "Kg m";
            // 
            // txtIxy
            // 
            this.txtIxy.Location = new Point(176, 30);
            this.txtIxy.Name = "txtIxy";
            this.txtIxy.Size = new Size(75, 20);
            this.txtIxy.TabIndex = 3;
            this.txtIxy.TextChanged += new EventHandler(this.txtIxy_TextChanged);
            // 
            // label25
            // 
            this.label25.AutoSize = true;
            this.label25.Location = new Point(253, 73);
            this.label25.Name = "label25";
            this.label25.Size = new Size(31, 13);
            this.label25.TabIndex = 2;
            this.label25.Text = "Kg m";
            // 
            // label19
            // 
            this.label19.AutoSize = true;
            this.label19.Location = new Point(253, 116);
            this.label19.Name = "label19";
            this.label19.Size = new Size(31, 13);
            this.label19.TabIndex = 2;
            this.label19.Text = "Kg m";
            // 
            // label22
            // 
            this.label22.AutoSize = true;
            this.label22.Location = new Point(110, 73);
            this.label22.Name = "label22";
            this.label22.Size = new Size(31, 13);
            this.label22.TabIndex = 2;
            this.label22.Text = "Kg m";
            // 
            // label16
            // 
            this.label16.AutoSize = true;
            this.label16.Location = new Point(253, 33);
            this.label16.Name = "label16";
            this.label16.Size = new Size(31, 13);
            this.label16.TabIndex = 2;
            this.label16.Text = "Kg m";
            // 
            // txtIxx
            // 
            this.txtIxx.Location = new Point(32, 30);
            this.txtIxx.Name = "txtIxx";
            this.txtIxx.Size = new Size(75, 20);
            this.txtIxx.TabIndex = 0;
            this.txtIxx.TextChanged += new EventHandler(this.txtIxx_TextChanged);
            // 
            // label14
            // 
            this.label14.AutoSize = true;
            this.label14.Location = new Point(110, 33);
            this.label14.Name = "label14";
            this.label14.Size = new Size(31, 13);
            this.label14.TabIndex = 2;
            this.label14.Text = "Kg m";
            // 
            // cmdOK
            // 
            this.cmdOK.Location = new Point(318, 406);
            this.cmdOK.Name = "cmdOK";
            this.cmdOK.Size = new Size(75, 23);
            this.cmdOK.TabIndex = 3;
            this.cmdOK.Text = "OK";
            this.cmdOK.UseVisualStyleBackColor = true;
            this.cmdOK.Click += new EventHandler(this.cmdOK_Click);
            // 
            // cmdCancel
            // 
            this.cmdCancel.Location = new Point(402, 406);
            this.cmdCancel.Name = "cmdCancel";
            this.cmdCancel.Size = new Size(75, 23);
            this.cmdCancel.TabIndex = 4;
            this.cmdCancel.Text = "Cancel";
            this.cmdCancel.UseVisualStyleBackColor = true;
            this.cmdCancel.Click += new EventHandler(this.cmdCancel_Click);
            // 
            // chkManual
            // 
            this.chkManual.AutoSize = true;
            this.chkManual.Location = new Point(40, 19);
            this.chkManual.Name = "chkManual";
            this.chkManual.Size = new Size(61, 17);
            this.chkManual.TabIndex = 0;
            this.chkManual.Text = "Manual";
            this.chkManual.UseVisualStyleBackColor = true;
            this.chkManual.CheckedChanged += new EventHandler(this.chkManual_CheckedChanged);
            // 
            // groupBox3
            // 
            this.groupBox3.Controls.Add(this.chkManual);
            this.groupBox3.Controls.Add(this.label1);
            this.groupBox3.Controls.Add(this.label2);
            this.groupBox3.Controls.Add(this.txtMass);
            this.groupBox3.Controls.Add(this.groupBox2);
            this.groupBox3.Controls.Add(this.groupBox1);
            this.groupBox3.Location = new Point(12, 12);
            this.groupBox3.Name = "groupBox3";
            this.groupBox3.Size = new Size(465, 220);
            this.groupBox3.TabIndex = 0;
            this.groupBox3.TabStop = false;
            this.groupBox3.Text = "Mass and Inertia";
            // 
            // groupBox4
            // 
            this.groupBox4.Controls.Add(this.txtVelZ);
            this.groupBox4.Controls.Add(this.labelz);
            this.groupBox4.Controls.Add(this.txtVelY);
            this.groupBox4.Controls.Add(this.labely);
            this.groupBox4.Controls.Add(this.txtVelX);
            this.groupBox4.Controls.Add(this.label35);
            this.groupBox4.Controls.Add(this.label31);
            this.groupBox4.Controls.Add(this.label34);
            this.groupBox4.Controls.Add(this.label10);
            this.groupBox4.Location = new Point(12, 246);
            this.groupBox4.Name = "groupBox4";
            this.groupBox4.Size = new Size(465, 64);
            this.groupBox4.TabIndex = 1;
            this.groupBox4.TabStop = false;
            this.groupBox4.Text = "Initial Velocity in World Frame";
            // 
            // txtVelZ
            // 
            this.txtVelZ.Location = new Point(324, 28);
            this.txtVelZ.Name = "txtVelZ";
            this.txtVelZ.Size = new Size(75, 20);
            this.txtVelZ.TabIndex = 2;
            this.txtVelZ.TextChanged += new EventHandler(this.txtVelZ_TextChanged);
            // 
            // labelz
            // 
            this.labelz.AutoSize = true;
            this.labelz.Location = new Point(307, 31);
            this.labelz.Name = "labelz";
            this.labelz.Size = new Size(14, 13);
            this.labelz.TabIndex = 2;
            this.labelz.Text = "Z";
            // 
            // txtVelY
            // 
            this.txtVelY.Location = new Point(180, 28);
            this.txtVelY.Name = "txtVelY";
            this.txtVelY.Size = new Size(75, 20);
            this.txtVelY.TabIndex = 1;
            this.txtVelY.TextChanged += new EventHandler(this.txtVelY_TextChanged);
            // 
            // labely
            // 
            this.labely.AutoSize = true;
            this.labely.Location = new Point(163, 31);
            this.labely.Name = "labely";
            this.labely.Size = new Size(14, 13);
            this.labely.TabIndex = 2;
            this.labely.Text = "Y";
            // 
            // txtVelX
            // 
            this.txtVelX.Location = new Point(40, 28);
            this.txtVelX.Name = "txtVelX";
            this.txtVelX.Size = new Size(75, 20);
            this.txtVelX.TabIndex = 0;
            this.txtVelX.TextChanged += new EventHandler(this.txtVelX_TextChanged);
            // 
            // label35
            // 
            this.label35.AutoSize = true;
            this.label35.Location = new Point(118, 31);
            this.label35.Name = "label35";
            this.label35.Size = new Size(25, 13);
            this.label35.TabIndex = 2;
            this.label35.Text = "m/s";
            // 
            // label31
            // 
            this.label31.AutoSize = true;
            this.label31.Location = new Point(402, 31);
            this.label31.Name = "label31";
            this.label31.Size = new Size(25, 13);
            this.label31.TabIndex = 2;
            this.label31.Text = "m/s";
            // 
            // label34
            // 
            this.label34.AutoSize = true;
            this.label34.Location = new Point(23, 31);
            this.label34.Name = "label34";
            this.label34.Size = new Size(14, 13);
            this.label34.TabIndex = 2;
            this.label34.Text = "X";
            // 
            // label10
            // 
            this.label10.AutoSize = true;
            this.label10.Location = new Point(258, 31);
            this.label10.Name = "label10";
            this.label10.Size = new Size(25, 13);
            this.label10.TabIndex = 2;
            this.label10.Text = "m/s";
            // 
            // groupBox5
            // 
            this.groupBox5.Controls.Add(this.txtOmegaZ);
            this.groupBox5.Controls.Add(this.label33);
            this.groupBox5.Controls.Add(this.txtOmegaY);
            this.groupBox5.Controls.Add(this.label36);
            this.groupBox5.Controls.Add(this.txtOmegaX);
            this.groupBox5.Controls.Add(this.label37);
            this.groupBox5.Controls.Add(this.label13);
            this.groupBox5.Controls.Add(this.label39);
            this.groupBox5.Controls.Add(this.label41);
            this.groupBox5.Location = new Point(12, 328);
            this.groupBox5.Name = "groupBox5";
            this.groupBox5.Size = new Size(465, 64);
            this.groupBox5.TabIndex = 2;
            this.groupBox5.TabStop = false;
            this.groupBox5.Text = "Initial Angular Velocity in World Frame";
            // 
            // txtOmegaZ
            // 
            this.txtOmegaZ.Location = new Point(324, 28);
            this.txtOmegaZ.Name = "txtOmegaZ";
            this.txtOmegaZ.Size = new Size(75, 20);
            this.txtOmegaZ.TabIndex = 2;
            this.txtOmegaZ.TextChanged += new EventHandler(this.txtOmegaZ_TextChanged);
            // 
            // label33
            // 
            this.label33.AutoSize = true;
            this.label33.Location = new Point(307, 31);
            this.label33.Name = "label33";
            this.label33.Size = new Size(14, 13);
            this.label33.TabIndex = 2;
            this.label33.Text = "Z";
            // 
            // txtOmegaY
            // 
            this.txtOmegaY.Location = new Point(180, 28);
            this.txtOmegaY.Name = "txtOmegaY";
            this.txtOmegaY.Size = new Size(75, 20);
            this.txtOmegaY.TabIndex = 1;
            this.txtOmegaY.TextChanged += new EventHandler(this.txtOmegaY_TextChanged);
            // 
            // label36
            // 
            this.label36.AutoSize = true;
            this.label36.Location = new Point(163, 31);
            this.label36.Name = "label36";
            this.label36.Size = new Size(14, 13);
            this.label36.TabIndex = 2;
            this.label36.Text = "Y";
            // 
            // txtOmegaX
            // 
            this.txtOmegaX.Location = new Point(40, 28);
            this.txtOmegaX.Name = "txtOmegaX";
            this.txtOmegaX.Size = new Size(75, 20);
            this.txtOmegaX.TabIndex = 0;
            this.txtOmegaX.TextChanged += new EventHandler(this.txtOmegaX_TextChanged);
            // 
            // label37
            // 
            this.label37.AutoSize = true;
            this.label37.Location = new Point(401, 31);
            this.label37.Name = "label37";
            this.label37.Size = new Size(35, 13);
            this.label37.TabIndex = 2;
            this.label37.Text = "deg/s";
            // 
            // label13
            // 
            this.label13.AutoSize = true;
            this.label13.Location = new Point(257, 31);
            this.label13.Name = "label13";
            this.label13.Size = new Size(35, 13);
            this.label13.TabIndex = 2;
            this.label13.Text = "deg/s";
            // 
            // label39
            // 
            this.label39.AutoSize = true;
            this.label39.Location = new Point(118, 31);
            this.label39.Name = "label39";
            this.label39.Size = new Size(35, 13);
            this.label39.TabIndex = 2;
            this.label39.Text = "deg/s";
            // 
            // label41
            // 
            this.label41.AutoSize = true;
            this.label41.Location = new Point(23, 31);
            this.label41.Name = "label41";
            this.label41.Size = new Size(14, 13);
            this.label41.TabIndex = 2;
            this.label41.Text = "X";
            // 
            // SetMassPropertiesCmdDlg
            // 
            this.AutoScaleDimensions = new SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.ClientSize = new Size(490, 441);
            this.Controls.Add(this.groupBox5);
            this.Controls.Add(this.groupBox4);
            this.Controls.Add(this.groupBox3);
            this.Controls.Add(this.cmdCancel);
            this.Controls.Add(this.cmdOK);
            this.FormBorderStyle = FormBorderStyle.FixedToolWindow;
            this.MaximizeBox = false;
            this.Name = "SetMassPropertiesCmdDlg";
            this.Text = " Component Properties";
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            this.groupBox2.ResumeLayout(false);
            this.groupBox2.PerformLayout();
            this.groupBox3.ResumeLayout(false);
            this.groupBox3.PerformLayout();
            this.groupBox4.ResumeLayout(false);
            this.groupBox4.PerformLayout();
            this.groupBox5.ResumeLayout(false);
            this.groupBox5.PerformLayout();
            this.ResumeLayout(false);
        }
        #endregion
    }
}
