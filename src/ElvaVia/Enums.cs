namespace ElvaVia
{
    /// <summary>
    /// comLib내의 모든 enums들을 정의 합니다.
    /// </summary>    
    public class Enums
    {
        /// <summary>
        /// Project 폴더안에 모든 파일들을 파일 타입별로 분류 합니다.
        /// </summary>
        public enum ProjectType { cs, xml, vb, G, txt };


    }

}

namespace ElvaVia.IO
{
    /// <summary>
    /// ChInfo_AIO
    /// 아날로그 IO의 채널 및 ch수 필요시 추가 할 수 있도록
    /// DevInfo_IO에서 경로 분리 시킴. 
    /// </summary>
    public class ChInfo_AIO : iChInfo
    {
        public string Name { get; set; }

        /// <summary>
        /// Returns the global channel, not the local one.
        /// </summary>
        public int Channel { get { return globalCh; } }

        public bool IsVisible { get; set; }

        public Item.IoType IoType { get; set; }

        protected DevInfo_IO info;
        protected int globalCh = 0;
        protected int localCh = 0;
        protected int nodeID;

        protected int errorCode = 0;
        protected bool isSuccess = false;

        public Item.AioMode aioMode;

        public int color;

        /// <summary>
        /// info must not be null; its axisID becomes this channel's node ID.
        /// </summary>
        public ChInfo_AIO(DevInfo_IO info, int channel, Item.AioMode aioMode)
        {
            this.info = info;
            this.globalCh = channel;
            // Local channel is the global number minus the device offset, e.g. channel 10 with
            // chOffset 8 gives local 2.
            this.localCh = channel - info.chOffset;
            this.nodeID = info.axisID;
            this.aioMode = aioMode;
        }
    }
}
