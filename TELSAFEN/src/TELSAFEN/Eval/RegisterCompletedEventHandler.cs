using System.Windows.Forms;



using SpaceClaim.Api.V9;
using SpaceClaim.Api.V9.Extensibility;
using SpaceClaim.Api.V9.Geometry;
using SpaceClaim.Api.V9.Modeler;
using System.IO.Compression;
using SpaceClaim.Api.V9.Display;



namespace TELSAFEN.Eval {
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.0.30319.1")]
    public delegate void RegisterCompletedEventHandler(object sender, RegisterCompletedEventArgs e);
}
