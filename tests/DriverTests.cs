/*
 * Tests the ASCOM driver class Camera only through ICamera, against a StandIn camera on port 45
 * that the class fixture keeps for every test of the class. xUnit builds a new DriverTests for
 * each test. The constructor registers the driver, writes the port and baud rate into the ASCOM
 * profile and only then creates the Camera, and Dispose disconnects it. Exposure tests poll with
 * Forms.Until and compare pixels with SG4Emulator.Pixel. The setup dialog test scripts each modal
 * form with a timer set up before the call that shows the form.
 */
using System;
using System.Diagnostics;
using System.Globalization;
using System.IO;
using System.Threading;
using System.Windows.Forms;
using ASCOM;
using ASCOM.CALRIVIA;
using ASCOM.Helper;
using ASCOM.Interface;
using Xunit;
using static Tests.Forms;

namespace Tests
{
    /// <summary>
    /// xUnit builds this fixture once for DriverTests and hands the same instance to every test's
    /// constructor; 45 goes to the StandIn base constructor as the port.
    /// </summary>
    public class CameraOnPort45 : StandIn { public CameraOnPort45() : base(45) { } }

    public class DriverTests : IClassFixture<CameraOnPort45>, IDisposable
    {
        /// <summary>
        /// Profile key holding the driver's values: its description under the empty name, plus
        /// COMPort and BaudRate.
        /// </summary>
        const string DriverID = "ASCOM.CALRIVIA.Camera";
        /// <summary>
        /// Bound to the Camera device type, so every WriteValue and GetValue with DriverID reads
        /// and writes that type's entries.
        /// </summary>
        readonly Profile profile = new Profile { DeviceTypeV = "Camera" };
        readonly ICamera camera;

        public DriverTests(CameraOnPort45 standIn)
        {
            // Registration comes first; RegistersAndUnregistersInTheProfile reads back the
            // description it writes under the same key.
            Camera.RegisterASCOM(typeof(Camera));
            // Written again for every test, because ConnectsAndDisconnects stores port 250 and the
            // setup dialog test edits the entries; each test still starts on port 45 at 115200.
            profile.WriteValue(DriverID, "COMPort", standIn.Port.ToString(), "");
            profile.WriteValue(DriverID, "BaudRate", "115200", "");
            // Created after the writes, so this instance picks up the port and baud rate stored
            // just above.
            camera = new Camera();
        }

        public void Dispose()
        {
            // Runs even when a test never connected or has already disconnected.
            camera.Connected = false;
        }

        // Waits as a client does, and gives the states the camera went through. The stand-in sends
        // a frame in a few ms, so the states are read without a pause.
        string Expose(double seconds, bool light)
        {
            // Each state is recorded once per run of polls, with a trailing space, so a typical
            // result is "cameraExposing cameraDownload cameraIdle".
            camera.StartExposure(seconds, light);
            string states = "";
            Until(() =>
            {
                string state = camera.CameraState.ToString();
                // Only a change from the last recorded state is added, so a state seen on many
                // polls appears once; a state that returns after another one is added again.
                if (!states.EndsWith(state + " "))
                    states += state + " ";
                return camera.ImageReady;
            }, 15000, 0);
            // The state at ImageReady is appended even when it matches the last one recorded,
            // which can give "... cameraIdle cameraIdle"; EndsWith checks still pass.
            return states + camera.CameraState;
        }

        static int Number(Action call)
        {
            // Gives the driver's error code as an offset from ErrorCodes.DriverBase, such as 8 for
            // reading ImageArray with no image; any other exception type, or none, fails the
            // assertion.
            return Assert.Throws<DriverException>(() => call()).Number - ErrorCodes.DriverBase;
        }

        [Fact]
        public void RegistersAndUnregistersInTheProfile()
        {
            // The description stored by RegisterASCOM in the constructor.
            Assert.Equal("LANTATIX SG-4 Camera", profile.GetValue(DriverID, "", ""));
            Camera.UnregisterASCOM(typeof(Camera));
            // After unregistering, GetValue returns its "" default for both the description and
            // the COMPort value the constructor wrote.
            Assert.Equal("", profile.GetValue(DriverID, "", ""));
            Assert.Equal("", profile.GetValue(DriverID, "COMPort", ""));
        }

        [Fact]
        public void ConnectsAndDisconnects()
        {
            camera.Connected = true;
            Assert.True(camera.Connected);
            // 1.5 is the value the StandIn reports; LibraryTests reads the same value directly
            // from the library.
            Assert.Equal(1.5, camera.ElectronsPerADU);
            camera.Connected = false;
            Assert.False(camera.Connected);

            // No camera answers on port 250. nowhere is created after this write, so it uses that
            // port; connecting throws exactly Exception and sets LastError.
            profile.WriteValue(DriverID, "COMPort", "250", "");
            ICamera nowhere = new Camera();
            Assert.Throws<Exception>(() => nowhere.Connected = true);
            Assert.Equal("Connection failed.", nowhere.LastError);
        }

        [Fact]
        public void FullFrameGoesThroughItsStatesToTheStandInsPixels()
        {
            camera.Connected = true;
            // Taken before StartExposure. The start time has no fraction of a second, so it can
            // fall up to a second earlier; that is why the lower bound is -1.
            DateTime before = DateTime.UtcNow;
            string states = Expose(0.2, true);
            Assert.StartsWith("cameraExposing", states);
            Assert.Contains("cameraDownload", states);
            Assert.EndsWith("cameraIdle", states);

            // Indexed [x, y], so dimension 0 is the width, 640, and dimension 1 the height, 480.
            int[,] image = (int[,])camera.ImageArray;
            object[,] variant = (object[,])camera.ImageArrayVariant;
            Assert.Equal(640, image.GetLength(0));
            Assert.Equal(480, image.GetLength(1));
            // Samples every 5th row and 3rd column. The last Pixel argument matches the frame type
            // asked for: 1 when light is true, 0 when it is false.
            for (int y = 0; y < 480; y += 5)
                for (int x = 0; x < 640; x += 3)
                    Assert.Equal(SG4Emulator.Pixel(x, y, 0.2, 1), image[x, y]);
            // ImageArrayVariant holds the same values as ImageArray, boxed as objects.
            Assert.Equal(image[420, 300], (int)variant[420, 300]);

            Assert.Equal(0.2, camera.LastExposureDuration);
            // Parsed with the invariant culture in the exact "yyyy-MM-ddTHH:mm:ss" form the driver
            // returns.
            DateTime start = DateTime.ParseExact(camera.LastExposureStartTime, "yyyy-MM-ddTHH:mm:ss", CultureInfo.InvariantCulture);
            Assert.InRange((start - before).TotalSeconds, -1, 2);
        }

        [Fact]
        public void TwoByTwoAndSubFrameHaveTheirSizeAndPixels()
        {
            camera.Connected = true;
            // Under 2x2 binning NumX and NumY count binned pixels, so 320 x 240 covers the whole
            // 640 x 480 chip. Binned pixel [210,150] is the sum of the four chip pixels at x
            // 420..421 and y 300..301 (210 * 2 = 420, 150 * 2 = 300).
            camera.BinX = 2;
            camera.BinY = 2;
            camera.NumX = 320;
            camera.NumY = 240;
            Expose(0.1, false);
            int[,] image = (int[,])camera.ImageArray;
            Assert.Equal(320, image.GetLength(0));
            Assert.Equal(SG4Emulator.Pixel(420, 300, 0.1, 0) + SG4Emulator.Pixel(421, 300, 0.1, 0)
                + SG4Emulator.Pixel(420, 301, 0.1, 0) + SG4Emulator.Pixel(421, 301, 0.1, 0), image[210, 150]);

            // A 31 x 31 sub-frame starting at (405, 285). Index 15 maps to 405 + 15 = 420 and 285
            // + 15 = 300; index [0,30] maps to (405, 315).
            camera.BinX = 1;
            camera.BinY = 1;
            camera.StartX = 405;
            camera.StartY = 285;
            camera.NumX = 31;
            camera.NumY = 31;
            Expose(0.1, true);
            image = (int[,])camera.ImageArray;
            Assert.Equal(31, image.GetLength(1));
            Assert.Equal(SG4Emulator.Pixel(420, 300, 0.1, 1), image[15, 15]);
            Assert.Equal(SG4Emulator.Pixel(405, 315, 0.1, 1), ((object[,])camera.ImageArrayVariant)[0, 30]);
        }

        [Fact]
        public void AbortExposureStopsIt()
        {
            camera.Connected = true;
            // A 30 s exposure is still running after the 300 ms sleep. AbortExposure leaves the
            // camera idle at once, with no image.
            camera.StartExposure(30, true);
            Thread.Sleep(300);
            Assert.Equal(CameraStates.cameraExposing, camera.CameraState);
            camera.AbortExposure();
            Assert.Equal(CameraStates.cameraIdle, camera.CameraState);
            Assert.False(camera.ImageReady);
        }

        [Fact]
        public void PulseGuideLastsItsDuration()
        {
            camera.Connected = true;
            Stopwatch sw = Stopwatch.StartNew();
            camera.PulseGuide(GuideDirections.guideWest, 250);
            // True right after the call returns, so PulseGuide starts the pulse and returns
            // without waiting for it to finish.
            Assert.True(camera.IsPulseGuiding);
            Until(() => !camera.IsPulseGuiding, 3000);
            // The lower bound is the pulse length; the upper bound allows for serial delays.
            Assert.InRange(sw.ElapsedMilliseconds, 250, 2000);
        }

        [Fact]
        public void ChecksGiveTheirNumbersAndLastError()
        {
            camera.Connected = true;
            Assert.Equal(8, Number(() => { object image = camera.ImageArray; }));
            Assert.Equal("No image ready.", camera.LastError);
            // Bin values 3 and 0 are rejected by the setters with code 0. Binning stays at 1,
            // which is why the next checks reach the sub-frame and duration errors.
            Assert.Equal(0, Number(() => camera.BinX = 3));
            Assert.Equal(0, Number(() => camera.BinY = 0));

            camera.NumX = 200;
            camera.NumY = 200;
            // A 200 x 200 sub-frame is accepted by the setters but refused at StartExposure with
            // code 4, while 100 x 100 passes that check.
            Assert.Equal(4, Number(() => camera.StartExposure(1, true)));
            Assert.Equal("Defined sub-frame is invalid.", camera.LastError);
            camera.NumX = 100;
            camera.NumY = 100;
            // A 700 s exposure is refused with code 5.
            Assert.Equal(5, Number(() => camera.StartExposure(700, true)));
            camera.BinY = 2;
            // The setter accepts BinY 2 while BinX is 1; the mismatch is reported only at
            // StartExposure, as code 6.
            Assert.Equal(6, Number(() => camera.StartExposure(1, true)));
            Assert.Equal("CanAsymmetricBin is False and BinX != BinY.", camera.LastError);

            // A 70000 ms pulse is refused with code 3.
            Assert.Equal(3, Number(() => camera.PulseGuide(GuideDirections.guideNorth, 70000)));
            camera.PulseGuide(GuideDirections.guideNorth, 300);
            // A second pulse while the 300 ms one runs is refused with code 2. The wait lets that
            // pulse end before Dispose disconnects.
            Assert.Equal(2, Number(() => camera.PulseGuide(GuideDirections.guideSouth, 100)));
            Until(() => !camera.IsPulseGuiding, 3000);
        }

        [Fact]
        public void SetupDialogTestsStoresCancelsAndReprograms()
        {
            // Firmware file of 1836 bytes: the ASCII header at the start, then two bytes at 1536 +
            // BinaryOffset 0. The second file names another product and has no binary part.
            string firmware = Path.GetTempFileName();
            byte[] file = new byte[1536 + 300];
            byte[] header = System.Text.Encoding.ASCII.GetBytes("FileFormat     =\"LANTATIX BF2\"    \r\nProduct        =\"SG-4\"\r\nBinaryOffset   =0\r\nEnd\r\n");
            header.CopyTo(file, 0);
            file[1536] = 0x03;
            file[1537] = 0x10;
            File.WriteAllBytes(firmware, file);
            string refused = Path.GetTempFileName();
            File.WriteAllText(refused, "FileFormat     =\"LANTATIX BF2\"    \r\nProduct        =\"SG-3\"\r\nEnd\r\n");

            string version = null, serial = null;
            bool refusedLeftWindow = false;
            // Started before SetupDialog so that message boxes raised during the scripted steps
            // are closed by the timer while the dialog's modal loop runs.
            CloseMessageBoxes();
            // SetupDialog blocks until its form closes, so the steps are queued on a timer first.
            // Every click inside that opens another modal dialog needs its WhenShown queued before
            // the click.
            WhenShown("SetupDialogForm", f =>
            {
                Get<ComboBox>(f, "comboBoxBaudRates").SelectedItem = "38400";
                // Tests the connection at the 38400 just selected; the serial number label is read
                // after that.
                Get<Button>(f, "buttonTest").PerformClick();
                serial = Get<Label>(f, "labelSN").Text;
                WhenShown("DialogForm", dialog => ChooseFile(dialog, refused));
                Get<Button>(f, "cmdReprogram").PerformClick();
                // After the refused file, no Reprogram window may remain visible.
                foreach (Form open in Application.OpenForms)
                    refusedLeftWindow |= open.GetType().Name == "Reprogram" && open.Visible;
                WhenShown("DialogForm", dialog => ChooseFile(dialog, firmware));
                Get<Button>(f, "cmdReprogram").PerformClick();
                // Tested again after the upload; the expected version comes from the file written
                // above.
                Get<Button>(f, "buttonTest").PerformClick();
                version = Get<Label>(f, "labelFirmwareVersion").Text;
                // OK stores the selected baud rate in the profile, which the last assertion reads.
                Get<Button>(f, "cmdOK").PerformClick();
            });
            camera.SetupDialog();
            Assert.Equal("SG4EMU0001", serial);
            Assert.False(refusedLeftWindow);
            Assert.Equal("V3.16", version);
            Assert.Equal("38400", profile.GetValue(DriverID, "BaudRate", ""));

            // Reprogramming where no camera comes up leaves the file free.
            CloseMessageBoxes();
            WhenShown("SetupDialogForm", f =>
            {
                // Port 99 has no camera; Cancel then leaves the stored COMPort at 45.
                Get<TextBox>(f, "textCOMPort").Text = "99";
                WhenShown("DialogForm", dialog => ChooseFile(dialog, firmware));
                Get<Button>(f, "cmdReprogram").PerformClick();
                Get<Button>(f, "cmdCancel").PerformClick();
            });
            new Camera().SetupDialog();
            Assert.Equal("45", profile.GetValue(DriverID, "COMPort", ""));
            // FileShare.None throws IOException if anything still holds the firmware file open, so
            // this line is the check that the failed upload released it.
            File.Open(firmware, FileMode.Open, FileAccess.ReadWrite, FileShare.None).Dispose();
            File.Delete(firmware);
            File.Delete(refused);
        }

        static void CloseMessageBoxes()
        {
            // A WinForms timer ticks on the UI thread every 100 ms while a modal loop pumps
            // messages. On each tick it clicks OK in the first message box found and returns, and
            // it stops once no form is open.
            System.Windows.Forms.Timer timer = new System.Windows.Forms.Timer { Interval = 100 };
            timer.Tick += delegate
            {
                foreach (Form f in Application.OpenForms)
                    if (f.GetType().Name == "MessageBoxForm")
                    {
                        foreach (Control c in Descendants(f))
                            if (c is Button && c.Text == "OK")
                                ((Button)c).PerformClick();
                        return;
                    }
                if (Application.OpenForms.Count == 0)
                    timer.Stop();
            };
            timer.Start();
        }
    }
}
