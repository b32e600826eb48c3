/*
 * Holds the state for one document. StartCADSession binds the active window's document, names the
 * session after its main part and builds the CADAssembly tree from that main part. The load and
 * exit commands switch IsAlive on and off while the session object stays registered. Static
 * helpers validate numeric text, convert degrees to radians and convert between doubles and
 * culture-invariant strings.
 */
using System;
using SpaceClaim;
using SpaceClaim.Api.V9;
using SpaceClaim.Api.V9.Extensibility;
using SpaceClaim.Api.V9.Geometry;
using System.Windows;
using System.Windows.Forms;
using System.Diagnostics;
using ARMWrapper;

using System.Linq;
using SpaceClaim.Api.V9.Modeler;
using ZedGraph;

namespace TELSAFEN
{
    /// <summary>
    /// Class CADSession. Stores all the session information. This is the root of all CADItems. 
    /// </summary>
    public class CADSession : CADItem 
    {
        private CADAssembly cadAssembly;    // The CADAssembly Instance

        private ARMWrapperClass armWrapperClass; // the ARMWrapperClass instance

        /// <summary>
        /// Set true when SolsaRen starts for this document and false on exit. The session itself
        /// stays in the session dictionary for reuse.
        /// </summary>
        private bool isAlive;

        private SpaceClaim.Api.V9.Document cadInstance;  // the current Document instance

        public CADAssembly CADAssembly
        {
            get
            {
                return this.cadAssembly;
            }
            set
            {
                this.cadAssembly = value;
            }
        }

        public ARMWrapperClass ARMWrapperClass
        {
            get
            {
                return this.armWrapperClass;
            }
            set
            {
                this.armWrapperClass = value;
            }

        }

        public bool IsAlive
        {
            get
            {
                return this.isAlive;
            }
            set
            {
                this.isAlive = value;
            }
        }

        public SpaceClaim.Api.V9.Document CADInstance
        {
            get
            {
                return this.cadInstance;
            }
            set
            {
                this.cadInstance = value;
            }

        }

        public void StartCADSession()
        {
            Trace.WriteLine("StartCADSession");
            this.PopulateCADItem();
        }

        /// <summary>
        /// SetCADInstance must run first, because GetName and PopulateCADAssembly both read
        /// cadInstance.MainPart.
        /// </summary>
        private void PopulateCADItem()
        {
            this.SetCADInstance();
            this.name = GetName();
            Trace.WriteLine("CADSessionName: " + this.name);
            this.PopulateCADAssembly();
        }

        private void SetCADInstance()
        {
            this.cadInstance = Window.ActiveWindow.Document;
        }

        public override string GetName()
        {
            return this.cadInstance.MainPart.Name;
        }

        private void PopulateCADAssembly()
        {

            // The assembly receives this session so its items can reach back to it, as
            // CADMarker.GetPlotData does through CADSession.
            this.cadAssembly = new CADAssembly(this);
            cadAssembly.CADInstance = this.cadInstance.MainPart;
            cadAssembly.PopulateCADItem();
        }

        public void PopulateMotionPanel()
        {
        }

        public void RefreshMotionPanel()
        {
        }

        /// <summary>
        /// Parses as a float using the current culture. Unparsable text, or a value of zero or
        /// less, gives false. Example: "0" is rejected here but accepted by
        /// ValidateNonNegativeDoubleInput.
        /// </summary>
        public static bool ValidatePositiveDoubleInput(string input)
        {
            try
            {
                float value = float.Parse(input);
                if (value <= 0.0f)
                {
                    return false;
                }
            }
            catch
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// Only checks that the text parses as a float with the current culture; any value is
        /// accepted.
        /// </summary>
        public static bool ValidateDoubleInput(string input)
        {
            try
            {
                float value = float.Parse(input);
            }
            catch
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// Negative values and unparsable text give false, while zero passes.
        /// </summary>
        public static bool ValidateNonNegativeDoubleInput(string input)
        {
            try
            {
                float value = float.Parse(input);
                if (value < 0.0f)
                {
                    return false;
                }
            }
            catch
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// Examples: 180 gives π and 90 gives π/2.
        /// </summary>
        public static double ConvertDegreeToRadians(double _degree)
        {
            return _degree * (Math.PI / 180);
        }

        /// <summary>
        /// The invariant culture uses a period as the decimal separator, so 2.5 gives "2.5"
        /// whatever the machine's locale.
        /// </summary>
        public static string GetValidString(double _input)
        {
            string outputString = _input.ToString(System.Globalization.CultureInfo.InvariantCulture);
            if (outputString.Contains(","))
                outputString.Replace(",", ".");
            return outputString;
        }

        /// <summary>
        /// Invariant parsing treats a comma as a group separator, so "1,5" gives 15 rather than
        /// 1.5. A null string gives 0.
        /// </summary>
        public static double GetValidDoubleFromString(string _input)
        {
            return Convert.ToDouble(_input, System.Globalization.CultureInfo.InvariantCulture);
        }
    }
}
