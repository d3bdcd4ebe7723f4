/*
 * Implements the ASCOM camera interface over a serial link. The binning and sub-frame setters only
 * store values, and StartExposure validates them, picks a device mode and sends the exposure
 * command. ImageArray then unpacks the returned two-byte pixels, using the geometry copied at
 * exposure start. Connected opens the link with the port and speed loaded from the Profile store,
 * and it resets the frame to the full 640×480 sensor at binning 1, so frame settings must be made
 * after connecting. Nearly every member writes myLastError, which LastError reads back, and static
 * helpers add or remove the driver's Chooser entry.
 */
using System;
using System.Runtime.InteropServices;

using ASCOM;
using ASCOM.Helper;
using ASCOM.Interface;

namespace ASCOM.CALRIVIA
{
    /// <summary>
    /// COM-visible ASCOM camera driver. Port and speed are static, so every instance shares them
    /// and each constructor re-reads them from the Profile store. The connected flag, the serial
    /// link object and all frame settings belong to each instance.
    /// </summary>
    [Guid("09615ec2-f8c3-426d-9c6d-38c941b9d11a")]
    [ClassInterface(ClassInterfaceType.None)]
    public class Camera : ICamera
    {
        // Driver ID and descriptive string that shows in the Chooser
        private static string s_csDriverID = "ASCOM.CALRIVIA.Camera";
        private static string s_csDriverDescription = "LANTATIX SG-4 Camera";

        /// <summary>
        /// These fields are shared by all instances and overwritten by every constructor and by an
        /// accepted SetupDialog. Connected passes them to OpenCommunication, and 1 and 9600 apply
        /// when the Profile holds no value.
        /// </summary>
        private static byte COMPort = 1;
        private static int BaudRate = 9600;
        /// <summary>
        /// True only after OpenCommunication returned true; the Connected setter clears it on
        /// disconnect.
        /// </summary>
        private bool myConnected = false;
        /// <summary>
        /// Requested binning, kept within 1..2 by the setters; StartExposure also rejects BinX !=
        /// BinY.
        /// </summary>
        private short myBinX;
        private short myBinY;
        /// <summary>
        /// Requested sub-frame size in binned pixels; the setters accept any value and
        /// StartExposure does all the checking.
        /// </summary>
        private int myNumX;
        private int myNumY;
        /// <summary>
        /// Geometry copied at the end of StartExposure. ImageArray unpacks with ImageNumX and
        /// ImageNumY, so changing NumX or NumY while an image is pending does not change how its
        /// bytes are read.
        /// </summary>
        private int ImageStartX;
        private int ImageStartY;
        private int ImageNumX;
        private int ImageNumY;
        private int ImageBinning;
        /// <summary>
        /// Duration in seconds and local start time of the latest accepted StartExposure, reported
        /// by the LastExposure properties once ImageTaken is true.
        /// </summary>
        private double myLastExposureDuration;
        private DateTime myLastExposureStartTime;
        /// <summary>
        /// Set by the first StartExposure that passes validation and never cleared, so the
        /// LastExposure properties throw only before any exposure.
        /// </summary>
        private bool ImageTaken;
        private int myStartX;
        private int myStartY;

        /// <summary>
        /// Each instance owns its own link object; SetupDialog lends it to the form so that Test
        /// talks through the same object.
        /// </summary>
        SG4SerialInterface.SG4SerialCommunication SerialCommunication = new SG4SerialInterface.SG4SerialCommunication();

        /// <summary>
        /// Text of the latest failure. Most members reset it to empty on success, and LastError
        /// throws while it is empty.
        /// </summary>
        private string myLastError = "";

        /// <summary>
        /// Loads port and speed from the Profile, where an empty string selects the default. A
        /// non-numeric value makes Convert throw FormatException, and a port above 255 throws
        /// OverflowException, out of the constructor. Because the fields are static, creating any
        /// instance resets the values for all instances.
        /// </summary>
        public Camera()
        {
            // Read device configuration from the ASCOM Profile store
            Profile profile = new ASCOM.Helper.Profile();
            profile.DeviceTypeV = "Camera";
            string regVal = profile.GetValue(s_csDriverID, "COMPort", "");
            if (regVal == "") COMPort = 1;
            else COMPort = Convert.ToByte(regVal);
            regVal = profile.GetValue(s_csDriverID, "BaudRate", "");
            if (regVal == "") BaudRate = 9600;
            else BaudRate = Convert.ToInt32(regVal);
            try
            {
                // Releases the COM Profile object at once rather than waiting for garbage
                // collection; a failed release is ignored because the values are already read.
                Marshal.ReleaseComObject(profile);
            }
            catch (Exception)
            { }
            profile = null;
        }

        #region COM Registration and Unregistration

        // This function registers the driver with the ASCOM Chooser and
        // is called automatically whenever this class is registered for COM Interop.
        // Do not modify it.
        [ComRegisterFunction]
        public static void RegisterASCOM(Type t)
        {
            RegUnregASCOM(true);
        }

        // This function unregisters the driver from the ASCOM Chooser and
        // is called automatically whenever this class is unregistered from COM Interop.
        // Do not modify it.
        [ComUnregisterFunction]
        public static void UnregisterASCOM(Type t)
        {
            RegUnregASCOM(false);
        }

        // This function does the work of registering or unregistering the
        // driver with the ASCOM Chooser as requested by the Register or
        // Unregister methods above.
        // Do not modify it.
        private static void RegUnregASCOM(bool bRegister)
        {
            // Registration writes the driver ID and Chooser description under the Camera device
            // type; unregistration removes that entry.
            Profile profile = new ASCOM.Helper.Profile();
            profile.DeviceTypeV = "Camera";
            if (bRegister)
            {
                profile.Register(s_csDriverID, s_csDriverDescription);
            }
            else
            {
                profile.Unregister(s_csDriverID);
            }
            try
            {
                Marshal.ReleaseComObject(profile);
            }
            catch (Exception)
            { }
            profile = null;
        }

        #endregion

        #region Camera Members

        /// <summary>
        /// Passes straight to the device without checking CameraState or Connected.
        /// </summary>
        public void AbortExposure()
        {
            myLastError = "";
            SerialCommunication.AbortImage();
        }

        public short BinX
        {
            get
            {
                myLastError = "";
                return myBinX;
            }
            set
            {
                // Only 1 and 2 are accepted, matching MaxBinX and MaxBinY; a rejected value leaves
                // the previous binning in place.
                if ((value < 1) || (value > 2))
                {
                    myLastError = "Invalid binning.";
                    throw new ASCOM.DriverException(myLastError, ErrorCodes.DriverBase);
                }
                myLastError = "";
                myBinX = value;
                return;
            }
        }

        public short BinY
        {
            get
            {
                myLastError = "";
                return myBinY;
            }
            set
            {
                // Same rule as BinX; StartExposure additionally requires both to be equal because
                // CanAsymmetricBin reports false.
                if ((value < 1) || (value > 2))
                {
                    myLastError = "Invalid binning.";
                    throw new ASCOM.DriverException(myLastError, ErrorCodes.DriverBase);
                }
                myLastError = "";
                myBinY = value;
                return;
            }
        }

        public double CCDTemperature
        {
            get
            {
                myLastError = "The method or operation is not implemented.";
                // The second argument tells the exception whether a get (false) or a set (true)
                // was attempted.
                throw new ASCOM.PropertyNotImplementedException("CCDTemperature", false);
            }
        }

        public ASCOM.Interface.CameraStates CameraState
        {
            get
            {
                myLastError = "";
                // Unknown has no ASCOM counterpart and is reported as cameraWaiting. Any status
                // not listed falls through to the DriverBase + 1 error.
                SG4SerialInterface.SG4SerialCommunication.ExposureStatus status = SerialCommunication.ExposureState;
                // Each known device status maps to one ASCOM state; ExposureDone maps to
                // cameraWaiting, the same state used for Unknown.
                switch (status)
                {
                    case SG4SerialInterface.SG4SerialCommunication.ExposureStatus.NoStatus: return CameraStates.cameraIdle;
                    case SG4SerialInterface.SG4SerialCommunication.ExposureStatus.ExposureInProgress: return CameraStates.cameraExposing;
                    case SG4SerialInterface.SG4SerialCommunication.ExposureStatus.ReadoutInProgress: return CameraStates.cameraReading;
                    case SG4SerialInterface.SG4SerialCommunication.ExposureStatus.ExposureDone: return CameraStates.cameraWaiting;
                    case SG4SerialInterface.SG4SerialCommunication.ExposureStatus.Unknown: return CameraStates.cameraWaiting;
                    case SG4SerialInterface.SG4SerialCommunication.ExposureStatus.DownloadingImage: return CameraStates.cameraDownload;
                }
                myLastError = "Camera status is unavailable.";
                throw new ASCOM.DriverException(myLastError, ErrorCodes.DriverBase + 1);
            }
        }

        public int CameraXSize
        {
            get
            {
                myLastError = "";
                // Full unbinned sensor width; StartExposure divides it by the binning, so binning
                // 2 gives a 320-pixel-wide frame.
                return 640;
            }
        }

        public int CameraYSize
        {
            get
            {
                myLastError = "";
                // Full unbinned sensor height; binning 2 gives 240 rows.
                return 480;
            }
        }

        public bool CanAbortExposure
        {
            get
            {
                myLastError = "";
                return true;
            }
        }

        public bool CanAsymmetricBin
        {
            get
            {
                myLastError = "";
                return false;
            }
        }

        public bool CanGetCoolerPower
        {
            get
            {
                myLastError = "";
                return false;
            }
        }

        public bool CanPulseGuide
        {
            get
            {
                myLastError = "";
                // Guide pulses go out through the camera's own serial link in PulseGuide.
                return true;
            }
        }

        public bool CanSetCCDTemperature
        {
            get
            {
                myLastError = "";
                return false;
            }
        }

        public bool CanStopExposure
        {
            get
            {
                myLastError = "";
                // False because StopExposure always throws; AbortExposure is the supported way to
                // end an exposure.
                return false;
            }
        }

        public bool Connected
        {
            get
            {
                myLastError = "";
                return myConnected;
            }
            set
            {
                myLastError = "";
                if (value == true)
                {
                    // A failed open leaves myConnected false and throws a plain Exception rather
                    // than an ASCOM one.
                    myConnected = SerialCommunication.OpenCommunication(COMPort, BaudRate);
                    if (myConnected != true)
                    {
                        myLastError = "Connection failed.";
                        throw new Exception("Connection failed.");
                    }
                    // Every successful connect resets binning to 1 and the frame to the full
                    // 640×480 sensor at the origin, discarding frame settings made before
                    // connecting.
                    myBinX = 1;
                    myBinY = 1;
                    myNumX = 640;
                    myNumY = 480;
                    myStartX = 0;
                    myStartY = 0;
                }
                else
                {
                    // Closes only a link this instance opened, so setting false a second time does
                    // not call CloseCommunication again.
                    if (myConnected == true) SerialCommunication.CloseCommunication();
                    myConnected = false;
                }
                return;
            }
        }

        public bool CoolerOn
        {
            get
            {
                myLastError = "The method or operation is not implemented.";
                throw new ASCOM.PropertyNotImplementedException("CoolerOn", false);
            }
            set
            {
                myLastError = "The method or operation is not implemented.";
                throw new ASCOM.PropertyNotImplementedException("CoolerOn", true);
            }
        }

        public double CoolerPower
        {
            get
            {
                myLastError = "The method or operation is not implemented.";
                throw new ASCOM.PropertyNotImplementedException("CoolerPower", false);
            }
        }

        public string Description
        {
            get
            {
                myLastError = "";
                return "LANTATIX SG-4 Autoguider";
            }
        }

        public double ElectronsPerADU
        {
            get
            {
                // Forwards the device value and leaves myLastError untouched.
                return SerialCommunication.ElectronsPerADU;
            }
        }

        public double FullWellCapacity
        {
            get
            {
                myLastError = "The method or operation is not implemented.";
                throw new ASCOM.PropertyNotImplementedException("FullWellCapacity", false);
            }
        }

        public bool HasShutter
        {
            get
            {
                myLastError = "";
                return true;
            }
        }

        public double HeatSinkTemperature
        {
            get
            {
                myLastError = "The method or operation is not implemented.";
                throw new ASCOM.PropertyNotImplementedException("HeatSinkTemperature", false);
            }
        }

        public object ImageArray
        {
            get
            {
                // Until the link reports an image, this throws DriverBase + 8 instead of reading
                // PixelData.
                if (SerialCommunication.ImageReady != true)
                {
                    myLastError = "No image ready.";
                    throw new ASCOM.DriverException("No image ready.", ErrorCodes.DriverBase + 8);
                }

                myLastError = "";
                int[,] img;
                // Builds a new array indexed [x, y] each call, sized from the geometry captured at
                // exposure start.
                img = new int[ImageNumX, ImageNumY];

                int index;
                int x, y;

                for (y = 0; y < ImageNumY; ++y)
                {
                    for (x = 0; x < ImageNumX; ++x)
                    {
                        // Pixels are two bytes each, low byte first, in row order. With ImageNumX
                        // 100, pixel (3, 1) is at index (1 * 100 + 3) * 2 = 206, and bytes 0x34,
                        // 0x12 give 0x34 + (0x12 << 8) = 0x1234 = 4660.
                        index = ((y * ImageNumX + x) * 2);
                        img[x, y] = SerialCommunication.PixelData[index];
                        img[x, y] = img[x, y] + (SerialCommunication.PixelData[index + 1] << 8);
                    }
                }
                return img;
            }
        }

        public object ImageArrayVariant
        {
            get
            {
                if (SerialCommunication.ImageReady != true)
                {
                    myLastError = "No image ready.";
                    throw new ASCOM.DriverException("No image ready.", ErrorCodes.DriverBase + 8);
                }

                myLastError = "";
                object[,] img;
                // Same unpacking as ImageArray, but each pixel is boxed into an object[,] for
                // clients that need a variant array.
                img = new object[ImageNumX, ImageNumY];

                int index;
                int x, y, pixel;

                for (y = 0; y < ImageNumY; ++y)
                {
                    for (x = 0; x < ImageNumX; ++x)
                    {
                        index = ((y * ImageNumX + x) * 2);
                        pixel = SerialCommunication.PixelData[index];
                        pixel = pixel + (SerialCommunication.PixelData[index + 1] << 8);
                        img.SetValue(pixel, x, y);
                    }
                }
                return img;
            }
        }

        public bool ImageReady
        {
            get
            {
                myLastError = "";
                return SerialCommunication.ImageReady;
            }
        }

        public bool IsPulseGuiding
        {
            get
            {
                myLastError = "";
                return SerialCommunication.IsGuidingActive;
            }
        }

        public string LastError
        {
            get
            {
                // Throws when no error is recorded, so this is readable only after a failure.
                // Because most successful calls clear myLastError, the text describes a failure
                // only until the next successful call.
                if (myLastError == "")
                {
                    throw new Exception("No error.");
                }
                return myLastError;
            }
        }

        public double LastExposureDuration
        {
            get
            {
                // Throws DriverBase + 7 until an exposure has been started.
                if (ImageTaken)
                {
                    return myLastExposureDuration;
                }
                myLastError = "No exposure taken.";
                throw new ASCOM.DriverException("No exposure taken.", ErrorCodes.DriverBase + 7);
            }
        }

        public string LastExposureStartTime
        {
            get
            {
                if (ImageTaken)
                {
                    // Converts the local start time to UTC and formats it as year-month-day, a
                    // literal T, then hours:minutes:seconds, with no fraction or zone suffix.
                    return (myLastExposureStartTime.ToUniversalTime().ToString("yyyy'-'MM'-'dd'T'HH':'mm':'ss"));
                }
                myLastError = "No exposure taken.";
                throw new ASCOM.DriverException("No exposure taken.", ErrorCodes.DriverBase + 7);
            }
        }

        public int MaxADU
        {
            get
            {
                myLastError = "";
                // Full 16-bit range, matching the two-byte pixels assembled in ImageArray.
                return 65535;
            }
        }

        public short MaxBinX
        {
            get
            {
                myLastError = "";
                return 2;
            }
        }

        public short MaxBinY
        {
            get
            {
                myLastError = "";
                return 2;
            }
        }

        public int NumX
        {
            get
            {
                myLastError = "";
                return myNumX;
            }
            set
            {
                myLastError = "";
                // No range check here; StartExposure validates the size against StartX and the
                // binning.
                myNumX = value;
            }
        }

        public int NumY
        {
            get
            {
                myLastError = "";
                return myNumY;
            }
            set
            {
                myLastError = "";
                myNumY = value;
            }
        }

        public double PixelSizeX
        {
            get
            {
                myLastError = "";
                return 7.4;
            }
        }

        public double PixelSizeY
        {
            get
            {
                myLastError = "";
                return 7.4;
            }
        }

        public void PulseGuide(GuideDirections Direction, int Duration)
        {
            // Rejects a new pulse with DriverBase + 2 while the device reports one active.
            if (IsPulseGuiding)
            {
                myLastError = "PulseGuide command is unsuccessful. Pulse Guiding already in process.";
                throw new ASCOM.DriverException(myLastError, ErrorCodes.DriverBase + 2);
            }
            // Duration is in milliseconds and must fit the ushort sent to the device, so 65535 ms
            // is the largest accepted value.
            if (Duration > 65535)
            {
                myLastError = "Duration > 65.535 sec is unsupported.";
                throw new ASCOM.DriverException(myLastError, ErrorCodes.DriverBase + 3);
            }
            myLastError = "";
            // Direction becomes a one-bit mask: an enum value of 2 gives 1 << 2 = 0x04.
            SerialCommunication.ActivateGuider((byte)(1 << (int)Direction), (ushort)Duration);
            return;
        }

        public double SetCCDTemperature
        {
            get
            {
                myLastError = "The method or operation is not implemented.";
                throw new PropertyNotImplementedException("SetCCDTemperature", false);
            }
            set
            {
                myLastError = "The method or operation is not implemented.";
                throw new PropertyNotImplementedException("SetCCDTemperature", true);
            }
        }

        public void SetupDialog()
        {
            myLastError = "";
            SetupDialogForm F = new SetupDialogForm();
            F.textCOMPort.Text = COMPort.ToString();

            // Selects the list entry whose number equals the current BaudRate; if none matches,
            // the combo box keeps no selection.
            for (int i = 0; i < F.comboBoxBaudRates.Items.Count; ++i)
            {
                if (Convert.ToInt32(F.comboBoxBaudRates.Items[i]) == BaudRate)
                {
                    F.comboBoxBaudRates.SelectedIndex = i;
                    break;
                }
            }

            // Lends this instance's link so that Test and Reprogram talk through it.
            F.SerialCommunication = SerialCommunication;

            // Settings are kept only when the dialog returns OK. If the user edited either field,
            // the form enables OK again only after a successful Test.
            if (System.Windows.Forms.DialogResult.OK == F.ShowDialog())
            {
                // Updates the shared static port and speed, then persists them so that later
                // constructors load the same values.
                COMPort = Convert.ToByte(F.textCOMPort.Text);
                BaudRate = Convert.ToInt32(F.comboBoxBaudRates.Items[F.comboBoxBaudRates.SelectedIndex]);

                Profile profile = new ASCOM.Helper.Profile();
                profile.DeviceTypeV = "Camera";

                profile.WriteValue(s_csDriverID, "COMPort", COMPort.ToString(), "");
                profile.WriteValue(s_csDriverID, "BaudRate", BaudRate.ToString(), "");

                try
                {
                    Marshal.ReleaseComObject(profile);
                }
                catch (Exception)
                { }
                profile = null;
            }

            // Disposes the form whether it was accepted or cancelled.
            F.Dispose();
        }

        public void StartExposure(double Duration, bool Light)
        {
            // Sub-frame rules, in binned pixels. The start must be non-negative and the frame must
            // fit inside 640/BinX by 480/BinY. Unless it is the whole binned frame, it must be
            // square with a side of at most 127. Binning 2 allows only the whole 320×240 frame.
            // For example, at binning 1 a start of (50, 50) with size 100×100 passes, while a
            // 100×80 frame fails as not square.
            if (myStartX < 0 || myStartY < 0 ||
                myStartX + myNumX > (640 / myBinX) || myStartY + myNumY > (480 / myBinY) ||
                ((myNumX != myNumY || myNumX > 127) && (myNumX != (640 / myBinX) || myNumY != (480 / myBinY))) ||
                ((myBinX != 1) && (myStartX != 0 || myStartY != 0 || myNumX != (640 / myBinX) || myNumY != (480 / myBinY))))
            {
                myLastError = "Defined sub-frame is invalid.";
                throw new ASCOM.DriverException(myLastError, ErrorCodes.DriverBase + 4);
            }
            // Duration is in seconds; anything below 0 or above 655.35 throws DriverBase + 5.
            if (Duration < 0 || Duration > 655.35)
            {
                myLastError = "Duration is invalid.";
                throw new ASCOM.DriverException(myLastError, ErrorCodes.DriverBase + 5);
            }
            // This runs after the sub-frame test, so a frame that fails both checks is reported as
            // an invalid sub-frame.
            if (myBinX != myBinY)
            {
                myLastError = "CanAsymmetricBin is False and BinX != BinY.";
                throw new ASCOM.DriverException(myLastError, ErrorCodes.DriverBase + 6);
            }
            myLastError = "";

            // Converts seconds to tenths of a millisecond, and the cast truncates: 1.5 s becomes
            // 15000.
            int CamTimeInTenthMillisec = (int)(Duration * 10000);

            byte LightFlag;
            if (Light == true) LightFlag = 0x01;
            else LightFlag = 0x00;

            // The mode comes from the settings. Binning 2 gives 0x02, and the full 640×480 frame
            // at the origin gives 0x00. A frame under 128 on both sides gives 0xFF after its
            // sub-frame is sent. Anything else falls back to 0x00.
            byte CamMode;
            if (myBinX == 2)
            {
                CamMode = 0x02;
            }
            else if ((myNumX == 640) && (myNumY == 480) && (myStartX == 0) && (myStartY == 0))
            {
                CamMode = 0x00;
            }
            else if ((myNumX < 128) && (myNumY < 128))
            {
                int X, Y;
                CamMode = 0xFF;
                // The device takes a center and one side length, where the center is the start
                // plus half the side. A start of (50, 50) with side 100 sends center (100, 100)
                // and size 100, and the larger of the two sizes is used for both axes.
                if (myNumX > myNumY)
                {
                    X = myStartX + myNumX / 2;
                    Y = myStartY + myNumX / 2;
                    SerialCommunication.SetSubFrame(X, Y, (byte)myNumX);
                }
                else
                {
                    X = StartX + myNumY / 2;
                    Y = StartY + myNumY / 2;
                    SerialCommunication.SetSubFrame(X, Y, (byte)myNumY);
                }
            }
            else
            {
                CamMode = 0x00;
            }

            myLastExposureDuration = Duration;
            // The start time is read from the local clock just before the command is sent;
            // LastExposureStartTime converts it to UTC.
            myLastExposureStartTime = DateTime.Now;
            ImageTaken = true;

            SerialCommunication.TakeImage(CamTimeInTenthMillisec, CamMode, LightFlag);

            ImageNumX = myNumX;
            ImageNumY = myNumY;
            ImageStartX = myStartX;
            ImageStartY = myStartY;
            ImageBinning = myBinX;

            return;
        }

        public int StartX
        {
            get
            {
                myLastError = "";
                return myStartX;
            }
            // No check here; StartExposure rejects negative or out-of-frame starts.
            set
            {
                myLastError = "";
                myStartX = value;
            }
        }

        public int StartY
        {
            get
            {
                myLastError = "";
                return myStartY;
            }
            set
            {
                myLastError = "";
                myStartY = value;
            }
        }

        public void StopExposure()
        {
            // Always throws MethodNotImplementedException, consistent with CanStopExposure
            // reporting false.
            myLastError = "The method or operation is not implemented.";
            throw new MethodNotImplementedException("StopExposure");
        }

        #endregion
    }
}
