/*
 * Wraps the Windows profile functions in kernel32 to write and read single key values in one INI
 * file path.
 */
using System.Runtime.InteropServices;
using System.Text;

namespace SymeMex
{
    /// <summary>
    /// Reads and writes values in an INI file
    /// </summary>
    public class IniFile
    {
        public string path;

        [DllImport("kernel32")]
        private static extern long WritePrivateProfileString(string section,
        string key, string val, string filePath);
        
        [DllImport("kernel32")]
        private static extern int GetPrivateProfileString(string section,
                 string key, string def, StringBuilder retVal,
            int size, string filePath);

        public IniFile(string INIPath)
        {
            path = INIPath;
        }

        public void Write(string Section, string Key, string Value)
        {
            WritePrivateProfileString(Section, Key, Value, path);
        }

        public string Read(string Section, string Key)
        {
            // Reads use a 255-character buffer, so longer values come back truncated.
            StringBuilder temp = new StringBuilder(255);
            // The empty default makes a missing key read as an empty string.
            GetPrivateProfileString(Section, Key, "", temp,
                                            255, path);
            return temp.ToString();
        }
    }
}
