/*
 * Drives the motion panel through its toolbar buttons on the pendulum design and checks the
 * transcript, the current frame, the arm's placement and which buttons are enabled after each
 * step. Simulate loads the design, sets the frame count, clicks the Simulate button and usually
 * waits until that button is released. GiveArmAPosePerFrame then rewrites the stored matrices so
 * that each frame has a distinct x, and AssertArmAtFrame reads that x back together with the
 * status label. Private panel members are reached through Behind by their field names.
 */
using System;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using SpaceClaim.Api.V9;
using SpaceClaim.Api.V9.Display;
using SpaceClaim.Api.V9.Geometry;
using TELSAFEN;
using TelviTro;
using Xunit;
using Point = SpaceClaim.Api.V9.Geometry.Point;

// Jobs 9, 10, 11 and 14 through the motion panel (TelviTro/ARMotionPanel.cs) on the pendulum
// sample: Simulate on the engine stand-in, playback, marker trace and recording to an AVI file.
public class PlaybackTests
{
    /// <summary>
    /// These properties are read on every access, so after Behind.Start loads a design they refer
    /// to the current session rather than one captured earlier.
    /// </summary>
    static ARMotionPanel MotionPanel { get { return TELSAFENGlobal.ARMotionPanel; } }

    static CADAssembly Assembly { get { return TELSAFENGlobal.ActiveCADSession.CADAssembly; } }

    /// <summary>
    /// Single throws if the assembly has no part named Arm or more than one, so a change to the
    /// sample design fails here rather than in an assert.
    /// </summary>
    static CADPart Arm { get { return Assembly.PartsList.Single(p => p.Name == "Arm"); } }

    static void Click(string button)
    {
        // PerformClick runs the button's click handler directly, as a user's click would.
        Behind.Field<ToolStripButton>(MotionPanel, button).PerformClick();
    }

    static string Transcript()
    {
        // The panel must hold exactly one RichTextBox, which carries the run transcript; Single
        // fails otherwise.
        return Behind.Descendants(MotionPanel).OfType<RichTextBox>().Single().Text;
    }

    /// <summary>Starts behind the licence check and clicks Simulate for the given frame count.</summary>
    static void Simulate(int frames, bool wait = true)
    {
        Behind.Start("pendulum.xml");
        Assembly.SimulationSettings.No_Of_Frames = frames;
        Click("cmdSimulate");
        // With wait false the method returns while the run is still going, which lets a test press
        // Stop mid-run.
        if (wait)
            Behind.Until(() => !Behind.Field<ToolStripButton>(MotionPanel, "cmdSimulate").Checked);
    }

    /// <summary>
    /// The engine stand-in gives the same pose every frame; the arm gets its own pose per frame
    /// (frame i at x = i), so a wrong frame or no move shows.
    /// </summary>
    static void GiveArmAPosePerFrame()
    {
        // Overwrites each stored matrix in place, so the frame count stays the one Simulate
        // produced; with 6 frames the arm sits at x = 0 through 5.
        for (int i = 0; i < Arm.SimDataListMatrix.Count; i++)
            Arm.SimDataListMatrix[i] = Matrix.CreateTranslation(Vector.Create(i, 0, 0));
    }

    static void AssertArmAtFrame(int frame)
    {
        Assert.Equal(frame, Assembly.CurrentFrame);
        // Placement[0, 3] is the x translation of the arm's matrix, compared to 9 decimal places
        // with the frame number.
        Assert.Equal((double)frame, Arm.CADInstance.Placement[0, 3], 9);
        // The label counts frames from one, so frame 4 of a 6-frame run reads "5/6".
        Assert.Equal((frame + 1) + "/" + Assembly.Simulation.FrameNoMax, Behind.Field<ToolStripLabel>(MotionPanel, "lblStatus").Text);
    }

    [Fact]
    public void SimulateWritesTheTranscriptAndEnablesPlayback()
    {
        Simulate(20);

        // The run line is matched only on its start and its " s" ending because the time between
        // them varies, and TrimEnd('\r') allows for CRLF line ends.
        Assert.Contains(Transcript().Split('\n'), line => line.StartsWith("Dynamic run: 20 frames") && line.TrimEnd('\r').EndsWith(" s"));
        Assert.Contains(Transcript().Split('\n'), line => line.TrimEnd('\r') == "20 frames stored");
        Assert.Contains("Wrapping Up", Transcript());
        Assert.Contains("Simulation Complete", Transcript());
        Assert.Equal(20, Assembly.Simulation.FrameNoMax);
        Assert.Equal(20, Arm.SimDataListMatrix.Count);
        Assert.Equal(20, Behind.Field<TrackBar>(MotionPanel, "progressBar").Maximum);
        Assert.True(Behind.Field<ToolStripButton>(MotionPanel, "cmdPlayF").Enabled);
        Assert.False(Behind.Field<ToolStripButton>(MotionPanel, "cmdPlayB").Enabled);
        Assert.True(Behind.Field<ToolStripButton>(MotionPanel, "cmdRecord").Enabled);
    }

    [Fact]
    public void StopDuringARunCancelsItAndOffersNoPlayback()
    {
        // 2000 frames keep the run going long enough for the Stop click to land before it
        // finishes.
        Simulate(2000, false);
        Click("cmdStop");
        Behind.Until(() => Transcript().Contains("Simulation Cancelled"));
        // The condition never holds, so this call only waits out its bound, giving late work from
        // the cancelled run a chance to show before the checks.
        Behind.Until(() => false, 300);

        Assert.DoesNotContain("Simulation Complete", Transcript());
        // A cancelled run must leave no simulation data, which is why playback is not offered.
        Assert.False(Assembly.Simulation.HasSimulationData);
        Assert.False(Behind.Field<ToolStripButton>(MotionPanel, "cmdSimulate").Checked);
        Assert.False(Behind.Field<ToolStripButton>(MotionPanel, "cmdPlayF").Enabled);
        Assert.False(Behind.Field<ToolStripButton>(MotionPanel, "cmdStop").Enabled);
        Assert.True(Behind.Field<ToolStrip>(MotionPanel, "toolStrip1").Enabled);
    }

    [Fact]
    public void PlaybackButtonsMoveTheComponentsThroughTheFrames()
    {
        Simulate(6);
        GiveArmAPosePerFrame();

        // Traced on 6 frames: step forward goes from 0 to 1, fast forward to the last frame 5,
        // step back to 4, and fast back to 0.
        Click("cmdStepF");
        AssertArmAtFrame(1);
        Click("cmdPlayFF");
        AssertArmAtFrame(5);
        Click("cmdStepB");
        AssertArmAtFrame(4);
        Click("cmdPlayBB");
        AssertArmAtFrame(0);

        Click("cmdPlayF");
        // Forward play advances on its own, so the test waits until at least frame 2, stops, and
        // records wherever playback halted.
        Behind.Until(() => Assembly.CurrentFrame >= 2);
        Click("cmdStop");
        int stopped = Assembly.CurrentFrame;
        // After the pause the arm must still be at the recorded frame, which shows that Stop
        // halted playback and did not only reset the button.
        Behind.Until(() => false, 300);
        AssertArmAtFrame(stopped);

        Click("cmdPlayF");
        // Played to the end, forward play stops at frame 5 and releases its button; backward play
        // then returns to frame 0.
        Behind.Until(() => !Behind.Field<ToolStripButton>(MotionPanel, "cmdPlayF").Checked);
        AssertArmAtFrame(5);
        Click("cmdPlayB");
        Behind.Until(() => !Behind.Field<ToolStripButton>(MotionPanel, "cmdPlayB").Checked);
        AssertArmAtFrame(0);
    }

    [Fact]
    public void AssemblyStatesStepBetweenBeforeAndAfterTheRun()
    {
        Simulate(3);
        // Captured before the per-frame poses are written, so it holds the arm's placement from
        // before the run.
        Matrix start = Arm.CADInstance.Placement;
        GiveArmAPosePerFrame();

        Click("cmdPlayFF");
        // From the last frame, Previous Assembly State restores the pre-run placement and disables
        // itself and forward play. Next then brings back the last pose, x = 2 for a 3-frame run.
        Click("cmdPreviousAssemblyState");
        Assert.Equal(start, Arm.CADInstance.Placement);
        Assert.False(Behind.Field<ToolStripButton>(MotionPanel, "cmdPreviousAssemblyState").Enabled);
        Assert.False(Behind.Field<ToolStripButton>(MotionPanel, "cmdPlayF").Enabled);
        Click("cmdNextAssemblyState");
        Assert.Equal(2.0, Arm.CADInstance.Placement[0, 3], 9);
        Assert.False(Behind.Field<ToolStripButton>(MotionPanel, "cmdNextAssemblyState").Enabled);
    }

    [Fact]
    public void AnEnabledTraceIsDrawnInItsColourDuringPlayback()
    {
        Simulate(5);
        GiveArmAPosePerFrame();
        TreeView tree = Behind.Descendants(MotionPanel).OfType<TreeView>().Single();
        // The first child of the Arm node is taken as its origin marker; the tree is expanded so
        // that this node has on-screen bounds for the click point.
        TreeNode origin = tree.Nodes[0].Nodes.Cast<TreeNode>().Single(n => n.Text == "Arm").Nodes[0];
        tree.Nodes[0].ExpandAll();
        // A right-click on the node, then the two items of its menu. The menu shows modally each
        // time (the panel reopens it after Enable Trace); it is closed once idle, as a user would.
        ContextMenu menu = Behind.Field<ContextMenu>(MotionPanel, "mnuMarkerTrace");
        // Hide is looked up by reflection with public and non-public flags; it runs from
        // Application.Idle, so each modal showing of the menu gets dismissed.
        EventHandler closeMenu = (s, e) => menu.GetType().GetMethod("Hide", BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public).Invoke(menu, null);
        System.Windows.Forms.Application.Idle += closeMenu;
        Rectangle bounds = origin.Bounds;
        // The handler is called directly with a right-button event two pixels inside the node's
        // bounds, so it picks the origin node as a real right-click would.
        typeof(ARMotionPanel).GetMethod("BrowserTree_MouseUp", BindingFlags.Instance | BindingFlags.NonPublic)
            .Invoke(MotionPanel, new object[] { tree, new MouseEventArgs(MouseButtons.Right, 1, bounds.X + 2, bounds.Y + 2, 0) });
        menu.MenuItems[0].PerformClick();
        System.Windows.Forms.Application.Idle -= closeMenu;
        // While the colour dialog is shown, the panel's ColorDialog is set to blue and the dialog
        // closes with OK, so the trace takes that colour.
        Behind.Closing(() => menu.MenuItems[1].PerformClick(), dialog =>
        {
            Behind.Field<ColorDialog>(MotionPanel, "colorDialog1").Color = Color.Blue;
            dialog.DialogResult = DialogResult.OK;
        });

        Click("cmdPlayF");
        Behind.Until(() => !Behind.Field<ToolStripButton>(MotionPanel, "cmdPlayF").Checked);

        Graphic trace = Window.ActiveWindow.ActiveTool.Rendering;
        Assert.IsType<ShowTraceTool>(Window.ActiveWindow.ActiveTool);
        // The trace must have three segments, all blue, with the last one ending at x = 4, the
        // arm's pose in the final of the five frames.
        Assert.Equal(3, trace.Children.Count);
        Assert.All(trace.Children, segment => Assert.Equal(Color.Blue.ToArgb(), segment.Style.LineColor.ToArgb()));
        Point end = ((CurvePrimitive)trace.Children.Last().Primitives.Single()).Segment.EndPoint;
        Assert.Equal(4.0, end.X, 9);
    }

    [Fact]
    public void RecordPlaysTheFramesIntoAnAviFile()
    {
        Simulate(4);
        // A 40 x 30 panel becomes the window's view, so the recorded frame width is known and can
        // be checked in the AVI header.
        Window.ActiveWindow.View = new Panel { Size = new Size(40, 30), BackColor = Color.White };
        string path = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N") + ".avi");

        // The record dialog is filled in while it is shown: the temp path, uncompressed output,
        // and then OK to start recording.
        Behind.Closing(() => Click("cmdRecord"), dialog =>
        {
            Behind.Field<TextBox>(dialog, "txtFilePath").Text = path;
            Behind.Field<CheckBox>(dialog, "chkCompressed").Checked = false;
            Behind.Field<Button>(dialog, "cmdOK").PerformClick();
        });
        Behind.Until(() => !Behind.Field<ToolStripButton>(MotionPanel, "cmdRecord").Checked);

        byte[] avi = File.ReadAllBytes(path);
        Assert.Equal(4, BitConverter.ToInt32(avi, 48));     // avih total frames: the first view, then frames 1..3
        Assert.Equal(40, BitConverter.ToInt32(avi, 64));    // avih width
        // Recording plays through to the last frame, which is 3 for a 4-frame run.
        Assert.Equal(3, Assembly.CurrentFrame);
    }
}
