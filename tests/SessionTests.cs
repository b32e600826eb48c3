/*
 * Drives the add-in through its host to check that each design keeps its own session object. Exit
 * and Start reuse that object, switching windows changes which session the panel shows, and
 * saving, closing and reopening builds a new session from the file. The tests read state from the
 * panel's tree view and from whether the Start and Exit commands are visible. They click tree
 * nodes by invoking the TreeView's protected mouse-click handler and check geometry through the
 * line segments the active tool draws, three per triad. Two tests overwrite every simulated frame
 * of the arm with a known rotation about the pivot so that playback positions can be predicted.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using SpaceClaim.Api.V9;
using SpaceClaim.Api.V9.Display;
using SpaceClaim.Api.V9.Geometry;
using TELSAFEN;
using Xunit;

// Jobs 4 and 5: the session of each design across Exit, Start, switching windows, closing and
// saving (through the add-in's handlers of the host's events), and clicks in the panel tree.
public class SessionTests
{
    static TreeView Tree()
    {
        // Single throws if the panel holds no TreeView or more than one.
        return Behind.Descendants(TELSAFENGlobal.ARMotionPanel).OfType<TreeView>().Single();
    }

    static string[] Parts()
    {
        // Returns the texts of the first root node's children, or an empty array when the tree has
        // no roots, so an exited or never-started design reads as empty.
        return Tree().Nodes.Count == 0 ? new string[0] : Tree().Nodes[0].Nodes.Cast<TreeNode>().Select(n => n.Text).ToArray();
    }

    static bool StartShown()
    {
        // Start counts as shown only when Load is visible and Exit is hidden at the same time.
        return TELSAFENGlobal.LoadSolsaRenCapsule.Command.IsVisible && !TELSAFENGlobal.ExitSolsaRenCapsule.Command.IsVisible;
    }

    [Fact]
    public void ExitAndStartKeepTheSessionAndThePanelFollowsTheActiveDesign()
    {
        CADSession pendulum = Behind.Start("pendulum.xml");
        Window pendulumWindow = Window.ActiveWindow;

        Behind.Run("SolsaRen2012.ExitSolsaRen");
        Assert.Empty(Parts());
        Assert.True(StartShown());
        Behind.Run("SolsaRen2012.LoadSolsaRen");
        // Assert.Same proves Exit kept the session object and Load reused it instead of building a
        // new one.
        Assert.Same(pendulum, TELSAFENGlobal.ActiveCADSession);
        Assert.Equal(new[] { "Bracket", "Arm" }, Parts());
        Assert.False(StartShown());

        // Another design: nothing shown until Start there; back on the first, its tree again.
        Behind.Open("mechanism.xml");
        // The newly opened design has no session yet, so its panel is empty until Load runs there.
        Assert.Empty(Parts());
        Assert.True(StartShown());
        Behind.Run("SolsaRen2012.LoadSolsaRen");
        Assert.Contains("Slider", Parts());
        pendulumWindow.Activate();
        // Activating the first window is enough to make its session active again, without another
        // Load.
        Assert.Same(pendulum, TELSAFENGlobal.ActiveCADSession);
        Assert.Equal(new[] { "Bracket", "Arm" }, Parts());
        Assert.False(StartShown());
    }

    /// <summary>A run on the engine stand-in (which solves no dynamics) whose frames then swing the arm 0.01 rad a frame.</summary>
    static CADPart SwingingRun(CADSession session)
    {
        CADPart arm = session.CADAssembly.PartsList.Single(p => p.Name == "Arm");
        Behind.Field<ToolStripButton>(TELSAFENGlobal.ARMotionPanel, "cmdSimulate").PerformClick();
        // The loop below needs the frame list filled, so it waits for simulation data first.
        Behind.Until(() => session.CADAssembly.Simulation.HasSimulationData);
        for (int frame = 0; frame < arm.SimDataListMatrix.Count; frame++)
        {
            // At frame 0 the angle is π/6 (30°), and each frame adds 0.01 rad, so frame 49 sits
            // 0.49 rad further round.
            double angle = Math.PI / 6 + 0.01 * frame;
            // The mapping rotates about Z around the pivot at (0, 0.45, 0). At π/6 the X direction
            // is (0.866, 0.5, 0).
            arm.SimDataListMatrix[frame] = Matrix.CreateMapping(Frame.Create(Point.Create(0, 0.45, 0),
                Direction.Create(Math.Cos(angle), Math.Sin(angle), 0), Direction.Create(-Math.Sin(angle), Math.Cos(angle), 0)));
        }
        return arm;
    }

    [Fact]
    public void ExitDuringPlaybackLeavesTheDesignAsItWas()
    {
        CADSession session = Behind.Start("pendulum.xml");
        CADPart arm = SwingingRun(session);
        // The placement is captured before playback so it can be compared after Exit.
        Matrix start = arm.CADInstance.Placement;
        Behind.Field<ToolStripButton>(TELSAFENGlobal.ARMotionPanel, "cmdPlayF").PerformClick();
        // Waiting past frame 2 ensures playback has moved the arm off its starting placement
        // before Exit.
        Behind.Until(() => session.CADAssembly.CurrentFrame > 2);

        Behind.Run("SolsaRen2012.ExitSolsaRen");
        // The condition never holds, so this call only lets time pass before the placement is
        // read.
        Behind.Until(() => false, 300);
        // Element [0,0] of a rotation about Z is the cosine of its angle, so matching it to 9
        // digits shows the arm is back at its start.
        Assert.Equal(start[0, 0], arm.CADInstance.Placement[0, 0], 9);
    }

    [Fact]
    public void SavedJointInputsComeBackWhenTheClosedDesignIsStartedAgain()
    {
        CADSession session = Behind.Start("pendulum.xml");
        Document document = session.CADInstance;
        CADCylindricalJoint pivot = (CADCylindricalJoint)session.CADAssembly.JointsList.Single(j => j.Name == "Pivot");
        pivot.JointRotarySpring.IsEnabled = true;
        pivot.JointRotarySpring.Value = 12;
        // A graph of two points, the fewest the Input Grapher takes.
        pivot.JointRotation.IsEnabled = true;
        pivot.JointRotation.JointInputValueType = BriveTor.JointInputValueType.InputGrapher;
        pivot.JointRotation.InputGraph = new InputGraphClass();
        pivot.JointRotation.InputGraph.PlotPoints.Add(new BriveTor.PlotPoint(0, 0));
        pivot.JointRotation.InputGraph.PlotPoints.Add(new BriveTor.PlotPoint(1, 45));

        document.Save();
        document.Close();
        // Closing the document removes its session, which is keyed by the document.
        Assert.False(TELSAFENGlobal.CADSessionDictionary.ContainsKey(document));

        // The design is reopened from the saved path in a new window. The assertion that follows
        // shows the values come from the file and not from the earlier session.
        Window.Create(Document.Open(document.Path)).Activate();
        Behind.Run("SolsaRen2012.LoadSolsaRen");
        Assert.NotSame(session, TELSAFENGlobal.ActiveCADSession);
        CADCylindricalJoint reread = (CADCylindricalJoint)TELSAFENGlobal.ActiveCADSession.CADAssembly.JointsList.Single(j => j.Name == "Pivot");
        Assert.True(reread.JointRotarySpring.IsEnabled);
        Assert.Equal(12, reread.JointRotarySpring.Value);
        // The points are flattened into X,Y pairs, so (0,0) and (1,45) read as 0, 0, 1, 45. The
        // leading 0.0 makes the expected array hold doubles.
        Assert.Equal(new[] { 0.0, 0, 1, 45 }, reread.JointRotation.InputGraph.PlotPoints.SelectMany(p => new[] { p.X, p.Y }));
        Assert.True(Tree().Nodes[1].Nodes.Cast<TreeNode>().Single(n => n.Text == "Pivot").NodeFont.Bold);
    }

    [Fact]
    public void ClosingADesignThatIsNotActiveKeepsTheActiveDesignsSession()
    {
        Document pendulum = Behind.Start("pendulum.xml").CADInstance;
        Behind.Closing(TELSAFENGlobal.StartTrackingFileCloseEvent);
        Document mechanism = Behind.Open("mechanism.xml");
        Behind.Run("SolsaRen2012.LoadSolsaRen");

        // Pendulum is not the active design here, since mechanism was opened and started after it.
        Behind.Closing(pendulum.Close);
        Assert.False(TELSAFENGlobal.CADSessionDictionary.ContainsKey(pendulum));
        Assert.True(TELSAFENGlobal.CADSessionDictionary.ContainsKey(mechanism));
    }

    static void Click(TreeNode node)
    {
        // Invoking the protected OnNodeMouseClick raises NodeMouseClick without real mouse input:
        // left button, one click, at (0,0).
        typeof(TreeView).GetMethod("OnNodeMouseClick", BindingFlags.Instance | BindingFlags.NonPublic)
            .Invoke(node.TreeView, new object[] { new TreeNodeMouseClickEventArgs(node, MouseButtons.Left, 1, 0, 0) });
    }

    /// <summary>The line segments the active tool draws: X, Y and Z of each triad in turn.</summary>
    static List<CurveSegment> Lines()
    {
        // Each primitive is cast to CurvePrimitive, so any other kind of primitive in the
        // rendering throws.
        return Window.ActiveWindow.ActiveTool.Rendering.Children.SelectMany(g => g.Primitives.Cast<CurvePrimitive>().Select(p => p.Segment)).ToList();
    }

    [Fact]
    public void ClickedPartsMarkersAndJointsAreSelectedAndShownInTheDesign()
    {
        CADSession session = Behind.Start("pendulum.xml");
        // Index 1 is Arm, matching the Bracket, Arm order that Parts returns.
        TreeNode arm = Tree().Nodes[0].Nodes[1];
        TreeNode pivot = Tree().Nodes[1].Nodes.Cast<TreeNode>().Single(n => n.Text == "Pivot");

        Click(arm);
        Component armComponent = session.CADInstance.MainPart.Components.Single(c => c.Name == "Arm");
        Assert.Equal(armComponent.Content.Bodies, Window.ActiveWindow.ActiveContext.Selection);
        // Pivot joins the arm, and its node turns gold when the arm is clicked. The CG click below
        // clears it.
        Assert.Equal(System.Drawing.Color.Gold, pivot.BackColor);

        // The CG triad sits on the arm's axis, swung 30 degrees from the pivot.
        Click(arm.Nodes.Cast<TreeNode>().Single(n => n.Text == "CG"));
        Assert.Equal(3, Lines().Count);
        Point cg = Lines()[0].StartPoint;
        // The ratio is tan 30° ≈ 0.577. For example, a point 0.2 below the pivot lies about 0.115
        // to the side.
        Assert.Equal(Math.Tan(Math.PI / 6), cg.X / (0.45 - cg.Y), 5);
        Assert.Equal(armComponent.Content.Bodies, Window.ActiveWindow.ActiveContext.Selection);
        Assert.NotEqual(System.Drawing.Color.Gold, pivot.BackColor);

        // A joint: both markers' triads on the pin's axis and the two aligned cylinders selected.
        Click(pivot);
        // Two triads give six segments.
        Assert.Equal(6, Lines().Count);
        Assert.All(Lines(), l => Assert.Equal(0.45, l.StartPoint.Y, 9));
        Assert.Equal(2, Window.ActiveWindow.ActiveContext.Selection.Count);
        Assert.All(Window.ActiveWindow.ActiveContext.Selection, o => Assert.IsAssignableFrom<IHasShape>(o));
    }

    [Fact]
    public void AJointClickedAfterPlaybackShowsItsMarkersWhereThePartsAreNow()
    {
        CADSession session = Behind.Start("pendulum.xml");
        SwingingRun(session);
        TreeNode pivot = Tree().Nodes[1].Nodes.Cast<TreeNode>().Single(n => n.Text == "Pivot");
        Click(pivot);
        // Segment 3 is the X axis of the second triad, which is the arm's marker.
        Vector before = Lines()[3].EndPoint - Lines()[3].StartPoint;

        // To the last frame: the arm, and so the arm's marker (the second, shorter triad), turned 0.49 rad.
        Behind.Field<ToolStripButton>(TELSAFENGlobal.ARMotionPanel, "cmdPlayFF").PerformClick();
        Click(pivot);
        Vector after = Lines()[3].EndPoint - Lines()[3].StartPoint;
        // acos of the normalised dot product gives the angle turned. 0.49 = 0.01 × 49, so the last
        // frame is expected to be 49 frames past the one shown at the first click.
        Assert.Equal(0.49, Math.Acos(Vector.Dot(before, after) / (before.Magnitude * after.Magnitude)), 6);
    }
}
