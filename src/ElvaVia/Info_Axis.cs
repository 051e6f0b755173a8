/*
 * Holds the state of one motion axis: the device it belongs to, status, home, mode, speed, limit,
 * sync and stop settings, and, for EtherCAT axes, the process-data (PDO) structures and native
 * buffer pointers used to talk to the slave. Most setting fields come in pairs with a `_prv` twin
 * declared right after it. The constructor reads the device type from the owning `Info_Mot`,
 * builds the display name and runs device-specific setup. For an EtherCAT slave axis, that setup
 * resolves the slave, picks the PDO structure types by servo type and locates the PDO buffers. It
 * then seeds and writes the output PDO and subscribes to `Axes.axisIndexChangeEvent`, which
 * `Dispose` later removes. Last, it copies the device speed and home-speed patterns into the
 * `app*` arrays the UI works with.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.InteropServices;
using ElvaVia.EtherCAT;
using ElvaVia.EtherCAT.Slave;

namespace ElvaVia
{
    public partial class Info_Axis : IDisposable
    {
        #region Device Information (from Device)

        #region Device Value

        /// <summary>
        /// Set once in the constructor from `motInfo.devInfo.DeviceType`. It chooses the setup
        /// branch and, in `Dispose`, whether the event handler must be removed.
        /// </summary>
        private readonly DevType deviceType;

        /// <summary>
        /// Backing value for the `Custom` naming mode only. The other modes in `AxisName` build the
        /// name from `ID` and ignore this field.
        /// </summary>
        private string axisName;

        /// <summary>
        /// Public and starting at zero. No code in this class writes it.
        /// </summary>
        public int errorCode = 0;

        #endregion

        #region Motion Status


        /// <summary>
        /// Each status field and its `_prv` twin start at the same value, so the pair reads as
        /// unchanged until one side is assigned.
        /// </summary>
        public bool servoOnState = false;
        private bool servoOnState_prv = false;


        public int motorState = 0;
        private int motorState_prv = 0;


        int mioState = 0;

        public int connectState = 0;
        #endregion

        #region Motion Complete

        public bool isRepeat = false;
        /// <summary>
        /// Starts at 1 while `isRepeat` starts false, so a new axis begins in the done state with
        /// no repeat running.
        /// </summary>
        public int isDone = 1;


        #endregion

        #region Motion Speed

        //속도는 PC 에서 계산 하는것으로 변경 (2020.11.02)

        public int appSpeedMode;
        /// <summary>
        /// When `ID` is not -1, the constructor copies this into `appSpeedMode` after
        /// `GetSpeedPattern` runs. From then on the two can be changed independently.
        /// </summary>
        public int axisSpeedMode; //LS,HS

        #endregion

        #region Home

        int home_PosClrMode = 0;
        int home_PosClrMode_prv = 0;

        int home_Direction = 0;
        int home_Direction_prv = 0;

        int home_EzCount = 0;
        int home_EzCount_prv = 0;

        double home_Offset = 0.0;
        double home_Offset_prv = 0.0;

        double home_EscapeDistance = 0.0;
        double home_EscapeDistance_prv = 0.0;

        int touchProbeEdge = 0;
        int touchProbeEdge_prv = 0;

        int homeIsBusy = 0;
        int homeSuccess = 0;

        #endregion

        #region Mode

        int mode_Control = 0;
        int mode_Control_prv = 0;

        int torque_Limit_Enable = 0;
        int torque_Limit_Enable_prv = 0;

        int torque_LimitN = 0;
        int torque_LimitN_prv = 0;

        int torque_LimitP = 0;
        int torque_LimitP_prv = 0;

        int torque_VelocityLimit = 0;
        int torque_VelocityLimit_prv = 0;

        /// <summary>
        /// Separate from the public `targetVelocity` below. Both start at zero.
        /// </summary>
        int velocity = 0;

        public int targetVelocity = 0;


        #endregion

        #region Mode Input Output

        int mode_Input = 0;
        int mode_Input_prv = 0;

        int mode_Output = 0;
        int mode_Output_prv = 0;

        /// <summary>
        /// Unlike most `_prv` twins in this class, this pair is public, so outside code can read or
        /// reset the prior value as well.
        /// </summary>
        public int isReverse = 0;
        public int isReverse_prv = 0;


        #endregion

        #region Position Value

        /// <summary>
        /// Three position sets are kept side by side: plain, `_Motor` and `_preCorr`. All start at
        /// zero.
        /// </summary>
        private double commandPosition = 0;
        private double feedbackPosition = 0;

        private double commandPosition_Motor = 0;
        private double feedbackPosition_Motor = 0;

        
        private double commandPosition_preCorr = 0;
        private double feedbackPosition_preCorr = 0;

        #endregion

        #region Count Value

        /// <summary>
        /// `commandCount` and `feedbackCount` are ints, while the `_Motor` and `_preCorr` counts
        /// below are doubles, so only the latter can hold fractional counts.
        /// </summary>
        private int commandCount = 0;
        private int feedbackCount = 0;

        private double commandCount_Motor = 0;
        private double feedbackCount_Motor = 0;
        
        private double commandCount_preCorr = 0;
        private double feedbackCount_preCorr = 0;

        #endregion

        #region Speed

        private double commandSpeed = 0; //UI 표시는 Pulse/sec  PC 연산은 Pulse/tick
        private double feedbackSpeed = 0; //UI 표시는 Pulse/sec  PC 연산은 Pulse/tick

        #endregion

        #region Torque

        private double torque;

        public double targetTorque = 0.0;
        #endregion

        #region Soft Limit

        int softLimit_Enable = 0;
        int softLimit_Enable_prv = 0;

        /// <summary>
        /// Only the prior soft-limit values are declared here. The current `softLimit_N` and
        /// `softLimit_P` are declared further down with int-range defaults.
        /// </summary>
        double softLimit_N_prv = 0.0f;
        double softLimit_P_prv = 0.0f;

        int softLimit_StopMode = 0;
        int softLimit_StopMode_prv = 0;


        #endregion

        #region Ring Counter

        int ringCounter_Enable = 0;
        int ringCounter_Enable_prv = 0;

        /// <summary>
        /// Has no `_prv` twin, unlike the neighbouring ring-counter fields.
        /// </summary>
        int ringCounter_Target = 0;

        int ringCounter_Direction = 0;
        int ringCounter_Direction_prv = 0;


        bool ringCounter_AbsMode = false;
        bool ringCounter_AbsMode_prv = false;
        #endregion

        #region Status

     
        int logic_Alarm = 0;
        int logic_Alarm_prv = 0;

        int mode_Alarm = 0;
        int mode_Alarm_prv = 0;


        int mode_ServoOffMove = 0;
        int mode_ServoOffMove_prv = 0;

        int logic_CMP = 0;
        int logic_CMP_prv = 0;

        int logic_DR = 0;
        int logic_DR_prv = 0;

        int logic_NEL = 0;
        int logic_NEL_prv = 0;


        int logic_PEL = 0;
        int logic_PEL_prv = 0;

        int mode_EL = 0;
        int mode_EL_prv = 0;


        int logic_ERC = 0;
        int logic_ERC_prv = 0;

        int out_ERC = 0;
        int out_ERC_prv = 0;

        int logic_EZ = 0;
        int logic_EZ_prv = 0;

     
        int enable_INP = 0;
        int enable_INP_prv = 0;

        int logic_INP = 0;
        int logic_INP_prv = 0;

        int logic_LTC = 0;
        int logic_LTC_prv = 0;

        int source_LTC2 = 0;
        int source_LTC2_prv = 0;

        int logic_ORG = 0;
        int logic_ORG_prv = 0;

        int sd_Enable = 0;
        int sd_Enable_prv = 0;

        int sd_Logic = 0;
        int sd_Logic_prv = 0;

        int sd_Latch = 0;
        int sd_Latch_prv = 0;

        int sd_Mode = 0;
        int sd_Mode_prv = 0;

        int mode_STA = 0;
        int mode_STA_prv = 0;

        int trigger_STA = 0;
        int trigger_STA_prv = 0;

        int mode_STP = 0;
        int mode_STP_prv = 0;

        int counter_CLR = 0;
        int counter_CLR_prv = 0;

        int sigType_CLR = 0;
        int sigType_CLR_prv = 0;


        int pWidth_CMP = 0;
        int pWidth_CMP_prv = 0;
        int onTime_ERC = 0;
        int onTime_ERC_prv = 0;

        int logic_SVON = 0;
        int logic_SVON_prv = 0;

        int filter_Enable = 0;
        int filter_Enable_prv = 0;

        int filter_Enable_Enc = 0;
        int filter_Enable_Enc_prv = 0;

        int filter_Enable_PAPB = 0;
        int filter_Enable_PAPB_prv = 0;


        int ignore_NEL = 0;
        int ignore_NEL_prv = 0;

        int ignore_PEL = 0;
        int ignore_PEL_prv = 0;

        int type_NEL = 0;
        int type_NEL_prv = 0;

        int type_PEL = 0;
        int type_PEL_prv = 0;

        #endregion

        #region Master Inposition

        /// <summary>
        /// Master in-position and position-correction flags, each paired with a prior value and all
        /// starting false.
        /// </summary>
        private bool masterInposition_Enable = false;
        private bool masterInposition_Enable_prv = false;

        private double masterInposition_Range = 0.0;
        private double masterInposition_Range_prv = 0.0;


        private bool enable_PosCorrection = false;
        private bool enable_PosCorrection_prv = false;

        #endregion

        #region Master Slave

        private int masterSlave_Enable = 0;
        private int masterSlave_Enable_prv = 0;

        /// <summary>
        /// Public, while its `_prv` twin and the other master/slave fields are private.
        /// </summary>
        public int masterSlave_MasterAxisID = 0;
        private int masterSlave_MasterAxisID_prv = 0;

        /// <summary>
        /// Has no `_prv` twin, unlike the other master/slave settings.
        /// </summary>
        private int masterSlave_IsInverse = 0;

        private double masterSlave_Ratio = 0.0f;
        private double masterSlave_Ratio_prv = 0.0f;

		#endregion

		#region Ethercat

		/// <summary>
		/// Native flag, digital-input and home-flag structures. They are created only in the
		/// EtherCAT branch of the constructor and stay at their defaults for other device types.
		/// </summary>
		SafeNativeMethods.TEcmSxSt_Flags MotFlag;
		SafeNativeMethods.TEcmSxSt_DI DI;
		SafeNativeMethods.TEcmHomeSt_Flags homeFlag;

		/// <summary>
		/// Declared `dynamic` because they hold whichever servo-specific `InPDO`/`OutPDO` type the
		/// constructor picks. They stay null for non-EtherCAT devices and for servo types without a
		/// matching case.
		/// </summary>
		public dynamic outPDO, inPDO;
		public List<ParamData> paramList;
		/// <summary>
		/// Created only in the EtherCAT branch of the constructor.
		/// </summary>
		SafeNativeMethods.TEcLogicAddr sigAddr;

		/// <summary>
		/// Addresses of this axis's input and output PDO regions in the native buffers. Each one is
		/// the slave buffer start, shifted by the PDO structure size times `indexOnSlave` when
		/// duplicated indexes are in use.
		/// </summary>
		IntPtr inPdoPtr, outPdoPtr;

		#endregion

		#region AxisName Change event
		/// <summary>
		/// Created in the constructor only after the first `AxisName` assignment. Because of that
		/// order, the setter's null check keeps the initial name from raising a change
		/// notification.
		/// </summary>
		public AxisNameChange AxisNameChange;
		#endregion

        #endregion

        #region Static Information

        /// <summary>
        /// The initializer object is replaced by the `AInfo` passed to the constructor, so `ID`,
        /// `axisNumber` and all EtherCAT lookups read the caller's instance.
        /// </summary>
        public AInfo info = new AInfo();
        private Info_Mot motInfo;//Ethercat 에서 Motion Flag 등의 정보를 불러오기 위해 필요함

        #endregion

        #region repeat move

        /// <summary>
        /// Default interval for repeated moves. `repeatCount` starts at zero.
        /// </summary>
        public int repeatInterval = 500;
        public int repeatCount = 0;

        #endregion

        #region Speed

        public bool isTimeMode = false;

        /// <summary> 축별 속도 정의 </summary>
        public double[] appSpeed = new double[6]; //Form 에서 사용하는 속도 (index 는 enum 참조)

        //속도는 PC 에서 계산 하는것으로 변경 ( 개별 축 속도 = 현재 축 속도 * 축속도 배율(CUR/LOW) )
        public double[] axisSpeed = new double[6]; //value 의 index는 AXIS_SPEED_MODE 참조
        
        /// <summary> [0] Start [1] Work [2] Final </summary>
        public int[] originSpeed = new int[3];

        /// <summary>
        /// Ratios start at 1, so speeds scale unchanged until a ratio is assigned. Applying ratio
        /// changes is enabled from the start.
        /// </summary>
        public double speedRatio = 1;
        public double speedRatio_f = 1;
        public bool isApplyRatioChange = true;
        public bool isSpeedChanging = false;

        #endregion

        #region Home Speed

        //속도는 PC 에서 계산 하는것으로 변경
        public int[] axisHomeSpeedMode = new int[3]; //LS,HS
        /// <summary>
        /// Three-entry home speed sets read from the device. The constructor copies all three
        /// entries of each into the matching `appHome*` array below.
        /// </summary>
        public double[] axisHomeWorkSpeed = new double[3];
        public double[] axisHomeAccSpeed = new double[3];
        public double[] axisHomeDecSpeed = new double[3];

        //속도는 PC 에서 계산 하는것으로 변경 (2020.11.02)
        public int[] appHomeSpeedMode = new int[3];
        /// <summary>
        /// UI-side copies of the home speed sets. After construction they are independent of the
        /// `axisHome*` arrays.
        /// </summary>
        public double[] appHomeWorkSpeed = new double[3];
        public double[] appHomeAccSpeed = new double[3];
        public double[] appHomeDecSpeed = new double[3];

        /// <summary> [0] Start [1] Work [2] Low [3] Hooming Offset Convert to pulse unit</summary>
        public int[] originHomeSpeed = new int[4];

        /// <summary>
        /// Home speed ratios mirror the motion speed ratios above and also start at 1.
        /// </summary>
        public double homeSpeedRatio = 1;
        public double homeSpeedRatio_f = 1;
        public bool isApplyHomeRatioChange = true;
        public bool isHomeSpeedChanging = false;

        #endregion

        #region Home

        int home_Mode = 0;
        int home_Mode_prv = 0;

        /// <summary>
        /// Both two-byte arrays are set to null by `Dispose(true)`.
        /// </summary>
        public byte[] touchProbeValue = new byte[2];
        public byte[] touchProbeValue_prv = new byte[2];

        #endregion

        #region Mode

        /// <summary>
        /// Starts at 1, unlike most mode fields here, which start at zero.
        /// </summary>
        int mode_Absolute = 1;
        int mode_Absolute_prv = 1;

        #endregion

        #region Unit Ratio

        /// <summary>
        /// A ratio of 1 leaves values unscaled.
        /// </summary>
        double inoutRatio = 1;
        double inoutRatio_prv = 1;

        #endregion

        #region Misc

        /// <summary>
        /// Feedback speed checking starts enabled (1), with an interval of 50 in whatever unit the
        /// caller uses.
        /// </summary>
        int isFeedbackSpeedCheck = 1;
        int isFeedbackSpeedCheck_prv = 1;

        int feedbackSpeedCheckInterval = 50;
        int feedbackSpeedCheckInterval_prv = 50;

        /// <summary>
        /// Two public masks, both starting at zero.
        /// </summary>
        public int interruptMask = 0;
        public int interruptMaskSetup = 0;


        /// <summary>
        /// Default distances are symmetric around zero, -100000 and +100000. They are exposed
        /// unchanged through `Distance0` and `Distance1`.
        /// </summary>
        double distance0 = -100000;
        double distance1 = 100000;

        /// <summary>
        /// Default positions are 0, 100000 and 100000. They are exposed through `Position0` to
        /// `Position2`.
        /// </summary>
        double position0 = 0;
        double position1 = 100000;
        double position2 = 100000;

        public double Distance0
        {
            get { return this.distance0; }
            set { this.distance0 = value; }
        }

        public double Distance1
        {
            get { return this.distance1; }
            set { this.distance1 = value; }
        }

        public double Position0
        {
            get { return this.position0; }
            set { this.position0 = value; }
        }
        public double Position1
        {
            get { return this.position1; }
            set { this.position1 = value; }
        }
        public double Position2
        {
            get { return this.position2; }
            set { this.position2 = value; }
        }

        /// <summary> 0: 원점 찾기 시작, 1: 원점 검색 방향으로 진행된 Pulse 수(초기 출력시 0), 2: 원점 이탈 확인, 3: EZ 신호검출 </summary>
        public List<double> OrgPosList = new List<double>(new double[] { 0, 0, 0, 0 });

        /// <summary>
        /// Distance and speed unit factors start at 1.
        /// </summary>
        double unitDistance = 1;
        double unitDistance_prv = 1;

        double unitSpeed = 1;
        double unitSpeed_prv = 1;

        #endregion

        #region Soft Limit

        /// <summary>
        /// `int.MinValue` and `int.MaxValue` are stored as doubles, so the default soft limits span
        /// the whole int range.
        /// </summary>
        double softLimit_N = int.MinValue;
        double softLimit_P = int.MaxValue;

        #endregion

        #region Axis Visible

        /// <summary>
        /// Axes start visible and unselected.
        /// </summary>
        private bool isVisible = true;
        public bool IsVisible
        {
            get { return this.isVisible; }
            set { this.isVisible = value; }
        }

        public bool isSelected = false;

        #endregion

        #region Ring Counter

        /// <summary>
        /// Ring counter bounds default to 0 and 100000, with matching prior values.
        /// </summary>
        int ringCounter_Min = 0;
        int ringCounter_Min_prv = 0;
        int ringCounter_Max = 100000;
        int ringCounter_Max_prv = 100000;
        #endregion

        /// <summary>
        /// `ID` reads `info.axisID`. `axisNumber` adds `axisOffset` to `axisIndex`; for example,
        /// axisIndex 3 with axisOffset 4 gives 7.
        /// </summary>
        public int ID { get { return this.info.axisID; } }
        public int axisNumber { get { return this.info.axisIndex + this.info.axisOffset; } }
        /// <summary>
        /// Combines `ID` with the current `AxisName`. For example, `ID` 2 in `Base_0` decimal mode
        /// gives "[2] Axis 2".
        /// </summary>
        public override string ToString() { return string.Format("[{0}] {1}", this.ID, this.AxisName); }

        /// <summary>
        /// The getter rebuilds the name on each read from `AppState` settings. `Custom` returns the
        /// stored `axisName`. `Base_0` uses `ID` and `Base_1` uses `ID` + 1. Decimal mode can
        /// append the hex value in parentheses; otherwise the hex value is used alone. Example:
        /// `ID` 10 in `Base_1` with both decimal and hex flags set gives "Axis 11 (B)". A naming
        /// type not handled here returns an empty string.
        /// </summary>
        public string AxisName
        {
            get
            {
                string name = string.Empty;
                switch (AppState.axisNameType)
                {
                    case Item.AxisNameType.Custom:
                        name = this.axisName;
                        break;
                    case Item.AxisNameType.Base_0:
                        if (AppState.isAxisNameDecID)
                        {
                            name = string.Format("Axis {0}", ID);
                            if (AppState.isAxisNameHexaID) name += string.Format(" ({0:X})", ID);
                        }
                        else name = string.Format("Axis {0:X}", ID);
                        break;
                    case Item.AxisNameType.Base_1:
                        if (AppState.isAxisNameDecID)
                        {
                            name = string.Format("Axis {0}", ID + 1);
                            if (AppState.isAxisNameHexaID) name += string.Format(" ({0:X})", ID + 1);
                        }
                        else name = string.Format("Axis {0:X}", ID + 1);
                        break;
                }
                return name;
            }
            set
            {
                // Assigning the same name returns early, so listeners hear only real changes. The
                // notification carries `info.axisIndex`, not `ID`.
                if (this.axisName == value) return;
                this.axisName = value;
                if (this.AxisNameChange != null) this.AxisNameChange.Change(this.info.axisIndex, new NameChangeEventArgs(value));
            }
        }

        #region Sync

        private bool sync_Enable = false;
        private bool sync_Enable_prv = true;

        private int sync_RefAxis = 0;
        private int sync_RefAxis_prv = -1;

        private int sync_Type = 0;
        private int sync_Type_prv = -1;

        private int sync_Method = 0;
        private int sync_Method_prv = -1;

        private double sync_Position = 0.0;
        private double sync_Position_prv = -1;


        #endregion

        #region RDP

        double rdpOffset = 0.0f;
        double rdpOffset_prv = -1.0f;

        #endregion

        #region Support Pdo

        public bool canInPdo = false, canOutPdo = false;

        #endregion

        #region Param Manager

        /// <summary>
        /// Param Manager 로 부터 모든 파라메터를 읽었는지 확인, 읽었으면 true 아니면 false
        /// </summary>
        public bool isParamRead = false;

        /// <summary>
        /// 장비에 파라메터 값을 적용 했는지 확인, 적용했으면 true 아니면 false
        /// </summary>
        public bool isParamLoad = false;

        /// <summary>
        /// 원점 검색에 활성화 상태는 화면에서 보여지는 상태와 다르게 관리
        /// </summary>
        public bool isLmInclude = false;


        #endregion

        #region External Stop Input

        private int extStop_Enable = 0;
        private int extStop_Enable_prv = 0;

        private int extStop_Edge = 0;
        private int extStop_Edge_prv = 0;

        private int extStop_OffsetMode = 0;
        private int extStop_OffsetMode_prv = 0;

        private double extStop_Distance = 0;
        private double extStop_Distance_prv = 0;

        private int extStop_OffsetTime = 0;
        private int extStop_OffsetTime_prv = 0;

        public int extStopSourceType = 0;

        private uint extStop_Channel = 0;
        private uint extStop_Channel_prv = 0;


        #endregion

        #region Stop Distance

        private int sd_Channel = 0;
        private int sd_Channel_prv = 0;

        private bool sd_InvertLogic = false;
        private bool sd_InvertLogic_prv = false;

        private uint sd_logicBitAddr = 0;

        private int sd_FilterCount = 0;
        private int sd_FilterCount_prv = 0;

        private double sd_Speed = 0;
        private double sd_Speed_prv = 0;

        private int sd_OffsetType = 0;
        private int sd_OffsetType_prv = 0;

        private double sd_Offset = 0;
        private double sd_Offset_prv = 0;

        #endregion

        #region Ethercat Info

        int indexOnSlave = 0;
        int pdoIndexOffset = 0;
        int pdoEntryOffset = 0;

        public int IndexOnSlave { get { return this.indexOnSlave; } }
        public int PdoIndexOffset { get { return this.pdoIndexOffset; } }
        public int PdoEntryOffset { get { return this.pdoEntryOffset; } }

        #endregion

        /// <summary>
        /// Requires a non-null `motInfo` with `devInfo`. The name is set first, then
        /// `AxisNameChange` is created, then device-specific setup runs, and the speed patterns are
        /// loaded last.
        /// </summary>
        public Info_Axis(Info_Mot motInfo, AInfo info)
        {
            this.deviceType = motInfo.devInfo.DeviceType;

            this.motInfo = motInfo;
            this.info = info;

            //axisName
            string strHeader = string.Empty;
            {
                // Builds the numeric part of the default name from `ID` using the same decimal/hex
                // rules as the `AxisName` getter.
                if (AppState.isAxisNameDecID)
                {
                    strHeader = string.Format("{0}", ID);
                    if (AppState.isAxisNameHexaID) strHeader += string.Format(" ({0:X})", ID);
                }
                else strHeader = string.Format("{0:X}", ID);
            }
            // Device types that compare at or above `IASM_MRCC_ROBO_5D` in the enum order get a
            // "Channel" prefix; all others get "Axis". This goes through the setter, so it is
            // stored in `axisName`.
            AxisName = string.Format("{0} {1}", this.deviceType >= DevType.IASM_MRCC_ROBO_5D ? "Channel " : "Axis ", strHeader);

            this.AxisNameChange = new AxisNameChange();

            // Four device types only get an empty parameter list. EtherCAT gets the full setup.
            // Any other type leaves `paramList` null.
            switch (this.deviceType)
            {
                case DevType.DA14011:
                case DevType.PoLAR:
                case DevType.Winnipec:
                case DevType.POWERLINE:
                    this.paramList = new List<ParamData>();
                    break;

                case DevType.EtherCAT:
                    #region Ethercat 전용 초기화

                    this.MotFlag = new SafeNativeMethods.TEcmSxSt_Flags();
                    this.DI = new SafeNativeMethods.TEcmSxSt_DI();

                    this.homeFlag = new SafeNativeMethods.TEcmHomeSt_Flags();

                    this.sigAddr = new SafeNativeMethods.TEcLogicAddr();

                    this.paramList = new List<ParamData>();

                    // Captures the current `AppState.duplicatedIndexCount` at construction. Each
                    // axis therefore keeps the count that was current when it was built, and later
                    // uses it to offset its PDO pointers.
                    this.indexOnSlave = AppState.duplicatedIndexCount;

                    //ecat platform 은 하나의 slave 에 최대 8개의 servo 가 연결되도록 설계되어있다.
                    //8개의 servo 는 2개의 mioc 로부터 제어하여야 하는데 4axis 는 1개의 mioc 회선을
                    //점유하여 제어한다. 따라서 5~8axis 는 가상의 axisId 를 부여하여 2개의 ethercat
                    //slave configuration 을 추가하여 운용된다. 따라서 실제 identifier 를 위한 axisID
                    //와 내부적인 slave 의 axisIndex 는 서로 다르다.
                    //여기서는 1mioc 당 axisIndex 0~3 까지 2mioc 당 axisIndex 0~7 까지의 index 를 다루고,
                    //axisID 는 제외처리된다. 모든 ecat 관련 테스트는 axisIndex 에 따라 수행한다.
                    //[2020.09.15] 지금 ethercat 에서는 isSlave 는 모두 true 이다.
                    if (this.info.isSlave)
                    {

                        // Resolves the slave index from the physical address, then reads that
                        // slave's configuration into `sCfg`. Both native calls report status
                        // through `result`.
                        SafeNativeMethods.TEcSlaveCfg sCfg = new SafeNativeMethods.TEcSlaveCfg();

                        int result = 0;
                        int slaveIndex = SafeNativeMethods.ecSlv_PhysAddr2SlvIdx(motInfo.ID, info.physAddr, ref result);
                        SafeNativeMethods.ecCfg_GetSlaveConfig(motInfo.ID, slaveIndex, ref sCfg, ref result);

                        this.connectState = 8; // [2020.09.15] 연결상태 하드코딩됨

                        // Each listed servo type gets its own PDO structure pair and both
                        // capability flags. Any other servo type leaves the PDOs null and both
                        // flags false.
                        switch (this.info.servoType)
                        {
                            case Item.ServoType.ETS_OHT:
                                this.inPDO = new ETS_OHT.InPDO();
                                this.outPDO = new ETS_OHT.OutPDO();

                                this.canInPdo = true;
                                this.canOutPdo = true; // [2020.09.15] 설정상의 slave type 을 정의하기 위해 switch statement 가 사용된다.
                                break;
                            case Item.ServoType.CMC:
                                this.inPDO = new CMC.InPDO();
                                this.outPDO = new CMC.OutPDO();

                                this.canInPdo = true;
                                this.canOutPdo = true; // [2020.09.15] 설정상의 slave type 을 정의하기 위해 switch statement 가 사용된다.
                                break;
                            case Item.ServoType.ETS_MC02P:
                                this.inPDO = new ETS_MC02P.InPDO();
                                this.outPDO = new ETS_MC02P.OutPDO();

                                this.canInPdo = true;
                                this.canOutPdo = true; // [2020.09.15] 설정상의 slave type 을 정의하기 위해 switch statement 가 사용된다.
                                break;
                            case Item.ServoType.EMS:
                                this.inPDO = new EMS.InPDO();
                                this.outPDO = new EMS.OutPDO();

                                this.canInPdo = true;
                                this.canOutPdo = true; // [2020.09.15] 설정상의 slave type 을 정의하기 위해 switch statement 가 사용된다.
                                break;
                            default:
                                //PO, MMV
                                break;
                        }

                        //pdo entry member formatting(dirty)
                        //parameter index offset value and pdo entry offset is calculation value in device configuration
                        this.pdoIndexOffset = 0x10; // deprecated(inPdoIndex 에 계산 되어있음)
                        this.pdoEntryOffset = 0x800; // deprecated(inPdoEntry 에 계산 되어있음)

                        // Both buffers are requested at index 0 for this physical address. A zero
                        // pointer later clears the matching capability flag.
                        this.inPdoPtr = SafeNativeMethods.ecSlv_InPDO_GetBufPtr(motInfo.ID, info.physAddr, 0, ref result);
                        this.outPdoPtr = SafeNativeMethods.ecSlv_OutPDO_GetBufPtr(motInfo.ID, info.physAddr, 0, ref result);

                        //Duplicated Index
                        if (AppState.duplicatedIndexCount > 0)
                        {
                            if (inPDO != null) this.inPdoPtr += (int)Marshal.SizeOf((dynamic)inPDO) * indexOnSlave;
                            if (outPDO != null) this.outPdoPtr += (int)Marshal.SizeOf((dynamic)outPDO) * indexOnSlave;
                        }

                        // These checks can only turn a flag off. A servo type that set no flag
                        // stays false even when a pointer was found.
                        if (canInPdo) this.canInPdo = inPdoPtr != IntPtr.Zero;
                        if (canOutPdo) this.canOutPdo = outPdoPtr != IntPtr.Zero;

                        // The initial operation mode and control word are put into the output
                        // structure before `WriteOutPDO` runs, so the first write carries them.
                        if (outPDO != null)
                        {
                            #region axis operation mode

                            // [2020.09.15] OutPDO, ModeOfOperation, CyclicSynchronous Position mode setting
                            ((dynamic)outPDO).Modes_of_Operation = 1;

                            #endregion

                            #region servo on

                            // [2020.09.15] OutPDO, ControlWord ( servo on command )
                            ((dynamic)outPDO).Control_Word = 6;

                            #endregion
                        }

                        // write scheduling
                        WriteOutPDO();

                        // Subscribed only for EtherCAT slave axes. `Dispose` removes it under the
                        // same condition; a new delegate for the same method and instance compares
                        // equal, so the removal matches.
                        Axes.axisIndexChangeEvent += new EventHandler(UpdateEcatSlaveInfo);
                    }
                    else
                    {
                        // For non-slave EtherCAT axes, only these three servo types get the
                        // offsets. For every other type both offsets stay 0.
                        switch (this.info.servoType)
                        {
                            //PCL output param
                            case Item.ServoType.ORIENTAL:
                            case Item.ServoType.AXXD:
                            case Item.ServoType.CRDG:

                
                                //------       ***Important***        --------
                                //set IndexOffset by servo driver type
                                this.pdoIndexOffset = 0x10;
                                this.pdoEntryOffset = 0x800;
                                break;
                        }
                    }

                    #endregion
                    break;
                default:
                    break;
            }

            // An `ID` of -1 skips speed loading, leaving every speed and home-speed array at zero.
            // Otherwise the device values are read and copied so the `app*` values start equal to
            // the `axis*` values.
            if (ID != -1)
            {
                GetSpeedPattern();
                this.appSpeedMode = this.axisSpeedMode;
                for (int i = 0; i < this.axisSpeed.Length; i++) this.appSpeed[i] = this.axisSpeed[i];

                GetHomeSpeed();
                for (int i = 0; i < 3; i++)
                {
                    this.appHomeSpeedMode[i] = this.axisHomeSpeedMode[i];
                    this.appHomeWorkSpeed[i] = this.axisHomeWorkSpeed[i];
                    this.appHomeAccSpeed[i] = this.axisHomeAccSpeed[i];
                    this.appHomeDecSpeed[i] = this.axisHomeDecSpeed[i];
                }
            }
        }
        
        #region Dispose
        /// <summary>
        /// The finalizer passes false, so it only sets the disposed flag and touches no other
        /// objects.
        /// </summary>
        ~Info_Axis()
        {
            Dispose(false);
        }

        /// <summary>
        /// Suppresses finalization after explicit disposal, so the finalizer path does not run
        /// again.
        /// </summary>
        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        bool disposed;

        /// <summary>
        /// The disposed flag makes repeat calls do nothing. Only the explicit path clears the
        /// arrays and the parameter list and removes the event subscription.
        /// </summary>
        protected virtual void Dispose(bool disposing)
        {
            if (this.disposed) return;
            if (disposing)
            {
                this.touchProbeValue = null;
                this.touchProbeValue_prv = null;
                this.paramList = null;

                if (deviceType == DevType.EtherCAT && info.isSlave) Axes.axisIndexChangeEvent -= new EventHandler(UpdateEcatSlaveInfo);
            }

            this.disposed = true;

        }

        #endregion

        #region tempory vars

        /// <summary>
        /// Scratch values kept as fields rather than locals.
        /// </summary>
        double ringCounter_Max_double = 0.0f;

        bool tempBool = false;
        int tempInt = 0;

        #endregion
    }
}
