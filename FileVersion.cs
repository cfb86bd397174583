/*
 * Reads a file's Windows version resource through version.dll and packs the first four numbers of
 * its ProductVersion string into one uint, one byte per part, with the first part in the highest
 * byte. GetFileVersion sizes and fills the resource buffer, finds the first translation, and
 * queries that translation's ProductVersion string. It then pulls out four numbers with
 * GetNextParam, which shares a moving offset across calls, and clamps each with VersionPart.
 * VersionToString turns a packed value back into dotted text. Every failure prints a message and
 * gives 0.
 */
using System;
using System.Runtime.InteropServices;

namespace OneTouchPhoto
{
    public class FileVersion
    {
        // code fragment to get the file version. Uses the functions of "version.dll".
        [DllImport("version.dll")]
        public static extern bool GetFileVersionInfo (string sFileName,  
           int handle, int size, byte[] infoBuffer);

        [DllImport("version.dll")]
        public static extern int GetFileVersionInfoSize (string sFileName,  
           out int handle);
                         
        [DllImport("version.dll")]
        public static extern unsafe bool VerQueryValue(byte[] pBlock,   
           string pSubBlock, out IntPtr pValue, out uint len);              
                 
        // Since this fragment defines a pointer we must use unsafe code
        [DllImport("version.dll")]
        public static extern unsafe bool VerQueryValue(byte[] pBlock,   
           string pSubBlock, out short *pValue, out uint len);    
           
        // ----- method to get the file verison -------------------------
        public static unsafe uint GetFileVersion(string filePath)
        {
            uint nVersion = 0;
            try 
            { 
				// Find out how much space is needed to store the file version info
				int nHandle = 0;
				// The size call must come first: its result sizes the buffer, and its handle is
				// passed on to GetFileVersionInfo.
				int nBufferSize = GetFileVersionInfoSize(filePath, out nHandle);
				if (nBufferSize == 0)
				{
					Console.WriteLine("Zero size file version.");
					return 0;
				}
				// Allocate enough space to retrieve the version information
				byte[] infoBuffer = new byte[nBufferSize];
				if (!GetFileVersionInfo(filePath, nHandle, nBufferSize, infoBuffer))
				{
					Console.WriteLine("Error from GetFileVersionInfo.");
					return 0;
				}      
           
				short *language = null;
				uint nLength = 0;
				// The translation table holds pairs of 16-bit values (language, code page), and
				// only the first pair is used to build the string query.
				if (!VerQueryValue(infoBuffer, "\\VarFileInfo\\Translation", out language, out nLength))
				{
 					Console.WriteLine("VerQueryValue, error getting locale.");
					return 0;
				}
				if (language == null)
				{
					Console.WriteLine("VerQueryValue, returned null locale data.");
					return 0;
				}

				// Each value is written as four uppercase hex digits, so 0x1A and 0x2B3 give the
				// block name "001A02B3".
				string strQuery = "\\StringFileInfo\\" + language[0].ToString("X4") + language[1].ToString("X4") + "\\ProductVersion";
				IntPtr resultBuffer = IntPtr.Zero;             
				if (!VerQueryValue(infoBuffer, strQuery, out resultBuffer, out nLength))         
				{
					Console.WriteLine("VerQueryValue, error getting versionInfo.");
					return 0;
				}                 
                // The result pointer points into infoBuffer, so the string is copied out while the
                // buffer is still referenced.
                string strVersionInfo = Marshal.PtrToStringAnsi(resultBuffer);
                int nOffset = 0;
                nVersion = VersionPart(GetNextParam(strVersionInfo, ref nOffset));
                nVersion <<= 8;
                nVersion |= VersionPart(GetNextParam(strVersionInfo, ref nOffset));
                nVersion <<= 8;
                nVersion |= VersionPart(GetNextParam(strVersionInfo, ref nOffset));
                nVersion <<= 8;
                nVersion |= VersionPart(GetNextParam(strVersionInfo, ref nOffset));
            }
            catch (Exception ex) { Console.WriteLine("GetFileVersion, caught unexpected exception " + ex.Message); nVersion = 0; }
            return nVersion;

        }
        // A version part as its byte: a missing part (-1) counts 0, a larger one 255.
        private static uint VersionPart(int nValue)
        {
            return (uint)Math.Min(Math.Max(nValue, 0), 255);
        }
        // ----- GetNextParam -------------------------
        private static int GetNextParam(string strValue, ref int nOffset)
        {
            // Stays -1 when no digits or sign remain after nOffset, which VersionPart turns into
            // 0.
            int nValue = -1;
            // Find first digit
            int nStart = nOffset;
            int nMax = strValue.Length;
            
            //find the next possible digit
            while (nStart < nMax)
            {  
                if (Char.IsDigit(strValue[nStart]))
                break;
                else if (strValue[nStart] == '-')
                break;
                else if (strValue[nStart] == '+')
                break;
                nStart++;
            }

            int nEnd = nStart;
            // A leading sign belongs to the number. A sign with no digits after it makes
            // Int32.Parse throw, and GetFileVersion's catch then returns 0.
            if ((nEnd < nMax) && (strValue[nEnd] == '-' || strValue[nEnd] == '+'))
                ++nEnd;
            while (nEnd < nMax)
            {  
                if (!Char.IsDigit(strValue[nEnd]))
                break;
                ++nEnd;
            }

            if (nStart < nEnd)
                nValue = Int32.Parse(strValue.Substring(nStart, nEnd - nStart));

            // Moving the offset past the number lets the next call skip the separator and read the
            // following part.
            nOffset = nEnd;

            return nValue;
        }
        // ----- method to convert version from binary to string -----------
        public static string VersionToString(uint nVersion)
        {
            string strReturn = "";
            for (int i = 0; i < 4; i++)
            {
				int nOneByteVersion = (int)nVersion & 0xFF;
				if (strReturn.Length == 0)
				{
					strReturn = nOneByteVersion.ToString();
				}
				else
				{
					strReturn = nOneByteVersion.ToString() + "." + strReturn;
				}
				nVersion >>= 8;
			}
			return strReturn;
        }
    }
}
