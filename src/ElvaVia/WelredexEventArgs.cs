using System;

namespace ElvaVia {
    public class IxIndex {
        public int ixIndex = 0;
        public int prvIxIndex = 0;
        public event EventHandler IxIndexChangeEvent;
        /// <summary>
        /// Handlers receive the new index as sender and null args; the ixIndex field is never set
        /// here.
        /// </summary>
        public void Change(int ixIndex) {
            if (IxIndexChangeEvent != null) {
                IxIndexChangeEvent(ixIndex, null);
                // Updated only when a handler is subscribed, so without one prvIxIndex keeps its
                // old value.
                prvIxIndex = ixIndex;
            }
        }
    }

    /// <summary>
    /// Item의 이름이 변경하였을 경우 delegate의 전달 파라미터
    /// </summary>
    public class NameChangeEventArgs : EventArgs {
        public string prvName;
        public string name;
        /// <summary>
        /// prvName is left null here; callers must set it after construction.
        /// </summary>
        public NameChangeEventArgs(string newName) { name = newName; }
    }

    /// <summary>
    /// 축의 속도가 변경되었을 경우 delegate의 전달 파라미터
    /// </summary>
    public class SxSpeedChangeEventArgs : EventArgs {
        public int axisNo;
        public string form;
        public Item.SpeedChageSource source;
        public SxSpeedChangeEventArgs(int axisNo) { this.axisNo = axisNo; }

    }

    /// <summary>
    /// Dio 채널별로 입력과 출력을 선택하였을 경우 delegate의 전달 파라미터
    /// </summary>
    public class DioModeChangeEventArgs : EventArgs {
        public int isDo;
        public int deviceIndex;
        public int globalCh;

        public DioModeChangeEventArgs(int deviceIndex, int globalCh, int isDo) {
            this.deviceIndex = deviceIndex;
            this.globalCh = globalCh;
            this.isDo = isDo;
        }
    }

    /// <summary>
    /// 다른 프로젝트에서 Dio 구지를 선택하였을 경우 delegate의 전달 파라미터
    /// </summary>
    public class DioUsageChangeEventArgs : EventArgs {
        public int deviceIndex;
        public int dioUsage;

        public DioUsageChangeEventArgs(int deviceIndex, int dioUsage) {
            this.deviceIndex = deviceIndex;
            this.dioUsage = dioUsage;
        }
    }

    /// <summary>
    /// 축 마스크가 변경되었을 경우 delegate의 전달 파라미터
    /// </summary>
    public class AxisMaskChangeEventArgs : EventArgs {
        public int axisMask;

        public AxisMaskChangeEventArgs(int axisMask) {
            this.axisMask = axisMask;
        }
    }
}
