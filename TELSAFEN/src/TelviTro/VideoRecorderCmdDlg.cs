/*
 * Edits the static video recording settings held in VideoRecorderGlobalClass. The constructor
 * loads the current path and compression flag into the controls. The OK handler validates the path
 * and then writes the path, the flag, a matching codec and the codec-set flag back. Cancel,
 * closing the window or a refused path writes nothing.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.ComponentModel;

using BriveTor;
using TELSAFEN;

namespace TelviTro
{
    /// <summary>
    /// Modal dialog that chooses the AVI file to record to and whether its frames are compressed.
    /// OK stores the choice in VideoRecorderGlobalClass; Cancel leaves it unchanged.
    /// </summary>
    public class VideoRecorderCmdDlg : Form
    {
        private IContainer components = null;
        private Label lblFilePath;
        private TextBox txtFilePath;
        private Button cmdBrowse;
        private CheckBox chkCompressed;
        private Button cmdOK;
        private Button cmdCancel;

        public VideoRecorderCmdDlg()
        {
            InitializeComponent();
            this.Text = TELSAFENGlobal.GetProductName() + " - Record Video";
            txtFilePath.Text = VideoRecorderGlobalClass.FilePath;
            chkCompressed.Checked = VideoRecorderGlobalClass.Compressed;
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code
        private void InitializeComponent()
        {
            this.lblFilePath = new Label();
            this.txtFilePath = new TextBox();
            this.cmdBrowse = new Button();
            this.chkCompressed = new CheckBox();
            this.cmdOK = new Button();
            this.cmdCancel = new Button();
            this.SuspendLayout();
            // 
            // lblFilePath
            // 
            this.lblFilePath.AutoSize = true;
            this.lblFilePath.Location = new Point(12, 15);
            this.lblFilePath.Name = "lblFilePath";
            this.lblFilePath.Size = new Size(55, 13);
            this.lblFilePath.TabIndex = 0;
            this.lblFilePath.Text = "Video file:";
            // 
            // txtFilePath
            // 
            this.txtFilePath.Location = new Point(73, 12);
            this.txtFilePath.Name = "txtFilePath";
            this.txtFilePath.Size = new Size(230, 20);
            this.txtFilePath.TabIndex = 1;
            // 
            // cmdBrowse
            // 
            this.cmdBrowse.Location = new Point(309, 10);
            this.cmdBrowse.Name = "cmdBrowse";
            this.cmdBrowse.Size = new Size(30, 23);
            this.cmdBrowse.TabIndex = 2;
            this.cmdBrowse.Text = "...";
            this.cmdBrowse.UseVisualStyleBackColor = true;
            this.cmdBrowse.Click += new EventHandler(this.cmdBrowse_Click);
            // 
            // chkCompressed
            // 
            this.chkCompressed.AutoSize = true;
            this.chkCompressed.Location = new Point(73, 42);
            this.chkCompressed.Name = "chkCompressed";
            this.chkCompressed.Size = new Size(160, 17);
            this.chkCompressed.TabIndex = 3;
            this.chkCompressed.Text = "Compressed (Motion-JPEG)";
            this.chkCompressed.UseVisualStyleBackColor = true;
            // 
            // cmdOK
            // 
            this.cmdOK.Location = new Point(183, 72);
            this.cmdOK.Name = "cmdOK";
            this.cmdOK.Size = new Size(75, 23);
            this.cmdOK.TabIndex = 4;
            this.cmdOK.Text = "OK";
            this.cmdOK.UseVisualStyleBackColor = true;
            this.cmdOK.Click += new EventHandler(this.cmdOK_Click);
            // 
            // cmdCancel
            // 
            this.cmdCancel.DialogResult = DialogResult.Cancel;
            this.cmdCancel.Location = new Point(264, 72);
            this.cmdCancel.Name = "cmdCancel";
            this.cmdCancel.Size = new Size(75, 23);
            this.cmdCancel.TabIndex = 5;
            this.cmdCancel.Text = "Cancel";
            this.cmdCancel.UseVisualStyleBackColor = true;
            // 
            // VideoRecorderCmdDlg
            // 
            this.AcceptButton = this.cmdOK;
            this.CancelButton = this.cmdCancel;
            this.ClientSize = new Size(351, 107);
            this.Controls.Add(this.lblFilePath);
            this.Controls.Add(this.txtFilePath);
            this.Controls.Add(this.cmdBrowse);
            this.Controls.Add(this.chkCompressed);
            this.Controls.Add(this.cmdOK);
            this.Controls.Add(this.cmdCancel);
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "VideoRecorderCmdDlg";
            this.ShowInTaskbar = false;
            this.StartPosition = FormStartPosition.CenterParent;
            this.ResumeLayout(false);
            this.PerformLayout();
        }
        #endregion

        private void cmdBrowse_Click(object sender, EventArgs e)
        {
            using (SaveFileDialog saveFileDialog = new SaveFileDialog())
            {
                saveFileDialog.Filter = "AVI video (*.avi)|*.avi";
                saveFileDialog.DefaultExt = "avi";
                // The save dialog is pre-filled with the current text, and cancelling it keeps
                // whatever path was typed.
                saveFileDialog.FileName = txtFilePath.Text;
                if (saveFileDialog.ShowDialog(this) == DialogResult.OK)
                {
                    txtFilePath.Text = saveFileDialog.FileName;
                }
            }
        }

        private void cmdOK_Click(object sender, EventArgs e)
        {
            // Trimming makes a path of only spaces count as empty, and the trimmed path is what
            // gets stored. No check is made that the folder exists or that the name ends in .avi.
            string filePath = txtFilePath.Text.Trim();
            if (filePath.Length == 0)
            {
                MessageBox.Show("Please choose a video file.", TELSAFENGlobal.GetProductName(), MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return;
            }

            VideoRecorderGlobalClass.FilePath = filePath;
            VideoRecorderGlobalClass.Compressed = chkCompressed.Checked;
            // The codec is derived from the same checkbox as Compressed, so the two always agree:
            // checked gives MotionJpeg and unchecked gives Uncompressed.
            VideoRecorderGlobalClass.VideoCodec = chkCompressed.Checked ? VideoCodec.MotionJpeg : VideoCodec.Uncompressed;
            VideoRecorderGlobalClass.VideoCodecIsSet = true;
            // Enter reaches this same validation through AcceptButton, and setting DialogResult is
            // what closes the modal form.
            this.DialogResult = DialogResult.OK;
        }
    }
}
