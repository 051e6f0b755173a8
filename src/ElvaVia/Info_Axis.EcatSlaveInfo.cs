/*
 * Refreshes one axis's cached drive settings by reading CoE SDO objects from its EtherCAT slave,
 * one object at a time, into fields of the Info_Axis partial class. UpdateEcatSlaveInfo has an
 * event-handler signature. It reads nothing unless the axis held by Axes.Axis is an EtherCAT
 * slave, the device type is EtherCAT, connectState is nonzero and that axis carries this
 * instance's axisID. The servo type selects the read sequence: a longer float-based one for
 * ETS_MC02P, or a shorter integer-based one for every other type. A read that reports a
 * slave-connect error clears connectState and ends the pass, and later passes then return at once
 * until connectState is made nonzero again.
 */
using System;
using System.Windows.Forms;
using System.Threading;

using ElvaVia.EtherCAT;
using ElvaVia.EtherCAT.Slave;

namespace ElvaVia
{
    public partial class Info_Axis : IDisposable
    {
        #region Variables
        /// <summary>
        /// Identity and addressing record for one axis. In this file this.info.servoType picks the
        /// read sequence and this.info.physAddr addresses the slave, while isSlave and axisID are
        /// read from the Axes.Axis copy for gating.
        /// </summary>
        public class AInfo
        {
            public int axisIndex = -1;      // CONF.AXIS에 있는 Axis 순번
            public int axisID = -1;         // Layer에 상관없는 byte ID(ZalmeRex 유일) (CONF.AXIS의 ID) - Ether / Single 구분
            public int axisOffset = 0;
            /// <summary>
            /// Selects the switch branch in UpdateEcatSlaveInfo: ETS_MC02P gets the float reads,
            /// and any other value falls to the integer reads.
            /// </summary>
            public Item.ServoType servoType;
            /// <summary>
            /// Must be true on the Axes.Axis record, or UpdateEcatSlaveInfo returns without any SDO
            /// traffic.
            /// </summary>
            public bool isSlave = false;
            /// <summary>
            /// Passed as the slave address argument of every SDO read in UpdateEcatSlaveInfo.
            /// </summary>
            public UInt16 physAddr = 0;
            public int nodeID = 0;
        };
        #endregion
        /// <summary>
        /// Runs one refresh pass. Every read passes motInfo.ID, info.physAddr and
        /// AppState.isComptAccess and writes its status into the shared errorCode field, which is
        /// compared with Err.EtherCAT_Slave_Connect afterwards. The sender and e arguments are
        /// never used, so the method can also be called directly.
        /// </summary>
        public void UpdateEcatSlaveInfo(object sender, EventArgs e)
        {
            // Both conditions read Axes.Axis.info, not this.info, so the gate depends on whichever
            // axis Axes.Axis holds at call time.
            if (!Axes.Axis.info.isSlave || ZalmeRex.Device.DeviceType != DevType.EtherCAT)
                return;
            // A zero here stops any SDO traffic. Every slave-connect error below sets connectState
            // to 0, and nothing in this method sets it back.
            if (connectState == 0)
                return;

            // EtherCAT Slave인 축에 대해서만 수행한다.
            {
                // Only the instance whose axisID matches the Axes.Axis entry does any reads; other
                // instances leave without touching their fields.
                if (Axes.Axis.info.axisID == this.info.axisID)
                {
                    // Scratch buffers shared by successive reads; each read overwrites them before
                    // the value is copied into its field.
                    int readValue_Int32 = 0;
                    float readValue_Float = 0f;

                    switch (info.servoType)
                    {
                        case Item.ServoType.ETS_MC02P:
                            // Indexes in the 0x60xx range are shifted per channel by indexOnSlave
                            // * pdoEntryOffset, while the 0x2000 and 0x2001 objects below use
                            // pdoIndexOffset. With indexOnSlave 0 the base index is used as
                            // written; with indexOnSlave 2 it becomes the base plus twice the
                            // offset. Size 4 reads a four-byte value into the float buffer.
                            EtherCAT_ref.ecSlv_ReadCoeSdo_Float(this.motInfo.ID, info.physAddr, (ushort)(0x6081 + (indexOnSlave * pdoEntryOffset)), 0x00, AppState.isComptAccess, 4, ref readValue_Float, ref errorCode, LogLevel.ALL);
                            // The same check follows every read: on a slave-connect error the pass
                            // ends at once, and all fields later in the sequence keep their values
                            // from the previous pass.
                            if (errorCode == (int)Err.EtherCAT_Slave_Connect)
                            { connectState = 0; return; }
                            axisSpeed[0] = readValue_Float;
                            EtherCAT_ref.ecSlv_ReadCoeSdo_Float(this.motInfo.ID, info.physAddr, (ushort)(0x6083 + (indexOnSlave * pdoEntryOffset)), 0x00, AppState.isComptAccess, 4, ref readValue_Float, ref errorCode, LogLevel.ALL);
                            if (errorCode == (int)Err.EtherCAT_Slave_Connect)
                            { connectState = 0; return; }
                            axisSpeed[1] = readValue_Float;

                            EtherCAT_ref.ecSlv_ReadCoeSdo_Float(this.motInfo.ID, info.physAddr, (ushort)(0x6084 + (indexOnSlave * pdoEntryOffset)), 0x00, AppState.isComptAccess, 4, ref readValue_Float, ref errorCode, LogLevel.ALL);
                            if (errorCode == (int)Err.EtherCAT_Slave_Connect)
                            { connectState = 0; return; }
                            axisSpeed[2] = readValue_Float;
                            // This read uses the integer variant with size 2, so axisSpeedMode
                            // receives a two-byte value through the Int32 buffer.
                            EtherCAT_ref.ecSlv_ReadCoeSdo(this.motInfo.ID, info.physAddr, (ushort)(0x6086 + (indexOnSlave * pdoEntryOffset)), 0x00, AppState.isComptAccess, 2, ref readValue_Int32, ref errorCode, LogLevel.ALL);
                            axisSpeedMode = readValue_Int32;
                            if (errorCode == (int)Err.EtherCAT_Slave_Connect)
                            { connectState = 0; return; }
                            // Fills axisSpeed[4]. axisSpeed[3] is not written anywhere in this
                            // method.
                            EtherCAT_ref.ecSlv_ReadCoeSdo_Float(this.motInfo.ID, info.physAddr, (ushort)(0x607F + (indexOnSlave * pdoEntryOffset)), 0x00, AppState.isComptAccess, 4, ref readValue_Float, ref errorCode, LogLevel.SETUPCHANGE);
                            axisSpeed[4] = readValue_Float;
                            if (errorCode == (int)Err.EtherCAT_Slave_Connect)
                            { connectState = 0; return; }
                            // Thread.Sleep(0) gives the rest of the current time slice to other
                            // ready threads between reads without adding a fixed delay.
                            Thread.Sleep(0);
                            // Sub-indexes 1 and 2 of 0x2001 feed unitDistance and unitSpeed.
                            EtherCAT_ref.ecSlv_ReadCoeSdo_Float(this.motInfo.ID, info.physAddr, (ushort)(0x2001 + (indexOnSlave * pdoIndexOffset)), 0x01, AppState.isComptAccess, 4, ref readValue_Float, ref errorCode, LogLevel.SETUPCHANGE);
                            unitDistance = readValue_Float;
                            // The new value is compared with unitDistance_prv, which this method
                            // never assigns. The log entry is written before the error check, so
                            // the errorCode of a failed read can appear in it.
                            if (unitDistance_prv != unitDistance)
                                Log.Add(new LogInfo(axisName, "GetUnitDistance", string.Format("netID = {0}. physAddr : {1}. channel = {2}, unitDistance = {3} → {4}", motInfo.ID, info.physAddr, indexOnSlave, unitDistance_prv, unitDistance), errorCode, LogLevel.SETUPCHANGE));
                            if (errorCode == (int)Err.EtherCAT_Slave_Connect)
                            { connectState = 0; return; }

                            Thread.Sleep(0);
                            EtherCAT_ref.ecSlv_ReadCoeSdo_Float(this.motInfo.ID, info.physAddr, (ushort)(0x2001 + (indexOnSlave * pdoIndexOffset)), 0x02, AppState.isComptAccess, 4, ref readValue_Float, ref errorCode, LogLevel.SETUPCHANGE);
                            unitSpeed = readValue_Float;
                            if (unitSpeed_prv != unitSpeed)
                                Log.Add(new LogInfo(axisName, "GetUnitSpeed", string.Format("netID = {0}. physAddr : {1}. channel = {2}, unitSpeed : {3} → {4}", motInfo.ID, info.physAddr, indexOnSlave, unitSpeed_prv, unitSpeed), errorCode, LogLevel.SETUPCHANGE));
                            if (errorCode == (int)Err.EtherCAT_Slave_Connect)
                            { connectState = 0; return; }

                            Thread.Sleep(0);
                            // The one-byte 0x2000 entries are read straight into class fields
                            // rather than the scratch buffers. Sub-index 1 goes to logic_Alarm, 2
                            // to logic_NEL, 4 to logic_EZ, 3 to logic_ORG, 0x0A to
                            // softLimit_Enable, 7 to mode_Input, 9 to isReverse and 6 to
                            // mode_Output.
                            EtherCAT_ref.ecSlv_ReadCoeSdo(this.motInfo.ID, info.physAddr, (ushort)(0x2000 + (indexOnSlave * pdoIndexOffset)), 0x01, AppState.isComptAccess, 1, ref logic_Alarm, ref errorCode, LogLevel.SETUPCHANGE);
                            if (logic_Alarm_prv != logic_Alarm)
                                Log.Add(new LogInfo(axisName, "Alarm_Logic", string.Format("netID = {0}. physAddr : {1}. channel = {2}, Alarm_Logic = {3} → {4}", motInfo.ID, info.physAddr, indexOnSlave, logic_Alarm_prv, logic_Alarm), errorCode, LogLevel.SETUPCHANGE));
                            if (errorCode == (int)Err.EtherCAT_Slave_Connect)
                            { connectState = 0; return; }

                            Thread.Sleep(0);
                            EtherCAT_ref.ecSlv_ReadCoeSdo(this.motInfo.ID, info.physAddr, (ushort)(0x2000 + (indexOnSlave * pdoIndexOffset)), 0x02, AppState.isComptAccess, 1, ref logic_NEL, ref errorCode, LogLevel.SETUPCHANGE);
                            if (logic_NEL_prv != logic_NEL)
                                Log.Add(new LogInfo(axisName, "EL_Logic", string.Format("netID = {0}. physAddr : {1}. channel = {2}, EL_Logic = {3} → {4}", motInfo.ID, info.physAddr, indexOnSlave, logic_NEL_prv, logic_NEL), errorCode, LogLevel.SETUPCHANGE));
                            if (errorCode == (int)Err.EtherCAT_Slave_Connect)
                            { connectState = 0; return; }

                            Thread.Sleep(0);
                            EtherCAT_ref.ecSlv_ReadCoeSdo(this.motInfo.ID, info.physAddr, (ushort)(0x2000 + (indexOnSlave * pdoIndexOffset)), 0x04, AppState.isComptAccess, 1, ref logic_EZ, ref errorCode, LogLevel.SETUPCHANGE);
                            if (logic_EZ_prv != logic_EZ)
                                Log.Add(new LogInfo(axisName, "EZ_Logic", string.Format("netID = {0}. physAddr : {1}. channel = {2}, EZ_Logic = {3} → {4}", motInfo.ID, info.physAddr, indexOnSlave, logic_EZ_prv, logic_EZ), errorCode, LogLevel.SETUPCHANGE));
                            if (errorCode == (int)Err.EtherCAT_Slave_Connect)
                            { connectState = 0; return; }

                            Thread.Sleep(0);
                            // The sub-index 3 read comes after sub-index 4. Each read stands
                            // alone, so the order only decides which fields stay unrefreshed when
                            // a connect error ends the pass early.
                            EtherCAT_ref.ecSlv_ReadCoeSdo(this.motInfo.ID, info.physAddr, (ushort)(0x2000 + (indexOnSlave * pdoIndexOffset)), 0x03, AppState.isComptAccess, 1, ref logic_ORG, ref errorCode, LogLevel.SETUPCHANGE);
                            if (logic_ORG_prv != logic_ORG)
                                Log.Add(new LogInfo(axisName, "ecSlv_ReadCoeSdo", string.Format("netID = {0}. physAddr : {1}. channel = {2}, ORG_Logic = {3} → {4}", motInfo.ID, info.physAddr, indexOnSlave, logic_ORG_prv, logic_ORG), errorCode, LogLevel.SETUPCHANGE));
                            if (errorCode == (int)Err.EtherCAT_Slave_Connect)
                            { connectState = 0; return; }

                            Thread.Sleep(0);
                            EtherCAT_ref.ecSlv_ReadCoeSdo(this.motInfo.ID, info.physAddr, (ushort)(0x2000 + (indexOnSlave * pdoIndexOffset)), 0x0A, AppState.isComptAccess, 1, ref softLimit_Enable, ref errorCode, LogLevel.SETUPCHANGE);
                            // Keeps only the low 8 bits, so bits above the one-byte read take no
                            // part in the comparison or in later use; for example, 0x1234 would
                            // become 0x34.
                            softLimit_Enable &= 0xFF;
                            if (softLimit_Enable_prv != softLimit_Enable)
                                Log.Add(new LogInfo(axisName, "ecSlv_ReadCoeSdo", string.Format("netID = {0}. physAddr : {1}. channel = {2}, softLimit_Enable = {3} → {4}", motInfo.ID, info.physAddr, indexOnSlave, softLimit_Enable_prv, softLimit_Enable), errorCode, LogLevel.SETUPCHANGE));
                            if (errorCode == (int)Err.EtherCAT_Slave_Connect)
                            { connectState = 0; return; }

                            float val = 0f;
                            // The two soft limits come from 0x607D sub-indexes 1 and 2 through
                            // separate locals.
                            EtherCAT_ref.ecSlv_ReadCoeSdo_Float(this.motInfo.ID, info.physAddr, (ushort)(0x607D + (indexOnSlave * pdoEntryOffset)), 0x01, AppState.isComptAccess, 4, ref val, ref errorCode, LogLevel.SETUPCHANGE);
                            softLimit_N = val;
                            // The message also prints softLimit_P, which at this point still holds
                            // the value from the previous pass, because sub-index 2 is read next.
                            if (softLimit_N_prv != softLimit_N)
                                Log.Add(new LogInfo(axisName, "GetSoftLimit", string.Format("netID = {0}. info.physAddr = {1}. softLimitN = {2} → {3}, softLimitP = {4}", motInfo.ID, info.physAddr, softLimit_N_prv, softLimit_N, softLimit_P), errorCode, LogLevel.SETUPCHANGE));
                            if (errorCode == (int)Err.EtherCAT_Slave_Connect)
                            { connectState = 0; return; }

                            Thread.Sleep(0);
                            float val1 = 0f;
                            EtherCAT_ref.ecSlv_ReadCoeSdo_Float(this.motInfo.ID, info.physAddr, (ushort)(0x607D + (indexOnSlave * pdoEntryOffset)), 0x02, AppState.isComptAccess, 4, ref val1, ref errorCode, LogLevel.SETUPCHANGE);
                            softLimit_P = val1;
                            if (softLimit_P_prv != softLimit_P)
                                Log.Add(new LogInfo(axisName, "GetSoftLimit", string.Format("netID = {0}. info.physAddr = {1}. indexOnSlave : {2}. softLimitN = {3}, softLimitP = {4} → {5}", motInfo.ID, info.physAddr, indexOnSlave, softLimit_N, softLimit_P_prv, softLimit_P), errorCode, LogLevel.SETUPCHANGE));
                            if (errorCode == (int)Err.EtherCAT_Slave_Connect)
                            { connectState = 0; return; }

                            Thread.Sleep(0);
                            // Sub-indexes 1 and 2 of 0x6099 fill axisHomeWorkSpeed[0] and [1], and
                            // changes to them are not logged.
                            EtherCAT_ref.ecSlv_ReadCoeSdo_Float(this.motInfo.ID, info.physAddr, (ushort)(0x6099 + (indexOnSlave * pdoEntryOffset)), 0x01, AppState.isComptAccess, 4, ref readValue_Float, ref errorCode, LogLevel.SETUPCHANGE);
                            axisHomeWorkSpeed[0] = readValue_Float;
                            if (errorCode == (int)Err.EtherCAT_Slave_Connect)
                            { connectState = 0; return; }

                            Thread.Sleep(0);
                            EtherCAT_ref.ecSlv_ReadCoeSdo_Float(this.motInfo.ID, info.physAddr, (ushort)(0x6099 + (indexOnSlave * pdoEntryOffset)), 0x02, AppState.isComptAccess, 4, ref readValue_Float, ref errorCode, LogLevel.SETUPCHANGE);
                            axisHomeWorkSpeed[1] = readValue_Float;
                            if (errorCode == (int)Err.EtherCAT_Slave_Connect)
                            { connectState = 0; return; }

                            Thread.Sleep(0);
                            // One 0x609A value is stored as both axisHomeAccSpeed[0] and
                            // axisHomeDecSpeed[0], so after this branch the two are equal.
                            EtherCAT_ref.ecSlv_ReadCoeSdo_Float(this.motInfo.ID, info.physAddr, (ushort)(0x609A + (indexOnSlave * pdoEntryOffset)), 0x00, AppState.isComptAccess, 4, ref readValue_Float, ref errorCode, LogLevel.SETUPCHANGE);
                            axisHomeAccSpeed[0] = readValue_Float;
                            axisHomeDecSpeed[0] = readValue_Float;
                            if (errorCode == (int)Err.EtherCAT_Slave_Connect)
                            { connectState = 0; return; }

                            Thread.Sleep(0);
                            // This read and the next two pass LogLevel.NONE to the read call, but
                            // a changed value is still logged at SETUPCHANGE through Log.Add.
                            EtherCAT_ref.ecSlv_ReadCoeSdo(this.motInfo.ID, info.physAddr, (ushort)(0x2000 + (indexOnSlave * pdoIndexOffset)), 0x07, AppState.isComptAccess, 1, ref mode_Input, ref errorCode, LogLevel.NONE);
                            if (mode_Input_prv != mode_Input)
                                Log.Add(new LogInfo(axisName, "ecSlv_ReadCoeSdo", string.Format("netID = {0}. physAddr : {1}. channel = {2}. inMode = {3} → {4}", motInfo.ID, info.physAddr, indexOnSlave, mode_Input_prv, mode_Input), errorCode, LogLevel.SETUPCHANGE));
                            if (errorCode == (int)Err.EtherCAT_Slave_Connect)
                            { connectState = 0; return; }

                            Thread.Sleep(0);
                            EtherCAT_ref.ecSlv_ReadCoeSdo(this.motInfo.ID, info.physAddr, (ushort)(0x2000 + (indexOnSlave * pdoIndexOffset)), 0x09, AppState.isComptAccess, 1, ref isReverse, ref errorCode, LogLevel.NONE);
                            if (isReverse_prv != isReverse)
                                Log.Add(new LogInfo(axisName, "ecSlv_ReadCoeSdo", string.Format("netID = {0}. physAddr : {1}. channel = {2}, isReverse = {3} → {4}", motInfo.ID, info.physAddr, indexOnSlave, isReverse_prv, isReverse), errorCode, LogLevel.SETUPCHANGE));
                            if (errorCode == (int)Err.EtherCAT_Slave_Connect)
                            { connectState = 0; return; }

                            Thread.Sleep(0);
                            EtherCAT_ref.ecSlv_ReadCoeSdo(this.motInfo.ID, info.physAddr, (ushort)(0x2000 + (indexOnSlave * pdoIndexOffset)), 0x06, AppState.isComptAccess, 1, ref mode_Output, ref errorCode, LogLevel.NONE);
                            if (mode_Output_prv != mode_Output)
                                Log.Add(new LogInfo(axisName, "ecSlv_ReadCoeSdo", string.Format("netID = {0}. physAddr : {1}. channel = {2}, outMode = {3} → {4}", motInfo.ID, info.physAddr, indexOnSlave, mode_Output_prv, mode_Output), errorCode, LogLevel.SETUPCHANGE));
                            if (errorCode == (int)Err.EtherCAT_Slave_Connect)
                            { connectState = 0; return; }

                            Thread.Sleep(0);
                            // 0x6098 is read with size 1 into the integer field home_Mode. The
                            // integer branch reads it the same way.
                            EtherCAT_ref.ecSlv_ReadCoeSdo(this.motInfo.ID, info.physAddr, (ushort)(0x6098 + (indexOnSlave * pdoEntryOffset)), 0x00, AppState.isComptAccess, 1, ref home_Mode, ref errorCode, LogLevel.SETUPCHANGE);
                            if (home_Mode_prv != home_Mode)
                                Log.Add(new LogInfo(axisName, "ecSlv_ReadCoeSdo", string.Format("netID = {0}. physAddr : {1}. channel = {2}, home_Mode = {3} → {4}", motInfo.ID, info.physAddr, indexOnSlave, home_Mode_prv, home_Mode), errorCode, LogLevel.SETUPCHANGE));
                            if (errorCode == (int)Err.EtherCAT_Slave_Connect)
                            { connectState = 0; return; }

                            Thread.Sleep(0);
                            EtherCAT_ref.ecSlv_ReadCoeSdo_Float(this.motInfo.ID, info.physAddr, (ushort)(0x607C + (indexOnSlave * pdoEntryOffset)), 0x00, AppState.isComptAccess, 4, ref readValue_Float, ref errorCode, LogLevel.SETUPCHANGE);
                            // The float is widened to double before it is compared with
                            // home_Offset_prv.
                            home_Offset = (double)readValue_Float;
                            if (home_Offset_prv != home_Offset)
                                Log.Add(new LogInfo(axisName, "ecSlv_ReadCoeSdo", string.Format("netID = {0}. physAddr : {1}. channel = {2}, home_Offset = {3} → {4}", motInfo.ID, info.physAddr, indexOnSlave, home_Offset_prv, home_Offset), errorCode, LogLevel.SETUPCHANGE));
                            if (errorCode == (int)Err.EtherCAT_Slave_Connect)
                            { connectState = 0; return; }
                            // Reaching this point means no read in the branch reported a
                            // slave-connect error, so connectState keeps its nonzero value.
                            break;
                        // Every read here goes through the integer variant and the Int32 buffer.
                        // The 0x6086, 0x607F, 0x2000, 0x2001 and 0x607C objects are skipped, so
                        // axisSpeedMode, axisSpeed[4], the unit, logic and mode fields and
                        // home_Offset keep whatever they last held.
                        default:
                            readValue_Int32 = 0;
                            EtherCAT_ref.ecSlv_ReadCoeSdo(this.motInfo.ID, info.physAddr, (ushort)(0x6081 + (indexOnSlave * pdoEntryOffset)), 0x00, AppState.isComptAccess, 4, ref readValue_Int32, ref errorCode, LogLevel.ALL);
                            if (errorCode == (int)Err.EtherCAT_Slave_Connect)
                            { connectState = 0; return; }
                            // The integer results go into the same fields that the ETS_MC02P
                            // branch fills with floats.
                            axisSpeed[0] = readValue_Int32;
                            EtherCAT_ref.ecSlv_ReadCoeSdo(this.motInfo.ID, info.physAddr, (ushort)(0x6083 + (indexOnSlave * pdoEntryOffset)), 0x00, AppState.isComptAccess, 4, ref readValue_Int32, ref errorCode, LogLevel.ALL);
                            if (errorCode == (int)Err.EtherCAT_Slave_Connect)
                            { connectState = 0; return; }
                            axisSpeed[1] = readValue_Int32;
                            EtherCAT_ref.ecSlv_ReadCoeSdo(this.motInfo.ID, info.physAddr, (ushort)(0x6084 + (indexOnSlave * pdoEntryOffset)), 0x00, AppState.isComptAccess, 4, ref readValue_Int32, ref errorCode, LogLevel.ALL);
                            if (errorCode == (int)Err.EtherCAT_Slave_Connect)
                            { connectState = 0; return; }
                            axisSpeed[2] = readValue_Int32;

                            // The soft limits share the Int32 buffer here, unlike the separate
                            // float locals used in the other branch.
                            EtherCAT_ref.ecSlv_ReadCoeSdo(this.motInfo.ID, info.physAddr, (ushort)(0x607D + (indexOnSlave * pdoEntryOffset)), 0x01, AppState.isComptAccess, 4, ref readValue_Int32, ref errorCode, LogLevel.SETUPCHANGE);
                            softLimit_N = readValue_Int32;
                            // As in the float branch, softLimit_P in this message is still the
                            // previous pass's value.
                            if (softLimit_N_prv != softLimit_N)
                                Log.Add(new LogInfo(axisName, "GetSoftLimit", string.Format("netID = {0}. info.physAddr = {1}. softLimitN = {2} → {3}, softLimitP = {4}", motInfo.ID, info.physAddr, softLimit_N_prv, softLimit_N, softLimit_P), errorCode, LogLevel.SETUPCHANGE));
                            if (errorCode == (int)Err.EtherCAT_Slave_Connect)
                            { connectState = 0; return; }

                            Thread.Sleep(0);
                            EtherCAT_ref.ecSlv_ReadCoeSdo(this.motInfo.ID, info.physAddr, (ushort)(0x607D + (indexOnSlave * pdoEntryOffset)), 0x02, AppState.isComptAccess, 4, ref readValue_Int32, ref errorCode, LogLevel.SETUPCHANGE);
                            softLimit_P = readValue_Int32;
                            if (softLimit_P_prv != softLimit_P)
                                Log.Add(new LogInfo(axisName, "GetSoftLimit", string.Format("netID = {0}. info.physAddr = {1}. indexOnSlave : {2}. softLimitN = {3}, softLimitP = {4} → {5}", motInfo.ID, info.physAddr, indexOnSlave, softLimit_N, softLimit_P_prv, softLimit_P), errorCode, LogLevel.SETUPCHANGE));
                            if (errorCode == (int)Err.EtherCAT_Slave_Connect)
                            { connectState = 0; return; }

                            Thread.Sleep(0);
                            // Sub-indexes 1 and 2 of 0x6099 fill axisHomeWorkSpeed[0] and [1],
                            // again without change logging.
                            EtherCAT_ref.ecSlv_ReadCoeSdo(this.motInfo.ID, info.physAddr, (ushort)(0x6099 + (indexOnSlave * pdoEntryOffset)), 0x01, AppState.isComptAccess, 4, ref readValue_Int32, ref errorCode, LogLevel.SETUPCHANGE);
                            axisHomeWorkSpeed[0] = readValue_Int32;
                            if (errorCode == (int)Err.EtherCAT_Slave_Connect)
                            { connectState = 0; return; }

                            Thread.Sleep(0);
                            EtherCAT_ref.ecSlv_ReadCoeSdo(this.motInfo.ID, info.physAddr, (ushort)(0x6099 + (indexOnSlave * pdoEntryOffset)), 0x02, AppState.isComptAccess, 4, ref readValue_Int32, ref errorCode, LogLevel.SETUPCHANGE);
                            axisHomeWorkSpeed[1] = readValue_Int32;
                            if (errorCode == (int)Err.EtherCAT_Slave_Connect)
                            { connectState = 0; return; }

                            Thread.Sleep(0);
                            EtherCAT_ref.ecSlv_ReadCoeSdo(this.motInfo.ID, info.physAddr, (ushort)(0x609A + (indexOnSlave * pdoEntryOffset)), 0x00, AppState.isComptAccess, 4, ref readValue_Int32, ref errorCode, LogLevel.SETUPCHANGE);
                            // Only axisHomeAccSpeed[0] is set in this branch; axisHomeDecSpeed[0]
                            // is left unchanged.
                            axisHomeAccSpeed[0] = readValue_Int32;
                            if (errorCode == (int)Err.EtherCAT_Slave_Connect)
                            { connectState = 0; return; }

                            Thread.Sleep(0);
                            // The last read of the integer branch, a one-byte read into home_Mode.
                            EtherCAT_ref.ecSlv_ReadCoeSdo(this.motInfo.ID, info.physAddr, (ushort)(0x6098 + (indexOnSlave * pdoEntryOffset)), 0x00, AppState.isComptAccess, 1, ref home_Mode, ref errorCode, LogLevel.SETUPCHANGE);
                            if (home_Mode_prv != home_Mode)
                                Log.Add(new LogInfo(axisName, "ecSlv_ReadCoeSdo", string.Format("netID = {0}. physAddr : {1}. channel = {2}, home_Mode = {3} → {4}", motInfo.ID, info.physAddr, indexOnSlave, home_Mode_prv, home_Mode), errorCode, LogLevel.SETUPCHANGE));
                            if (errorCode == (int)Err.EtherCAT_Slave_Connect)
                            { connectState = 0; return; }
                            // As in the other branch, reaching this point leaves connectState
                            // unchanged.
                            break;
                    }
                }
            }
        }
    }
}
