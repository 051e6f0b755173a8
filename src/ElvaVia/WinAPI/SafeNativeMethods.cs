using System;
using System.Text;
using System.Runtime.InteropServices;
using System.Security;

namespace ElvaVia.WinAPI
{
    /// <summary>
    /// kernel32 의 INI 파일 함수 (Helper/Ini.cs). ANSI 판 (GetPrivateProfileStringA 등) 을 쓴다.
    /// </summary>
    [SuppressUnmanagedCodeSecurity]
    public class SafeNativeMethods
    {
        #region INI File
        /// <summary>[section] 의 key 값을 lpReturnedString 에 넣는다. 없으면 lpDefault. 복사한 글자 수를 돌려준다.</summary>
        [DllImport("kernel32", CharSet = CharSet.Ansi)]
        public static extern int GetPrivateProfileString(string lpAppName, string lpKeyName, string lpDefault, StringBuilder lpReturnedString, int nSize, string lpFileName);

        /// <summary>[section] 의 모든 줄을 "key=value\0key=value\0\0" 꼴로 lpReturnedString 에 넣는다.</summary>
        [DllImport("kernel32", CharSet = CharSet.Ansi)]
        public static extern int GetPrivateProfileSection(string lpAppName, [In, Out] char[] lpReturnedString, uint nSize, string lpFileName);

        /// <summary>[section] 의 key 를 value 로 쓴다 (없으면 만든다).</summary>
        [DllImport("kernel32", CharSet = CharSet.Ansi)]
        public static extern bool WritePrivateProfileString(string lpAppName, string lpKeyName, string lpString, string lpFileName);
        #endregion
    }
}
