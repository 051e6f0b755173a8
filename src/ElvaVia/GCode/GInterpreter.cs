/*
 * Feeds a project's motion blocks one at a time to a controller list buffer and tracks run, pause,
 * step-debug and homing state. Init must succeed before Start does anything. Init checks the axes
 * picked by the constructor's bit mask, sets their units and speeds, and opens the buffer. Setting
 * IsRun true starts two tasks. Run queues blocks, and StateCheck polls the controller. The two
 * tasks share RemainCount, runStepState and IsBuildRunning. Either side clearing IsRun ends both
 * tasks.
 */
using System;
using System.Diagnostics;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using static ElvaVia.EtherCAT.SafeNativeMethods;

namespace ElvaVia.GCode
{
    public class GInterpreter
    {
        /// <summary>
        /// Raised with a source name and a line number to show, or with -1 to clear the shown line.
        /// </summary>
        public delegate void OnDebugLineChangeHandler(string editorName, int lineNo);
        public event OnDebugLineChangeHandler DebugLineChangeEvent;

        private bool IsInitCompt { get; set; }

        /// <summary>
        /// Run reads and resets this object's IsDebugMode, IsRunByStep and IsRunForce flags, so
        /// setting them from outside steers the queuing loop.
        /// </summary>
        public GDubugInfo debugInfo;
        GProject project;
        const int MAX_AXIS_COUNT = 8;

        int index = 0;  //Buffer Index(Index number를 다르게 설정시 여러 개의 LIST_MOTION 기능을 제어 할 수 있음)
        /// <summary>
        /// Bit n set means controller axis ID n is used. The constructor turns the mask into
        /// axisList, and the same mask goes to LmBeginList and IxMapAxes.
        /// </summary>
        int mapMask = 0;
        /// <summary>
        /// One out value shared by every controller call here, including those from the Run,
        /// StateCheck and homing tasks, so it holds only the latest call's code.
        /// </summary>
        int errorCode = 0;
        /// <summary>
        /// Holds ascending axis IDs taken from the set bits of mapMask.
        /// </summary>
        int[] axisList;  //pass the number of the axis in the order you want.

        List<GMotionBlock> motionBlockList;

        //Current value
        double[] targetPos = new double[3];

        /// <summary>
        /// Factor from feed to controller speed. Init replaces it with unit / 60: unit 1000 gives
        /// about 16.67, so feed 600 becomes 10000.
        /// </summary>
        float speedScale = 60;
        bool isRun = false;
        /// <summary>
        /// Start sets this to let Run leave its current break wait once. Run clears it after every
        /// block passes the wait.
        /// </summary>
        bool runWithBreak = false;
        double maxSpeed = 100000;

        public bool IsRun
        {
            get { return isRun; }
            // Acts only on a change. True calls LmStart and launches Run and StateCheck, which
            // both poll this property to end. False clears debug mode so no loop stays parked on
            // it.
            set
            {
                if (isRun == value) return;
                isRun = value;
                if (isRun)
                {
                    ZalmeRex.LmStart(index, ref errorCode);
                    Task.Factory.StartNew(() => Run());
                    Task.Factory.StartNew(() => StateCheck());
                }
                else
                {
                    debugInfo.IsDebugMode = false;
                }
            }
        }
        /// <summary>
        /// True while Run is still queuing blocks; StateCheck does not end the run before it turns
        /// false.
        /// </summary>
        bool IsBuildRunning { get; set; }

        public List<string> errorList = new List<string>();
        /// <summary>
        /// Returns false with reasons in errorList when axes are missing, there are no blocks or no
        /// moveable block, a buffer call fails, or anything throws. Only success sets IsInitCompt,
        /// which Start and Resume require.
        /// </summary>
        public bool Init()
        {
            try
            {
                IsInitCompt = false;
                errorList.Clear();

                // This does not return at once. The message is collected, and the count check
                // after the axis scan reports it together with any empty axis.
                if (ZalmeRex.Device.Motion.AxisCount < axisList.Count()) errorList.Add("Not Enough Axis");

                if(motionBlockList.Count == 0)
                {
                    errorList.Add("There are no moveable blocks");
                    return false;
                }

                foreach (int a in axisList)
                {
                    if (!ZalmeRex.Device.Motion.axisList.Exists(x=> x.ID.Equals(a)))
                        errorList.Add(string.Format("\tAxis {0:00} is empty", a));
                }
                if (errorList.Count > 0) return false;

                // For each axis this turns the servo on, sets unit distance and unit speed from
                // that axis's inch or mm setting, then sets a speed pattern from its maxSpeed.
                // speedScale and maxSpeed are fields, so the last axis in axisList leaves its
                // values.
                for (int i = 0; i < axisList.Length; i++)
                {
                    ZalmeRex.SetServoOn(axisList[i], true, ref errorCode);

                    Info_Axis ax = ZalmeRex.Device.Motion.axisList.Find(x => x.ID.Equals(axisList[i]));
                    double unit = project.machineInfo.usingInch ? project.machineInfo.axisSetup[ax.info.axisIndex].unitDist_inch : project.machineInfo.axisSetup[ax.info.axisIndex].unitDist_mm;
                    ax.UnitDistance = unit;
                    ax.UnitSpeed = unit;
                    speedScale = (float)(unit / 60);
                    maxSpeed = project.machineInfo.axisSetup[ax.info.axisIndex].maxSpeed;
                    ZalmeRex.SetSpeedPattern(axisList[i], 2, maxSpeed, maxSpeed, maxSpeed, 0, maxSpeed, ref errorCode);
                }

                if (!ZalmeRex.LmBeginList(index, mapMask, ref errorCode))
                {
                    errorList.Add(string.Format("LmBeginList failed : {0} ({1})", errorCode, Log.GetErrorString(errorCode)));
                    return false;
                }

                if (!ZalmeRex.LmClearQueue(index, ref errorCode))
                {
                    errorList.Add(string.Format("LmClearQueue failed : {0} ({1})", errorCode, Log.GetErrorString(errorCode)));
                    return false;
                }

                // Depth is four entries per block, so 50 blocks give 200.
                if (!ZalmeRex.LmSetQueDepth(index, motionBlockList.Count * 4, ref errorCode))
                {
                    errorList.Add(string.Format("LmSetQueDepth failed : {0} ({1})", errorCode, Log.GetErrorString(errorCode)));
                    return false;
                }

                if (!ZalmeRex.IxMapAxes(index, mapMask, ref errorCode))
                {
                    errorList.Add(string.Format("IxMapAxes failed : {0} ({1})", errorCode, Log.GetErrorString(errorCode)));
                    return false;
                }

                // An empty list already returned above; this catches a list whose blocks are all
                // non-moving.
                int first = motionBlockList.FindIndex(x => x.IsMove);
                int last = motionBlockList.FindLastIndex(x => x.IsMove);
                if (first < 0 || last < 0)
                {
                    errorList.Add("There are no moveable blocks");
                    return false;
                }

                IsInitCompt = true;

                // Homing runs on every controller axis, not just those in mapMask, and only after
                // IsInitCompt is already true.
                if (project.machineInfo.isHomingOnInit)
                {
                    ZalmeRex.Motion.axisList.ForEach(x => x.HomeMove(0, 1));
                }

                return true;
            }
            catch (Exception e)
            {
                errorList.Add(e.ToString());
                return false;
            }
        }

        /// <summary>
        /// The project's own block list is kept by reference, so changes to it are seen here.
        /// </summary>
        public GInterpreter(GProject project, int mapMask)
        {
            this.mapMask = mapMask;
            this.project = project;
            motionBlockList = project.motionBlockList;

            debugInfo = new GDubugInfo(project);

            List<int> axisList = new List<int>();
            // Scans bits 0 to 31 (8 * sizeof(int)). For example, mapMask 11 (binary 1011) gives
            // axisList {0, 1, 3}.
            for (int i = 0; i < MAX_AXIS_COUNT * sizeof(int); ++i)
            {
                if (((mapMask >> i) & 1) == 1)
                    axisList.Add(i);
            }
            this.axisList = axisList.ToArray();
        }

        /// <summary>
        /// Item ID for the next queued motion. Run resets it to 0 and adds one per registered
        /// motion.
        /// </summary>
        public int RegistNo { get; set; }
        /// <summary>
        /// StateCheck copies the controller's remaining step count here; Run waits for it to reach
        /// 0 before queuing the next block.
        /// </summary>
        public int RemainCount { get; set; }
        /// <summary>
        /// Holds the lines already reported in the current stop, so the event fires once per line
        /// until a step or a start clears the list.
        /// </summary>
        List<int> debugStepLineList = new List<int>();
        /// <summary>
        /// Walks motionBlockList once, in order, on its own task and returns as soon as IsRun turns
        /// false. For each moveable block it waits for the queue to drain and waits out any break
        /// or debug stop. It then writes before-motion IO, sets the speed and item ID, queues the
        /// motion, and writes after-motion IO. The finally block clears the build flag, debug mode
        /// and the shown line on every exit.
        /// </summary>
        void Run()
        {
            IsBuildRunning = true;
            RegistNo = 0;

            debugStepLineList.Clear();
            // Start runs only after Init, which rejects an empty list, so index 0 exists.
            if (DebugLineChangeEvent != null)
                DebugLineChangeEvent(motionBlockList[0].sourceName, -1);

            try
            {
                foreach (GMotionBlock m in motionBlockList)
                {
                    if (!IsRun) return;
                    if (!(m.IsMove)) continue;

                    // Holds each block until the controller reports no remaining steps. IsRunForce
                    // skips this wait once and is then cleared.
                    while (RemainCount > 0)
                    {
                        if (!IsRun) return;

                        if (debugInfo.IsRunForce)
                        {
                            debugInfo.IsRunForce = false;
                            break;
                        }
                        Thread.Sleep(10);
                    }
                    // Lets the debug side see which block is about to be queued.
                    debugInfo.nextMotionBlock = m;


                    // Once a break is reached, IsDebugMode is set inside this loop, so every later
                    // block also stops here until Start clears it. runWithBreak, or a single
                    // IsRunByStep, lets one block through.
                    while (m.IsBreak || debugInfo.IsDebugMode)
                    {
                        if (!IsRun) return;

                        if (runWithBreak)
                        {
                            break;
                        }

                        if (debugInfo.IsRunByStep)
                        {
                            debugStepLineList.Remove(m.LineIndex);
                            if (DebugLineChangeEvent != null)
                                DebugLineChangeEvent(m.sourceName, -1);
                            debugInfo.IsRunByStep = false;
                            break;
                        }

                        // A line is reported only after StateCheck has seen runStepState 3, and
                        // only once per stop.
                        if (DebugLineChangeEvent != null && !debugStepLineList.Contains(m.LineIndex))
                        {
                            if (runStepState == 3)
                            {
                                debugStepLineList.Add(m.LineIndex);
                                DebugLineChangeEvent(m.sourceName, m.LineIndex);
                            }
                        }

                        debugInfo.IsDebugMode = true;

                        Thread.Sleep(50);
                    }
                    runWithBreak = false;


                    // Before-motion IO is written even for NONE blocks, which the next switch
                    // skips.
                    if (m.HasIOControl && !m.IoAfterMotion)
                        ZalmeRex.DoPutOne(m.IoChannel, m.IoState, ref errorCode);

                    // NONE moves to the next block with no speed, ID or RegistNo change and no
                    // after-motion IO.
                    switch (m.MotionType)
                    {
                        case MotionType.NONE:
                            continue;
                    }

                    ChangeSpeed(m);

                    Debug.WriteLine(string.Format("SetItemID : {0}", RegistNo));
                    // Each registered motion gets the current RegistNo. A type that falls to
                    // default below leaves RegistNo unchanged, so the next motion reuses the same
                    // ID.
                    ZalmeRex.LmxSetNextItemId(index, RegistNo, ref errorCode);

                    switch (m.MotionType)
                    {
                        case MotionType.DWELL:
                            ZalmeRex.LmDelay(index, m.Dwell, ref errorCode);
                            break;
                        case MotionType.RAPID:
                        case MotionType.LINE:
                        case MotionType.HOMING:
                            // All three axes are sent, so an X-Y move still carries the block's Z
                            // target.
                            targetPos[0] = m.space.X.Pos;
                            targetPos[1] = m.space.Y.Pos;
                            targetPos[2] = m.space.Z.Pos;
                            ZalmeRex.IxLineTo(index, targetPos, ref errorCode);
                            Debug.WriteLine(string.Format("IxLine : {0}, {1}", targetPos[0], targetPos[1]));
                            break;
                        case MotionType.CW:
                            // WorkPlane 0, 1 and 2 pick the X-Y, X-Z and Y-Z pairs for the centre
                            // and end point. Any other value queues no arc, but RegistNo still
                            // grows. The last argument is 0 here and 1 in the CCW branch.
                            switch (m.WorkPlane)
                            {
                                case 0:
                                    ZalmeRex.IxArcPTo(index, m.space.X.Pos_Center, m.space.Y.Pos_Center, m.space.X.Pos, m.space.Y.Pos, 0, ref errorCode);
                                    break;
                                case 1:
                                    ZalmeRex.IxArcPTo(index, m.space.X.Pos_Center, m.space.Z.Pos_Center, m.space.X.Pos, m.space.Z.Pos, 0, ref errorCode);
                                    break;
                                case 2:
                                    ZalmeRex.IxArcPTo(index, m.space.Y.Pos_Center, m.space.Z.Pos_Center, m.space.Y.Pos, m.space.Z.Pos, 0, ref errorCode);
                                    break;
                            }
                            Debug.WriteLine(string.Format("CW : {0}, {1}", m.space.X.Pos_Center, m.space.Y.Pos_Center));
                            break;
                        case MotionType.CCW:
                            switch (m.WorkPlane)
                            {
                                case 0:
                                    ZalmeRex.IxArcPTo(index, m.space.X.Pos_Center, m.space.Y.Pos_Center, m.space.X.Pos, m.space.Y.Pos, 1, ref errorCode);
                                    break;
                                case 1:
                                    ZalmeRex.IxArcPTo(index, m.space.X.Pos_Center, m.space.Z.Pos_Center, m.space.X.Pos, m.space.Z.Pos, 1, ref errorCode);
                                    break;
                                case 2:
                                    ZalmeRex.IxArcPTo(index, m.space.Y.Pos_Center, m.space.Z.Pos_Center, m.space.Y.Pos, m.space.Z.Pos, 1, ref errorCode);
                                    break;
                            }
                            Debug.WriteLine(string.Format("CCW : {0}, {1}", m.space.X.Pos_Center, m.space.Y.Pos_Center));
                            break;
                        default:
                            Debug.WriteLine(string.Format("NoneRegist : {0}", m.MotionType));
                            continue;
                    }
                    RegistNo++;

                    // After-motion IO is written right after the motion call returns.
                    if (m.HasIOControl && m.IoAfterMotion)
                        ZalmeRex.DoPutOne(m.IoChannel, m.IoState, ref errorCode);

                    Thread.Sleep(10);
                }
            }
            catch (Exception e)
            {
                errorList.Add(e.ToString());
            }
            finally
            {
                IsBuildRunning = false;
                debugInfo.IsDebugMode = false;
                debugStepLineList.Clear();

                // The last block's source name is used to clear the shown line.
                if (motionBlockList != null && DebugLineChangeEvent != null)
                    DebugLineChangeEvent(motionBlockList[motionBlockList.Count - 1].sourceName, -1);
            }
        }

        /// <summary>
        /// Speed is Feed times speedScale, with 10 used when that is zero; feed 300 at scale 16.67
        /// gives about 5000. IsFirst and IsLast pick one of four argument sets, each zeroing
        /// different speed slots. A middle block with IsSpeedChanged also passes its Feed_prv,
        /// scaled the same way.
        /// </summary>
        void ChangeSpeed(GMotionBlock m)
        {
            double speed = m.Feed * speedScale;
            if (speed == 0) speed = 10;

            if (m.IsFirst)
            {
                if(m.IsLast)
                    ZalmeRex.IxSetSpeedPattern(index, 1, 2, speed, speed, speed, 0, 0, ref errorCode);
                else
                    ZalmeRex.IxSetSpeedPattern(index, 1, 2, speed, speed, 0, 0, speed, ref errorCode);
            }
            else
            {
                if (m.IsLast) {
                    ZalmeRex.IxSetSpeedPattern(index, 1, 2, speed, 0, speed, speed, 0, ref errorCode);
                    
                }
                else
                {
                    if(m.IsSpeedChanged)
                    {
                        double prev = m.Feed_prv * speedScale;
                        ZalmeRex.IxSetSpeedPattern(index, 1, 2, speed, speed, speed, prev, speed, ref errorCode);
                    }
                    else
                        ZalmeRex.IxSetSpeedPattern(index, 1, 2, speed, 0, 0, speed, speed, ref errorCode);
                }
                    
            }
        }

        /// <summary>
        /// Configures and starts homing for the mapped axes, then blocks until a polling task ends.
        /// It returns true only when there is no timeout and every axis in axisList reports the
        /// complete flag. Ready and end speeds are ten times workSpeed, so 100 gives 1000. The
        /// timeout comes from project.machineInfo.homingTimeOut, in milliseconds.
        /// </summary>
        public bool HomeMoveStart(int mode,double workSpeed, double reverseSpeed, int timeOut_ms)
        {
            int netID = ZalmeRex.Device.ID;

            double readySpeed = workSpeed * 10;
            double endSpeed = workSpeed*10;
            List<int> fast2ReadyList = new List<int>();
            foreach (var item in axisList)
                fast2ReadyList.Add(0);

            // Goes over all controller axes and configures only those whose ID bit is set in
            // mapMask.
            for (int i = 0; i < ZalmeRex.Motion.AxisCount; i++)
            {
                int spiIndex = ZalmeRex.Motion[i].ID;

                if (((mapMask >> spiIndex) & 1) == 1)
                {
                    ecmHomeCfg_SetMode(netID, spiIndex, mode, ref errorCode);
                    ecmHomeCfg_SetSpeedPatt(netID, spiIndex, 2,
                        workSpeed, readySpeed, endSpeed, reverseSpeed, ref errorCode);
                }
            }
            // The fourth array argument holds one 0 per axis in axisList.
            ecmHomeMot_MoveStartAll(netID, axisList.Length, axisList, fast2ReadyList.ToArray(), ref errorCode);

            isTimeOut = false;
            // Counts as complete until an axis without the flag is found.
            isCompt = true;
            Task.Factory.StartNew(() =>
            {
                Stopwatch watch = new Stopwatch();
                watch.Start();

                bool busyFlag = false;
                while (true)
                {
                    if (watch.ElapsedMilliseconds > project.machineInfo.homingTimeOut)
                    {
                        isTimeOut = true;
                        break;
                    }

                    // Stops at the first busy axis. Any busy axis means a 100 ms sleep and another
                    // poll.
                    for (int i = 0; i < axisList.Length; i++)
                    {
                        busyFlag = ecmHomeSt_IsBusy(netID, axisList[i], ref errorCode);
                        if (busyFlag) break;
                    }

                    if (busyFlag)
                    {
                        Thread.Sleep(100);
                        continue;
                    }
                    else
                    {
                        TEcmHomeSt_Flags flag = new TEcmHomeSt_Flags();
                        bool completeFlag = true;
                        for (int i = 0; i < axisList.Length; i++)
                        {
                            flag.word = ecmHomeSt_GetFlags(netID, axisList[i], ref errorCode);
                            // Bit 2 of the flag word marks completion: word 4 (binary 100) counts
                            // as complete, word 3 does not.
                            completeFlag = ((flag.word >> 2) & 1) == 1;

                            if (!completeFlag)
                            {
                                isCompt = false;
                                break;
                            }
                        }
                        // Leaves after one full flag check, whether or not every axis completed.
                        break;
                    }
                }
            }).Wait();

            return (!isTimeOut) && isCompt;
        }

        bool isTimeOut = false;
        bool isCompt = false;

        /// <summary>
        /// Pause sets this; Resume does nothing until it is set.
        /// </summary>
        bool isPausing = false;
        /// <summary>
        /// StateCheck writes this through ref. Value 3 lets Run report a debug line and lets
        /// StateCheck end the run.
        /// </summary>
        int runStepState = 0;

        /// <summary>
        /// Does nothing before a successful Init, or while running without a debug stop. When
        /// stopped in debug mode, it releases the stop through runWithBreak and clears the shown
        /// line; the IsRun assignment then changes nothing. On a first start, an IsDebugMode set
        /// beforehand becomes IsRunByStep, so the first stop Run meets is passed once.
        /// </summary>
        public void Start()
        {
            if (!IsInitCompt)
                return;

            if (IsRun)
            {
                if (!debugInfo.IsDebugMode)
                    return;

                debugInfo.IsDebugMode = false;
                runWithBreak = true;

                debugStepLineList.Clear();
                if (DebugLineChangeEvent != null)
                    DebugLineChangeEvent(motionBlockList[0].sourceName, -1);
            }

            IsRun = true;
            debugInfo.IsRunByStep = debugInfo.IsDebugMode;
            debugInfo.IsDebugMode = false;
        }

        public void Resume()
        {
            if (!IsInitCompt) return;
            if (!isPausing) return;
            ZalmeRex.LmStart(index, ref errorCode);
        }

        /// <summary>
        /// Polls the controller on its own task while IsRun holds, copying the step state and
        /// remaining count into fields Run reads. When Run has finished queuing, nothing remains
        /// and the state is 3, it sets IsRun false, which ends both tasks. The list is then closed
        /// with LmEndList. Thread.Sleep(0) only yields, so polling has no fixed delay.
        /// </summary>
        void StateCheck()
        {
            int subIndex = 0;
            int runStepIndex = 0;
            while (IsRun)
            {
                ecmLmSt_GetRunStepInfo(ZalmeRex.Device.ID, index, ref subIndex, ref runStepIndex, ref runStepState, ref errorCode);
                RemainCount = ecmLmSt_GetRemStepCount(ZalmeRex.Device.ID, index, ref errorCode);

                if (!IsBuildRunning && RemainCount == 0)
                {
                    switch (runStepState)
                    {
                        case 3:
                            IsRun = false;
                            break;
                    }
                }
                Thread.Sleep(0);
            }

            ZalmeRex.LmEndList(index, ref errorCode);
        }

        public void Pause()
        {
            ZalmeRex.LmxPause(index, ref errorCode);
            isPausing = true;
        }
        /// <summary>
        /// Clearing IsRun first makes Run and StateCheck leave their loops; StateCheck calls
        /// LmEndList once it sees the change.
        /// </summary>
        public void Stop()
        {
            IsRun = false;
            ZalmeRex.LmxStop(index, ref errorCode);
        }
        #region #### IDisposable ####
        /// <summary>
        /// Only marks the object disposed; the run is not stopped from here.
        /// </summary>
        ~GInterpreter()
        {
            Dispose(false);
        }
        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }
        public bool disposed = false;
        /// <summary>
        /// Disposing stops the run through IsRun and drops the block list. Repeated calls return at
        /// once.
        /// </summary>
        protected virtual void Dispose(bool disposing)
        {
            if (disposed)
                return;

            if (disposing)
            {
                IsRun = false;
                motionBlockList = null;
            }
            disposed = true;
        }
        #endregion
    }
}
