using System;
using System.IO;
using System.Text;

namespace CALRIVIA
{
    /// <summary>
    /// Writes images as standard FITS files.
    /// </summary>
    static class FITS
    {
        /// <summary>
        /// Saves NumX by NumY pixels as a 16-bit FITS image. The header is 80-character cards in
        /// 2880-byte blocks; the pixels follow row by row as big-endian values less BZERO, padded
        /// to 2880 bytes.
        /// </summary>
        public static void SaveFITSImage(String FileName, int NumX, int NumY, double ExposureTime, int Binning,
                                         int SubFrameX, int SubFrameY, int BlackPoint, int WhitePoint, int[,] PixelData)
        {
            StringBuilder Header = new StringBuilder();

            Header.Append(Card("SIMPLE", "T"));
            Header.Append(Card("BITPIX", "16"));
            Header.Append(Card("NAXIS", "2"));
            Header.Append(Card("NAXIS1", NumX.ToString()));
            Header.Append(Card("NAXIS2", NumY.ToString()));
            Header.Append(Card("BZERO", "32768"));
            Header.Append(Card("BSCALE", "1"));
            Header.Append(Card("EXPTIME", ExposureTime.ToString("0.0000", System.Globalization.CultureInfo.InvariantCulture)));
            Header.Append(Card("XBINNING", Binning.ToString()));
            Header.Append(Card("YBINNING", Binning.ToString()));
            Header.Append(Card("XORGSUBF", SubFrameX.ToString()));
            Header.Append(Card("YORGSUBF", SubFrameY.ToString()));
            Header.Append(Card("CBLACK", BlackPoint.ToString()));
            Header.Append(Card("CWHITE", WhitePoint.ToString()));
            Header.Append("END".PadRight(80));
            while (Header.Length % 2880 != 0)
                Header.Append(' ');

            byte[] Data = new byte[(NumX * NumY * 2 + 2879) / 2880 * 2880];
            for (int y = 0; y < NumY; y++)
            {
                for (int x = 0; x < NumX; x++)
                {
                    int Value = PixelData[x, y] - 32768;
                    Data[(y * NumX + x) * 2] = (byte)(Value >> 8);
                    Data[(y * NumX + x) * 2 + 1] = (byte)Value;
                }
            }

            using (FileStream fs = new FileStream(FileName, FileMode.Create))
            {
                byte[] HeaderBytes = Encoding.ASCII.GetBytes(Header.ToString());
                fs.Write(HeaderBytes, 0, HeaderBytes.Length);
                fs.Write(Data, 0, Data.Length);
            }
        }

        // A card: the keyword in 8 columns, "= ", and the value right-aligned to column 30.
        static string Card(string Keyword, string Value)
        {
            return (Keyword.PadRight(8) + "= " + Value.PadLeft(20)).PadRight(80);
        }
    }
}
