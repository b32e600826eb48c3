/*
 * Loads the add-in the way the host form does and checks its ribbon, the Start command up to the
 * licence dialog, and Start when the licence step is skipped. The tests share the static
 * TELSAFENGlobal state, so those that run Start first set FirstTime and CADSessionDictionary,
 * directly or through Behind.Start.
 */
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
    [Fact]
    public void TheRibbonNamesTheRegisteredStartAndExit()
    {
        // The ribbon XML is parsed for its button commands, and they must be exactly Start then
        // Exit, in that order.
        List<string> names = HostForm.ButtonCommands(XElement.Parse(((IRibbonExtensibility)Behind.AddIn).GetCustomUI()));

        Assert.Equal(new[] { "SolsaRen2012.LoadSolsaRen", "SolsaRen2012.ExitSolsaRen" }, names);
        Assert.Equal(new[] { "Start", "Exit" }, names.Select(n => Command.GetCommand(n).Text));
    }

    [Fact]
    public void StartEndsAtTheLicenceDialogAndLoadsNothing()
    {
        // FirstTime true sends Start into the licence check. The dictionary is nulled so the later
        // check can show that no session was made.
        TELSAFENGlobal.FirstTime = true;
        TELSAFENGlobal.CADSessionDictionary = null;
        Behind.Open("pendulum.xml");

        // Run closes each modal dialog and reports it, so only the licence dialog may appear.
        Assert.Equal(new[] { "LicenseManagerCmdDlg" }, Behind.Run("SolsaRen2012.LoadSolsaRen"));
        Assert.True(TELSAFENGlobal.FirstTime);
        Assert.Null(TELSAFENGlobal.CADSessionDictionary);
    }

    [Fact]
    public void BehindTheLicenceThePanelTreeListsComponentsAndJoints()
    {
        Behind.Start("pendulum.xml");

        Assert.Contains(TELSAFENGlobal.ARMotionPanel, SpaceClaim.Api.V9.Application.CustomPanels);
        TreeView tree = Behind.Descendants(TELSAFENGlobal.ARMotionPanel).OfType<TreeView>().Single();
        Assert.Equal(new[] { "Components", "Joints" }, tree.Nodes.Cast<TreeNode>().Select(n => n.Text));
        Assert.Equal(new[] { "Bracket", "Arm" }, tree.Nodes[0].Nodes.Cast<TreeNode>().Select(n => n.Text));
        // The joints are sorted before comparing, so only their names are checked, not their
        // order; the components must keep their order.
        Assert.Equal(new[] { "Anchor", "Pivot" }, tree.Nodes[1].Nodes.Cast<TreeNode>().Select(n => n.Text).OrderBy(t => t));
    }

    [Fact]
    public void StartRefusesADesignWithAComponentWithoutBodies()
    {
        // Behind the licence (a later Start): the component Empty has no bodies.
        TELSAFENGlobal.CADSessionDictionary = null;
        Behind.Open("<design><component name=\"Empty\"/></design>");
        // FirstTime false skips the licence step. The empty dictionary would show any session
        // Start added.
        TELSAFENGlobal.FirstTime = false;
        TELSAFENGlobal.CADSessionDictionary = new Dictionary<Document, CADSession>();

        // Start shows one dialog and adds no session for a design whose component has no bodies.
        Assert.Single(Behind.Run("SolsaRen2012.LoadSolsaRen"));
        Assert.Empty(TELSAFENGlobal.CADSessionDictionary);
    }
}
