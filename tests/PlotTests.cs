using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using BriveTor;
using TELSAFEN;
using TelviTro;
using Xunit;
using ZedGraph;

// Jobs 13 and 15: the Plot dialog the panel opens after a run (curves from the tree's leaves, their
// properties, Export Data as CSV) and the About dialog, on the sample pendulum (stubs/designs).
// The engine stand-in stores the given placements in every frame, so the arm's origin stays at
// y = 0.45 and joint forces are zero.
public class PlotTests
{
    /// <summary>Simulates with the panel's Simulate button and opens the Plot dialog with its Plot button.</summary>
    static PlotCmdDlg SimulateAndPlot(CADSession session)
    {
        ARMotionPanel panel = TELSAFENGlobal.ARMotionPanel;
        session.CADAssembly.SimulationSettings.No_Of_Frames = 5;
        Behind.Field<ToolStripButton>(panel, "cmdSimulate").PerformClick();
        Behind.Until(() => !Behind.Field<bool>(panel, "isSimulating"));
        Behind.Field<ToolStripButton>(panel, "cmdPlot").PerformClick();
        return Application.OpenForms.OfType<PlotCmdDlg>().Last();
    }

    /// <summary>A click on the tree node at the given path, as the tree reports a user's click.</summary>
    static void Click(PlotCmdDlg dialog, params string[] path)
    {
        TreeView tree = Behind.Field<TreeView>(dialog, "treeView1");
        TreeNode node = tree.Nodes.Cast<TreeNode>().Single(n => n.Text == path[0]);
        foreach (string text in path.Skip(1))
            node = node.Nodes.Cast<TreeNode>().Single(n => n.Text == text);
        typeof(TreeView).GetMethod("OnNodeMouseClick", BindingFlags.Instance | BindingFlags.NonPublic)
            .Invoke(tree, new object[] { new TreeNodeMouseClickEventArgs(node, MouseButtons.Left, 1, 0, 0) });
    }

    static CurveItem Curve(PlotCmdDlg dialog, string name)
    {
        return Behind.Field<ZedGraphControl>(dialog, "zg1").GraphPane.CurveList.Single(c => c.Label.Text == name);
    }

    /// <summary>Whether the graph control repaints itself while the action runs (issue 12: the dialog's own repaint left it stale).</summary>
    static bool Repaints(PlotCmdDlg dialog, Action action)
    {
        ZedGraphControl graph = Behind.Field<ZedGraphControl>(dialog, "zg1");
        bool painted = false;
        PaintEventHandler paint = (s, e) => painted = true;
        graph.Paint += paint;
        action();
        graph.Paint -= paint;
        return painted;
    }

    static string Points(CurveItem curve)
    {
        return string.Join(" ", Enumerable.Range(0, curve.Points.Count).Select(i => curve.Points[i].X + ":" + curve.Points[i].Y));
    }

    /// <summary>Opens the graph's context menu and clicks Export Data as CSV, saving as the given file; returns the dialogs shown.</summary>
    static List<string> Export(PlotCmdDlg dialog, string csv)
    {
        ZedGraphControl graph = Behind.Field<ZedGraphControl>(dialog, "zg1");
        graph.ContextMenuStrip.Show(graph, 10, 10);
        ToolStripItem export = graph.ContextMenuStrip.Items.Cast<ToolStripItem>().Single(i => i.Text == "Export Data as CSV");
        graph.ContextMenuStrip.Close();
        return Behind.Closing(() => export.PerformClick(), form =>
        {
            if (form.Text.StartsWith("Save"))
            {
                Behind.Descendants(form).OfType<ComboBox>().Single(c => c.Text == "").Text = csv;
                Behind.Descendants(form).OfType<Button>().Single(b => b.Text == "Save").PerformClick();
            }
        });
    }

    [Fact]
    public void MarkerJointAndInputCurvesArePlottedRestyledAndExportedAsCsv()
    {
        CADSession session = Behind.Start("pendulum.xml");
        ((CADCylindricalJoint)session.CADAssembly.JointsList.Single(j => j.Name == "Pivot")).JointRotation.IsEnabled = true;
        PlotCmdDlg dialog = SimulateAndPlot(session);

        Assert.True(Repaints(dialog, () => Click(dialog, "Components", "Arm", "Origin", "Position", "Y")));
        Click(dialog, "Joints", "Anchor", "Force", "X");
        Click(dialog, "Joints", "Pivot", "Rotation", "TorqueZ");
        Assert.Equal("0:0.45 0.25:0.45 0.5:0.45 0.75:0.45 1:0.45", Points(Curve(dialog, "Arm:Position:Y")));
        Assert.Equal("0:0 0.25:0 0.5:0 0.75:0 1:0", Points(Curve(dialog, "Anchor:Force:X")));
        Assert.Equal(5, Curve(dialog, "Pivot:Rotation:Rotation:Torque:Z").Points.Count);

        // The last clicked curve's properties are in the grid; the user types a colour there.
        PropertyGrid grid = Behind.Field<PropertyGrid>(dialog, "propertyGrid1");
        GridItem color = grid.SelectedGridItem.Parent.GridItems.Cast<GridItem>().Single(g => g.Label == "Color");
        object[] entry = { "Blue", null };
        Assert.True(Repaints(dialog, () => Assert.True((bool)color.GetType().GetMethod("SetValue", BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public).Invoke(color, entry))));
        Assert.Equal(Color.Blue.ToArgb(), Curve(dialog, "Pivot:Rotation:Rotation:Torque:Z").Color.ToArgb());

        string csv = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N") + ".csv");
        Assert.Equal(new[] { "DialogForm", "MessageBoxForm" }, Export(dialog, csv));
        Assert.Equal("frame, time,Arm:Position:Y,Anchor:Force:X,Pivot:Rotation:Rotation:Torque:Z,\n1,0,0.45,0,0,\n2,0.25,0.45,0,0,\n"
            + "3,0.5,0.45,0,0,\n4,0.75,0.45,0,0,\n5,1,0.45,0,0,\n", File.ReadAllText(csv));
    }

    [Fact]
    public void PlotBeforeARunAndExportWithNoCurveAreRefused()
    {
        CADSession session = Behind.Start("pendulum.xml");
        int open = Application.OpenForms.OfType<PlotCmdDlg>().Count();
        Assert.Equal(new[] { "MessageBoxForm" }, Behind.Closing(() => Behind.Field<ToolStripButton>(TELSAFENGlobal.ARMotionPanel, "cmdPlot").PerformClick()));
        Assert.Equal(open, Application.OpenForms.OfType<PlotCmdDlg>().Count());

        PlotCmdDlg dialog = SimulateAndPlot(session);
        Click(dialog, "Components", "Arm", "CG", "Velocity", "Magnitude");
        Assert.True(Repaints(dialog, () => Click(dialog, "Components", "Arm", "CG", "Velocity", "Magnitude")));
        Assert.Empty(Behind.Field<ZedGraphControl>(dialog, "zg1").GraphPane.CurveList);
        // No save dialog, only the warning.
        string csv = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N") + ".csv");
        Assert.Equal(new[] { "MessageBoxForm" }, Export(dialog, csv));
        Assert.False(File.Exists(csv));
    }

    [Fact]
    public void AnOpenPlotKeepsReadingItsOwnDesignAfterAnotherIsStarted()
    {
        PlotCmdDlg dialog = SimulateAndPlot(Behind.Start("pendulum.xml"));
        Behind.Start("mechanism.xml");

        // Clicked in the first design's dialog while the second is the active session.
        Assert.Empty(Behind.Closing(() => Click(dialog, "Components", "Arm", "Origin", "Position", "Y")));
        Assert.Equal(5, Curve(dialog, "Arm:Position:Y").Points.Count);
    }

    [Fact]
    public void ALeafStillCheckedAfterTheGraphsAreClearedTogglesAgain()
    {
        PlotCmdDlg dialog = SimulateAndPlot(Behind.Start("pendulum.xml"));
        Click(dialog, "Components", "Arm", "Origin", "Position", "Y");

        Assert.True(Repaints(dialog, dialog.ClearAllGraphs));
        Assert.Empty(Behind.Closing(() => Click(dialog, "Components", "Arm", "Origin", "Position", "Y")));
        Click(dialog, "Components", "Arm", "Origin", "Position", "Y");
        Assert.Equal(5, Curve(dialog, "Arm:Position:Y").Points.Count);
    }

    [Fact]
    public void PlotsEndWhenTheFrameCountPassesAShortsRange()
    {
        CADSession session = Behind.Start("pendulum.xml");
        CADCylindricalJoint pivot = (CADCylindricalJoint)session.CADAssembly.JointsList.Single(j => j.Name == "Pivot");
        pivot.JointTorque.IsEnabled = true;
        pivot.JointRotaryDamper.IsEnabled = true;
        SimulateAndPlot(session).Close();
        session.CADAssembly.SimulationSettings.No_Of_Frames = 40000;

        // Each read runs on its own thread, so a count that wraps round and never ends fails here instead of hanging.
        foreach (object input in new object[] { pivot.JointTorque, pivot.JointRotaryDamper, pivot })
        {
            MethodInfo read = input.GetType().GetMethod("GetPlotData", BindingFlags.Instance | BindingFlags.NonPublic);
            object points = null;
            System.Threading.Thread thread = new System.Threading.Thread(() =>
            {
                try { points = read.Invoke(input, new object[] { JointGraphType.Torque, "Z" }); }
                catch (TargetInvocationException ex) { points = ex.InnerException; }
            });
            thread.IsBackground = true;
            thread.Start();
            Assert.True(thread.Join(20000), input.GetType().Name);
            Assert.Equal(5, Assert.IsType<Dictionary<double, double>>(points).Count);
        }
    }

    [Fact]
    public void AboutShowsProductNameAndVersion()
    {
        Behind.Start("pendulum.xml");
        string title = null, text = null;
        Behind.Closing(() => Behind.Field<ToolStripButton>(TELSAFENGlobal.ARMotionPanel, "cmdAbout").PerformClick(), dialog =>
        {
            title = dialog.Text;
            text = Behind.Field<System.Windows.Forms.Label>(dialog, "lblProduct").Text;
            Behind.Field<Button>(dialog, "cmdOK").PerformClick();
        });
        Assert.Equal("About SolsaRen", title);
        Assert.Equal("SolsaRen2012\nVersion 1.5", text);
    }
}
