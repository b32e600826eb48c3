/*
 * Holds the add-in's static state and helpers: the map from SpaceClaim documents to their
 * CADSession, the active session, the UI command capsules and panel, and a cycling list of plot
 * colours. The map is pruned here when a document closes or is found orphaned.
 * CheckActiveCADSessionAndPopulateMotionPanel reads the map to pick the active session and shows
 * either the load command or the exit command. Other helpers convert between 4x4 matrices, flat
 * row-major arrays and frames, compute a relative angle, format numbers and test strings. Only the
 * colour list is created in this class; the other fields must be assigned through their setters
 * before use.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using SpaceClaim.Api.V9;
using SpaceClaim.Api.V9.Geometry;
using System.IO;

namespace TELSAFEN
{
    public class TELSAFENGlobal
    {
        /// <summary>
        /// Document_Closing removes nothing while this is true.
        /// </summary>
        private static bool firstTime;
        private static CADSession activeCADSession;
        /// <summary>
        /// Keyed by document, so each open document has at most one session.
        /// </summary>
        private static Dictionary<Document, CADSession> cadSessionDictionary;
        private static LoadSolsaRenCapsule loadSolsaRenCapsule;
        private static ExitSolsaRenCapsule exitSolsaRenCapsule;
        private static TelviTro.ARMotionPanel arMotionPanel;
        private static LoadSolsaRenPanelCapsule arMotionPanelCapsule;
        private static List<System.Drawing.Color> colorList;
        /// <summary>
        /// Position of the next colour GetNextColor returns, from 0 to 19.
        /// </summary>
        private static int colorIndex;
        private static VideoCodec videoCodec;

        public static bool FirstTime
        {
            get { return firstTime; }
            set { firstTime = value; }
        }

        public static CADSession ActiveCADSession
        {
            get { return TELSAFENGlobal.activeCADSession; }
            set { TELSAFENGlobal.activeCADSession = value; }
        }

        public static Dictionary<Document, CADSession> CADSessionDictionary
        {
            get { return TELSAFENGlobal.cadSessionDictionary; }
            set { TELSAFENGlobal.cadSessionDictionary = value; }
        }

        public static LoadSolsaRenCapsule LoadSolsaRenCapsule
        {
            get { return TELSAFENGlobal.loadSolsaRenCapsule; }
            set { TELSAFENGlobal.loadSolsaRenCapsule = value; }
        }

        public static ExitSolsaRenCapsule ExitSolsaRenCapsule
        {
            get { return TELSAFENGlobal.exitSolsaRenCapsule; }
            set { TELSAFENGlobal.exitSolsaRenCapsule = value; }
        }

        public static TelviTro.ARMotionPanel ARMotionPanel
        {
            get { return TELSAFENGlobal.arMotionPanel; }
            set { TELSAFENGlobal.arMotionPanel = value; }
        }

        public static LoadSolsaRenPanelCapsule ARMotionPanelCapsule
        {
            get { return TELSAFENGlobal.arMotionPanelCapsule; }
            set { TELSAFENGlobal.arMotionPanelCapsule = value; }
        }

        public static List<System.Drawing.Color> ColorList
        {
            get { return TELSAFENGlobal.colorList; }
            set { TELSAFENGlobal.colorList = value; }
        }

        public static int ColorIndex
        {
            get { return TELSAFENGlobal.colorIndex; }
            set { TELSAFENGlobal.colorIndex = value; }
        }

        public static VideoCodec VideoCodec
        {
            get { return videoCodec; }
            set { videoCodec = value; }
        }

        public static double[] GetArrayFromMatrix(Matrix _matrix)
        {
            // Entries are laid out row by row at index 4·row + column, so the translation sits at
            // indices 3, 7 and 11.
            double[] array = new double[]{_matrix[0, 0],_matrix[0, 1],
				_matrix[0, 2],_matrix[0, 3],_matrix[1, 0], _matrix[1, 1],
                _matrix[1, 2],_matrix[1, 3],_matrix[2, 0],_matrix[2, 1],
				_matrix[2, 2],_matrix[2, 3], _matrix[3, 0], _matrix[3, 1],
				_matrix[3, 2], _matrix[3, 3]};

            return array;
        }

        public static Matrix GetMatrixFromArray(double[] _array)
        {
            // Reads the array in GetArrayFromMatrix's row-major order, taking the origin from the
            // last column and the x and y directions from the first two columns. The third column
            // and the bottom row are not read, so the matrix is rebuilt from a frame rather than
            // copied entry by entry.
            Point origin = Point.Create(_array[3], _array[7], _array[11]);
            Direction direction1 = Direction.Create(_array[0], _array[4], _array[8]);
            Direction direction2 = Direction.Create(_array[1], _array[5], _array[9]);
            Frame frame = Frame.Create(origin, direction1, direction2);
            return Matrix.CreateMapping(frame);
        }

        public static string GetProductName()
        {
            return "SolsaRen";
        }

        public static string GetProductNameAndVersion()
        {
            return "SolsaRen2012";
        }

        internal static CADSession GetActiveCADSession()
        {
            // Returns null when the active window's document has no session.
            if (cadSessionDictionary.ContainsKey(Window.ActiveWindow.Document))
            {
                return cadSessionDictionary[Window.ActiveWindow.Document];
            }

            return null;
        }

        //Start Tracking for The Close Event of SpaceClaim file
        public static void StartTrackingFileCloseEvent()
        {
            MessageBox.Show("StartTrackingFileCloseEvent");

            // Each call adds one more handler to the active document's Closing event.
            Window.ActiveWindow.Document.Closing += new EventHandler<EventArgs>(Document_Closing);
        }

        static void Document_Closing(object sender, EventArgs e)
        {
            MessageBox.Show("Document_Closing");

            // While firstTime is true, the closing is ignored and the entry stays in the map.
            if (!firstTime)
            {
                // Exceptions from the messages or from the removal are swallowed, so none escapes
                // into the closing event.
                try
                {
                    MessageBox.Show("ActiveWindow_Closed: " + Window.ActiveWindow.Document.MainPart.Name + ": Count: " + cadSessionDictionary.Count.ToString());
                    // The closing document is the sender, which need not be the active window's.
                    cadSessionDictionary.Remove((Document)sender);
                    MessageBox.Show("Count2 :" + cadSessionDictionary.Count.ToString());
                }
                catch
                {
                }
            }
        }

        internal static Frame GetFrameFromMatrix(Matrix _matrix)
        {
            // Uses the same layout as GetMatrixFromArray: origin from column 3, and the x and y
            // axes from columns 0 and 1.
            Point origin = Point.Create(_matrix[0, 3], _matrix[1, 3], _matrix[2, 3]);
            Direction dirx = Direction.Create(_matrix[0, 0], _matrix[1, 0], _matrix[2, 0]);
            Direction diry = Direction.Create(_matrix[0, 1], _matrix[1, 1], _matrix[2, 1]);
            return Frame.Create(origin, dirx, diry);
        }

        internal static Matrix GetMatrixFromFrame(Frame _frame)
        {
            return Matrix.CreateMapping(_frame);
        }

        public static string GetPartName(Part partMaster)
        {
            Document document = partMaster.Document;

            // Only the main part of a saved document is named after its file, so a file named
            // arm.scdoc gives "arm". Unsaved documents and all other parts use the part's own
            // name.
            if (partMaster == document.MainPart)
            {
                string documentPath = document.Path;

                if (!string.IsNullOrEmpty(documentPath))
                {
                    return Path.GetFileNameWithoutExtension(documentPath);
                }
            }

            return partMaster.Name;
        }

        //_matrix1F is base matrix ; _matrix2F is situation matrix
        //Anticlockwise from _matrix1F to _matrix2F is Positive , Clockwise is Negative
        public static double GetAngleXBetweenMatrix(Matrix _matrix1F, Matrix _matrix2F)
        {
            Matrix matrixInverse = _matrix1F.Inverse;

            // Multiplying by the base's inverse expresses the situation relative to the base, so
            // the angle does not depend on where the base itself sits.
            Matrix matrixRelative = matrixInverse * _matrix2F;

            double x = matrixRelative[0, 0];
            double y = matrixRelative[0, 1];

            double angle = Math.Atan2(y, x);

            // Atan2 returns values from -π to π, and negative results are moved up by 2π into the
            // range 0 to 2π, so -0.5 becomes about 5.783.
            if (angle < 0.0)
            {
                angle = (2.0 * Math.PI) + angle;
            }

            return angle;
        }

        public static void CheckActiveCADSessionAndPopulateMotionPanel()
        {
            // Keeps the previous session so its panel can be exited before the active session
            // changes.
            CADSession cadSession = activeCADSession;

            //If cadSession is previously entered there is change of new Document from SpaceClaim
            if (cadSession != null)
            {
                if (cadSession.IsAlive)
                {
                    ARMotionPanel.ExitMotionPanel();
                }
            }

            // The active session is replaced even when this lookup returns null.
            activeCADSession = GetActiveCADSession();
            if (activeCADSession == null)
            {
                // Without a session, only the load command is shown.
                ExitSolsaRenCapsule.Command.IsVisible = false;
                LoadSolsaRenCapsule.Command.IsVisible = true;
                return;
            }

            // A live session refreshes the panel and shows only the exit command; a session that
            // is not alive is treated like no session.
            if (activeCADSession.IsAlive)
            {
                ARMotionPanel.RefreshOrUpdateMotionPanel();
                ExitSolsaRenCapsule.Command.IsVisible = true;
                LoadSolsaRenCapsule.Command.IsVisible = false;
                return;
            }

            ExitSolsaRenCapsule.Command.IsVisible = false;
            LoadSolsaRenCapsule.Command.IsVisible = true;
            return;
        }

        public static void CheckAndRemoveOrphanCADSession(Document _document)
        {
            CADSession cadSession;
            // A document with no session is left alone.
            if (cadSessionDictionary.TryGetValue(_document, out cadSession))
            {
                cadSessionDictionary.Remove(_document);
                return;
            }
        }

        /// <summary>
        /// Also resets the cycle to the first colour. This must run before GetNextColor, which
        /// indexes this list.
        /// </summary>
        public static void PopulateColorList()
        {
            colorList = new List<System.Drawing.Color>();
            colorIndex = 0;

            // The list holds 20 colours, matching the fixed count GetNextColor checks.
            colorList.Add(System.Drawing.Color.Aqua);
            colorList.Add(System.Drawing.Color.IndianRed);
            colorList.Add(System.Drawing.Color.Brown);
            colorList.Add(System.Drawing.Color.DarkCyan);
            colorList.Add(System.Drawing.Color.DarkGreen);
            colorList.Add(System.Drawing.Color.DarkMagenta);
            colorList.Add(System.Drawing.Color.DarkViolet);
            colorList.Add(System.Drawing.Color.OrangeRed);
            colorList.Add(System.Drawing.Color.ForestGreen);
            colorList.Add(System.Drawing.Color.Crimson);
            colorList.Add(System.Drawing.Color.DarkRed);
            colorList.Add(System.Drawing.Color.Gray);
            colorList.Add(System.Drawing.Color.Maroon);
            colorList.Add(System.Drawing.Color.Indigo);
            colorList.Add(System.Drawing.Color.LimeGreen);
            colorList.Add(System.Drawing.Color.Blue);
            colorList.Add(System.Drawing.Color.Magenta);
            colorList.Add(System.Drawing.Color.Red);
            colorList.Add(System.Drawing.Color.YellowGreen);
            colorList.Add(System.Drawing.Color.Violet);
        }

        /// <summary>
        /// Cycles through the list in order. The index wraps to 0 after the 20th
        /// colour (Violet). Gray is returned if the index is 20 or more.
        /// </summary>
        public static System.Drawing.Color GetNextColor()
        {
            System.Drawing.Color color = System.Drawing.Color.Gray;

            // The bound 20 matches the list length, so adding or removing colours means changing
            // this test and the wrap below as well.
            if (colorIndex < 20)
            {
                // With the index at 19, Violet is returned and the index goes back to 0, so the
                // next call gives Aqua.
                color = colorList[colorIndex];
                colorIndex += 1;

                if (colorIndex == 20)
                {
                    colorIndex = 0;
                }
            }
            return color;
        }

        internal static string GetVersion()
        {
            return "1.5";
        }

        internal static string GetAddinCommonAppDataDir()
        {
            string commonAppData = Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData);
            // The folder sits under the machine-wide application data folder, in SpaceClaim\Addins
            // followed by the product name and version.
            string addinCommonApp = commonAppData + "\\SpaceClaim\\Addins\\" + TELSAFENGlobal.GetProductNameAndVersion();

            // CreateDirectory also creates any missing parent folders.
            if (!Directory.Exists(addinCommonApp)) { Directory.CreateDirectory(addinCommonApp); }

            return addinCommonApp;
        }

        internal static string GetPublicKey()
        {
            string publicKey = "<RSAKeyValue><Modulus>wZrKoKuoaPQ2cF4G0EzsuQdILpzzxXNO4KsIeY8sgH4csHWIHoxZkbESrZpV0jISm/WajMV0hJSFv8w6zoH1kid9Gy9HQIRydwfP0x99+0gB+IZb4XQjJSuiGMur+orzcJt/0MQvH/KuZEC/k1hZNzXKEmkobDjmbuvhZ9QTKa8=</Modulus><Exponent>AQAB</Exponent></RSAKeyValue>";

            return publicKey;
        }

        public static string GetValidString(double _input)
        {
            // Invariant culture writes '.' as the decimal separator, so 2.5 becomes "2.5" even
            // where the locale uses a comma.
            string valueString = _input.ToString(System.Globalization.CultureInfo.InvariantCulture);
            if (valueString.Contains(","))
            {
                //Extremly rare as CultureInfo.InvariantCulture has been enforced
                valueString.Replace(",", ".");
            }

            return valueString;
        }

        internal static bool IsNonEnglish(string _string)
        {
            // Each matching character counts once. Inside the class, ",-=" is a range from comma
            // to equals sign, so characters such as '/', ':' and '<' also match.
            System.Text.RegularExpressions.Regex rx =
                    new System.Text.RegularExpressions.Regex("[A-Za-z0-9 .,-=+(){}\\[\\]\\\\]");

            System.Text.RegularExpressions.MatchCollection matches = rx.Matches(_string);

            // Returns true when any character falls outside the set; an empty string has zero
            // matches and length zero, so it returns false.
            if (!matches.Count.Equals(_string.Length))
            {
                return true;
            }
            else
            {
                return false;
            }
        }
    }
}
