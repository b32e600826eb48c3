/*
 * Holds video recording state in static fields behind internal get/set properties, so any code in
 * the assembly reads and changes one shared set of values: recording and first-time flags,
 * compression and codec-chosen flags, the capture and codec objects, and the output file path. The
 * properties only store and return values and do no checks, so callers must keep the flags in step
 * with the objects.
 */
using System.Windows.Forms;

using SpaceClaim.Api.V9;

namespace BriveTor
{
    internal class VideoRecorderGlobalClass
    {
        private static bool isRecording = false;
        /// <summary>
        /// Has no initializer, so it starts false until a caller sets it.
        /// </summary>
        private static bool firstTime;

        /// <summary>
        /// Compression starts enabled, while no codec starts marked as set.
        /// </summary>
        private static bool compressed = true;
        private static bool videoCodecIsSet = false;

        /// <summary>
        /// Both objects start null until assigned through the properties below.
        /// </summary>
        private static VideoCapture videoCapture;
        private static VideoCodec videoCodec;

        /// <summary>
        /// Starts null until a caller assigns a path.
        /// </summary>
        private static string filePath;
        internal static bool IsRecording
        {
            get
            {
                return isRecording;
            }

            set
            {
                isRecording = value;
            }
        }
        internal static bool FirstTime
        {
            get
            {
                return firstTime;
            }

            set
            {
                firstTime = value;
            }
        }
        internal static bool Compressed
        {
            get
            {
                return compressed;
            }

            set
            {
                compressed = value;
            }
        }
        internal static bool VideoCodecIsSet
        {
            get
            {
                return videoCodecIsSet;
            }

            set
            {
                videoCodecIsSet = value;
            }
        }
        internal static VideoCapture VideoCapture
        {
            get
            {
                return videoCapture;
            }

            set
            {
                videoCapture = value;
            }
        }
        internal static VideoCodec VideoCodec
        {
            get
            {
                return videoCodec;
            }

            set
            {
                videoCodec = value;
            }
        }
        internal static string FilePath
        {
            get
            {
                return filePath;
            }

            set
            {
                filePath = value;
            }
        }
    }
}
