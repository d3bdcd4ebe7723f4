using System;
using System.Drawing;

namespace CALRIVIA
{
    /// <summary>
    /// The parameters of one exposure, handed from StartBackgroundWorker to the worker.
    /// </summary>
    class BWParams
    {
        public int ExposureTime;        // in units of 0.1 ms
        public bool StartFocus;
        public bool Focus;
        public Point SubFramePos;
        public bool AutoScale;
        public UInt16 BlackPoint;
        public UInt16 WhitePoint;
        public byte Binning;
        public byte FrameType;
        public byte SubFrameSize;
        public bool DownloadOnly;
    }
}
