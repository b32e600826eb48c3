using System;

namespace TELSAFEN
{
	/// <summary>
	///     Base Class for the Plugin framework
	/// </summary>
	public class CADItem
	{
        /// <summary>
        /// The name is shared by every CAD item type.
        /// </summary>
        protected string name;     // Name of the CADItem. This can be Assembly, Part, Body, Joint or anything else

        public string Name {
			get {
				return name;
			}
			set {
				name = value;
			}
        }
        

		/// <summary>
		///     These functions should be overridden wherever ever the functionality to initialize the data members of the CADItem class and its
		///     inherited classes is needed
		/// </summary>
		public virtual void PopulateCADItem()
		{
		}
		/// <summary>
		/// An empty hook for derived types to refresh their state.
		/// </summary>
		internal virtual void UpdateCADItem()
		{
		}


        // Convert to ARM Functions
        public virtual void ConvertToARM()
        {

        }

        /// <summary>
        /// Returns a fixed placeholder and ignores the name field.
        /// </summary>
        public virtual string GetName()
        {
            return "Name";
        }
    }
}
