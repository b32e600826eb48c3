using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Host;
using SpaceClaim.Api.V9;
using SpaceClaim.Api.V9.Extensibility;
using TELSAFEN;
using Application = System.Windows.Forms.Application;

/// <summary>
/// Test helper: the add-in loaded once as the host loads it, designs opened in windows, and the steps
/// Start takes once the licence is accepted (tests begin behind the check; the check itself stays).
/// </summary>
static class Behind
{
    public static readonly IExtensibility AddIn = HostForm.LoadAddIn();

    /// <summary>A sample design from stubs/designs, or the given XML, in a fresh folder and a new active window.</summary>
    public static Document Open(string sampleOrXml)
    {
        Window window = Window.Create(Document.Open(Copy(sampleOrXml)));
        window.Activate();
        return window.Document;
    }

    /// <summary>The design file written in a fresh folder, so motion data saved beside it stays out of the tree.</summary>
    public static string Copy(string sampleOrXml)
    {
        string xml = sampleOrXml.StartsWith("<") ? sampleOrXml : File.ReadAllText(Sample(sampleOrXml));
        string path = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N"), "design.xml");
        Directory.CreateDirectory(Path.GetDirectoryName(path));
        File.WriteAllText(path, xml);
        return path;
    }

    public static string Sample(string name)
    {
        string dir = AppDomain.CurrentDomain.BaseDirectory;
        while (!File.Exists(Path.Combine(dir, "stubs", "designs", name)))
            dir = Path.GetDirectoryName(dir.TrimEnd(Path.DirectorySeparatorChar));
        return Path.Combine(dir, "stubs", "designs", name);
    }

    /// <summary>Opens the design and does what LoadSolsaRenFirstTime does after the licence check; returns the session.</summary>
    public static CADSession Start(string sampleOrXml)
    {
        Document document = Open(sampleOrXml);
        TELSAFENGlobal.ARMotionPanel = new TelviTro.ARMotionPanel();
        CADJoint.PopulateAlignConditionJoints();
        CADJoint.PopulateGearConditionJoints();
        CADJoint.PopulateTangentConditionJoints();
        new AddSolsaRenPanelCapsule().Initialize();
        CADSession session = new CADSession();
        session.StartCADSession();
        TELSAFENGlobal.ActiveCADSession = session;
        TELSAFENGlobal.CADSessionDictionary = new Dictionary<Document, CADSession> { { document, session } };
        Run("SolsaRen2012.AddSolsaRenPanel");
        session.IsAlive = true;
        TELSAFENGlobal.PopulateColorList();
        TELSAFENGlobal.FirstTime = false;
        TELSAFENGlobal.LoadSolsaRenCapsule.Command.IsVisible = false;
        TELSAFENGlobal.ExitSolsaRenCapsule.Command.IsVisible = true;
        return session;
    }

    /// <summary>Runs a command as a ribbon click does, closing each modal dialog it shows; returns their type names.</summary>
    public static List<string> Run(string command)
    {
        return Closing(() => Command.Execute(command));
    }

    /// <summary>Runs the action, closing each modal dialog it shows (optionally after working on it first).</summary>
    public static List<string> Closing(Action action, Action<Form> onDialog = null)
    {
        List<string> shown = new List<string>();
        EventHandler close = (s, e) =>
        {
            foreach (Form dialog in Application.OpenForms.Cast<Form>().Where(f => f.Modal).ToList())
            {
                shown.Add(dialog.GetType().Name);
                if (onDialog != null)
                    onDialog(dialog);
                if (dialog.Visible)
                    dialog.Close();
            }
        };
        Application.Idle += close;
        try
        {
            action();
        }
        finally
        {
            Application.Idle -= close;
        }
        return shown;
    }

    /// <summary>A private field of a form or control, such as a button the designer code made.</summary>
    public static T Field<T>(object owner, string name)
    {
        return (T)owner.GetType().GetField(name, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public).GetValue(owner);
    }

    public static IEnumerable<Control> Descendants(Control control)
    {
        return control.Controls.Cast<Control>().SelectMany(c => new[] { c }.Concat(Descendants(c)));
    }

    /// <summary>Lets queued window messages, timers and background-worker callbacks run until the condition holds.</summary>
    public static void Until(Func<bool> condition, int timeoutMs = 10000)
    {
        DateTime end = DateTime.Now.AddMilliseconds(timeoutMs);
        while (!condition() && DateTime.Now < end)
        {
            Application.DoEvents();
            System.Threading.Thread.Sleep(10);
        }
    }
}
