using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using System.Xml.Linq;
using Host;
using SpaceClaim.Api.V9;
using SpaceClaim.Api.V9.Extensibility;
using TELSAFEN;
using Xunit;
using Application = System.Windows.Forms.Application;

// Issue 5: the add-in loaded as the stand-in host (stubs/Host) loads it, Start and its licence
// check, and, behind the check, the panel it fills for the sample design.
public class HostTests
{
    static readonly IExtensibility addIn;

    static HostTests()
    {
        addIn = HostForm.LoadAddIn();
    }

    /// <summary>A design in a fresh folder (motion data saved beside it stays out of the tree), in a new active window.</summary>
    static Document OpenWindow(string name, string xml)
    {
        string path = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N"), name);
        Directory.CreateDirectory(Path.GetDirectoryName(path));
        File.WriteAllText(path, xml);
        Window window = Window.Create(Document.Open(path));
        window.Activate();
        return window.Document;
    }

    static string Pendulum()
    {
        string dir = AppDomain.CurrentDomain.BaseDirectory;
        while (!File.Exists(Path.Combine(dir, "stubs", "designs", "pendulum.xml")))
            dir = Path.GetDirectoryName(dir.TrimEnd(Path.DirectorySeparatorChar));
        return File.ReadAllText(Path.Combine(dir, "stubs", "designs", "pendulum.xml"));
    }

    /// <summary>Runs a command as a ribbon click does, closing each dialog it shows; returns their type names.</summary>
    static List<string> Run(string command)
    {
        List<string> shown = new List<string>();
        EventHandler close = (s, e) =>
        {
            foreach (Form dialog in Application.OpenForms.Cast<Form>().Where(f => f.Modal).ToList())
            {
                shown.Add(dialog.GetType().Name);
                dialog.Close();
            }
        };
        Application.Idle += close;
        try
        {
            Command.Execute(command);
        }
        finally
        {
            Application.Idle -= close;
        }
        return shown.Distinct().ToList();
    }

    [Fact]
    public void TheRibbonNamesTheRegisteredStartAndExit()
    {
        List<string> names = HostForm.ButtonCommands(XElement.Parse(((IRibbonExtensibility)addIn).GetCustomUI()));

        Assert.Equal(new[] { "SolsaRen2012.LoadSolsaRen", "SolsaRen2012.ExitSolsaRen" }, names);
        Assert.Equal(new[] { "Start", "Exit" }, names.Select(n => Command.GetCommand(n).Text));
    }

    [Fact]
    public void StartEndsAtTheLicenceDialogAndLoadsNothing()
    {
        TELSAFENGlobal.FirstTime = true;
        TELSAFENGlobal.CADSessionDictionary = null;
        OpenWindow("pendulum.xml", Pendulum());

        Assert.Equal(new[] { "LicenseManagerCmdDlg" }, Run("SolsaRen2012.LoadSolsaRen"));
        Assert.True(TELSAFENGlobal.FirstTime);
        Assert.Null(TELSAFENGlobal.CADSessionDictionary);
    }

    [Fact]
    public void BehindTheLicenceThePanelTreeListsComponentsAndJoints()
    {
        TELSAFENGlobal.CADSessionDictionary = null;
        Document document = OpenWindow("pendulum.xml", Pendulum());
        // What LoadSolsaRenFirstTime does once the licence is accepted.
        CADJoint.PopulateAlignConditionJoints();
        CADJoint.PopulateGearConditionJoints();
        CADJoint.PopulateTangentConditionJoints();
        new AddSolsaRenPanelCapsule().Initialize();
        CADSession session = new CADSession();
        session.StartCADSession();
        TELSAFENGlobal.ActiveCADSession = session;
        TELSAFENGlobal.CADSessionDictionary = new Dictionary<Document, CADSession> { { document, session } };

        Assert.Empty(Run("SolsaRen2012.AddSolsaRenPanel"));
        Assert.Contains(TELSAFENGlobal.ARMotionPanel, SpaceClaim.Api.V9.Application.CustomPanels);
        TreeView tree = Descendants(TELSAFENGlobal.ARMotionPanel).OfType<TreeView>().Single();
        Assert.Equal(new[] { "Components", "Joints" }, tree.Nodes.Cast<TreeNode>().Select(n => n.Text));
        Assert.Equal(new[] { "Bracket", "Arm" }, tree.Nodes[0].Nodes.Cast<TreeNode>().Select(n => n.Text));
        Assert.Equal(new[] { "Anchor", "Pivot" }, tree.Nodes[1].Nodes.Cast<TreeNode>().Select(n => n.Text).OrderBy(t => t));
    }

    [Fact]
    public void StartRefusesADesignWithAComponentWithoutBodies()
    {
        // Behind the licence (a later Start): the component Empty has no bodies.
        TELSAFENGlobal.CADSessionDictionary = null;
        OpenWindow("empty.xml", "<design><component name=\"Empty\"/></design>");
        TELSAFENGlobal.FirstTime = false;
        TELSAFENGlobal.CADSessionDictionary = new Dictionary<Document, CADSession>();

        Assert.Single(Run("SolsaRen2012.LoadSolsaRen"));
        Assert.Empty(TELSAFENGlobal.CADSessionDictionary);
    }

    static IEnumerable<Control> Descendants(Control control)
    {
        return control.Controls.Cast<Control>().SelectMany(c => new[] { c }.Concat(Descendants(c)));
    }
}
