using System;

using System.Collections.Generic;

using SpaceClaim.Api.V9;
using SpaceClaim.Api.V9.Extensibility;
using System.Windows.Forms;
using System.Drawing;
using ARMWrapper;
using Part = SpaceClaim.Api.V9.Part;
using System.Diagnostics;
using System.IO;


namespace TELSAFEN
{
    /// <summary>
    /// Ribbon command that starts SolsaRen for the active document and then swaps its button for
    /// the Exit button.
    /// </summary>
    public class LoadSolsaRenCapsule : CommandCapsule
    {

        public LoadSolsaRenCapsule()
            : base(
            "SolsaRen2012.LoadSolsaRen",        // A unique key that identifies this command.
            // This can be the name of a command you have already
            // defined, but if you do not intend to override it, 
            // it must be a name unique for all commands 
            // registered with the Command Manager.
            "Start",        // The display text
            Properties.Resources.LoadSolsaRen,  // The icon for the command
		    "Start SolsaRen"   // The tooltip string, or null if you do not have one
            )
        {
        }

        // Test whether the button should be enabled. 
        protected override void OnUpdate(SpaceClaim.Api.V9.Command command)
        {
            // Enable the button only if there is an active design window
            command.IsEnabled = SpaceClaim.Api.V9.Window.ActiveWindow != null; 
        }

        // This will be called when the command is run.
        // context.Selection will contain any selected objects at the time the command is run.
        // The selection may be unreliable if ribbon tabs were changed after the selection was made in the design window.
        // buttonRect is the location of the command button or toolbar in screen coordinates.
        protected override void OnExecute(SpaceClaim.Api.V9.Command command, SpaceClaim.Api.V9.ExecutionContext context, Rectangle buttonRect)
        {

            // Get the current document. 
            // It will be null if there is no open design window, which should not happen,
            // due to the OnUpdate method which only enables the button in that case.
            SpaceClaim.Api.V9.Document doc = SpaceClaim.Api.V9.Window.ActiveWindow.Document;
            if (doc == null)
            {
                ShowNoAssemblyOpenError();
                return;
            }
            //check if main part is null
            if (doc.MainPart == null)
            {
                ShowNoAssemblyOpenError();
                return;
            }

            // The first run also sets up licensing, the trace log, the panel and the joint tables,
            // and it creates the session dictionary that LoadSolsaRen later adds to.
            if (TELSAFENGlobal.FirstTime)
            {

                LoadSolsaRenFirstTime();

            }
            else
                LoadSolsaRen();

        }

        private void ShowNoAssemblyOpenError()
        {
            MessageBox.Show("SolsaRen works with Assemblies only");
        }

        private void LoadSolsaRenFirstTime()
        {
            LicenseManager licenseManager = new LicenseManager();

            // If the license check fails, nothing is loaded and FirstTime stays true, so the next
            // click tries again.
            if (licenseManager.CheckLicense() && CheckValidAssembly())
            {
                TextWriterTraceListener traceListener = null;
                try
                {
                    // For Debug
                    string _strTracePath = TELSAFENGlobal.GetAddinCommonAppDataDir();
                    // File.CreateText overwrites solsaRen_debug.txt each time the add-in is first
                    // loaded.
                    traceListener = new System.Diagnostics.TextWriterTraceListener(System.IO.File.CreateText(_strTracePath + @"\solsaRen_debug.txt"));
                    Trace.Listeners.Add(traceListener);
                    Trace.WriteLine("LoadSolsaRenFirstTime");

                    TELSAFENGlobal.ARMotionPanel = new TelviTro.ARMotionPanel();
                    
                    // Populate the Joint Configurations
                    CADJoint.PopulateAlignConditionJoints();
                    CADJoint.PopulateGearConditionJoints();
                    CADJoint.PopulateTangentConditionJoints();


                    //// Add the AddinPanel
                    AddSolsaRenPanelCapsule solsaRenPanelCapsule = new AddSolsaRenPanelCapsule();
                    solsaRenPanelCapsule.Initialize();



                    // Create a CADSession instance
                    CADSession cadSession = new CADSession();
                    // The session must be populated before it is stored or used by the panel
                    // command below.
                    cadSession.StartCADSession();
                    TELSAFENGlobal.ActiveCADSession = cadSession;

                    // Create a CADSession Dictionary
                    TELSAFENGlobal.CADSessionDictionary = new Dictionary<SpaceClaim.Api.V9.Document, CADSession>();
                    TELSAFENGlobal.CADSessionDictionary.Add(SpaceClaim.Api.V9.Window.ActiveWindow.Document, cadSession);

                    // To go to the panel
                    Command.Execute("SolsaRen2012.AddSolsaRenPanel");

                    cadSession.IsAlive = true;

                    TELSAFENGlobal.PopulateColorList();

                    // Cleared only after every step succeeded; if an exception is thrown, the next
                    // click repeats the first-time path.
                    TELSAFENGlobal.FirstTime = false;
                    //### TO make invisible this button
                    this.Command.IsVisible = false;
                    //### TO make visible  the SolsaRen on Capsule
                    TELSAFENGlobal.ExitSolsaRenCapsule.Command.IsVisible = true;
                }
                catch (Exception ex)
                {
                    // The log is released, so the next click can create it again.
                    if (traceListener != null)
                    {
                        Trace.Listeners.Remove(traceListener);
                        traceListener.Close();
                    }
                    MessageBox.Show("Error in Loading SolsaRen :" + ex.ToString());
                }
            }
        }


        private void LoadSolsaRen()
        {
            if (!CheckValidAssembly())
                return;

            try
            {
                Trace.WriteLine("LoadSolsaRen");
                // Sessions are kept per document, so switching to a document that already has a
                // session reuses its model instead of rebuilding it.
                CADSession cadSession = TELSAFENGlobal.GetActiveCADSession();  
                if (cadSession == null)
                {
                    cadSession = new CADSession();
                    cadSession.StartCADSession();
                    // Dictionary.Add throws if this document already has an entry; the null check
                    // above is what prevents that.
                    TELSAFENGlobal.CADSessionDictionary.Add(SpaceClaim.Api.V9.Window.ActiveWindow.Document, cadSession);
                    TELSAFENGlobal.ActiveCADSession = cadSession;

                    TELSAFENGlobal.ARMotionPanel.PopulateMotionPanel();
                }
                else
                {
                    TELSAFENGlobal.ActiveCADSession = cadSession;
                    TELSAFENGlobal.ARMotionPanel.RefreshOrUpdateMotionPanel();
                }

                cadSession.IsAlive = true;
                Command.Execute("SolsaRen2012.LoadSolsaRenPanel");

                // To make invisible this Capsule
                this.Command.IsVisible = false;

                TELSAFENGlobal.ExitSolsaRenCapsule.Command.IsVisible = true;

            }
            catch (Exception ex)
            {
                
                MessageBox.Show("LoadSolsaRen: " + ex.ToString());
            }
        }
        /// <summary>
        /// Returns false if any top-level component has neither bodies nor subcomponents, and warns
        /// the user once whatever the number of such components.
        /// </summary>
        private bool CheckValidAssembly()
        {
            bool hasEmptyComponent = false;
            bool isValid = true;
            Part mainPart = Window.ActiveWindow.Document.MainPart;
            Component component;
            foreach (IComponent comp in mainPart.Components)
            {
                component = comp.Master;
                if (component != null)
                {
                    if (component.Content.Bodies.Count == 0 && component.Content.Components.Count == 0)
                    {
                        hasEmptyComponent = true;
                        isValid = false;
                    }
                }
            }
            if (hasEmptyComponent)
            {
                MessageBox.Show("There is a component with no solids/design bodies in it.\nPlease remove it and then try SolsaRen");
            }

            return isValid;
        }

    }
}
