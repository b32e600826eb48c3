/*
 * Runs a multibody simulation of the active CAD assembly, then plays, steps, records and plots the
 * frames it produced. The control lists the assembly's parts, markers and joints in a tree, edits
 * gravity and simulation settings in a property grid, and streams solver messages into a
 * transcript while a BackgroundWorker polls frames. Once the worker finishes, a WinForms timer
 * moves cadAssembly.CurrentFrame one step per tick, and the trackbar and status label follow it.
 * PopulateMotionPanel or RefreshOrUpdateMotionPanel must run before the other handlers, because
 * they load cadSession and cadAssembly from TELSAFENGlobal.ActiveCADSession. All simulation data,
 * frame position and assembly-state history live in cadAssembly; the panel itself keeps only UI
 * flags and the right-clicked node.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

using BriveTor;
using TELSAFEN;
using System.Threading;

namespace TelviTro
{
    public partial class ARMotionPanel : UserControl
    {
        /// <summary>
        /// cadAssembly is read from cadSession.CADAssembly by the two populate entry points and is
        /// dereferenced without a null check by the handlers below, so those handlers depend on one
        /// of the entry points having run first.
        /// </summary>
        CADSession cadSession;
        CADAssembly cadAssembly;
        /// <summary>
        /// simulationTranscript is created in InitializeUI and docked with Fill into panelUITop,
        /// the same panel as propertyGrid1. Only one of the two is shown at a time: Simulate shows
        /// the transcript, while the gravity and settings buttons show the grid.
        /// </summary>
        RichTextBox simulationTranscript;

        /// <summary>
        /// Both roots are recreated by every PopulateBrowser call. The joint helpers walk
        /// jointTopNode.Nodes and cast each Tag to CADJoint, so only joint nodes may sit directly
        /// under that root.
        /// </summary>
        TreeNode partTopNode, jointTopNode;
        /// <summary>
        /// A System.Windows.Forms.Timer raises Tick on the UI thread, so timer_Tick can change
        /// controls directly; no Interval is set here, so the class default applies. playForward
        /// picks the direction on each tick, isSimulating switches Stop and ExitMotionPanel over to
        /// cancelling the worker, and isRecording makes both Stop and reaching an end frame call
        /// StopRecording.
        /// </summary>
        System.Windows.Forms.Timer timer;
        bool playForward, isSimulating, isRecording;

        /// <summary>
        /// The three context menus are built once in the constructor and shown again on each
        /// right-click. rightClickNode remembers the node the menu was opened for, because the menu
        /// item handlers run later and cannot hit-test. browserTreeContextMenuPoint keeps the spot
        /// where the menu was opened, so enableTrace_Click can reopen the trace menu there.
        /// </summary>
        ContextMenu mnuJointInput, mnuMassInertiaProperties;
        TreeNode rightClickNode;
        ContextMenu mnuMarkerTrace;
        Point browserTreeContextMenuPoint;

        /// <summary>
        /// The worker is created and wired once in InitializeSimulationBackgroundWorker and is
        /// reused for every Simulate click. plotCmdDlg holds the latest plot dialog opened by
        /// cmdPlot_Click.
        /// </summary>
        BackgroundWorker simulationBackgroundWorker;
        PlotCmdDlg plotCmdDlg;

        /// <summary>
        /// The setter replaces only the session; cadAssembly is not touched until
        /// PopulateMotionPanel or RefreshOrUpdateMotionPanel reads the session from TELSAFENGlobal
        /// again.
        /// </summary>
        public CADSession CADSession
        {
            get { return cadSession; }
            set { cadSession = value; }
        }

        /// <summary>
        /// Held in cmdSimulate_Click around ClearSimulationData and ConvertToARM, which prepare the
        /// assembly before the worker thread starts reading cadAssembly.Simulation.
        /// </summary>
        readonly object lockObject = new object();

        /// <summary>
        /// InitializeComponent must come first because InitializeUI adds the transcript to
        /// panelUITop and disables toolbar buttons that it creates. In the trace menu, item 0
        /// (Enable Trace) and item 1 (Set Color) are reached by index in BrowserTree_MouseUp and
        /// enableTrace_Click, so their order here must be kept.
        /// </summary>
        public ARMotionPanel()
        {
            InitializeComponent();
            InitializeUI();
            InitializeSimulationBackgroundWorker();

            timer = new System.Windows.Forms.Timer();
            timer.Tick += new EventHandler(timer_Tick);

            mnuJointInput = new ContextMenu();
            MenuItem menuItem = new MenuItem("Set Joint Input");
            menuItem.Click += new EventHandler(setJointInput_Click);
            mnuJointInput.MenuItems.Add(menuItem);

            mnuMassInertiaProperties = new ContextMenu();
            MenuItem propertiesMenuItem = new MenuItem("Properties");
            propertiesMenuItem.Click += new EventHandler(setMassInertiaProperties_Click);
            mnuMassInertiaProperties.MenuItems.Add(propertiesMenuItem);

            mnuMarkerTrace = new ContextMenu();
            MenuItem itemEnableTrace = new MenuItem();
            itemEnableTrace.Text = "Enable Trace";
            itemEnableTrace.Click += new EventHandler(enableTrace_Click);
            mnuMarkerTrace.MenuItems.Add(itemEnableTrace);
            MenuItem menuItemTraceColor = new MenuItem();
            menuItemTraceColor.Text = "Set Color";
            menuItemTraceColor.Click += new EventHandler(setTraceColor_Click);
            mnuMarkerTrace.MenuItems.Add(menuItemTraceColor);

            // The color dialog is limited to solid colors and does not open the custom color
            // editor, so the trace color chosen is one of the basic choices.
            colorDialog1.SolidColorOnly = true;
            colorDialog1.AllowFullOpen = false;
            // An empty node with a null Tag, so the type tests in the menu handlers simply fail if
            // a handler somehow runs before any right-click.
            rightClickNode = new TreeNode();
        }

        /// <summary>
        /// Playback stays disabled and both the grid and the transcript stay hidden until a session
        /// is loaded and a simulation has produced frames.
        /// </summary>
        void InitializeUI()
        {
            simulationTranscript = new RichTextBox();
            panelUITop.Controls.Add(simulationTranscript);
            simulationTranscript.Dock = DockStyle.Fill;

            EnableAllPlaybackButtons(false);
            HideAllUserControls();
        }

        /// <summary>
        /// Sets only Enabled on the playback and record buttons; it leaves their Checked state
        /// alone, so cmdStop_Click and the frame-end branches clear Checked themselves.
        /// </summary>
        void EnableAllPlaybackButtons(bool _enable)
        {
            EnablePlayBButtons(_enable);
            EnableStopButton(_enable);
            EnablePlayFButtons(_enable);
            EnableRecordButton(_enable);
        }


        /// <summary>
        /// EnableAllControls(true) later shows the grid again but not the transcript.
        /// </summary>
        void HideAllUserControls()
        {
            propertyGrid1.Visible = false;
            simulationTranscript.Visible = false;
        }


        /// <summary>
        /// First-time setup for a session. PopulateBrowser only appends nodes, so the tree is
        /// expected to be empty here. Both assembly-state buttons start disabled because no state
        /// has been stored yet.
        /// </summary>
        internal void PopulateMotionPanel()
        {
            cadSession = TELSAFENGlobal.ActiveCADSession;
            cadAssembly = cadSession.CADAssembly;

            EnableAllControls(true);
            PopulateBrowser();

            cmdPreviousAssemblyState.Enabled = false;
            cmdNextAssemblyState.Enabled = false;
        }

        /// <summary>
        /// Reloads the session and then runs UpdateMotionPanel, which discards existing simulation
        /// data and assembly-state history rather than restoring them.
        /// </summary>
        internal void RefreshOrUpdateMotionPanel()
        {
            cadSession = TELSAFENGlobal.ActiveCADSession;
            cadAssembly = cadSession.CADAssembly;

            UpdateMotionPanel();
        }

        /// <summary>
        /// Rebuilds the panel from whatever cadAssembly still holds. Playback buttons follow the
        /// simulation: with no simulation they are all off; with a simulation but no data they are
        /// off and the frame resets to 0; with data, RefreshPlaybackButtons chooses them from the
        /// current frame. Previous is enabled when the state index is above 0, and Next when it is
        /// below count - 1. Example: 3 states at index 1 enables both buttons, and index 2 enables
        /// only Previous.
        /// </summary>
        internal void RefreshMotionPanel()
        {
            EnableAllControls(true);
            PopulateBrowser();
            if (cadAssembly.Simulation == null)
            {
                EnableAllPlaybackButtons(false);
            }
            else
            {
                if (cadAssembly.Simulation.HasSimulationData)
                {
                    RefreshPlaybackButtons();
                }
                else
                {
                    EnableAllPlaybackButtons(false);
                    cadAssembly.CurrentFrame = 0;
                }
                UpdateProgressBar();
            }
            
            if (cadAssembly.AssemblyStateList != null)
            {
                if (cadAssembly.AssemblyStateIndex > 0)
                {
                    cmdPreviousAssemblyState.Enabled = true;
                }
                else
                {
                    cmdPreviousAssemblyState.Enabled = false;
                }

                if (cadAssembly.AssemblyStateIndex < (cadAssembly.GetAssemblyStateListCount() - 1))
                {
                    cmdNextAssemblyState.Enabled = true;
                }
                else
                {
                    cmdNextAssemblyState.Enabled = false;
                }
            }            
        }

        /// <summary>
        /// Clears the tree before rebuilding it, because PopulateBrowser appends. After
        /// UpdateCADAssembly the old frames no longer match the geometry, so HasSimulationData is
        /// cleared, the frame and state index go back to 0, and the state list is emptied.
        /// AddToAssemblyState is set to false, so the next playback does not push a state.
        /// </summary>
        internal void UpdateMotionPanel()
        {   
            browserTree.Nodes.Clear();
            cadAssembly.UpdateCADAssembly();

            if (cadAssembly.Simulation != null)
            {
                cadAssembly.Simulation.HasSimulationData = false;
                cadAssembly.CurrentFrame = 0;
                ClearProgressBar();
            }

            cadAssembly.AssemblyStateIndex = 0;
            if (cadAssembly.AssemblyStateList != null)
            {
                cadAssembly.AssemblyStateList.Clear();
            }
            cadAssembly.AddToAssemblyState = false;

            cmdPreviousAssemblyState.Enabled = false;
            cmdNextAssemblyState.Enabled = false;

            EnableAllControls(true);
            EnableAllPlaybackButtons(false);

            PopulateBrowser();
        }

        /// <summary>
        /// When a run is in progress, cancellation is requested and the simulation is suspended
        /// first. Any exception from those calls is ignored so that the rest of the teardown (stop
        /// the timer, clear the tree, disable the controls, cadAssembly.ExitMotionPanel) still
        /// runs.
        /// </summary>
        public void ExitMotionPanel()
        {
            if (isSimulating)
            {
                try
                {
                    simulationBackgroundWorker.CancelAsync();
                    cadAssembly.Simulation.DebugASM();
                    cadAssembly.Simulation.SuspendSimulation();
                }
                catch { }
            }
            timer.Stop();
            browserTree.Nodes.Clear();
            simulationTranscript.Visible = false;
            EnableAllControls(false);
            propertyGrid1.SelectedObject = null;
            ClearProgressBar();
            EnableAllPlaybackButtons(false);
            cadAssembly.ExitMotionPanel();
            Refresh();
        }


        /// <summary>
        /// propertyGrid1's visibility follows _enable, but simulationTranscript is not touched
        /// here, so callers hide or show it themselves.
        /// </summary>
        void EnableAllControls(bool _enable)
        {
            browserTree.Enabled = _enable;
            propertyGrid1.Visible = _enable;
            toolStrip1.Enabled = _enable;
            toolStrip2.Enabled = _enable;
            lblStatus.Visible = _enable;
        }

        private void cmdUpdate_Click(object sender, EventArgs e)
        {
            
        }

        /// <summary>
        /// Builds the Components and Joints roots. Image indexes match imageList1: 0 is component,
        /// 1 is marker and 2 is align. Every node's Tag holds the model object, and the click and
        /// right-click handlers dispatch on that Tag's type. Each part node gets Origin and CG
        /// children, followed by its own markers. Only the Joints root is expanded.
        /// </summary>
        void PopulateBrowser()
        {
            partTopNode = new TreeNode("Components");
            partTopNode.ImageIndex = 0;
            partTopNode.SelectedImageIndex = 0;

            jointTopNode = new TreeNode("Joints");
            jointTopNode.ImageIndex = 2;
            jointTopNode.SelectedImageIndex = 2;

            browserTree.Nodes.Add(partTopNode);
            browserTree.Nodes.Add(jointTopNode);

            //Add Parts

            foreach (CADPart cadPart in cadAssembly.PartsList)
            {
                TreeNode partNode = new TreeNode(cadPart.Name);
                partNode.Tag = cadPart;
                partNode.ImageIndex = 0;
                partNode.SelectedImageIndex = 0;

                TreeNode originNode = new TreeNode("Origin");
                originNode.Tag = cadPart.CADOriginMarker;
                originNode.ImageIndex = 1;
                originNode.SelectedImageIndex = 1;

                TreeNode massNode = new TreeNode("CG");
                massNode.Tag = cadPart.CADMassMarker;               
                massNode.ImageIndex = 1;
                massNode.SelectedImageIndex = 1;

                partNode.Nodes.Add(originNode);
                partNode.Nodes.Add(massNode);

                if(cadPart.CADMarkersList.Count > 0)
                {
                    foreach (CADMarker cadMarker in cadPart.CADMarkersList)
                    {
                        TreeNode markerNode = new TreeNode(cadMarker.Name);
                        markerNode.Tag = cadMarker;
                        markerNode.ImageIndex = 1;
                        markerNode.SelectedImageIndex = 1;

                        partNode.Nodes.Add(markerNode);
                    }
                }
                partTopNode.Nodes.Add(partNode);
            }

            //Add Joints
            foreach (CADJoint cadJoint in cadAssembly.JointsList)
            {
                // A joint's icon comes from its own IconIndex, so each joint type picks its image
                // from imageList1.
                TreeNode jointNode = new TreeNode(cadJoint.Name);
                jointNode.Tag = cadJoint;
                jointNode.ImageIndex = cadJoint.IconIndex;
                jointNode.SelectedImageIndex = cadJoint.IconIndex;

                // The two child nodes are labelled with the connected parts' names but tagged with
                // the joint's markers. Clicking one highlights the marker, and right-clicking one
                // opens the trace menu.
                TreeNode i_PointNode = new TreeNode(cadJoint.CADAnyPart1.Name);
                i_PointNode.ImageIndex = 0;
                i_PointNode.SelectedImageIndex = 0;
                i_PointNode.Tag = cadJoint.CADMarker1;

                TreeNode j_PointNode = new TreeNode(cadJoint.CADAnyPart2.Name);
                j_PointNode.ImageIndex = 0;
                j_PointNode.SelectedImageIndex = 0;
                j_PointNode.Tag = cadJoint.CADMarker2;

                jointNode.Nodes.Add(i_PointNode);
                jointNode.Nodes.Add(j_PointNode);

                jointTopNode.Nodes.Add(jointNode);

                if (cadJoint is CADCylindricalJoint)
                {
                    CADCylindricalJoint cadCylindricalJoint = (CADCylindricalJoint)cadJoint;
                    if (cadCylindricalJoint.AnyJointInputEnabled())
                    {
                        // Cylindrical joints with any input enabled are shown in bold. Text is
                        // assigned to itself after the font changes so that the label is laid out
                        // again with the new font; CheckAndHighlightJointNode does the same.
                        Font labelFont = new Font(browserTree.Font, FontStyle.Bold);
                        jointNode.NodeFont = labelFont;
                        jointNode.Text = jointNode.Text;
                    }
                }
            }

            jointTopNode.Expand();
        }

        /// <summary>
        /// Gold highlighting from the previous click is cleared first. CADMassMarker is tested
        /// before CADMarker, so a tag that matches both gets the mass-marker Highlight. The two
        /// roots have no Tag and only clear highlighting. Each test returns as soon as it matches,
        /// so only one Highlight call runs per click.
        /// </summary>
        private void BrowserTree_NodeMouseClick(object sender, TreeNodeMouseClickEventArgs e)
        {
            UnhighlightCADJoints();
            if (e.Node.Tag != null)
            {
                object obj = e.Node.Tag;
                if (obj is CADPart)
                {
                    ((CADPart)obj).Highlight();
                    CADPart cadPart = (CADPart)obj;

                    // Paints gold every joint that has the clicked part on either side. A joint
                    // with the part on both sides is painted twice, which has no further effect.
                    foreach (CADJoint cadJoint in cadAssembly.JointsList)
                    {
                        if (cadJoint.CADAnyPart1 is CADPart)
                        {
                            if ((CADPart)cadJoint.CADAnyPart1 == cadPart)
                            {
                                HighlightCADJoint(cadJoint);
                            }
                        }
                        if (cadJoint.CADAnyPart2 is CADPart)
                        {
                            if ((CADPart)cadJoint.CADAnyPart2 == cadPart)
                            {
                                HighlightCADJoint(cadJoint);
                            }
                        }
                    }                    
                    return;
                }
                if (obj is CADMassMarker)
                {
                    ((CADMassMarker)obj).Highlight();
                    return;
                }
                if (obj is CADMarker)
                {
                    ((CADMarker)obj).Highlight();
                    return;
                }
                if (obj is CADJoint)
                {
                    ((CADJoint)obj).Highlight();
                    return;
                }
            }
        }

        private void browserTree_NodeMouseHover(object sender, TreeNodeMouseHoverEventArgs e)
        {

        }

        /// <summary>
        /// Matches by reference against each joint node's Tag and changes only that node's
        /// BackColor; the CADJoint cast relies on the Joints root holding nothing but joint nodes.
        /// </summary>
        void HighlightCADJoint(CADJoint _cadJoint)
        {
            foreach (TreeNode treeNode in jointTopNode.Nodes)
            {
                if ((CADJoint)treeNode.Tag == _cadJoint)
                {
                    treeNode.BackColor = Color.Gold;
                }
            }
        }

        /// <summary>
        /// Puts every joint node back to the system window color; it runs on each node click and
        /// when the mouse leaves the tree.
        /// </summary>
        void UnhighlightCADJoints()
        {
            foreach (TreeNode treeNode in jointTopNode.Nodes)
            {
                treeNode.BackColor = Color.FromKnownColor(KnownColor.Window) ;
            }
        }

        private void browserTree_MouseLeave(object sender, EventArgs e)
        {
            UnhighlightCADJoints();
        }

        /// <summary>
        /// Only a right button release with a node under the cursor does anything. That node
        /// becomes both the selection and rightClickNode, and the menu is chosen by the Tag's type.
        /// Before the marker menu is shown, its items are synced from IsTracing: Enable Trace is
        /// checked and Set Color enabled only while tracing. Any exception while showing a menu is
        /// swallowed.
        /// </summary>
        private void BrowserTree_MouseUp(object sender, MouseEventArgs e)
        {
            if (e.Button == MouseButtons.Right)
            {
                browserTreeContextMenuPoint = new Point(e.X, e.Y);
                TreeNode node = browserTree.GetNodeAt(browserTreeContextMenuPoint);
                if (node != null)
                {
                    browserTree.SelectedNode = node;
                    rightClickNode = node;

                    try
                    {
                        if (node.Tag is CADCylindricalJoint)
                        {
                            mnuJointInput.Show(browserTree, browserTreeContextMenuPoint);
                        }
                        if (node.Tag is CADPart)
                        {
                            mnuMassInertiaProperties.Show(browserTree, browserTreeContextMenuPoint);
                        }
                        if (node.Tag is CADMarker)
                        {
                            CADMarker cadMarker = (CADMarker)node.Tag;
                            if (cadMarker.IsTracing)
                            {
                                mnuMarkerTrace.MenuItems[0].Checked = true;
                                mnuMarkerTrace.MenuItems[1].Enabled = true;
                            }
                            else
                            {
                                mnuMarkerTrace.MenuItems[0].Checked = false;
                                mnuMarkerTrace.MenuItems[1].Enabled = false;
                            }
                            mnuMarkerTrace.Show(browserTree, browserTreeContextMenuPoint);

                        }

                    }
                    catch { }
                }
            }
        }

        /// <summary>
        /// Opens a modeless joint-input dialog for the remembered node, but only when its Tag is a
        /// CADCylindricalJoint; any exception is shown in a message box.
        /// </summary>
        private void setJointInput_Click(object sender, EventArgs e)
        {
            try
            {
                if (rightClickNode.Tag is CADJoint)
                {
                    CADJoint cadJoint = (CADJoint)rightClickNode.Tag;
                    if (cadJoint != null)
                    {
                        if (cadJoint is CADCylindricalJoint)
                        {
                            SetJointInputCmdDlg setJointInputCmdDlg = new SetJointInputCmdDlg(cadJoint);
                            setJointInputCmdDlg.Show();
                        }

                        

                    }
                }

            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.ToString());
            }
        }

        /// <summary>
        /// Opens a modeless mass-properties dialog for the part on the remembered node; errors are
        /// shown rather than thrown.
        /// </summary>
        private void setMassInertiaProperties_Click(object sender, EventArgs e)
        {
            try
            {
                if (rightClickNode.Tag is CADPart)
                {
                    CADPart cadPart = (CADPart)rightClickNode.Tag;
                    if (cadPart != null)
                    {
                        SetMassPropertiesCmdDlg setMassPropertiesCmdDlg = new SetMassPropertiesCmdDlg(cadPart);
                        setMassPropertiesCmdDlg.Show();
                    }


                }

            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.ToString());
            }
        }

        /// <summary>
        /// Flips the marker's IsTracing and syncs the two menu items to match. It then reopens the
        /// menu at the stored point, so the user can choose Set Color right away after turning
        /// tracing on.
        /// </summary>
        private void enableTrace_Click(object sender, EventArgs e)
        {
            try
            {
                if (rightClickNode.Tag is CADMarker)
                {
                    CADMarker cadMarker = (CADMarker)rightClickNode.Tag;
                    if (cadMarker != null)
                    {
                        if (cadMarker.IsTracing)
                        {
                            cadMarker.IsTracing = false;
                            mnuMarkerTrace.MenuItems[0].Checked = false;
                            mnuMarkerTrace.MenuItems[1].Enabled = false;
                            mnuMarkerTrace.Show(browserTree, browserTreeContextMenuPoint);
                        }
                        else
                        {
                            cadMarker.IsTracing = true;
                            mnuMarkerTrace.MenuItems[0].Checked = true;
                            mnuMarkerTrace.MenuItems[1].Enabled = true;
                            mnuMarkerTrace.Show(browserTree, browserTreeContextMenuPoint);
                        }
                        
                    }


                }

            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.ToString());
            }
        }
        /// <summary>
        /// The modal color dialog starts from the marker's current TraceColor, and the marker is
        /// changed only when the user presses OK.
        /// </summary>
        private void setTraceColor_Click(object sender, EventArgs e)
        {
            try
            {
                if (rightClickNode.Tag is CADMarker)
                {
                    CADMarker cadMarker = (CADMarker)rightClickNode.Tag;
                    if (cadMarker != null)
                    {
                        colorDialog1.Color = cadMarker.TraceColor;
                        DialogResult dr = colorDialog1.ShowDialog();
                        if (dr == DialogResult.OK)
                        {
                            cadMarker.TraceColor = colorDialog1.Color;
                        }
                    }
                }

            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.ToString());
            }
        }

        /// <summary>
        /// DoWork runs on a thread-pool thread, so it must not touch controls; it sends solver
        /// messages through ReportProgress instead. When the worker is started from the UI thread,
        /// ProgressChanged and RunWorkerCompleted run on the UI thread, and that is where the
        /// transcript and buttons are updated.
        /// </summary>
        void InitializeSimulationBackgroundWorker()
        {
            simulationBackgroundWorker = new BackgroundWorker();
            simulationBackgroundWorker.WorkerReportsProgress = true;
            simulationBackgroundWorker.WorkerSupportsCancellation = true;
            simulationBackgroundWorker.DoWork += new DoWorkEventHandler(simulationBackgroundWorker_DoWork);
            simulationBackgroundWorker.RunWorkerCompleted += new RunWorkerCompletedEventHandler(simulationBackgroundWorker_RunWorkerCompleted);
            simulationBackgroundWorker.ProgressChanged += new ProgressChangedEventHandler(simulationBackgroundWorker_ProgressChanged);
            
        }

        /// <summary>
        /// isSimulating is set before anything else, so Stop and ExitMotionPanel take the cancel
        /// path during the run. toolStrip1 is disabled so Simulate cannot be clicked again while
        /// the worker is busy; RunWorkerAsync throws InvalidOperationException if it is started
        /// twice.
        /// </summary>
        private void cmdSimulate_Click(object sender, EventArgs e)
        {
            // Lock lockObject
            isSimulating = true;
            cmdSimulate.Checked = true;
            toolStrip1.Enabled = false;
            propertyGrid1.Visible = false;
            simulationTranscript.Visible = true;
            EnableStopButton(true);
            EnablePlayBButtons(false);
            EnablePlayFButtons(false);
            EnableRecordButton(false);
            // The trackbar's Minimum is 1, and a TrackBar throws if Value falls outside
            // Minimum..Maximum. No_Of_Frames is accepted only as a positive integer in the grid,
            // so Maximum is at least 1 and a Value of 1 is valid.
            progressBar.Maximum = cadAssembly.SimulationSettings.No_Of_Frames;
            progressBar.Value = 1;
            lblStatus.Text = "";

            try
            {
                // The old frames are cleared and the assembly is converted again to match the
                // current geometry, before the worker starts reading cadAssembly.Simulation.
                lock (lockObject)
                {
                    cadAssembly.ClearSimulationData();
                    cadAssembly.ConvertToARM();                 //Refresh ARM Objects to reflect Geometry changes
                }
                
                simulationTranscript.Text = "";
                Thread.Sleep(500);
                simulationBackgroundWorker.RunWorkerAsync();
            }
            catch(Exception ex)
            {
                MessageBox.Show("Error in cmdSimulate!" + ex.ToString());
            }
        }


        /// <summary>
        /// The solver is started on the worker thread, and its first messages are trimmed and
        /// reported with progress 0. Exceptions are caught here, so RunWorkerCompleted sees no
        /// e.Error for them.
        /// </summary>
        void simulationBackgroundWorker_DoWork(object sender, DoWorkEventArgs e)
        {

            try
            {
                Simulation arm2Simulation = cadAssembly.Simulation;
                arm2Simulation.StartDynamic();

                string messages = arm2Simulation.Messages();
                simulationBackgroundWorker.ReportProgress(0, messages.Trim());

                bool isNotdone = true;
                // The frame counter is a short, the same type that RunWorkerCompleted passes to
                // CheckFrame with (short)1.
                short arm2cFrame = 1;
                int millisecondsSleep = 100;

                // Frames are polled in order from 1. If a frame is not ready while the solver
                // still runs, the loop sleeps 100 ms. It ends only when the next frame is still
                // missing after IsSimulating reports false (the run may store its last frames
                // between the two calls), or when cancellation is requested. Example: a
                // run that produced 50 frames exits after CheckFrame(51) fails with the solver
                // stopped.
                while (isNotdone && !simulationBackgroundWorker.CancellationPending)
                {
                    if (arm2Simulation.CheckFrame(arm2cFrame))
                    {
                        arm2Simulation.PopulateSimData(arm2cFrame);
                        arm2cFrame++;
                    }
                    else
                    {
                        if (arm2Simulation.IsSimulating())
                        {
                            Thread.Sleep(millisecondsSleep);
                        }
                        else if (!arm2Simulation.CheckFrame(arm2cFrame))
                        {
                            isNotdone = false;
                        }
                    }

                    messages = arm2Simulation.Messages();
                    // Messages are reported after every pass, including passes that only slept.
                    // ProgressChanged ignores the percentage and uses only the message text.
                    simulationBackgroundWorker.ReportProgress((int)arm2cFrame, messages);
                }
                // Setting e.Cancel makes e.Cancelled true in RunWorkerCompleted, which then writes
                // the cancellation banner.
                if (simulationBackgroundWorker.CancellationPending)
                {
                    e.Cancel = true;
                }
                else
                {
                    e.Result = "Done";
                }

            }
            catch (Exception ex)
            {
                MessageBox.Show("Error in simulationBackgroundWorker_DoWork!" + ex.ToString()); 
            }
        }

        /// <summary>
        /// Does nothing once cancellation has been requested, and skips empty message strings. A
        /// message containing "Elapsed" adds a "Wrapping Up" line. RunWorkerCompleted later
        /// searches the transcript for that line to decide whether the run finished.
        /// </summary>
        void simulationBackgroundWorker_ProgressChanged(object sender, ProgressChangedEventArgs e)
        {
            try
            {
                if (simulationBackgroundWorker.CancellationPending.Equals(false))
                {
                    string text = e.UserState.ToString();
                    if (text != "")
                    {
                        simulationTranscript.AppendText(text);
                        if (text.Contains("Elapsed"))
                        {
                            simulationTranscript.AppendText("\n\nWrapping Up...\n\n");
                            ScrollDownTranscript();
                        }
                        ScrollDownTranscript();
                    }
                }

            }
            catch { }

        }


        /// <summary>
        /// Runs on the UI thread after DoWork returns. A cancelled run collapses the trackbar to a
        /// single position. A run counts as complete only when "Wrapping Up" is in the transcript
        /// and frame 1 exists; it then marks the data as present, enables forward playback and
        /// Record, and sets AddToAssemblyState so the first forward play, step or jump to the end
        /// stores a state. The reset at the end runs on every path.
        /// </summary>
        void simulationBackgroundWorker_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {

            string NewLine = System.Environment.NewLine;

            try
            {
                if (e.Error != null)
                {
                    MessageBox.Show(e.Error.Message);
                }
                else if (e.Cancelled)
                {
                    simulationTranscript.AppendText(NewLine + "*****************************************" + NewLine + "Simulation Cancelled" + NewLine);
                    ScrollDownTranscript();
                    // With Minimum 1, a Maximum of 1 leaves exactly one position, so the Value of
                    // 1 set later stays in range.
                    progressBar.Maximum = 1;                    
                }
                else
                {
                    simulationTranscript.AppendText(NewLine);
                    ScrollDownTranscript();
                }

                Simulation arm2Simulation = cadAssembly.Simulation;

                // If DebugASM throws, the simulation is suspended and the UI reset runs right
                // away; the completion test and the shared reset below then run as well.
                try
                {
                    arm2Simulation.DebugASM();
                }
                catch 
                {
                    progressBar.Maximum = 1;
                    arm2Simulation.SuspendSimulation();
                    cadAssembly.CurrentFrame = 0;
                    playForward = true;
                    progressBar.Value = 1;
                    cmdSimulate.Checked = false;
                    toolStrip1.Enabled = true;
                    EnableStopButton(false);
                    isSimulating = false;
                }

                if (simulationTranscript.Text.Contains("Wrapping Up"))
                {
                    if (arm2Simulation.CheckFrame((short)1))
                    {
                        simulationTranscript.AppendText("Simulation Complete" + "\n");
                        ScrollDownTranscript();

                        // The trackbar spans 1..FrameNoMax to match UpdateProgressBar, which shows
                        // frame index i as position i + 1. Example: with 50 frames, the last index
                        // 49 shows as 50/50.
                        progressBar.Maximum = cadAssembly.Simulation.FrameNoMax;
                        cadAssembly.Simulation.HasSimulationData = true;
                        EnablePlayFButtons(true);
                        EnablePlayBButtons(false);
                        EnableRecordButton(true);

                        cadAssembly.AddToAssemblyState = true;
                    }
                    else
                    {
                        progressBar.Maximum = 1;
                        cadAssembly.CurrentFrame = 0;
                        progressBar.Value = 1;
                        cmdSimulate.Checked = false;
                        toolStrip1.Enabled = true;
                        EnableStopButton(false);
                        isSimulating = false;
                    }
                }
                // Shared reset for every ending: suspend the solver, return to frame 0 with
                // forward as the direction, re-enable the main toolbar, disable Stop and clear
                // isSimulating so Stop goes back to controlling playback.
                arm2Simulation.SuspendSimulation();
                cadAssembly.CurrentFrame = 0;
                playForward = true;
                progressBar.Value = 1;
                cmdSimulate.Checked = false;
                toolStrip1.Enabled = true;
                EnableStopButton(false);
                isSimulating = false;

            }
            catch { }

        }

        /// <summary>
        /// Hides the transcript and puts the gravity settings in the grid. Assigning null first
        /// makes the next assignment load the object again, even if it was already selected.
        /// </summary>
        private void cmdSetGravity_Click(object sender, EventArgs e)
        {
            simulationTranscript.Visible = false;
            propertyGrid1.Visible = true;
            propertyGrid1.SelectedObject = null;
            propertyGrid1.SelectedObject = cadAssembly.GravitySettings;
        }

        /// <summary>
        /// Same swap as for gravity, but loads the simulation settings, whose No_Of_Frames sets the
        /// trackbar range on the next run.
        /// </summary>
        private void cmdSimulationSettings_Click(object sender, EventArgs e)
        {

            simulationTranscript.Visible = false;
            propertyGrid1.Visible = true;
            propertyGrid1.SelectedObject = null;
            propertyGrid1.SelectedObject = cadAssembly.SimulationSettings;
        }

        /// <summary>
        /// PropertyGrid raises this after the new value has already been stored, so an invalid
        /// value is undone by writing e.OldValue back through the property descriptor before the
        /// warning appears. Rules by label: X, Y and Z components may be any double; Time_Start
        /// must be 0 or more; Time_End and Error_Tolerance must be above 0; No_Of_Frames must be a
        /// positive int. Labels not listed here are accepted without a check.
        /// </summary>
        private void propertyGrid1_PropertyValueChanged(object s, PropertyValueChangedEventArgs e)
        {
            bool b = true;
            switch (e.ChangedItem.Label)
            {
                case "X_Component": b = IsValidDouble(e.ChangedItem.Value);
                    if (!b)
                    {
                        e.ChangedItem.PropertyDescriptor.SetValue(propertyGrid1.SelectedObject, e.OldValue);
                        MessageBox.Show("Please Enter a Valid Value", TELSAFENGlobal.GetProductName(), MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    }
                    break;

                case "Y_Component": b = IsValidDouble(e.ChangedItem.Value);
                    if (!b)
                    {
                        e.ChangedItem.PropertyDescriptor.SetValue(propertyGrid1.SelectedObject, e.OldValue);
                        MessageBox.Show("Please Enter a Valid Value", TELSAFENGlobal.GetProductName(), MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    }
                    break;

                case "Z_Component": b = IsValidDouble(e.ChangedItem.Value);
                    if (!b)
                    {
                        e.ChangedItem.PropertyDescriptor.SetValue(propertyGrid1.SelectedObject, e.OldValue);
                        MessageBox.Show("Please Enter a Valid Value", TELSAFENGlobal.GetProductName(), MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    }
                    break;


                case "Time_Start": b = IsValidDoubleNonNegative(e.ChangedItem.Value);
                    if (!b)
                    {
                        e.ChangedItem.PropertyDescriptor.SetValue(propertyGrid1.SelectedObject, e.OldValue);
                        MessageBox.Show("Please Enter a Valid Non-Negative Value", TELSAFENGlobal.GetProductName(), MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    }
                    break;

                case "Time_End": b = IsValidDoublePositive(e.ChangedItem.Value);
                    if (!b)
                    {
                        e.ChangedItem.PropertyDescriptor.SetValue(propertyGrid1.SelectedObject, e.OldValue);
                        MessageBox.Show("Please Enter a Valid Positive Value", TELSAFENGlobal.GetProductName(), MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    }
                    break;

                case "No_Of_Frames": b = IsValidIntPositive(e.ChangedItem.Value);
                    if (!b)
                    {
                        e.ChangedItem.PropertyDescriptor.SetValue(propertyGrid1.SelectedObject, e.OldValue);
                        MessageBox.Show("Please Enter a Positive Integer", TELSAFENGlobal.GetProductName(), MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    }
                    break;

                case "Error_Tolerance": b = IsValidDoublePositive(e.ChangedItem.Value);
                    if (!b)
                    {
                        e.ChangedItem.PropertyDescriptor.SetValue(propertyGrid1.SelectedObject, e.OldValue);
                        MessageBox.Show("Please Enter a Valid Positive Value", TELSAFENGlobal.GetProductName(), MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    }
                    break;

                default:
                    break;

            }
        }

        /// <summary>
        /// An unboxing cast succeeds only when the boxed value is exactly a double, so a boxed
        /// float or int throws, is caught, and counts as invalid. Example: a boxed 9.81 is valid,
        /// while null is invalid.
        /// </summary>
        bool IsValidDouble(object _object)
        {
            bool valid = true;
            if (_object == null)
            {
                valid = false;
            }
            else
            {
                try
                {
                    double value = (double)_object;
                }
                catch
                {
                    valid = false;
                }
            }
            return valid;
        }

        /// <summary>
        /// Example: 0.0 and -2.5 are rejected, 0.001 is accepted; a value that is not a boxed
        /// double fails the cast and is rejected as well.
        /// </summary>
        bool IsValidDoublePositive(object _object)
        {
            bool valid = true;
            if (_object == null)
            {
                valid = false;
            }
            else
            {
                try
                {
                    double value = (double)_object;
                    if (value <= 0)
                    {
                        valid = false;
                    }

                }
                catch
                {
                    valid = false;
                }
            }
            return valid;
        }

        /// <summary>
        /// Example: 0.0 is accepted here, unlike in IsValidDoublePositive, and -0.5 is rejected.
        /// </summary>
        bool IsValidDoubleNonNegative(object _object)
        {
            bool valid = true;
            if (_object == null)
            {
                valid = false;
            }
            else
            {
                try
                {
                    double value = (double)_object;
                    if (value < 0)
                    {
                        valid = false;
                    }

                }
                catch
                {
                    valid = false;
                }
            }
            return valid;
        }

        /// <summary>
        /// Unboxes to int, so only a boxed int can pass. Example: 0 is rejected, 1 is accepted.
        /// </summary>
        bool IsValidIntPositive(object _object)
        {
            bool valid = true;
            if (_object == null)
            {
                valid = false;
            }
            else
            {
                try
                {
                    int value = (int)_object;
                    if (value <= 0)
                    {
                        valid = false;
                    }
                }
                catch
                {
                    valid = false;
                }
            }
            return valid;
        }

        /// <summary>
        /// ShowPlayFButtons leaves Play Forward enabled but checked, and disables step and jump
        /// forward while the timer runs. A pending assembly state is stored before the first frame
        /// moves. The timer then advances until ShowNextFrame reaches the last frame or Stop is
        /// pressed.
        /// </summary>
        private void cmdPlayF_Click(object sender, EventArgs e)
        {
            playForward = true;
            EnableStopButton(true);
            EnablePlayBButtons(false);
            EnableStopButton(true);
            ShowPlayFButtons(true);
            EnableRecordButton(false);
            
            CheckAndAddToAssemblyState();
            cadAssembly.CheckAndEnableConstraints(false);
            cadAssembly.CheckAndEnableTrace();
            timer.Start();
        }

        /// <summary>
        /// Mirrors forward play. It does not call CheckAndAddToAssemblyState, so only forward
        /// movement stores the state left by a new simulation.
        /// </summary>
        private void cmdPlayB_Click(object sender, EventArgs e)
        {
            playForward = false;
            EnableStopButton(true);
            EnablePlayFButtons(false);
            EnableStopButton(true);
            ShowPlayBButtons(true);
            EnableRecordButton(false);

            cadAssembly.CheckAndEnableConstraints(false);
            cadAssembly.CheckAndEnableTrace();
            timer.Start();
        }

        /// <summary>
        /// Checked marks the running direction, and the step and jump buttons for that direction
        /// are disabled while it runs; cmdStop_Click and ShowNextFrame clear Checked again.
        /// </summary>
        void ShowPlayFButtons(bool _show)
        {
            cmdPlayF.Checked = _show;
            cmdPlayFF.Enabled = !_show;
            cmdStepF.Enabled = !_show;
        }

        void ShowPlayBButtons(bool _show)
        {
            cmdPlayB.Checked = _show;
            cmdPlayBB.Enabled = !_show;
            cmdStepB.Enabled = !_show;
        }

        /// <summary>
        /// Moves one frame, and Previous becomes possible because the frame is no longer 0. Record
        /// is offered only at an end frame, so it is turned off here.
        /// </summary>
        private void cmdStepF_Click(object sender, EventArgs e)
        {
            ShowNextFrame();
            EnablePlayBButtons(true);
            EnableRecordButton(false);

            CheckAndAddToAssemblyState();
            cadAssembly.CheckAndEnableConstraints(false);
        }

        /// <summary>
        /// One frame back; forward movement is possible again, and Record is turned off because the
        /// position is now between the ends.
        /// </summary>
        private void cmdStepB_Click(object sender, EventArgs e)
        {
            ShowPreviousFrame();
            EnablePlayFButtons(true);
            EnableRecordButton(false);

            cadAssembly.CheckAndEnableConstraints(false);
        }

        /// <summary>
        /// Tracing is switched off before the jump; it comes back only when play or record calls
        /// CheckAndEnableTrace. At frame 0, only forward movement and Record make sense, and
        /// playForward is set to true so a recording started here plays forward.
        /// </summary>
        private void cmdPlayBB_Click(object sender, EventArgs e)
        {
            cadAssembly.DisableTrace();
            cadAssembly.CurrentFrame = 0;
            cadAssembly.ShowFrame();
            EnablePlayBButtons(false);
            EnablePlayFButtons(true);
            EnableStopButton(false);
            EnableRecordButton(true);
            playForward = true;

            UpdateProgressBar();
            cadAssembly.CheckAndEnableConstraints(false);
        }

        /// <summary>
        /// Jumps to the last index, FrameNoMax - 1, and stores any pending assembly state as
        /// forward play would. playForward is set to false, so a recording started here runs
        /// backward.
        /// </summary>
        private void cmdPlayFF_Click(object sender, EventArgs e)
        {
            cadAssembly.DisableTrace();
            cadAssembly.CurrentFrame = cadAssembly.Simulation.FrameNoMax - 1;
            cadAssembly.ShowFrame();

            CheckAndAddToAssemblyState();

            EnablePlayBButtons(true);
            EnablePlayFButtons(false);
            EnableStopButton(false);
            EnableRecordButton(true);
            playForward = false;

            UpdateProgressBar();
            cadAssembly.CheckAndEnableConstraints(false);
            
        }

        /// <summary>
        /// While the simulation runs, Stop only requests cancellation; the worker sees
        /// CancellationPending and RunWorkerCompleted does the full reset. During playback it stops
        /// the timer, makes both directions available, syncs the trackbar and ends any recording.
        /// </summary>
        private void cmdStop_Click(object sender, EventArgs e)
        {
            if (isSimulating)
            {
                simulationBackgroundWorker.CancelAsync();
                cmdSimulate.Checked = false;
                toolStrip1.Enabled = true;
                EnablePlayFButtons(false);
                EnablePlayBButtons(false);
                EnableStopButton(false);
            }
            else
            {
                timer.Stop();
                EnablePlayFButtons(true);
                EnablePlayBButtons(true);
                EnableStopButton(false);
                cmdPlayF.Checked = false;
                cmdPlayB.Checked = false;

                UpdateProgressBar();
                if (isRecording)
                {
                    StopRecording();
                }
            }
        }

        /// <summary>
        /// A one-shot flag. A completed simulation sets AddToAssemblyState, and the first forward
        /// play, step or jump to the end stores one state and clears the flag. The new state is the
        /// last one in the list, so Next is disabled and Previous enabled.
        /// </summary>
        void CheckAndAddToAssemblyState()
        {
            if (cadAssembly.AddToAssemblyState)
            {
                cadAssembly.AddAssemblyState();
                cmdNextAssemblyState.Enabled = false;
                cmdPreviousAssemblyState.Enabled = true;
                cadAssembly.AddToAssemblyState = false;
            }
        }

        /// <summary>
        /// Ends the recording on cadAssembly and makes the Record button available again for the
        /// next take.
        /// </summary>
        void StopRecording()
        {
            cadAssembly.StopRecording();
            cmdRecord.Checked = false;
            EnableRecordButton(true);
            isRecording = false;
        }

        /// <summary>
        /// Frames are zero-based but the trackbar starts at 1, so Value is CurrentFrame + 1.
        /// Example: frame 0 of 50 shows 1/50. The label uses the trackbar's own Maximum, so it
        /// reads correctly only after Maximum has been set to FrameNoMax.
        /// </summary>
        void UpdateProgressBar()
        {
            int currentFrame = cadAssembly.CurrentFrame;
            int frameMax = cadAssembly.Simulation.FrameNoMax;
            progressBar.Value = currentFrame + 1;
            lblStatus.Text = progressBar.Value.ToString() + "/" + progressBar.Maximum.ToString();
        }

        /// <summary>
        /// Returns the trackbar to its Minimum of 1 and leaves Maximum as it is.
        /// </summary>
        void ClearProgressBar()
        {
            progressBar.Value = 1;
            lblStatus.Text = "";
        }

        /// <summary>
        /// Example with FrameNoMax 50: frame 0 enables forward and Record; frame 49 enables
        /// backward and Record; frame 20 enables both directions but not Record. Recording is
        /// therefore offered only from an end frame.
        /// </summary>
        void RefreshPlaybackButtons()
        {
            int currentFrame = cadAssembly.CurrentFrame;
            if (currentFrame == 0)
            {
                EnablePlayFButtons(true);
                EnablePlayBButtons(false);
                EnableRecordButton(true);
            }
            else if (currentFrame == cadAssembly.Simulation.FrameNoMax - 1)
            {
                EnablePlayFButtons(false);
                EnablePlayBButtons(true);
                EnableRecordButton(true);
            }
            else
            {
                EnablePlayFButtons(true);
                EnablePlayBButtons(true);
                EnableRecordButton(false);
            }
        }

        /// <summary>
        /// Play Backward, First Frame and Previous Frame always change their Enabled state
        /// together.
        /// </summary>
        void EnablePlayBButtons(bool _enable)
        {
            cmdPlayB.Enabled = _enable;
            cmdPlayBB.Enabled = _enable;
            cmdStepB.Enabled = _enable;
        }

        void EnableStopButton(bool _enable)
        {
            cmdStop.Enabled = _enable;
        }
        void EnableRecordButton(bool _enable)
        {
            cmdRecord.Enabled = _enable;
        }

        /// <summary>
        /// Play Forward, Last Frame and Next Frame always change their Enabled state together.
        /// </summary>
        void EnablePlayFButtons(bool _enable)
        {
            cmdPlayF.Enabled = _enable;
            cmdPlayFF.Enabled = _enable;
            cmdStepF.Enabled = _enable;
        }

        /// <summary>
        /// Recording also uses this tick, and cmdRecord_Click does not set playForward. A recording
        /// therefore runs in whichever direction the last jump or frame end left.
        /// </summary>
        void timer_Tick(object sender, EventArgs e)
        {
            if (playForward)
            {
                ShowNextFrame();
            }
            else
            {
                ShowPreviousFrame();
            }
        }

        /// <summary>
        /// Advances while the frame is below the last index. Example: FrameNoMax 3 holds frames 0,
        /// 1 and 2, so the call made at frame 2 stops the timer instead. At the end, the direction
        /// flips to backward, the backward buttons and Record become available, and any recording
        /// stops. The trackbar is synced on both branches.
        /// </summary>
        void ShowNextFrame()
        {
            if (cadAssembly.CurrentFrame < cadAssembly.Simulation.FrameNoMax - 1)
            {
                cadAssembly.CurrentFrame += 1;
                cadAssembly.ShowFrame();
            }
            else
            {
                timer.Stop();
                cmdPlayF.Checked = false;
                EnablePlayFButtons(false);
                EnablePlayBButtons(true);
                EnableStopButton(false);
                EnableRecordButton(true);
                playForward = false;

                if (isRecording)
                {
                    StopRecording();
                }
            }
            UpdateProgressBar();
        }

        /// <summary>
        /// Mirror of ShowNextFrame: it stops at frame 0, flips the direction to forward and ends
        /// any recording there.
        /// </summary>
        void ShowPreviousFrame()
        {
            if (cadAssembly.CurrentFrame > 0)
            {
                cadAssembly.CurrentFrame -= 1;
                cadAssembly.ShowFrame();
            }
            else
            {
                timer.Stop();
                cmdPlayB.Checked = false;
                EnablePlayBButtons(false);
                EnablePlayFButtons(true);
                EnableStopButton(false);
                EnableRecordButton(true);
                playForward = true;
                if (isRecording)
                {
                    StopRecording();
                }
            }
            UpdateProgressBar();
        }

        /// <summary>
        /// Plotting requires HasSimulationData, which only a completed run sets; each click opens a
        /// new modeless dialog.
        /// </summary>
        private void cmdPlot_Click(object sender, EventArgs e)
        {
            if (cadAssembly.Simulation.HasSimulationData)
            {
                plotCmdDlg = new PlotCmdDlg(cadAssembly);
                plotCmdDlg.Show();
            }
            else
            {
                MessageBox.Show("No Simulation Data to Plot!!");
            }
        }

        void ScrollDownTranscript()
        {
            simulationTranscript.ScrollToCaret();
        }

        /// <summary>
        /// A click while already recording does nothing. Only OK in the modal recorder dialog
        /// starts a take. Both direction groups are disabled so only Stop can end it early;
        /// otherwise it ends at the next end frame.
        /// </summary>
        private void cmdRecord_Click(object sender, EventArgs e)
        {
            if (!isRecording)
            {
                VideoRecorderCmdDlg videoRecorderCmdDlg = new VideoRecorderCmdDlg();
                DialogResult dr = videoRecorderCmdDlg.ShowDialog(this);

                if (dr == DialogResult.OK)
                {
                    Thread.Sleep(100);
                    EnablePlayBButtons(false);
                    EnablePlayFButtons(false);
                    cmdRecord.Checked = true;
                    EnableStopButton(true);
                    isRecording = true;

                    cadAssembly.CheckAndEnableConstraints(false);
                    cadAssembly.StartRecording();
                    cadAssembly.CheckAndEnableTrace();
                    timer.Start();
                }
            }
        }

        private void cmdSave_Click(object sender, EventArgs e)
        {

        }

        /// <summary>
        /// The help file path is built from the add-in's common application data folder and opened
        /// with Process.Start, which passes it to the shell's file association.
        /// </summary>
        private void cmdHelp_Click(object sender, EventArgs e)
        {
            string fileName;
            fileName = TELSAFENGlobal.GetAddinCommonAppDataDir();
            fileName += "\\SolsaRen2012.chm";
            System.Diagnostics.Process.Start(fileName);
        }

        private void cmdAbout_Click(object sender, EventArgs e)
        {
            AboutCmdDlg aboutCmdDlg = new AboutCmdDlg();
            aboutCmdDlg.ShowDialog();
        }

        /// <summary>
        /// Called from outside the panel after a joint's input settings change. The joint is
        /// matched by reference against each joint node's Tag, and the CADCylindricalJoint cast
        /// requires the joint passed in to be cylindrical. The node is bold when any input is
        /// enabled and regular otherwise, as in PopulateBrowser.
        /// </summary>
        internal void CheckAndHighlightJointNode(CADJoint _cadJoint)
        {
            foreach (TreeNode treeNode in jointTopNode.Nodes)
            {
                if (_cadJoint == (CADJoint)treeNode.Tag)
                {
                    if (((CADCylindricalJoint)_cadJoint).AnyJointInputEnabled())
                    {
                        Font labelFont = new Font(browserTree.Font, FontStyle.Bold);
                        treeNode.NodeFont = labelFont;
                        treeNode.Text = treeNode.Text;
                    }
                    else
                    {
                        Font labelFont = new Font(browserTree.Font, FontStyle.Regular);
                        treeNode.NodeFont = labelFont;
                        treeNode.Text = treeNode.Text;
                    }
                }

            }
        }

        /// <summary>
        /// Each marker-size menu item writes one fixed scale to cadAssembly.MarkerSize; the five
        /// items cover 0.01 to 100 in steps of ten.
        /// </summary>
        private void mnuMarkerSize001_Click(object sender, EventArgs e)
        {
            cadAssembly.MarkerSize = 0.01;
        }

        private void mnuMarkerSize01_Click(object sender, EventArgs e)
        {
            cadAssembly.MarkerSize = 0.1;
        }

        private void mnuMarkerSize1_Click(object sender, EventArgs e)
        {
            cadAssembly.MarkerSize = 1.0;
        }

        private void mnuMarkerSize10_Click(object sender, EventArgs e)
        {
            cadAssembly.MarkerSize = 10.0;
        }

        private void mnuMarkerSize100_Click(object sender, EventArgs e)
        {
            cadAssembly.MarkerSize = 100.0;
        }

        /// <summary>
        /// Moves back one stored assembly state, then recomputes the two buttons from the new
        /// index. Example: with 3 states, going from index 2 to 1 leaves both buttons enabled. The
        /// frames belonged to the state that was left, so the simulation data is cleared and
        /// playback and the trackbar are reset.
        /// </summary>
        private void cmdPreviousAssemblyState_Click(object sender, EventArgs e)
        {
            cadAssembly.UpdateAssemblyState(-1);
            if (cadAssembly.AssemblyStateIndex == 0)
            {
                cmdPreviousAssemblyState.Enabled = false;
            }
            if (cadAssembly.AssemblyStateIndex == cadAssembly.GetAssemblyStateListCount() - 1)
            {
                cmdNextAssemblyState.Enabled = false;
            }
            else
            {
                cmdNextAssemblyState.Enabled = true;
            }

            cadAssembly.ClearSimulationData();
            EnableAllPlaybackButtons(false);
            ClearProgressBar();
        }

        /// <summary>
        /// After stepping forward, Previous is always possible, and Next is disabled when the last
        /// state is reached. Example: with 2 states, going from 0 to 1 disables Next. As with
        /// Previous, the old frames are cleared.
        /// </summary>
        private void cmdNextAssemblyState_Click(object sender, EventArgs e)
        {            
            cadAssembly.UpdateAssemblyState(1);
            cmdPreviousAssemblyState.Enabled = true;
            if (cadAssembly.AssemblyStateIndex == cadAssembly.GetAssemblyStateListCount() - 1)
            {
                cmdNextAssemblyState.Enabled = false;
            }
            cadAssembly.ClearSimulationData();
            EnableAllPlaybackButtons(false);
            ClearProgressBar();
        }
    }
}
