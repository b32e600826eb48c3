using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Runtime.InteropServices;

// Both types sit in the global namespace: BriveTor (VideoRecorderGlobalClass) and TELSAFEN
// (TELSAFENGlobal) name them without a using.

/// <summary>
/// How the recorder stores each frame: uncompressed 24-bit DIB, or one JPEG image per frame
/// (Motion-JPEG).
/// </summary>
public enum VideoCodec
{
    Uncompressed,
    MotionJpeg
}

/// <summary>
/// Writes the frames it is given to a RIFF AVI file with one video stream. The frame size is taken
/// from the first frame; later frames are scaled to it. The headers are written by Stop, which
/// must be called to leave a valid file.
/// </summary>
public class VideoCapture
{
    /// <summary>
    /// The motion panel's playback timer ticks every 100 ms, so one frame is shown ten times a
    /// second.
    /// </summary>
    const int FramesPerSecond = 10;
    /// <summary>
    /// Bytes before the first frame chunk: RIFF, hdrl list (avih, strl with strh and strf) and
    /// the movi list header.
    /// </summary>
    const int HeaderSize = 224;

    BinaryWriter writer;
    VideoCodec codec;
    int width, height, maxChunkSize;
    List<int> chunkOffsets = new List<int>();
    List<int> chunkSizes = new List<int>();

    public VideoCapture(string _filePath, VideoCodec _codec)
    {
        codec = _codec;
        writer = new BinaryWriter(File.Create(_filePath));
        writer.Write(new byte[HeaderSize]);
    }

    /// <summary>
    /// Adds the image of the active window's design view as the next frame. Nothing is added when
    /// no window is active or its view has no area.
    /// </summary>
    public void CaptureFrame()
    {
        SpaceClaim.Api.V9.Window window = SpaceClaim.Api.V9.Window.ActiveWindow;
        if (window == null || window.View == null || window.View.Width == 0 || window.View.Height == 0)
            return;

        using (Bitmap image = new Bitmap(window.View.Width, window.View.Height))
        {
            window.View.DrawToBitmap(image, new Rectangle(0, 0, image.Width, image.Height));
            AddFrame(image);
        }
    }

    public void AddFrame(Bitmap _image)
    {
        if (chunkOffsets.Count == 0)
        {
            width = _image.Width;
            height = _image.Height;
        }

        byte[] data;
        using (Bitmap frame = new Bitmap(width, height, PixelFormat.Format24bppRgb))
        {
            using (Graphics graphics = Graphics.FromImage(frame))
            {
                graphics.DrawImage(_image, 0, 0, width, height);
            }
            data = codec == VideoCodec.MotionJpeg ? GetJpegData(frame) : GetDibData(frame);
        }

        // idx1 offsets count from the 'movi' identifier, four bytes before the first chunk.
        chunkOffsets.Add((int)writer.BaseStream.Position - (HeaderSize - 4));
        chunkSizes.Add(data.Length);
        writer.Write(GetChunkId());
        writer.Write(data.Length);
        writer.Write(data);
        if (data.Length % 2 == 1)
            writer.Write((byte)0);

        if (data.Length > maxChunkSize)
            maxChunkSize = data.Length;
    }

    /// <summary>
    /// Writes the index and the headers, closes the file and returns the number of frames written.
    /// </summary>
    public int Stop()
    {
        int frameCount = chunkOffsets.Count;
        int moviEnd = (int)writer.BaseStream.Position;
        writer.Write(FourCC("idx1"));
        writer.Write(frameCount * 16);
        for (int i = 0; i < frameCount; i++)
        {
            writer.Write(GetChunkId());
            writer.Write(0x10);     // AVIIF_KEYFRAME
            writer.Write(chunkOffsets[i]);
            writer.Write(chunkSizes[i]);
        }
        int fileLength = (int)writer.BaseStream.Position;

        writer.Seek(0, SeekOrigin.Begin);
        writer.Write(FourCC("RIFF"));
        writer.Write(fileLength - 8);
        writer.Write(FourCC("AVI "));
        writer.Write(FourCC("LIST"));
        writer.Write(192);
        writer.Write(FourCC("hdrl"));

        writer.Write(FourCC("avih"));
        writer.Write(56);
        writer.Write(1000000 / FramesPerSecond);
        writer.Write(maxChunkSize * FramesPerSecond);
        writer.Write(0);
        writer.Write(0x10);     // AVIF_HASINDEX
        writer.Write(frameCount);
        writer.Write(0);
        writer.Write(1);
        writer.Write(maxChunkSize);
        writer.Write(width);
        writer.Write(height);
        writer.Write(new byte[16]);

        writer.Write(FourCC("LIST"));
        writer.Write(116);
        writer.Write(FourCC("strl"));
        writer.Write(FourCC("strh"));
        writer.Write(56);
        writer.Write(FourCC("vids"));
        writer.Write(FourCC(codec == VideoCodec.MotionJpeg ? "MJPG" : "DIB "));
        writer.Write(0);
        writer.Write(0);        // priority and language
        writer.Write(0);
        writer.Write(1);
        writer.Write(FramesPerSecond);
        writer.Write(0);
        writer.Write(frameCount);
        writer.Write(maxChunkSize);
        writer.Write(-1);
        writer.Write(0);
        writer.Write((short)0);
        writer.Write((short)0);
        writer.Write((short)width);
        writer.Write((short)height);

        writer.Write(FourCC("strf"));
        writer.Write(40);
        writer.Write(40);
        writer.Write(width);
        writer.Write(height);
        writer.Write((short)1);
        writer.Write((short)24);
        writer.Write(codec == VideoCodec.MotionJpeg ? FourCC("MJPG") : 0);
        writer.Write(codec == VideoCodec.MotionJpeg ? maxChunkSize : GetStride() * height);
        writer.Write(new byte[16]);

        writer.Write(FourCC("LIST"));
        writer.Write(moviEnd - (HeaderSize - 4));
        writer.Write(FourCC("movi"));
        writer.Close();

        return frameCount;
    }

    int GetChunkId()
    {
        return FourCC(codec == VideoCodec.MotionJpeg ? "00dc" : "00db");
    }

    int GetStride()
    {
        return (width * 3 + 3) & ~3;
    }

    /// <summary>
    /// Rows bottom-up, blue-green-red, each padded to four bytes, as a DIB stores them.
    /// </summary>
    byte[] GetDibData(Bitmap _frame)
    {
        int stride = GetStride();
        byte[] data = new byte[stride * height];
        BitmapData bits = _frame.LockBits(new Rectangle(0, 0, width, height), ImageLockMode.ReadOnly, PixelFormat.Format24bppRgb);
        for (int row = 0; row < height; row++)
        {
            Marshal.Copy(bits.Scan0 + row * bits.Stride, data, (height - 1 - row) * stride, width * 3);
        }
        _frame.UnlockBits(bits);
        return data;
    }

    static byte[] GetJpegData(Bitmap _frame)
    {
        using (MemoryStream stream = new MemoryStream())
        {
            _frame.Save(stream, ImageFormat.Jpeg);
            return stream.ToArray();
        }
    }

    static int FourCC(string _code)
    {
        return _code[0] | (_code[1] << 8) | (_code[2] << 16) | (_code[3] << 24);
    }
}
