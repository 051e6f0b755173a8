/*
 * Reads and writes four per-axis motion I/O settings: the EZ input logic, whether the in-position
 * input is used, the in-position input logic and the latch input logic. Each property routes the
 * call to the native library that matches deviceType. The backing fields logic_EZ, enable_INP,
 * logic_INP and logic_LTC act as a cache. A getter refreshes its field from the device, logs a
 * SETUPCHANGE entry only when the value differs from the cached one, and returns the field. A
 * setter writes to the device, logs the result code, and updates the field only when that code is
 * zero. Exceptions are logged and swallowed in both directions, so callers always get the cached
 * value back.
 */
using System;
using System.Xml.Serialization;

namespace ElvaVia
{
    #region Info_Axis 클래스

    /// <summary>
    /// 축 정보 클래스.
    /// </summary>
    public partial class Info_Axis : IDisposable
    {
        #region 프로퍼티
        /// <summary>
        /// EZ에 대한 입력 단자 로직.
        /// 반응시간을 최소화해야하는 경우 EZ NOT 단자는 NC로 EZ단자에 연결하는 것이 좋다.
        /// </summary>
        public int EZ_Logic
        {
            // Returns the EZ logic from the cache after asking the device to refresh it. For
            // DevType values with no case here, and for EtherCAT, no device call is made and the
            // getter simply returns whatever the last successful set or initial value left in
            // logic_EZ.
            get
            {
                try
                {
                    int rst = 0;
                    // The old value is saved before the native call overwrites logic_EZ through
                    // its ref argument. Without this copy a change could not be detected or
                    // logged.
                    logic_EZ_prv = logic_EZ;
                    switch (deviceType)
                    {
                        case DevType.PCI_Pulse:
                            // The field itself is passed by ref, so the library writes straight
                            // into the cache. rst is only carried into the log entry. It does not
                            // decide whether the new value is kept.
                            rst = CMM.SafeNativeMethods.cmmCfgGetMioProperty(this.ID, CMM.ConstantNativeMethods.cmEZ_LOGIC, ref logic_EZ); 
                            // A log entry is written only on change. For example, if the cache
                            // holds 0 and the board reports 1, one SETUPCHANGE entry "0 → 1" is
                            // written and later reads that still see 1 write nothing. This keeps
                            // frequent polling from flooding the log.
                            if(logic_EZ_prv!=logic_EZ)
                                Log.Add(new LogInfo(axisName, "cmmCfgGetMioProperty", string.Format("propID = cmEZ_LOGIC. propVal = {0} → {1}", logic_EZ_prv, logic_EZ), rst, LogLevel.SETUPCHANGE));
                            break;

                        case DevType.cEIP:
                            rst = cEIP.SafeNativeMethods.cemCfgMioProperty_Get(this.ID, cEIP.ConstantNativeMethods.cemEZ_LOGIC, ref logic_EZ);
                            if (logic_EZ_prv != logic_EZ)
                                Log.Add(new LogInfo(axisName, "cmmCfgGetMioProperty", string.Format("propID = EZ_LOGIC. propVal = {0} → {1}", logic_EZ_prv, logic_EZ), rst, LogLevel.SETUPCHANGE));
                            break;

                        case DevType.EtherCAT:
                            // For an EtherCAT slave the getter reads nothing from the device. The
                            // value returned is the one the setter last stored after a zero
                            // result.
                            if (info.isSlave == true)
                            {
                            }
                            break;

                        case DevType.ML2_Slave:
                            // Slave network types address the axis by three values: the master
                            // device ID from motInfo, the node ID of the slave from info, and this
                            // axis ID. Board-level types use only the axis ID.
                            rst = MLink2.SafeNativeMethods.PmCfgGetMioProperty(motInfo.ID, info.nodeID, ID, MLink2.ConstantNativeMethods.PM_EZ_LOGIC, ref logic_EZ);
                            if (logic_EZ_prv != logic_EZ)
                                Log.Add(new LogInfo(axisName, "PmCfgGetMioProperty", string.Format("deviceID = {0}. nodeID = {1}. propID = PM_EZ_LOGIC. propVal = {2} → {3}", motInfo.ID, info.nodeID, logic_EZ_prv, logic_EZ), rst, LogLevel.SETUPCHANGE));
                            break;

                        case DevType.ML3_Slave:
                            rst = MLink3.SafeNativeMethods.PmCfgGetMioProperty(motInfo.ID, info.nodeID, ID, MLink3.ConstantNativeMethods.PM_EZ_LOGIC, ref logic_EZ);
                            if (logic_EZ_prv != logic_EZ)
                                Log.Add(new LogInfo(axisName, "PmCfgGetMioProperty", string.Format("deviceID = {0}. nodeID = {1}. propID = PM_EZ_LOGIC. propVal = {2} → {3}", motInfo.ID, info.nodeID, logic_EZ_prv, logic_EZ), rst, LogLevel.SETUPCHANGE));
                            break;

                        case DevType.RT_Slave:
                            rst = RTEX.SafeNativeMethods.PmCfgGetMioProperty(motInfo.ID, info.nodeID, ID, RTEX.ConstantNativeMethods.PM_EZ_LOGIC, ref logic_EZ);
                            if (logic_EZ_prv != logic_EZ)
                                Log.Add(new LogInfo(axisName, "PmCfgGetMioProperty", string.Format("deviceID = {0}. nodeID = {1}. propID = PM_EZ_LOGIC. propVal = {2} → {3}", motInfo.ID, info.nodeID, logic_EZ_prv, logic_EZ), rst, LogLevel.SETUPCHANGE));
                            break;
                    }
                }
                catch (Exception se)
                {
                    // The exception is not rethrown, so the caller still receives logic_EZ as it
                    // stood, possibly already partly updated by the native call.
                    Log.Add(new LogInfo(axisName, "MioState_Get(EZ_Logic)", se));
                }
                return logic_EZ;
            }

            // Writes the EZ logic to the device and mirrors it into logic_EZ on success. Each
            // branch logs its call with the result code at ERROR level, whether or not the call
            // succeeded.
            set
            {
                try
                {
                    int rst = 0;
                    switch (deviceType)
                    {
                        case DevType.PCI_Pulse:
                            rst = CMM.SafeNativeMethods.cmmCfgSetMioProperty(this.ID, CMM.ConstantNativeMethods.cmEZ_LOGIC, value);
                            Log.Add(new LogInfo(axisName, "cmmCfgSetMioProperty", string.Format("propID = cmEZ_LOGIC. propVal = {0}", value), rst, LogLevel.ERROR));
                            break;

                        case DevType.cEIP:
                            rst = cEIP.SafeNativeMethods.cemCfgMioProperty_Set(this.ID, cEIP.ConstantNativeMethods.cemEZ_LOGIC, value);
                            Log.Add(new LogInfo(axisName, "cemCfgMioProperty_Set", string.Format("propID = cmEZ_LOGIC. propVal = {0}", value), rst, LogLevel.ERROR));
                            break;

                        case DevType.EtherCAT:
                            if (info.isSlave==true)
                            {
                                // While connectState is 0 the setter returns at once. Nothing is
                                // written, nothing is logged and logic_EZ keeps its old value.
                                if (connectState == 0) return;
                                // 한 옵션의 입력 단자(EZ, INP, LTC) 로직을 바꾸면 다른것도 모두 같이 바뀐다. 따라서 세개 따로 있을 필요 없음.
                                int tmp = value;
                                // The CoE object index is 0x2000 plus this axis's position on the
                                // slave times pdoIndexOffset. For example, with indexOnSlave 1 and
                                // pdoIndexOffset 0x100 the index is 0x2100. The result code comes
                                // back through rst by ref, and the copy in tmp is what the call
                                // receives.
                                EtherCAT.EtherCAT_ref.ecSlv_WriteCoeSdo(motInfo.ID, info.physAddr, 0x2000 + indexOnSlave * pdoIndexOffset, 4, 0x00, 1, ref tmp, ref rst, LogLevel.CMD);
                                // A result of -5020 clears connectState. From then on, EZ_Logic
                                // writes take the early return above until connectState is set
                                // nonzero elsewhere.
                                if (rst == -5020) connectState = 0;
                            }
                            break;

                        case DevType.ML2_Slave:
                            rst = MLink2.SafeNativeMethods.PmCfgSetMioProperty(motInfo.ID, info.nodeID, this.ID, MLink2.ConstantNativeMethods.PM_EZ_LOGIC, value);
                            Log.Add(new LogInfo(axisName, "PmCfgSetMioProperty", string.Format("deviceID = {0}. nodeID = {1}. propID = PM_EZ_LOGIC. propVal = {2}", motInfo.ID, info.nodeID, value), rst, LogLevel.ERROR));
                            break;

                        case DevType.ML3_Slave:
                            rst = MLink3.SafeNativeMethods.PmCfgSetMioProperty(motInfo.ID, info.nodeID, this.ID, MLink3.ConstantNativeMethods.PM_EZ_LOGIC, value);
                            Log.Add(new LogInfo(axisName, "PmCfgSetMioProperty", string.Format("deviceID = {0}. nodeID = {1}. propID = PM_EZ_LOGIC. propVal = {2}", motInfo.ID, info.nodeID, value), rst, LogLevel.ERROR));
                            break;

                        case DevType.RT_Slave:
                            rst = RTEX.SafeNativeMethods.PmCfgSetMioProperty(motInfo.ID, info.nodeID, this.ID, RTEX.ConstantNativeMethods.PM_EZ_LOGIC, value);
                            Log.Add(new LogInfo(axisName, "PmCfgSetMioProperty", string.Format("deviceID = {0}. nodeID = {1}. propID = PM_EZ_LOGIC. propVal = {2}", motInfo.ID, info.nodeID, value), rst, LogLevel.ERROR));
                            break;
                    }

                    // The cache follows the device only when the write returns 0. A DevType with
                    // no case in the switch also leaves rst at 0, so logic_EZ takes the new value
                    // without any device call.
                    if (rst == 0)
                    {
                        this.logic_EZ = value;
                    }
                }
                catch (Exception se)
                {
                    // When an exception is thrown before the assignment, logic_EZ keeps its
                    // previous value.
                    Log.Add(new LogInfo(axisName, "MioState_Set(cmEZ_LOGIC)", se));
                }
            }
        }

        /// <summary>
        /// Inposition 단자 사용여부.
        /// </summary>
        public int Inposition_Enable
        {
            // Supports more device types than the other three properties. Besides the board and
            // slave libraries it also handles board-level RTEX, MLink3, SSCNET3 and MLink2, which
            // are addressed by device ID and axis ID without a node ID.
            get
            {
                try
                {
                    // The previous value is captured first so a change reported by the device can
                    // be logged as "old → new".
                    enable_INP_prv = enable_INP;
                    int rst = 0;
                    switch (deviceType)
                    {
                        case DevType.PCI_Pulse:
                            rst = CMM.SafeNativeMethods.cmmCfgGetMioProperty(this.ID, CMM.ConstantNativeMethods.cmINP_EN, ref enable_INP);
                            if(enable_INP_prv != enable_INP)
                                Log.Add(new LogInfo(axisName, "cmmCfgGetMioProperty", string.Format("propID = cmINP_EN. propVal = {0} → {1}", enable_INP_prv, enable_INP), rst, LogLevel.SETUPCHANGE));
                            break;

                        case DevType.cEIP:
                            rst = cEIP.SafeNativeMethods.cemCfgMioProperty_Get(this.ID, cEIP.ConstantNativeMethods.cemINP_EN, ref enable_INP);
                            if (enable_INP_prv != enable_INP)
                                Log.Add(new LogInfo(axisName, "cemCfgMioProperty_Get", string.Format("propID = cemINP_EN. propVal = {0} → {1}", enable_INP_prv, enable_INP), rst, LogLevel.SETUPCHANGE));
                            break;

                        case DevType.RTEX:
                            // The board-level library variants take motInfo.ID as the device and
                            // this.ID as the axis. Their log text includes only the device ID,
                            // because no node is involved.
                            rst = RTEX.SafeNativeMethods.CfgGetMioProperty(motInfo.ID, this.ID, RTEX.ConstantNativeMethods.INP_EN, ref enable_INP);
                            if (enable_INP_prv != enable_INP)
                                Log.Add(new LogInfo(axisName, "CfgGetMioProperty", string.Format("deviceID = {0}. propID = INP_EN. propVal = {1} → {2}", motInfo.ID, enable_INP_prv, enable_INP), rst, LogLevel.SETUPCHANGE));
                            break;

                        case DevType.MLink3:
                            rst = MLink3.SafeNativeMethods.CfgGetMioProperty(motInfo.ID, this.ID, MLink3.ConstantNativeMethods.INP_EN, ref enable_INP);
                            if (enable_INP_prv != enable_INP)
                                Log.Add(new LogInfo(axisName, "CfgGetMioProperty", string.Format("deviceID = {0}. propID = INP_EN. propVal = {1} → {2}", motInfo.ID, enable_INP_prv, enable_INP), rst, LogLevel.SETUPCHANGE));
                            break;

                        case DevType.SSCNET3:
                            rst = SSCNET3.SafeNativeMethods.CfgGetMioProperty(motInfo.ID, this.ID, SSCNET3.ConstantNativeMethods.INP_EN, ref enable_INP);
                            if (enable_INP_prv != enable_INP)
                                Log.Add(new LogInfo(axisName, "CfgGetMioProperty", string.Format("deviceID = {0}. propID = INP_EN. propVal = {1} → {2}", motInfo.ID, enable_INP_prv, enable_INP), rst, LogLevel.SETUPCHANGE));
                            break;

                        case DevType.MLink2:
                            rst = MLink2.SafeNativeMethods.CfgGetMioProperty(motInfo.ID, this.ID, MLink2.ConstantNativeMethods.INP_EN, ref enable_INP);
                            if(enable_INP_prv != enable_INP)
                                Log.Add(new LogInfo(axisName, "CfgGetMioProperty", string.Format("deviceID = {0}. propID = INP_EN. propVal = {1} → {2}", motInfo.ID, enable_INP_prv, enable_INP), rst, LogLevel.SETUPCHANGE));
                            break;

                        case DevType.EtherCAT:
                            // EtherCAT has an empty branch here, so the getter returns the cached
                            // enable_INP that the setter last stored.
                            break;

                        case DevType.ML2_Slave:
                            rst = MLink2.SafeNativeMethods.PmCfgGetMioProperty(motInfo.ID, info.nodeID, this.ID, MLink2.ConstantNativeMethods.PM_INP_EN, ref enable_INP);
                            // Like the other branches, this one logs only when the value read
                            // differs from the cached one. Unchanged reads stay silent.
                            if(enable_INP_prv!= enable_INP)
                                Log.Add(new LogInfo(axisName, "PmCfgGetMioProperty", string.Format("deviceID = {0}. nodeID = {1}. propID = INP_EN. propVal = {2} → {3}", motInfo.ID, info.nodeID, enable_INP_prv, enable_INP), rst, LogLevel.SETUPCHANGE));
                            break;

                        case DevType.ML3_Slave:
                            rst = MLink3.SafeNativeMethods.PmCfgGetMioProperty(motInfo.ID, info.nodeID, this.ID, MLink3.ConstantNativeMethods.PM_INP_EN, ref enable_INP);
                            if (enable_INP_prv != enable_INP)
                                Log.Add(new LogInfo(axisName, "PmCfgGetMioProperty", string.Format("deviceID = {0}. nodeID = {1}. propID = INP_EN. propVal = {2} → {3}", motInfo.ID, info.nodeID, enable_INP_prv, enable_INP), rst, LogLevel.SETUPCHANGE));
                            break;

                        case DevType.RT_Slave:
                            rst = RTEX.SafeNativeMethods.PmCfgGetMioProperty(motInfo.ID, info.nodeID, this.ID, RTEX.ConstantNativeMethods.PM_INP_EN, ref enable_INP);
                            if (enable_INP_prv != enable_INP)
                                Log.Add(new LogInfo(axisName, "PmCfgGetMioProperty", string.Format("deviceID = {0}. nodeID = {1}. propID = INP_EN. propVal = {2} → {3}", motInfo.ID, info.nodeID, enable_INP_prv, enable_INP), rst, LogLevel.SETUPCHANGE));
                            break;
                    }
                }
                catch (Exception se)
                {
                    // The exception is logged under the INP_Enable label and swallowed. The caller
                    // still gets the cached value.
                    Log.Add(new LogInfo(axisName, "MioState_Get(INP_Enable)", se));
                }
                // enable_INP is what the caller gets in every path, including unsupported types
                // and failures.
                return enable_INP;
            }

            // Mirrors the getter's device list. Each supported type writes the enable flag and
            // logs the result code at ERROR level, even when that code is 0.
            set
            {
                try
                {
                    int rst = 0;
                    switch (deviceType)
                    {
                        case DevType.PCI_Pulse:
                            rst = CMM.SafeNativeMethods.cmmCfgSetMioProperty(this.ID, CMM.ConstantNativeMethods.cmINP_EN, value);
                            Log.Add(new LogInfo(axisName, "cmmCfgSetMioProperty", string.Format("propID = cmINP_EN. propVal = {0}", value), rst, LogLevel.ERROR));
                            break;

                        case DevType.cEIP:
                            rst = cEIP.SafeNativeMethods.cemCfgMioProperty_Set(this.ID, cEIP.ConstantNativeMethods.cemINP_EN, value);
                            Log.Add(new LogInfo(axisName, "cemCfgMioProperty_Set", string.Format("propID = cemINP_EN. propVal = {0}", value), rst, LogLevel.ERROR));
                            break;

                        case DevType.RTEX:
                            rst = RTEX.SafeNativeMethods.CfgSetMioProperty(motInfo.ID, this.ID, RTEX.ConstantNativeMethods.INP_EN, value);
                            Log.Add(new LogInfo(axisName, "CfgSetMioProperty", string.Format("deviceID = {0}. propID = INP_EN. propVal = {1}", motInfo.ID, value), rst, LogLevel.ERROR));
                            break;

                        case DevType.MLink3:
                            rst = MLink3.SafeNativeMethods.CfgSetMioProperty(motInfo.ID, this.ID, MLink3.ConstantNativeMethods.INP_EN, value);
                            Log.Add(new LogInfo(axisName, "CfgSetMioProperty", string.Format("deviceID = {0}. propID = INP_EN. propVal = {1}", motInfo.ID, value), rst, LogLevel.ERROR));
                            break;

                        case DevType.SSCNET3:
                            rst = SSCNET3.SafeNativeMethods.CfgSetMioProperty(motInfo.ID, this.ID, SSCNET3.ConstantNativeMethods.INP_EN, value);
                            Log.Add(new LogInfo(axisName, "CfgSetMioProperty", string.Format("deviceID = {0}. propID = INP_EN. propVal = {1}", motInfo.ID, value), rst, LogLevel.ERROR));
                            break;

                        case DevType.MLink2:
                            rst = MLink2.SafeNativeMethods.CfgSetMioProperty(motInfo.ID, this.ID, MLink2.ConstantNativeMethods.INP_EN, value);
                            Log.Add(new LogInfo(axisName, "CfgSetMioProperty", string.Format("deviceID = {0}. propID = INP_EN. propVal = {1}", motInfo.ID, value), rst, LogLevel.ERROR));
                            break;

                        case DevType.EtherCAT:
                            // The EtherCAT branch makes no call and leaves rst at 0, so the
                            // assignment below still stores the value in enable_INP.
                            break;

                        case DevType.ML2_Slave:
                            rst = MLink2.SafeNativeMethods.PmCfgSetMioProperty(motInfo.ID, info.nodeID, this.ID, MLink2.ConstantNativeMethods.PM_INP_EN, value);
                            Log.Add(new LogInfo(axisName, "PmCfgSetMioProperty", string.Format("deviceID = {0}. nodeID = {1}. propID = PM_INP_EN. propVal = {2}", motInfo.ID, info.nodeID, value), rst, LogLevel.ERROR));
                            break;

                        case DevType.ML3_Slave:
                            rst = MLink3.SafeNativeMethods.PmCfgSetMioProperty(motInfo.ID, info.nodeID, this.ID, MLink3.ConstantNativeMethods.PM_INP_EN, value);
                            Log.Add(new LogInfo(axisName, "PmCfgSetMioProperty", string.Format("deviceID = {0}. nodeID = {1}. propID = PM_INP_EN. propVal = {2}", motInfo.ID, info.nodeID, value), rst, LogLevel.ERROR));
                            break;

                        case DevType.RT_Slave:
                            rst = RTEX.SafeNativeMethods.PmCfgSetMioProperty(motInfo.ID, info.nodeID, this.ID, RTEX.ConstantNativeMethods.PM_INP_EN, value);
                            Log.Add(new LogInfo(axisName, "PmCfgSetMioProperty", string.Format("deviceID = {0}. nodeID = {1}. propID = PM_INP_EN. propVal = {2}", motInfo.ID, info.nodeID, value), rst, LogLevel.ERROR));
                            break;
                    }

                    // The cache is updated only for a zero result, so a rejected write leaves
                    // enable_INP at its prior value.
                    if (rst == 0) this.enable_INP = value;
                }
                catch (Exception se)
                {
                    // If the native call throws, the assignment is skipped and enable_INP is
                    // unchanged.
                    Log.Add(new LogInfo(axisName, "MioState_Set(INP_Enable)", se));
                }
            }
        }

        /// <summary>
        /// Inp에 대한 입력 단자 로직.
        /// </summary>
        public int Inposition_Logic
        {
            // Handles only PCI_Pulse, cEIP and the three slave network types. For any other
            // DevType the getter makes no call and writes no log, and returns logic_INP unchanged.
            get
            {
                try
                {
                    int rst = 0;
                    // The saved copy lets the branches below compare the refreshed logic_INP
                    // against its value before this read.
                    logic_INP_prv = logic_INP;
                    switch (deviceType)
                    {
                        case DevType.PCI_Pulse:
                            rst = CMM.SafeNativeMethods.cmmCfgGetMioProperty(this.ID, CMM.ConstantNativeMethods.cmINP_LOGIC, ref logic_INP);
                            if (logic_INP_prv != logic_INP)
                                Log.Add(new LogInfo(axisName, "cmmCfgGetMioProperty", string.Format("propID = cmINP_LOGIC. propVal = {0} → {1}", logic_INP_prv, logic_INP), rst, LogLevel.SETUPCHANGE));
                            break;

                        case DevType.cEIP:
                            rst = cEIP.SafeNativeMethods.cemCfgMioProperty_Get(this.ID, cEIP.ConstantNativeMethods.cemINP_LOGIC, ref logic_INP);
                            if (logic_INP_prv != logic_INP)
                                Log.Add(new LogInfo(axisName, "cmmCfgGetMioProperty", string.Format("propID = cemINP_LOGIC. propVal = {0} → {1}", logic_INP_prv, logic_INP), rst, LogLevel.SETUPCHANGE));
                            break;

                        case DevType.ML2_Slave:
                            // The MLink2 slave library fills logic_INP through the ref argument.
                            // The node ID in info selects the slave on the network.
                            rst = MLink2.SafeNativeMethods.PmCfgGetMioProperty(motInfo.ID, info.nodeID, this.ID, MLink2.ConstantNativeMethods.PM_INP_LOGIC, ref logic_INP);
                            if(logic_INP_prv != logic_INP)
                                Log.Add(new LogInfo(axisName, "PmCfgGetMioProperty", string.Format("deviceID = {0}. nodeID = {1}. propID = PM_INP_LOGIC. propVal = {2} → {3}", motInfo.ID, info.nodeID, logic_INP_prv, logic_INP), rst, LogLevel.SETUPCHANGE));
                            break;

                        case DevType.ML3_Slave:
                            rst = MLink3.SafeNativeMethods.PmCfgGetMioProperty(motInfo.ID, info.nodeID, this.ID, MLink3.ConstantNativeMethods.PM_INP_LOGIC, ref logic_INP);
                            if (logic_INP_prv != logic_INP)
                                Log.Add(new LogInfo(axisName, "PmCfgGetMioProperty", string.Format("deviceID = {0}. nodeID = {1}. propID = PM_INP_LOGIC. propVal = {2} → {3}", motInfo.ID, info.nodeID, logic_INP_prv, logic_INP), rst, LogLevel.SETUPCHANGE));
                            break;

                        case DevType.RT_Slave:
                            rst = RTEX.SafeNativeMethods.PmCfgGetMioProperty(motInfo.ID, info.nodeID, this.ID, RTEX.ConstantNativeMethods.PM_INP_LOGIC, ref logic_INP);
                            if (logic_INP_prv != logic_INP)
                                Log.Add(new LogInfo(axisName, "PmCfgGetMioProperty", string.Format("deviceID = {0}. nodeID = {1}. propID = PM_INP_LOGIC. propVal = {2} → {3}", motInfo.ID, info.nodeID, logic_INP_prv, logic_INP), rst, LogLevel.SETUPCHANGE));
                            break;
                    }
                }
                catch (Exception se)
                {
                    // Any exception from a branch ends up here. The cached logic_INP is still
                    // returned below.
                    Log.Add(new LogInfo(axisName, "MioState_Get(INP_LOGIC)", se));
                }
                // The cached field is the single source for the return value.
                return logic_INP;
            }

            // Writes the in-position logic for the same five device types the getter reads. Each
            // call's result is logged at ERROR level with the value sent.
            set
            {
                try
                {
                    int rst = 0;
                    switch (deviceType)
                    {
                        case DevType.PCI_Pulse:
                            rst = CMM.SafeNativeMethods.cmmCfgSetMioProperty(this.ID, CMM.ConstantNativeMethods.cmINP_LOGIC, value);
                            Log.Add(new LogInfo(axisName, "cmmCfgSetMioProperty", string.Format("propID = cmINP_LOGIC. propVal = {0}", value), rst, LogLevel.ERROR));
                            break;

                        case DevType.cEIP:
                            rst = cEIP.SafeNativeMethods.cemCfgMioProperty_Set(this.ID, cEIP.ConstantNativeMethods.cemINP_LOGIC, value);
                            Log.Add(new LogInfo(axisName, "cemCfgMioProperty_Set", string.Format("propID = cemINP_LOGIC. propVal = {0}", value), rst, LogLevel.ERROR));
                            break;

                        case DevType.ML2_Slave:
                            rst = MLink2.SafeNativeMethods.PmCfgSetMioProperty(motInfo.ID, info.nodeID, this.ID, MLink2.ConstantNativeMethods.PM_INP_LOGIC, value);
                            Log.Add(new LogInfo(axisName, "PmCfgSetMioProperty", string.Format("deviceID = {0}. nodeID = {1}. propID = PM_INP_LOGIC. propVal = {2}", motInfo.ID, info.nodeID, value), rst, LogLevel.ERROR));
                            break;

                        case DevType.ML3_Slave:
                            rst = MLink3.SafeNativeMethods.PmCfgSetMioProperty(motInfo.ID, info.nodeID, this.ID, MLink3.ConstantNativeMethods.PM_INP_LOGIC, value);
                            Log.Add(new LogInfo(axisName, "PmCfgSetMioProperty", string.Format("deviceID = {0}. nodeID = {1}. propID = PM_INP_LOGIC. propVal = {2}", motInfo.ID, info.nodeID, value), rst, LogLevel.ERROR));
                            break;

                        case DevType.RT_Slave:
                            rst = RTEX.SafeNativeMethods.PmCfgSetMioProperty(motInfo.ID, info.nodeID, this.ID, RTEX.ConstantNativeMethods.PM_INP_LOGIC, value);
                            Log.Add(new LogInfo(axisName, "PmCfgSetMioProperty", string.Format("deviceID = {0}. nodeID = {1}. propID = PM_INP_LOGIC. propVal = {2}", motInfo.ID, info.nodeID, value), rst, LogLevel.ERROR));
                            break;
                    }

                    // A zero result commits the value to logic_INP. Types outside the switch also
                    // leave rst at 0, so they update the cache without touching hardware.
                    if (rst == 0)
                    {
                        this.logic_INP = value;
                    }
                }
                catch (Exception se)
                {
                    // The exception path leaves logic_INP as it was before the set.
                    Log.Add(new LogInfo(axisName, "MioState_Set(INP_LOGIC)", se));
                }
            }
        }

        /// <summary>
        /// Ltc에 대한 입력 단자 로직.
        /// </summary>
        public int LTC_Logic
        {
            // Refreshes and returns the latch input logic for PCI_Pulse, cEIP and the three slave
            // types. Other types return the cached logic_LTC without a device call.
            get
            {
                try
                {
                    int rst = 0;
                    // Taken before the native call so that a changed latch logic can be reported
                    // as "old → new".
                    logic_LTC_prv = logic_LTC;
                    switch (deviceType)
                    {
                        case DevType.PCI_Pulse:
                            // The ref argument is the same field named as this.logic_LTC, so the
                            // library updates the cache directly.
                            rst = CMM.SafeNativeMethods.cmmCfgGetMioProperty(this.ID, CMM.ConstantNativeMethods.cmLTC_LOGIC, ref this.logic_LTC);
                            if (logic_LTC_prv != logic_LTC)
                                Log.Add(new LogInfo(axisName, "cmmCfgGetMioProperty", string.Format("propID = cmLTC_LOGIC. propVal = {0} → {1}", logic_LTC_prv, logic_LTC), rst, LogLevel.SETUPCHANGE));
                            break;

                        case DevType.cEIP:
                            rst = cEIP.SafeNativeMethods.cemCfgMioProperty_Get(this.ID, cEIP.ConstantNativeMethods.cemLTC_LOGIC, ref logic_LTC);
                            // The log entry is written only when the board reports a value
                            // different from the one cached before this read.
                            if (logic_LTC_prv != logic_LTC)
                                Log.Add(new LogInfo(axisName, "cmmCfgGetMioProperty", string.Format("propID = cemLTC_LOGIC. propVal = {0} → {1}", logic_LTC_prv, logic_LTC), rst, LogLevel.SETUPCHANGE));
                            break;

                        case DevType.ML2_Slave:
                            rst = MLink2.SafeNativeMethods.PmCfgGetMioProperty(motInfo.ID, info.nodeID, this.ID, MLink2.ConstantNativeMethods.PM_LTC_LOGIC, ref this.logic_LTC);
                            if (logic_LTC_prv != logic_LTC)
                                Log.Add(new LogInfo(axisName, "PmCfgGetMioProperty", string.Format("deviceID = {0}. nodeID = {1}. propID = PM_LTC_LOGIC. propVal = {2} → {3}", motInfo.ID, info.nodeID, logic_LTC_prv, logic_LTC), rst, LogLevel.SETUPCHANGE));
                            break;

                        case DevType.ML3_Slave:
                            rst = MLink3.SafeNativeMethods.PmCfgGetMioProperty(motInfo.ID, info.nodeID, this.ID, MLink3.ConstantNativeMethods.PM_LTC_LOGIC, ref this.logic_LTC);
                            if (logic_LTC_prv != logic_LTC)
                                Log.Add(new LogInfo(axisName, "PmCfgGetMioProperty", string.Format("deviceID = {0}. nodeID = {1}. propID = PM_LTC_LOGIC. propVal = {2} → {3}", motInfo.ID, info.nodeID, logic_LTC_prv, logic_LTC), rst, LogLevel.SETUPCHANGE));
                            break;

                        case DevType.RT_Slave:
                            rst = RTEX.SafeNativeMethods.PmCfgGetMioProperty(motInfo.ID, info.nodeID, this.ID, RTEX.ConstantNativeMethods.PM_LTC_LOGIC, ref this.logic_LTC);
                            if (logic_LTC_prv != logic_LTC)
                                Log.Add(new LogInfo(axisName, "PmCfgGetMioProperty", string.Format("deviceID = {0}. nodeID = {1}. propID = PM_LTC_LOGIC. propVal = {2} → {3}", motInfo.ID, info.nodeID, logic_LTC_prv, logic_LTC), rst, LogLevel.SETUPCHANGE));
                            break;
                    }
                }
                catch (Exception se)
                {
                    // The exception is logged and suppressed, and the getter then returns whatever
                    // logic_LTC currently holds.
                    Log.Add(new LogInfo(axisName, "MioState_Get(Inp_Logic)", se));
                }
                // Returns the cached logic_LTC for every device type and outcome.
                return logic_LTC;
            }

            // Writes the latch logic through the library for the active deviceType. Every attempt
            // is logged with its result code before the cache is considered.
            set
            {
                try
                {
                    int rst = 0;
                    switch (deviceType)
                    {
                        case DevType.PCI_Pulse:
                            rst = CMM.SafeNativeMethods.cmmCfgSetMioProperty(this.ID, CMM.ConstantNativeMethods.cmLTC_LOGIC, value);
                            Log.Add(new LogInfo(axisName, "cmmCfgSetMioProperty", string.Format("propID = cmLTC_LOGIC. propVal = {0}", value), rst, LogLevel.ERROR));
                            break;

                        case DevType.cEIP:
                            rst = cEIP.SafeNativeMethods.cemCfgMioProperty_Set(this.ID, cEIP.ConstantNativeMethods.cemLTC_LOGIC, value);
                            Log.Add(new LogInfo(axisName, "cemCfgMioProperty_Set", string.Format("propID = LTC_LOGIC. propVal = {0}", value), rst, LogLevel.ERROR));
                            break;

                        case DevType.ML2_Slave:
                            // The slave variants identify the target by device ID, node ID and
                            // axis ID, as the getter does.
                            rst = MLink2.SafeNativeMethods.PmCfgSetMioProperty(motInfo.ID, info.nodeID, this.ID, MLink2.ConstantNativeMethods.PM_LTC_LOGIC, value);
                            Log.Add(new LogInfo(axisName, "PmCfgSetMioProperty", string.Format("deviceID = {0}. nodeID = {1}. propID = PM_LTC_LOGIC. propVal = {2}", motInfo.ID, info.nodeID, value), rst, LogLevel.ERROR));
                            break;

                        case DevType.ML3_Slave:
                            rst = MLink3.SafeNativeMethods.PmCfgSetMioProperty(motInfo.ID, info.nodeID, this.ID, MLink3.ConstantNativeMethods.PM_LTC_LOGIC, value);
                            Log.Add(new LogInfo(axisName, "PmCfgSetMioProperty", string.Format("deviceID = {0}. nodeID = {1}. propID = PM_LTC_LOGIC. propVal = {2}", motInfo.ID, info.nodeID, value), rst, LogLevel.ERROR));
                            break;

                        case DevType.RT_Slave:
                            rst = RTEX.SafeNativeMethods.PmCfgSetMioProperty(motInfo.ID, info.nodeID, this.ID, RTEX.ConstantNativeMethods.PM_LTC_LOGIC, value);
                            Log.Add(new LogInfo(axisName, "PmCfgSetMioProperty", string.Format("deviceID = {0}. nodeID = {1}. propID = PM_LTC_LOGIC. propVal = {2}", motInfo.ID, info.nodeID, value), rst, LogLevel.ERROR));
                            break;
                    }

                    // Only a zero result stores the value. A nonzero code from the library leaves
                    // logic_LTC at its old setting, so the getter keeps reporting the last
                    // accepted value.
                    if (rst == 0)
                    {
                        this.logic_LTC = value;
                    }
                }
                catch (Exception se)
                {
                    // Exceptions skip the cache update and are recorded under the LTC_LOGIC label
                    // instead of propagating.
                    Log.Add(new LogInfo(axisName, "MioState_Set(LTC_LOGIC)", se));
                }
            }
        }
        #endregion
    }
    #endregion

}
