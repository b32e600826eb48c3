using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using COMCADSM11;
using TELSAFEN;
using Xunit;

// Jobs 6 and 8: the Part Properties dialog opened from the panel tree's context menu, and the
// gravity and simulation settings in the panel's property grid, up to the engine stand-in.
public class PropertiesTests
{
    // The pendulum's Arm (moved to 0 0.45 0 and turned 30 degrees about Z): a 0.02 x 0.4 x 0.02
    // aluminium rod centred 0.2 below its origin and a steel ball of radius 0.04 at 0.4 below.
    static readonly double Rod = 0.02 * 0.4 * 0.02 * 2700, Ball = 4.0 / 3 * Math.PI * Math.Pow(0.04, 3) * 7850;
    static readonly double Mass = Rod + Ball, CGY = (Rod * -0.2 + Ball * -0.4) / Mass;
    static readonly double IBall = 0.4 * Ball * 0.04 * 0.04;
    // About the centre of gravity along the part's own axes.
    static readonly double Ixx = Rod * (0.16 + 0.0004) / 12 + Rod * Math.Pow(-0.2 - CGY, 2) + IBall + Ball * Math.Pow(-0.4 - CGY, 2);
    static readonly double Iyy = Rod * 0.0008 / 12 + IBall;

    /// <summary>
    /// Stores the part's node as a right-click on it does (the menu itself is not shown: Mono runs
    /// it in a blocking loop) and clicks the menu's Properties.
    /// </summary>
    static SetMassPropertiesCmdDlg OpenProperties(CADPart part)
    {
        TelviTro.ARMotionPanel panel = TELSAFENGlobal.ARMotionPanel;
        TreeNode node = Behind.Descendants(panel).OfType<TreeView>().Single().Nodes[0].Nodes.Cast<TreeNode>().Single(n => n.Tag == part);
        panel.GetType().GetField("rightClickNode", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic).SetValue(panel, node);
        Behind.Field<ContextMenu>(panel, "mnuMassInertiaProperties").MenuItems[0].PerformClick();
        return Application.OpenForms.OfType<SetMassPropertiesCmdDlg>().Last();
    }

    static double Text(Form dialog, string box)
    {
        return double.Parse(Behind.Field<TextBox>(dialog, box).Text);
    }

    static CSMMassMarker EngineMass(CADPart part)
    {
        return Behind.Field<CSMMassMarker>(part.CADMassMarker.WrapObj, "aCOM");
    }

    [Fact]
    public void PropertiesShowTheArmsInertiaInItsOwnAxesAndVelocitiesReachTheEngine()
    {
        CADSession session = Behind.Start("pendulum.xml");
        CADPart arm = session.CADAssembly.PartsList.Single(p => p.Name == "Arm");
        SetMassPropertiesCmdDlg dialog = OpenProperties(arm);

        Assert.Equal(Mass, Text(dialog, "txtMass"), 6);
        Assert.Equal(CGY, Text(dialog, "txtCGY"), 6);
        Assert.Equal(new[] { Ixx, Iyy, Ixx, 0, 0, 0 }.Select(v => Math.Round(v, 9)),
            new[] { "txtIxx", "txtIyy", "txtIzz", "txtIxy", "txtIxz", "txtIyz" }.Select(b => Math.Round(Text(dialog, b), 9)));
        Behind.Field<TextBox>(dialog, "txtVelX").Text = "0.5";
        Behind.Field<TextBox>(dialog, "txtOmegaZ").Text = "90";
        Behind.Field<Button>(dialog, "cmdOK").PerformClick();
        Assert.False(dialog.Visible);

        session.CADAssembly.ConvertToARM();
        CSMPart engineArm = Behind.Field<CSMPart>(arm.WrapObj, "aCOM");
        Assert.Equal(new[] { 0.5, 0, 0 }, engineArm.vOfO.Cast<double>());
        Assert.Equal(new[] { 0, 0, Math.PI / 2 }, engineArm.OmeOfO.Cast<double>());
        CSMMassMarker engineCG = EngineMass(arm);
        Assert.Equal(Mass, engineCG.Mass, 9);
        Assert.Equal(new[] { 0, Math.Round(CGY, 6), 0 }, engineCG.rFfF.Cast<double>());
        Assert.Equal(new[] { Ixx, Iyy, Ixx, 0, 0, 0 }.Select(v => Math.Round(v, 9)), engineCG.IxxIyyIzzIxyIxzIyz.Cast<double>().Select(v => Math.Round(v, 9)));
    }

    [Fact]
    public void ManualMassMustBePositiveAndIsDroppedWhenManualIsCleared()
    {
        CADSession session = Behind.Start("pendulum.xml");
        CADPart arm = session.CADAssembly.PartsList.Single(p => p.Name == "Arm");
        SetMassPropertiesCmdDlg dialog = OpenProperties(arm);
        Behind.Field<CheckBox>(dialog, "chkManual").Checked = true;
        TextBox mass = Behind.Field<TextBox>(dialog, "txtMass");
        Button ok = Behind.Field<Button>(dialog, "cmdOK");

        mass.Text = "-1";
        Assert.False(ok.Enabled);
        Assert.Equal(System.Drawing.Color.Red, mass.ForeColor);
        mass.Text = "5";
        ok.PerformClick();
        session.CADAssembly.ConvertToARM();
        Assert.Equal(5, EngineMass(arm).Mass);

        dialog = OpenProperties(arm);
        Assert.Equal("5", Behind.Field<TextBox>(dialog, "txtMass").Text);
        Behind.Field<CheckBox>(dialog, "chkManual").Checked = false;
        Assert.Equal(Mass, Text(dialog, "txtMass"), 6);
        Behind.Field<Button>(dialog, "cmdOK").PerformClick();
        session.CADAssembly.ConvertToARM();
        Assert.Equal(Mass, EngineMass(arm).Mass, 9);
    }

    /// <summary>
    /// Enters a value in the property grid's row for the property and raises PropertyValueChanged
    /// with the old value, as the grid does (Mono's grid passes the new value as the old one).
    /// </summary>
    static List<string> Enter(PropertyGrid grid, string property, string text)
    {
        GridItem root = grid.SelectedGridItem;
        while (root.Parent != null)
            root = root.Parent;
        GridItem item = root.GridItems.Cast<GridItem>().SelectMany(c => c.GridItems.Cast<GridItem>().Concat(new[] { c })).Single(i => i.Label == property);
        object old = item.Value;
        item.PropertyDescriptor.SetValue(grid.SelectedObject, item.PropertyDescriptor.Converter.ConvertFromString(text));
        return Behind.Closing(() => typeof(PropertyGrid).GetMethod("OnPropertyValueChanged", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic)
            .Invoke(grid, new object[] { new PropertyValueChangedEventArgs(item, old) }));
    }

    [Fact]
    public void GridSettingsReachTheEngineAtSimulateAndABadOneIsPutBack()
    {
        CADSession session = Behind.Start("pendulum.xml");
        TelviTro.ARMotionPanel panel = TELSAFENGlobal.ARMotionPanel;
        PropertyGrid grid = Behind.Field<PropertyGrid>(panel, "propertyGrid1");

        Behind.Field<ToolStripButton>(panel, "cmdSetGravity").PerformClick();
        Assert.Empty(Enter(grid, "Y_Component", "-9.81"));
        Behind.Field<ToolStripButton>(panel, "cmdSimulationSettings").PerformClick();
        Assert.Empty(Enter(grid, "Time_End", "2"));
        Assert.Empty(Enter(grid, "No_Of_Frames", "10"));
        Assert.Single(Enter(grid, "Time_Start", "-1"));
        Assert.Equal(0, session.CADAssembly.SimulationSettings.Time_Start);

        Behind.Field<ToolStripButton>(panel, "cmdSimulate").PerformClick();
        Behind.Until(() => !Behind.Field<bool>(panel, "isSimulating"));
        CSMAssembly engine = session.ARMWrapperClass.Assembly.ACOM;
        Assert.Equal(new[] { 0, -9.81, 0 }, engine.Gravity.Cast<double>());
        Assert.Equal(new[] { 0, 2, 10, 1e-6 }, new[] { engine.TimeStart, engine.TimeEnd, engine.NumberOfFrames, engine.ErrorTolerance });
    }
}
