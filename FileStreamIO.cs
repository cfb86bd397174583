using System;
using System.IO;
using System.Runtime;
using System.Security;

namespace OneTouchPhoto
{
    class FileStreamIO
    {

        /// <summary>
        /// Deletes the file that stores the results
        /// </summary>
        public void DeleteTextFile( string strFileName ) 
        {
           
            if (File.Exists(strFileName))
            {
                File.Delete(strFileName);
            }
        }

        /// <summary>
        /// This method will append the text to a text file.
        /// </summary>
        /// <param name="args"> any kind of text data.</param>
        /// <param name="strFileName"> if null "1-Touch Filter Results.txt" in the current directory </param>
        /// 

        public void TextToFile(string args, string strFileName)
        {

            // A null name falls back to "1-Touch Filter Results.txt" in the current directory.
            if (strFileName == null)
            {
                string currentDir = Directory.GetCurrentDirectory();
                strFileName = currentDir + @"\1-Touch Filter Results.txt";
            }

            ConsoleMessage("Text File: " + strFileName + " " + args);
            
            // Either branch writes one line; the existing file is appended to, never overwritten.
            if (File.Exists(strFileName))
            {
                using (StreamWriter writer = File.AppendText(strFileName))
                {
                    writer.WriteLine(args);
                    writer.Close();
                }
            }
            else
            {   // Create Text file and write the text to the file.
                using (StreamWriter writer = File.CreateText(strFileName))
                {
                    writer.WriteLine(args);
                    writer.Close();
                }
            }
        }

        public string extractDirec(string strPath)
        {
            string strRetPath;

	        // Returns the text before the last backslash, else up to and including a drive colon,
	        // else ".\"; "C:\a\b.txt" gives "C:\a".
	        int i = strPath.LastIndexOf('\\');
            if (i >= 0) strRetPath = strPath.Substring(0, i);
            else
            {
   	          i = strPath.LastIndexOf(':');
	          if (i >= 0) strRetPath = strPath.Substring(0, i+1);
	          else strRetPath = ".\\";
            }
            return strRetPath;
        }

        /// <summary>
        /// Returns the dot and the next three characters, so "x.dcm" gives ".dcm" and "x.jpeg"
        /// gives ".jpe"; a single space means none or too short.
        /// </summary>
        public string extractExtension(string strPath)
        {
	        string strTmp = " ";	
		
		    if (strPath != null)
		    {
                int i = strPath.LastIndexOf('.');
			    if (i >= 0) 
					if ( (i+4) <= strPath.Length )
					    strTmp = strPath.Substring(i,4);
					else
					    strTmp = " ";
		    }
			
	        return strTmp;
        }

        /// <summary>
        /// A file name might be a broken in parts around quotes and spaces then here is the extracted name.
        /// </summary>

        public string extractFileName(string[] strPath, ref int nIndex)
        {
	        string strTmp=null;
		
		    while ((strPath[nIndex].LastIndexOf('.')) < 0)
		    {
			   strTmp += strPath[nIndex];
			   if (++nIndex >= strPath.Length) break;
			   strTmp += ' ';
		    }
		
		    if (nIndex < strPath.Length)
		    {
			    strTmp += strPath[nIndex++];
			}	

	        return strTmp;
        }


        /// <summary>
        /// Drops the text from the last dot on; with no dot it returns a single space, not the
        /// input.
        /// </summary>
        public  string extractFileNameSubString(string strPath)
        {
           string strTmp = " ";

           int i = strPath.LastIndexOf('.');
           if (i >= 0)
               strTmp = strPath.Substring(0, i);

           return strTmp;
        }

        /// <summary>
        /// Left empty, so console messages are discarded.
        /// </summary>
        public void ConsoleMessage(string strMsg) {
        }
    }
}
