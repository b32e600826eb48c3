/*
 * Checks three parts of the licensing and recording code: which licence states the dialog's
 * verdict treats as invalid or expired, that an evaluation registration the server refuses writes
 * no licence file, and that the AVI recorder's header fields agree with the frames it was given.
 * The dialog test closes the modal window from an Application.Idle handler. The registration test
 * runs against an HttpListener server that is started before the calls and stopped after them.
 */
using System;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Net;
using System.Windows.Forms;
using Rhino.Licensing;
using TELSAFEN;
using Xunit;

// Issue 6: the licence dialog's verdict, evaluation registration against the refusing
// stand-in server (stubs/EvalServer), and the AVI recorder.
public class LicenceAndVideoTests
{
    /// <summary>Shows the licence dialog as LicenseManager does, closing it once it is idle.</summary>
    static bool ShowAndCheck(LicenseStatus status, LicenseType type, int daysLeft)
    {
        // ShowLicenseManager does not return while the dialog is open. This handler runs once the
        // message loop is idle and closes the first open licence dialog so the call can come back.
        // It is removed in the finally so that it cannot close dialogs in later tests.
        EventHandler close = (s, e) =>
        {
            Form dialog = Application.OpenForms.OfType<LicenseManagerCmdDlg>().FirstOrDefault();
            if (dialog != null)
                dialog.Close();
        };
        Application.Idle += close;
        try
        {
            LicenseManagerCmdDlg.ShowLicenseManager(status, type, daysLeft);
        }
        finally
        {
            Application.Idle -= close;
        }
        // The verdict is read after the dialog has gone, from a static query on the dialog class.
        return LicenseManagerCmdDlg.IsInvalidOrExpired();
    }

    [Fact]
    public void OnlyAValidLicenceWithDaysLeftPasses()
    {
        Assert.False(ShowAndCheck(LicenseStatus.Valid, LicenseType.Trial, 3));
        // Zero days left fails even with a Valid status, so the verdict depends on both the status
        // and the day count.
        Assert.True(ShowAndCheck(LicenseStatus.Valid, LicenseType.Trial, 0));
        Assert.True(ShowAndCheck(LicenseStatus.Invalid, LicenseType.None, 0));
    }

    [Fact]
    public void RefusedRegistrationLeavesNoLicence()
    {
        // Where LicenseManager reads the licence.
        string licence = Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData) +
            "\\SpaceClaim\\Addins\\" + TELSAFENGlobal.GetProductNameAndVersion() + "\\license.xml";
        // Deleted first so that the final File.Exists check can only find a file written by these
        // registrations.
        File.Delete(licence);

        string refusal, emptyName;
        HttpListener server = EvalServer.Program.Start();
        try
        {
            refusal = LicenseManagerCmdDlg.RegisterEvaluation("Ann Example", "ann@example.org");
            // A name of a single space must not produce the server's refusal text, so it has to be
            // answered with a different message.
            emptyName = LicenseManagerCmdDlg.RegisterEvaluation(" ", "ann@example.org");
        }
        finally
        {
            server.Stop();
        }

        Assert.Contains("No evaluation license is issued", refusal);
        Assert.DoesNotContain("No evaluation license", emptyName);
        Assert.False(File.Exists(licence));
    }

    [Theory]
    [InlineData(VideoCodec.Uncompressed)]
    [InlineData(VideoCodec.MotionJpeg)]
    public void RecordingWritesAnAviWithItsFrameCount(VideoCodec codec)
    {
        string path = Path.Combine(Path.GetTempPath(), "recording-" + codec + ".avi");
        VideoCapture capture = new VideoCapture(path, codec);
        using (Bitmap frame = new Bitmap(41, 30))
        {
            for (int i = 0; i < 3; i++)
                capture.AddFrame(frame);
        }
        // Stop returns the number of frames written, so three AddFrame calls with the same bitmap
        // must give 3.
        Assert.Equal(3, capture.Stop());

        byte[] avi = File.ReadAllBytes(path);
        // The RIFF size counts every byte after the 8-byte tag and size field, so a 1000-byte file
        // must read 992 here.
        Assert.Equal(avi.Length - 8, BitConverter.ToInt32(avi, 4));    // RIFF size
        Assert.Equal(3, BitConverter.ToInt32(avi, 48));                 // avih total frames
        Assert.Equal(3, BitConverter.ToInt32(avi, 140));                // strh length
    }
}
