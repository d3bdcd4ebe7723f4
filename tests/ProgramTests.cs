/*
 * Drives the CALRIVIA Main window against a StandIn camera on port 43. The constructor saves the
 * port and baud rate to the app's Settings before building Main, shows it, turns Continuous off
 * and sets a 0.1 s exposure. Dispose cancels the take-image worker and waits for it before
 * disposing Main. Private fields and handlers are reached through Forms.Get and Call. Modal
 * dialogs are scripted with WhenShown before the handler that opens them. Progress is read from
 * button text, MaxX or the status label.
 */
using System;
using System.Drawing;
using System.IO;
using System.Text;
using System.Windows.Forms;
using CALRIVIA;
using Xunit;
using static Tests.Forms;

namespace Tests
{
    public class CameraOnPort43 : StandIn { public CameraOnPort43() : base(43) { } }

    public class ProgramTests : IClassFixture<CameraOnPort43>, IDisposable
    {
        readonly Main main;

        public ProgramTests(CameraOnPort43 camera)
        {
            // Saved before Main is built, so the new window picks up port 43;
            // TakeImageDrawsTheAutoScaledFrame checks the COM43 label.
            SaveSettings(camera.Port, 115200);
            main = new Main();
            main.Show();
            // Lets Main handle the messages that Show queued before the test changes its controls.
            Application.DoEvents();
            // With Continuous off, Take Image takes a single frame;
            // SettingsAreKeptFromOneRunToTheNext shows that this choice carries over to the next
            // run.
            Get<CheckBox>(main, "checkBoxContinuous").Checked = false;
            main.textExposureTime.Text = "0.1000";
        }

        public void Dispose()
        {
            var worker = Get<System.ComponentModel.BackgroundWorker>(main, "backgroundWorkerTakeImage");
            // CancelAsync is sent on every poll, so a run that starts during the wait is also
            // asked to stop, and Main is disposed only once the worker is idle.
            Until(() => { worker.CancelAsync(); return !worker.IsBusy; });
            main.Dispose();
        }

        static void SaveSettings(byte port, int baud)
        {
            // Settings is not public, so it is created with nonPublic true; Save persists the
            // values, so a later Main or menu handler reads them.
            object settings = Activator.CreateInstance(typeof(Main).Assembly.GetType("CALRIVIA.Properties.Settings"), true);
            settings.GetType().GetProperty("COMPort").SetValue(settings, port);
            settings.GetType().GetProperty("BaudRate").SetValue(settings, baud);
            Call(settings, "Save");
        }

        Button TakeImage { get { return Get<Button>(main, "buttonTakeImage"); } }
        Button Focus { get { return Get<Button>(main, "buttonFocus"); } }
        AdvancedExposureParams Advanced { get { return Get<AdvancedExposureParams>(main, "myAdvExpParams"); } }
        /// <summary>
        /// PixelData is indexed [x, y].
        /// </summary>
        int Pixel(int x, int y) { return Get<int[,]>(main, "PixelData")[x, y]; }
        string Status { get { return Get<ToolStripStatusLabel>(main, "labelStatus").Text; } }
        /// <summary>
        /// The width of the last frame; it stays 0 when no frame arrived, as
        /// AbortImageStopsALongExposure checks.
        /// </summary>
        int MaxX { get { return Get<int>(main, "MaxX"); } }

        void TakeOneImage()
        {
            TakeImage.PerformClick();
            // The button reads "Abort Image" while working and "Take Image" again once done.
            Until(() => TakeImage.Text == "Take Image");
        }

        void ClickPicture(int x, int y)
        {
            // Calls the click handler directly, with the left button at the given picture
            // coordinates.
            Call(main, "pictureBoxCurrentImage_MouseClick", main.pictureBoxCurrentImage, new MouseEventArgs(MouseButtons.Left, 1, x, y, 0));
        }

        [Fact]
        public void TakeImageDrawsTheAutoScaledFrame()
        {
            Assert.Equal("COM43", Get<ToolStripStatusLabel>(main, "toolStripStatusLabelCOMPort").Text);
            TakeOneImage();

            Assert.Equal(SG4Emulator.Pixel(420, 300, 0.1, 1), Pixel(420, 300));
            Bitmap picture = (Bitmap)main.pictureBoxCurrentImage.Image;
            Assert.Equal(640, picture.Width);
            // Auto-scaled: the pixel at (420, 300) maps to full 255, the corner stays below half,
            // and the chosen background is above 200.
            Assert.Equal(255, picture.GetPixel(420, 300).R);
            Assert.True(picture.GetPixel(5, 5).R < 128);
            Assert.True(Convert.ToInt32(main.textBoxBackground.Text) > 200);
        }

        [Fact]
        public void ContinuousRepeatsUntilAborted()
        {
            // The first completed frame sets MaxX to 640, and "Exposing" then shows the next frame
            // has started. The second click aborts within 3 s and re-enables Focus.
            Get<CheckBox>(main, "checkBoxContinuous").Checked = true;
            TakeImage.PerformClick();
            Until(() => MaxX == 640);
            Until(() => Status.StartsWith("Exposing"));
            Assert.Equal("Abort Image", TakeImage.Text);

            TakeImage.PerformClick();
            Until(() => TakeImage.Text == "Take Image", 3000);
            Assert.True(Focus.Enabled);
        }

        [Fact]
        public void AbortImageStopsALongExposure()
        {
            // A 30 s exposure is aborted while exposing, so no frame arrives and MaxX stays 0.
            main.textExposureTime.Text = "30.0000";
            TakeImage.PerformClick();
            Until(() => Status.StartsWith("Exposing"));
            TakeImage.PerformClick();
            Until(() => TakeImage.Text == "Take Image", 3000);
            Assert.Equal(0, MaxX);
        }

        [Fact]
        public void AdvancedWindowSetsModeSubframeAndFrameType()
        {
            Get<Button>(main, "buttonAdvanced").PerformClick();
            Assert.True(Advanced.Visible);
            // The button shows ">" while the window is open.
            Assert.Equal(">", Get<Button>(main, "buttonAdvanced").Text);

            Advanced.radioButtonBin2.Checked = true;
            // 2x2 binning gives a 320-wide frame drawn into a 640-wide bitmap.
            TakeOneImage();
            Assert.Equal(320, MaxX);
            Assert.Equal(640, main.pictureBoxCurrentImage.Image.Width);

            Advanced.radioButtonBin1.Checked = true;
            Advanced.radioButtonDark.Checked = true;
            TakeOneImage();
            // This mode gives a 512-wide frame. Its column 420 holds chip column 420 + 64 = 484,
            // so it starts 64 columns in; the dark frame uses level 0.
            Assert.Equal(512, MaxX);
            Assert.Equal(SG4Emulator.Pixel(420 + 64, 300, 0.1, 0), Pixel(420, 300));

            // A click sets the sub-frame centre label. With the sub-frame on and AutoDark, the
            // frame is 31 wide, drawn 124 wide (4x); index 15 is the centre, at level 2.
            ClickPicture(420, 300);
            Assert.Equal("420,300", Advanced.labelSubFrameCenter.Text);
            Advanced.checkBoxSubFrameEnable.Checked = true;
            Advanced.radioButtonAutoDark.Checked = true;
            TakeOneImage();
            Assert.Equal(31, MaxX);
            Assert.Equal(124, main.pictureBoxCurrentImage.Image.Width);
            Assert.Equal(SG4Emulator.Pixel(420, 300, 0.1, 2), Pixel(15, 15));

            Advanced.checkBoxSubFrameEnable.Checked = false;
            Advanced.radioButtonBin0.Checked = true;
            Advanced.radioButtonLight.Checked = true;
            // Download-only in light mode returns the values for level 1 at (420, 300).
            Advanced.checkBoxDownloadOnly.Checked = true;
            TakeOneImage();
            Assert.Equal(SG4Emulator.Pixel(420, 300, 0.1, 1), Pixel(420, 300));

            // The window is hidden, not closed, and shows again.
            Get<Button>(main, "buttonAdvanced").PerformClick();
            Assert.False(Advanced.Visible);
            // ControlBox is false, so the window is only hidden and shown again through the
            // button.
            Assert.False(Advanced.ControlBox);
            Get<Button>(main, "buttonAdvanced").PerformClick();
            Assert.True(Advanced.Visible);
        }

        [Fact]
        public void FocusRepeatsSubframesAroundTheClickedStar()
        {
            // The first click takes a 320-wide frame, waits for a star to be clicked and disables
            // Take Image.
            Focus.PerformClick();
            Until(() => Focus.Text == "Continue Focus");
            Assert.Equal(320, MaxX);
            Assert.False(TakeImage.Enabled);

            ClickPicture(420, 300);
            // After the click the frames are 120 wide around (420, 300), so index 60 is the
            // clicked pixel; aborting during an exposure restores "Focus" and Take Image.
            Focus.PerformClick();
            Until(() => MaxX == 120);
            Assert.Equal("Abort Focus", Focus.Text);
            Assert.Equal(SG4Emulator.Pixel(420, 300, 0.1, 2), Pixel(60, 60));

            Until(() => Status.StartsWith("Exposing"));
            Focus.PerformClick();
            Until(() => Focus.Text == "Focus", 3000);
            Assert.True(TakeImage.Enabled);
        }

        [Fact]
        public void StretchBeforeAnyFrameDrawsNothing()
        {
            // Toggling auto-scale and validating the background before any frame must not cancel
            // validation; a 640-wide image is still shown.
            CheckBox autoScale = Get<CheckBox>(main, "checkBoxAutoScale");
            autoScale.Checked = false;
            autoScale.Checked = true;
            autoScale.Checked = false;
            var validating = new System.ComponentModel.CancelEventArgs();
            Call(main, "textBoxBackgroundRange_Validating", main.textBoxBackground, validating);
            Assert.False(validating.Cancel);
            Assert.Equal(640, main.pictureBoxCurrentImage.Image.Width);
        }

        [Fact]
        public void ManualRangeAndScrollButtonsRestretch()
        {
            TakeOneImage();
            Get<CheckBox>(main, "checkBoxAutoScale").Checked = false;
            main.textBoxBackground.Text = "500";
            main.textBoxRange.Text = "100000";
            // Enter clamps the range to 65035, which is 65535 minus the background of 500. The
            // stretched corner pixel is then black.
            Call(main, "textBoxBackgroundRange_KeyPress", main.textBoxRange, new KeyPressEventArgs('\r'));
            Assert.Equal("65035", main.textBoxRange.Text);
            Bitmap picture = (Bitmap)main.pictureBoxCurrentImage.Image;
            Assert.Equal(0, picture.GetPixel(5, 5).R);

            main.textBoxRange.Text = "600";
            // These vertical bars raise a value on a decrement: the background goes from 500 to
            // 550, and the range from 600 to 540 on an increment. The expected red is (value -
            // 550) * 255 / 540, clamped to 0..255.
            Call(main, "vScrollBarBackground_Scroll", null, new ScrollEventArgs(ScrollEventType.SmallDecrement, 0));
            Assert.Equal("550", main.textBoxBackground.Text);
            Call(main, "vScrollBarRange_Scroll", null, new ScrollEventArgs(ScrollEventType.SmallIncrement, 0));
            Assert.Equal("540", main.textBoxRange.Text);
            int expected = (SG4Emulator.Pixel(420, 302, 0.1, 1) - 550) * 255 / 540;
            Assert.Equal(Math.Min(255, Math.Max(0, expected)), ((Bitmap)main.pictureBoxCurrentImage.Image).GetPixel(420, 302).R);

            Get<CheckBox>(main, "checkBoxAutoScale").Checked = true;
            // Turning auto-scale back on replaces the manual background.
            Assert.NotEqual("550", main.textBoxBackground.Text);
        }

        [Fact]
        public void PixelValueUnderTheMouse()
        {
            TakeOneImage();
            Call(main, "pictureBoxCurrentImage_MouseMove", main.pictureBoxCurrentImage, new MouseEventArgs(MouseButtons.None, 0, 420, 300, 0));
            // MouseMove shows "x,y: value" for the pixel under the mouse.
            Assert.Equal("420,300: " + SG4Emulator.Pixel(420, 300, 0.1, 1), Get<ToolStripStatusLabel>(main, "labelPixelData").Text);
        }

        [Fact]
        public void FITSFileHoldsTheHeaderAndPixels()
        {
            TakeOneImage();
            string file = Path.GetTempFileName();
            Call(typeof(Main).Assembly.GetType("CALRIVIA.FITS"), "SaveFITSImage", file, 640, 480, 0.1, 1, 0, 0, 100, 1100, Get<int[,]>(main, "PixelData"));
            byte[] fits = File.ReadAllBytes(file);
            File.Delete(file);

            // FITS data comes in 2880-byte blocks: one header block, then 640 * 480 * 2 = 614400
            // bytes rounded up to 214 blocks (616320), so 619200 bytes in all.
            Assert.Equal(0, fits.Length % 2880);
            Assert.Equal(2880 + (640 * 480 * 2 + 2879) / 2880 * 2880, fits.Length);
            string header = Encoding.ASCII.GetString(fits, 0, 2880);
            Assert.StartsWith("SIMPLE  =                    T", header);
            Assert.Contains("NAXIS1  =                  640", header);
            Assert.Contains("BZERO   =                32768", header);
            Assert.Contains("CWHITE  =                 1100", header);
            // Header cards are 80 characters long, so END must start on a card boundary.
            Assert.Equal(0, header.IndexOf("END     ") % 80);
            // Pixels are stored big-endian as signed 16-bit values with BZERO 32768. (420, 300)
            // starts at 2880 + (300 * 640 + 420) * 2 = 387720.
            int at = 2880 + (300 * 640 + 420) * 2;
            Assert.Equal(Pixel(420, 300), (short)((fits[at] << 8) + fits[at + 1]) + 32768);

            // Saved from the menu, the header has the frame's exposure time, not the box's new one.
            main.textExposureTime.Text = "2.5000";
            // The save dialog is scripted before the menu handler opens it.
            WhenShown("DialogForm", dialog => ChooseFile(dialog, file + ".fit"));
            Call(main, "menuItemSaveAsFITS_Click", null, EventArgs.Empty);
            Assert.Contains("EXPTIME =               0.1000", Encoding.ASCII.GetString(File.ReadAllBytes(file + ".fit"), 0, 2880));
            File.Delete(file + ".fit");
        }

        [Fact]
        public void SerialPortDialogSavesAndMainShowsIt()
        {
            // OK stores port 44 and 57600 baud, and the status bar shows both.
            WhenShown("frmCOMSetup", f =>
            {
                Get<TextBox>(f, "textCOMPort").Text = "44";
                Get<ComboBox>(f, "comboBoxBaudRates").SelectedItem = "57600";
                Get<Button>(f, "cmdOK").PerformClick();
            });
            Call(main, "menuItemSerialPort_Click", null, EventArgs.Empty);
            Assert.Equal("COM44", Get<ToolStripStatusLabel>(main, "toolStripStatusLabelCOMPort").Text);
            Assert.Equal("57600 baud", Get<ToolStripStatusLabel>(main, "toolStripStatusLabelBaudRate").Text);
        }

        [Fact]
        public void GuidingParametersAreReadAndWritten()
        {
            string minMove = null, status = null;
            WhenShown("GuiderParams", f =>
            {
                // The dialog shows MinMove as read from the camera and writes MaxMove to it on OK;
                // a separate library connection then confirms 3.5.
                minMove = Get<TextBox>(f, "textBoxMinMove").Text;
                Get<TextBox>(f, "textBoxMaxMove").Text = "3.5";
                Get<Button>(f, "cmdOK").PerformClick();
                f.Close();
            });
            Call(main, "menuItemGuideParams_Click", null, EventArgs.Empty);
            Assert.Equal("0.250", minMove);

            var sc = new SG4SerialInterface.SG4SerialCommunication();
            Assert.True(sc.OpenCommunication(43, 115200));
            Assert.Equal(3.5f, sc.MaxMove);
            sc.CloseCommunication();

            // With port 250 saved, the dialog reports that it cannot reach the camera and disables
            // OK.
            SaveSettings(250, 115200);
            bool okEnabled = true;
            WhenShown("GuiderParams", f =>
            {
                status = Get<Label>(f, "labelStatus").Text;
                okEnabled = Get<Button>(f, "cmdOK").Enabled;
                f.Close();
            });
            Call(main, "menuItemGuideParams_Click", null, EventArgs.Empty);
            Assert.StartsWith("Cannot talk to the camera", status);
            Assert.False(okEnabled);
        }

        [Fact]
        public void CalibrateAndAutoguideShowTheCamerasOutput()
        {
            foreach (string button in new[] { "buttonCalibrate", "buttonAutoguide" })
            {
                // For each button, this object records the StandAloneOutput form's serial port and
                // whether the expected text appeared. The form is closed in finally so that a
                // timeout doesn't leave it open.
                SerialPortOwner standAlone = new SerialPortOwner();
                WhenShown("StandAloneOutput", f =>
                {
                    standAlone.Port = Get<System.IO.Ports.SerialPort>(f, "serialPort");
                    try
                    {
                        Until(() => Get<TextBox>(f, "textBoxOutput").Text.Contains(button == "buttonCalibrate" ? "Calibration complete" : "Guiding: error"));
                        standAlone.Shown = true;
                    }
                    finally
                    {
                        f.Close();
                    }
                });
                Get<Button>(main, button).PerformClick();
                Assert.True(standAlone.Shown);
                // The port is closed once the form is gone, and the final image shows that Main
                // can use the camera again.
                Assert.False(standAlone.Port.IsOpen);
            }
            TakeOneImage();
            Assert.Equal(640, MaxX);
        }

        /// <summary>
        /// Set by the timer callback and read after the modal call returns.
        /// </summary>
        class SerialPortOwner { public System.IO.Ports.SerialPort Port; public bool Shown; }

        [Fact]
        public void SettingsAreKeptFromOneRunToTheNext()
        {
            main.textExposureTime.Text = "0.2500";
            // Closing Main saves the settings that the next Main starts with; Dispose later runs
            // on this already closed window.
            main.Close();
            using (Main next = new Main())
            {
                next.Show();
                Assert.Equal("0.2500", next.textExposureTime.Text);
                Assert.False(Get<CheckBox>(next, "checkBoxContinuous").Checked);
            }
        }

        [Fact]
        public void HelpContentsAndF1StartTheViewerOnTheHelpFile()
        {
            // A shell script that appends each argument to the log; MONO_HELP_VIEWER points to it.
            // The script runs as a separate process, so the test waits on the log's line count.
            string log = Path.GetTempFileName(), viewer = log + ".sh";
            File.WriteAllText(viewer, "#!/bin/sh\necho \"$1\" >> " + log + "\n");
            System.Diagnostics.Process.Start("chmod", "+x " + viewer).WaitForExit();
            Environment.SetEnvironmentVariable("MONO_HELP_VIEWER", viewer);

            Call(main, "menuItemHelpContents_Click", null, EventArgs.Empty);
            Until(() => File.ReadAllLines(log).Length == 1);
            Call(main, "ProcessCmdKey", new Message(), Keys.F1);
            Until(() => File.ReadAllLines(log).Length == 2);

            string[] opened = File.ReadAllLines(log);
            Assert.Equal(Application.StartupPath + "/LANTATIX_SG-4_Interface_Help.chm", opened[0]);
            // F1 opens the same help file at "::/main.html".
            Assert.Equal(opened[0] + "::/main.html", opened[1]);
            File.Delete(log);
            File.Delete(viewer);
        }
    }
}
