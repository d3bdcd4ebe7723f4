/*
 * Tests SG4SerialCommunication directly against StandIn cameras: port 41 for ordinary calls, port
 * 46 built with the extra argument "3", and port 42 for the firmware upload run through the
 * Reprogram form's worker. Each LibraryTests test opens port 41 at 115200 in the constructor and
 * closes it in Dispose. An exposure is polled until ExposureState returns to NoStatus. Pixels are
 * read from PixelData as 16-bit values, low byte first.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.IO.Ports;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using SG4SerialInterface;
using Xunit;

namespace Tests
{
    public class CameraOnPort41 : StandIn { public CameraOnPort41() : base(41) { } }
    /// <summary>
    /// Only BlockWhoseXorIsLostIsStoredInItsPlace connects to this port; the "3" is passed to the
    /// StandIn as given.
    /// </summary>
    public class LossyCameraOnPort46 : StandIn { public LossyCameraOnPort46() : base(46, "3") { } }

    public class LibraryTests : IClassFixture<CameraOnPort41>, IClassFixture<LossyCameraOnPort46>, IDisposable
    {
        readonly SG4SerialCommunication sc = new SG4SerialCommunication();
        readonly byte lossyPort;

        public LibraryTests(CameraOnPort41 camera, LossyCameraOnPort46 lossy)
        {
            // Asserted, so every test starts connected.
            Assert.True(sc.OpenCommunication(camera.Port, 115200));
            lossyPort = lossy.Port;
        }

        public void Dispose()
        {
            sc.CloseCommunication();
        }

        /// <summary>
        /// The time is in tenths of a millisecond: 2000 gives the 0.2 s and 1000 the 0.1 s that the
        /// Pixel calls use. Polling gives up after 20 s, and the ImageReady assertion then fails.
        /// </summary>
        void Expose(int tenthsOfMs, byte binning, byte light)
        {
            sc.TakeImage(tenthsOfMs, binning, light);
            Stopwatch sw = Stopwatch.StartNew();
            while (sc.ExposureState != SG4SerialCommunication.ExposureStatus.NoStatus && sw.ElapsedMilliseconds < 20000)
                Thread.Sleep(20);
            Assert.True(sc.ImageReady);
        }

        int PixelAt(int x, int y)
        {
            // Row-major with 2 bytes per pixel. For (420, 300) in a 640-wide frame, i = (300 * 640
            // + 420) * 2 = 384840.
            int i = (y * sc.NumXPixels + x) * 2;
            return sc.PixelData[i] + (sc.PixelData[i + 1] << 8);
        }

        [Fact]
        public void OpenFailsWhereNoCameraAnswers()
        {
            // A port where no camera answers makes OpenCommunication return false rather than
            // throw.
            Assert.False(new SG4SerialCommunication().OpenCommunication(250, 115200));
        }

        [Fact]
        public void ChangesSpeedAndKeepsTalking()
        {
            // The version still reads after the switch to 57600, so the link keeps working; 12345
            // is refused with false.
            Assert.True(sc.ChangeBaudRate(57600));
            Assert.Equal("V1.07", sc.VersionNumber);
            Assert.False(sc.ChangeBaudRate(12345));
        }

        [Fact]
        public void ReadsVersionSerialNumberAndElectronsPerADU()
        {
            Assert.Equal("SG4EMU0001", sc.SerialNumber);
            Assert.Equal(1.5, sc.ElectronsPerADU);
        }

        [Fact]
        public void GuidingParametersAreSetAndReadBack()
        {
            sc.MinMove = 0.3f;
            sc.MaxMove = 4.5f;
            sc.XAggressiveness = 0.5f;
            sc.YAggressiveness = 2f;
            Assert.Equal(0.3f, sc.MinMove);
            Assert.Equal(4.5f, sc.MaxMove);
            // The move limits read back exactly. Aggressiveness comes back in steps of 1/255: 0.5
            // reads as 128/255 (0.5 * 255 = 127.5, rounded up), and 2 reads as 1.
            Assert.Equal(128 / 255f, sc.XAggressiveness);
            Assert.Equal(1f, sc.YAggressiveness);
        }

        [Fact]
        public void FullFrameHasTheStandInsPixels()
        {
            // Binning byte 0 gives the full 640 x 480 frame, 2 gives 2x2 and 255 gives the
            // sub-frame set by SetSubFrame.
            Expose(2000, 0, 1);
            Assert.Equal(640, sc.NumXPixels);
            Assert.Equal(480, sc.NumYPixels);
            for (int y = 0; y < 480; y += 7)
                for (int x = 0; x < 640; x += 3)
                    Assert.Equal(SG4Emulator.Pixel(x, y, 0.2, 1), PixelAt(x, y));
            Assert.Equal(SG4Emulator.Pixel(420, 300, 0.2, 1), PixelAt(420, 300));
        }

        [Fact]
        public void BlockWhoseXorIsLostIsStoredInItsPlace()
        {
            // The same object is reconnected to the lossy port; every row is checked, at every 5th
            // column.
            sc.CloseCommunication();
            Assert.True(sc.OpenCommunication(lossyPort, 115200));
            Expose(1000, 0, 1);
            for (int y = 0; y < 480; y++)
                for (int x = 0; x < 640; x += 5)
                    Assert.Equal(SG4Emulator.Pixel(x, y, 0.1, 1), PixelAt(x, y));
        }

        [Fact]
        public void TwoByTwoFrameSumsFourPixels()
        {
            Expose(1000, 2, 0);
            Assert.Equal(320, sc.NumXPixels);
            Assert.Equal(240, sc.NumYPixels);
            Assert.Equal(2, sc.Binning);
            Assert.Equal(SG4Emulator.Pixel(420, 300, 0.1, 0) + SG4Emulator.Pixel(421, 300, 0.1, 0)
                + SG4Emulator.Pixel(420, 301, 0.1, 0) + SG4Emulator.Pixel(421, 301, 0.1, 0), PixelAt(210, 150));
        }

        [Fact]
        public void SubFrameIsCutWhereItWasCentred()
        {
            // Takes a centre and a size: centre (420, 300) with size 31 starts at (420 - 15, 300 -
            // 15) = (405, 285).
            sc.SetSubFrame(420, 300, 31);
            Expose(1000, 255, 1);
            Assert.Equal(31, sc.NumXPixels);
            Assert.Equal(new System.Drawing.Point(405, 285), sc.SubFrameStart);
            Assert.Equal(SG4Emulator.Pixel(420, 300, 0.1, 1), PixelAt(15, 15));
            Assert.Equal(SG4Emulator.Pixel(405, 315, 0.1, 1), PixelAt(0, 30));

            // The start is kept at least 4 pixels from the top-left edge.
            sc.SetSubFrame(0, 0, 15);
            // Centre (0, 0) with size 15 would start at (-7, -7); the start is clamped to (4, 4).
            Assert.Equal(new System.Drawing.Point(4, 4), sc.SubFrameStart);
        }

        [Fact]
        public void DownloadOnlyResendsTheLastImageInAnotherMode()
        {
            Expose(1000, 0, 1);
            // The fourth argument asks only to download the last image. The expected value uses
            // Pixel's last argument 0, though the frame was exposed with 1.
            sc.TakeImage(0, 0, 0, true);
            while (sc.ExposureState != SG4SerialCommunication.ExposureStatus.NoStatus)
                Thread.Sleep(20);
            Assert.True(sc.ImageReady);
            Assert.Equal(SG4Emulator.Pixel(420, 300, 0.1, 0), PixelAt(420, 300));
        }

        [Fact]
        public void AbortStopsAnExposure()
        {
            // 100000 tenths of a millisecond is 10 s, still running after 300 ms. Abort must
            // return within 2 s with no image, and the version read shows the link still works.
            sc.TakeImage(100000, 0, 1);
            Thread.Sleep(300);
            Assert.Equal(SG4SerialCommunication.ExposureStatus.ExposureInProgress, sc.ExposureState);
            Stopwatch sw = Stopwatch.StartNew();
            sc.AbortImage();
            Assert.True(sw.ElapsedMilliseconds < 2000);
            Assert.False(sc.ImageReady);
            Assert.Equal("V1.07", sc.VersionNumber);
        }

        [Fact]
        public void PulseGuideLastsItsDuration()
        {
            Stopwatch sw = Stopwatch.StartNew();
            sc.ActivateGuider(8, 300);
            Assert.True(sc.IsGuidingActive);
            while (sc.IsGuidingActive && sw.ElapsedMilliseconds < 5000)
                Thread.Sleep(10);
            Assert.False(sc.IsGuidingActive);
            Assert.InRange(sw.ElapsedMilliseconds, 300, 2000);
        }

        [Fact]
        public void HeaterAndGuidePortNeedTheCamera()
        {
            // Both calls return true while connected; after CloseCommunication EnableHeater
            // returns false.
            Assert.True(sc.EnableHeater(true));
            Assert.True(sc.EnableGuidePort(3));
            sc.CloseCommunication();
            Assert.False(sc.EnableHeater(false));
        }
    }

    public class CameraOnPort42 : StandIn { public CameraOnPort42() : base(42) { } }

    public class ReprogramTests : IClassFixture<CameraOnPort42>
    {
        [Fact]
        public void ReprogramWorkerUploadsTheFirmware()
        {
                        // Raw bytes at 9600 bring the StandIn to the point where the reprogram
                        // worker takes over, and each reply is asserted. The 16-bit reply is read
                        // high byte first.
                        SerialPort port = new SerialPort("COM42", 9600) { ReadTimeout = 5000 };
            port.Open();
            port.Write(new byte[] { (byte)'P', 0x2F }, 0, 2);
            Assert.Equal(0x2F, port.ReadByte());
            Assert.Equal('#', port.ReadByte());
            port.Write("5");
            Assert.Equal(0x0107, (port.ReadByte() << 8) + port.ReadByte());
            port.Write("Y");

            // BinaryOffset 10 puts the two bytes at 1536 + 10; the version expected after
            // reconnecting comes from them.
            byte[] file = new byte[1536 + 10 + 700];
            file[1546] = 0x02;
            file[1547] = 0x05;
            Assembly library = typeof(SG4SerialCommunication).Assembly;
            // ReprogramBWParams is not public, so it is created with nonPublic true and its fields
            // are set by reflection.
            object args = Activator.CreateInstance(library.GetType("SG4SerialInterface.ReprogramBWParams"), true);
            args.GetType().GetField("fs").SetValue(args, new MemoryStream(file));
            args.GetType().GetField("mySP").SetValue(args, port);
            args.GetType().GetField("BF2BinaryOffset").SetValue(args, 10L);
            // The form is never shown; only its public worker is used.
            Form reprogram = (Form)Activator.CreateInstance(library.GetType("SG4SerialInterface.Reprogram"), true);
            var worker = (System.ComponentModel.BackgroundWorker)reprogram.GetType().GetField("bwReprogramFirmware").GetValue(reprogram);
            worker.RunWorkerAsync(args);
            // The worker's progress and completion events are posted to this thread, so it has to
            // pump messages; one more DoEvents runs whatever was posted as the worker finished.
            while (worker.IsBusy)
                Application.DoEvents();
            Application.DoEvents();

            // The worker closes the port it was given.
            Assert.False(port.IsOpen);
            SG4SerialCommunication sc = new SG4SerialCommunication();
            Assert.True(sc.OpenCommunication(42, 115200));
            Assert.Equal("V2.05", sc.VersionNumber);
        }
    }
}
