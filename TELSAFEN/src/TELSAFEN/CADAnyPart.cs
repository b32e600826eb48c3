/*
 * Base for part-like CAD items that hold a placement, an origin marker, a mass marker and a
 * wrapper part. Each field is exposed through a plain property, and derived types such as CADPart
 * fill them in. The methods here do nothing: ConvertToARM and the protected
 * PopulateCADOriginMarker have empty bodies.
 */
using SpaceClaim.Api.V9.Geometry;
using SpaceClaim.Api.V9.Scripting;

namespace TELSAFEN
{
    public class CADAnyPart:CADItem
    {
        private SpaceClaim.Api.V9.Part cadInstance;
        /// <summary>
        /// Placement of the part as an array and as a matrix; CADPart fills the matrix from its
        /// component placement.
        /// </summary>
        protected double[] transArrayF;
        protected Matrix transMatrixF;
        protected ARMWrapper.AnyPart anyPartWrapObj;
        /// <summary>
        /// Marker at the part origin; CADPart creates it in its own PopulateCADOriginMarker.
        /// </summary>
        protected CADMarker cadOriginMarker;
        protected CADMassMarker cadMassMarker;

        #region properties
        public ARMWrapper.AnyPart WrapObj
        {
            get { return anyPartWrapObj; }
            set { anyPartWrapObj = value; }
        }

        public double[] TransArrayF
        {
            get { return transArrayF; }
            set { transArrayF = value; }
        }
        public Matrix TransMatrixF
        {
            get { return transMatrixF; }
            set { transMatrixF = value; }
        }
        public CADMarker CADOriginMarker
        {
            get { return cadOriginMarker; }
            set { cadOriginMarker = value; }
        }
        public TELSAFEN.CADMassMarker CADMassMarker
        {
            get { return cadMassMarker; }
            set { cadMassMarker = value; }
        }
        #endregion

        /// <summary>
        /// Just calls its parent class constructor.
        /// </summary>
        public CADAnyPart() : base() { }

        #region ConvertToARM()
        /// <summary>
        /// "Does nothing". Is just declared here to satisfy the abstract(must) override from the base class "CADItem"
        /// </summary>
        public override void ConvertToARM()
        {
        }
        #endregion

        /// <summary>
        /// The body is empty; CADPart declares its own private PopulateCADOriginMarker and calls
        /// that one instead.
        /// </summary>
        protected void PopulateCADOriginMarker()
        {
            
        }
    }
}
