/*
 * Reads and writes values in one INI file through the Win32 private profile functions, with the
 * file path fixed at construction.
 */
using System;
using System.Text;
using ElvaVia.WinAPI;

namespace ElvaVia
{
    public class Ini
    {
        string iniPath;

        public Ini(string path)
        {
            iniPath = path;
        }

        public string GetIniValue(string Section, string Key)
        {
            StringBuilder sb = new StringBuilder(255);
            // A missing key yields the empty default, and values are capped by the 255-character
            // buffer.
            int i = SafeNativeMethods.GetPrivateProfileString(Section, Key, "", sb, 255, iniPath);
            return sb.ToString();
        }

        public string[] GetIniValueMulti(string Section)
        {
            char[] buffer = new char[1024];
            // The section comes back as null-separated key=value entries in up to 1024 characters;
            // only the returned length is kept before splitting.
            int ret = SafeNativeMethods.GetPrivateProfileSection(Section, buffer, (uint)1024, iniPath);
            string INIString = new string(buffer, 0, ret);
            return INIString.Split(new char[1] { '\0' }, StringSplitOptions.RemoveEmptyEntries);
        }

        public void SetIniValue(string Section, string Key, string Value)
        {
            SafeNativeMethods.WritePrivateProfileString(Section, Key, Value, iniPath);
        }
    }
}
