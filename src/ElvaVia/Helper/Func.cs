/*
 * Static delegates for hex text conversion, file version lookup and matching management objects
 * whose Description contains a fixed marker string. Each is a public field, so it can be
 * reassigned at runtime.
 */
using System;
using System.Diagnostics;
using System.Management;
using System.Windows.Forms;

namespace ElvaVia
{
    public class Func
    {
        #region Func
        public static Func<ManagementObject, bool> isInstalled = queryObj => queryObj["Description"].ToString().Contains("WELREDEX");
        public static Func<string, string> fileVersionInfo = (filePath) => FileVersionInfo.GetVersionInfo(filePath).FileVersion;
        public static Func<string, string> HexTextToHex = (x) => x.Replace("0x", "");
        public static Func<string, int> HexToHexInt = (x) => int.Parse(x.Replace("0x", ""), System.Globalization.NumberStyles.HexNumber);
        /// <summary>
        /// The sized variants parse the text as a 64-bit hex number and then cast it with
        /// truncation; for example, "FF" gives -1 for sbyte and 255 for byte.
        /// </summary>
        public static Func<string, sbyte> HexToDecInt8 = (x) => (sbyte)Convert.ToInt64(x, 16);
        public static Func<string, short> HexToDecInt16 = (x) => (short)Convert.ToInt64(x, 16);
        public static Func<string, int> HexToDecInt32 = (x) => (int)Convert.ToInt64(x, 16);
        public static Func<string, byte> HexToDecUInt8 = (x) => (byte)Convert.ToInt64(x, 16);
        public static Func<string, ushort> HexToDecUInt16 = (x) => (ushort)Convert.ToUInt64(x, 16);
        public static Func<string, uint> HexToDecUInt32 = (x) => (uint)Convert.ToUInt64(x, 16);
        /// <summary>
        /// Parses hex text that has no 0x prefix, unlike HexToHexInt, which strips the prefix
        /// first.
        /// </summary>
        public static Func<string, int> DecToHexInt = (x) => int.Parse(x, System.Globalization.NumberStyles.HexNumber);
        /// <summary>
        /// Reads the decimal digits of the integer as hex, so 10 gives 16; HexUIntToDecUInt does
        /// the same for uint.
        /// </summary>
        public static Func<int, int> HexIntToDecInt = (x) => Convert.ToInt32(x.ToString(), 16);
        public static Func<int, string> DecIntToHex = (x) => x.ToString("X4");
        public static Func<uint, ulong> HexUIntToDecUInt = (x) => Convert.ToUInt64(x.ToString(), 16);
        #endregion

    }
}
