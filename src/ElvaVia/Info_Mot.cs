/*
 * Holds the axes of one detected motion device and forwards motion, emergency, reset, firmware and
 * parameter commands for it. The constructor switches on the device type to fill axisList with
 * Info_Axis objects, to record each axis ID in axisToIndex, to set one bit per axis in
 * MonitorAxis.prvAxisMask, and to size posItem and mioItem. Most later methods pass
 * devInfo.DeviceIndex, ID or nodeID to ZalmeRex or to a per-network native class, and leave the
 * result in the shared errorCode field. The IxSd properties cache EtherCAT settings for the map
 * chosen by IxSdMapIndex, which must be set first.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Text;
using System.Linq;

using ElvaVia.cEIP;
using ElvaVia.EtherCAT;
using ElvaVia.RTEX;
using ElvaVia.MLink2;
using ElvaVia.SSCNET3;
using ElvaVia.CMM;
using static ElvaVia.Item;

namespace ElvaVia
{
    /// <summary>
    /// 장치가 인식된 뒤에 가진 Axis 정보들로 채워진다.<br/>
    /// cEIP의 경우 Axis의 수는 Node ID와 같다.
    /// </summary>
    public class Info_Mot
    {



        #region 속성

        /// <summary>
        /// Owning device record. The constructor reads its DeviceType right away, so a null info
        /// fails at construction. Nearly every other member reads ID, DeviceIndex or Name from it.
        /// </summary>
        public Info_Dev devInfo;
        /// <summary>
        /// 최초 Control Object에 이름을 넣어주는 장소
        /// </summary>
        private string name;
        /// <summary>
        /// RTEX & cEIP : node ID를 말함.<br/>
        /// CMM 계열 : Axis Number를 말함<br/>
        /// EtherCAT : 가상의 Node ID를 말함.
        /// </summary>
        private int nodeID;

        /// <summary>
        /// Per-device monitor state. The constructor sets its axisCount and adds one bit per
        /// created axis to its prvAxisMask.
        /// </summary>
        public MonitorAxis MonitorAxis;
        /// <summary>
        /// Interpolation map holder behind IxMapIndex. IxGetSpeedPattern reads its ixIndex directly
        /// rather than going through the property.
        /// </summary>
        public IxIndex _IxIndex;

        /// <summary>
        /// Device의 축 수
        /// </summary>
        private int axisCount = 0;
        /// <summary>
        /// RTEX : slave ID - 1 <br />
        /// cEIP : PhysAddr <br />
        /// EtherCAT : Sync Manager 3<br />
        /// CMM 계열 : Axis Number
        /// </summary>
        private readonly int axisOffset = 0;

        /// <summary>
        /// rtex, cm, cem
        /// </summary>
        internal readonly int motionID = 0;
        /// <summary>
        /// Interpolation : 보간(補間) <br />
        /// 보간이란 값과 범위가 알려진 함수에 근거해 그 범위 안의 값을 추측해서 계산하는 방법이다.
        /// </summary>
        public int isIxAppVectorSpeed = 0;
        /// <summary>
        /// Five master-speed values for interpolation. After the switch, the constructor sets all
        /// five to 100.0 for non-EtherCAT devices. For EtherCAT it sets them to 100000, 1000000,
        /// 1000000, 0 and 0.
        /// </summary>
        public double[] ixAppMasterSpeed = new double[5];
        /// <summary>
        /// Five vector-speed values. Unlike the master speeds, the constructor fills them the same
        /// way for every device type: 100000, 1000000, 1000000, 0 and 0.
        /// </summary>
        public double[] ixAppVectorSpeed = new double[5];

        /// <summary>
        /// isIxVectorSpeed, ixSpeedMode and ixSpeed[0..4] form one speed pattern of seven values.
        /// IxGetSpeedPattern overwrites all seven from the device, and IxSetSpeedPattern sends all
        /// seven back, so edit them between those two calls.
        /// </summary>
        public int isIxVectorSpeed = 0;
        public int ixSpeedMode = 2;
        public double[] ixSpeed = new double[5];

        /// <summary>
        /// Passed by ref to GnGetEmergency on every Emergency read, and by value to GnSetEmergency
        /// on every write. A read therefore refreshes the value that the next write will send.
        /// </summary>
        public int isDecelStop;
        public int ixAppMasterSpeedMode;
        public int ixAppVectorSpeedMode;

        /// <summary>
        /// lmIndex is the list index used by LmxStart, LmxEnd, LmBeginList, LmEndList and LmStart.
        /// lmAxisMask is sent only by LmBeginList.
        /// </summary>
        public int lmIndex = 0;
        public int lmAxisMask = 0;

        public int mxAxesCount = 0;
        public int ixAxesCount = 0;

        /// <summary>
        /// Shared result slot. Most native and ZalmeRex calls write their code here, by ref or by
        /// assignment, so it holds the latest result. A method that meets an unhandled device type,
        /// or whose call throws, returns whatever value the slot already had.
        /// </summary>
        public int errorCode;

        /// <summary>
        /// Bit sets sized per device type in the constructor. Each starts from the 32 bits of a
        /// single int and is then cut or padded by setting Length. Device types whose case does not
        /// assign them, such as RT_Slave, ML2_Slave and ML3_Slave, leave both null.
        /// </summary>
        public BitArray posItem;
        public BitArray mioItem;

        /// <summary>
        /// Scratch builders shared by GetAxisList and GetAxisDistList. Each call clears both
        /// builders before appending, so their text reflects only the latest call.
        /// </summary>
        StringBuilder mxAxesList = new StringBuilder();
        StringBuilder mxDistList = new StringBuilder();

        #region IxSd
        /// <summary>
        /// Cached IxSd settings for the map at ixSdMapIndex. Getters refresh them from EtherCAT
        /// devices, and setters store a new value only when errorCode is 0 after the write.
        /// </summary>
        bool ixSdEnable = false;
        int ixSdChannel = 0;
        int ixSdMapIndex = 0;
        bool ixSdInvertLogic = false;
        uint ixSdlogicBitAddr = 0;
        int ixSdFilterCount = 0;
        double ixSdSpeed = 0;
        bool ixSdLatchMode = false;
        int ixSdOffsetType = 0;
        double ixSdOffset = 0;
        int ixSdOffsetAxis = 0;

        /// <summary>
        /// Copies of the cached values, taken at the start of each IxSd getter. Comparing them with
        /// the refreshed value decides whether the getter writes a log entry.
        /// </summary>
        bool ixSdEnable_f = false;
        int ixSdChannel_f = 0;
        bool ixSdInvertLogic_f = false;
        int ixSdFilterCount_f = 0;
        double ixSdSpeed_f = 0;
        bool ixSdLatchMode_f = false;
        int ixSdOffsetType_f = 0;
        double ixSdOffset_f = 0;
        int ixSdOffsetAxis_f = 0;
        #endregion

        /// <summary>
        /// Axes of this device in creation order. In most cases axisToIndex maps an axis ID to a
        /// position in this list; the PCI_Pulse_ALL case stores the ID itself as the value.
        /// </summary>
        public List<Info_Axis> axisList = new List<Info_Axis>();
        /// <summary>
        /// Maps an axis ID to its axisList position. Dictionary.Add throws ArgumentException on a
        /// repeated key. The EtherCAT paths check ContainsKey first, while the other paths rely on
        /// the IDs being distinct.
        /// </summary>
        public Dictionary<int, int> axisToIndex = new Dictionary<int, int>();
        /// <summary>
        /// Device ID of the owning Info_Dev. The EtherCAT, firmware, parameter and IxSd calls send
        /// this ID, while the ZalmeRex calls send devInfo.DeviceIndex instead.
        /// </summary>
        public int ID { get { return this.devInfo.ID; } }
        /// <summary>
        /// Returns the counter set in the constructor. The EtherCAT fallback path recomputes it,
        /// but the RTEX-family path leaves it at the constructor argument even though it builds
        /// axisList from the device mask.
        /// </summary>
        public int AxisCount { get { return axisCount; } }
        public int AxisOffset { get { return axisOffset; } }
        public string Name { get { return name; } }

        /// <summary>
        /// Last emergency state written or read through the Emergency property.
        /// </summary>
        private bool deviceEmergency;
        /// <summary>
        /// 있으면 {}에 [index]가 바로붙기 때문에 못쓴다.
        /// </summary>
        /// <param name="index">0부터 시작</param>
        /// <returns></returns>
        public Info_Axis this[int index]
        {
            // Looks up an axis by list position, not by axis ID; use axisToIndex to turn an ID
            // into a position. Any index below 0, or at or past axisList.Count, throws
            // ArgumentException.
            get
            {
                if (index < 0 || index >= axisList.Count)
                {
                    if (ZalmeRex.isDevNumberChanging)
                    {
                        throw new System.ArgumentException();
                    }
                    throw new System.ArgumentException();
                }
                return axisList[index];
            }
        }

        /// <summary>
        /// Based on the axisCount counter rather than on axisList.Count. For the RTEX family it
        /// therefore reflects the constructor argument.
        /// </summary>
        public bool HasAxis { get { return axisCount > 0; } }

        /// <summary>
        /// The setter does nothing when the value is unchanged. Otherwise it stores the index in
        /// _IxIndex and then calls _IxIndex.Change with the same value.
        /// </summary>
        public int IxMapIndex
        {
            get { return _IxIndex.ixIndex; }
            set
            {
                if (_IxIndex.ixIndex == value) return;
                _IxIndex.ixIndex = value;
                if (_IxIndex != null) _IxIndex.Change(value);
            }
        }
        #endregion



        /// <summary>
        /// Builds the axis table for one device. Most device types take axisCount and axisOffset as
        /// given. The RTEX family, EtherCAT and PCI_Pulse_ALL instead derive their axes from the
        /// device, its network configuration or other devices. Several cases query hardware, so
        /// construct only after the device and its network are up.
        /// </summary>
        public Info_Mot(Info_Dev info, int axisCount, int axisOffset = 0, string name = "", int nodeID = 0)
        {
            #region 변수
            this.devInfo = info;
            this.axisCount = axisCount;
            // axisOffset is readonly, so this is its only assignment. The RTEX-family and EtherCAT
            // cases do not use it.
            this.axisOffset = axisOffset;
            this.name = name;
            // The switch replaces this nodeID for cEIP (with the device ID) and for the CM/CEM
            // family (with motionID). Other types keep the argument. The Mx* methods send this
            // field.
            this.nodeID = nodeID;
            #endregion
            // Each instance gets its own MonitorAxis and IxIndex objects. MonitorAxis.axisCount
            // keeps the constructor argument even when a later case finds a different number of
            // axes.
            MonitorAxis = new MonitorAxis();
            this._IxIndex = new IxIndex();
            MonitorAxis.axisCount = axisCount;

            // Receives the device's axis map mask in the RTEX-family case. The other cases do not
            // use it.
            int prvAxisMask = 0;
            // One SlaveInfo buffer serves every node queried in the RTEX-family loop. Each
            // GnGetNodeInfo call overwrites it.
            NEMO_Def.SafeNativeMethods.SlaveInfo slaveInfo = new NEMO_Def.SafeNativeMethods.SlaveInfo();

            // 6 축 보완을 위한 코드 (ref. Info_Dev.AxisMapMask)
            if (this.axisCount == 0 && Axes.emptyAxis == null)
                Axes.emptyAxis = new Info_Axis(this, new Info_Axis.AInfo());

            // Each case fills axisList, axisToIndex and MonitorAxis.prvAxisMask. Device types
            // without a case get no axes and keep posItem and mioItem null.
            switch (devInfo.DeviceType)
            {
                #region Rtex, Cm01, Cm02, Cem01p
                case DevType.cEIP:
                    // For cEIP the node ID is taken from the device ID.
                    this.nodeID = info.ID;

                    // Axis IDs run consecutively from axisOffset. With axisOffset 4 and axisCount
                    // 2, the axes get IDs 4 and 5 at list positions 0 and 1.
                    for (int i = 0; i < this.axisCount; ++i)
                    {
                        this.axisList.Add(new Info_Axis(this, new Info_Axis.AInfo() { axisIndex = i, axisID = i + this.axisOffset, axisOffset = this.axisOffset }));
                        // Addition binds tighter than shift in C#, so this is 1 << (i +
                        // axisOffset). In the example above it adds 16 and then 32, giving a mask
                        // of 48. Adding here gives the same result as OR-ing only because each bit
                        // is set once.
                        MonitorAxis.prvAxisMask += 1 << i + axisOffset;
                        axisToIndex.Add(i + axisOffset, i);



                        // cEIP관련. 특정 변위 이하의 위치 정보가 변경되지 않으면 Actual Speed를 0으로 일괄 클리어 한다.
                        errorCode = cEIP.SafeNativeMethods.cemCfgActSpdCheck_Set(i + axisOffset, 1,50);
                        // Logged for every axis with the returned code. This case applies the
                        // speed-check setting per axis ID, while the PCI_Pulse case applies it
                        // once for the whole device.
                        Log.Add(new LogInfo((object)name, "cemCfgActSpdCheck_Set", string.Format("isEnable = 1. interval = 50"), errorCode, LogLevel.ERROR));
                    }
                    // The BitArray starts with the 32 bits of the given int. Setting Length to 6
                    // keeps only the lowest six of them.
                    posItem = new BitArray(new int[] { 51 });
                    posItem.Length = 6;
                    mioItem = new BitArray(new int[] { 543 });
                    // One bit per MioState member. A shorter Length drops the high bits of the
                    // starting int, and a longer one pads with false.
                    mioItem.Length = Enum.GetNames(typeof(cEIP.SafeNativeMethods.MioState)).Length;
                    break;

                case DevType.CM01:
                case DevType.CM02:
                case DevType.CEM01:
                case DevType.CEM01P:
                    // motionID is a readonly field initialised to 0 and not assigned in this
                    // constructor. The CM/CEM family therefore ends up with nodeID 0, and each
                    // Info_Axis receives that value too.
                    this.nodeID = motionID;

                    for (int i = 0; i < this.axisCount; ++i)
                    {
                        // Uses the same consecutive ID scheme as cEIP, and also stores the node ID
                        // in each axis's info.
                        this.axisList.Add(new Info_Axis(this, new Info_Axis.AInfo() { axisIndex = i, nodeID = this.nodeID, axisID = i + this.axisOffset, axisOffset = this.axisOffset }));
                        MonitorAxis.prvAxisMask += 1 << i + axisOffset;
                        axisToIndex.Add(i + axisOffset, i);
                    }
                    posItem = new BitArray(new int[] { 51 });
                    posItem.Length = 6;
                    mioItem = new BitArray(new int[] { 543 });
                    // This family also sizes mioItem from the cEIP MioState enum, just as the cEIP
                    // case does.
                    mioItem.Length = Enum.GetNames(typeof(cEIP.SafeNativeMethods.MioState)).Length;
                    break;

                case DevType.PCI_Pulse:
                    // Applied once for the whole device before the axes are built, with enable 1
                    // and interval 50, as the log text shows.
                    errorCode = CMM.SafeNativeMethods.cmmCfgSetActSpdCheck(1, 50);
                    Log.Add(new LogInfo((object)name, "cmmCfgSetActSpdCheck", string.Format("isEnable = 1. interval = 50"), errorCode, LogLevel.ERROR));

                    for (int i = 0; i < this.axisCount; ++i)
                    {
                        this.axisList.Add(new Info_Axis(this, new Info_Axis.AInfo() { axisIndex = i, axisID = i + this.axisOffset, axisOffset = this.axisOffset }));
                        MonitorAxis.prvAxisMask += 1 << i + axisOffset;
                        axisToIndex.Add(i + axisOffset, i);
                    }
                    posItem = new BitArray(new int[] { 51 });
                    posItem.Length = 6;
                    // Starts from a different int than the cEIP and CM cases, and is sized from
                    // the CMM _TCmMioState enum.
                    mioItem = new BitArray(new int[] { 8223 });
                    mioItem.Length = Enum.GetNames(typeof(CMM.SafeNativeMethods._TCmMioState)).Length;
                    break;
                #endregion

                #region SGDV, ADL3000
                // 콤보박스용
                case DevType.RTEX:
                // The RTEX, MLink2, MLink3 and SSCNET3 cases discover their axes from the device's
                // axis map mask. They ignore the axisCount and axisOffset arguments.
                case DevType.MLink2:
                case DevType.MLink3:
                case DevType.SSCNET3:
                    // axisMapMask를 먼저 얻어서 axis 수를 구할까도 생각했으나
                    // 이 함수는 네트워크를 먼저 구해야 부른다는 점에서 빼기로 결정
                    // (subAxis count를 위한 값이다.)
                    // 그래서 반복의 조건대신 while로 반복을 이어갈 수 있도록 해놨다.

                    // RTEX 만 콤보박스에 아이템을 추가해주기 위한 코드
                    bool isRtex = GnGetAxisMapMask(ref prvAxisMask);

                    // Walks bit positions upward and stops once the running mask reaches the
                    // device mask, so it needs no axis count. Example with a running mask of 0 and
                    // a device mask of 11 (bits 0, 1 and 3): bit 0 gives 1, bit 1 gives 3, bit 2
                    // is skipped, and bit 3 gives 11, which ends the loop after three axes.
                    for (int i = 0; MonitorAxis.prvAxisMask < prvAxisMask; ++i)
                    {
                        // A clear bit means there is no node at that position. For a set bit, i
                        // serves as both the node ID and the axis ID.
                        if ((prvAxisMask >> i & 1) == 0) continue;

                        MonitorAxis.prvAxisMask += 1 << i;
                        // The return value is not checked. Only slaveInfo.nSlaveType is used
                        // afterwards, and only when isRtex is true.
                        GnGetNodeInfo(i, ref slaveInfo);

                        // The key is added before the filter below, so it is recorded even for a
                        // node that gets no Info_Axis. In that case it holds the position that the
                        // next added axis will take.
                        axisToIndex.Add(i, this.axisList.Count);
                        // When GnGetAxisMapMask returned false, every set bit gets an axis. When
                        // it returned true, only nodes whose slave type is 0 or 65535 get one.
                        if (!isRtex)
                        {
                            // servoType is the device type cast to ServoType. axisIndex is the
                            // current list length, so positions stay contiguous even when nodes
                            // are skipped.
                            this.axisList.Add(new Info_Axis(this, new Info_Axis.AInfo() { axisIndex = this.axisList.Count, axisID = i, servoType = (Item.ServoType)devInfo.DeviceType }));
                        }
                        else
                        {
                            if (slaveInfo.nSlaveType == 0 || slaveInfo.nSlaveType == 65535)
                                this.axisList.Add(new Info_Axis(this, new Info_Axis.AInfo() { axisIndex = this.axisList.Count, axisID = i, servoType = (Item.ServoType)devInfo.DeviceType }));
                        }
                    }
                    // Starts from another int and keeps seven bits. mioItem is sized from the NEMO
                    // IoST_S enum.
                    posItem = new BitArray(new int[] { 115 });
                    posItem.Length = 7;
                    mioItem = new BitArray(new int[] { 1905 });
                    mioItem.Length = Enum.GetNames(typeof(NEMO_Def.SafeNativeMethods.IoST_S)).Length;
                    break;

                // 슬레이브 노드의 축 모듈 (slave node axis module: Pm* functions with nodeID)
                case DevType.RT_Slave:
                case DevType.ML2_Slave:
                case DevType.ML3_Slave:
                    // Slave-node modules use the given count and offset like cEIP and store the
                    // constructor's nodeID in each axis. This case sets no posItem or mioItem.
                    for (int i = 0; i < this.axisCount; ++i)
                    {
                        this.axisList.Add(new Info_Axis(this, new Info_Axis.AInfo() { axisIndex = i, nodeID = this.nodeID, axisID = i + this.axisOffset, axisOffset = this.axisOffset }));
                        MonitorAxis.prvAxisMask += 1 << i + axisOffset;
                        axisToIndex.Add(i + axisOffset, i);
                    }
                    break;
                #endregion

                // EtherCAT first asks the device for its axis list. If the list length equals the
                // axisCount argument, axes are built from that list. Otherwise they are rebuilt
                // slave by slave from the network configuration.
                case DevType.EtherCAT:
                    #region Ethercat

                    // This local byte array shadows the axisList field, which is why the field is
                    // written as this.axisList throughout this case.
                    byte[] axisList;
                    int listcount;

                    // Room for 64 axis IDs; 64 is also passed to the native call as the buffer
                    // size.
                    axisList = new byte[64];
                    // This value is overwritten by the next call, which returns the number of IDs
                    // written into the buffer.
                    listcount = this.axisCount;

                    listcount = ElvaVia.EtherCAT.SafeNativeMethods.ecmGn_GetAxisList(ID, axisList, 64, ref errorCode);
                    // Shrinks the buffer to the returned count, so later indexing only sees IDs
                    // the device wrote.
                    Array.Resize(ref axisList, listcount);
                    // List copy used by the default case of the fallback path, read in order
                    // through slavecnt.
                    var axisListArray = new List<byte>(axisList);
                    

                    // Logs the returned count at CMD level.
                    Log.Add(new LogInfo((object)name, "ecmGn_GetAxisList", string.Format("axisCount = {0}", listcount), errorCode, LogLevel.CMD));

                    try
                    {
                        // slaveIndex and slaveCfg are reused across the matching-count loop, and
                        // each native call overwrites them.
                        int slaveIndex = 0;
                        ElvaVia.EtherCAT.SafeNativeMethods.TEcSlaveCfg slaveCfg = new ElvaVia.EtherCAT.SafeNativeMethods.TEcSlaveCfg();
                        // Reset before the loops. Each multi-axis slave sets it to the sub-axis
                        // number j just before creating that Info_Axis. After construction it
                        // holds the last j used, or 0 if no multi-axis slave was found.
                        AppState.duplicatedIndexCount = 0;

                         //VendorID | ProductCode -->> idVal
                        if (listcount == this.axisCount)
                        {
                            // Matching count. Each listed axis ID is resolved to its slave index,
                            // and that slave's configuration supplies the vendor ID used as
                            // servoType and the physical address.
                            for (int i = 0; i < this.axisCount; i++)
                            {
                                // Errors from these two calls only reach errorCode and do not stop
                                // the loop.
                                slaveIndex = ElvaVia.EtherCAT.SafeNativeMethods.ecmGn_AxisToSlaveIndex(ID, axisList[i], ref errorCode);
                                ElvaVia.EtherCAT.SafeNativeMethods.ecCfg_GetSlaveConfig(ID, slaveIndex, ref slaveCfg, ref errorCode);

                                // Guards Add against a repeated axis ID in the returned list. The
                                // Info_Axis below is added either way.
                                if(!axisToIndex.ContainsKey(axisList[i]))
                                    axisToIndex.Add(axisList[i], this.axisList.Count);

                                // physAddr from the slave config is the value GetIxSlaveInfo later
                                // compares to decide whether the selected axes share one module.
                                this.axisList.Add(new Info_Axis(this, new Info_Axis.AInfo() { axisIndex = this.axisList.Count, axisID = axisList[i], servoType = (Item.ServoType)(int)slaveCfg.VendId, physAddr = slaveCfg.PhysAddr }));
                                // this.axisList[i] is the entry just added, because the list
                                // starts empty here. An int shift in C# uses only the low five
                                // bits of its count, so IDs of 32 or more wrap around. For
                                // example, an ID of 34 sets the same bit as 2.
                                this.MonitorAxis.prvAxisMask += 1 << (ushort)(this.axisList[i].ID);
                            }
                        }
                        else
                        {
                            // Fallback path. The configured slave count bounds the scan, and
                            // axisCount is rebuilt from zero as axes are found.
                            uint slaveSum = ElvaVia.EtherCAT.SafeNativeMethods.ecNet_GetCfgSlaveCount(ID, ref errorCode);
                            this.axisCount = 0;
                            // slavecnt counts the axes taken so far. It is also the read position
                            // in axisListArray for slaves handled by the default case.
                            int slavecnt=0;
                            // The scan starts at slave index 1 and stops before slaveSum.
                            for (int i = 1; i < slaveSum; i++)
                            {
                                // Each slave's config is read into a new instance, so fields the
                                // read does not fill hold defaults rather than the previous
                                // slave's values.
                                slaveCfg = new ElvaVia.EtherCAT.SafeNativeMethods.TEcSlaveCfg();
                                // Number of axes this slave contributes. It stays 0 if no case
                                // sets it.
                                int induplicated = 0;
                                ElvaVia.EtherCAT.SafeNativeMethods.ecCfg_GetSlaveConfig(ID, i, ref slaveCfg, ref errorCode);
                                // Slaves with AxisType 1 are split by vendor ID. All other slaves
                                // are split by product code further below.
                                if ((int)slaveCfg.AxisType == 1)
                                {
                                    switch (slaveCfg.VendId)
                                    {
                                        case 702: //Ex-Sigma5
                                            int dipvalone = 0;
                                            // Reads a value from the slave's EEPROM, with the
                                            // arguments 12 and 4, into dipvalone. That value
                                            // decides how many axes this slave contributes.
                                            ElvaVia.EtherCAT.SafeNativeMethods.ecSlv_ReadEEPR_A(ID, i, 12, 4, ref dipvalone, ref errorCode);
                                            string iddip = dipvalone.ToString("X4");
                                            // Counts the non-zero hex digits above the lowest
                                            // four. Example: 0x00110000 formats as "110000", the
                                            // part before the last four digits is "11", and
                                            // removing zeros leaves "11", so the slave gets 2
                                            // axes. Any value up to 0xFFFF gives 0 axes.
                                            induplicated = iddip.Substring(0, iddip.Length - 4).Replace("0", "").Length;
                                            // axisCount and slavecnt both advance by the number of
                                            // sub-axes.
                                            this.axisCount += induplicated;
                                            slavecnt += induplicated;
                                            // Sub-axes take consecutive IDs starting at the
                                            // slave's AliasILValue minus 1. An alias of 5 with 2
                                            // sub-axes yields IDs 4 and 5, which add 16 and 32 to
                                            // the mask.
                                            for (int j = 0; j < induplicated; j++)
                                            {
                                                // Guarded so that a repeated alias range does not
                                                // throw. The axis is still added.
                                                if (!axisToIndex.ContainsKey(slaveCfg.AliasILValue - 1 + j))
                                                    axisToIndex.Add(slaveCfg.AliasILValue - 1 + j, this.axisList.Count);

                                                AppState.duplicatedIndexCount = j;
                                                this.axisList.Add(new Info_Axis(this, new Info_Axis.AInfo() { axisIndex = this.axisList.Count, axisID = slaveCfg.AliasILValue - 1 + j, servoType = (Item.ServoType)(int)slaveCfg.VendId, physAddr = slaveCfg.PhysAddr }));
                                                this.MonitorAxis.prvAxisMask += 1 << (slaveCfg.AliasILValue - 1 + j);
                                            }
                                            break;
                                        case 770://amp200
                                            // This vendor always contributes 2 axes, numbered the
                                            // same way as the case above.
                                            induplicated = 2;
                                            this.axisCount += induplicated;
                                            slavecnt += induplicated;
                                            for (int j = 0; j < induplicated; j++)
                                            {
                                                if (!axisToIndex.ContainsKey(slaveCfg.AliasILValue - 1 + j))
                                                    axisToIndex.Add(slaveCfg.AliasILValue - 1 + j, this.axisList.Count);

                                                AppState.duplicatedIndexCount = j;
                                                this.axisList.Add(new Info_Axis(this, new Info_Axis.AInfo() { axisIndex = this.axisList.Count, axisID = slaveCfg.AliasILValue - 1 + j, servoType = (Item.ServoType)(int)slaveCfg.VendId, physAddr = slaveCfg.PhysAddr }));
                                                this.MonitorAxis.prvAxisMask += 1 << (slaveCfg.AliasILValue - 1 + j);
                                            }
                                            break;
                                        case 771://MECHATROLINK-III 2.00 Communications Standard Servo Profile
                                            // This vendor always contributes 3 axes. An alias of 5
                                            // yields IDs 4, 5 and 6.
                                            induplicated = 3;
                                            this.axisCount += induplicated;
                                            slavecnt += induplicated;
                                            for (int j = 0; j < induplicated; j++)
                                            {
                                                if (!axisToIndex.ContainsKey(slaveCfg.AliasILValue - 1 + j))
                                                    axisToIndex.Add(slaveCfg.AliasILValue - 1 + j, this.axisList.Count);

                                                AppState.duplicatedIndexCount = j;
                                                this.axisList.Add(new Info_Axis(this, new Info_Axis.AInfo() { axisIndex = this.axisList.Count, axisID = slaveCfg.AliasILValue - 1 + j, servoType = (Item.ServoType)(int)slaveCfg.VendId, physAddr = slaveCfg.PhysAddr }));
                                                this.MonitorAxis.prvAxisMask += 1 << (slaveCfg.AliasILValue - 1 + j);
                                            }
                                            break;
                                        default:
                                            // Any other vendor contributes one axis, whose ID is
                                            // the next unused entry of the device's axis list. If
                                            // that list is too short, the List indexer throws
                                            // ArgumentOutOfRangeException, an ArgumentException
                                            // subtype, which the catch below turns into a new
                                            // ArgumentException.
                                            if (!axisToIndex.ContainsKey(axisListArray[slavecnt]))
                                                axisToIndex.Add(axisListArray[slavecnt], this.axisList.Count);

                                            this.axisList.Add(new Info_Axis(this, new Info_Axis.AInfo() { axisIndex = this.axisList.Count, axisID = axisListArray[slavecnt], servoType = (Item.ServoType)(int)slaveCfg.VendId, physAddr = slaveCfg.PhysAddr }));
                                            this.MonitorAxis.prvAxisMask += 1 << axisListArray[slavecnt];
                                            // Here the counters advance after the axis is added,
                                            // unlike in the multi-axis cases. The order makes no
                                            // difference to the result.
                                            this.axisCount++;
                                            slavecnt++;
                                            break;
                                    }
                                }
                                else
                                {
                                    // Slaves of other axis types are recognised only by product
                                    // code, and the code picks how many axes the slave
                                    // contributes.
                                    switch (slaveCfg.ProdCode)
                                    {
                                        case 0x50324762:
                                        case 0x5032D752:
                                            induplicated = 2;
                                            break;
                                        case 0x50323766:
                                            induplicated = 6;
                                            break;
                                        case 0x5032B761:
                                            induplicated = 1;
                                            break;
                                        default:
                                            // continue skips to the next slave in the enclosing
                                            // for loop, so a product code not listed here adds no
                                            // axes.
                                            continue;
                                    }
                                    // slavecnt is not advanced for these slaves, so they do not
                                    // consume entries of axisListArray.
                                    this.axisCount += induplicated;
                                    //IDX값의 시작이 512번부터이니 아래와 같이 인식시켜줌
                                    int addnum = 0;
                                    for (int j = 0; j < induplicated; j++)
                                    {
                                        addnum = slaveCfg.AliasILValue - 1 + j;
                                        // Values above 512 are lowered by 512. An alias of 515
                                        // gives 514 for the first sub-axis, which becomes 2. An ID
                                        // of exactly 512 is kept unchanged.
                                        addnum = addnum > 512 ? addnum - 512 : addnum;

                                        if (!axisToIndex.ContainsKey(addnum))
                                            axisToIndex.Add(addnum, this.axisList.Count);

                                        AppState.duplicatedIndexCount = j;
                                        // isSlave is set only on axes created here, and servoType
                                        // carries the product code instead of a vendor ID.
                                        // GetIxSlaveInfo later relies on isSlave and physAddr.
                                        this.axisList.Add(new Info_Axis(this, new Info_Axis.AInfo() { axisIndex = this.axisList.Count, axisID = addnum, isSlave = true, servoType = (Item.ServoType)(int)slaveCfg.ProdCode, physAddr = slaveCfg.PhysAddr }));
                                        this.MonitorAxis.prvAxisMask += 1 << addnum;
                                    }

                                }


                            }
                        }

                    }
                    catch (System.ArgumentException)
                    {
                        // An ArgumentException from any step, including an out-of-range list
                        // index, is rethrown as a new ArgumentException without the original
                        // message. The finally block still runs.
                        throw new System.ArgumentException();
                    }
                    finally
                    {
                        // Runs on both success and failure, so EtherCAT devices get a 15-bit
                        // posItem and a mioItem sized from MioState_S_Ecat even when the axis scan
                        // throws.
                        posItem = new BitArray(new int[] { 115 });
                        posItem.Length = 15;
                        mioItem = new BitArray(new int[] { 491657 });
                        mioItem.Length = Enum.GetNames(typeof(MioState_S_Ecat)).Length;
                    }
                    break;
                #endregion

                    #region 6축 추가
                    // 6축 구성
                    case DevType.PCI_Pulse_ALL:
                    // Collects the axes of every PCI_Pulse device already in ZalmeRex.Devices,
                    // using the first Info_Mot of each. Those devices must be constructed before
                    // this one.
                    foreach (Info_Dev info1 in ZalmeRex.Devices.FindAll(x => x.DeviceType == DevType.PCI_Pulse))
                    {
                        for (int i = 0; i < info1.motionList[0].axisCount; ++i)
                        {
                            // Adds the existing Info_Axis objects rather than new ones, so this
                            // list and each source device's list hold the same instances.
                            this.axisList.Add(info1.motionList[0][i]);
                            // Bits follow each source device's own axisOffset. Two devices at
                            // offsets 0 and 4 with 4 axes each give a mask of 15 + 240 = 255.
                            MonitorAxis.prvAxisMask += 1 << i + info1.motionList[0].axisOffset;
                            // Unlike the other cases, the value stored is the axis ID, not a
                            // position in this list. Overlapping offsets between source devices
                            // would repeat a key and make Add throw.
                            axisToIndex.Add(i + info1.motionList[0].axisOffset, i + info1.motionList[0].axisOffset);
                        }
                    }
                    posItem = new BitArray(new int[] { 51 });
                    posItem.Length = 6;
                    mioItem = new BitArray(new int[] { 8223 });
                    mioItem.Length = Enum.GetNames(typeof(CMM.SafeNativeMethods._TCmMioState)).Length;
                    break;
                #endregion
            }

            #region 변수
            // Interpolation speed defaults applied after the switch for every device type. Both
            // speed modes are set to 2, and only the master speeds differ between EtherCAT and the
            // rest.
            ixAppMasterSpeedMode = 2;
            if (info.DeviceType != DevType.EtherCAT)
            {
                ixAppMasterSpeed[0] = 100.0;
                ixAppMasterSpeed[1] = 100.0;
                ixAppMasterSpeed[2] = 100.0;
                ixAppMasterSpeed[3] = 100.0;
                ixAppMasterSpeed[4] = 100.0;
            }
            else
            {
                ixAppMasterSpeed[0] = 1000 * 100.0;
                ixAppMasterSpeed[1] = 1000 * 1000.0;
                ixAppMasterSpeed[2] = 1000 * 1000.0;
                ixAppMasterSpeed[3] = 0.0;
                ixAppMasterSpeed[4] = 0.0;
            }
            ixAppVectorSpeedMode = 2;
            ixAppVectorSpeed[0] = 1000 * 100.0;
            ixAppVectorSpeed[1] = 1000 * 1000.0;
            ixAppVectorSpeed[2] = 1000 * 1000.0;
            ixAppVectorSpeed[3] = 0.0;
            ixAppVectorSpeed[4] = 0.0;
            #endregion
        }

        /// <summary>
        /// 장치의 축에 대한 Emergency stop을 제어함.<br/>
        /// 장치 전체 축에 대한 것이 아님<br/>
        /// 0 로드시에 아직 포커스가 안가진 상태임
        /// </summary>
        public bool Emergency
        {
            get
            {
                // Each read queries the device, which updates isDecelStop and errorCode as well as
                // the cached state.
                deviceEmergency = ZalmeRex.GnGetEmergency(devInfo.DeviceIndex, ref isDecelStop, ref errorCode);
                return deviceEmergency;
            }
            set
            {
                // The cached state is updated before the call, so it holds the requested value
                // even if the call fails. The current isDecelStop is sent along with it.
                deviceEmergency = value;
                ZalmeRex.GnSetEmergency(devInfo.DeviceIndex, deviceEmergency, isDecelStop, ref errorCode);
            }
        }

        /// <summary>
        /// 장치를 Reset 함
        /// </summary>
        /// <returns></returns>
        public bool ResetDevice()
        {
            // Reset calls go through ZalmeRex with the device index, not the device ID.
            return ZalmeRex.GnResetDevice(devInfo.DeviceIndex, ref errorCode);
        }

        /// <summary>
        /// 슬레이브 장치에 대하여 통신을 Reset 시킨다.
        /// </summary>
        /// <returns></returns>
        public bool ResetComm()
        {
            return ZalmeRex.GnResetComm(devInfo.DeviceIndex, ref errorCode);
        }

        /// <summary>
        /// FW Reset의 Bootmode로 Reset
        /// </summary>
        public bool ResetFW(int isReset)
        {
            return ZalmeRex.GnResetFW(devInfo.DeviceIndex, isReset, ref errorCode);
        }

        /// <summary>
        /// Private helper used only by the constructor's RTEX-family case, as is GnGetNodeInfo
        /// below. Both return data through their ref argument and report through errorCode.
        /// </summary>
        bool GnGetAxisMapMask(ref int axisMapMask)
        {
            return ZalmeRex.GnGetAxisMapMask(devInfo.DeviceIndex, ref axisMapMask, ref errorCode);
        }

        bool GnGetNodeInfo(int nodeID, ref NEMO_Def.SafeNativeMethods.SlaveInfo slaveInfo)
        {
            return ZalmeRex.GnGetNodeInfo(devInfo.DeviceIndex, nodeID, ref slaveInfo, ref errorCode);
        }

        //-------------------- LMX의 AxesList를 StringBuilder List로 생성함 --------------------//
        int GetAxisList(int numAxes, int[] axesList)
        {
            // Writes axesList as comma-separated text into mxAxesList and returns a mask built in
            // the loop over entries 1 to numAxes - 1. For axesList {0, 2, 3} and numAxes 3, the
            // text is "0, 2, 3" and the mask is 4 + 8 = 12.
            int axisMask = 0;
            mxAxesList.Clear();
            mxDistList.Clear();

            // axesList[0] is read unconditionally, so an empty array throws
            // IndexOutOfRangeException whatever numAxes is.
            mxAxesList.Append(axesList[0].ToString());

            for (int i = 1; i < numAxes; i++)
            {
                mxAxesList.AppendFormat(", {0}", axesList[i]);
                axisMask += 1 << axesList[i];
            }
            return axisMask;
        }

        int GetAxisDistList(int numAxes, int[] axesList, double[] distList)
        {
            // Works like GetAxisList but also writes distList into mxDistList in step. Axes {1, 2}
            // with distances {10, 20} give "1, 2", "10, 20" and a mask of 4.
            int axisMask = 0;
            mxAxesList.Clear();
            mxDistList.Clear();

            mxAxesList.Append(axesList[0].ToString());
            mxDistList.Append(distList[0].ToString());

            for (int i = 1; i < numAxes; i++)
            {
                mxAxesList.AppendFormat(", {0}", axesList[i]);
                mxDistList.AppendFormat(", {0}", distList[i]);
                axisMask += 1 << axesList[i];
            }
            return axisMask;
        }

        /// <summary>
        /// 각축들간 이동
        /// </summary>
        /// <param name="numAxes">- 연결 축 수</param>
        /// <param name="axesList">- 축 배열 번호</param>
        /// <param name="distList">이동거리</param>
        /// <returns></returns>
        public bool MxMoveStart(int numAxes, int[] axesList, double[] distList)
        {
            // The Mx* methods send the nodeID field, which the constructor set by device type: the
            // device ID for cEIP, motionID for the CM/CEM family, and the constructor argument
            // otherwise.
            return ZalmeRex.MxMoveStart(devInfo.DeviceIndex, nodeID, numAxes, axesList, distList, ref errorCode);
        }

        /// <summary>
        /// 각축들간 절대위치 이동
        /// </summary>
        /// <param name="numAxes">- 연결 축 수</param>
        /// <param name="axesList">- 축 배열 번호</param>
        /// <param name="posList">위치 값</param>
        /// <returns></returns>
        public bool MxMoveToStart(int numAxes, int[] axesList, double[] posList)
        {
            return ZalmeRex.MxMoveToStart(devInfo.DeviceIndex, nodeID, numAxes, axesList, posList, ref errorCode);
        }

        /// <summary>
        /// 각축들간 연속이동
        /// </summary>
        /// <param name="numAxes">- 연결 축 수</param>
        /// <param name="axesList">- 축 인덱스 번호 배열</param>
        /// <param name="dirList">연속이동 방향</param>
        /// <returns></returns>
        public bool MxVMoveStart(int numAxes, int[] axesList, int[] dirList)
        {
            return ZalmeRex.MxVMoveStart(devInfo.DeviceIndex, nodeID, numAxes, axesList, dirList, ref errorCode);
        }

        /// <summary>
        /// 각축들간 이동 중지
        /// </summary>
        /// <param name="numAxes">- 연결 축 수</param>
        /// <param name="axesList">- 축 인덱스 번호 배열</param>
        public bool MxStop(int numAxes, int[] axesList)
        {
            // Sends 0 as the extra argument that ZalmeRex.MxStop takes and MxStopEmg does not.
            return ZalmeRex.MxStop(devInfo.DeviceIndex, nodeID, numAxes, axesList, 0, ref errorCode);
        }

        /// <summary>
        /// 각축들간 이동을 즉시 중지하고 비상정지 정지 스텝을 진행한다.
        /// </summary>
        /// <param name="numAxes">- 연결 축 수</param>
        /// <param name="axesList">- 축 인덱스 번호 배열</param>
        /// <returns></returns>
        public bool MxStopEmg(int numAxes, int[] axesList)
        {
            return ZalmeRex.MxStopEmg(devInfo.DeviceIndex, nodeID, numAxes, axesList, ref errorCode);
        }

        /// <summary>
        ///  - 각축들간 이동완료 확인
        /// </summary>
        /// <param name="numAxes">- 연결 축 수</param>
        /// <param name="axesList">- 축 인데스 번호 배열</param>
        /// <param name="isDone">이송완료 여부</param>
        /// <returns></returns>
        public bool MxIsDone(int numAxes, int[] axesList, ref int isDone)
        {
            // isDone is written by the callee through ref.
            return ZalmeRex.MxIsDone(devInfo.DeviceIndex, nodeID, numAxes, axesList, ref isDone, ref errorCode);
        }

        /// <summary>
        /// Starts true and is changed only by GetIxSlaveInfo, which leaves it unchanged when the
        /// mixed-type check fails.
        /// </summary>
        bool canIx = true;
        /// <summary>
        /// CMM p-net에서만 활용함. True가 되면 Ix 기능이 가능함
        /// </summary>
        public bool CanIx
        {
            get { return canIx; }
        }

        /// <summary>
        /// 선택된것이 slave 인지 확인하는것
        /// </summary>
        bool isIxSlave = false;
        /// <summary>
        /// 선택된것이 slave이라면 slave IX 모드로 설정, 아니면 0으로 표시
        /// </summary>
        public int IsSlaveIxMode = 0;
        /// <summary>
        /// 슬래이브들의 자기 index정보를 가지고 있는 변수(phyaaddr)
        /// </summary>
        public ushort tempAddr = 0;
        /// <summary>
        /// 슬레이브인지 확인
        /// </summary>
        public bool IsIxSlave
        {
            // Taken from the first selected axis in GetIxSlaveInfo. It keeps that value even when
            // the mixed-type check then fails.
            get { return isIxSlave; }
        }

        /// <summary>
        /// 선택된 축이 slave이면서 벤더ID나 productcode가 다르면 사용못하게만드는 변수
        /// </summary>
        bool isSameType;
        public bool IsSameType
        {
            get { return this.isSameType; }
        }
        /// <summary>
        /// 서보팩 AXD-05 에 몇 축이 물려있는지 확인하여 그 숫자가 1이면 Ix를 사용 못하도록 해줌
        /// </summary>
        bool isSameModule = false;
        /// <summary>
        /// Reset to false at the start of each GetIxSlaveInfo call. It becomes true only when a
        /// slave selection whose axes all share one physical address is accepted.
        /// </summary>
        public bool IsSameModule
        {
            get { return isSameModule; }
        }

        /// <summary>
        /// 슬레이브의 ix모드확인및 설정
        /// </summary>
        /// <param name="isIxMode"></param>
        public void SetEcatSlaveIxMode(bool isIxMode)
        {
            // Writes 1 or 0 to the slave at tempAddr, so GetIxSlaveInfo must run first to set
            // tempAddr from the selected axes. IsSlaveIxMode and errorCode are both passed by ref.
            IsSlaveIxMode = isIxMode ? 1 : 0;
            ElvaVia.EtherCAT.EtherCAT_ref.ecSlv_WriteCoeSdo(ID, this.tempAddr, 0x2100,0, AppState.isComptAccess, 2, ref IsSlaveIxMode, ref errorCode,LogLevel.CMD);
        }

        /// <summary>
        /// 선택된 축이 slave인지 확인하는것
        /// </summary>
        ///
        public void GetIxSlaveInfo(ref Int32 errorCode)
        {
            // Reads the selection from ZalmeRex.Motion's axis list, not from this instance's list.
            // With nothing selected, selectInfo[0] throws ArgumentOutOfRangeException.
            List<Info_Axis> selectInfo = ZalmeRex.Motion.axisList.FindAll(x => x.isSelected == true);
            isSameModule = false;
            // The first selected axis supplies the reference slave flag and physical address for
            // the checks below.
            isIxSlave = selectInfo[0].info.isSlave;

            tempAddr = selectInfo[0].info.physAddr;
            // All selected axes must agree on isSlave. On a mismatch the error goes to the
            // errorCode parameter, which shadows the field, and canIx keeps its previous value.
            for (int i = 0; i < selectInfo.Count; i++)
            {
                if (selectInfo[i].info.isSlave != isIxSlave)
                {
                    errorCode = -81000;
                    Log.Add(new LogInfo((object)devInfo.Name, "GetIxSlaveInfo", string.Format("The type is not the same. They must all be slaves or not all. (netID = {0})", this.ID), errorCode, LogLevel.ERROR));
                    return;
                }
            }
            
            // A selection of non-slave axes always allows Ix, and isSameModule stays false for it.
            if (isIxSlave == false)
                canIx = true;
            else
            {
                // A slave selection must share the first axis's physical address. Addresses 3, 3,
                // 3 pass, while 3, 3, 4 set canIx to false and return early.
                for (int i = 0; i < selectInfo.Count; i++)
                {
                    if (selectInfo[i].info.physAddr != tempAddr)
                    {
                        canIx = false;
                        errorCode = -81000;
                        Log.Add(new LogInfo((object)devInfo.Name, "GetIxSlaveInfo", string.Format("Check the AxesList, All axis should belong in the same module. "), errorCode, LogLevel.ERROR));
                        return;
                    }
                }
                isSameModule = true;
                // Once the address check passes, Ix is allowed only when the first axis's
                // servoType is ETS_MC02P.
                canIx = (selectInfo[0].info.servoType == Item.ServoType.ETS_MC02P)? true : false;
            }
        }
        
        /// <summary>
        /// Device Index에 Map Index에 Map Mask에 Swap Axis에 Interpolation에 의해 Axes를 Mapping한다.
        /// </summary>
        /// <param name="mapIndex">- Map Index</param>
        /// <param name="mapMask">- Map Mask</param>
        /// <param name="ixMode">- Index Mode(WelredexMon.IxMode)</param>
        /// <param name="errorCode">- errorCode</param>
        /// <returns></returns>
        public bool IxMapAxes(int mapIndex, int mapMask, int ixMode, ref int errorCode)
        {
            // The errorCode parameter shadows the field. In this method, and in the other Ix, Lmx
            // and Lm methods that take it, the result goes to the caller's variable and
            // this.errorCode is left as it was.
            return ZalmeRex.IxMapAxes(devInfo.DeviceIndex, mapIndex, mapMask, ixMode, ref errorCode);
        }

        /// <summary>
        /// Device Index에 Node ID에 Map Index에 Map Mask에 Swap Axis에 Interpolation에 의해 Axes를 Mapping한다.
        /// </summary>
        /// <param name="nodeID">- Node ID</param>
        /// <param name="mapIndex">- Map Index</param>
        /// <param name="mapMask">- Map Mask</param>
        /// <param name="ixMode">- WelredexMon.IxMode</param>
        /// <param name="errorCode">- errorCode</param>
        /// <returns></returns>
        public bool IxMapAxes(int nodeID, int mapIndex, int mapMask, int ixMode, ref int errorCode)
        {
            // This overload sends the nodeID argument instead of the field of the same name.
            return ZalmeRex.IxMapAxes(devInfo.DeviceIndex, nodeID, mapIndex, mapMask, ixMode, ref errorCode);
        }

        /// <summary>
        /// Device Index에 Map Index에 의해 Axes Group를 해제한다.
        /// </summary>
        /// <param name="mapIndex">- Map Index</param>
        /// <param name="errorCode">- errorCode</param>
        /// <returns></returns>
        public bool IxUnMapAxes(int mapIndex, ref int errorCode)
        {
            return ZalmeRex.IxUnMapAxes(devInfo.DeviceIndex, mapIndex, ref errorCode);
        }

        /// <summary>
        /// Device Index에 Node ID에 Map Index에 의해 Axes Group를 해제한다.
        /// </summary>
        /// <param name="nodeID">- Node ID</param>
        /// <param name="mapIndex">- Map Index</param>
        /// <param name="errorCode">- errorCode</param>
        /// <returns></returns>
        public bool IxUnMapAxes(int nodeID, int mapIndex, ref int errorCode)
        {
            return ZalmeRex.IxUnMapAxes(devInfo.DeviceIndex, nodeID, mapIndex, ref errorCode);
        }

        /// <summary>
        /// Device Index에 Map Index에 이송거리 배열에 의해 각 축의 상대 위치이송을 실시한다.
        /// </summary>
        /// <param name="mapIndex">- Map Index</param>
        /// <param name="distList">- 이송거리 배열</param>
        /// <param name="errorCode">- errorCode</param>
        /// <returns></returns>
        public bool IxLine(int mapIndex, double[] distList, ref int errorCode)
        {
            // Line and arc moves come in plain and Start forms, and in relative and To forms. Each
            // forwards its arguments unchanged, together with the device index, to the ZalmeRex
            // method of the same name.
            return ZalmeRex.IxLine(devInfo.DeviceIndex, mapIndex, distList, ref errorCode);
        }

        /// <summary>
        /// Device Index에 Map Index에 Node ID에 이송거리 배열에 의해 각 축의 상대 위치이송을 실시한다.
        /// </summary>
        /// <param name="nodeID">- Node ID</param>
        /// <param name="mapIndex">- Map Index</param>
        /// <param name="distList">- 이송거리 배열</param>
        /// <param name="errorCode">- errorCode</param>
        /// <returns></returns>
        public bool IxLine(int nodeID, int mapIndex, double[] distList, ref int errorCode)
        {
            // Among the motion calls, only IxLine and IxLineStart have nodeID overloads.
            return ZalmeRex.IxLine(devInfo.DeviceIndex, nodeID, mapIndex, distList, ref errorCode);
        }

        /// <summary>
        /// Device Index에 Map Index에 이송거리 배열에 의해 각 축의 상대 위치이송을 실시한다. 초기화가 정상적으로 종료되면 함수가 반환된다.
        /// </summary>
        /// <param name="mapIndex">- Map Index</param>
        /// <param name="distList">- 이송거리 배열</param>
        /// <param name="errorCode">- errorCode</param>
        /// <returns></returns>
        public bool IxLineStart(int mapIndex, double[] distList, ref int errorCode)
        {
            return ZalmeRex.IxLineStart(devInfo.DeviceIndex, mapIndex, distList, ref errorCode);
        }

        /// <summary>
        /// Device Index에 Map Index에 Node ID에 이송거리 배열에 의해 각 축의 상대 위치이송을 실시한다. 초기화가 정상적으로 종료되면 함수가 반환된다.
        /// </summary>
        /// <param name="nodeID">- Node ID</param>
        /// <param name="mapIndex">- Map Index</param>
        /// <param name="distList">- 이송거리 배열</param>
        /// <param name="errorCode">- errorCode</param>
        /// <returns></returns>
        public bool IxLineStart(int nodeID, int mapIndex, double[] distList, ref int errorCode)
        {
            return ZalmeRex.IxLineStart(devInfo.DeviceIndex, nodeID, mapIndex, distList, ref errorCode);
        }

        /// <summary>
        /// Device Index에 Map Index에 위치 배열에 의해 각 축의 위치이송을 실시한다.
        /// </summary>
        /// <param name="mapIndex">- Map Index</param>
        /// <param name="posList">- 위치 배열</param>
        /// <param name="errorCode">- errorCode</param>
        /// <returns></returns>
        public bool IxLineTo(int mapIndex, double[] posList, ref int errorCode)
        {
            return ZalmeRex.IxLineTo(devInfo.DeviceIndex, mapIndex, posList, ref errorCode);
        }

        /// <summary>
        /// Device Index에 Map Index에 위치 배열에 의해 각 축의 위치이송을 실시한다. 초기화가 정상적으로 종료되면 함수가 반환된다.
        /// </summary>
        /// <param name="mapIndex">- Map Index</param>
        /// <param name="posList">- 위치 배열</param>
        /// <param name="errorCode">- errorCode</param>
        /// <returns></returns>
        public bool IxLineToStart(int mapIndex, double[] posList, ref int errorCode)
        {
            return ZalmeRex.IxLineToStart(devInfo.DeviceIndex, mapIndex, posList, ref errorCode);
        }

        /// <summary>
        /// Device Index에 Map Index에 원점이동 거리, 회전각도에 의해 각 축의 원호 Interpolation 이송을 실시한다. 이송이 정상적으로 종료되면 함수가 반환된다.
        /// </summary>
        /// <param name="mapIndex">- Map Index</param>
        /// <param name="XCentOffset">- 원점이동 거리 X 축</param>
        /// <param name="YCentOffset">- 원점이동 거리 Y 축</param>
        /// <param name="endAngle">- 회전각도</param>
        /// <param name="errorCode">- errorCode</param>
        /// <returns></returns>
        public bool IxArcA(int mapIndex, double XCentOffset, double YCentOffset, double endAngle, ref int errorCode)
        {
            // The A forms give the centre as an offset and the move as an end angle. IxArcATo and
            // IxArcAToStart take the centre as a position instead.
            return ZalmeRex.IxArcA(devInfo.DeviceIndex, mapIndex, XCentOffset, YCentOffset, endAngle, ref errorCode);
        }

        /// <summary>
        /// Device Index에 Map Index에 원점이동 거리, 회전각도에 의해 각 축의 원호 Interpolation 이송을 실시한다. 초기화가 정상적으로 종료되면 함수가 반환된다.
        /// </summary>
        /// <param name="mapIndex">- Map Index</param>
        /// <param name="XCentOffset">- 원점이동 거리 X 축</param>
        /// <param name="YCentOffset">- 원점이동 거리 Y 축</param>
        /// <param name="endAngle">- 회전각도</param>
        /// <param name="errorCode">- errorCode</param>
        /// <returns></returns>
        public bool IxArcAStart(int mapIndex, double XCentOffset, double YCentOffset, double endAngle, ref int errorCode)
        {
            return ZalmeRex.IxArcAStart(devInfo.DeviceIndex, mapIndex, XCentOffset, YCentOffset, endAngle, ref errorCode);
        }

        /// <summary>
        /// Device Index에 Map Index에 원점위치, 회전각도에 의해 각 축의 원호 Interpolation 이송을 실시한다. 이송이 정상적으로 종료되면 함수가 반환된다.
        /// </summary>
        /// <param name="mapIndex">- Map Index</param>
        /// <param name="XCentPosition">- 원점 X 위치</param>
        /// <param name="YCentPosition">- 원점 Y 위치</param>
        /// <param name="endAngle">- 회전각도</param>
        /// <param name="errorCode">- errorCode</param>
        /// <returns></returns>
        public bool IxArcATo(int mapIndex, double XCentPosition, double YCentPosition, double endAngle, ref int errorCode)
        {
            return ZalmeRex.IxArcATo(devInfo.DeviceIndex, mapIndex, XCentPosition, YCentPosition, endAngle, ref errorCode);
        }

        /// <summary>
        /// Device Index에 Map Index에 원점위치, 회전각도에 의해 각 축의 원호 Interpolation 이송을 실시한다. 초기화가 정상적으로 종료되면 함수가 반환된다.
        /// </summary>
        /// <param name="mapIndex">- Map Index</param>
        /// <param name="XCentPosition">- 원점 X 위치</param>
        /// <param name="YCentPosition">- 원점 Y 위치</param>
        /// <param name="endAngle">- 회전각도</param>
        /// <param name="errorCode">- errorCode</param>
        /// <returns></returns>
        public bool IxArcAToStart(int mapIndex, double XCentPosition, double YCentPosition, double endAngle, ref int errorCode)
        {
            return ZalmeRex.IxArcAToStart(devInfo.DeviceIndex, mapIndex, XCentPosition, YCentPosition, endAngle, ref errorCode);
        }

        /// <summary>
        /// Device Index에 Map Index에 원점이동 거리, 종점이동 거리에 의해 각 축의 원호 Interpolation 이송을 실시한다. 이송이 정상적으로 종료되면 함수가 반환된다.
        /// </summary>
        /// <param name="mapIndex">- Map Index</param>
        /// <param name="XCentOffset">- 원점이동 거리 X 축</param>
        /// <param name="YCentOffset">- 원점이동 거리 Y 축</param>
        /// <param name="XEndPointDist">- 종점이동 거리 X 축</param>
        /// <param name="YEndPointDist">- 종점이동 거리 Y 축</param>
        /// <param name="direction">- 회전방향(rotDirCcw:반시계방향 / rotDirCw:시계방향)</param>
        /// <param name="errorCode">- errorCode</param>
        /// <returns></returns>
        public bool IxArcP(int mapIndex, double XCentOffset, double YCentOffset, double XEndPointDist, double YEndPointDist, int direction, ref int errorCode)
        {
            // The P forms take an end point and a direction argument instead of an angle.
            return ZalmeRex.IxArcP(devInfo.DeviceIndex, mapIndex, XCentOffset, YCentOffset, XEndPointDist, YEndPointDist, direction, ref errorCode);
        }

        /// <summary>
        /// Device Index에 Map Index에 원점이동 거리, 종점이동 거리에 의해 각 축의 원호 Interpolation 이송을 실시한다. 초기화가 정상적으로 종료되면 함수가 반환된다.
        /// </summary>
        /// <param name="mapIndex">- Map Index</param>
        /// <param name="XCentOffset">- 원점이동 거리 X 축</param>
        /// <param name="YCentOffset">- 원점이동 거리 Y 축</param>
        /// <param name="XEndPointDist">- 종점이동 거리 X 축</param>
        /// <param name="YEndPointDist">- 종점이동 거리 Y 축</param>
        /// <param name="direction">- 회전방향(rotDirCcw:반시계방향 / rotDirCw:시계방향)</param>
        /// <param name="errorCode">- errorCode</param>
        /// <returns></returns>
        public bool IxArcPStart(int mapIndex, double XCentOffset, double YCentOffset, double XEndPointDist, double YEndPointDist, int direction, ref int errorCode)
        {
            return ZalmeRex.IxArcPStart(devInfo.DeviceIndex, mapIndex, XCentOffset, YCentOffset, XEndPointDist, YEndPointDist, direction, ref errorCode);
        }

        /// <summary>
        /// Device Index에 Map Index에 원점위치, 종점위치에 의해 각 축의 원호 Interpolation 이송을 실시한다. 이송이 정상적으로 종료되면 함수가 반환된다.
        /// </summary>
        /// <param name="mapIndex">- Map Index</param>
        /// <param name="XCentPositoin">- 원점 X 위치</param>
        /// <param name="YCentPosition">- 원점 Y 위치</param>
        /// <param name="XEndPosition">- 종점 X 위치</param>
        /// <param name="YEndPosition">- 종점 Y 위치</param>
        /// <param name="direction">- 회전방향(rotDirCcw:반시계방향 / rotDirCw:시계방향)</param>
        /// <param name="errorCode">- errorCode</param>
        /// <returns></returns>
        public bool IxArcPTo(int mapIndex, double XCentPositoin, double YCentPosition, double XEndPosition, double YEndPosition, int direction, ref int errorCode)
        {
            return ZalmeRex.IxArcPTo(devInfo.DeviceIndex, mapIndex, XCentPositoin, YCentPosition, XEndPosition, YEndPosition, direction, ref errorCode);
        }

        /// <summary>
        /// Device Index에 Map Index에 원점위치, 종점위치에 의해 각 축의 원호 Interpolation 이송을 실시한다. 초기화가 정상적으로 종료되면 함수가 반환된다.
        /// </summary>
        /// <param name="mapIndex">- Map Index</param>
        /// <param name="XCentPositoin">- 원점 X 위치</param>
        /// <param name="YCentPosition">- 원점 Y 위치</param>
        /// <param name="XEndPosition">- 종점 X 위치</param>
        /// <param name="YEndPosition">- 종점 Y 위치</param>
        /// <param name="direction">- 회전방향(rotDirCcw:반시계방향 / rotDirCw:시계방향)</param>
        /// <param name="errorCode">- errorCode</param>
        /// <returns></returns>
        public bool IxArcPToStart(int mapIndex, double XCentPositoin, double YCentPosition, double XEndPosition, double YEndPosition, int direction, ref int errorCode)
        {
            return ZalmeRex.IxArcPToStart(devInfo.DeviceIndex, mapIndex, XCentPositoin, YCentPosition, XEndPosition, YEndPosition, direction, ref errorCode);
        }

        /// <summary>
        /// Device Index에 Map Index에 2점 위치 배열과 회전각도에 의해 각 축의 원호 Interpolation 이송을 실시한다. 이송이 정상적으로 종료되면 함수가 반환된다.
        /// </summary>
        /// <param name="mapIndex">- Map Index</param>
        /// <param name="P2">- 2점 위치 배열2</param>
        /// <param name="P3">- 2점 위치 배열3</param>
        /// <param name="endAngle">- 회전각도</param>
        /// <param name="errorCode">- errorCode</param>
        /// <returns></returns>
        public bool IxArc3P(int mapIndex, double[] P2, double[] P3, double endAngle, ref int errorCode)
        {
            // The 3P forms pass two point arrays, P2 and P3, with an end angle. Nothing here
            // checks the arrays' length.
            return ZalmeRex.IxArc3P(devInfo.DeviceIndex, mapIndex, P2, P3, endAngle, ref errorCode);
        }

        /// <summary>
        /// Device Index에 Map Index에 2점 위치 배열과 회전각도에 의해 각 축의 원호 Interpolation 이송을 실시한다. 초기화가 정상적으로 종료되면 함수가 반환된다.
        /// </summary>
        /// <param name="mapIndex">- Map Index</param>
        /// <param name="P2">- 2점 위치 배열2</param>
        /// <param name="P3">- 2점 위치 배열3</param>
        /// <param name="endAngle">- 회전각도</param>
        /// <param name="errorCode">- errorCode</param>
        /// <returns></returns>
        public bool IxArc3PStart(int mapIndex, double[] P2, double[] P3, double endAngle, ref int errorCode)
        {
            return ZalmeRex.IxArc3PStart(devInfo.DeviceIndex, mapIndex, P2, P3, endAngle, ref errorCode);
        }

        /// <summary>
        /// Device Index에 Map Index에 2점 위치 배열과 회전각도에 의해 각 축의 원호 Interpolation 이송을 실시한다. 이송이 정상적으로 종료되면 함수가 반환된다.
        /// </summary>
        /// <param name="mapIndex">- Map Index</param>
        /// <param name="P2">- 2점 위치 배열2</param>
        /// <param name="P3">- 2점 위치 배열3</param>
        /// <param name="endAngle">- 회전각도</param>
        /// <param name="errorCode">- errorCode</param>
        /// <returns></returns>
        public bool IxArc3PTo(int mapIndex, double[] P2, double[] P3, double endAngle, ref int errorCode)
        {
            return ZalmeRex.IxArc3PTo(devInfo.DeviceIndex, mapIndex, P2, P3, endAngle, ref errorCode);
        }

        /// <summary>
        /// Device Index에 Map Index에 2점 위치 배열과 회전각도에 의해 각 축의 원호 Interpolation 이송을 실시한다. 초기화가 정상적으로 종료되면 함수가 반환된다.
        /// </summary>
        /// <param name="mapIndex">- Map Index</param>
        /// <param name="P2">- 2점 위치 배열2</param>
        /// <param name="P3">- 2점 위치 배열3</param>
        /// <param name="endAngle">- 회전각도</param>
        /// <param name="errorCode">- errorCode</param>
        /// <returns></returns>
        public bool IxArc3PToStart(int mapIndex, double[] P2, double[] P3, double endAngle, ref int errorCode)
        {
            return ZalmeRex.IxArc3PToStart(devInfo.DeviceIndex, mapIndex, P2, P3, endAngle, ref errorCode);
        }

        /// <summary>
        /// Device Index에 Map Index에 Index가 Busy 상태인지를 확인한다.
        /// </summary>
        /// <param name="mapIndex">- Map Index</param>
        /// <param name="errorCode">- errorCode</param>
        /// <returns></returns>
        public bool IxIsBusy(int mapIndex, ref int errorCode)
        {
            // Sends only mapIndex. Here, and in IxStop and IxStopEmg, no device index or node ID
            // reaches ZalmeRex.
            return ZalmeRex.IxIsBusy(mapIndex, ref errorCode);
        }

        /// <summary>
        /// Device Index에 Map Index에 감속정지를 요구된 축들을 감속정지 시킨다.
        /// </summary>
        /// <param name="mapIndex">- Map Index</param>
        /// <param name="errorCode">- errorCode</param>
        /// <returns></returns>
        public bool IxStop(int mapIndex, int isWaitComplet, ref int errorCode)
        {
            // isWaitComplet is passed through unchanged.
            return ZalmeRex.IxStop(mapIndex, isWaitComplet, ref errorCode);
        }

        /// <summary>
        /// Device Index에 Map Index의 축들을 즉시 정지시킨다.
        /// </summary>
        /// <param name="mapIndex">- Map Index</param>
        /// <param name="errorCode">- errorCode</param>
        /// <returns></returns>
        public bool IxStopEmg(int mapIndex, ref int errorCode)
        {
            return ZalmeRex.IxStopEmg(mapIndex, ref errorCode);
        }

        /// <summary>
        /// Device Index에 Map Index에 종합속도모드 특성치를 획득한다.
        /// </summary>
        /// <returns></returns>
        public bool IxGetSpeedPattern() 
        {
            // Reads the pattern for _IxIndex.ixIndex into isIxVectorSpeed, ixSpeedMode and the
            // five ixSpeed slots, taking each array slot by ref.
            return ZalmeRex.IxGetSpeedPattern(_IxIndex.ixIndex, ref isIxVectorSpeed, ref ixSpeedMode, ref ixSpeed[0], ref ixSpeed[1], ref ixSpeed[2], ref ixSpeed[3], ref ixSpeed[4], ref errorCode);
        }

        /// <summary>
        /// Device Index에 Map Index에 종합속도모드 특성치를 설정한다.
        /// </summary>
        /// <param name="mapIndex">- Map Index</param>
        /// <returns></returns>
        public bool IxSetSpeedPattern(int mapIndex)
        {
            // Sends those seven fields for the given mapIndex, which need not equal
            // _IxIndex.ixIndex. Calling IxGetSpeedPattern first and editing only some fields keeps
            // the other values as the device had them.
            return ZalmeRex.IxSetSpeedPattern(mapIndex, isIxVectorSpeed, ixSpeedMode, ixSpeed[0], ixSpeed[1], ixSpeed[2], ixSpeed[3], ixSpeed[4], ref errorCode);
        }

        /// <summary>
        /// Device Index에 Map Index에 축 인덱스 번호 배열 갯수 만큼 축의 개별이송목록 List기능을 시작한다.
        /// </summary>
        /// <param name="axisMask">- 축 인덱스 번호 배열</param>
        /// <returns></returns>
        public bool LmxStart(int axisMask)
        {
            // Uses the lmIndex field with the axisMask argument, whereas LmBeginList sends the
            // lmAxisMask field.
            return ZalmeRex.LmxStart(lmIndex, axisMask, ref errorCode);
        }

        /// <summary>
        /// Device Index에 Map Index에 축의 개별이송목록 List기능을 종료시킨다.
        /// </summary>
        /// <returns></returns>
        public bool LmxEnd()
        {
            return ZalmeRex.LmxEnd(lmIndex, ref errorCode);
        }

        /// <summary>
        /// Device Index에 Map Index에 개별이송목록 List 기능이 시작된 상태인지 확인한다
        /// </summary>
        /// <param name="lmIndex">- LM Index</param>
        /// <param name="lmStatesId">- 개별이송목록 List 기능 식별 ID(JlmStatesId)</param>
        /// <param name="lmStatesVal">LM이 active 상태인지 확인</param>
        /// <param name="errorCode">- errorCode</param>
        /// <returns></returns>
        public bool LmxGetStates(int lmIndex, int lmStatesId, ref int lmStatesVal, ref int errorCode)
        {
            // The lmIndex parameter shadows the field. This method, LmxSetNextItemId, LmxPause and
            // LmxResume all act on the index the caller passes, not on the lmIndex field.
            return ZalmeRex.LmxGetStates(lmIndex, lmStatesId, ref lmStatesVal, ref errorCode);
        }

        /// <summary>
        /// Device Index에 Map Index에 LM Sequence 노드 식별인자에 의해 시작항목 번호를 설정한다
        /// </summary>
        /// <param name="lmIndex">- LM Index</param>
        /// <param name="seqID">- Sequence 노드 식별인자 (wnd.seqidEdit)</param>
        /// <param name="errorCode">- errorCode</param>
        /// <returns></returns>
        public bool LmxSetNextItemId(int lmIndex, int seqID, ref int errorCode)
        {
            // seqID is forwarded unchanged for the caller's lmIndex.
            return ZalmeRex.LmxSetNextItemId(lmIndex, seqID, ref errorCode);
        }

        /// <summary>
        /// Device Index에 Map Index에 개별이송목록 구성방법의 첫 번째 축과 List의 구성을 시작한다
        /// </summary>
        /// <param name="errorCode">- errorCode</param>
        /// <returns></returns>
        public bool LmBeginList(ref int errorCode)
        {
            // LmBeginList, LmEndList and LmStart all use the lmIndex field, so changing lmIndex
            // between these calls addresses a different list.
            return ZalmeRex.LmBeginList(lmIndex, lmAxisMask, ref errorCode);
        }

        /// <summary>
        /// Device Index에 Map Index에 개별이송목록 구성방법의 두 번째 축에 대한 List의 Write를 끝낸다
        /// </summary>
        /// <param name="errorCode">- errorCode</param>
        /// <returns></returns>
        public bool LmEndList(ref int errorCode)
        {
            return ZalmeRex.LmEndList(lmIndex, ref errorCode);
        }

        /// <summary>
        /// 개별이송목록 List 동작을 실시한다
        /// </summary>
        /// <param name="errorCode">- errorCode</param>
        /// <returns></returns>
        public bool LmStart(ref int errorCode)
        {
            return ZalmeRex.LmStart(lmIndex, ref errorCode);
        }

        /// <summary>
        /// Device Index에 Map Index에 개별이송목록 기능의 동작을 일시 정지시킨다
        /// </summary>
        /// <param name="lmIndex">- LM Index</param>
        /// <param name="errorCode">- errorCode</param>
        /// <returns></returns>
        public bool LmxPause(int lmIndex, ref int errorCode)
        {
            return ZalmeRex.LmxPause(lmIndex, ref errorCode);
        }

        /// <summary>
        /// Device Index에 Map Index에 개별이송목록 기능이 동작의 일시정지된 상태에서 중지된 시점부터 다시 실행시킨다
        /// </summary>
        /// <param name="lmIndex">- LM Index</param>
        /// <param name="errorCode">- errorCode</param>
        /// <returns></returns>
        public bool LmxResume(int lmIndex, ref int errorCode)
        {
            return ZalmeRex.LmxResume(lmIndex, ref errorCode);
        }

        /// <summary>
        /// Handles only RTEX, MLink2, MLink3 and SSCNET3 devices. For any other type nothing is
        /// sent and errorCode keeps its previous value. The level goes to the network library
        /// unchanged and is cast to LogLevel only for the log text.
        /// </summary>
        public void GnSetLogLevel(int logLevel)
        {
            try
            {
                switch (devInfo.DeviceType)
                {
                    case DevType.RTEX:
                        errorCode = RTEX.SafeNativeMethods.GnSetLogLevel(logLevel);
                        Log.Add(new LogInfo((object)devInfo.Name, "GnSetLogLevel", string.Format("LogLevel : {0} ({1})", logLevel, (LogLevel)logLevel), errorCode, LogLevel.ERROR));
                        break;
                    case DevType.MLink2:
                        errorCode = MLink2.SafeNativeMethods.GnSetLogLevel(logLevel);
                        Log.Add(new LogInfo((object)devInfo.Name, "GnSetLogLevel", string.Format("LogLevel : {0} ({1})", logLevel, (LogLevel)logLevel), errorCode, LogLevel.ERROR));
                        break;
                    case DevType.MLink3:
                        errorCode = MLink3.SafeNativeMethods.GnSetLogLevel(logLevel);
                        Log.Add(new LogInfo((object)devInfo.Name, "GnSetLogLevel", string.Format("LogLevel : {0} ({1})", logLevel, (LogLevel)logLevel), errorCode, LogLevel.ERROR));
                        break;
                    case DevType.SSCNET3:
                        errorCode = SSCNET3.SafeNativeMethods.GnSetLogLevel(logLevel);
                        Log.Add(new LogInfo((object)devInfo.Name, "GnSetLogLevel", string.Format("LogLevel : {0} ({1})", logLevel, (LogLevel)logLevel), errorCode, LogLevel.ERROR));
                        break;
                }
            }
            catch (System.Exception ex)
            {
                // Exceptions from the native call are logged, not rethrown.
                Log.Add(new LogInfo((object)devInfo.Name, "GnSetLogLevel", ex));
            }
        }

        /// <summary>
        /// Uses the same four-network dispatch as GnSetLogLevel, with the mode cast to LogMode for
        /// the log text.
        /// </summary>
        public void GnSetLogMode(int logType)
        {
            try
            {
                switch (devInfo.DeviceType)
                {
                    case DevType.RTEX:
                        errorCode = RTEX.SafeNativeMethods.GnSetLogMode(logType);
                        Log.Add(new LogInfo((object)devInfo.Name, "GnSetLogMode", string.Format("LogMode : {0} ({1})", (int)logType, (LogMode)logType), errorCode, LogLevel.ERROR));
                        break;
                    case DevType.MLink2:
                        errorCode = MLink2.SafeNativeMethods.GnSetLogMode(logType);
                        Log.Add(new LogInfo((object)devInfo.Name, "GnSetLogMode", string.Format("LogMode : {0} ({1})", (int)logType, (LogMode)logType), errorCode, LogLevel.ERROR));
                        break;
                    case DevType.MLink3:
                        errorCode = MLink3.SafeNativeMethods.GnSetLogMode(logType);
                        Log.Add(new LogInfo((object)devInfo.Name, "GnSetLogMode", string.Format("LogMode : {0} ({1})", (int)logType, (LogMode)logType), errorCode, LogLevel.ERROR));
                        break;
                    case DevType.SSCNET3:
                        errorCode = SSCNET3.SafeNativeMethods.GnSetLogMode(logType);
                        Log.Add(new LogInfo((object)devInfo.Name, "GnSetLogMode", string.Format("LogMode : {0} ({1})", logType, (LogMode)logType), errorCode, LogLevel.ERROR));
                        break;
                }
            }
            catch (System.Exception ex)
            {
                Log.Add(new LogInfo((object)devInfo.Name, "GnSetLogMode", ex));
            }
        }

        /// <summary>
        /// This and the other AdvFw methods dispatch on the same four networks by device ID and
        /// return the code. For any other type, or when the native call throws, they return the
        /// errorCode left by an earlier call, because the assignment never ran.
        /// </summary>
        public int AdvFwSetFwuBit(int isAnswer, int value)
        {
            try
            {
                switch (this.devInfo.DeviceType)
                {
                    case DevType.RTEX:
                        this.errorCode = ElvaVia.RTEX.SafeNativeMethods.AdvFwSetFwuBit(this.ID, isAnswer, value);
                        break;

                    case DevType.MLink3:
                        this.errorCode = ElvaVia.MLink3.SafeNativeMethods.AdvFwSetFwuBit(this.ID, isAnswer, value);
                        break;

                    case DevType.SSCNET3:
                        this.errorCode = ElvaVia.SSCNET3.SafeNativeMethods.AdvFwSetFwuBit(this.ID, isAnswer, value);
                        break;

                    case DevType.MLink2:
                        this.errorCode = ElvaVia.MLink2.SafeNativeMethods.AdvFwSetFwuBit(this.ID, isAnswer, value);
                        break;
                }
                return this.errorCode;
            }
            catch
            {
                // The exception itself is discarded with no log entry.
                return this.errorCode;
            }
        }

        /// <summary>
        /// value is filled by the native call through ref. For an unhandled device type it comes
        /// back untouched.
        /// </summary>
        public int AdvFwGetFwuBit(int isAnswer, ref int value)
        {
            try
            {
                switch (this.devInfo.DeviceType)
                {
                    case DevType.RTEX:
                        this.errorCode = ElvaVia.RTEX.SafeNativeMethods.AdvFwGetFwuBit(this.ID, isAnswer, ref value);
                        break;

                    case DevType.MLink3:
                        this.errorCode = ElvaVia.MLink3.SafeNativeMethods.AdvFwGetFwuBit(this.ID, isAnswer, ref value);
                        break;

                    case DevType.SSCNET3:
                        this.errorCode = ElvaVia.SSCNET3.SafeNativeMethods.AdvFwGetFwuBit(this.ID, isAnswer, ref value);
                        break;

                    case DevType.MLink2:
                        this.errorCode = ElvaVia.MLink2.SafeNativeMethods.AdvFwGetFwuBit(this.ID, isAnswer, ref value);
                        break;
                }
                return this.errorCode;
            }
            catch
            {
                return this.errorCode;
            }
        }

        /// <summary>
        /// Boot-flag reads and writes use the same four-network dispatch as the FWU bit methods.
        /// </summary>
        public int AdvFwSetBootFlag(int value)
        {
            try
            {
                switch (this.devInfo.DeviceType)
                {
                    case DevType.RTEX:
                        errorCode = ElvaVia.RTEX.SafeNativeMethods.AdvFwSetBootFlag(ID, value);
                        break;

                    case DevType.MLink3:
                        errorCode = ElvaVia.MLink3.SafeNativeMethods.AdvFwSetBootFlag(ID, value);
                        break;

                    case DevType.SSCNET3:
                        errorCode = ElvaVia.SSCNET3.SafeNativeMethods.AdvFwSetBootFlag(ID, value);
                        break;

                    case DevType.MLink2:
                        errorCode = ElvaVia.MLink2.SafeNativeMethods.AdvFwSetBootFlag(ID, value);
                        break;
                }
                return errorCode;
            }
            catch
            {
                return errorCode;
            }
        }

        public int AdvFwGetBootFlag(ref int value)
        {
            try
            {
                switch (this.devInfo.DeviceType)
                {
                    case DevType.RTEX:
                        errorCode = ElvaVia.RTEX.SafeNativeMethods.AdvFwGetBootFlag(ID, ref value);
                        break;

                    case DevType.MLink3:
                        errorCode = ElvaVia.MLink3.SafeNativeMethods.AdvFwGetBootFlag(ID, ref value);
                        break;

                    case DevType.SSCNET3:
                        errorCode = ElvaVia.SSCNET3.SafeNativeMethods.AdvFwGetBootFlag(ID, ref value);
                        break;

                    case DevType.MLink2:
                        errorCode = ElvaVia.MLink2.SafeNativeMethods.AdvFwGetBootFlag(ID, ref value);
                        break;
                }
                return errorCode;
            }
            catch
            {
                return errorCode;
            }
        }

        /// <summary>
        /// isEnable is forwarded as is and is not checked against 0 or 1.
        /// </summary>
        public int AdvFwUpdateMode(int isEnable)
        {
            try
            {
                switch (this.devInfo.DeviceType)
                {
                    case DevType.RTEX:
                        errorCode = ElvaVia.RTEX.SafeNativeMethods.AdvFwUpdateMode(ID, isEnable);
                        break;

                    case DevType.MLink3:
                        errorCode = ElvaVia.MLink3.SafeNativeMethods.AdvFwUpdateMode(ID, isEnable);
                        break;

                    case DevType.SSCNET3:
                        errorCode = ElvaVia.SSCNET3.SafeNativeMethods.AdvFwUpdateMode(ID, isEnable);
                        break;

                    case DevType.MLink2:
                        errorCode = ElvaVia.MLink2.SafeNativeMethods.AdvFwUpdateMode(ID, isEnable);
                        break;
                }
                return errorCode;
            }
            catch
            {
                return errorCode;
            }
        }

        /// <summary>
        /// frameData and frameSize go to the native call unchanged. Nothing here compares frameSize
        /// with frameData.Length.
        /// </summary>
        public int AdvFwDnFrame(int frameType, uint[] frameData, int frameSize)
        {
            try
            {
                switch (this.devInfo.DeviceType)
                {
                    case DevType.RTEX:
                        errorCode = ElvaVia.RTEX.SafeNativeMethods.AdvFwDnFrame(ID, frameType, frameData, frameSize);
                        break;

                    case DevType.MLink3:
                        errorCode = ElvaVia.MLink3.SafeNativeMethods.AdvFwDnFrame(ID, frameType, frameData, frameSize);
                        break;

                    case DevType.SSCNET3:
                        errorCode = ElvaVia.SSCNET3.SafeNativeMethods.AdvFwDnFrame(ID, frameType, frameData, frameSize);
                        break;

                    case DevType.MLink2:
                        errorCode = ElvaVia.MLink2.SafeNativeMethods.AdvFwDnFrame(ID, frameType, frameData, frameSize);
                        break;
                }
                return errorCode;
            }
            catch
            {
                return errorCode;
            }
        }

        /// <summary>
        /// Takes the same arguments as AdvFwDnFrame and sends them to the verify call.
        /// </summary>
        public int AdvFwDnFrameVerify(int frameType, uint[] frameData, int frameSize)
        {
            try
            {
                switch (this.devInfo.DeviceType)
                {
                    case DevType.RTEX:
                        errorCode = ElvaVia.RTEX.SafeNativeMethods.AdvFwDnFrameVerify(ID, frameType, frameData, frameSize);
                        break;

                    case DevType.MLink3:
                        errorCode = ElvaVia.MLink3.SafeNativeMethods.AdvFwDnFrameVerify(ID, frameType, frameData, frameSize);
                        break;

                    case DevType.SSCNET3:
                        errorCode = ElvaVia.SSCNET3.SafeNativeMethods.AdvFwDnFrameVerify(ID, frameType, frameData, frameSize);
                        break;

                    case DevType.MLink2:
                        errorCode = ElvaVia.MLink2.SafeNativeMethods.AdvFwDnFrameVerify(ID, frameType, frameData, frameSize);
                        break;
                }
                return errorCode;
            }
            catch
            {
                return errorCode;
            }
        }

        /// <summary>
        /// state is written through ref by the native call.
        /// </summary>
        public int AdvFwGetSystemState(ref int state)
        {
            try
            {
                switch (this.devInfo.DeviceType)
                {
                    case DevType.RTEX:
                        errorCode = ElvaVia.RTEX.SafeNativeMethods.AdvFwGetSystemState(ID, ref state);
                        break;
                    case DevType.MLink3:
                        errorCode = ElvaVia.MLink3.SafeNativeMethods.AdvFwGetSystemState(ID, ref state);
                        break;
                    case DevType.SSCNET3:
                        errorCode = ElvaVia.SSCNET3.SafeNativeMethods.AdvFwGetSystemState(ID, ref state);
                        break;
                    case DevType.MLink2:
                        errorCode = ElvaVia.MLink2.SafeNativeMethods.AdvFwGetSystemState(ID, ref state);
                        break;
                }
                return errorCode;
            }
            catch
            {
                return errorCode;
            }
        }

        /// <summary>
        /// Handles only RTEX, MLink3 and SSCNET3. Unlike in the firmware methods, MLink2 devices
        /// fall through here and get the previous errorCode back. paramID and paramData are each
        /// passed twice, so the same ref variable receives both outputs.
        /// </summary>
        public int GetParam(int axisID, int paramID, ref int paramData)
        {
            try
            {
                switch (this.devInfo.DeviceType)
                {
                    case DevType.RTEX:
                        this.errorCode = ElvaVia.RTEX.SafeNativeMethods.GnGetParam(ID, axisID, paramID, ref paramData, paramID, ref paramData);
                        break;
                    case DevType.MLink3:
                        this.errorCode = ElvaVia.MLink3.SafeNativeMethods.GnGetParam(ID, axisID, paramID, ref paramData, paramID, ref paramData);
                        break;
                    case DevType.SSCNET3:
                        this.errorCode = ElvaVia.SSCNET3.SafeNativeMethods.GnGetParam(ID, axisID, paramID, ref paramData, paramID, ref paramData);
                        break;
                }
            }
            catch
            {

            }
            // Exceptions are swallowed with no log entry, and errorCode is returned either way.
            return errorCode;
        }

        /// <summary>
        /// Same three networks, and the same doubled paramID and paramData pair, as GetParam.
        /// </summary>
        public int SetParam(int axisID, int paramID, int paramData)
        {
            try
            {
                switch (this.devInfo.DeviceType)
                {
                    case DevType.RTEX:
                        this.errorCode = ElvaVia.RTEX.SafeNativeMethods.GnSetParam(ID, axisID, paramID, paramData, paramID, paramData);
                        break;
                    case DevType.MLink3:
                        this.errorCode = ElvaVia.MLink3.SafeNativeMethods.GnSetParam(ID, axisID, paramID, paramData, paramID, paramData);
                        break;
                    case DevType.SSCNET3:
                        this.errorCode = ElvaVia.SSCNET3.SafeNativeMethods.GnSetParam(ID, axisID, paramID, paramData, paramID, paramData);
                        break;
                }
            }
            catch
            {

            }
            return errorCode;
        }

        public int GetCommState(int axisID, ref int commState)
        {
            try
            {
                switch (this.devInfo.DeviceType)
                {
                    case DevType.RTEX:
                        // The third argument is always 0 here, and commState is written through
                        // ref.
                        errorCode = ElvaVia.RTEX.SafeNativeMethods.GnGetCommStates(ID, axisID, 0, ref commState);
                        break;
                    case DevType.MLink2:
                        errorCode = ElvaVia.MLink2.SafeNativeMethods.GnGetCommStates(ID, axisID, 0, ref commState);
                        break;
                    case DevType.MLink3:
                        errorCode = ElvaVia.MLink3.SafeNativeMethods.GnGetCommStates(ID, axisID, 0, ref commState);
                        break;
                    case DevType.SSCNET3:
                        errorCode = ElvaVia.SSCNET3.SafeNativeMethods.GnGetCommStates(ID, axisID, 0, ref commState);
                        break;
                }
            }
            catch (System.Exception ex)
            {
                // The axis ID serves as the log source, and errorCode keeps its value from before
                // the failed call.
                Log.Add(new LogInfo((object)axisID.ToString(), "GnGetCommStates", ex));
            }
            return errorCode;
        }
      
        #region IxSd

        /// <summary>
        /// Each IxSd getter re-reads the device only for EtherCAT, and logs only when the refreshed
        /// value differs from the cached one. For other device types it returns the cache
        /// unchanged.
        /// </summary>
        public bool IxSdEnable
        {
            get
            {
                try
                {
                    this.ixSdEnable_f = this.ixSdEnable;

                    switch (this.devInfo.DeviceType)
                    {
                        case DevType.EtherCAT:
                            #region EtherCAT
                            // Asks for the enable state of ixSdMapIndex, and the result replaces
                            // the cache directly.
                            this.ixSdEnable = ElvaVia.EtherCAT.SafeNativeMethods.ecmIxSD_GetEnable(this.ID, this.ixSdMapIndex, ref this.errorCode);

                            if (this.ixSdEnable != this.ixSdEnable_f)
                                Log.Add(new LogInfo((object)string.Format("MapIndex : {0}", this.ixSdMapIndex), "ecmIxSD_GetEnable",
                                    string.Format("netID = {0}. enable = {1}", this.ID, this.ixSdEnable), this.errorCode, LogLevel.ALL));

                            #endregion                          
                            break;
                    }
                }
                catch (System.Exception ex)
                {
                    Log.Add(new LogInfo((object)string.Format("MapIndex : {0}", this.ixSdMapIndex), "ecmIxSD_GetEnable", ex));
                }
                return this.ixSdEnable;
            }
            set
            {
                try
                {
                    switch (this.devInfo.DeviceType)
                    {
                        case DevType.EtherCAT:
                            #region EtherCAT
                            // The write's result comes back only through errorCode. The log entry
                            // is written before that code is checked, so it also appears for a
                            // failed change.
                            ElvaVia.EtherCAT.SafeNativeMethods.ecmIxSD_SetEnable(ID, ixSdMapIndex, value, ref errorCode);

                            if (ixSdEnable != value)
                                Log.Add(new LogInfo((object)string.Format("MapIndex : {0}", ixSdMapIndex), "ecmIxSD_SetEnable",
                                   string.Format("netID = {0}. enable = {1} → {2}", ID, ixSdEnable, value), errorCode, LogLevel.SETUPCHANGE));
                            #endregion
                            break;
                    }

                    // The cache follows the device only on success. For device types other than
                    // EtherCAT no call is made, so the cache is updated whenever the previous call
                    // left errorCode at 0.
                    if (errorCode == 0)
                    {
                        ixSdEnable = value;
                    }
                }
                catch (System.Exception ex)
                {
                    Log.Add(new LogInfo((object)string.Format("MapIndex : {0}", ixSdMapIndex), "ecmIxSD_SetEnable", ex));
                }
            }
        }

        /// <summary>
        /// Selects the map that every IxSd getter and setter addresses. It only changes the field,
        /// so set it before reading or writing the other IxSd properties.
        /// </summary>
        public int IxSdMapIndex
        {
            get
            {
                return this.ixSdMapIndex;
            }
            set
            {
                try
                {
                    ixSdMapIndex = value;
                }
                catch (System.Exception ex)
                {
                    Log.Add(new LogInfo((object)string.Format("MapIndex : {0}", this.ixSdMapIndex), "ecmIxSD_SetEnable", ex));
                }
            }
        }

        public int IxSdChannel
        {
            get
            {
                try
                {
                    // A single input-environment read refreshes the bit address, inverted-logic
                    // and filter-count caches together. The bit address is then converted into a
                    // global channel number.
                    this.ixSdChannel_f = this.ixSdChannel;


                    switch (this.devInfo.DeviceType)
                    {
                        case DevType.EtherCAT:
                            #region EtherCAT
                            ElvaVia.EtherCAT.SafeNativeMethods.ecmIxSD_GetInputEnv(this.ID, this.ixSdMapIndex,
                                                            ref this.ixSdlogicBitAddr, ref this.ixSdInvertLogic, ref this.ixSdFilterCount, ref this.errorCode);

                            this.ixSdChannel = ElvaVia.EtherCAT.SafeNativeMethods.ecdiLogBitAddr_ToGlobalChannel(this.ID, this.ixSdlogicBitAddr, ref this.errorCode);

                            if (this.ixSdChannel != this.ixSdChannel_f)
                                Log.Add(new LogInfo((object)string.Format("MapIndex : {0}", this.ixSdMapIndex), "ecmIxSD_GetInputEnv",
                                    string.Format("netID = {0}. logicBitAddr = {1}, channel = {2}", this.ID, this.ixSdlogicBitAddr, this.ixSdChannel), this.errorCode, LogLevel.ALL));
                            #endregion
                            break;
                    }
                }
                catch (System.Exception ex)
                {
                    Log.Add(new LogInfo((object)string.Format("MapIndex : {0}", this.ixSdMapIndex), "ecmIxSD_GetInputEnv", ex));
                }
                return this.ixSdChannel;
            }
            set
            {
                try
                {
                    switch (this.devInfo.DeviceType)
                    {
                        case DevType.EtherCAT:
                            #region EtherCAT
                            // The channel is converted to a logic bit address first, and
                            // ixSdlogicBitAddr is overwritten even if the following write fails.
                            this.ixSdlogicBitAddr = ElvaVia.EtherCAT.SafeNativeMethods.ecdiLogBitAddr_FromGlobalChannel(this.ID, value, ref this.errorCode);

                            // SetInputEnv writes all three input settings at once, so the cached
                            // ixSdInvertLogic and ixSdFilterCount are resent as they are. Read
                            // IxSdChannel, IxSdInvertLogic or IxSdFilterCount first, so the cache
                            // holds the device's values rather than the false and 0 defaults.
                            ElvaVia.EtherCAT.SafeNativeMethods.ecmIxSD_SetInputEnv(ID, ixSdMapIndex, ixSdlogicBitAddr, ixSdInvertLogic, ixSdFilterCount, ref errorCode);

                            if (value != this.ixSdChannel)
                                Log.Add(new LogInfo((object)string.Format("MapIndex : {0}", this.ixSdMapIndex), "ecmIxSD_SetInputEnv",
                                    string.Format("netID = {0}. ixSdChannel = {1} → {2}", this.ID, this.ixSdChannel, value), this.errorCode, LogLevel.SETUPCHANGE));
                            #endregion
                            break;
                    }

                    if (this.errorCode == 0)
                    {
                        this.ixSdChannel = value;
                    }
                }
                catch (System.Exception ex)
                {
                    Log.Add(new LogInfo((object)string.Format("MapIndex : {0}", this.ixSdMapIndex), "ecmIxSD_SetInputEnv", ex));
                }
            }
        }

        public bool IxSdInvertLogic
        {
            get
            {
                try
                {
                    this.ixSdInvertLogic_f = this.ixSdInvertLogic;

                    switch (this.devInfo.DeviceType)
                    {
                        case DevType.EtherCAT:
                            #region EtherCAT
                            // Makes the same read as the IxSdChannel getter, so it also refreshes
                            // the bit-address and filter-count caches, but it does not recompute
                            // ixSdChannel.
                            ElvaVia.EtherCAT.SafeNativeMethods.ecmIxSD_GetInputEnv(this.ID, this.ixSdMapIndex,
                                ref this.ixSdlogicBitAddr, ref this.ixSdInvertLogic, ref this.ixSdFilterCount, ref this.errorCode);

                            if (this.ixSdInvertLogic != this.ixSdInvertLogic_f)
                                Log.Add(new LogInfo((object)string.Format("MapIndex : {0}", this.ixSdMapIndex), "ecmIxSD_GetInputEnv",
                                    string.Format("netID = {0}. sdInvertLogic = {1}", this.ID, this.ixSdInvertLogic), this.errorCode, LogLevel.ALL));
                            #endregion
                            break;
                    }
                }
                catch (System.Exception ex)
                {
                    Log.Add(new LogInfo((object)string.Format("MapIndex : {0}", this.ixSdMapIndex), "ecmIxSD_GetInputEnv", ex));
                }
                return this.ixSdInvertLogic;
            }
            set
            {
                try
                {
                    switch (this.devInfo.DeviceType)
                    {
                        case DevType.EtherCAT:
                            #region EtherCAT
                            // Resends the cached bit address and filter count along with the new
                            // inversion flag.
                            ElvaVia.EtherCAT.SafeNativeMethods.ecmIxSD_SetInputEnv(ID, ixSdMapIndex, ixSdlogicBitAddr, value, ixSdFilterCount, ref errorCode);

                            if (value != this.ixSdInvertLogic)
                                Log.Add(new LogInfo((object)string.Format("MapIndex : {0}", this.ixSdMapIndex), "ecmIxSD_SetInputEnv",
                                    string.Format("netID = {0}. ixSdInvertLogic = {1} → {2}", this.ID, this.ixSdInvertLogic, value), this.errorCode, LogLevel.SETUPCHANGE));
                            #endregion
                            break;
                    }

                    if (this.errorCode == 0)
                    {
                        this.ixSdInvertLogic = value;
                    }
                }
                catch (System.Exception ex)
                {
                    Log.Add(new LogInfo((object)string.Format("MapIndex : {0}", this.ixSdMapIndex), "ecmIxSD_SetInputEnv", ex));
                }
            }
        }

        public int IxSdFilterCount
        {
            get
            {
                try
                {
                    ixSdFilterCount_f = this.ixSdFilterCount;

                    switch (this.devInfo.DeviceType)
                    {
                        case DevType.EtherCAT:
                            #region EtherCAT
                            // Shares the input-environment read with IxSdChannel and
                            // IxSdInvertLogic, so all three caches move together.
                            ElvaVia.EtherCAT.SafeNativeMethods.ecmIxSD_GetInputEnv(this.ID, this.ixSdMapIndex,
                                ref this.ixSdlogicBitAddr, ref this.ixSdInvertLogic, ref this.ixSdFilterCount, ref this.errorCode);

                            if (this.ixSdFilterCount != this.ixSdFilterCount_f)
                                Log.Add(new LogInfo((object)string.Format("MapIndex : {0}", this.ixSdMapIndex), "ecmIxSD_GetInputEnv",
                                    string.Format("netID = {0}. ixSdFilterCount = {1}", this.ID, this.ixSdFilterCount), this.errorCode, LogLevel.ALL));
                            #endregion
                            break;
                    }
                }
                catch (System.Exception ex)
                {
                    Log.Add(new LogInfo((object)string.Format("MapIndex : {0}", this.ixSdMapIndex), "ecmIxSD_GetInputEnv", ex));
                }
                return this.ixSdFilterCount;
            }
            set
            {
                try
                {
                    switch (this.devInfo.DeviceType)
                    {
                        case DevType.EtherCAT:
                            #region EtherCAT
                            // Resends the cached bit address and inversion flag along with the new
                            // filter count.
                            ElvaVia.EtherCAT.SafeNativeMethods.ecmIxSD_SetInputEnv(ID, ixSdMapIndex, ixSdlogicBitAddr, ixSdInvertLogic, value, ref errorCode);

                            if (value != this.ixSdFilterCount)
                                Log.Add(new LogInfo((object)string.Format("MapIndex : {0}", this.ixSdMapIndex), "ecmIxSD_SetInputEnv",
                                    string.Format("netID = {0}. ixSdFilterCount = {1} → {2}", this.ID, this.ixSdFilterCount, value), this.errorCode, LogLevel.SETUPCHANGE));
                            #endregion
                            break;
                    }

                    if (this.errorCode == 0)
                    {
                        this.ixSdFilterCount = value;
                    }
                }
                catch (System.Exception ex)
                {
                    Log.Add(new LogInfo((object)string.Format("MapIndex : {0}", this.ixSdMapIndex), "ecmIxSD_SetInputEnv", ex));
                }
            }
        }

        public double IxSdSpeed
        {
            get
            {
                try
                {
                    ixSdSpeed_f = this.ixSdSpeed;

                    switch (this.devInfo.DeviceType)
                    {
                        case DevType.EtherCAT:
                            #region EtherCAT
                            // Speed has its own get and set calls, so reading or writing it does
                            // not touch the other caches.
                            this.ixSdSpeed = ElvaVia.EtherCAT.SafeNativeMethods.ecmIxSD_GetSpeed(ID, this.ixSdMapIndex, ref errorCode);

                            if (this.ixSdSpeed != this.ixSdSpeed_f)
                                Log.Add(new LogInfo((object)string.Format("MapIndex : {0}", this.ixSdMapIndex), "ecmIxSD_GetSpeed",
                                    string.Format("netID = {0}.ixSdSpeed = {1}", this.ID, this.ixSdSpeed), this.errorCode, LogLevel.ALL));

                            #endregion
                            break;
                    }

                }
                catch (System.Exception ex)
                {
                    Log.Add(new LogInfo((object)string.Format("MapIndex : {0}", this.ixSdMapIndex), "ecmIxSD_GetSpeed", ex));
                }
                return this.ixSdSpeed;
            }
            set
            {
                try
                {
                    switch (this.devInfo.DeviceType)
                    {
                        case DevType.EtherCAT:
                            #region EtherCAT
                            ElvaVia.EtherCAT.SafeNativeMethods.ecmIxSD_SetSpeed(ID, ixSdMapIndex, value, ref errorCode);

                            if (value != this.ixSdSpeed)
                                Log.Add(new LogInfo((object)string.Format("MapIndex : {0}", this.ixSdMapIndex), "ecmIxSD_SetSpeed",
                                   string.Format("netID = {0}. sdSpeed = {1} → {2}", this.ID, this.ixSdSpeed, value), this.errorCode, LogLevel.SETUPCHANGE));
                            #endregion
                            break;
                    }

                    if (this.errorCode == 0)
                    {
                        this.ixSdSpeed = value;
                    }
                }
                catch (System.Exception ex)
                {
                    Log.Add(new LogInfo((object)string.Format("MapIndex : {0}", this.ixSdMapIndex), "ecmIxSD_SetSpeed", ex));
                }
            }
        }

        public int IxSdOffsetType
        {
            get
            {
                try
                {
                    this.ixSdOffsetType_f = this.ixSdOffsetType;

                    switch (this.devInfo.DeviceType)
                    {
                        case DevType.EtherCAT:
                            #region EtherCAT
                            // The offset read fills type, offset and offset axis together, and
                            // IxSdOffset and IxSdOffsetAxis use the same call.
                            ElvaVia.EtherCAT.SafeNativeMethods.ecmIxSD_GetOffset(this.ID, this.ixSdMapIndex, ref this.ixSdOffsetType, ref this.ixSdOffset,
                                                            ref this.ixSdOffsetAxis, ref this.errorCode);

                            if (this.ixSdOffsetType != this.ixSdOffsetType_f)
                                Log.Add(new LogInfo((object)string.Format("MapIndex : {0}", this.ixSdMapIndex), "ecmIxSD_GetOffset",
                                    string.Format("netID = {0}. ixSdOffsetType = {1}", this.ID, this.ixSdOffsetType), this.errorCode, LogLevel.ALL));
                            #endregion
                            break;
                    }
                }
                catch (System.Exception ex)
                {
                    Log.Add(new LogInfo((object)string.Format("MapIndex : {0}", this.ixSdMapIndex), "ecmIxSD_GetOffset", ex));
                }
                return this.ixSdOffsetType;
            }
            set
            {
                try
                {
                    switch (this.devInfo.DeviceType)
                    {
                        case DevType.EtherCAT:
                            #region EtherCAT
                            // SetOffset writes type, offset and axis at once, so the cached
                            // ixSdOffset and ixSdOffsetAxis are resent. Read one of the offset
                            // properties first to load their device values.
                            ElvaVia.EtherCAT.SafeNativeMethods.ecmIxSD_SetOffset(ID, ixSdMapIndex, value, ixSdOffset, ixSdOffsetAxis, ref errorCode);

                            if (value != this.ixSdOffsetType)
                                Log.Add(new LogInfo((object)string.Format("MapIndex : {0}", this.ixSdMapIndex), "ecmIxSD_SetOffset",
                                    string.Format("netID = {0}. ixSdOffsetType = {1} → {2}", this.ID, this.ixSdOffsetType, value), this.errorCode, LogLevel.SETUPCHANGE));
                            #endregion
                            break;
                    }

                    if (this.errorCode == 0)
                    {
                        this.ixSdOffsetType = value;
                    }
                }
                catch (System.Exception ex)
                {
                    Log.Add(new LogInfo((object)string.Format("MapIndex : {0}", this.ixSdMapIndex), "ecmIxSD_SetOffset", ex));
                }
            }
        }



        public double IxSdOffset
        {
            get
            {
                try
                {
                    ixSdOffset_f = this.ixSdOffset;

                    switch (this.devInfo.DeviceType)
                    {
                        case DevType.EtherCAT:
                            #region EtherCAT
                            ElvaVia.EtherCAT.SafeNativeMethods.ecmIxSD_GetOffset(this.ID, this.ixSdMapIndex, ref this.ixSdOffsetType, ref this.ixSdOffset,
                                                            ref this.ixSdOffsetAxis, ref this.errorCode);

                            if (this.ixSdOffset != this.ixSdOffset_f)
                                Log.Add(new LogInfo((object)string.Format("MapIndex : {0}", this.ixSdMapIndex), "ecmSxSD_GetOffset",
                                    string.Format("netID = {0}. sdOffset = {1}", this.ID, this.ixSdOffset), this.errorCode, LogLevel.ALL));
                            #endregion
                            break;

                    }

                }
                catch (System.Exception ex)
                {
                    Log.Add(new LogInfo((object)string.Format("MapIndex : {0}", this.ixSdMapIndex), "ecmSxSD_GetOffset", ex));
                }
                return this.ixSdOffset;
            }
            set
            {
                try
                {
                    switch (this.devInfo.DeviceType)
                    {
                        case DevType.EtherCAT:
                            #region EtherCAT
                            // Resends the cached offset type and offset axis along with the new
                            // offset.
                            ElvaVia.EtherCAT.SafeNativeMethods.ecmIxSD_SetOffset(ID, ixSdMapIndex, this.ixSdOffsetType, value, ixSdOffsetAxis, ref errorCode);

                            if (value != this.ixSdOffset)
                                Log.Add(new LogInfo((object)string.Format("MapIndex : {0}", this.ixSdMapIndex), "ecmIxSD_SetOffset",
                                    string.Format("netID = {0}. sdOffset = {1} → {2}", this.ID, this.ixSdOffset, value), this.errorCode, LogLevel.SETUPCHANGE));
                            #endregion
                            break;
                    }

                    if (this.errorCode == 0)
                    {
                        this.ixSdOffset = value;
                    }
                }
                catch (System.Exception ex)
                {
                    Log.Add(new LogInfo((object)string.Format("MapIndex : {0}", this.ixSdMapIndex), "ecmIxSD_SetOffset", ex));

                }
            }
        }

        public int IxSdOffsetAxis
        {
            get
            {
                try
                {
                    ixSdOffsetAxis_f = this.ixSdOffsetAxis;

                    switch (this.devInfo.DeviceType)
                    {
                        case DevType.EtherCAT:
                            #region EtherCAT
                            ElvaVia.EtherCAT.SafeNativeMethods.ecmIxSD_GetOffset(this.ID, this.ixSdMapIndex, ref this.ixSdOffsetType, ref this.ixSdOffset,
                                ref this.ixSdOffsetAxis, ref this.errorCode);

                            if (this.ixSdOffsetAxis != this.ixSdOffsetAxis_f)
                                Log.Add(new LogInfo((object)string.Format("MapIndex : {0}", this.ixSdMapIndex), "ecmSxSD_GetOffset",
                                    string.Format("netID = {0}. ixSdOffsetAxis = {1}", this.ID, this.ixSdOffsetAxis), this.errorCode, LogLevel.ALL));
                            #endregion
                            break;

                    }

                }
                catch (System.Exception ex)
                {
                    Log.Add(new LogInfo((object)string.Format("MapIndex : {0}", this.ixSdMapIndex), "ecmSxSD_GetOffset", ex));
                }
                return this.ixSdOffsetAxis;
            }
            set
            {
                try
                {
                    switch (this.devInfo.DeviceType)
                    {
                        case DevType.EtherCAT:
                            #region EtherCAT
                            // Resends the cached offset type and offset along with the new offset
                            // axis.
                            ElvaVia.EtherCAT.SafeNativeMethods.ecmIxSD_SetOffset(ID, ixSdMapIndex, this.ixSdOffsetType, this.ixSdOffset, value, ref errorCode);

                            if (value != this.ixSdOffsetAxis)
                                Log.Add(new LogInfo((object)string.Format("MapIndex : {0}", this.ixSdMapIndex), "ecmIxSD_SetOffset"
                                    , string.Format("netID = {0}. ixSdOffsetAxis = {1} → {2}", this.ID, this.ixSdOffsetAxis, value), this.errorCode, LogLevel.SETUPCHANGE));
                            #endregion
                            break;
                    }

                    if (this.errorCode == 0)
                    {
                        this.ixSdOffsetAxis = value;
                    }
                }
                catch (System.Exception ex)
                {
                    Log.Add(new LogInfo((object)string.Format("MapIndex : {0}", this.ixSdMapIndex), "ecmIxSD_SetOffset", ex));

                }
            }
        }

        public bool IxSdLatchMode
        {
            get
            {
                try
                {
                    this.ixSdLatchMode_f = this.ixSdLatchMode;

                    switch (this.devInfo.DeviceType)
                    {
                        case DevType.EtherCAT:
                            #region EtherCAT
                            // Latch mode has its own get and set calls and shares no cache with
                            // the other IxSd settings.
                            this.ixSdLatchMode = ElvaVia.EtherCAT.SafeNativeMethods.ecmIxSD_GetLatchMode(this.ID, this.ixSdMapIndex, ref this.errorCode);


                            if (this.ixSdLatchMode != this.ixSdLatchMode_f)
                                Log.Add(new LogInfo((object)string.Format("MapIndex : {0}", this.ixSdMapIndex), "ecmIxSD_GetLatchMode",
                                    string.Format("netID = {0}. sdLatchMode = {1}", this.ID, this.ixSdLatchMode), this.errorCode, LogLevel.ALL));
                            #endregion
                            break;
                    }



                }
                catch (System.Exception ex)
                {
                    Log.Add(new LogInfo((object)string.Format("MapIndex : {0}", this.ixSdMapIndex), "ecmIxSD_GetLatchMode", ex));
                }
                return this.ixSdLatchMode;
            }
            set
            {
                try
                {
                    switch (this.devInfo.DeviceType)
                    {
                        case DevType.EtherCAT:
                            #region EtherCAT
                            ElvaVia.EtherCAT.SafeNativeMethods.ecmIxSD_SetLatchMode(ID, ixSdMapIndex, value, ref errorCode);

                            if (value != this.ixSdLatchMode)
                                Log.Add(new LogInfo((object)string.Format("MapIndex : {0}", this.ixSdMapIndex), "ecmIxSD_SetLatchMode", string.Format("netID = {0}. sdLatchMode = {1} → {2}"
                                    , this.ID, this.ixSdLatchMode, value), this.errorCode, LogLevel.SETUPCHANGE));
                            #endregion
                            break;
                    }

                    if (this.errorCode == 0)
                    {
                        this.ixSdLatchMode = value;
                    }
                }
                catch (System.Exception ex)
                {
                    Log.Add(new LogInfo((object)string.Format("MapIndex : {0}", this.ixSdMapIndex), "ecmIxSD_SetLatchMode", ex));
                }
            }
        }

        #endregion IxSd
    }




}
