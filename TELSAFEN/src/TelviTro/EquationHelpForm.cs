/*
 * Shows read-only, monospaced, always-on-top help text on equation syntax and preset placeholders,
 * in a resizable window with no taskbar entry. The Close override and OnFormClosing share
 * closeFromCode. When the user closes the form, the close is cancelled and the form is hidden, so
 * the same instance can be shown again. Close from code sets the flag first and lets the form
 * really close.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.ComponentModel;

using TELSAFEN;

namespace TelviTro
{
    /// <summary>
    /// Modeless help on the equation syntax and the placeholders of the preset equations. The
    /// owning control creates it once and calls Show each time; closing it by the user only hides
    /// it, and Close from code closes it.
    /// </summary>
    public class EquationHelpForm : Form
    {
        private IContainer components = null;
        private TextBox txtHelp;
        /// <summary>
        /// Set only by Close; once it is true, user closes are no longer turned into hides.
        /// </summary>
        private bool closeFromCode;

        public EquationHelpForm()
        {
            InitializeComponent();
            this.Text = TELSAFENGlobal.GetProductName() + " - Equation Help";
            // The columns line up because they are padded with spaces, which relies on the
            // monospaced font set in InitializeComponent.
            txtHelp.Text = string.Join(Environment.NewLine, new string[] {
                "An equation gives the input value as a function of time.",
                "",
                "Syntax",
                "  time              simulation time in seconds",
                "  pi                3.14159...",
                "  + - * / ^         arithmetic and power, e.g. time^2",
                "  ( )               grouping",
                "  sin(x)            sine (x in radians)",
                "  exp(x)            e to the power x",
                "  arctan(x)         inverse tangent, in radians",
                "  spline(time, 5, t1, v1, t2, v2, ...)",
                "                    smooth curve through the points (t1, v1), (t2, v2), ...",
                "  Numbers use '.' as the decimal separator, e.g. 0.5 or 10e-3.",
                "",
                "Placeholders in the preset equations (replace them by numbers)",
                "  VEL               velocity",
                "  ACC               acceleration",
                "  AMP               amplitude",
                "  PHASE             phase",
                "  C                 coefficient",
                "  TIMEC             time constant",
                "  L1, L2            value before and after the step",
                "  SLOPE             steepness of the step",
                "  T0                time of the step",
                "  H                 height of the impulse",
                "  T1, T2            start and end time of the impulse",
                "  H1, H2            height at T1 and at T2"});
            // Setting an explicit empty selection keeps the text box from selecting all of its
            // text when it first gets focus.
            txtHelp.Select(0, 0);
        }

        /// <summary>
        /// Closes the form for good, unlike the user's close, which only hides it.
        /// </summary>
        public new void Close()
        {
            // Must be set before base.Close, because OnFormClosing reads it during that call.
            // Since Close is declared new, this runs only when the call is made through an
            // EquationHelpForm reference.
            closeFromCode = true;
            base.Close();
        }

        protected override void OnFormClosing(FormClosingEventArgs e)
        {
            // Only UserClosing is intercepted; closes for other reasons, such as Windows shutdown,
            // are never cancelled.
            if (!closeFromCode && e.CloseReason == CloseReason.UserClosing)
            {
                e.Cancel = true;
                // Hiding keeps the handle and text, so the next Show reuses them.
                this.Hide();
            }
            // The base call still runs after cancelling, so FormClosing handlers see e.Cancel
            // already set to true.
            base.OnFormClosing(e);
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
            this.txtHelp = new TextBox();
            this.SuspendLayout();
            // 
            // txtHelp
            // 
            this.txtHelp.BackColor = SystemColors.Window;
            this.txtHelp.Dock = DockStyle.Fill;
            this.txtHelp.Font = new Font(FontFamily.GenericMonospace, 9F);
            this.txtHelp.Multiline = true;
            this.txtHelp.Name = "txtHelp";
            this.txtHelp.ReadOnly = true;
            this.txtHelp.ScrollBars = ScrollBars.Vertical;
            this.txtHelp.TabIndex = 0;
            // 
            // EquationHelpForm
            // 
            this.ClientSize = new Size(520, 420);
            this.Controls.Add(this.txtHelp);
            this.MinimizeBox = false;
            this.Name = "EquationHelpForm";
            this.ShowInTaskbar = false;
            this.StartPosition = FormStartPosition.CenterScreen;
            this.TopMost = true;
            this.ResumeLayout(false);
            this.PerformLayout();
        }
        #endregion
    }
}
