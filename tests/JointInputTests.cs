/*
 * Drives the Set Joint Input dialog for the pendulum's Pivot joint through the dialog's private
 * controls and checks what the engine receives. OpenDialog imitates the tree's right-click menu,
 * and Pick shows and ticks one input. Fill selects a tab and types into text boxes. Simulate
 * clicks the panel's button, waits until it is unchecked and returns the engine's item list by
 * reflection. Each test first calls Behind.Start, so the panel, session and tree in TELSAFENGlobal
 * come from that call.
 */
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using COMCADSM11;
using TELSAFEN;
using TelviTro;
using Xunit;

// Job 7: the Set Joint Input dialog on the pendulum's Pivot (a cylindrical joint), opened from the
// joint's menu in the panel tree; what it sets reaches the engine objects at Simulate.
public class JointInputTests
{
    /// <summary>Picks "Set Joint Input" on the joint's node; returns the (modeless) dialog shown.</summary>
    static SetJointInputCmdDlg OpenDialog(string joint)
    {
        // The panel comes from the global set by Behind.Start, so this works only after Start.
        ARMotionPanel panel = TELSAFENGlobal.ARMotionPanel;
        // The right-click stores the node, then shows the menu in a loop of its own; the node is stored as it does.
        typeof(ARMotionPanel).GetField("rightClickNode", BindingFlags.Instance | BindingFlags.NonPublic).SetValue(panel, Node(joint));
        // The menu item is clicked without the menu being shown, and it acts on the node stored
        // just above.
        Behind.Field<ContextMenu>(panel, "mnuJointInput").MenuItems[0].PerformClick();
        // Last takes the most recently opened dialog when more than one is in OpenForms.
        return Application.OpenForms.Cast<Form>().OfType<SetJointInputCmdDlg>().Last();
    }

    /// <summary>Clicks the dialog's toolbar button for the input; returns the input's control.</summary>
    static Control Pick(SetJointInputCmdDlg dialog, string input)
    {
        Behind.Field<ToolStripButton>(dialog, "cmd" + input).PerformClick();
        // The control field name comes from the input name with its first letter lowered, so
        // "Rotation" gives rotationControl and "RotarySpring" gives rotarySpringControl.
        Control control = Behind.Field<Control>(dialog, char.ToLower(input[0]) + input.Substring(1) + "Control");
        // Each picked input is ticked as enabled; a test that wants it off unticks it afterwards.
        Behind.Field<CheckBox>(control, "chkEnableActiveJointInput").Checked = true;
        return control;
    }

    static void Fill(Control control, string tab, params string[] boxAndText)
    {
        // The tab is selected first, then the arguments are read as box name and text pairs; an
        // odd count would index past the end, and a tab alone types nothing.
        Behind.Field<TabControl>(control, "tabControl").SelectedTab = Behind.Field<TabPage>(control, tab);
        for (int i = 0; i < boxAndText.Length; i += 2)
            Behind.Field<TextBox>(control, boxAndText[i]).Text = boxAndText[i + 1];
    }

    static Button Button(Control control, string name)
    {
        return Behind.Field<Button>(control, name);
    }

    /// <summary>Clicks Simulate and waits for the run; returns the engine objects the conversion made.</summary>
    static List<CSMItem> Simulate()
    {
        ToolStripButton simulate = Behind.Field<ToolStripButton>(TELSAFENGlobal.ARMotionPanel, "cmdSimulate");
        simulate.PerformClick();
        // The button stays checked while the run goes on. Until pumps messages for up to ten
        // seconds and then returns even if the run has not finished.
        Behind.Until(() => !simulate.Checked);
        // The engine objects are read from the private items list of the assembly wrapper's ACOM.
        return Behind.Field<List<CSMItem>>(TELSAFENGlobal.ActiveCADSession.CADAssembly.WrapObj.ACOM, "items");
    }

    static TreeNode Node(string joint)
    {
        // Only the second tree level is searched, and the Tag must be a CADJoint, so a component
        // with the same name is never picked.
        return Behind.Field<TreeView>(TELSAFENGlobal.ARMotionPanel, "browserTree").Nodes.Cast<TreeNode>()
            .SelectMany(n => n.Nodes.Cast<TreeNode>()).Single(n => n.Tag is CADJoint && n.Text == joint);
    }

    [Fact]
    public void EquationAndPeriodicTorqueReachTheEngineAtSimulate()
    {
        Behind.Start("pendulum.xml");
        SetJointInputCmdDlg dialog = OpenDialog("Pivot");

        Control rotation = Pick(dialog, "Rotation");
        Fill(rotation, "tabEquation", "txtEquation", "2*time");
        // The help window stays open across Apply and OK and is closed only at the end; Single
        // fails if it opened twice or not at all.
        Button(rotation, "cmdEquationHelp").PerformClick();
        EquationHelpForm help = Application.OpenForms.Cast<Form>().OfType<EquationHelpForm>().Single();
        Button(rotation, "cmdApply").PerformClick();
        Control torque = Pick(dialog, "Torque");
        // Amplitude 3, frequency 2 and offset 90 lead to the expected
        // 3*sin(2*pi*2*time-1.5707963267949).
        Fill(torque, "tabPeriodic", "txtAmplitude", "3", "txtFrequency", "2", "txtOffset", "90");
        Button(torque, "cmdOK").PerformClick();
        help.Close();

        Assert.False(dialog.Visible);
        // A bold node marks a joint with an input set; the last test checks that the bold goes
        // away once the input is disabled.
        Assert.True(Node("Pivot").NodeFont.Bold);
        List<CSMItem> engine = Simulate();
        Assert.Equal("2*time", engine.OfType<CSMRotationalMotion>().Single(m => m.Name == "Pivot:Rotation").Rotation);
        // Amplitude in N.m as entered, the offset in degrees turned into radians.
        Assert.Equal("3*sin(2*pi*2*time-1.5707963267949)", engine.OfType<CSMForceTorqueGeneral>().Single(f => f.Name == "Pivot:Torque").TorquezOnI);
    }

    [Fact]
    public void PointsEnteredInTheInputGrapherReachTheEngine()
    {
        Behind.Start("pendulum.xml");
        SetJointInputCmdDlg dialog = OpenDialog("Pivot");
        Control translation = Pick(dialog, "Translation");
        // Only the tab is chosen; the points are entered in the grapher below.
        Fill(translation, "tabPage1");

        // The grapher is modal, so its rows are filled from inside the idle handler. Its own OK
        // closes it, and Closing then skips it because it is no longer visible.
        List<string> shown = Behind.Closing(() => Button(translation, "cmdShowInputGrapher").PerformClick(), grapher =>
        {
            DataGridView grid = Behind.Field<DataGridView>(grapher, "gridPoints");
            grid.Rows.Add("0", "0");
            grid.Rows.Add("1", "0.2");
            Behind.Field<RadioButton>(grapher, "radCustomTrajectory").Checked = true;
            Behind.Field<Button>(grapher, "cmdOK").PerformClick();
        });
        Button(translation, "cmdOK").PerformClick();

        Assert.Equal(new[] { "InputGrapherCmdDlg" }, shown);
        // The rows (0,0) and (1,0.2) appear in the spline unchanged, because a translation is not
        // converted to radians.
        Assert.Equal("spline(time,5,0,0,1,0.2)", Simulate().OfType<CSMTranslationalMotion>().Single(m => m.Name == "Pivot:Translation").Translation);
    }

    [Fact]
    public void AnInputLeftPartlyFilledIsRefused()
    {
        Behind.Start("pendulum.xml");
        SetJointInputCmdDlg dialog = OpenDialog("Pivot");

        // Amplitude and frequency typed, the offset left empty.
        Control rotation = Pick(dialog, "Rotation");
        // The offset is left empty, so OK must stay disabled although amplitude and frequency are
        // valid.
        Fill(rotation, "tabPeriodic", "txtAmplitude", "30", "txtFrequency", "1");
        Assert.False(Button(rotation, "cmdOK").Enabled);
        Control torque = Pick(dialog, "Torque");
        Fill(torque, "tabPeriodic", "txtAmplitude", "3", "txtFrequency", "1");
        Assert.False(Button(torque, "cmdOK").Enabled);

        // Stiffness typed, the initial angle left empty.
        Control spring = Pick(dialog, "RotarySpring");
        Behind.Field<TextBox>(spring, "txtStiffness").Text = "10";
        Assert.False(Button(spring, "cmdOK").Enabled);
        dialog.Close();
    }

    [Fact]
    public void AGraphRowThatDoesNotParseIsRefused()
    {
        Behind.Start("pendulum.xml");
        SetJointInputCmdDlg dialog = OpenDialog("Pivot");
        Control rotation = Pick(dialog, "Rotation");
        Fill(rotation, "tabPage1");

        bool keptOpen = false;
        List<string> shown = Behind.Closing(() => Button(rotation, "cmdShowInputGrapher").PerformClick(), grapher =>
        {
            // The handler runs for every modal form on every idle pass. The message box and later
            // passes return early, so the rows are added once, while the grid holds at most one
            // row.
            DataGridView grid = grapher is InputGrapherCmdDlg ? Behind.Field<DataGridView>(grapher, "gridPoints") : null;
            if (grid == null || grid.Rows.Count > 1)
                return;
            grid.Rows.Add("0", "0");
            grid.Rows.Add("1", "ninety");
            Behind.Field<Button>(grapher, "cmdOK").PerformClick();
            // The grapher did not accept the row "ninety", so its DialogResult is not OK.
            keptOpen = grapher.DialogResult != DialogResult.OK;
        });

        Assert.True(keptOpen);
        // Distinct is used because the same grapher can be reported on several idle passes.
        Assert.Equal(new[] { "InputGrapherCmdDlg", "MessageBoxForm" }, shown.Distinct());
        // With no accepted graph, the rotation's OK stays disabled.
        Assert.False(Button(rotation, "cmdOK").Enabled);
        dialog.Close();
    }

    [Fact]
    public void AnInputDisabledOnReopeningStaysOutOfTheEngine()
    {
        Behind.Start("pendulum.xml");
        Control rotation = Pick(OpenDialog("Pivot"), "Rotation");
        Fill(rotation, "tabConstant", "txtConstantValue", "90");
        Button(rotation, "cmdOK").PerformClick();

        // Reopened, the dialog shows the rotation as set; the user unticks it.
        rotation = Behind.Field<Control>(OpenDialog("Pivot"), "rotationControl");
        Assert.Equal("90", Behind.Field<TextBox>(rotation, "txtConstantValue").Text);
        Behind.Field<CheckBox>(rotation, "chkEnableActiveJointInput").Checked = false;
        Button(rotation, "cmdOK").PerformClick();

        Assert.False(Node("Pivot").NodeFont.Bold);
        // Unticking removes the rotation entirely, so no rotational motion object is made at all.
        Assert.Empty(Simulate().OfType<CSMRotationalMotion>());
    }
}
