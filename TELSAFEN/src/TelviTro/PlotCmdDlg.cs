/*
 * A Windows Forms dialog that lets the user pick simulation quantities from a tree of parts,
 * markers and joints and draws each one as a ZedGraph curve of value against time. The constructor
 * builds the tree once from the assembly, and every leaf carries its own GraphPlot in its Tag.
 * Clicking a leaf flips its image between unchecked (3) and checked (4), fills the GraphPlot from
 * the marker, joint or joint input found through the leaf's parents, and adds or removes the
 * matching curve. plotCurveDictionary links each shown GraphPlot to its curve, so property-grid
 * edits can rebuild that curve and the CSV export, offered in the chart's context menu, can walk
 * every shown curve.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Text;
using System.Windows.Forms;

using ZedGraph;
using BriveTor;
using TELSAFEN;

namespace TelviTro
{
	/// <summary>
	/// The chart fills the left panel, and the right panel holds the selection tree above a
	/// property grid for the plot last checked.
	/// </summary>
	public class PlotCmdDlg : System.Windows.Forms.Form
	{
		/// <summary>
		/// Source of the parts and joints lists, read only while the tree is built.
		/// </summary>
		CADAssembly cadAssembly;
		/// <summary>
		/// Holds one entry per curve now on the chart, keyed by the GraphPlot object taken from a
		/// leaf's Tag; Dictionary.Add throws on a key already present, so a plot must be removed
		/// before it is added again.
		/// </summary>
		Dictionary<GraphPlot, CurveItem> plotCurveDictionary;
		/// <summary>
		/// Set by InitializeGraph, so it must run before any curve is added.
		/// </summary>
		GraphPane graphPane;

		// CSV file
		System.IO.StreamWriter csvWriter;

		private IContainer components;
		private SplitContainer splitContainer1;
		private ZedGraphControl zg1;
		private SplitContainer splitContainer2;
		private TreeView treeView1;
		private ImageList imageList1;
		private PropertyGrid propertyGrid1;
		private SaveFileDialog saveFileDialog1;

		/// <summary>
		/// InitializeComponent must run first because it creates zg1, treeView1 and the other
		/// controls that the following calls use.
		/// </summary>
		public PlotCmdDlg(CADAssembly _cadAssembly)
		{
			InitializeComponent();

			cadAssembly = _cadAssembly;
			plotCurveDictionary = new Dictionary<GraphPlot, CurveItem>();

			InitializeGraph();
			UpdateGraphTreeView();

			// ZedGraph calls this builder when it builds the chart's right-click menu, which is
			// how the CSV export item appears.
			zg1.ContextMenuBuilder += new ZedGraphControl.ContextMenuBuilderEventHandler(MyContextMenuBuilder);
		}

		private void InitializeGraph()
		{
			// Every later curve operation in this class goes through this cached pane.
			graphPane = zg1.GraphPane;

			// Set the title and axis labels
			graphPane.CurveList.Clear();
			graphPane.Title.Text = "Plot";
			graphPane.XAxis.Title.Text = "Time";
			graphPane.YAxis.Title.Text = "Value (SI Unit)";

			// Fill the pane background with a color gradient
			graphPane.Fill = new Fill(Color.White, Color.FromArgb(220, 220, 255), 45.0f);

			// Show the x axis grid
			graphPane.XAxis.MajorGrid.IsVisible = true;
			graphPane.YAxis.MajorGrid.IsVisible = true;
		}

		/// <summary>
		/// Populates the tree view with available parts, joints and possible
		/// plots
		/// </summary>
		private void UpdateGraphTreeView()
		{
            // Clearing first lets the tree be rebuilt; new nodes get new GraphPlot tags, while
            // curves already in plotCurveDictionary are left as they are.
            treeView1.Nodes.Clear();

            // Create Part Node
            TreeNode partsTopNode = new TreeNode("Components");
            // Image 1 is component.png in imageList1.
            partsTopNode.ImageIndex = 1;
            partsTopNode.SelectedImageIndex = 1;
            treeView1.Nodes.Add(partsTopNode);

            // Create Joints Node
            TreeNode jointsTopNode = new TreeNode("Joints");
            // Image 2 is align.png in imageList1.
            jointsTopNode.ImageIndex = 2;
            jointsTopNode.SelectedImageIndex = 2;
            treeView1.Nodes.Add(jointsTopNode);

            // Add Parts
            AddPartsToTreeView(partsTopNode);

            // Add Joints
            AddJointsToTreeView(jointsTopNode);

            // Expand Nodes
            partsTopNode.Expand();
            jointsTopNode.Expand();
		}

		private void AddPartsToTreeView(TreeNode _partsTopNode)
		{
            // Each part yields the shape Part > Origin, CG or a marker > Position, Velocity or
            // Acceleration > X, Y, Z or Magnitude; UpdateGraphPlotFromNode relies on the leaf's
            // grandparent Tag being the marker and its parent Tag a MarkerGraphType.
            foreach (CADPart part in cadAssembly.PartsList)
            {
                TreeNode nodePart = new TreeNode(part.Name);
                nodePart.Tag = part;
                nodePart.ImageIndex = 1;  //imageName: component.png
                nodePart.SelectedImageIndex = 1;
                _partsTopNode.Nodes.Add(nodePart);

                TreeNode nodeOriginMarker = new TreeNode("Origin");
                // UpdateGraphPlotFromNode reads this Tag through the leaf's Parent.Parent.
                nodeOriginMarker.Tag = part.CADOriginMarker;
                nodeOriginMarker.ImageIndex = 5;  //imageName: marker.png
                nodeOriginMarker.SelectedImageIndex = 5;
                nodePart.Nodes.Add(nodeOriginMarker);

                AddPosVelAccNodes(nodeOriginMarker);

                TreeNode nodeMassMarker = new TreeNode("CG");
                // This Tag is tested for CADMassMarker first, so the plot name for CG leaves comes
                // from ParentCADPart instead of ParentCADAnyPart.
                nodeMassMarker.Tag = part.CADMassMarker;
                nodeMassMarker.ImageIndex = 5;  //imageName: marker.png
                nodeMassMarker.SelectedImageIndex = 5;
                nodePart.Nodes.Add(nodeMassMarker);

                AddPosVelAccNodes(nodeMassMarker);

                foreach (CADMarker marker in part.CADMarkersList)
                {
                    TreeNode nodeMarker = new TreeNode(marker.Name);
                    nodeMarker.Tag = marker;
                    nodeMarker.ImageIndex = 5;  //imageName: marker.png
                    nodeMarker.SelectedImageIndex = 5;
                    nodePart.Nodes.Add(nodeMarker);

                    AddPosVelAccNodes(nodeMarker);
                }
            }
        }

		/// <summary>
		/// The three group nodes carry a MarkerGraphType in their Tag, which
		/// UpdateGraphPlotFromNode casts back to choose which data to fetch.
		/// </summary>
		private void AddPosVelAccNodes(TreeNode _nodeParent)
		{
			TreeNode nodePosition = new TreeNode("Position");
			nodePosition.Tag = MarkerGraphType.Position;
			nodePosition.ImageIndex = 5;  //imageName: marker.png
			nodePosition.SelectedImageIndex = 5;

			// Add X,Y,Z child nodesx
			AddXYZChildNodes(nodePosition);

			// Creat Translational Velocity Node
			TreeNode nodeVelocity = new TreeNode("Velocity");
			nodeVelocity.Tag = MarkerGraphType.Velocity;
			nodeVelocity.ImageIndex = 5;  //imageName: marker.png
			nodeVelocity.SelectedImageIndex = 5;

			// Add X,Y,Z child nodes
			AddXYZChildNodes(nodeVelocity);

			// Creat Translational Acceleration Node
			TreeNode nodeAcceleration = new TreeNode("Acceleration");
			nodeAcceleration.Tag = MarkerGraphType.Acceleration;
			nodeAcceleration.ImageIndex = 5;  //imageName: marker.png
			nodeAcceleration.SelectedImageIndex = 5;

			// Add X,Y,Z child nodes
			AddXYZChildNodes(nodeAcceleration);

			// Add nodes to parent
			TreeNode[] nodes = new TreeNode[] { nodePosition, nodeVelocity, nodeAcceleration };
			_nodeParent.Nodes.AddRange(nodes);
		}

		/// <summary>
		/// Each of the four leaves gets its own GraphPlot that stays empty until clicked; the leaf
		/// text ("X", "Y", "Z" or "Magnitude") is passed unchanged to GetPlotData as the component,
		/// so these strings cannot be renamed on their own.
		/// </summary>
		private void AddXYZChildNodes(TreeNode _nodeParent)
		{
			// Create X Node
			TreeNode childNodeX = new TreeNode("X");
			childNodeX.Tag = new GraphPlot();  // Give new graphplot to be updated later when clicked
			// Image 3 doubles as the "not plotted" state that treeView1_NodeMouseClick tests.
			childNodeX.ImageIndex = 3;	// uncheck.png
			childNodeX.SelectedImageIndex = 3;

			// Create Y Node
			TreeNode childNodeY = new TreeNode("Y");
			childNodeY.Tag = new GraphPlot();
			childNodeY.ImageIndex = 3;	// uncheck.png
			childNodeY.SelectedImageIndex = 3;

			// Create Z Node
			TreeNode childNodeZ = new TreeNode("Z");
			childNodeZ.Tag = new GraphPlot();
			childNodeZ.ImageIndex = 3;	// uncheck.png
			childNodeZ.SelectedImageIndex = 3;

			// Create Magnitude Node
			TreeNode childNodeM = new TreeNode("Magnitude");
			childNodeM.Tag = new GraphPlot();
			childNodeM.ImageIndex = 3;	// uncheck.png
			childNodeM.SelectedImageIndex = 3;

			// Add to node parent
			TreeNode[] childNodes = new TreeNode[] { childNodeX, childNodeY, childNodeZ, childNodeM };
			_nodeParent.Nodes.AddRange(childNodes);
		}

		/// <summary>
		/// Every joint gets Force and Torque groups, tagged with JointGraphType, each with X, Y, Z
		/// and Magnitude leaves; cylindrical joints also get one node per enabled input, tagged
		/// with that input and holding a single ForceZ or TorqueZ leaf.
		/// </summary>
		private void AddJointsToTreeView(TreeNode _jointsTopNode)
		{
			foreach (CADJoint joint in cadAssembly.JointsList)
			{
				TreeNode nodeJoint = new TreeNode(joint.Name);
				nodeJoint.Tag = joint;
				nodeJoint.ImageIndex = 2;
				nodeJoint.SelectedImageIndex = 2;
				_jointsTopNode.Nodes.Add(nodeJoint);

				TreeNode nodeJointForce = new TreeNode("Force");
				nodeJointForce.Tag = JointGraphType.Force;
				nodeJointForce.ImageIndex = 5;
				nodeJointForce.SelectedImageIndex = 5;
				AddXYZChildNodes(nodeJointForce);

				TreeNode nodeJointTorque = new TreeNode("Torque");
				nodeJointTorque.Tag = JointGraphType.Torque;
				nodeJointTorque.ImageIndex = 5;
				nodeJointTorque.SelectedImageIndex = 5;
				AddXYZChildNodes(nodeJointTorque);

				// Add Force Torque nodes to parent
				TreeNode[] nodes = new TreeNode[] { nodeJointForce, nodeJointTorque };
				nodeJoint.Nodes.AddRange(nodes);

				// The as-cast gives null for joints that are not cylindrical, so those joints get
				// only the Force and Torque groups.
				CADCylindricalJoint cylinderJoint = joint as CADCylindricalJoint;
				if (cylinderJoint != null)
				{
					if (cylinderJoint.JointRotation.IsEnabled)
					{
						// Rotation, torque, rotary spring and rotary damper inputs get a TorqueZ
						// leaf, while the translation-related inputs below get a ForceZ leaf.
						TreeNode nodeConstantRotation = new TreeNode("Rotation");
						nodeConstantRotation.ToolTipText = cylinderJoint.JointRotation.Name;
						nodeConstantRotation.Tag = cylinderJoint.JointRotation;
						nodeConstantRotation.ImageIndex = 6; //"constantRotation.bmp";
						nodeConstantRotation.SelectedImageIndex = 6;
						nodeJoint.Nodes.Add(nodeConstantRotation);

						// Add child node TorqueZ
						AddTorqueZNode(nodeConstantRotation);
					}
					if (cylinderJoint.JointTorque.IsEnabled)
					{
						TreeNode nodeConstantTorque = new TreeNode("Torque");
						nodeConstantTorque.ToolTipText = cylinderJoint.JointTorque.Name;
						nodeConstantTorque.Tag = cylinderJoint.JointTorque;
						nodeConstantTorque.ImageIndex = 8;//"oscillatoryRotation.bmp";
						nodeConstantTorque.SelectedImageIndex = 8;
						nodeJoint.Nodes.Add(nodeConstantTorque);

						// Add child node TorqueZ
						AddTorqueZNode(nodeConstantTorque);
					}
                    if (cylinderJoint.JointRotarySpring.IsEnabled)
                    {
                        TreeNode nodeRotarySpring = new TreeNode("RotarySpring");
                        nodeRotarySpring.ToolTipText = cylinderJoint.JointRotarySpring.Name;
                        nodeRotarySpring.Tag = cylinderJoint.JointRotarySpring;
                        nodeRotarySpring.ImageIndex = 10; //"spring16.bmp";
                        nodeRotarySpring.SelectedImageIndex = 10;
                        nodeJoint.Nodes.Add(nodeRotarySpring);

                        // Add child node TorqueZ
                        AddTorqueZNode(nodeRotarySpring);
                    }
                    if (cylinderJoint.JointRotaryDamper.IsEnabled)
                    {
                        TreeNode nodeRotaryDamper = new TreeNode("RotaryDamper");
                        nodeRotaryDamper.ToolTipText = cylinderJoint.JointRotaryDamper.Name;
                        nodeRotaryDamper.Tag = cylinderJoint.JointRotaryDamper;
                        nodeRotaryDamper.ImageIndex = 11; //"damper16.bmp";
                        nodeRotaryDamper.SelectedImageIndex = 11;
                        nodeJoint.Nodes.Add(nodeRotaryDamper);

                        // Add child node TorqueZ
                        AddTorqueZNode(nodeRotaryDamper);
                    }
					if (cylinderJoint.JointTranslation.IsEnabled)
					{
						TreeNode nodeConstantTranslation = new TreeNode("Translation");
						nodeConstantTranslation.ToolTipText = cylinderJoint.JointTranslation.Name;
						nodeConstantTranslation.Tag = cylinderJoint.JointTranslation;
						nodeConstantTranslation.ImageIndex = 7; //"translation.bmp";
						nodeConstantTranslation.SelectedImageIndex = 7;
						nodeJoint.Nodes.Add(nodeConstantTranslation);

						// Add child node ForceZ
						AddForceZNode(nodeConstantTranslation);
					}
					if (cylinderJoint.JointForce.IsEnabled)
					{
						TreeNode nodeConstantForce = new TreeNode("Force");
						nodeConstantForce.ToolTipText = cylinderJoint.JointForce.Name;
						nodeConstantForce.Tag = cylinderJoint.JointForce;
						nodeConstantForce.ImageIndex = 9;//"externalforce.bmp";
						nodeConstantForce.SelectedImageIndex = 9;
						nodeJoint.Nodes.Add(nodeConstantForce);

						// Add child node ForceZ
						AddForceZNode(nodeConstantForce);
					}
                    if (cylinderJoint.JointLinearSpring.IsEnabled)
                    {
                        TreeNode nodeLinearSpring = new TreeNode("LinearSpring");
                        nodeLinearSpring.ToolTipText = cylinderJoint.JointLinearSpring.Name;
                        nodeLinearSpring.Tag = cylinderJoint.JointLinearSpring;
                        nodeLinearSpring.ImageIndex = 10; //"spring16.bmp";
                        nodeLinearSpring.SelectedImageIndex = 10;
                        nodeJoint.Nodes.Add(nodeLinearSpring);

                        // Add child node ForceZ
                        AddForceZNode(nodeLinearSpring);
                    }
                    if (cylinderJoint.JointLinearDamper.IsEnabled)
                    {
                        TreeNode nodeLinearDamper = new TreeNode("LinearDamper");
                        nodeLinearDamper.ToolTipText = cylinderJoint.JointLinearDamper.Name;
                        nodeLinearDamper.Tag = cylinderJoint.JointLinearDamper;
                        nodeLinearDamper.ImageIndex = 11; //"damper16.bmp";
                        nodeLinearDamper.SelectedImageIndex = 11;
                        nodeJoint.Nodes.Add(nodeLinearDamper);

                        // Add child node ForceZ
                        AddForceZNode(nodeLinearDamper);
                    }
					// Joints with at least one enabled input are shown in bold so they stand out
					// in the tree.
					if (cylinderJoint.AnyJointInputEnabled())
					{
						Font fBold = new Font(treeView1.Font, FontStyle.Bold);
						nodeJoint.NodeFont = fBold;
						nodeJoint.Text = nodeJoint.Text;
					}
				}
			}
		}

		/// <summary>
		/// The leaf text "TorqueZ" is not "ForceZ", so UpdateGraphPlotFromNode keeps its default of
		/// JointGraphType.Torque for it.
		/// </summary>
		private void AddTorqueZNode(TreeNode _nodeJointInput)
		{
			// Create TorqueZ Node
			TreeNode torqueZNode = new TreeNode("TorqueZ");
			torqueZNode.Tag = new GraphPlot();  // Give new graphplot to be updated later when clicked
			torqueZNode.ImageIndex = 3; //"uncheck.png";
			torqueZNode.SelectedImageIndex = 3;

			_nodeJointInput.Nodes.Add(torqueZNode);
		}

		/// <summary>
		/// The text "ForceZ" is compared literally in UpdateGraphPlotFromNode to pick
		/// JointGraphType.Force; changing it here alone would plot torque instead.
		/// </summary>
		private void AddForceZNode(TreeNode _nodeJointInput)
		{
			// Create ForceZ Node
			TreeNode forceZNode = new TreeNode("ForceZ");
			forceZNode.Tag = new GraphPlot();  // Give new graphplot to be updated later when clicked
			forceZNode.ImageIndex = 3;//"uncheck.png";
			forceZNode.SelectedImageIndex = 3;

			_nodeJointInput.Nodes.Add(forceZNode);
		}

		/// <summary>
		/// Adds or removes the plot of a clicked leaf node.
		/// </summary>
		private void treeView1_NodeMouseClick(object sender, System.Windows.Forms.TreeNodeMouseClickEventArgs e)
		{
			if (e != null)
			{

				// Only nodes without children toggle a plot; clicking a group node does nothing,
				// and a childless "Components" or "Joints" node also does nothing because its
				// image is 1 or 2, not 3 or 4.
				if (e.Node.Nodes.Count == 0)
				{

					TreeNode selectedNode = e.Node;

					// First time adding graph, update all information
					if (selectedNode.ImageIndex == 3)
					{
						selectedNode.ImageIndex = 4; // "check.png
						selectedNode.SelectedImageIndex = 4;
						// Every leaf showing image 3 was made by AddXYZChildNodes, AddTorqueZNode
						// or AddForceZNode, so its Tag is a GraphPlot.
						GraphPlot graphPlot = (GraphPlot)selectedNode.Tag;

						// If fetching the data throws, the error is shown and the GraphPlot is
						// left as it was, and AddGraph below still runs with it.
						UpdateGraphPlotFromNode(selectedNode, ref graphPlot);

						// Because the image is now 4, a second click takes the remove branch, so
						// the same GraphPlot is not added to plotCurveDictionary twice.
						AddGraph(graphPlot);

						// Update property grid
						propertyGrid1.SelectedObject = graphPlot.GraphPlotProperty;
					}
					// Remove plot
					else if (selectedNode.ImageIndex == 4)
					{
						selectedNode.ImageIndex = 3; // uncheck.png
						selectedNode.SelectedImageIndex = 3;
						GraphPlot graphPlot = (GraphPlot)selectedNode.Tag;

						graphPlot.PlotData.Clear();

						// RemoveGraph tolerates a plot with no curve, which happens when
						// ClearAllGraphs ran while this leaf was still checked.
						RemoveGraph(graphPlot);
					}
				}
			}
		}

		/// <summary>
		/// Updates GraphPlot data when something from TreeView is selected.
		/// </summary>
		/// <param name="_node"></param>
		private void UpdateGraphPlotFromNode(TreeNode _node, ref GraphPlot _graphPlot)
		{
			// The branch is chosen by the Tags of the leaf's parents. The JointInput test must
			// come before the CADJoint test, because an input leaf's grandparent is the joint
			// node, which also carries a CADJoint. Example names: CG of part "Arm", Velocity, X
			// gives "Arm:Velocity:X"; input "Motor1" under "Rotation" with leaf TorqueZ gives
			// "Motor1:Rotation:Torque:Z".
			try
			{
				// Check if it belongs to a marker
				if (_node.Parent.Parent.Tag is CADMarker)
				{
					string plotName;

					if (_node.Parent.Parent.Tag is CADMassMarker)
					{
						CADMassMarker cMarker = (CADMassMarker)_node.Parent.Parent.Tag;
						_graphPlot.PlotData = cMarker.GetPlotData((MarkerGraphType)_node.Parent.Tag, _node.Text);
						plotName = cMarker.ParentCADPart.Name + ":" + ((MarkerGraphType)_node.Parent.Tag).ToString() + ":" + _node.Text;
					}
					else
					{
						CADMarker cMarker = (CADMarker)_node.Parent.Parent.Tag;
						_graphPlot.PlotData = cMarker.GetPlotData((MarkerGraphType)_node.Parent.Tag, _node.Text);
						plotName = cMarker.ParentCADAnyPart.Name + ":" + ((MarkerGraphType)_node.Parent.Tag).ToString() + ":" + _node.Text;
					}

					_graphPlot.GraphPlotProperty.Name = plotName;
				}

				// Check if plot is a Joint Actuator
				else if (_node.Parent.Tag is JointInput)
				{
                    JointInput cJointInput = (JointInput)_node.Parent.Tag;

					// By default joint actuator is torque, changes if needed
					JointGraphType gType = JointGraphType.Torque;
					if (_node.Text == "ForceZ")
					{
						gType = JointGraphType.Force;
					}

					// Joint inputs have a single leaf, so the component is always "Z".
					_graphPlot.PlotData = cJointInput.GetPlotData(gType, "Z");
					_graphPlot.GraphPlotProperty.Name = cJointInput.Name + ":" + _node.Parent.Text + ":" + gType.ToString() + ":Z";
				}
				else if (_node.Parent.Parent.Tag is CADJoint)
				{
					CADJoint cJoint = (CADJoint)_node.Parent.Parent.Tag;
					_graphPlot.PlotData = cJoint.GetPlotData((JointGraphType)_node.Parent.Tag, _node.Text);
					// Example: joint "J1", group Force, leaf Magnitude gives the name
					// "J1:Force:Magnitude".
					_graphPlot.GraphPlotProperty.Name = cJoint.Name + ":" + ((JointGraphType)_node.Parent.Tag).ToString() + ":" + _node.Text;
				}
			}
			catch (Exception ex)
			{
				// Any failure in the casts or data calls is reported with the full exception text
				// instead of being thrown to the tree view.
				MessageBox.Show(ex.ToString());
			}
		}

		/// <summary>
		/// The curve takes its name, color, symbol and line style from GraphPlotProperty, with a
		/// fixed width of 2; it throws if this GraphPlot is already in plotCurveDictionary.
		/// </summary>
		internal void AddGraph(GraphPlot _graphPlot)
		{
			PointPairList pointPairList = GetPointPairListFromDictionary(_graphPlot.PlotData);

			// Line Item object
			LineItem myCurve = graphPane.AddCurve(_graphPlot.GraphPlotProperty.Name, pointPairList, _graphPlot.GraphPlotProperty.Color, _graphPlot.GraphPlotProperty.Symbol);

			// Line style
			myCurve.Line.Style = _graphPlot.GraphPlotProperty.LineStyle;
			myCurve.Line.Width = 2;

			// Link Plot with viewplot
			plotCurveDictionary.Add(_graphPlot, myCurve);

			// AxisChange recomputes the axis ranges to fit the new data before Refresh redraws the
			// control.
			zg1.AxisChange();
			zg1.Refresh();
		}

		internal void RemoveGraph(GraphPlot _graphPlot)
		{
			// Get CurveItem; after ClearAllGraphs a leaf still checked has none left.
			CurveItem myCurveItem;
			if (plotCurveDictionary.TryGetValue(_graphPlot, out myCurveItem))
				graphPane.CurveList.Remove(myCurveItem); // Remove from graph

			// Remove from dictionary
			plotCurveDictionary.Remove(_graphPlot);

			// Rescaling here lets the axes shrink to fit the curves that remain.
			zg1.AxisChange();
			zg1.Refresh();
		}

		/// <summary>
		/// Converts the dictionary used for data in GraphPlot to ZedGraph PointPairList.
		/// </summary>
		private PointPairList GetPointPairListFromDictionary(Dictionary<double, double> _dictionary)
		{
			// Each dictionary key becomes an X (time) value and its value the Y, in the
			// dictionary's enumeration order.
			PointPairList pointPairList = new PointPairList();

			foreach (KeyValuePair<double, double> pair in _dictionary)
			{
				pointPairList.Add(pair.Key, pair.Value);
			}

			return pointPairList;
		}

		/// <summary>
		/// Clears all the graph
		/// </summary>
		public void ClearAllGraphs()
		{
			// Tree leaves keep their checked image here, so clicking one afterwards takes the
			// remove branch, which RemoveGraph handles.
			graphPane.CurveList.Clear();
			plotCurveDictionary.Clear();
			zg1.AxisChange();
			zg1.Refresh();
		}

		/// <summary>
		/// Update selected graph's appearance.
		/// </summary>
		private void propertyGrid1_PropertyValueChanged(object s, PropertyValueChangedEventArgs e)
		{
			try
			{
				// If nothing or something other than a GraphPlotProperty is selected, the cast or
				// the next call throws and the empty catch ignores it.
				GraphPlotProperty gpProperty = (GraphPlotProperty)propertyGrid1.SelectedObject;
				// The property object is mapped back to the GraphPlot it belongs to, which is the
				// key in plotCurveDictionary.
				GraphPlot gPlot = gpProperty.GetParentGraphPlot();
				UpdateGraph(gPlot);
			}
			catch
			{ }
		}

		/// <summary>
		/// Removes and readds the graph, updating the graph's appearance.
		/// </summary>
		/// <param name="_graphPlot"></param>
		private void UpdateGraph(GraphPlot _graphPlot)
		{
			// The indexer throws KeyNotFoundException when the grid still shows a plot that was
			// unchecked or cleared; the empty catch makes the edit do nothing in that case.
			try
			{
				CurveItem myCurveItem = plotCurveDictionary[_graphPlot];

				if (myCurveItem != null)
				{
					// Remove Curve
					graphPane.CurveList.Remove(myCurveItem);
					// The old entry must go before the Add below, since Dictionary.Add throws on
					// an existing key; the rebuilt curve is added at the end of the curve list.
					plotCurveDictionary.Remove(_graphPlot);

					PointPairList pointPairList = GetPointPairListFromDictionary(_graphPlot.PlotData);

					// Line Item object
					LineItem myCurve = graphPane.AddCurve(_graphPlot.GraphPlotProperty.Name, pointPairList, _graphPlot.GraphPlotProperty.Color, _graphPlot.GraphPlotProperty.Symbol);

					// Line style
					myCurve.Line.Style = _graphPlot.GraphPlotProperty.LineStyle;
					myCurve.Line.Width = 2;

					// Link Plot with viewplot
					plotCurveDictionary.Add(_graphPlot, myCurve);

					zg1.AxisChange();
					zg1.Refresh();
				}
			}
			catch
			{ }
		}

		/// <summary>
		/// Adds the CSV export item to the context menu
		/// </summary>
		/// <param name="control"></param>
		/// <param name="menuStrip"></param>
		/// <param name="mousePt"></param>
		/// <param name="objState"></param>
		private void MyContextMenuBuilder(ZedGraphControl control, ContextMenuStrip menuStrip,
			Point mousePt, ZedGraphControl.ContextMenuObjectState objState)
		{
			// A new item is created on every call, so it appears once per built menu.
			ToolStripMenuItem item = new ToolStripMenuItem();
			item.Name = "Export Data as CSV";
			item.Tag = "export_data_csv";
			item.Text = "Export Data as CSV";
			item.Click += new System.EventHandler(ShowSaveAsForExportCSV);

			// Inserting at index 2 requires the menu to already hold at least two items.
			menuStrip.Items.Insert(2, item);
		}

		protected void ShowSaveAsForExportCSV(object sender, EventArgs e)
		{
            // Export needs at least one curve on the chart, or there would be no columns to write.
            if (this.plotCurveDictionary.Count > 0)
            {
                try
                {
                    saveFileDialog1.Filter = "CSV files (*.csv)|*.csv";
                    if (saveFileDialog1.ShowDialog() != DialogResult.OK)
                        return;
                    // The StreamWriter(string) constructor creates the file or overwrites an
                    // existing one.
                    csvWriter = new System.IO.StreamWriter(saveFileDialog1.FileName);
                    WriteCSVToStream();
                    // Close flushes the buffered text to disk and releases the file.
                    csvWriter.Close();

                    MessageBox.Show("CSV File Saved", "", MessageBoxButtons.OK);
                }
                catch (Exception ex)
                {
                    // The file is released and the user told; a failed open leaves the last writer, already closed.
                    if (csvWriter != null)
                        csvWriter.Close();
                    MessageBox.Show("CSV File Not Saved: " + ex.Message);
                }
            }
            else
            {
				// Warn user there's nothing to export
                MessageBox.Show("No Data to Export");
            }
		}

		/// <summary>
		/// Writes a header "frame, time," plus each plot name and a comma, then one row per sample
		/// index: a 1-based frame number, the X of the first curve as the time, and the Y of every
		/// curve. Example: two plots A and B with 3 points each give "frame, time,A,B," and rows
		/// like "1,t0,a0,b0,". Points are matched by index, and a curve with fewer than count
		/// points makes Points[i] throw, which the caller's catch reports.
		/// </summary>
		private void WriteCSVToStream()
		{
            // count the number of data points
            int count = 0;
            // for each defined plot
            csvWriter.Write("frame, time,");
            foreach (KeyValuePair<GraphPlot, CurveItem> pair in plotCurveDictionary)
            {
                // Each pass overwrites count, so the row count comes from the last plot in
                // enumeration order.
                count = pair.Key.PlotData.Count;
                // add plot name to the header line
                csvWriter.Write(pair.Key.GraphPlotProperty.Name + ",");
            }
            // Every line ends in a trailing comma followed by "\n".
            csvWriter.Write("\n");

            for (int i = 0; i < count; i++)
            {
                // initialize count
                int j = 0;
                // add frame to plot data
                csvWriter.Write((i+1).ToString() + ",");
                // for each defined plot
                foreach (KeyValuePair<GraphPlot, CurveItem> pair in plotCurveDictionary)
                {
                    // add the time stamp to the current data
                    if (j == 0)
					{
						// Only the first curve in each row supplies the time column; later curves
						// add only their Y value.
						csvWriter.Write(CADSession.GetValidString(pair.Value.Points[i].X) + ",");
					}

                    // add the value to the current data
                    csvWriter.Write(CADSession.GetValidString(pair.Value.Points[i].Y) + ",");

                    j++;
                }
                csvWriter.Write("\n");
            }
        }

		/// <summary>
		/// Wraps the text in quotes when it holds a quote, comma, CR or LF, doubling any inner
		/// quotes; for example a,b becomes "a,b" and say "hi" becomes "say ""hi""".
		/// </summary>
		private string CheckCSVString(string _string)
		{
			string escapedString = _string;

			// check if we have a quote that must be escaped
			// or contains a comma, which requires surrounding quotes
			if (_string.IndexOfAny("\",\n\r".ToCharArray()) > -1)
				escapedString = "\"" + _string.Replace("\"", "\"\"") + "\"";

			return escapedString;
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			// components owns imageList1, so disposing it releases the tree images.
			if (disposing && (components != null))
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		#region Windows Form Designer generated code

		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(PlotCmdDlg));
			this.splitContainer1 = new System.Windows.Forms.SplitContainer();
			this.zg1 = new ZedGraph.ZedGraphControl();
			this.splitContainer2 = new System.Windows.Forms.SplitContainer();
			this.treeView1 = new System.Windows.Forms.TreeView();
			this.imageList1 = new System.Windows.Forms.ImageList(this.components);
			this.propertyGrid1 = new System.Windows.Forms.PropertyGrid();
			this.saveFileDialog1 = new System.Windows.Forms.SaveFileDialog();
			this.splitContainer1.Panel1.SuspendLayout();
			this.splitContainer1.Panel2.SuspendLayout();
			this.splitContainer1.SuspendLayout();
			this.splitContainer2.Panel1.SuspendLayout();
			this.splitContainer2.Panel2.SuspendLayout();
			this.splitContainer2.SuspendLayout();
			this.SuspendLayout();
			// 
			// splitContainer1
			// 
			this.splitContainer1.Dock = System.Windows.Forms.DockStyle.Fill;
			this.splitContainer1.Location = new System.Drawing.Point(0, 0);
			this.splitContainer1.Name = "splitContainer1";
			// 
			// splitContainer1.Panel1
			// 
			this.splitContainer1.Panel1.Controls.Add(this.zg1);
			// 
			// splitContainer1.Panel2
			// 
			this.splitContainer1.Panel2.Controls.Add(this.splitContainer2);
			this.splitContainer1.Size = new System.Drawing.Size(610, 431);
			this.splitContainer1.SplitterDistance = 444;
			this.splitContainer1.SplitterWidth = 2;
			this.splitContainer1.TabIndex = 2;
			// 
			// zg1
			// 
			this.zg1.Dock = System.Windows.Forms.DockStyle.Fill;
			this.zg1.Location = new System.Drawing.Point(0, 0);
			this.zg1.Name = "zg1";
			this.zg1.ScrollGrace = 0;
			this.zg1.ScrollMaxX = 0;
			this.zg1.ScrollMaxY = 0;
			this.zg1.ScrollMaxY2 = 0;
			this.zg1.ScrollMinX = 0;
			this.zg1.ScrollMinY = 0;
			this.zg1.ScrollMinY2 = 0;
			this.zg1.Size = new System.Drawing.Size(444, 431);
			this.zg1.TabIndex = 0;
			// 
			// splitContainer2
			// 
			this.splitContainer2.Dock = System.Windows.Forms.DockStyle.Fill;
			this.splitContainer2.Location = new System.Drawing.Point(0, 0);
			this.splitContainer2.Name = "splitContainer2";
			this.splitContainer2.Orientation = System.Windows.Forms.Orientation.Horizontal;
			// 
			// splitContainer2.Panel1
			// 
			this.splitContainer2.Panel1.Controls.Add(this.treeView1);
			// 
			// splitContainer2.Panel2
			// 
			this.splitContainer2.Panel2.Controls.Add(this.propertyGrid1);
			this.splitContainer2.Size = new System.Drawing.Size(164, 431);
			this.splitContainer2.SplitterDistance = 341;
			this.splitContainer2.SplitterWidth = 2;
			this.splitContainer2.TabIndex = 0;
			// 
			// treeView1
			// 
			this.treeView1.Dock = System.Windows.Forms.DockStyle.Fill;
			this.treeView1.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.treeView1.ImageIndex = 0;
			this.treeView1.ImageList = this.imageList1;
			this.treeView1.Location = new System.Drawing.Point(0, 0);
			this.treeView1.Name = "treeView1";
			this.treeView1.SelectedImageIndex = 0;
			this.treeView1.ShowNodeToolTips = true;
			this.treeView1.Size = new System.Drawing.Size(164, 341);
			this.treeView1.TabIndex = 5;
			this.treeView1.NodeMouseClick += new System.Windows.Forms.TreeNodeMouseClickEventHandler(this.treeView1_NodeMouseClick);
			// 
			// imageList1
			// 
			this.imageList1.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imageList1.ImageStream")));
			this.imageList1.TransparentColor = System.Drawing.Color.Transparent;
			this.imageList1.Images.SetKeyName(0, "graphPlotEmpty.png");
			this.imageList1.Images.SetKeyName(1, "component.png");
			this.imageList1.Images.SetKeyName(2, "align.png");
			this.imageList1.Images.SetKeyName(3, "uncheck.png");
			this.imageList1.Images.SetKeyName(4, "check.png");
			this.imageList1.Images.SetKeyName(5, "marker.png");
			this.imageList1.Images.SetKeyName(6, "constantRotation.bmp");
			this.imageList1.Images.SetKeyName(7, "translation.bmp");
			this.imageList1.Images.SetKeyName(8, "oscillatoryRotation.bmp");
			this.imageList1.Images.SetKeyName(9, "externalforce.bmp");
			this.imageList1.Images.SetKeyName(10, "spring16.bmp");
			this.imageList1.Images.SetKeyName(11, "damper16.bmp");
			// 
			// propertyGrid1
			// 
			this.propertyGrid1.Dock = System.Windows.Forms.DockStyle.Fill;
			this.propertyGrid1.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.propertyGrid1.HelpVisible = false;
			this.propertyGrid1.Location = new System.Drawing.Point(0, 0);
			this.propertyGrid1.Name = "propertyGrid1";
			this.propertyGrid1.PropertySort = System.Windows.Forms.PropertySort.NoSort;
			this.propertyGrid1.Size = new System.Drawing.Size(164, 88);
			this.propertyGrid1.TabIndex = 1;
			this.propertyGrid1.ToolbarVisible = false;
			this.propertyGrid1.PropertyValueChanged += new System.Windows.Forms.PropertyValueChangedEventHandler(this.propertyGrid1_PropertyValueChanged);
			// 
			// PlotCmdDlg
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.ClientSize = new System.Drawing.Size(610, 431);
			this.Controls.Add(this.splitContainer1);
			this.Name = "PlotCmdDlg";
			this.ShowIcon = false;
			this.Text = "Plot";
			this.splitContainer1.Panel1.ResumeLayout(false);
			this.splitContainer1.Panel2.ResumeLayout(false);
			this.splitContainer1.ResumeLayout(false);
			this.splitContainer2.Panel1.ResumeLayout(false);
			this.splitContainer2.Panel2.ResumeLayout(false);
			this.splitContainer2.ResumeLayout(false);
			this.ResumeLayout(false);

		}

		#endregion
	}
}
