using TELSAFEN;
namespace TelviTro
{
    partial class ARMotionPanel
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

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

        #region Component Designer generated code

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ARMotionPanel));
            this.toolStrip1 = new System.Windows.Forms.ToolStrip();
            this.cmdSetGravity = new System.Windows.Forms.ToolStripButton();
            this.cmdSimulationSettings = new System.Windows.Forms.ToolStripButton();
            this.cmdSimulate = new System.Windows.Forms.ToolStripButton();
            this.cmdPlot = new System.Windows.Forms.ToolStripButton();
            this.cmdPreviousAssemblyState = new System.Windows.Forms.ToolStripButton();
            this.cmdNextAssemblyState = new System.Windows.Forms.ToolStripButton();
            this.cmdCollision = new System.Windows.Forms.ToolStripButton();
            this.cmdMarkerSize = new System.Windows.Forms.ToolStripSplitButton();
            this.mnuMarkerSize001 = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuMarkerSize01 = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuMarkerSize1 = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuMarkerSize10 = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuMarkerSize100 = new System.Windows.Forms.ToolStripMenuItem();
            this.cmdHelp = new System.Windows.Forms.ToolStripButton();
            this.cmdAbout = new System.Windows.Forms.ToolStripButton();
            this.splitContainer1 = new System.Windows.Forms.SplitContainer();
            this.panelUI = new System.Windows.Forms.Panel();
            this.panelUITop = new System.Windows.Forms.Panel();
            this.propertyGrid1 = new System.Windows.Forms.PropertyGrid();
            this.panel1 = new System.Windows.Forms.Panel();
            this.panel2 = new System.Windows.Forms.Panel();
            this.toolStrip2 = new System.Windows.Forms.ToolStrip();
            this.cmdPlayBB = new System.Windows.Forms.ToolStripButton();
            this.cmdPlayB = new System.Windows.Forms.ToolStripButton();
            this.cmdStepB = new System.Windows.Forms.ToolStripButton();
            this.cmdRecord = new System.Windows.Forms.ToolStripButton();
            this.cmdStop = new System.Windows.Forms.ToolStripButton();
            this.cmdStepF = new System.Windows.Forms.ToolStripButton();
            this.cmdPlayF = new System.Windows.Forms.ToolStripButton();
            this.cmdPlayFF = new System.Windows.Forms.ToolStripButton();
            this.lblStatus = new System.Windows.Forms.ToolStripLabel();
            this.progressBar = new System.Windows.Forms.TrackBar();
            this.browserTree = new System.Windows.Forms.TreeView();
            this.imageList1 = new System.Windows.Forms.ImageList(this.components);
            this.toolTip1 = new System.Windows.Forms.ToolTip(this.components);
            this.saveFileDialog1 = new System.Windows.Forms.SaveFileDialog();
            this.colorDialog1 = new System.Windows.Forms.ColorDialog();
            this.toolStrip1.SuspendLayout();
            this.splitContainer1.Panel1.SuspendLayout();
            this.splitContainer1.Panel2.SuspendLayout();
            this.splitContainer1.SuspendLayout();
            this.panelUI.SuspendLayout();
            this.panelUITop.SuspendLayout();
            this.panel1.SuspendLayout();
            this.panel2.SuspendLayout();
            this.toolStrip2.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.progressBar)).BeginInit();
            this.SuspendLayout();
            // 
            // toolStrip1
            // 
            this.toolStrip1.BackColor = System.Drawing.Color.WhiteSmoke;
            this.toolStrip1.GripStyle = System.Windows.Forms.ToolStripGripStyle.Hidden;
            this.toolStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.cmdSetGravity,
            this.cmdSimulationSettings,
            this.cmdSimulate,
            this.cmdPlot,
            this.cmdPreviousAssemblyState,
            this.cmdNextAssemblyState,
            this.cmdCollision,
            this.cmdMarkerSize,
            this.cmdHelp,
            this.cmdAbout});
            this.toolStrip1.Location = new System.Drawing.Point(0, 0);
            this.toolStrip1.Name = "toolStrip1";
            this.toolStrip1.RenderMode = System.Windows.Forms.ToolStripRenderMode.System;
            this.toolStrip1.Size = new System.Drawing.Size(236, 25);
            this.toolStrip1.TabIndex = 0;
            this.toolStrip1.Text = "toolStrip1";
            // 
            // cmdSetGravity
            // 
            this.cmdSetGravity.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.cmdSetGravity.Image = ((System.Drawing.Image)(resources.GetObject("cmdSetGravity.Image")));
            this.cmdSetGravity.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.cmdSetGravity.Name = "cmdSetGravity";
            this.cmdSetGravity.Size = new System.Drawing.Size(23, 22);
            this.cmdSetGravity.Text = "Set Gravity";
            this.cmdSetGravity.Click += new System.EventHandler(this.cmdSetGravity_Click);
            // 
            // cmdSimulationSettings
            // 
            this.cmdSimulationSettings.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.cmdSimulationSettings.Image = ((System.Drawing.Image)(resources.GetObject("cmdSimulationSettings.Image")));
            this.cmdSimulationSettings.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.cmdSimulationSettings.Name = "cmdSimulationSettings";
            this.cmdSimulationSettings.Size = new System.Drawing.Size(23, 22);
            this.cmdSimulationSettings.Text = "Simulation Settings";
            this.cmdSimulationSettings.Click += new System.EventHandler(this.cmdSimulationSettings_Click);
            // 
            // cmdSimulate
            // 
            this.cmdSimulate.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.cmdSimulate.Image = ((System.Drawing.Image)(resources.GetObject("cmdSimulate.Image")));
            this.cmdSimulate.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.cmdSimulate.Name = "cmdSimulate";
            this.cmdSimulate.Size = new System.Drawing.Size(23, 22);
            this.cmdSimulate.Text = "Simulate";
            this.cmdSimulate.Click += new System.EventHandler(this.cmdSimulate_Click);
            // 
            // cmdPlot
            // 
            this.cmdPlot.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.cmdPlot.Image = ((System.Drawing.Image)(resources.GetObject("cmdPlot.Image")));
            this.cmdPlot.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.cmdPlot.Name = "cmdPlot";
            this.cmdPlot.Size = new System.Drawing.Size(23, 22);
            this.cmdPlot.Text = "Plot";
            this.cmdPlot.Click += new System.EventHandler(this.cmdPlot_Click);
            // 
            // cmdPreviousAssemblyState
            // 
            this.cmdPreviousAssemblyState.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.cmdPreviousAssemblyState.Image = ((System.Drawing.Image)(resources.GetObject("cmdPreviousAssemblyState.Image")));
            this.cmdPreviousAssemblyState.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.cmdPreviousAssemblyState.Name = "cmdPreviousAssemblyState";
            this.cmdPreviousAssemblyState.Size = new System.Drawing.Size(23, 22);
            this.cmdPreviousAssemblyState.Text = "Previous Assembly State";
            this.cmdPreviousAssemblyState.Click += new System.EventHandler(this.cmdPreviousAssemblyState_Click);
            // 
            // cmdNextAssemblyState
            // 
            this.cmdNextAssemblyState.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.cmdNextAssemblyState.Image = ((System.Drawing.Image)(resources.GetObject("cmdNextAssemblyState.Image")));
            this.cmdNextAssemblyState.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.cmdNextAssemblyState.Name = "cmdNextAssemblyState";
            this.cmdNextAssemblyState.Size = new System.Drawing.Size(23, 22);
            this.cmdNextAssemblyState.Text = "Next Assembly State";
            this.cmdNextAssemblyState.Click += new System.EventHandler(this.cmdNextAssemblyState_Click);
            // 
            // cmdCollision
            // 
            this.cmdCollision.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.cmdCollision.Image = ((System.Drawing.Image)(resources.GetObject("cmdCollision.Image")));
            this.cmdCollision.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.cmdCollision.Name = "cmdCollision";
            this.cmdCollision.Size = new System.Drawing.Size(23, 22);
            this.cmdCollision.Text = "Enable Collision Detection";
            this.cmdCollision.Visible = false;
            // 
            // cmdMarkerSize
            // 
            this.cmdMarkerSize.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.cmdMarkerSize.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.mnuMarkerSize001,
            this.mnuMarkerSize01,
            this.mnuMarkerSize1,
            this.mnuMarkerSize10,
            this.mnuMarkerSize100});
            this.cmdMarkerSize.Image = ((System.Drawing.Image)(resources.GetObject("cmdMarkerSize.Image")));
            this.cmdMarkerSize.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.cmdMarkerSize.Name = "cmdMarkerSize";
            this.cmdMarkerSize.Size = new System.Drawing.Size(32, 22);
            this.cmdMarkerSize.Text = "Edit Marker Size";
            this.cmdMarkerSize.Visible = false;
            // 
            // mnuMarkerSize001
            // 
            this.mnuMarkerSize001.CheckOnClick = true;
            this.mnuMarkerSize001.Name = "mnuMarkerSize001";
            this.mnuMarkerSize001.Size = new System.Drawing.Size(95, 22);
            this.mnuMarkerSize001.Text = "0.01";
            this.mnuMarkerSize001.Click += new System.EventHandler(this.mnuMarkerSize001_Click);
            // 
            // mnuMarkerSize01
            // 
            this.mnuMarkerSize01.CheckOnClick = true;
            this.mnuMarkerSize01.Name = "mnuMarkerSize01";
            this.mnuMarkerSize01.Size = new System.Drawing.Size(95, 22);
            this.mnuMarkerSize01.Text = "0.1";
            this.mnuMarkerSize01.Click += new System.EventHandler(this.mnuMarkerSize01_Click);
            // 
            // mnuMarkerSize1
            // 
            this.mnuMarkerSize1.CheckOnClick = true;
            this.mnuMarkerSize1.Name = "mnuMarkerSize1";
            this.mnuMarkerSize1.Size = new System.Drawing.Size(95, 22);
            this.mnuMarkerSize1.Text = "1";
            this.mnuMarkerSize1.Click += new System.EventHandler(this.mnuMarkerSize1_Click);
            // 
            // mnuMarkerSize10
            // 
            this.mnuMarkerSize10.CheckOnClick = true;
            this.mnuMarkerSize10.Name = "mnuMarkerSize10";
            this.mnuMarkerSize10.Size = new System.Drawing.Size(95, 22);
            this.mnuMarkerSize10.Text = "10";
            this.mnuMarkerSize10.Click += new System.EventHandler(this.mnuMarkerSize10_Click);
            // 
            // mnuMarkerSize100
            // 
            this.mnuMarkerSize100.CheckOnClick = true;
            this.mnuMarkerSize100.Name = "mnuMarkerSize100";
            this.mnuMarkerSize100.Size = new System.Drawing.Size(95, 22);
            this.mnuMarkerSize100.Text = "100";
            this.mnuMarkerSize100.Click += new System.EventHandler(this.mnuMarkerSize100_Click);
            // 
            // cmdHelp
            // 
            this.cmdHelp.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.cmdHelp.Image = ((System.Drawing.Image)(resources.GetObject("cmdHelp.Image")));
            this.cmdHelp.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.cmdHelp.Name = "cmdHelp";
            this.cmdHelp.Size = new System.Drawing.Size(23, 22);
            this.cmdHelp.Text = "Help";
            this.cmdHelp.Click += new System.EventHandler(this.cmdHelp_Click);
            // 
            // cmdAbout
            // 
            this.cmdAbout.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.cmdAbout.Image = ((System.Drawing.Image)(resources.GetObject("cmdAbout.Image")));
            this.cmdAbout.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.cmdAbout.Name = "cmdAbout";
            this.cmdAbout.Size = new System.Drawing.Size(23, 22);
            this.cmdAbout.Text = "About";
            this.cmdAbout.Click += new System.EventHandler(this.cmdAbout_Click);
            // 
            // splitContainer1
            // 
            this.splitContainer1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.splitContainer1.FixedPanel = System.Windows.Forms.FixedPanel.Panel1;
            this.splitContainer1.Location = new System.Drawing.Point(0, 25);
            this.splitContainer1.Name = "splitContainer1";
            this.splitContainer1.Orientation = System.Windows.Forms.Orientation.Horizontal;
            // 
            // splitContainer1.Panel1
            // 
            this.splitContainer1.Panel1.Controls.Add(this.panelUI);
            this.splitContainer1.Panel1MinSize = 170;
            // 
            // splitContainer1.Panel2
            // 
            this.splitContainer1.Panel2.Controls.Add(this.browserTree);
            this.splitContainer1.Panel2MinSize = 100;
            this.splitContainer1.Size = new System.Drawing.Size(236, 432);
            this.splitContainer1.SplitterDistance = 192;
            this.splitContainer1.SplitterWidth = 2;
            this.splitContainer1.TabIndex = 1;
            // 
            // panelUI
            // 
            this.panelUI.Controls.Add(this.panelUITop);
            this.panelUI.Controls.Add(this.panel1);
            this.panelUI.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panelUI.Location = new System.Drawing.Point(0, 0);
            this.panelUI.Name = "panelUI";
            this.panelUI.Size = new System.Drawing.Size(236, 192);
            this.panelUI.TabIndex = 7;
            // 
            // panelUITop
            // 
            this.panelUITop.Controls.Add(this.propertyGrid1);
            this.panelUITop.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panelUITop.Location = new System.Drawing.Point(0, 0);
            this.panelUITop.Name = "panelUITop";
            this.panelUITop.Size = new System.Drawing.Size(236, 142);
            this.panelUITop.TabIndex = 9;
            // 
            // propertyGrid1
            // 
            this.propertyGrid1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.propertyGrid1.Location = new System.Drawing.Point(0, 0);
            this.propertyGrid1.Name = "propertyGrid1";
            this.propertyGrid1.PropertySort = System.Windows.Forms.PropertySort.NoSort;
            this.propertyGrid1.Size = new System.Drawing.Size(236, 142);
            this.propertyGrid1.TabIndex = 8;
            this.propertyGrid1.ToolbarVisible = false;
            this.propertyGrid1.PropertyValueChanged += new System.Windows.Forms.PropertyValueChangedEventHandler(this.propertyGrid1_PropertyValueChanged);
            // 
            // panel1
            // 
            this.panel1.BackColor = System.Drawing.Color.WhiteSmoke;
            this.panel1.Controls.Add(this.panel2);
            this.panel1.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.panel1.Location = new System.Drawing.Point(0, 142);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(236, 50);
            this.panel1.TabIndex = 7;
            // 
            // panel2
            // 
            this.panel2.Controls.Add(this.toolStrip2);
            this.panel2.Controls.Add(this.progressBar);
            this.panel2.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panel2.Location = new System.Drawing.Point(0, 0);
            this.panel2.Name = "panel2";
            this.panel2.Size = new System.Drawing.Size(236, 50);
            this.panel2.TabIndex = 7;
            // 
            // toolStrip2
            // 
            this.toolStrip2.BackColor = System.Drawing.Color.WhiteSmoke;
            this.toolStrip2.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.toolStrip2.GripStyle = System.Windows.Forms.ToolStripGripStyle.Hidden;
            this.toolStrip2.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.cmdPlayBB,
            this.cmdPlayB,
            this.cmdStepB,
            this.cmdRecord,
            this.cmdStop,
            this.cmdStepF,
            this.cmdPlayF,
            this.cmdPlayFF,
            this.lblStatus});
            this.toolStrip2.LayoutStyle = System.Windows.Forms.ToolStripLayoutStyle.Flow;
            this.toolStrip2.Location = new System.Drawing.Point(0, 27);
            this.toolStrip2.Name = "toolStrip2";
            this.toolStrip2.RenderMode = System.Windows.Forms.ToolStripRenderMode.System;
            this.toolStrip2.Size = new System.Drawing.Size(236, 23);
            this.toolStrip2.TabIndex = 6;
            this.toolStrip2.Text = "toolStrip2";
            // 
            // cmdPlayBB
            // 
            this.cmdPlayBB.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.cmdPlayBB.Image = ((System.Drawing.Image)(resources.GetObject("cmdPlayBB.Image")));
            this.cmdPlayBB.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.cmdPlayBB.Name = "cmdPlayBB";
            this.cmdPlayBB.Size = new System.Drawing.Size(23, 20);
            this.cmdPlayBB.Text = "First Frame";
            this.cmdPlayBB.Click += new System.EventHandler(this.cmdPlayBB_Click);
            // 
            // cmdPlayB
            // 
            this.cmdPlayB.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.cmdPlayB.Image = ((System.Drawing.Image)(resources.GetObject("cmdPlayB.Image")));
            this.cmdPlayB.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.cmdPlayB.Name = "cmdPlayB";
            this.cmdPlayB.Size = new System.Drawing.Size(23, 20);
            this.cmdPlayB.Text = "Play Backward";
            this.cmdPlayB.Click += new System.EventHandler(this.cmdPlayB_Click);
            // 
            // cmdStepB
            // 
            this.cmdStepB.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.cmdStepB.Image = ((System.Drawing.Image)(resources.GetObject("cmdStepB.Image")));
            this.cmdStepB.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.cmdStepB.Name = "cmdStepB";
            this.cmdStepB.Size = new System.Drawing.Size(23, 20);
            this.cmdStepB.Text = "Previous Frame";
            this.cmdStepB.Click += new System.EventHandler(this.cmdStepB_Click);
            // 
            // cmdRecord
            // 
            this.cmdRecord.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.cmdRecord.Image = ((System.Drawing.Image)(resources.GetObject("cmdRecord.Image")));
            this.cmdRecord.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.cmdRecord.Name = "cmdRecord";
            this.cmdRecord.Size = new System.Drawing.Size(23, 20);
            this.cmdRecord.Text = "Record";
            this.cmdRecord.Click += new System.EventHandler(this.cmdRecord_Click);
            // 
            // cmdStop
            // 
            this.cmdStop.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.cmdStop.Image = ((System.Drawing.Image)(resources.GetObject("cmdStop.Image")));
            this.cmdStop.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.cmdStop.Name = "cmdStop";
            this.cmdStop.Size = new System.Drawing.Size(23, 20);
            this.cmdStop.Text = "Stop";
            this.cmdStop.Click += new System.EventHandler(this.cmdStop_Click);
            // 
            // cmdStepF
            // 
            this.cmdStepF.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.cmdStepF.Image = ((System.Drawing.Image)(resources.GetObject("cmdStepF.Image")));
            this.cmdStepF.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.cmdStepF.Name = "cmdStepF";
            this.cmdStepF.Size = new System.Drawing.Size(23, 20);
            this.cmdStepF.Text = "Next Frame";
            this.cmdStepF.Click += new System.EventHandler(this.cmdStepF_Click);
            // 
            // cmdPlayF
            // 
            this.cmdPlayF.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.cmdPlayF.Image = ((System.Drawing.Image)(resources.GetObject("cmdPlayF.Image")));
            this.cmdPlayF.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.cmdPlayF.Name = "cmdPlayF";
            this.cmdPlayF.Size = new System.Drawing.Size(23, 20);
            this.cmdPlayF.Text = "Play Forward";
            this.cmdPlayF.Click += new System.EventHandler(this.cmdPlayF_Click);
            // 
            // cmdPlayFF
            // 
            this.cmdPlayFF.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.cmdPlayFF.Image = ((System.Drawing.Image)(resources.GetObject("cmdPlayFF.Image")));
            this.cmdPlayFF.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.cmdPlayFF.Name = "cmdPlayFF";
            this.cmdPlayFF.Size = new System.Drawing.Size(23, 20);
            this.cmdPlayFF.Text = "Last Frame";
            this.cmdPlayFF.Click += new System.EventHandler(this.cmdPlayFF_Click);
            // 
            // lblStatus
            // 
            this.lblStatus.Name = "lblStatus";
            this.lblStatus.Size = new System.Drawing.Size(0, 0);
            // 
            // progressBar
            // 
            this.progressBar.Dock = System.Windows.Forms.DockStyle.Top;
            this.progressBar.Enabled = false;
            this.progressBar.Location = new System.Drawing.Point(0, 0);
            this.progressBar.Minimum = 1;
            this.progressBar.Name = "progressBar";
            this.progressBar.Size = new System.Drawing.Size(236, 45);
            this.progressBar.TabIndex = 0;
            this.progressBar.TickStyle = System.Windows.Forms.TickStyle.None;
            this.progressBar.Value = 1;
            // 
            // browserTree
            // 
            this.browserTree.Dock = System.Windows.Forms.DockStyle.Fill;
            this.browserTree.ImageIndex = 0;
            this.browserTree.ImageList = this.imageList1;
            this.browserTree.Location = new System.Drawing.Point(0, 0);
            this.browserTree.Name = "browserTree";
            this.browserTree.SelectedImageIndex = 0;
            this.browserTree.Size = new System.Drawing.Size(236, 238);
            this.browserTree.TabIndex = 0;
            this.browserTree.NodeMouseHover += new System.Windows.Forms.TreeNodeMouseHoverEventHandler(this.browserTree_NodeMouseHover);
            this.browserTree.MouseUp += new System.Windows.Forms.MouseEventHandler(this.BrowserTree_MouseUp);
            this.browserTree.NodeMouseClick += new System.Windows.Forms.TreeNodeMouseClickEventHandler(this.BrowserTree_NodeMouseClick);
            this.browserTree.MouseLeave += new System.EventHandler(this.browserTree_MouseLeave);
            // 
            // imageList1
            // 
            this.imageList1.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imageList1.ImageStream")));
            this.imageList1.TransparentColor = System.Drawing.Color.Transparent;
            this.imageList1.Images.SetKeyName(0, "component.png");
            this.imageList1.Images.SetKeyName(1, "marker.png");
            this.imageList1.Images.SetKeyName(2, "align.png");
            this.imageList1.Images.SetKeyName(3, "anchor.png");
            this.imageList1.Images.SetKeyName(4, "orient.png");
            this.imageList1.Images.SetKeyName(5, "rigid.png");
            this.imageList1.Images.SetKeyName(6, "gears.png");
            this.imageList1.Images.SetKeyName(7, "tangent.png");
            // 
            // ARMotionPanel
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.splitContainer1);
            this.Controls.Add(this.toolStrip1);
            this.Name = "ARMotionPanel";
            this.Size = new System.Drawing.Size(236, 457);
            this.toolStrip1.ResumeLayout(false);
            this.toolStrip1.PerformLayout();
            this.splitContainer1.Panel1.ResumeLayout(false);
            this.splitContainer1.Panel2.ResumeLayout(false);
            this.splitContainer1.ResumeLayout(false);
            this.panelUI.ResumeLayout(false);
            this.panelUITop.ResumeLayout(false);
            this.panel1.ResumeLayout(false);
            this.panel2.ResumeLayout(false);
            this.panel2.PerformLayout();
            this.toolStrip2.ResumeLayout(false);
            this.toolStrip2.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.progressBar)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.ToolStrip toolStrip1;
        private System.Windows.Forms.SplitContainer splitContainer1;
        private System.Windows.Forms.TreeView browserTree;
        private System.Windows.Forms.ToolStripButton cmdSetGravity;
        private System.Windows.Forms.ToolStripButton cmdSimulate;
        private System.Windows.Forms.ToolTip toolTip1;
        private System.Windows.Forms.ToolStripButton cmdSimulationSettings;
        private System.Windows.Forms.ToolStrip toolStrip2;
        private System.Windows.Forms.ToolStripButton cmdPlayBB;
        private System.Windows.Forms.ToolStripButton cmdPlayB;
        private System.Windows.Forms.ToolStripButton cmdStepB;
        private System.Windows.Forms.ToolStripButton cmdRecord;
        private System.Windows.Forms.ToolStripButton cmdStop;
        private System.Windows.Forms.ToolStripButton cmdStepF;
        private System.Windows.Forms.ToolStripButton cmdPlayF;
        private System.Windows.Forms.ToolStripButton cmdPlayFF;
        private System.Windows.Forms.Panel panelUI;
        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.Panel panel2;
        private System.Windows.Forms.PropertyGrid propertyGrid1;
        private System.Windows.Forms.Panel panelUITop;
        private System.Windows.Forms.TrackBar progressBar;
        private System.Windows.Forms.ToolStripButton cmdPlot;
        private System.Windows.Forms.ImageList imageList1;
        private System.Windows.Forms.ToolStripLabel lblStatus;
        private System.Windows.Forms.ToolStripButton cmdCollision;
        private System.Windows.Forms.SaveFileDialog saveFileDialog1;
        private System.Windows.Forms.ToolStripButton cmdAbout;
        private System.Windows.Forms.ToolStripButton cmdHelp;
        private System.Windows.Forms.ToolStripSplitButton cmdMarkerSize;
        private System.Windows.Forms.ToolStripMenuItem mnuMarkerSize001;
        private System.Windows.Forms.ToolStripMenuItem mnuMarkerSize01;
        private System.Windows.Forms.ToolStripMenuItem mnuMarkerSize1;
        private System.Windows.Forms.ToolStripMenuItem mnuMarkerSize10;
        private System.Windows.Forms.ToolStripMenuItem mnuMarkerSize100;
        private System.Windows.Forms.ToolStripButton cmdPreviousAssemblyState;
        private System.Windows.Forms.ToolStripButton cmdNextAssemblyState;
        private System.Windows.Forms.ColorDialog colorDialog1;
       

    }
}
