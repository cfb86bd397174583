using System;
using System.Runtime.InteropServices;
using System.Security.Permissions;

namespace OneTouchPhoto
{
public class FileVersion 
 {
  [DllImport("version.dll")]public static extern bool GetFileVersionInfo
                      (string sFileName,int handle,int size,byte[] infoBuffer);
  [DllImport("version.dll")]public static extern int  GetFileVersionInfoSize
                              (string sFileName,out int handle);
  [DllImport("version.dll")]
  public static extern bool VerQueryValue
        (byte[] pBlock,string pSubBlock,out IntPtr pValue,out uint len); 
  [DllImport("version.dll")]
  public unsafe static extern bool VerQueryValue
        (byte[] pBlock,string pSubBlock,out short* pValue,out uint len); 

    /// <summary>
    /// Skips to the first digit or sign at nOffset, reads an optional sign and digits, and leaves
    /// nOffset after them; returns -1 if none are found.
    /// </summary>
    static int GetNextParam(string strValue,ref int nOffset)
    {
    int nValue=-1;
    int i=nOffset;
    int nLenght=strValue.Length;

    for (;i<nLenght;i++) if (Char.IsDigit(strValue[i]) ||
                          strValue[i]=='-'||strValue[i]=='+') break;

    int j=i;
    if (j<nLenght && (strValue[j]=='-' || strValue[j]=='+')) j++;
    for (;j<nLenght;j++) if (!Char.IsDigit(strValue[j])) break;
    
    // A lone "+" or "-" makes i<j with no digits, and Int32.Parse then throws.
    if (i<j) nValue=System.Int32.Parse(strValue.Substring(i,j-i));
    nOffset=j;

    return nValue;
    }

    public static string VersionToString(uint nVersion)
    {
    string strValue="";

    for (int i=0;i<4;i++) 
        {
        int nValue=(int)(nVersion & 0xFF);
        if (strValue.Length==0) strValue=nValue.ToString();
             else strValue=nValue.ToString()+"."+strValue;

        nVersion = nVersion >> 8;
        }

    return strValue;
    }
    }
}
