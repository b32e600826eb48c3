/*
 * Registers a SpaceClaim add-in that builds a SolsaRen ribbon tab and group, creates the load and
 * exit command capsules stored in TELSAFENGlobal, and subscribes to window and document events.
 * Initialize must run before any handler can fire, because it creates the capsules and attaches
 * the handlers. Each handler acts only when TELSAFENGlobal.CADSessionDictionary is non-null, and
 * swallows any exception so a failure stays out of the host application. GetCustomUI supplies the
 * ribbon markup from the project resources.
 */
namespace SolsaRen2012
{
    using System;
    using System.Resources;
    using TELSAFEN;
    using SpaceClaim.Api.V9;
    using SpaceClaim.Api.V9.Extensibility;
    using global::SolsaRen2012.Properties;

    public class SolsaRen2012 : AddIn, IExtensibility, ICommandExtensibility, IRibbonExtensibility
    {
        private CommandCapsule solsaRenRibbonGroup;
        private CommandCapsule solsaRenRibbonTab;

        public bool Connect()
        {
            return true;
        }

        public void Disconnect()
        {
        }

        public void Initialize()
        {
            this.solsaRenRibbonTab = new CommandCapsule("SolsaRen2012.RibbonTab", "SolsaRen");
            this.solsaRenRibbonGroup = new CommandCapsule("SolsaRen2012.SolsaRenGroup", "SolsaRen");
            this.solsaRenRibbonTab.Initialize();
            this.solsaRenRibbonGroup.Initialize();
            TELSAFENGlobal.FirstTime = true;
            TELSAFENGlobal.LoadSolsaRenCapsule = new LoadSolsaRenCapsule();
            TELSAFENGlobal.LoadSolsaRenCapsule.Initialize();
            TELSAFENGlobal.ExitSolsaRenCapsule = new ExitSolsaRenCapsule();
            TELSAFENGlobal.ExitSolsaRenCapsule.Initialize();
            // The exit command starts hidden, while the load command keeps its default visibility.
            TELSAFENGlobal.ExitSolsaRenCapsule.Command.IsVisible = false;
            Window.ActiveWindowChanged += new EventHandler<EventArgs>(this.Window_ActiveWindowChanged);
            Document.DocumentSaving += new EventHandler<SaveDocumentEventArgs>(this.Document_DocumentSaving);
            Document.DocumentRemoved += new EventHandler<SubjectEventArgs<Document>>(this.Document_DocumentRemoved);
        }

        private void Document_DocumentRemoved(object sender, SubjectEventArgs<Document> e)
        {
            try
            {
                if (TELSAFENGlobal.CADSessionDictionary != null)
                 {
                    // The removed document is passed in so its entry in the session dictionary can
                    // be checked.
                    TELSAFENGlobal.CheckAndRemoveOrphanCADSession(e.Subject);
                }
            } 
            catch (Exception) 
            { }
        }

        private void Document_DocumentSaving(object sender, SaveDocumentEventArgs e)
        {
            try
            {
                if (TELSAFENGlobal.CADSessionDictionary != null)
                {
                    // This saves the motion data of the active session's assembly; the event
                    // arguments are not read, so it may not be the document being saved.
                    TELSAFENGlobal.ActiveCADSession.CADAssembly.SaveMotionData();
                }   
            }
            catch (Exception)
            { }
        }

        private void Window_ActiveWindowChanged(object sender, EventArgs e)
        {
            try
            { 
                if(TELSAFENGlobal.CADSessionDictionary != null)
                {
                    // When the active window changes, the active session is checked again and the
                    // motion panel is refilled.
                    TELSAFENGlobal.CheckActiveCADSessionAndPopulateMotionPanel();
                }
            }
            catch (Exception)
            { }
        }

        public string GetCustomUI()
        {
            // The ribbon layout is read from the Ribbon string in the generated resources.
            return global::SolsaRen2012.Properties.Resources.Ribbon;
        }
    }
}
