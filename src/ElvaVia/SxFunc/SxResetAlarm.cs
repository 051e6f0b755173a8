using System;

using ElvaVia.CMM;
using ElvaVia.cEIP;
using ElvaVia.EtherCAT;
using ElvaVia.RTEX;
using ElvaVia.MLink2;
using ElvaVia.MLink3;
using ElvaVia.SSCNET3;

namespace ElvaVia
{
	public static partial class ZalmeRex
	{
        /// <summary>
        /// 디바이스 카드가 하나 일 때, 사용하실 수 있습니다.
        /// </summary>
        /// <param name="axisID">Zero-based axis index</param>
        /// <param name="errorCode">한국어 / English 결과코드</param>
        public static bool ResetAlarm(int axisID, ref int errorCode)
        {
            // Single-card form that forwards with device 0 and node 0.
            return ResetAlarm(0, 0, axisID, ref errorCode);
        }

        /// <summary>
        /// 디바이스 카드를 두 장 이상 사용하는 경우 사용하실 수 있습니다.
        /// </summary>
        /// <param name="deviceIndex">사용할 디바이스 카드 Index</param>
        /// <param name="axisID">Zero-based axis index</param>
        /// <param name="errorCode">한국어 / English 결과코드</param>
        public static bool ResetAlarm(int deviceIndex, int axisID, ref int errorCode)
        {
            // Forwards with nodeID 0, which only the slave device types read.
            return ResetAlarm(deviceIndex, 0, axisID, ref errorCode);
        }
    }
}
