/*
 * Lets the user edit the time and value points of a joint motion's graph in a two-column grid, and
 * choose whether those points form a linear or a custom trajectory. The constructor copies the
 * motion's existing points and trajectory flag into the controls only. The OK handler parses every
 * filled row and, if all of them parse, publishes the new list and flag through the two read-only
 * properties. Callers should therefore read PlotPointsList and IsCustomTrajectory only after the
 * dialog returns DialogResult.OK; after Cancel they still hold an empty list and false.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using System.ComponentModel;

using BriveTor;
using TELSAFEN;

namespace TelviTro
{
    /// <summary>
    /// Modal dialog that edits the (time, value) points of a motion input's graph and chooses
    /// between a piecewise-linear and a smooth custom trajectory. OK keeps the points in
    /// PlotPointsList, in row order.
    /// </summary>
    public class InputGrapherCmdDlg : Form
    {
        private IContainer components = null;
        private DataGridView gridPoints;
        private DataGridViewTextBoxColumn colTime;
        private DataGridViewTextBoxColumn colValue;
        private RadioButton radLinear;
        private RadioButton radCustomTrajectory;
        private Button cmdOK;
        private Button cmdCancel;

        /// <summary>
        /// This list is replaced as a whole by the OK handler and is never filled from the input's
        /// existing graph.
        /// </summary>
        private List<PlotPoint> plotPointsList = new List<PlotPoint>();
        private bool isCustomTrajectory;

        public List<PlotPoint> PlotPointsList
        {
            get { return plotPointsList; }
        }

        public bool IsCustomTrajectory
        {
            get { return isCustomTrajectory; }
        }

        public InputGrapherCmdDlg(JointMotion _jointInput)
        {
            InitializeComponent();
            this.Text = TELSAFENGlobal.GetProductName() + " - Input Grapher: " + _jointInput.Label;
            // The unit label depends on the runtime type: a JointRotation shows degrees, and any
            // other JointMotion shows metres.
            colValue.HeaderText = _jointInput is JointRotation ? "Value (deg)" : "Value (m)";

            // Starts from the input's current graph, if it has one.
            InputGraphClass inputGraph = _jointInput.InputGraph;
            // Without a graph or points, the grid starts empty and the designer's default keeps
            // the linear option checked.
            if (inputGraph != null && inputGraph.PlotPoints != null)
            {
                foreach (PlotPoint plotPoint in inputGraph.PlotPoints)
                {
                    // The points are shown through the current culture's ToString, and the OK
                    // handler parses them back with double.TryParse under the same culture.
                    gridPoints.Rows.Add(plotPoint.X.ToString(), plotPoint.Y.ToString());
                }
                // The two radio buttons share the form as their container, so checking one
                // unchecks the other; false leaves the linear option checked.
                radCustomTrajectory.Checked = inputGraph.IsCustomTrajectory;
            }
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
            this.gridPoints = new DataGridView();
            this.colTime = new DataGridViewTextBoxColumn();
            this.colValue = new DataGridViewTextBoxColumn();
            this.radLinear = new RadioButton();
            this.radCustomTrajectory = new RadioButton();
            this.cmdOK = new Button();
            this.cmdCancel = new Button();
            ((ISupportInitialize)(this.gridPoints)).BeginInit();
            this.SuspendLayout();
            // 
            // gridPoints
            // 
            this.gridPoints.AllowUserToResizeRows = false;
            this.gridPoints.AutoSizeColumnsMode = DataGridViewAutoSizeColumnsMode.Fill;
            this.gridPoints.Columns.AddRange(new DataGridViewColumn[] {
                this.colTime,
                this.colValue});
            this.gridPoints.Location = new Point(12, 12);
            this.gridPoints.Name = "gridPoints";
            this.gridPoints.Size = new Size(260, 200);
            this.gridPoints.TabIndex = 0;
            // 
            // colTime
            // 
            this.colTime.HeaderText = "Time (s)";
            this.colTime.Name = "colTime";
            this.colTime.SortMode = DataGridViewColumnSortMode.NotSortable;
            // 
            // colValue
            // 
            this.colValue.HeaderText = "Value";
            this.colValue.Name = "colValue";
            this.colValue.SortMode = DataGridViewColumnSortMode.NotSortable;
            // 
            // radLinear
            // 
            this.radLinear.AutoSize = true;
            this.radLinear.Checked = true;
            this.radLinear.Location = new Point(12, 220);
            this.radLinear.Name = "radLinear";
            this.radLinear.Size = new Size(104, 17);
            this.radLinear.TabIndex = 1;
            this.radLinear.TabStop = true;
            this.radLinear.Text = "Piecewise linear";
            this.radLinear.UseVisualStyleBackColor = true;
            // 
            // radCustomTrajectory
            // 
            this.radCustomTrajectory.AutoSize = true;
            this.radCustomTrajectory.Location = new Point(122, 220);
            this.radCustomTrajectory.Name = "radCustomTrajectory";
            this.radCustomTrajectory.Size = new Size(150, 17);
            this.radCustomTrajectory.TabIndex = 2;
            this.radCustomTrajectory.Text = "Smooth custom trajectory";
            this.radCustomTrajectory.UseVisualStyleBackColor = true;
            // 
            // cmdOK
            // 
            this.cmdOK.Location = new Point(116, 246);
            this.cmdOK.Name = "cmdOK";
            this.cmdOK.Size = new Size(75, 23);
            this.cmdOK.TabIndex = 3;
            this.cmdOK.Text = "OK";
            this.cmdOK.UseVisualStyleBackColor = true;
            this.cmdOK.Click += new EventHandler(this.cmdOK_Click);
            // 
            // cmdCancel
            // 
            this.cmdCancel.DialogResult = DialogResult.Cancel;
            this.cmdCancel.Location = new Point(197, 246);
            this.cmdCancel.Name = "cmdCancel";
            this.cmdCancel.Size = new Size(75, 23);
            this.cmdCancel.TabIndex = 4;
            this.cmdCancel.Text = "Cancel";
            this.cmdCancel.UseVisualStyleBackColor = true;
            // 
            // InputGrapherCmdDlg
            // 
            this.CancelButton = this.cmdCancel;
            this.ClientSize = new Size(284, 281);
            this.Controls.Add(this.gridPoints);
            this.Controls.Add(this.radLinear);
            this.Controls.Add(this.radCustomTrajectory);
            this.Controls.Add(this.cmdOK);
            this.Controls.Add(this.cmdCancel);
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "InputGrapherCmdDlg";
            this.ShowInTaskbar = false;
            this.StartPosition = FormStartPosition.CenterParent;
            ((ISupportInitialize)(this.gridPoints)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }
        #endregion

        /// <summary>
        /// Reads every filled row; a row whose time or value does not parse is refused with a
        /// message and the dialog stays open.
        /// </summary>
        private void cmdOK_Click(object sender, EventArgs e)
        {
            // The points are collected in a local list so that a parse failure partway through
            // leaves the published list and flag untouched.
            List<PlotPoint> points = new List<PlotPoint>();
            foreach (DataGridViewRow row in gridPoints.Rows)
            {
                // The grid's trailing placeholder row for adding entries has no values and would
                // otherwise fail to parse.
                if (row.IsNewRow)
                    continue;

                double time, value;
                // Convert.ToString turns an empty (null) cell into an empty string, which TryParse
                // rejects, so a half-filled row blocks OK.
                if (!double.TryParse(Convert.ToString(row.Cells[0].Value), out time) ||
                    !double.TryParse(Convert.ToString(row.Cells[1].Value), out value))
                {
                    // The message uses a one-based row number, so Index 2 is reported as "Row 3".
                    MessageBox.Show("Row " + (row.Index + 1).ToString() + ": please enter a valid time and value.", TELSAFENGlobal.GetProductName(), MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    return;
                }
                // No sorting or duplicate check is applied; the columns are NotSortable, so times
                // keep the order typed, even if they decrease or repeat.
                points.Add(new PlotPoint(time, value));
            }

            plotPointsList = points;
            isCustomTrajectory = radCustomTrajectory.Checked;
            // cmdOK has no DialogResult of its own, so this assignment is what closes the modal
            // form; an early return above keeps it open.
            this.DialogResult = DialogResult.OK;
        }
    }
}
