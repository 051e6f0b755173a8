/*
 * Holds static comma-separated lookup tables for supported device families and their modules,
 * along with two static lists of string arrays that start empty. Each infoListData row is keyed by
 * a family name in its first field. Each moduleListData row names a family in its third field, and
 * every such family except DI, DO and DIO appears as a first field in infoListData, which links a
 * module to its family's row. Because the rows are plain strings, any reader has to split them on
 * commas.
 */
using System.Collections.Generic;

namespace ElvaVia {
    /// <summary>
    /// Inside this class, the generic List&lt;string[]&gt; still resolves to
    /// System.Collections.Generic.List&lt;T&gt;, because the non-generic List class has a different
    /// arity.
    /// </summary>
    public class List {
        /// <summary>
        /// This list starts empty, and its element type suits rows of infoListData after they are
        /// split on commas. In those rows, fields may be empty: "Soft_EtherCAT,," has neither an
        /// interface nor a DLL, and "cEIP" has no interface, so a split can yield empty strings.
        /// </summary>
        public static List<string[]> infoList = new List<string[]>();

//         name,interface,SDK dll
        internal static string[] infoListData = {
            #region zalmeRextem Library
                "cEIP,,ceSDKDLL.dll",
                "PCI_Pulse,WelredexLX,cmmsdk.dll",
                "RTEX,WelredexRTEX,WelredexRTEX.dll",
                "MLink2,WelredexMLink2,WelredexMLink2.dll",
                "MLink3,WelredexMLink3,WelredexMLink3.dll",
                "SSCNET3,WelredexSSCNET3,WelredexSSCNET3.dll",
                "EtherCAT,WelredexECAT,WelredexEcatSdk.Dll",
                "Soft_EtherCAT,,",
                "DAQ_SD,Comidas,WelredexDll.dll",
                "DAQ_LX,WelredexLX,WelredexDasLx.dll",
                "DAQ_DX,WelredexDX,WelredexDXDll.dll",
                "CNet,WelredexNet,CNETSDK.dll",
            #endregion
        };

        //모듈 이름, 제품명, 종류
        public static List<string[]> moduleList = new List<string[]>();

        /// <summary>
        /// Most rows split into three fields, but the last three carry a fourth numeric field.
        /// Product names are not unique: WELREDEX-LX531S appears under both MLink2 and MLink3 with
        /// different module names, so a lookup by product name alone can match two rows.
        /// </summary>
        internal static string[] moduleListData = {
            #region module Name, product Name
            "A5025032,WELREDEX-LX502,PCI_Pulse",
		    "A5045032,WELREDEX-LX504,PCI_Pulse",
            "A5085032,WELREDEX-LX508,PCI_Pulse",
            "A5345032,WELREDEX-LX534,PCI_Pulse",
            "A5445032,WELREDEX-LX504a,PCI_Pulse",
            "E5045032,WELREDEX-GX504,PCI_Pulse",
            "E5085032,WELREDEX-GX508,PCI_Pulse",
            "FE505032,WELREDEX-SRC508,PCI_Pulse",
            "A5305031,WELREDEX-LX530S,MLink2",
            "A5305032,WELREDEX-LX530,MLink3",
            "A5405032,WELREDEX-LX540,SSCNET3",
            "A5215032,WELREDEX-LX521,RTEX",
            "A5315031,WELREDEX-LX531S,MLink2",
            "A5315032,WELREDEX-LX531S,MLink3",
            "A5415032,WELREDEX-LX541,SSCNET3",
            "A5205032,WELREDEX-LX520,RTEX",
            "A55F5032,WELREDEX-LX550,EtherCAT",
            "A5505032,WELREDEX-LX551,EtherCAT",
            "A5515032,WELREDEX-LX552,EtherCAT",
            "A5525032,WELREDEX-LX554,EtherCAT",
            "A4125032,WELREDEX-LX412a,CNet",
            "A4135032,WELREDEX-LX412b,CNet",
            "B4025032,WELREDEX-SD402,DAQ_SD",
            "B4035032,WELREDEX-SD403,DAQ_SD",
            "B4045032,WELREDEX-SD404,DAQ_SD",
            "B4145032,WELREDEX-SD414,DAQ_SD",
            "B4245032,WELREDEX-SD424,DAQ_SD",
            "B4345032,WELREDEX-SD434,DAQ_SD",
            "C4015032,WELREDEX-CP401,DAQ_SD",
            "C1015032,WELREDEX-CP101,DAQ_SD",
            "C2015032,WELREDEX-CP201,DAQ_SD",
            "C3015032,WELREDEX-CP301,DAQ_SD",
            "C3025032,WELREDEX-CP302,DAQ_SD",
            "C5015032,WELREDEX-CP501,DAQ_SD",
            "B1015032,WELREDEX-SD101,DAQ_SD",
            "B1025032,WELREDEX-SD102,DAQ_SD",
            "B1035032,WELREDEX-SD103,DAQ_SD",
            "B1045032,WELREDEX-SD104,DAQ_SD",
            "B2015032,WELREDEX-SD201,DAQ_SD",
            "B2025032,WELREDEX-SD202,DAQ_SD",
            "B2035032,WELREDEX-SD203,DAQ_SD",
            "B2095032,WELREDEX-SD209,DAQ_SD",
            "B3015032,WELREDEX-SD301,DAQ_SD",
            "B5015032,WELREDEX-SD501,DAQ_SD",
            "B5025032,WELREDEX-SD502,DAQ_SD",
            "A1015032,WELREDEX-LX101,DAQ_LX",
            "A1025032,WELREDEX-LX102,DAQ_LX",
            "A1035032,WELREDEX-LX103,DAQ_LX",
            "A2015032,WELREDEX-LX201,DAQ_LX",
            "A2025032,WELREDEX-LX202,DAQ_LX",
            "A2035032,WELREDEX-LX203,DAQ_LX",
            "A3015032,WELREDEX-LX301,DAQ_LX",
            "A4015032,WELREDEX-LX401,DAQ_LX",
            "A4025032,WELREDEX-LX402,DAQ_LX",
            "A5015032,WELREDEX-LX501,DAQ_LX",
            "F1015032,WELREDEX-DX101,DAQ_DX",
            "F2015032,WELREDEX-DX201,DAQ_DX",
            "F3015032,WELREDEX-DX301,DAQ_DX",
            "F5015032,WELREDEX-DX501,DAQ_DX",
            "5032D116,ETS-DI16,DI,16",
            "5032D216,ETS-DO16,DO,16",
            "5032D316,ETS-DIO16,DIO,16",
            #endregion
        };
        }
}
