using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Text;
using System.Windows.Forms;

namespace OneTouchPhoto
{
    public partial class FrmMain
    {
        // The formats offered, in the dialog's order; defSaveExtension (SETTINGS SaveType) keeps the last one.
        private static readonly string[] strSaveExts = { "bmp", "png", "jpg" };
        private static readonly ImageFormat[] saveFormats = { ImageFormat.Bmp, ImageFormat.Png, ImageFormat.Jpeg };

        private void btnSave_Click(object sender, EventArgs e)
        {
            // Marked by the size checks: the area is over dMaxArea, named as they name it.
            if (bDontSaveImage)
            {
                double dMax = rulerMM ? dMaxArea * dAreaConv : dMaxArea;
                MessageBoxOk(TText.GetFmtStr(5040, dMax.ToString() + (rulerMM ? " sq cm " : " sq in. ")), null);
                return;
            }

            using (SaveFileDialog sfd = new SaveFileDialog())
            {
                sfd.Filter = "Bitmap (*.bmp)|*.bmp|PNG (*.png)|*.png|JPEG (*.jpg)|*.jpg";
                sfd.InitialDirectory = inputFileDirec;
                // Once chosen, SaveType wins over the extension FilterTheImage gave the name.
                string strExt = (defSaveExtension.Length > 0) ? defSaveExtension : Path.GetExtension(tbFileNameValue.Text).TrimStart('.');
                int nType = Math.Max(0, Array.IndexOf(strSaveExts, strExt.ToLower()));
                sfd.FilterIndex = nType + 1;
                sfd.FileName = Path.ChangeExtension(tbFileNameValue.Text, strSaveExts[nType]);
                if (sfd.ShowDialog() != DialogResult.OK)
                {
                    return;
                }
                // The name's own extension names the format when it is one of them, else the type chosen.
                nType = Array.IndexOf(strSaveExts, Path.GetExtension(sfd.FileName).TrimStart('.').ToLower());
                if (nType < 0)
                {
                    nType = sfd.FilterIndex - 1;
                }
                defSaveExtension = strSaveExts[nType];
                SaveImage(sfd.FileName, saveFormats[nType]);
            }
        }

        /// <summary>
        /// Writes sourceImage with its resolution: BMP and PNG keep a 1-bit picture 1 bit, JPEG is
        /// written at nJpegQuality. A failed write is shown and the program goes on.
        /// </summary>
        private void SaveImage(string strFile, ImageFormat format)
        {
            this.Cursor = Cursors.WaitCursor;
            try
            {
                MemoryStream ms = new MemoryStream();
                if (format.Equals(ImageFormat.Jpeg))
                {
                    EncoderParameters ep = new EncoderParameters(1);
                    ep.Param[0] = new EncoderParameter(System.Drawing.Imaging.Encoder.Quality, (long)nJpegQuality);
                    sourceImage.Save(ms, Array.Find(ImageCodecInfo.GetImageEncoders(), c => c.FormatID == format.Guid), ep);
                }
                else
                {
                    sourceImage.Save(ms, format);
                }
                File.WriteAllBytes(strFile, SetFileResolution(ms.ToArray(), sourceImage.HorizontalResolution, sourceImage.VerticalResolution));
            }
            catch (Exception exc)
            {
                WriteLog(exc.Message);
                MessageBoxError(exc.Message);
            }
            this.Cursor = Cursors.Arrow;
        }

        /// <summary>
        /// libgdiplus (Mono) writes no resolution into BMP, PNG or JPEG; it is set in the file's
        /// bytes here (the same values GDI+ on Windows writes).
        /// </summary>
        private static byte[] SetFileResolution(byte[] data, float fX, float fY)
        {
            int nX = (int)Math.Round(fX / 0.0254), nY = (int)Math.Round(fY / 0.0254);      // per metre
            if (data[0] == 'B' && data[1] == 'M')
            {
                BitConverter.GetBytes(nX).CopyTo(data, 38);
                BitConverter.GetBytes(nY).CopyTo(data, 42);
            }
            else if (Encoding.ASCII.GetString(data, 1, 3) == "PNG")
            {
                // A pHYs chunk (pixels per metre) goes after IHDR unless the encoder wrote one.
                for (int i = 8; Encoding.ASCII.GetString(data, i + 4, 4) != "IDAT"; i += 12 + GetBigEndian(data, i))
                {
                    if (Encoding.ASCII.GetString(data, i + 4, 4) == "pHYs")
                    {
                        return data;
                    }
                }
                byte[] chunk = new byte[21];
                PutBigEndian(chunk, 0, 9, 4);
                Encoding.ASCII.GetBytes("pHYs").CopyTo(chunk, 4);
                PutBigEndian(chunk, 8, nX, 4);
                PutBigEndian(chunk, 12, nY, 4);
                chunk[16] = 1;
                uint crc = 0xFFFFFFFF;
                for (int k = 4; k < 17; k++)
                {
                    crc ^= chunk[k];
                    for (int b = 0; b < 8; b++)
                    {
                        crc = ((crc & 1) != 0) ? (crc >> 1) ^ 0xEDB88320 : crc >> 1;
                    }
                }
                PutBigEndian(chunk, 17, (int)~crc, 4);
                byte[] outData = new byte[data.Length + 21];
                Array.Copy(data, outData, 33);
                chunk.CopyTo(outData, 33);
                Array.Copy(data, 33, outData, 54, data.Length - 33);
                return outData;
            }
            else if (Encoding.ASCII.GetString(data, 6, 4) == "JFIF")
            {
                // Units 1: dots per inch, then the two densities.
                data[13] = 1;
                PutBigEndian(data, 14, (int)Math.Round(fX), 2);
                PutBigEndian(data, 16, (int)Math.Round(fY), 2);
            }
            return data;
        }

        private static int GetBigEndian(byte[] data, int i)
        {
            return data[i] << 24 | data[i + 1] << 16 | data[i + 2] << 8 | data[i + 3];
        }

        private static void PutBigEndian(byte[] data, int i, int nValue, int nBytes)
        {
            for (int k = 0; k < nBytes; k++)
            {
                data[i + k] = (byte)(nValue >> (8 * (nBytes - 1 - k)));
            }
        }
    }
}
