/*
 * Records a placement matrix for each part, so one arrangement of the assembly can be kept. The
 * dictionary is created empty on construction, and its setter can replace it whole.
 */
using System.Collections.Generic;
using SpaceClaim.Api.V9;
using SpaceClaim.Api.V9.CustomCommands;
using SpaceClaim.Api.V9.Geometry;

namespace TELSAFEN
{
    public class CADAssemblyState
    {
        #region properties

        /// <summary>
        /// Keyed by part instance, so each part can hold only one placement.
        /// </summary>
        private System.Collections.Generic.Dictionary<CADPart, Matrix> partPlacementDictionary;
        public System.Collections.Generic.Dictionary<CADPart, Matrix> PartPlacementDictionary
        {
            get { return partPlacementDictionary; }
            set { partPlacementDictionary = value; }
        }
        #endregion
        public CADAssemblyState()
        {
            partPlacementDictionary = new Dictionary<CADPart, Matrix>();
        }
    }
}
