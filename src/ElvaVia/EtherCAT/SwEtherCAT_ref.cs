/*
 * Wraps a subset of the slave operations (CoE SDO read and write, EEPROM read and write, register
 * read and write) around SoftECAT.SafeNativeMethods instead of the SafeNativeMethods used by
 * EtherCAT_ref. Each method calls the native function first, then adds to the shared Log a LogInfo
 * built from the arguments, the by-ref value after the call and errorCode. Only slaveIndex
 * addressing is offered. Results pass back unchanged except for the SDO write, which turns a bool
 * into 1 or 0.
 */
using System;
/**************************************************
 * 這裡是SoftEtherCAT的Wrapper
 **************************************************/
namespace ElvaVia.EtherCAT
{
    public static class SwEtherCAT_ref
    {
        /// <summary>
        /// Unlike the other methods here, this one takes no logLevel parameter, and its log entry
        /// is always recorded at LogLevel.ERROR, even when the read succeeds.
        /// </summary>
        public static  int ecSlv_ReadCoeSdo_A(int netID, int slaveIndex, int Index, int subIndex, int isComptAccess, int dataSize, ref int pBuf, ref int errorCode)
        {
            // The initial 0 is overwritten by the native result before anything reads it.
            int returnCode = 0;
            returnCode = SoftECAT.SafeNativeMethods.ecSlv_ReadCoeSdo_A(netID, slaveIndex, Index, subIndex, isComptAccess, dataSize, ref pBuf, ref errorCode);
            // The entry uses the EhterCAT category string, matching the SDO read entries in
            // EtherCAT_ref, while the other methods here use EtherCAT.
            Log.Add(new LogInfo("EhterCAT", "ecSlv_ReadCoeSdo_A", string.Format("netID = {0}. slaveIndex = {1}. Index = 0x{2:X4}. SubIndex = 0x{3:X2}. IsComptAccess = {4}. dataSize = {5}. pBuf = 0x{6:X4}", netID, slaveIndex, Index, subIndex, isComptAccess, dataSize, pBuf), errorCode, LogLevel.ERROR));
            return returnCode;
        }
        /// <summary>
        /// 寫入指定站號的某個Object參數。
        /// </summary>
        /// <param name="netID">網路編號</param>
        /// <param name="slaveIndex">slave站號</param>
        /// <param name="Index">寫入的Index參數</param>
        /// <param name="subIndex">寫入的subIndex參數</param>
        /// <param name="isComptAccess">
        /// 是否使用CA(Complete Access) 方式傳輸:
        /// FALSE:使用Non-CA方式傳輸
        /// TRUE:使用CA方式傳輸
        /// </param>
        /// <param name="dataSize">設定Length of bytes to read</param>
        /// <param name="pBuf">指向要寫入的資料所存放的Buffer的指標</param>
        /// <param name="errorCode">此次讀取動作的回傳碼</param>
        /// <param name="logLevel">此操作在Log中的紀錄等級，預設為LogLevel.CMD</param>
        /// <returns>(SUCCESS)(ERR) (ERR_ERRDRIVERNOOPEN)(ERR_ERRMASTERNOINIT)</returns>
        public static int ecSlv_WriteCoeSdo_A(int netID, int slaveIndex, int Index, int subIndex, int isComptAccess, int dataSize, ref int pBuf, ref int errorCode, LogLevel logLevel = LogLevel.CMD)
        {
            int returnCode = 0;
            // The SoftECAT write returns a bool, which is mapped to 1 for true and 0 for false.
            // Callers of this method therefore get only 1 or 0, never a native error code, and
            // errorCode is the only other output they can inspect.
            returnCode =  (SoftECAT.SafeNativeMethods.ecSlv_WriteCoeSdo_A(netID, slaveIndex, Index, subIndex, isComptAccess, dataSize, ref pBuf, ref errorCode)) ? 1 : 0;
            Log.Add(new LogInfo("EtherCAT", "ecSlv_WriteCoeSdo_A", string.Format("netID = {0}. slaveIndex = {1}. Index = 0x{2:X4}. SubIndex = 0x{3:X2}. IsComptAccess = {4}. dataSize = {5}. pBuf = 0x{6:X4}", netID, slaveIndex, Index, subIndex, isComptAccess, dataSize, pBuf), errorCode, logLevel));
            return returnCode;
        }
        /// <summary>
        /// 寫入指定站號的EEPROM，使用此函式前須先確定Master的狀態是在SAFEOP(安全操作模式)或PRE-OP(預操作模式)
        /// </summary>
        /// <remarks>
        /// 此動作會在現有的EEPROM容量後進行操作，若需要調整位移，請使用eeprAddr引數來進行定址
        /// </remarks>
        /// <param name="netID">網路編號</param>
        /// <param name="slaveIndex">slave站號</param>
        /// <param name="eeprAddr">資料要寫入的EEPROM起始位置</param>
        /// <param name="dataSize">要寫入的bytes數</param>
        /// <param name="pData">指向要寫到EEPROM資料塊的指標</param>
        /// <param name="errorCode">此次寫入動作的回傳碼</param>
        /// <param name="logLevel">此操作在Log中的紀錄等級，預設為LogLevel.CMD</param>
        /// <returns>(1)(ERR) (ERR_ERRMASTERNOINIT)(ERR_ERRMASTERISOP)</returns>
        public static int ecSlv_WriteEEPR_A(int netID, int slaveIndex, int eeprAddr, int dataSize, ref int pData, ref int errorCode, LogLevel logLevel = LogLevel.CMD)
        {
            int returnCode = 0;
            // Unlike the SDO write, the EEPROM write result is already an int and is returned as
            // the native side gave it.
            returnCode =  SoftECAT.SafeNativeMethods.ecSlv_WriteEEPR_A(netID, slaveIndex, eeprAddr, dataSize, ref pData, ref errorCode);
            Log.Add(new LogInfo("EtherCAT", "ecSlv_WriteEEPR_A", string.Format("netID = {0}. slaveIndex = {1}. eeprAddr = 0x{2:X4}. dataSize = {3}. pData = 0x{4:X4}", netID, slaveIndex, eeprAddr, dataSize, pData), errorCode, logLevel));
            return returnCode;
        }
        /// <summary>
        /// 讀取指定站號的EEPROM，使用此函式前須先確定Master的狀態是在SAFEOP(安全操作模式)或PRE-OP(預操作模式)
        /// </summary>
        /// <param name="netID">網路編號</param>
        /// <param name="slaveIndex">slave站號</param>
        /// <param name="eeprAddr">資料要讀出的EEPROM起始位置</param>
        /// <param name="dataSize">要讀出的bytes數</param>
        /// <param name="pData">指向要寫到EEPROM資料塊的指標</param>
        /// <param name="errorCode">此次讀取動作的回傳碼</param>
        /// <param name="logLevel">此操作在Log中的紀錄等級，預設為LogLevel.CMD</param>
        /// <returns>(1)(ERR) (ERR_ERRDRIVERNOOPEN)(ERR_ERRMASTERNOINIT)(ERR_ERRMASTERISOP)(ERR_ERRSLAVERESPONSE)</returns>
        public static int ecSlv_ReadEEPR_A(int netID, int slaveIndex, int eeprAddr, int dataSize, ref int pData, ref int errorCode, LogLevel logLevel = LogLevel.CMD)
        {
            int returnCode = 0;
            // The read value lands in pData by ref, so the log shows what was read.
            returnCode = SoftECAT.SafeNativeMethods.ecSlv_ReadEEPR_A(netID, slaveIndex, eeprAddr, dataSize, ref pData, ref errorCode);
            Log.Add(new LogInfo("EtherCAT", "ecSlv_ReadEEPR_A", string.Format("netID = {0}. slaveIndex = {1}. eeprAddr = 0x{2:X4}. dataSize = {3}. pData = 0x{4:X4}", netID, slaveIndex, eeprAddr, dataSize, pData), errorCode, logLevel));
            return returnCode;
        }
        /// <summary>
        /// Calls the same native function with the same arguments as ecSlv_ReadEEPR_A and logs
        /// under that method's label, so the two behave alike and their log entries cannot be told
        /// apart.
        /// </summary>
        public static int ecSlv_ReadEEPR_A_Ptr(int netID, int slaveIndex, int eeprAddr, int dataSize, ref int pData, ref int errorCode, LogLevel logLevel = LogLevel.CMD)
        {
            int returnCode = 0;
            returnCode = SoftECAT.SafeNativeMethods.ecSlv_ReadEEPR_A(netID, slaveIndex, eeprAddr, dataSize, ref pData, ref errorCode);
            Log.Add(new LogInfo("EtherCAT", "ecSlv_ReadEEPR_A", string.Format("netID = {0}. slaveIndex = {1}. eeprAddr = 0x{2:X4}. dataSize = {3}. pData = 0x{4:X4}", netID, slaveIndex, eeprAddr, dataSize, pData), errorCode, logLevel));
            return returnCode;
        }
        /// <summary>
        /// 讀取指定站號的Register, 該函式功能同ecSlv_ReadReg
        /// </summary>
        /// <param name="netID">網路編號</param>
        /// <param name="slaveIndex">slave站號</param>
        /// <param name="register">要讀取的register</param>
        /// <param name="size">讀出的資料大小</param>
        /// <param name="pData">指向要寫到eep資料塊的指標</param>
        /// <param name="errorCode">此次讀取動作的回傳碼</param>
        /// <param name="logLevel">此操作在Log中的紀錄等級，預設為LogLevel.CMD</param>
        /// <returns>(1)(ERR) (ERR_ERRDRIVERNOOPEN)(ERR_ERRMASTERNOINIT)(ERR_ERRSLAVERESPONSE)</returns>
        public static int ecSlv_ReadReg_A(int netID, int slaveIndex, int register, int size, ref int pData, ref int errorCode, LogLevel logLevel = LogLevel.CMD)
        {
            int returnCode = 0;
            // Register read through SoftECAT, with the result and the pData value after the call
            // handled as in ecSlv_ReadReg_A of EtherCAT_ref.
            returnCode = SoftECAT.SafeNativeMethods.ecSlv_ReadReg_A(netID, slaveIndex, register, size, ref pData, ref errorCode);
            Log.Add(new LogInfo("EtherCAT", "ecSlv_ReadReg_A", string.Format("netID = {0}. slaveIndex = {1}. register = 0x{2:X4}. size = {3}. pData = 0x{4:X4}", netID, slaveIndex, register, size, pData), errorCode, logLevel));
            return returnCode;
        }
        /// <summary>
        /// 寫入指定站號的Register, 該函式功能同ecSlv_WriteReg
        /// </summary>
        /// <param name="netID">網路編號</param>
        /// <param name="slaveIndex">slave站號</param>
        /// <param name="register">要讀取的register</param>
        /// <param name="size">寫入的資料大小</param>
        /// <param name="pData">指向要寫到eep資料塊的指標</param>
        /// <param name="errorCode">此次讀取動作的回傳碼</param>
        /// <param name="logLevel">此操作在Log中的紀錄等級，預設為LogLevel.CMD</param>
        /// <returns>(SUCCESS)(ERR) (ERR_ERRDRIVERNOOPEN)(ERR_ERRMASTERNOINIT)(ERR_ERRSLAVERESPONSE)</returns>
        public static int ecSlv_WriteReg_A(int netID, int slaveIndex, int register, int size, ref int pData, ref int errorCode, LogLevel logLevel = LogLevel.CMD)
        {
            int returnCode = 0;
            // Register write through SoftECAT, in which pData carries the value to write by ref
            // and the log records it after the call at the caller's logLevel.
            returnCode = SoftECAT.SafeNativeMethods.ecSlv_WriteReg_A(netID, slaveIndex, register, size, ref pData, ref errorCode);
            Log.Add(new LogInfo("EtherCAT", "ecSlv_WriteReg_A", string.Format("netID = {0}. slaveIndex = {1}. register = 0x{2:X4}. size = {3}. pData = 0x{4:X4}", netID, slaveIndex, register, size, pData), errorCode, logLevel));
            return returnCode;
        }
    }
}
