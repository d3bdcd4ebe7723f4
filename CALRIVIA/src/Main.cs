/*
 * Runs a serial-attached camera and shows its frames. A button builds a BWParams from the form and
 * the advanced panel. The BackgroundWorker then opens the port, starts the exposure and polls its
 * state. It copies the downloaded 16-bit pixels into PixelData and records the frame size, binning
 * and subframe start. On the UI thread, RunWorkerCompleted draws PixelData as grey between a black
 * point and black point plus range, then chains a focus step, a continuous exposure, or cleanup.
 * Drawing, the mouse readout, FITS saving and autoscale all read that shared frame state
 * afterwards.
 */
using System;
using System.Windows.Forms;
using System.Drawing;
using System.Diagnostics;
using System.IO;
using System.ComponentModel;
using SG4SerialInterface;
using CALRIVIA.Properties;

namespace CALRIVIA
{
    public partial class Main : Form
    {

        #region Member Variables
        /// <summary>
        /// Fixed at 640 by 480. GetAndProcessImage fills only the first MaxX columns and MaxY rows,
        /// so a frame must fit inside these bounds. Values are raw 16-bit counts held as int.
        /// </summary>
        int[,] PixelData = new int[640, 480];
        /// <summary>
        /// Set true by the Focus button and false by Take Image. RunWorkerCompleted checks it to
        /// chain the focus steps instead of continuous exposures.
        /// </summary>
        bool FocusMode;
        /// <summary>
        /// False after the first, full-frame focus exposure, so completion waits for a click on the
        /// image. True after "Continue Focus", so each completion starts another subframe focus
        /// exposure.
        /// </summary>
        bool GotFocusPos;
        /// <summary>
        /// MaxX and MaxY are the size of the last downloaded frame. They stay zero until the first
        /// download, and DrawImage returns early while MaxX is zero.
        /// </summary>
        int MaxX;
        int MaxY;
        /// <summary>
        /// In ten-thousandths of a second, the unit StartBackgroundWorker sends; the FITS save
        /// divides by 10000.0 to get seconds.
        /// </summary>
        int LastExposureTime = 0;
        /// <summary>
        /// One instance is created here and reused. While it is visible, StartBackgroundWorker
        /// takes binning, frame type, subframe size and download-only from its controls.
        /// </summary>
        AdvancedExposureParams myAdvExpParams = new AdvancedExposureParams();
        /// <summary>
        /// Persisted settings read for the port, baud rate, exposure time and continuous flag. They
        /// are reloaded after the serial dialog closes and saved on close.
        /// </summary>
        Settings refSettings = new Settings();
        /// <summary>
        /// Raw picture-box click coordinates, not divided by binning or display scaling, and passed
        /// unchanged to SetSubFrame.
        /// </summary>
        Point SubFramePos = new Point(0, 0);
        /// <summary>
        /// Taken from sc.Binning after each download. The mouse readout divides screen coordinates
        /// by it, and FITS saving records it.
        /// </summary>
        int LastBinning = 1;
        Point LastSubFrameStart = new Point(0, 0);
        /// <summary>
        /// (-1,-1) means the mouse has not yet been over a valid pixel, so RunWorkerCompleted skips
        /// refreshing the readout.
        /// </summary>
        Point MousePoint = new Point(-1, -1);
        #endregion

        #region Initialization stuff
        public Main()
        {
            InitializeComponent();

            // Starting with a blank bitmap means UpdatePictureBox always has a previous image to
            // dispose before the first frame arrives.
            pictureBoxCurrentImage.Image = new Bitmap(640, 480);
            // The handler keeps the "<" / ">" text on the Advanced button in step with the panel
            // however it is shown or hidden. Owning the panel ties it to this form.
            myAdvExpParams.VisibleChanged += new EventHandler(AdvancedExposureParams_VisibleChanged);
            this.AddOwnedForm(myAdvExpParams);
        }

        private void Main_Load(object sender, EventArgs e)
        {
            // The status strip shows the stored port as "COM" plus its number; for example, port 3
            // shows "COM3".
            this.toolStripStatusLabelCOMPort.Text = "COM" + refSettings.COMPort.ToString();
            this.toolStripStatusLabelBaudRate.Text = refSettings.BaudRate.ToString() + " baud";
            // F4 formats the stored seconds with four decimals, matching what
            // textExposureTime_Validating writes back.
            this.textExposureTime.Text = String.Format("{0:F4}", refSettings.ExposureTime);

            this.checkBoxContinuous.Checked = refSettings.ContinuousExposure;
        }
        #endregion

        #region Cleanup
        private void Main_FormClosing(object sender, FormClosingEventArgs e)
        {
            refSettings.ExposureTime = Convert.ToDouble(textExposureTime.Text);
            refSettings.ContinuousExposure = checkBoxContinuous.Checked;

            refSettings.Save();
        }
        #endregion

        #region UI event handlers
        private void pictureBoxCurrentImage_MouseClick(object sender, MouseEventArgs e)
        {
            // This is the point the focus subframe is centred on after "Continue Focus"; normal
            // exposures also pass it to SetSubFrame.
            SubFramePos = new Point(e.X, e.Y);
            // The advanced panel shows the chosen point as "x,y", for example "312,240".
            this.myAdvExpParams.labelSubFrameCenter.Text = SubFramePos.X.ToString() + "," + SubFramePos.Y.ToString();
        }

        private void menuItemAbout_Click(object sender, EventArgs e)
        {
            AboutBox myAbout = new AboutBox();

            myAbout.ShowDialog(this);
        }

        private void menuItemSerialPort_Click(object sender, EventArgs e)
        {

            // The dialog is modal, so the Reload below runs only after it closes. Disposing it
            // right away releases it because it is not reused.
            frmCOMSetup myCOMSetupDialog = new frmCOMSetup();

            myCOMSetupDialog.ShowDialog(this);

            myCOMSetupDialog.Dispose();

            // Reload re-reads the persisted settings before the status labels are refreshed from
            // them.
            refSettings.Reload();

            this.toolStripStatusLabelCOMPort.Text = "COM" + refSettings.COMPort.ToString();
            this.toolStripStatusLabelBaudRate.Text = refSettings.BaudRate.ToString() + " baud";
        }
        #endregion


        #region BackgroundWorker functions

        /// <summary>
        /// Runs on the worker thread and does all serial work for one exposure. It opens the port,
        /// starts and monitors the exposure, then downloads and decodes it. On every failure or
        /// cancel path it closes the port and sets Result to false. A successful run leaves Result
        /// unset.
        /// </summary>
        private void backgroundWorkerTakeImage_DoWork(object sender, DoWorkEventArgs e)
        {
            BackgroundWorker bw = sender as BackgroundWorker;
            BWParams myBWParams = (BWParams)e.Argument;


            SG4SerialCommunication mySC = new SG4SerialCommunication();

            UInt16 PixelWhitePoint;
            UInt16 PixelBlackPoint;

            Stopwatch ExposureTimer = new Stopwatch();

            // A separate Settings instance is read here; this worker method uses only this one for
            // the port and baud rate.
            Properties.Settings refSettingsBW = new Properties.Settings();

            bool SerialOpenSucceeded;
            int OpenAttempts = 0;

            // Tries the port up to 10 times, 100 ms apart, so about one second in all before
            // giving up.
            do
            {
                // Open the serial port connection
                SerialOpenSucceeded = mySC.OpenCommunication(refSettingsBW.COMPort, refSettingsBW.BaudRate);

                if (!SerialOpenSucceeded)
                {
                    System.Threading.Thread.Sleep(100);
                    OpenAttempts++;
                }

            } while ((!SerialOpenSucceeded) && (OpenAttempts < 10));

            // A failed open is also marked Cancelled. RunWorkerCompleted therefore skips drawing
            // and calls CleanupAfterExposure. A cancel requested during the open attempts is
            // honoured here before any exposure starts.
            if ((!SerialOpenSucceeded) || (bw.CancellationPending == true))
            {
                mySC.CloseCommunication();

                e.Cancel = true;
                e.Result = false; // Fail!
                return;
            }


            // start timer!
            ExposureTimer.Reset();
            ExposureTimer.Start();


            // take image
            TakeImage(bw, mySC, myBWParams);

            // check for cancel...
            if (bw.CancellationPending == true)
            {
                // The exposure in progress on the device is aborted before the port is closed, so
                // the camera is not left mid-exposure.
                mySC.AbortImage();

                mySC.CloseCommunication();

                e.Cancel = true;
                e.Result = false; // Fail!
                return;
            }

            // download image/process image
            PixelBlackPoint = 0;
            PixelWhitePoint = 0;

            // The decode step fills PixelData, the frame-size fields and the autoscale text boxes.
            // RunWorkerCompleted later draws from those text boxes.
            if (!GetAndProcessImage(bw,mySC, myBWParams, out PixelBlackPoint, out PixelWhitePoint))
            {
                mySC.AbortImage();
                mySC.CloseCommunication();

                // check if cancel did it...
                if (bw.CancellationPending == true)
                {
                    // Only a user cancel sets Cancelled. Otherwise the run completes with Result
                    // false and takes RunWorkerCompleted's non-cancelled branch.
                    e.Cancel = true;
                }

                // else return false for an error...
                e.Result = false;
                return;
            }

            // close communications
            mySC.CloseCommunication();
        }

        /// <summary>
        /// Starts the exposure, then polls the device every 100 ms. Each poll posts a status line
        /// for the current ExposureState and reports sc.ExposureProgress to the progress bar. The
        /// loop body runs at least once and exits when the state returns to NoStatus or a cancel is
        /// pending.
        /// </summary>
        private void TakeImage(BackgroundWorker bw, SG4SerialCommunication sc, BWParams myBWParams)
        {
            StartExposure(sc, myBWParams);
            bw.ReportProgress(0);

            do
            {
                switch (sc.ExposureState)
                {
                    case SG4SerialCommunication.ExposureStatus.ExposureInProgress:
                        // ExposureTime is in ten-thousandths of a second; for example, 15000 shows
                        // "1.5000 seconds".
                        UpdateStatusText("Exposing CCD for " + String.Format("{0:F4}",
                                    (myBWParams.ExposureTime / 10000.0)) + " seconds.");
                        break;

                    case SG4SerialCommunication.ExposureStatus.ReadoutInProgress:
                        UpdateStatusText("Reading out CCD...");
                        break;

                    case SG4SerialCommunication.ExposureStatus.ExposureDone:
                        UpdateStatusText("Exposure done, downloading image...");
                        break;

                    case SG4SerialCommunication.ExposureStatus.DownloadingImage:
                        UpdateStatusText("Downloading image...");
                        break;
                    default:
                        UpdateStatusText("Unknown status.");
                        break;
                }

                // Report progress, pass in progress in the VALUE
                bw.ReportProgress(sc.ExposureProgress);


                // The 100 ms sleep sets the polling rate and keeps the worker from spinning on the
                // serial state.
                System.Threading.Thread.Sleep(100);
            } while ((sc.ExposureState != SG4SerialCommunication.ExposureStatus.NoStatus)
                  && (bw.CancellationPending != true));
        }



        /// <summary>
        /// Picks the device command in a fixed priority: download-only first, then the first focus
        /// exposure, then the subframe focus exposure, then a normal exposure. Each branch returns,
        /// so later flags are ignored once an earlier one is set.
        /// </summary>
        private void StartExposure(SG4SerialCommunication sc, BWParams myBWParams)
        {
            // download the given frame
            if (myBWParams.DownloadOnly)
            {
                // Passes the extra true argument and calls no SetSubFrame, so whatever subframe
                // the device already has is used.
                sc.TakeImage(myBWParams.ExposureTime, myBWParams.Binning, myBWParams.FrameType, true);
                return;
            }


            if (myBWParams.StartFocus)
            {
                // The first focus exposure uses binning 2 and frame type 2, the values the
                // advanced panel's Bin2 and AutoDark options select.
                sc.TakeImage(myBWParams.ExposureTime, 2, 2);
                return;
            }

            if (myBWParams.Focus)
            {
                // The focus subframe is 120 across, centred on the clicked point. Binning 255 is
                // the value the advanced panel sends when its subframe box is checked.
                sc.SetSubFrame(myBWParams.SubFramePos.X, myBWParams.SubFramePos.Y, 120);

                sc.TakeImage(myBWParams.ExposureTime, 255, 2);
                return;
            }

            // perform a normal exposure...
            sc.SetSubFrame(myBWParams.SubFramePos.X, myBWParams.SubFramePos.Y, myBWParams.SubFrameSize);
            sc.TakeImage(myBWParams.ExposureTime, myBWParams.Binning, myBWParams.FrameType);
        }

        /// Threadsafe callbacks for updating the UI

        private delegate void ProgressBarCallBack(int Progress);

        /// <summary>
        /// Invoke runs this same method again on the UI thread and blocks the caller until it
        /// finishes. The value must lie within the bar's Minimum to Maximum range.
        /// </summary>
        private void UpdateProgressBar(int Progress)
        {
            // Check if the calling thread is the UI thread...  if not,
            // use a callback to execute this function in the proper thread...
            if (statusStrip.InvokeRequired)
            {
                ProgressBarCallBack ACallBack = new ProgressBarCallBack(UpdateProgressBar);
                this.Invoke(ACallBack, Progress);
            }
            else
            {
                // otherwise, we are safe in the UI thread...

                this.progressBar.Value = Progress;
                this.statusStrip.Update();
            }
        }

        private delegate void StatusCallBack(String StatusText);

        /// <summary>
        /// TakeImage and GetAndProcessImage call this from the worker. Invoke marshals the call and
        /// waits. Refresh repaints the strip at once, so each message appears before the next poll.
        /// </summary>
        private void UpdateStatusText(String StatusText)
        {
            // Check if the calling thread is the UI thread...  if not,
            // use a callback to execute this function in the proper thread...
            if (statusStrip.InvokeRequired)
            {
                StatusCallBack ACallBack = new StatusCallBack(UpdateStatusText);
                this.Invoke(ACallBack, StatusText);
            }
            else
            {
                // otherwise, we are safe in the UI thread...

                this.labelStatus.Text = StatusText;
                this.statusStrip.Refresh();
            }
        }

        private delegate void pictureBoxCallBack(Bitmap NewBitmap);

        /// <summary>
        /// The previous image is disposed before it is replaced, and a clone is stored. DrawImage
        /// disposes the bitmap it passes in right after this call returns.
        /// </summary>
        private void UpdatePictureBox(Bitmap NewBitmap)
        {
            // Check if the calling thread is the UI thread...  if not,
            // use a callback to execute this function in the proper thread...
            if (this.pictureBoxCurrentImage.InvokeRequired)
            {
                pictureBoxCallBack ACallBack = new pictureBoxCallBack(UpdatePictureBox);
                this.Invoke(ACallBack, NewBitmap);
            }
            else
            {
                // otherwise, we are safe in the UI thread...

                this.pictureBoxCurrentImage.Image.Dispose();

                this.pictureBoxCurrentImage.Image = (NewBitmap.Clone() as Bitmap);

                this.pictureBoxCurrentImage.Update();
            }
        }

        private delegate void BackgroundRangeCallBack(int BlackPoint, int WhitePoint);

        /// <summary>
        /// Writes the autoscale result back into the Background and Range boxes, but only when
        /// autoscale is checked. The range box gets WhitePoint minus BlackPoint; for example, black
        /// 120 and white 3400 give 3280.
        /// </summary>
        private void UpdateBackgroundRange(int BlackPoint, int WhitePoint)
        {
            // Check if the calling thread is the UI thread...  if not,
            // use a callback to execute this function in the proper thread...
            if (this.textBoxBackground.InvokeRequired)
            {
                BackgroundRangeCallBack ACallBack = new BackgroundRangeCallBack(UpdateBackgroundRange);
                this.Invoke(ACallBack, BlackPoint, WhitePoint);
            }
            else
            {
                // otherwise, we are safe in the UI thread...
                if (checkBoxAutoScale.Checked == true)
                {
                    textBoxBackground.Text = BlackPoint.ToString();
                    textBoxBackground.Update();

                    textBoxRange.Text = (WhitePoint - BlackPoint).ToString();
                    textBoxRange.Update();
                }
            }
        }

        /// <summary>
        /// Copies the raw frame from sc.PixelData into PixelData and records the frame size,
        /// exposure time, binning and subframe start for later drawing and saving. It then computes
        /// the display limits, by autoscale or from the parameters, and posts them to the text
        /// boxes. In the code shown it returns true on every path.
        /// </summary>
        private bool GetAndProcessImage(BackgroundWorker bw, SG4SerialCommunication sc, BWParams myBWParams, 
                                        out UInt16 BlackPoint, out UInt16 WhitePoint)
        {
            bw.ReportProgress(0);
            UpdateStatusText("Computing min/max && drawing image...");

            // MaxX and MaxY also bound every later loop over PixelData, including AutoScaleImage,
            // DrawImage and the mouse readout.
            MaxX = sc.NumXPixels;
            MaxY = sc.NumYPixels;

            LastExposureTime = myBWParams.ExposureTime;
            LastBinning = sc.Binning;
            LastSubFrameStart = sc.SubFrameStart;

            BlackPoint = UInt16.MaxValue;
            WhitePoint = UInt16.MinValue;

            for (int y = 0; y < MaxY; y++)
            {
                for (int x = 0; x < MaxX; x++)
                {
                    // 2 bytes per pixel, low byte first, then high byte
                    int PixelIndex = (y * MaxX + x) * 2;

                    // Each pixel is two bytes, low byte first. For example, bytes 0x34 then 0x12
                    // give 0x1234 = 4660; rows are MaxX pixels long.
                    PixelData[x, y] = sc.PixelData[PixelIndex];
                    PixelData[x, y] += sc.PixelData[PixelIndex + 1] << 8;
                }
            }

            // check here if autoscale is enabled...
            if (myBWParams.AutoScale == true)
            {
                // The argument order is white then black, matching AutoScaleImage's signature.
                AutoScaleImage(out WhitePoint, out BlackPoint);
            }
            else
            {
                BlackPoint = myBWParams.BlackPoint;
                WhitePoint = myBWParams.WhitePoint;
            }

            UpdateBackgroundRange(BlackPoint, WhitePoint);


            return true;
        }

        /// <summary>
        /// Builds a histogram of all pixels strictly between 0 and 65535. The black point is where
        /// the cumulative count from the bottom first passes 7.5% of those pixels. The white point
        /// is where the cumulative count from the top first passes 0.1%. Both limits are within 1
        /// to 65534 unless no usable pixel exists.
        /// </summary>
        private void AutoScaleImage(out UInt16 WhitePoint, out UInt16 BlackPoint)
        {
            int x, y, i;
            int PixelCount = 0;
            int Sum;
            int BlackPointThreshold;
            int WhitePointThreshold;
            // The histogram has 65535 entries, indices 0 to 65534. The filter on fully saturated
            // pixels (65535) below is what keeps every index in range.
            int[] Histogram = new int[UInt16.MaxValue]; // max 65535 different values

            // init the histogram values to 0
            for (i = 0; i < UInt16.MaxValue; i++)
            {
                Histogram[i] = 0;
            }

            // sum up the non-zero, non-saturated pixels into the histogram
            for (y = 0; y < MaxY; y++)
            {
                for (x = 0; x < MaxX; x++)
                {
                    if ((PixelData[x, y] > 0) && (PixelData[x, y] < UInt16.MaxValue))
                    {
                        Histogram[PixelData[x, y]]++;
                        PixelCount++;
                    }
                }
            }

            // determine the BlackPoint at 7.5% from the bottom
            Sum = 0;
            // Integer truncation; for example, 10000 counted pixels give a threshold of 750, so
            // the black point is the first value at which more than 750 pixels have been summed.
            BlackPointThreshold = (int)((PixelCount * 7.5) / 100);
            for (i = 1; i < UInt16.MaxValue; i++)
            {
                Sum += Histogram[i];
                if (Sum > BlackPointThreshold) break;
            }
            BlackPoint = (UInt16)i;
            // The loop only runs to 65535 when the sum never passes the threshold, for example
            // when PixelCount is 0. In that case black is 65534 and white 65535, giving a
            // one-count range that DrawImage can divide by.
            if (BlackPoint == UInt16.MaxValue)
            {
                BlackPoint = UInt16.MaxValue - 1;
                WhitePoint = UInt16.MaxValue;
                return;
            }

            // determine the WhitePoint at 0.1% from the top
            Sum = 0;

            // For example, 10000 pixels give 10. Under 1000 pixels the threshold is 0, so the
            // white point is the highest occupied value.
            WhitePointThreshold = PixelCount / 1000;
            for (i = UInt16.MaxValue - 1; i > 0; i--)
            {
                Sum += Histogram[i];
                if (Sum > WhitePointThreshold) break;
            }
            WhitePoint = (UInt16)i;
        }

        /// <summary>
        /// Maps each raw pixel linearly from BlackPoint to WhitePoint onto 0–255 grey, clamping
        /// outside values. Frames 320 or fewer pixels wide are enlarged, and the result goes to the
        /// picture box. Example: black 100, white 1100, pixel 600 gives (500*255)/1000 = 127. Both
        /// temporary bitmaps are disposed here because UpdatePictureBox keeps its own clone.
        /// </summary>
        private void DrawImage(UInt16 BlackPoint, UInt16 WhitePoint)
        {
            // Nothing is drawn while there is no frame.
            if (MaxX == 0)
                return;

            Bitmap NewBitmap = new Bitmap(MaxX, MaxY, System.Drawing.Imaging.PixelFormat.Format24bppRgb);
            Int32[,] TempBitmap = new int[MaxX, MaxY];

            int x, y;

            int ScalingFactor;

            // scaling factor 1 results in no scaling, 2 doubles, 4 quadruples...
            if (MaxX <= 160)
            {
                ScalingFactor = 4;
            }
            else if (MaxX <= 320)
            {
                ScalingFactor = 2;
            }
            else
            {
                ScalingFactor = 1;
            }

            // make sure the range is never zero
            if (WhitePoint == BlackPoint)
            {
                if (WhitePoint == UInt16.MaxValue)
                {
                    BlackPoint = UInt16.MaxValue - 1;
                }
                else
                {
                    WhitePoint++;
                }
            }

            for (x = 0; x < MaxX; x++)
            {
                for (y = 0; y < MaxY; y++)
                {
                    // Integer arithmetic: pixels below BlackPoint come out negative and pixels
                    // above WhitePoint above 255, which the next step clamps.
                    TempBitmap[x, y] = ((PixelData[x, y] - BlackPoint) * 255) / (WhitePoint - BlackPoint);


                    if (TempBitmap[x,y] < 0)
                    {
                        TempBitmap[x,y] = 0;
                    }
                    else if (TempBitmap[x,y] > 255)
                    {
                        TempBitmap[x, y] = 255;
                    }

                    NewBitmap.SetPixel(x, y, Color.FromArgb(TempBitmap[x, y], TempBitmap[x, y], TempBitmap[x, y]));
                }
            }

            // The Bitmap(Image, Size) constructor resamples the grey image to the enlarged size.
            Bitmap ResizedBitmap = new Bitmap(NewBitmap, new Size(NewBitmap.Width * ScalingFactor, NewBitmap.Height * ScalingFactor));

            UpdatePictureBox(ResizedBitmap);

            NewBitmap.Dispose();
            ResizedBitmap.Dispose();


        }

        #endregion BackgroundWorker functions

        #region Take Image
        private void buttonTakeImage_Click(object sender, EventArgs e)
        {
            // The button text is the state: "Take Image" starts an exposure, and any other text
            // means one is running or pending.
            if (buttonTakeImage.Text == "Take Image")
            {
                // disable the focus buttons
                this.buttonFocus.Enabled = false;
                this.FocusMode = false;

                StartBackgroundWorker(false, false);

                // change the text on the button
                this.buttonTakeImage.Text = "Abort Image";
            }
            else
            {
                // abort it if it's running...
                if (backgroundWorkerTakeImage.IsBusy == true)
                {
                    // Cancelling only requests a stop. The worker notices it in its loops, and
                    // RunWorkerCompleted then restores the buttons through CleanupAfterExposure.
                    backgroundWorkerTakeImage.CancelAsync();
                }
                else
                {
                    // This path covers a worker that is no longer running while the button still
                    // reads "Abort Image", so the buttons are reset here directly.
                    this.buttonTakeImage.Text = "Take Image";
                    this.buttonFocus.Enabled = true;    // re-enable the focus button...
                }
            }
        }

        
        /// <summary>
        /// Builds the BWParams for one exposure from the form and starts the worker; the worker
        /// must not already be running. The exposure time is stored in ten-thousandths of a second;
        /// for example, "1.5" becomes 15000. Focus exposures skip the binning, frame-type and
        /// subframe-size block, because StartExposure's focus branches pass fixed values instead.
        /// </summary>
        private void StartBackgroundWorker(bool StartFocus, bool Focus)
        {
            BWParams myBWParams = new BWParams();

            // Setup the 'configuration' object for this exposure... (BW bGrnd Parameters)
            myBWParams.ExposureTime = Convert.ToInt32(Convert.ToDouble(textExposureTime.Text) * 10000.0);
            myBWParams.StartFocus = StartFocus;
            myBWParams.Focus = Focus;
            myBWParams.SubFramePos = SubFramePos;
            myBWParams.AutoScale = checkBoxAutoScale.Checked;

            // The validators and scroll handlers keep Background at 0–65534, Range at least 1 and
            // their sum at most 65535, so the white point fits a UInt16.
            myBWParams.BlackPoint = Convert.ToUInt16(textBoxBackground.Text);
            myBWParams.WhitePoint = (UInt16)(myBWParams.BlackPoint + Convert.ToInt32(textBoxRange.Text));

            // over-ride these settings if not focusing...
            if ((StartFocus == false) && (Focus == false))
            {
                // for 'normal' operation, use 1x1, light, 31x31 subframesize...
                if (myAdvExpParams.Visible == true)
                {
                    // first, check if subframe checkbox is checked
                    if (myAdvExpParams.checkBoxSubFrameEnable.Checked == true)
                    {
                        // A checked subframe box takes precedence over the binning radio buttons.
                        myBWParams.Binning = 255;
                    }
                    else if (myAdvExpParams.radioButtonBin0.Checked == true)
                    {
                        myBWParams.Binning = 0;
                    }
                    else if (myAdvExpParams.radioButtonBin1.Checked == true)
                    {
                        myBWParams.Binning = 1;
                    }
                    else if (myAdvExpParams.radioButtonBin2.Checked == true)
                    {
                        myBWParams.Binning = 2;
                    }

                    if (myAdvExpParams.radioButtonLight.Checked == true)
                    {
                        myBWParams.FrameType = 1;
                    }
                    else if (myAdvExpParams.radioButtonDark.Checked == true)
                    {
                        myBWParams.FrameType = 0;
                    }
                    else if (myAdvExpParams.radioButtonAutoDark.Checked == true)
                    {
                        myBWParams.FrameType = 2;
                    }

                    // Convert.ToByte needs the text to parse to a value from 0 to 255.
                    myBWParams.SubFrameSize = Convert.ToByte(myAdvExpParams.textBoxSubFrameSize.Text);

                    myBWParams.SubFramePos = this.SubFramePos;

                    myBWParams.DownloadOnly = myAdvExpParams.checkBoxDownloadOnly.Checked;
                }
                else
                {
                    // Hidden-panel defaults: binning 0, frame type 1 (the Light setting) and a
                    // 31-pixel subframe around the last click.
                    myBWParams.Binning = 0;
                    myBWParams.FrameType = 1;
                    myBWParams.SubFramePos = SubFramePos;
                    myBWParams.SubFrameSize = 31;
                }
            }

            backgroundWorkerTakeImage.RunWorkerAsync(myBWParams);
        }


        private void backgroundWorkerTakeImage_ProgressChanged(object sender, ProgressChangedEventArgs e)
        {
            // The percentage is sc.ExposureProgress as passed by TakeImage, or 0 at the start of
            // each phase.
            this.UpdateProgressBar(e.ProgressPercentage);
        }

        /// <summary>
        /// Runs on the UI thread after each worker run. A non-cancelled run is drawn from the
        /// Background and Range boxes, which autoscale filled during the download. Then the next
        /// step is chosen: a focus step, another exposure in continuous mode, or cleanup. Failed
        /// serial opens arrive as cancelled, so they are cleaned up without drawing.
        /// </summary>
        private void backgroundWorkerTakeImage_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            int BlackPoint, Range;

            // if the background worker completed normally, draw the picturebox
            if (e.Cancelled == false)
            {
                BlackPoint = Convert.ToInt32(textBoxBackground.Text);
                Range = Convert.ToInt32(textBoxRange.Text);

                DrawImage((UInt16)BlackPoint, (UInt16)(BlackPoint + Range));

                // Just finished an exposure...  update the data value at the
                // point the mouse is currently at...

                if (this.MousePoint.X >= 0)
                {
                    // The readout is refreshed for the last valid mouse position, so the value
                    // shown belongs to the new frame without moving the mouse.
                    this.labelPixelData.Text = String.Format("{0},{1}: {2}", 
                        MousePoint.X, MousePoint.Y, 
                        PixelData[MousePoint.X, MousePoint.Y]);
                }
            }

            // set progress indicator back to 0
            this.UpdateProgressBar(0);

            if (e.Cancelled == true)
            {
                CleanupAfterExposure();
            }
            else
            {
                // In focus mode, completion never starts a normal exposure. Once the focus point
                // is set, each completion starts another subframe focus exposure, so focusing
                // repeats until it is aborted.
                if (this.FocusMode == true)
                {
                    // start the next step...
                    if (this.GotFocusPos == false)
                    {
                        this.UpdateStatusText("Click on a feature to focus on...");

                        // Wait for the user to click on something to focus on...
                        this.buttonFocus.Text = "Continue Focus";
                    }
                    else
                    {
                        // Start the actual focus exposure...
                        StartBackgroundWorker(false, true);
                    }
                    return;
                }

                if (checkBoxContinuous.Checked == true)
                {
                    StartBackgroundWorker(false, false);
                }
                else
                {
                    CleanupAfterExposure();
                }
            }
        }

        /// <summary>
        /// Returns both buttons to their idle text and enables them. It runs after a cancel or
        /// after a single, non-continuous exposure.
        /// </summary>
        private void CleanupAfterExposure()
        {
            // reset button text to 'takeimage' and enable the 'takeimage' button
            this.buttonTakeImage.Text = "Take Image";
            this.buttonTakeImage.Enabled = true;

            // reset button text to 'focus' and enable the 'focus'
            this.buttonFocus.Text = "Focus";
            this.buttonFocus.Enabled = true;

            // Blank out the status text
            this.UpdateStatusText("");
        }

        #endregion Take Image




        #region Focus

        /// <summary>
        /// Focus is a three-state button driven by its text. "Focus" takes a full-frame focus
        /// exposure. Completion then changes the text to "Continue Focus" and waits for a click on
        /// the image to set SubFramePos. "Continue Focus" starts the repeating subframe exposures,
        /// and "Abort Focus" cancels.
        /// </summary>
        private void buttonFocus_Click(object sender, EventArgs e)
        {
            // check if initiating a new focus...  if so, do a 'focus' exposure
            if (this.buttonFocus.Text == "Focus")
            {
                // disable 'take image' button
                this.buttonTakeImage.Enabled = false;

                // reload settings for exposure time...
                refSettings.Reload();

                this.GotFocusPos = false;

                // FocusMode makes RunWorkerCompleted run the focus chain instead of continuous
                // exposures.
                this.FocusMode = true;

                // Start the focus exposure to locate the 'star'
                StartBackgroundWorker(true, false);

                // Change the button text to 'abort'
                this.buttonFocus.Text = "Abort Focus";
            }

            // If continuing an existing focus, SubFramePos is set, so go straight to the subframe exposure
            else if (this.buttonFocus.Text == "Continue Focus")
            {
                // Marking the position as chosen makes each completion start another subframe
                // exposure instead of prompting again.
                this.GotFocusPos = true;

                this.FocusMode = true;

                // Start subframe exposure
                StartBackgroundWorker(false, true);

                // Change the button text to 'abort'
                this.buttonFocus.Text = "Abort Focus";
            }

            else
            {
                // it must be an 'abort', so cancel the existing BackgroundWorker
                // This will set the text back to 'focus', etc...
                if (backgroundWorkerTakeImage.IsBusy == true)
                {
                    backgroundWorkerTakeImage.CancelAsync();
                }
                else
                {
                    // if the background worker is abortable, but not started, need
                    // to reset the text manually...
                    this.buttonFocus.Text = "Focus";
                    // This resets the buttons when no worker is running, since RunWorkerCompleted
                    // will not run to do it.
                    this.buttonTakeImage.Enabled = true;    // re-enable the 'take image' button...
                }
            }
        }

        #endregion


        #region Exposure time textbox validation
        private void textExposureTime_Validating(object sender, CancelEventArgs e)
        {
            try
            {
                // for now, just convert the value...  if that fails, cancel the validate event...
                double ExposureTime = Convert.ToDouble(textExposureTime.Text);
                
                // set the text in the text to the value read in, but to 4 decimal places...
                textExposureTime.Text = String.Format("{0:F4}", ExposureTime);
            }
            catch
            {
                // Any parse failure, including empty text, cancels the focus change.
                e.Cancel = true;
            }

        }
        #endregion

        #region Image Stuff
        #region Background and Range textbox stuff
        /// <summary>
        /// Enter applies the typed limits: it clamps Background to 0–65534, Range to at least 1,
        /// and their sum to at most 65535, then redraws. Example: background 65000 with range 1000
        /// becomes range 535. Non-numeric text is ignored here and nothing is redrawn.
        /// </summary>
        private void textBoxBackgroundRange_KeyPress(object sender, KeyPressEventArgs e)
        {
            // if they hit the enter key, reimage the picture box...
            if (e.KeyChar == '\r')
            {
                // Both boxes share this handler, and the sender is used only to select its text.
                // Both values are read whichever box raised the event.
                TextBox myTextBox = sender as TextBox;

                myTextBox.SelectAll();
                try
                {
                    // first, use limits, etc... to sanitize the input
                    int BlackPoint = Convert.ToInt32(textBoxBackground.Text);
                    int Range = Convert.ToInt32(textBoxRange.Text);

                    if (BlackPoint < 0)
                    {
                        BlackPoint = 0;
                        textBoxBackground.Text = BlackPoint.ToString();
                    }
                    else if (BlackPoint > (UInt16.MaxValue - 1))
                    {
                        BlackPoint = (UInt16.MaxValue - 1);
                        textBoxBackground.Text = BlackPoint.ToString();
                    }

                    if (Range < 1)
                    {
                        Range = 1;
                        textBoxRange.Text = Range.ToString();
                    }
                    else if ((BlackPoint + Range) > UInt16.MaxValue)
                    {
                        Range = (UInt16.MaxValue - BlackPoint);
                        textBoxRange.Text = Range.ToString();
                    }
                    this.Cursor = Cursors.WaitCursor;
                    DrawImage((UInt16)BlackPoint, (UInt16)(BlackPoint + Range));
                    this.Cursor = Cursors.Default;
                }
                catch
                {
                }
            }
        }

        /// <summary>
        /// Applies the same clamps as the Enter handler when either box loses focus, then redraws.
        /// Non-numeric text cancels the focus change instead of being ignored.
        /// </summary>
        private void textBoxBackgroundRange_Validating(object sender, CancelEventArgs e)
        {
            TextBox myTextBox = sender as TextBox;

            myTextBox.SelectAll();

            try
            {
                // first, use limits, etc... to sanitize the input
                int BlackPoint = Convert.ToInt32(textBoxBackground.Text);
                int Range = Convert.ToInt32(textBoxRange.Text);

                if (BlackPoint < 0)
                {
                    BlackPoint = 0;
                    textBoxBackground.Text = BlackPoint.ToString();
                }
                else if (BlackPoint > (UInt16.MaxValue - 1))
                {
                    BlackPoint = (UInt16.MaxValue - 1);
                    textBoxBackground.Text = BlackPoint.ToString();
                }

                if (Range < 1)
                {
                    Range = 1;
                    textBoxRange.Text = Range.ToString();
                }
                else if ((BlackPoint + Range) > UInt16.MaxValue)
                {
                    Range = (UInt16.MaxValue - BlackPoint);
                    textBoxRange.Text = Range.ToString();
                }
                this.Cursor = Cursors.WaitCursor;
                DrawImage((UInt16)BlackPoint, (UInt16)(BlackPoint + Range));
                this.Cursor = Cursors.Default;
            }
            catch
            {
                e.Cancel = true;
            }
            
        }

        /// <summary>
        /// Checking the box recomputes the limits from the current PixelData, writes them to the
        /// boxes and redraws. Unchecking only enables the manual controls, which keep the last
        /// autoscale values as a starting point.
        /// </summary>
        private void checkBoxAutoScale_CheckedChanged(object sender, EventArgs e)
        {
	        if (checkBoxAutoScale.Checked == true)
	        {
                this.Cursor = Cursors.WaitCursor;

		        textBoxBackground.Enabled = false;
		        textBoxRange.Enabled = false;

		        vScrollBarBackground.Enabled = false;
		        vScrollBarRange.Enabled = false;

                UInt16 WhitePoint = 0;
                // These starting values are overwritten, because AutoScaleImage assigns both out
                // parameters on every path.
                UInt16 BlackPoint = UInt16.MaxValue;

		        AutoScaleImage(out WhitePoint, out BlackPoint);

                UpdateBackgroundRange(BlackPoint, WhitePoint);
                DrawImage(BlackPoint, WhitePoint);

                this.Cursor = Cursors.Default;
	        }
	        else
	        {
		        textBoxBackground.Enabled = true;
		        textBoxRange.Enabled = true;

		        vScrollBarBackground.Enabled = true;
		        vScrollBarRange.Enabled = true;
	        }
        }
        #endregion

        #region Up/down buttons for background/range

        /// <summary>
        /// Only the arrow clicks are handled; the bar's own Value is never read. The up arrow
        /// raises Background by 1 below 10, otherwise by a tenth; for example, 250 becomes 275. The
        /// down arrow lowers it the same way, for example 250 becomes 225. The sum with Range is
        /// capped at 65535 and the floor is 0, and each step redraws.
        /// </summary>
        private void vScrollBarBackground_Scroll(object sender, ScrollEventArgs e)
        {
            int range = Convert.ToInt32(textBoxRange.Text);
            int background = Convert.ToInt32(textBoxBackground.Text);

            // taper off on scrolling up...
            if (e.Type == ScrollEventType.SmallDecrement)   // scrollbar up button pressed
            {
                if (background < 10)
                {
                    background++;
                }
                else
                {
                    background += background / 10;
                }

                if ((background + range) > UInt16.MaxValue)
                {
                    background = (UInt16.MaxValue - range);
                }


                textBoxBackground.Text = background.ToString();

                this.Cursor = Cursors.WaitCursor;
                DrawImage( Convert.ToUInt16(textBoxBackground.Text), 
                           (UInt16)(Convert.ToUInt16(textBoxBackground.Text) + 
                                    Convert.ToUInt16(textBoxRange.Text)) );
                this.Cursor = Cursors.Default;
            }
            else if (e.Type == ScrollEventType.SmallIncrement)       // scrollbar down button pressed
            {                
                if (background < 10)
                {
                    background--;
                }
                else
                {
                    background -= background / 10;
                }

                // At 0 the one-count step gives -1, which is clamped back to 0.
                if (background < 0)
                {
                    background = 0;
                }

                textBoxBackground.Text = background.ToString();

                this.Cursor = Cursors.WaitCursor;
                DrawImage( Convert.ToUInt16(textBoxBackground.Text), 
                           (UInt16)(Convert.ToUInt16(textBoxBackground.Text) + 
                                    Convert.ToUInt16(textBoxRange.Text)) );
                this.Cursor = Cursors.Default;
            }
        }

        /// <summary>
        /// The same stepping as the background arrows, applied to Range. From 10 to 19 the tenth
        /// rounds down to 1, so the step stays 1. The floor is 1, so the display range never
        /// becomes zero, and Background plus Range is capped at 65535.
        /// </summary>
        private void vScrollBarRange_Scroll(object sender, ScrollEventArgs e)
        {
            int range = Convert.ToInt32(textBoxRange.Text);
            int background = Convert.ToInt32(textBoxBackground.Text);

            // taper off on scrolling up...
            if (e.Type == ScrollEventType.SmallDecrement)   // scrollbar up button pressed
            {
                if (range < 10)
                {
                    range++;
                }
                else
                {
                    range += range / 10;
                }

                if ((range + background) > UInt16.MaxValue)
                {
                    range = (UInt16.MaxValue - background);
                }


                textBoxRange.Text = range.ToString();

                this.Cursor = Cursors.WaitCursor;
                DrawImage( Convert.ToUInt16(textBoxBackground.Text), 
                           (UInt16)(Convert.ToUInt16(textBoxBackground.Text) + 
                                    Convert.ToUInt16(textBoxRange.Text)) );
                this.Cursor = Cursors.Default;
            }
            else if (e.Type == ScrollEventType.SmallIncrement)       // scrollbar down button pressed
            {                
                if (range < 10)
                {
                    range--;
                }
                else
                {
                    range -= range / 10;
                }

                if (range < 1)
                {
                    range = 1;
                }

                textBoxRange.Text = range.ToString();

                this.Cursor = Cursors.WaitCursor;
                DrawImage( Convert.ToUInt16(textBoxBackground.Text), 
                           (UInt16)(Convert.ToUInt16(textBoxBackground.Text) + 
                                    Convert.ToUInt16(textBoxRange.Text)) );
                this.Cursor = Cursors.Default;
            }
        }

        #endregion
        #endregion

        #region File menu stuff
        /// <summary>
        /// Writes the last downloaded frame to a FITS file. It passes the frame size, the exposure
        /// in seconds, the binning, the subframe start, the current display black point and black
        /// point plus range, and the raw PixelData.
        /// </summary>
        private void menuItemSaveAsFITS_Click(object sender, EventArgs e)
        {
            // The dialog first opens in the program's folder. After a save it opens in the folder
            // last saved to.
            if (saveFileDialog.InitialDirectory == "")
            {
                saveFileDialog.InitialDirectory = Application.StartupPath;
            }

            // Set filter options and filter index.
            saveFileDialog.Filter = "FIT Files (*.fit)|*.fit";
            saveFileDialog.FilterIndex = 1;

            //Give the file a default name and extension
            saveFileDialog.FileName = "image";
            saveFileDialog.DefaultExt = "fit";

            DialogResult result = this.saveFileDialog.ShowDialog();

            if (result == DialogResult.OK)
            {
                String FITSFilename = saveFileDialog.FileName;
                FITS.SaveFITSImage(FITSFilename, MaxX, MaxY, LastExposureTime / 10000.0,
                            LastBinning, LastSubFrameStart.X, LastSubFrameStart.Y,
                            Convert.ToInt32(textBoxBackground.Text), Convert.ToInt32(textBoxRange.Text) + Convert.ToInt32(textBoxBackground.Text),
                            PixelData);
                // The saved file's folder is the next initial directory, so the dialog opens there.
                saveFileDialog.InitialDirectory = Path.GetDirectoryName(saveFileDialog.FileName);
            }
        }

        /// <summary>
        /// Saves what the picture box shows: the 8-bit, scaled and possibly enlarged rendering, not
        /// the raw 16-bit counts.
        /// </summary>
        private void menuItemSaveAsJPG_Click(object sender, EventArgs e)
        {
            if (saveFileDialog.InitialDirectory == "")
            {
                saveFileDialog.InitialDirectory = Application.StartupPath;
            }

            // Set filter options and filter index.
            saveFileDialog.Filter = "JPG Files (*.jpg)|*.jpg";
            saveFileDialog.FilterIndex = 1;

            //Give the file a default name and extension
            saveFileDialog.FileName = "image";
            saveFileDialog.DefaultExt = "jpg";

            DialogResult result = this.saveFileDialog.ShowDialog();

            if (result == DialogResult.OK)
            {
                this.pictureBoxCurrentImage.Image.Save(saveFileDialog.FileName, System.Drawing.Imaging.ImageFormat.Jpeg);
                saveFileDialog.InitialDirectory = Path.GetDirectoryName(saveFileDialog.FileName);
            }
        }

        /// <summary>
        /// Converts the mouse position back to frame coordinates and shows that pixel's raw value.
        /// Binning 2 divides by 2, and any binning above 2, including 255, divides by 4; for
        /// example, at binning 2 the point (300,200) reads pixel (150,100). Positions outside the
        /// frame, or any position before a frame exists, leave the label unchanged.
        /// </summary>
        private void pictureBoxCurrentImage_MouseMove(object sender, MouseEventArgs e)
        {
            int MouseX = e.X;
            int MouseY = e.Y;

            // for binning, MouseX and MouseY may need refactored
            if (LastBinning == 2)
            {
                MouseX /= 2;
                MouseY /= 2;
            }
            else if (LastBinning > 2)
            {
                MouseX /= 4;
                MouseY /= 4;
            }

            // if they are valid coordinates, update the label, and save them for later...
            if ((MouseX < MaxX) && (MouseY < MaxY))
            {
                this.labelPixelData.Text = String.Format("{0},{1}: {2}", MouseX, MouseY, PixelData[MouseX, MouseY]);

                this.MousePoint.X = MouseX;
                this.MousePoint.Y = MouseY;
            }
        }


        #endregion


        #region Guiding code
        private void menuItemGuideParams_Click(object sender, EventArgs e)
        {
            // The dialog is modal, and its result is not read here.
            GuiderParams GuiderParameters = new GuiderParams();
            GuiderParameters.ShowDialog();
        }

        /// Calibration
        private void buttonCalibrate_Click(object sender, EventArgs e)
        {
            // Only stand-alone guiding does anything here; otherwise the click is ignored.
            if (this.radioButtonStandAloneGuiding.Checked == true)
            {
                SG4SerialCommunication mySC = new SG4SerialCommunication();

                // The port is opened once through SG4SerialCommunication and closed straight away.
                // The output form then opens its own port, so two connections are never held at
                // the same time. If the open fails, nothing else happens and no message is shown.
                if (mySC.OpenCommunication(refSettings.COMPort, refSettings.BaudRate) == true)
                {
                    mySC.CloseCommunication();

                    // start the standalone form, and send it the calibrate command
                    StandAloneOutput myStandAloneOutput = new StandAloneOutput();

                    myStandAloneOutput.serialPort.PortName = "COM" + refSettings.COMPort.ToString();
                    myStandAloneOutput.serialPort.BaudRate = refSettings.BaudRate;
                    myStandAloneOutput.serialPort.Open();
                    myStandAloneOutput.serialPort.Write("H7");

                    // The output form is modal, so the main form waits until it is closed.
                    myStandAloneOutput.ShowDialog(this);
                }
            }
        }

        /// AutoGuiding
        private void buttonAutoguide_Click(object sender, EventArgs e)
        {
            // The same sequence as calibration: check the port opens, release it, then open the
            // output form's port, write its command string, and show the form modally.
            if (this.radioButtonStandAloneGuiding.Checked == true)
            {
                SG4SerialCommunication mySC = new SG4SerialCommunication();

                if (mySC.OpenCommunication(refSettings.COMPort, refSettings.BaudRate) == true)
                {
                    mySC.CloseCommunication();

                    // start the standalone form, and send it the autoguide command
                    StandAloneOutput myStandAloneOutput = new StandAloneOutput();

                    myStandAloneOutput.serialPort.PortName = "COM" + refSettings.COMPort.ToString();
                    myStandAloneOutput.serialPort.BaudRate = refSettings.BaudRate;
                    myStandAloneOutput.serialPort.Open();
                    myStandAloneOutput.serialPort.Write("I6");

                    myStandAloneOutput.ShowDialog(this);
                }
            }
        }
        #endregion


        private void menuItemFileExit_Click(object sender, EventArgs e)
        {
            // Application.Exit raises FormClosing on open forms, so Main_FormClosing still saves
            // the exposure time and continuous flag.
            Application.Exit();
        }

        /// <summary>
        /// The help file is looked for in the program's startup folder.
        /// </summary>
        private void Main_HelpRequested(object sender, HelpEventArgs hlpevent)
        {
            // Topic id 1 is main.html. The topic is named by its file, as Mono does nothing for
            // HelpNavigator.TopicId.
            Help.ShowHelp(this, Application.StartupPath + "\\LANTATIX_SG-4_Interface_Help.chm",
                                                            "main.html");
        }

        protected override bool ProcessCmdKey(ref Message msg, Keys keyData)
        {
            // Mono sends no WM_HELP for F1, so the key raises HelpRequested here, as Windows does.
            if (keyData == Keys.F1)
            {
                // Returning true marks F1 as handled, so base key processing does not run for it.
                // MousePosition is in screen coordinates.
                OnHelpRequested(new HelpEventArgs(MousePosition));
                return true;
            }
            return base.ProcessCmdKey(ref msg, keyData);
        }

        private void menuItemHelpContents_Click(object sender, EventArgs e)
        {
            // Opens the same help file at its default page.
            Help.ShowHelp(this, Application.StartupPath + "\\LANTATIX_SG-4_Interface_Help.chm");
        }

        /// <summary>
        /// Shows the advanced panel docked to the left of the main form with their tops aligned, or
        /// hides it if it is showing. The position is clamped to the primary screen. For example, a
        /// main-form Left of 100 and a panel width of 250 give -150, which is clamped to 0.
        /// </summary>
        private void buttonAdvanced_Click(object sender, EventArgs e)
        {
            if (myAdvExpParams.Visible == false)
            {
                myAdvExpParams.Left = this.Left - myAdvExpParams.Width;
                myAdvExpParams.Top = this.Top;

                if (myAdvExpParams.Left < 0)
                {
                    myAdvExpParams.Left = 0;
                }

                if (myAdvExpParams.Top < 0)
                {
                    myAdvExpParams.Top = 0;
                }
                else if (myAdvExpParams.Bottom > Screen.PrimaryScreen.Bounds.Bottom)
                {
                    myAdvExpParams.Top = Screen.PrimaryScreen.Bounds.Bottom - myAdvExpParams.Height;
                }

                myAdvExpParams.Show();
            }
            else
            {
                myAdvExpParams.Hide();
            }
        }

        private void AdvancedExposureParams_VisibleChanged(object sender, EventArgs e)
        {
            // This runs for every visibility change, including the panel hiding itself, so the
            // arrow always matches the panel's state.
            if (myAdvExpParams.Visible == false)
            {
                this.buttonAdvanced.Text = "<";
            }
            else
            {
                this.buttonAdvanced.Text = ">";
            }
        }

        /// <summary>
        /// Moves the panel with the main form, even while it is hidden. Here the bottoms are
        /// aligned, unlike the top alignment used when the panel is first opened. The panel is kept
        /// on the primary screen's left and bottom edges.
        /// </summary>
        private void Main_LocationChanged(object sender, EventArgs e)
        {
            myAdvExpParams.Left = this.Left - myAdvExpParams.Width;
            myAdvExpParams.Top = this.Bottom - myAdvExpParams.Height;

            if (myAdvExpParams.Left < 0)
            {
                myAdvExpParams.Left = 0;
            }

            if (myAdvExpParams.Bottom > Screen.PrimaryScreen.Bounds.Bottom)
            {
                myAdvExpParams.Top = Screen.PrimaryScreen.Bounds.Bottom - myAdvExpParams.Height;
            }
        }
    }
}
