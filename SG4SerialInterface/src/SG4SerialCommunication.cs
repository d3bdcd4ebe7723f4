/*
 * Controls a camera over a serial link. Every command goes through WriteWCheckSum, which sends the
 * bytes plus a 7-bit checksum and waits for the camera to echo that checksum. The properties do
 * synchronous queries and settings. TakeImage runs a background worker that starts an exposure,
 * polls one status byte at a time, then downloads the image into PixelBuffer in blocks, each
 * checked by XOR and answered with 'K' or 'R'. ActivateGuider sends a relay pulse on a second
 * worker. ReprogramFirmware checks a BF2 file and hands the camera's bootloader to the Reprogram
 * form's worker. OpenCommunication must succeed before other commands, because they all share
 * mySerialPort.
 */
using System;
using System.IO;
using System.IO.Ports;
using System.Drawing;
using System.ComponentModel;
using System.Diagnostics;
using System.Threading;
using System.Windows.Forms;

namespace SG4SerialInterface
{
	/// <summary>
	/// One SerialPort is shared by the synchronous accessors and both workers. Each command is
	/// written through WriteWCheckSum, which reads the checksum echo before any reply byte is read.
	/// </summary>
	public class SG4SerialCommunication
	{
		/// <summary>
		/// Replaced by each OpenCommunication call. The unopened port made in the constructor lets
		/// IsOpen and BaudRate be read before any connection exists, as ReprogramFirmware does.
		/// </summary>
		SerialPort mySerialPort;
		/// <summary>
		/// 0, 1 and 2 select the fixed readout modes, and any larger value means the subframe set
		/// by SetSubFrame. Set by TakeImage and read by the size properties and SubFrameStart.
		/// </summary>
		byte myBinning;
		BackgroundWorker bwTakeImage;
		BackgroundWorker bwGuide;
		bool GuidingActive;
		int myExposureProgress;
		bool myImageReady;
		/// <summary>
		/// Sized for the largest mode, 640 x 480 pixels at two bytes each (614400 bytes).
		/// TransferImage fills it from the start, and PixelData hands out this same array.
		/// </summary>
		byte[] PixelBuffer = new byte[640 * 480 * 2];
		/// <summary>
		/// Edge length of the square subframe. It is updated by SetSubFrame and used for sizes and
		/// transfer length whenever the binning is above 2.
		/// </summary>
		byte mySubFrameSize = 31;
		/// <summary>
		/// TakeImage sets this to ExposureInProgress before the worker starts. After that it is
		/// written by the worker's progress and completion handlers.
		/// </summary>
		ExposureStatus ExpStatus = ExposureStatus.NoStatus;
		/// <summary>
		/// Top-left corner after SetSubFrame's clamping. It is reported only in subframe mode.
		/// </summary>
		Point SubFramePoint = new Point(0, 0);

		/// <summary>
		/// E, R and D status bytes map to the first three values in GetExposureStatus.
		/// DownloadingImage is reported during TransferImage, Unknown marks any other byte, and
		/// NoStatus means idle or no byte received.
		/// </summary>
		public enum ExposureStatus
		{
			ExposureInProgress = 0,
			ReadoutInProgress = 1,
			ExposureDone = 2,
			DownloadingImage = 3,
			Unknown = 4,
			NoStatus = 5
		};

		//===========================================================================================================

		/// <summary>
		/// Constructor for SG3/SG4 Serial Communication.
		/// </summary>
		public SG4SerialCommunication()
		{
			// The image worker supports cancellation so AbortImage can stop it, and it reports
			// progress for ExposureProgress and ExposureState. The guide worker does neither.
			bwTakeImage = new BackgroundWorker();
			bwTakeImage.WorkerSupportsCancellation = true;
			bwTakeImage.WorkerReportsProgress = true;
			bwTakeImage.DoWork += new DoWorkEventHandler(bwTakeImage_DoWork);
			bwTakeImage.ProgressChanged += new ProgressChangedEventHandler(bwTakeImage_ProgressChanged);
			bwTakeImage.RunWorkerCompleted += new RunWorkerCompletedEventHandler(bwTakeImage_RunWorkerCompleted);

			bwGuide = new BackgroundWorker();
			bwGuide.WorkerReportsProgress = false;
			bwGuide.DoWork += new DoWorkEventHandler(bwGuide_DoWork);
			bwGuide.RunWorkerCompleted += new RunWorkerCompletedEventHandler(bwGuide_RunWorkerCompleted);

			mySerialPort = new SerialPort();
		}

		//===========================================================================================================

		/// <summary>
		/// Gets the ElectronsPerADU value in the camera.
		/// </summary>
		public double ElectronsPerADU
		{
			get
			{
				int i;

				// WriteWCheckSum has already consumed the echo, so the next byte is the value, in
				// hundredths: 150 reads as 1.5.
				WriteWCheckSum(mySerialPort, "q");
				do
				{
				}
				while (mySerialPort.BytesToWrite != 0);
				i = mySerialPort.ReadByte();

				return (double)i / 100;
			}
		}

		//===========================================================================================================

		public byte[] PixelData
		{
			get
			{
				// Returns the buffer itself, not a copy, so a later TakeImage overwrites what the
				// caller holds. Its contents are the last image once ImageReady is true.
				return PixelBuffer;
			}
		}

		//===========================================================================================================

		/// <summary>
		/// Returns true if Guiding is active.
		/// </summary>
		public bool IsGuidingActive
		{
			get
			{
				return GuidingActive;
			}
		}

		//===========================================================================================================

		/// <summary>
		/// Returns true if an image is ready for download.
		/// </summary>
		public bool ImageReady
		{
			get
			{
				return myImageReady;
			}
		}

		//===========================================================================================================

		/// <summary>
		/// Gets the exposure progess, and returns it as a % complete.
		/// </summary>
		public int ExposureProgress
		{
			get
			{
				return myExposureProgress;
			}
		}

		//===========================================================================================================

		/// <summary>
		/// Gets the state of the exposure.
		/// </summary>
		public ExposureStatus ExposureState
		{
			get
			{
				return ExpStatus;
			}
		}

		//===========================================================================================================

		/// <summary>
		/// Gets the start of a subframe.  If the camera is currently in full frame or bin mode a (0,0) will be returned.
		/// </summary>
		public Point SubFrameStart
		{
			get
			{
				// Binning above 2 means subframe mode, the only mode with a non-zero origin.
				if (myBinning > 2)
					return SubFramePoint;
				else
					return new Point(0, 0);
			}
		}

		//===========================================================================================================

		/// <summary>
		/// Gets the X width of the currently selected imaging mode in pixels.
		/// </summary>
		public int NumXPixels
		{
			get
			{
				// Mode 0 is 640 wide, mode 1 is 512, mode 2 is 320, and anything else is the
				// subframe edge. TransferImage uses the same table for its byte counts.
				if (myBinning == 0)
					return 640;
				else if (myBinning == 1)
					return 512;
				else if (myBinning == 2)
					return 320;
				else
					return mySubFrameSize;
			}
		}

		//===========================================================================================================

		/// <summary>
		/// Gets the Y height of the currently selected imaging mode in pixels.
		/// </summary>
		public int NumYPixels
		{
			get
			{
				// Heights follow the same modes: 480, 480, 240, or the subframe edge for a square
				// subframe.
				if (myBinning == 0)
					return 480;
				else if (myBinning == 1)
					return 480;
				else if (myBinning == 2)
					return 240;
				else
					return mySubFrameSize;
			}
		}

		//===========================================================================================================

		/// <summary>
		/// Gets the currently selected imaging bin level.
		/// </summary>
		public int Binning
		{
			get
			{
				// Mode 0 is reported as bin 1. Modes 1 and 2 pass through, and subframe codes are
				// returned as stored.
				if (myBinning == 0)
					return 1;
				else
					return myBinning;
			}
		}

		//===========================================================================================================

		/// <summary>
		/// Gets the version number of the firmware currently programmed in the camera.
		/// </summary>
		public string VersionNumber
		{
			get
			{
				ushort VNum;

				// The reply is a two-byte big-endian version, formatted by VersionNumberString.
				WriteWCheckSum(mySerialPort, "V");
				do
				{
				}
				while (mySerialPort.BytesToWrite != 0);

				VNum = (ushort)((mySerialPort.ReadByte() << 8) + mySerialPort.ReadByte());

				return VersionNumberString(VNum);
			}
		}

		//===========================================================================================================

		/// <summary>
		/// Gets and sets the minimum move size.
		/// </summary>
		public float MinMove
		{
			get
			{
				// The reply is big-endian in thousandths: bytes 0x01 0xF4 (500) read as 0.5.
				WriteWCheckSum(mySerialPort, "n");
				do
				{
				}
				while (mySerialPort.BytesToWrite != 0);

				return ((mySerialPort.ReadByte() << 8) + mySerialPort.ReadByte()) / 1000F;
			}
			set
			{
				// Rounds to thousandths: 0.25 becomes 250, sent as 0x00 0xFA after the 'N' command
				// byte.
				ushort i = (ushort)(value * 1000 + 0.5f);
				byte[] mybytes = new byte[3];

				mybytes[0] = (byte)'N';
				mybytes[1] = (byte)(i >> 8);
				mybytes[2] = (byte)i;

				WriteWCheckSum(mySerialPort, mybytes, 3);
				// Consumes the camera's one reply byte after the echo, so it is not read as the
				// answer to the next command.
				mySerialPort.ReadByte();
			}
		}

		//===========================================================================================================

		/// <summary>
		/// Gets and sets the maximum move size.
		/// </summary>
		public float MaxMove
		{
			get
			{
				WriteWCheckSum(mySerialPort, "m");
				do
				{
				}
				while (mySerialPort.BytesToWrite != 0);

				return ((mySerialPort.ReadByte() << 8) + mySerialPort.ReadByte()) / 1000F;
			}
			set
			{
				// Same encoding as MinMove, with command 'M'. The reply byte is read and discarded
				// for the same reason.
				ushort i = (ushort)(value * 1000 + 0.5f);
				byte[] mybytes = new byte[3];

				mybytes[0] = (byte)'M';
				mybytes[1] = (byte)(i >> 8);
				mybytes[2] = (byte)i;

				WriteWCheckSum(mySerialPort, mybytes, 3);
				mySerialPort.ReadByte();
			}
		}

		//===========================================================================================================

		/// <summary>
		/// Gets and sets the X-Axis Aggresiveness.
		/// </summary>
		public float XAggressiveness
		{
			get
			{
				WriteWCheckSum(mySerialPort, "z");
				do
				{
				}
				while (mySerialPort.BytesToWrite != 0);

				// One byte mapped onto 0..1: 255 reads as 1.0 and 128 as about 0.502.
				return mySerialPort.ReadByte() / 255.0f;
			}
			set
			{
				// Clamped to 0..1, then scaled with rounding: 0.5 gives 127.5 + 0.5 = 128.
				if (value < 0)
					value = 0;
				if (value > 1)
					value = 1;

				byte i = (byte)(value * 255 + 0.5f);
				byte[] mybytes = new byte[2];

				mybytes[0] = (byte)'Z';
				mybytes[1] = i;

				WriteWCheckSum(mySerialPort, mybytes, 2);
				mySerialPort.ReadByte();
			}
		}

		//===========================================================================================================

		/// <summary>
		/// Gets and sets the Y-Axis Aggresiveness.
		/// </summary>
		public float YAggressiveness
		{
			get
			{
				WriteWCheckSum(mySerialPort, "y");
				do
				{
				}
				while (mySerialPort.BytesToWrite != 0);

				// Same one-byte mapping as XAggressiveness, queried with 'y'.
				return mySerialPort.ReadByte() / 255.0f;
			}
			set
			{
				if (value < 0)
					value = 0;
				if (value > 1)
					value = 1;

				// Same clamp and rounding as XAggressiveness, sent with 'Y' and followed by one
				// reply byte that is discarded.
				byte i = (byte)(value * 255 + 0.5f);
				byte[] mybytes = new byte[2];

				mybytes[0] = (byte)'Y';
				mybytes[1] = i;

				WriteWCheckSum(mySerialPort, mybytes, 2);
				mySerialPort.ReadByte();
			}
		}

		//===========================================================================================================

		/// <summary>
		/// Gets the serial number programmed in the camera.
		/// </summary>
		public string SerialNumber
		{
			get
			{
				// Stale input is dropped first, because the reply is collected with ReadExisting,
				// which would include it.
				mySerialPort.DiscardInBuffer();

				WriteWCheckSum(mySerialPort, "r");
				do
				{
				}
				while (mySerialPort.BytesToWrite != 0);

				// Spins until at least ten bytes are buffered. ReadExisting may return more, and
				// only the first ten characters are kept.
				do
				{
				}
				while (mySerialPort.BytesToRead < 10);
				string Reply = mySerialPort.ReadExisting();

				return Reply.Substring(0, 10);
			}
		}

		//===========================================================================================================
		/// <summary>
		/// Opens communication with the SG4.
		/// </summary>
		/// <param name="COMPort"></param>
		/// <param name="BaudRate"></param>
		/// <returns></returns>
		public bool OpenCommunication(byte COMPort, int BaudRate)
		{
			// A numeric port becomes a port name, e.g. 3 gives "COM3".
			return OpenCommunication("COM" + COMPort.ToString(), BaudRate);
		}


		//===========================================================================================================
		/// <summary>
		/// Opens communication with the SG4.
		/// </summary>
		/// <param name="COMPort"></param>
		/// <param name="BaudRate"></param>
		/// <returns></returns>
		public bool OpenCommunication(string COMPort, int BaudRate)
		{
			// A new port object is built on every call, with 8 data bits, no parity and one stop
			// bit.
			mySerialPort = new SerialPort(COMPort, BaudRate, Parity.None, 8, StopBits.One);
			// Short 100 ms timeouts make a missing camera fail quickly during the handshake. They
			// are raised to 5000 ms once the camera answers.
			mySerialPort.ReadTimeout = 100;
			mySerialPort.WriteTimeout = 100;
			mySerialPort.ReadBufferSize = 1024;

			try
			{
				mySerialPort.Open();
			}
			catch
			{
				return false;
			}

			// After WriteWCheckSum consumes the echo, the camera must answer 'E' with 'O'. If
			// WriteWCheckSum fails it closes the port itself, so the ReadByte below throws and the
			// catch returns false.
			WriteWCheckSum(mySerialPort, "E");

			try
			{
				if (mySerialPort.ReadByte() != 'O')
				{
					mySerialPort.Close();
					return false;
				}
			}
			catch
			{
				mySerialPort.Close();
				return false;
			}

			mySerialPort.ReadTimeout = 5000;
			mySerialPort.WriteTimeout = 5000;

			return true;
		}

		//===========================================================================================================

		/// <summary>
		/// Closes communication with the SG-4.
		/// </summary>
		public void CloseCommunication()
		{
			try
			{
				// Drains pending input before closing. A timeout or closed-port exception is
				// ignored so that Close still runs.
				while (mySerialPort.BytesToRead != 0)
					mySerialPort.ReadByte();
			}
			catch { }

			mySerialPort.Close();
		}

		//===========================================================================================================

		/// <summary>
		/// Change the baud rate for the camera.  This will cause a brief interruption in communication to the camera.
		/// </summary>
		/// <param name="NewBaudRate"></param>
		/// <returns></returns>
		public bool ChangeBaudRate(int NewBaudRate)
		{
			string Command;
			int oldTimeout;
			int OldBaudRate;
			char[] myChars;
			int CharsRead;
			string Reply;

			// Only these seven rates have a command code. Any other rate returns false before the
			// camera is touched.
			switch (NewBaudRate)
			{
				case 9600:
					Command = "B0";
					break;
				case 19200:
					Command = "B1";
					break;
				case 38400:
					Command = "B2";
					break;
				case 57600:
					Command = "B3";
					break;
				case 115200:
					Command = "B4";
					break;
				case 230400:
					Command = "B5";
					break;
				case 460800:
					Command = "B6";
					break;
				default:
					return false;
			}

			// The command is sent at the old rate, then the port is closed so its rate can be
			// changed before reopening.
			WriteWCheckSum(mySerialPort, Command);

			mySerialPort.Close();

			// Timeout and rate are saved so each failure path can restore them. The 500 ms timeout
			// bounds the handshake at the new rate.
			oldTimeout = mySerialPort.ReadTimeout;
			mySerialPort.ReadTimeout = 500;
			OldBaudRate = mySerialPort.BaudRate;
			mySerialPort.BaudRate = NewBaudRate;

			try
			{
				mySerialPort.Open();
			}
			catch
			{
				// If the port cannot open at the new rate, it is reopened at the old rate and
				// pending input is discarded before the wait and the false result.
				mySerialPort.ReadTimeout = oldTimeout;
				mySerialPort.BaudRate = OldBaudRate;
				mySerialPort.Open();
				mySerialPort.ReadExisting();
				Thread.Sleep(25000);
				return false;
			}

			try
			{
				// Reads and discards one byte if one arrives within the timeout. A timeout here is
				// ignored.
				mySerialPort.ReadByte();
			}
			catch
			{
			}
			// The handshake is sent raw, without checksum. The camera must answer with the six
			// characters "TestOk", after which 'k' confirms the new rate.
			mySerialPort.Write("Test");

			myChars = new char[6];
			CharsRead = 0;

			try
			{
				// Read can return fewer characters than asked for, so it loops until all six are
				// in. A timeout lands in the catch.
				do
					CharsRead += mySerialPort.Read(myChars, CharsRead, 6 - CharsRead);
				while (CharsRead != 6);
			}
			catch
			{
				mySerialPort.ReadTimeout = oldTimeout;
				mySerialPort.BaudRate = OldBaudRate;
				// The 20 s waits give the camera time to fall back to its previous rate after a
				// failed test, and the port goes back to that rate with it.
				Thread.Sleep(20000);
				return false;
			}

			Reply = new string(myChars);

			if (!Reply.Equals("TestOk"))
			{
				mySerialPort.ReadTimeout = oldTimeout;
				mySerialPort.BaudRate = OldBaudRate;
				Thread.Sleep(20000);
				return false;
			}

			mySerialPort.Write("k");
			mySerialPort.ReadTimeout = oldTimeout;

			return true;
		}

		//===========================================================================================================

		/// <summary>
		/// Take an image.
		/// </summary>
		/// <param name="ExposureTime"></param>
		/// <param name="Binning"></param>
		/// <param name="LightFrame"></param>
		public void TakeImage(int ExposureTime, byte Binning, byte LightFrame)
		{
			// A normal capture: expose first, then download.
			TakeImage(ExposureTime, Binning, LightFrame, false);
		}

		//===========================================================================================================

		/// <summary>
		/// Take an image.
		/// </summary>
		/// <param name="ExposureTime"></param>
		/// <param name="Binning"></param>
		/// <param name="LightFrame"></param>
		public void TakeImage(int ExposureTime, byte Binning, byte LightFrame, bool DownloadOnly)
		{
			// Arguments are copied into a parameter object for the worker. myBinning is set now,
			// so the size properties report the new mode as soon as the call returns.
			// RunWorkerAsync throws InvalidOperationException if the worker is still busy.
			BWTakeImageParams myBWParams = new BWTakeImageParams();

			myBWParams.ExposureTime = ExposureTime;
			myBWParams.Binning = Binning;
			myBWParams.LightFrame = LightFrame;
			myBWParams.bwSerialPort = mySerialPort;
			myBWParams.DownloadDebug = DownloadOnly;
			myBinning = Binning;
			myImageReady = false;
			ExpStatus = ExposureStatus.ExposureInProgress;

			bwTakeImage.RunWorkerAsync(myBWParams);
		}

		//===========================================================================================================

		/// <summary>
		/// Abort the current image.
		/// </summary>
		public void AbortImage()
		{
			// BackgroundWorker clears IsBusy only when its completion callback runs on the
			// starting thread's synchronization context. Pumping messages lets that callback run
			// when AbortImage is called from the UI thread.
			bwTakeImage.CancelAsync();
			do
				Application.DoEvents();
			while (bwTakeImage.IsBusy);
		}

		//===========================================================================================================

		/// <summary>
		/// Activate the guider ports.
		/// </summary>
		/// <param name="RelayBitmap"></param>
		/// <param name="ActivationTime"></param>
		public void ActivateGuider(byte RelayBitmap, ushort ActivationTime)
		{
			// GuidingActive is set before the worker starts and cleared by
			// bwGuide_RunWorkerCompleted whether the pulse succeeded or not.
			BWGuideParams myBWParams = new BWGuideParams();

			myBWParams.bwSerialPort = mySerialPort;
			myBWParams.RelayBitmap = RelayBitmap;
			myBWParams.ActivationTime = ActivationTime;
			GuidingActive = true;

			bwGuide.RunWorkerAsync(myBWParams);
		}

		//===========================================================================================================

		/// <summary>
		/// Sets the SubFrame for the currently programmed camera.
		/// </summary>
		/// <param name="XCenter">Index 0 number for the center of the subframe.</param>
		/// <param name="YCenter">Index 0 number for the center of the subframe.</param>
		/// <param name="Size">Dimension of the subframe.  Must be odd from 15 - 255.</param>
		public void SetSubFrame(int XCenter, int YCenter, byte Size)
		{
			// Converts the centre to a top-left corner, clamped to at least 4 on each axis. Centre
			// (100, 100) with Size 31 gives 100 - 15 = 85; centre (10, 10) gives -5, which is
			// clamped to 4.
			int StartX = XCenter - Size / 2;
			int StartY = YCenter - Size / 2;

			if (StartX < 4)
				StartX = 4;
			if (StartY < 4)
				StartY = 4;

			SubFramePoint = new Point(StartX, StartY);

			// Command layout is 'S', X high, X low, Y high, Y low, Size. mySubFrameSize is updated
			// whatever WriteWCheckSum returns.
			byte[] mybytes = new byte[] { (byte)'S', (byte)(StartX >> 8), (byte)StartX, (byte)(StartY >> 8), (byte)StartY, Size };
			WriteWCheckSum(mySerialPort, mybytes, 6);
			mySubFrameSize = Size;
		}

		//===========================================================================================================

		/// <summary>
		/// Enables the heater.
		/// </summary>
		/// <param name="State"></param>
		/// <returns></returns>
		public bool EnableHeater(bool State)
		{
			byte[] mybytes = new byte[2];

			// Command 'g' with one flag byte, 1 for on and 0 for off. The result reflects only
			// WriteWCheckSum's echo check.
			mybytes[0] = (byte)'g';
			if (State)
				mybytes[1] = 1;
			else
				mybytes[1] = 0;

			if (!WriteWCheckSum(mySerialPort, mybytes, 2))
				return false;

			return true;
		}

		//===========================================================================================================

		/// <summary>
		/// Sets the direction of the bidirectional guide port.
		/// </summary>
		/// <param name="Value"></param>
		/// <returns></returns>
		public bool EnableGuidePort(byte Value)
		{
			byte[] mybytes = new byte[2];

			// Value is passed straight through as the byte after 'g'. No reply beyond the echo is
			// read.
			mybytes[0] = (byte)'g';
			mybytes[1] = Value;

			if (!WriteWCheckSum(mySerialPort, mybytes, 2))
				return false;

			return true;
		}

		//===========================================================================================================

		/// <summary>
		/// Reprogram the Firmware on the SG4.
		/// </summary>
		/// <param name="COMPort"></param>
		public void ReprogramFirmware(byte COMPort)
		{
			// With no owner, dialogs are unowned and the progress form opens at the default
			// location.
			ReprogramFirmware(null, COMPort);
		}

		//===========================================================================================================

		/// <summary>
		/// Reprogram the Firmware on the SG4.
		/// </summary>
		/// <param name="COMPort"></param>
		public void ReprogramFirmware(IWin32Window owner, byte COMPort)
		{
			// owner must be a Form or null, because the progress form is centred on it and shown
			// as owned by it.
			Form ownerForm = (Form)owner;

			Reprogram myReprogram = new Reprogram();

			Stream myStream;
			OpenFileDialog myFileDialog;

			try
			{
				// Cancelling the dialog, or any error while opening the file, returns before the
				// camera is touched.
				myFileDialog = new OpenFileDialog();
				myFileDialog.CheckFileExists = true;
				myFileDialog.CheckPathExists = true;
				myFileDialog.DefaultExt = "bf2";
				myFileDialog.Filter = "LANTATIX Binary Firmware File (*.bf2)|*.bf2";
				myFileDialog.InitialDirectory = @"C:\";
				myFileDialog.FilterIndex = 1;
				myFileDialog.Multiselect = false;
				myFileDialog.Title = "Select SG-4 Firmware File...";
				myFileDialog.ValidateNames = true;
				if (myFileDialog.ShowDialog(owner) != DialogResult.OK)
					return;
				myStream = myFileDialog.OpenFile();
			}
			catch
			{
				return;
			}

			// The progress form is shown before the file is checked and hidden again on each early
			// exit below.
			if (owner == null)
			{
				myReprogram.StartPosition = FormStartPosition.WindowsDefaultLocation;
				myReprogram.Show();
			}
			else
			{
				myReprogram.StartPosition = FormStartPosition.Manual;
				myReprogram.Top = ownerForm.Top + (ownerForm.Height / 2) - (myReprogram.Height / 2);
				myReprogram.Left = ownerForm.Left + (ownerForm.Width / 2) - (myReprogram.Width / 2);
				myReprogram.Show(ownerForm);
			}

			////Verify Header and read binary file offset
			string myString = "";
			// The first line must match the header exactly, trailing spaces included.
			TextReader tr = new StreamReader(myStream);
			myString = tr.ReadLine();
			if (myString != "FileFormat     =\"LANTATIX BF2\"    ")
			{
				MessageBox.Show(owner, "Invalid file format.", "SG-4 Reprogram Firmware", MessageBoxButtons.OK, MessageBoxIcon.Error);
				myStream.Close();
				myReprogram.Hide();
				return;
			}

			Int64 BinaryOffset = 0;
			// Header lines are scanned until one starts with "End". A BinaryOffset line's number
			// begins at column 16, and a Product line must carry "SG-4", quotes included, at
			// columns 16 to 21.
			do
			{
				myString = tr.ReadLine();
				if (myString.StartsWith("BinaryOffset"))
					BinaryOffset = Convert.ToInt64(myString.Substring(16));
				else if (myString.StartsWith("Product"))
				{
					if (myString.Substring(16, 6) != "\"SG-4\"")
					{
						MessageBox.Show(owner, "BF2 file not for the SG-4.", "SG-4 Reprogram Firmware", MessageBoxButtons.OK, MessageBoxIcon.Error);
						myStream.Close();
						myReprogram.Hide();
						return;
					}
				}

			}
			while (!myString.StartsWith("End"));

			Int64 BF2Len = myStream.Length;

			// The seek acts on the underlying stream, so the two ReadByte calls read at 1536 +
			// BinaryOffset regardless of the StreamReader's buffering. They give the file's
			// firmware version, big-endian, in VersionNumberString's format.
			myStream.Seek(1536 + BinaryOffset, SeekOrigin.Begin);		//Jump past the header
			ushort BF2VersionNumber = (ushort)((myStream.ReadByte() << 8) + myStream.ReadByte());

			//Communicate with the SG-4
			bool WasOpen;
			// If no connection is open, one attempt is made at the port's current rate. WasOpen
			// then means the running firmware can be told to enter its bootloader.
			if (mySerialPort.IsOpen == false)
				WasOpen = OpenCommunication("COM" + COMPort.ToString(), mySerialPort.BaudRate);
			else
				WasOpen = true;

			// The bootloader is addressed through a separate port object at 9600 baud, independent
			// of the rate used for normal commands.
			SerialPort myComPort = new SerialPort("COM" + COMPort.ToString(), 9600, Parity.None, 8, StopBits.One);

			myComPort.ReadTimeout = 5000;
			myComPort.WriteTimeout = 1000;

			// With a live connection, 'P' sends the camera to its bootloader and closes
			// mySerialPort so myComPort can open the same COM port. Otherwise the user powers the
			// camera on, within the 5000 ms read timeout allowed for the greeting.
			if (WasOpen)
				JumpToBootLoader();
			else
			{
				if (mySerialPort.IsOpen)
					CloseCommunication();

				if (MessageBox.Show(owner, "Ready to start programming.\nClick the Ok button, then turn on the camera within 5 seconds.", "SG-4 Reprogram Firmware",
					 MessageBoxButtons.OKCancel) == DialogResult.Cancel)
				{
					myReprogram.Hide();
					return;
				}
			}
			ushort ThisVersionNumber;
			char BootChar;
			ReprogramBWParams myReprogramBWParams;
			try
			{
				myComPort.Open();
				// The bootloader announces itself with '#'. Any other character aborts.
				BootChar = (char)myComPort.ReadByte();
				if (BootChar != '#')
				{
					MessageBox.Show(owner, "Unexpected character " + BootChar);
					myComPort.Close();
					myStream.Close();
					myReprogram.Hide();
					return;
				}

				// '5' asks the bootloader for its version as two big-endian bytes. 'N' declines
				// the update and 'Y' starts it.
				myComPort.Write("5");
				ThisVersionNumber = (ushort)((myComPort.ReadByte() << 8) + myComPort.ReadByte());
				// Equal versions ask before overwriting. Otherwise the camera counts as newer when
				// its version without the top bit is larger, or when the numbers tie and only the
				// file has the top (T) bit. Camera 0x0205 against file 0x8205 asks; camera 0x8205
				// against file 0x0205 does not.
				if (ThisVersionNumber == BF2VersionNumber)		//The same version is already programmed
				{
					if (MessageBox.Show(owner, "Camera version same as file version: " + VersionNumberString(ThisVersionNumber) +
					 "\nDo you want to overwrite?", "SG-4 Reprogram Firmware", MessageBoxButtons.YesNo) == DialogResult.No)
					{
						myComPort.Write("N");
						myComPort.Close();
						myStream.Close();
						myReprogram.Hide();
						return;
					}
				}
				else if ((ThisVersionNumber & 0x7FFF) > (BF2VersionNumber & 0x7FFF) ||
						 ((ThisVersionNumber & 0x7FFF) == (BF2VersionNumber & 0x7FFF) &&
						 ((ThisVersionNumber & 0x8000) != 0x8000 && (BF2VersionNumber & 0x8000) == 0x8000)))
				{
					if (MessageBox.Show(owner, "Camera version newer than file version.  Camera version: " + VersionNumberString(ThisVersionNumber) +
					   " File version: " + VersionNumberString(BF2VersionNumber) + "\nDo you want to overwrite?", "SG-4 Reprogram Firmware", MessageBoxButtons.YesNo) == DialogResult.No)
					{
						myComPort.Write("N");
						myComPort.Close();
						myStream.Close();
						myReprogram.Hide();
						return;
					}
				}
			}
			catch
			{
				// Any timeout or port error during the bootloader exchange ends up here.
				MessageBox.Show(owner, "Cannot talk to camera.  Please check your serial port setup.",
									"SG-4 Reprogram Firmware", MessageBoxButtons.OK);
				myComPort.Close();
				myStream.Close();
				myReprogram.Hide();
				return;
			}

			myComPort.Write("Y");		//Tell the bootloader that we want to start the reprogramming process

			myReprogramBWParams = new ReprogramBWParams();
			myReprogramBWParams.fs = myStream;
			myReprogramBWParams.mySP = myComPort;
			myReprogramBWParams.BF2BinaryOffset = BinaryOffset;

			// The Reprogram form's worker receives the stream, port and offset. This thread sleeps
			// 50 ms at a time and pumps messages so the form keeps updating until the worker
			// finishes.
			myReprogram.bwReprogramFirmware.RunWorkerAsync(myReprogramBWParams);

			do
			{
				Thread.Sleep(50);
				Application.DoEvents();
			}
			while (myReprogram.bwReprogramFirmware.IsBusy);

			// The main connection is closed afterwards, so OpenCommunication is needed before
			// further commands.
			CloseCommunication();
			Thread.Sleep(1000);
		}

		//===========================================================================================================

		string VersionNumberString(ushort VNum)
		{
			string VersionString;

			// The top bit selects the "T" prefix instead of "V". Then the high byte gives the
			// major number and the low byte gives a two-digit minor: 0x0205 gives "V2.05" and
			// 0x8103 gives "T1.03".
			if ((VNum & 0x8000) == 0x8000)
			{
				VersionString = "T";
				VNum = (ushort)(VNum & 0x7FFF);
			}
			else
				VersionString = "V";

			VersionString += ((byte)(VNum >> 8)).ToString();
			VersionString += ".";
			VersionString += ((byte)(VNum & 0xFF)).ToString("00");

			return VersionString;
		}

		//===========================================================================================================

		/// <summary>
		/// Causes the SG-3.SG-4 to jump to the bootloader.
		/// </summary>
		void JumpToBootLoader()
		{
			// Waits until the output buffer is empty before the port is closed.
			WriteWCheckSum(mySerialPort, "P");
			do
			{
			}
			while (mySerialPort.BytesToWrite != 0);

			mySerialPort.Close();
		}

		//===========================================================================================================

		void bwTakeImage_DoWork(object sender, DoWorkEventArgs e)
		{
			// Runs on the worker thread. Its ReportProgress calls feed ExposureProgress and
			// ExposureState, and its e.Result becomes ImageReady.
			BackgroundWorker bw = sender as BackgroundWorker;

			BWTakeImageParams myParms = (BWTakeImageParams)e.Argument;
			Stopwatch expTime = new Stopwatch();
			int NoResponseSoFar = 0;

			if (myParms.DownloadDebug == false)
			{
				// The exposure is started, the stopwatch begins, and progress starts at 0 %.
				StartExposure(myParms.bwSerialPort, myParms.ExposureTime, myParms.Binning, myParms.LightFrame);

				expTime.Start();

				bwTakeImage.ReportProgress(0, ExposureStatus.ExposureInProgress);

				do
				{
					ExposureStatus myExp;
					byte myByte = 0x00;

					// Cancellation sends the 'A' stop command. e.Cancel makes the completion
					// handler treat the run as cancelled.
					if (bw.CancellationPending)
					{
						StopExposure(myParms.bwSerialPort);
						e.Cancel = true;
						e.Result = false;
						return;
					}

					// Each poll blocks for one status byte, up to the read timeout. A NoStatus
					// result matches no case below and, like ExposureDone, ends polling and moves
					// on to the download.
					myExp = GetExposureStatus(myParms.bwSerialPort, ref myByte);

					switch (myExp)
					{
						case ExposureStatus.ExposureInProgress:
							if (!expTime.IsRunning)
								expTime.Start();
							NoResponseSoFar = 0;
							int Prog;
							// ExposureTime is in tenths of a millisecond here, so elapsed ms × 10
							// × 100 / ExposureTime is a percentage. With 20000 (2 s), 500 ms gives
							// 25. A zero exposure reaches 100 after the first millisecond because
							// of the cap.
							if (myParms.ExposureTime == 0)
								Prog = (int)((expTime.ElapsedMilliseconds * 10 * 100) * 2);
							else
								Prog = (int)((expTime.ElapsedMilliseconds * 10 * 100) / myParms.ExposureTime);
							if (Prog > 100)
								Prog = 100;
							bwTakeImage.ReportProgress(Prog, ExposureStatus.ExposureInProgress);

							break;

						// Readout resets the stopwatch, and the ExposureInProgress case restarts
						// it if an 'E' arrives again.
						case ExposureStatus.ReadoutInProgress:
							bwTakeImage.ReportProgress(100, ExposureStatus.ReadoutInProgress);
							expTime.Reset();
							NoResponseSoFar = 0;
							break;

						case ExposureStatus.ExposureDone:
							bwTakeImage.ReportProgress(100, ExposureStatus.ExposureDone);
							NoResponseSoFar = 0;
							break;

						// An unrecognised byte discards pending input. After more than 100 in a
						// row, the exposure is stopped, the port is drained, closed and reopened
						// after 5 s, and the exposure starts over from 0 %.
						case ExposureStatus.Unknown:
							NoResponseSoFar++;
							myParms.bwSerialPort.DiscardInBuffer();
							if (NoResponseSoFar > 100)
							{
								expTime.Reset();

								StopExposure(myParms.bwSerialPort);
								try
								{
									while (myParms.bwSerialPort.BytesToRead != 0)
										myParms.bwSerialPort.ReadByte();
								}
								catch { }
								myParms.bwSerialPort.Close();
								Thread.Sleep(5000);
								myParms.bwSerialPort.Open();
								StartExposure(myParms.bwSerialPort, myParms.ExposureTime, myParms.Binning, myParms.LightFrame);
								expTime.Start();
								NoResponseSoFar = 0;
								bwTakeImage.ReportProgress(0, ExposureStatus.ExposureInProgress);
							}

							// Without a valid status, the outcome is judged by time. ExposureTime
							// 0 counts as done after 10 ms; otherwise it is done once elapsed time
							// passes 110 % of the exposure, so 20000 gives 2200 ms.
							if ((myParms.ExposureTime == 0) && ((expTime.ElapsedMilliseconds * 10) > 100))
								myExp = ExposureStatus.ExposureDone;
							else if ((expTime.ElapsedMilliseconds * 10) > (myParms.ExposureTime * 1.1))
								myExp = ExposureStatus.ExposureDone;
							else
								myExp = ExposureStatus.ExposureInProgress;
							break;
					}

					// Only ExposureInProgress and ReadoutInProgress keep polling. Any other result
					// leaves the loop for the download.
					if ((myExp != ExposureStatus.ExposureInProgress) && (myExp != ExposureStatus.ReadoutInProgress))
					{
						break;
					}
				}
				while (bwTakeImage.CancellationPending == false);
			}

			// Also reached directly in download-only mode. TransferImage's bool becomes e.Result,
			// which RunWorkerCompleted copies into ImageReady.
			e.Result = TransferImage(bw, myParms);
		}

		//===========================================================================================================

		bool TransferImage(BackgroundWorker bw, BWTakeImageParams myBWParams)
		{
			int TransferLen;
			int BlockSize;	//Size of a block read without waiting for the XOr between SG-4 and PC

			// Each TransferLen is an exact multiple of BlockSize (75, 60 and 75 blocks, or Size
			// blocks for a subframe). So every block is full, and the XOR loop below covers
			// exactly the bytes just read.
			if (myBWParams.Binning == 0)
			{
				TransferLen = 640 * 480 * 2;
				BlockSize = 8192;
			}
			else if (myBWParams.Binning == 1)
			{
				TransferLen = 512 * 480 * 2;
				BlockSize = 8192;
			}
			else if (myBWParams.Binning == 2)
			{
				TransferLen = 320 * 240 * 2;
				BlockSize = 2048;
			}
			else
			{
				TransferLen = mySubFrameSize * mySubFrameSize * 2;
				BlockSize = mySubFrameSize * 2;
			}

			//The read timeout is set to the time in ms it takes to read a single block
			//at the current baud rate, but no less than 250 ms.
			myBWParams.bwSerialPort.ReadTimeout = (BlockSize * 8 * 1000) / mySerialPort.BaudRate;
			// For example, an 8192-byte block at 115200 baud gives 65536000 / 115200 = 568 ms. A
			// 2048-byte block at the same rate gives 142 ms, which is raised to 250.
			if (myBWParams.bwSerialPort.ReadTimeout < 250)
				myBWParams.bwSerialPort.ReadTimeout = 250;

			// Download-only mode sends 'x' with the binning and frame-type bytes, since
			// StartExposure has not run in that case. Otherwise a bare 'X' follows the exposure.
			if (myBWParams.DownloadDebug)
			{
				byte[] mybytes = new byte[] { (byte)'x', myBWParams.Binning, myBWParams.LightFrame };
				if (!WriteWCheckSum(myBWParams.bwSerialPort, mybytes, 3))
					return false;
			}
			else
				WriteWCheckSum(myBWParams.bwSerialPort, "X");			//Transmit Image

			// HereWeAre counts verified bytes. Each pass reads one block, compares its XOR with
			// the camera's XOR byte, and answers 'K' to accept or 'R' to have it sent again.
			int HereWeAre = 0;

			Stopwatch mySW = new Stopwatch();
			mySW.Start();
			int RxTimeout = 0, OverallTimeout = 0;
			do
			{
				int BytesSoFar = 0;
				bool DidTimeout = false;

				// Read returns whatever bytes are available, so it loops until the block is full
				// or the transfer end is reached. A timeout abandons the partial block.
				do
				{
					try
					{
						BytesSoFar += myBWParams.bwSerialPort.Read(PixelBuffer, HereWeAre + BytesSoFar, BlockSize - BytesSoFar);
					}
					catch   //TimeOut
					{
						DidTimeout = true;
						RxTimeout++;
						break;
					}

					bw.ReportProgress(((HereWeAre + BytesSoFar) * 100) / TransferLen, ExposureStatus.DownloadingImage);
				}
				while ((BytesSoFar != BlockSize) && ((HereWeAre + BytesSoFar) != TransferLen));		//Read a block


				int SG4XOr = 0;
				int MyXOr = 0;
				// A complete block is provisionally added and its XOR computed. If the camera's
				// XOR byte then times out, the block is taken back off. After a read timeout
				// nothing is added; stale input is discarded, or the port is reopened if it was
				// closed.
				if (!DidTimeout)
				{
					RxTimeout = 0;
					HereWeAre += BytesSoFar;

					//Calculate our exclusive OR
					for (int i = 0; i < BlockSize; i++)
						MyXOr = MyXOr ^ PixelBuffer[HereWeAre - BlockSize + i];

					try
					{
						SG4XOr = myBWParams.bwSerialPort.ReadByte();
					}
					catch
					{
						DidTimeout = true;
						HereWeAre -= BytesSoFar;
					}
				}
				else if (myBWParams.bwSerialPort.IsOpen == true)
					myBWParams.bwSerialPort.DiscardInBuffer();
				else
					myBWParams.bwSerialPort.Open();

				// On cancellation, 'S' is written raw and the 5000 ms timeout is restored before
				// returning false.
				if (bw.CancellationPending)
				{
					myBWParams.bwSerialPort.Write("S");
					myBWParams.bwSerialPort.ReadTimeout = 5000;
					return false;
				}

				// Retry ladder: a single timeout asks for the block again with 'R'. More than 10
				// timeouts in a row restart the whole image from byte 0 with 'X'. A timeout after
				// the third restart gives up.
				if (DidTimeout && (OverallTimeout > 2))
				{
					myBWParams.bwSerialPort.ReadTimeout = 5000;
					return false;
				}
				else if (DidTimeout && (RxTimeout > 10))
				{
					WriteWCheckSum(myBWParams.bwSerialPort, "X");	//Transmit Image
					HereWeAre = 0;
					RxTimeout = 0;
					OverallTimeout++;
				}
				else if (DidTimeout)
					mySerialPort.Write("R");
				else if (MyXOr != SG4XOr)
				{
					// A mismatched XOR removes the block just added and asks for it again.
					mySerialPort.Write("R");
					HereWeAre -= BlockSize;
				}
				else
					mySerialPort.Write("K");
			}
			while (HereWeAre != TransferLen);

			mySW.Stop();
			double TransferRate = TransferLen / mySW.Elapsed.TotalSeconds;
			double BitRate = TransferRate * 8;
			string TransferOutput = "Transfer completed in " + mySW.Elapsed.TotalSeconds.ToString() + " seconds.\n" +
									"Transfer rate of " + TransferRate.ToString() + " bytes/second.\n" +
									"Transfer rate of " + BitRate.ToString() + " bits/second." +
									"\nTotal Bytes = " + HereWeAre.ToString();

			// Restores the 5000 ms timeout that the rest of the class uses.
			myBWParams.bwSerialPort.ReadTimeout = 5000;
			return true;
		}

		//===========================================================================================================

		void StartExposure(SerialPort thisSerialPort, int ExposureTime, byte Binning, byte LightFrame)
		{
			// Layout is 'T', the exposure time as three big-endian bytes (only its low 24 bits, up
			// to 16777215), then the binning and frame-type bytes.
			byte[] mybytes = new byte[] { (byte)'T', (byte)(ExposureTime >> 16), (byte)(ExposureTime >> 8), (byte)ExposureTime, Binning, LightFrame };
			WriteWCheckSum(thisSerialPort, mybytes, 6);
		}

		//===========================================================================================================

		void StopExposure(SerialPort thisSerialPort)
		{
			WriteWCheckSum(thisSerialPort, "A");
		}

		//===========================================================================================================

		ExposureStatus GetExposureStatus(SerialPort thisSerialPort, ref byte ReceivedByte)
		{
			// Reads a single byte. A timeout is swallowed, leaving BytesRead at 0, which yields
			// NoStatus; ReceivedByte is set only when a byte arrives.
			byte[] StatusBuffer = new byte[1];
			int BytesRead = 0;
			try
			{
				BytesRead = thisSerialPort.Read(StatusBuffer, 0, 1);
			}
			catch { }

			if (BytesRead != 1)
			{
				return ExposureStatus.NoStatus;
			}

			ReceivedByte = StatusBuffer[0];

			if (StatusBuffer[0] == (byte)'E')
				return ExposureStatus.ExposureInProgress;
			else if (StatusBuffer[0] == (byte)'R')
				return ExposureStatus.ReadoutInProgress;
			else if (StatusBuffer[0] == (byte)'D')
				return ExposureStatus.ExposureDone;
			return ExposureStatus.Unknown;
		}

		//===========================================================================================================

		void bwTakeImage_ProgressChanged(object sender, ProgressChangedEventArgs e)
		{
			// UserState carries the ExposureStatus passed to ReportProgress. Anything that cannot
			// be unboxed to it becomes Unknown.
			myExposureProgress = e.ProgressPercentage;
			try
			{
				ExpStatus = (ExposureStatus)e.UserState;
			}
			catch
			{
				ExpStatus = ExposureStatus.Unknown;
			}
			// Reports are raised on the synchronization context of the thread that started the
			// worker. Without one they run on the thread pool and may come after completion:
			// such a report is stale, and NoStatus stays.
			if (!bwTakeImage.IsBusy)
				ExpStatus = ExposureStatus.NoStatus;
		}

		//===========================================================================================================

		void bwTakeImage_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
		{
			// For a cancelled or failed run, reading e.Result throws, and the catch turns that
			// into ImageReady false. Otherwise the value is TransferImage's result.
			myExposureProgress = 0;
			ExpStatus = ExposureStatus.NoStatus;
			try
			{
				myImageReady = (bool)e.Result;
			}
			catch
			{
				myImageReady = false;
			}
		}

		//===========================================================================================================

		void bwGuide_DoWork(object sender, DoWorkEventArgs e)
		{
			BWGuideParams myGuideParams = (BWGuideParams)e.Argument;

			// Layout is 'G', the relay bitmap, then the activation time high byte and low byte.
			byte[] mybytes = new byte[] { (byte)'G', myGuideParams.RelayBitmap, (byte)((myGuideParams.ActivationTime >> 8) & 0xFF), (byte)(myGuideParams.ActivationTime & 0xFF) };

			int OrigTimeout = myGuideParams.bwSerialPort.ReadTimeout;
			// The reply comes only after the relay pulse ends, so the timeout is the normal one
			// plus twice the activation time.
			myGuideParams.bwSerialPort.ReadTimeout = OrigTimeout + myGuideParams.ActivationTime * 2;

			WriteWCheckSum(myGuideParams.bwSerialPort, mybytes, 4);

			try
			{
				myGuideParams.bwSerialPort.ReadByte();
			}
			catch
			{
				throw new Exception("...");
			}
			finally
			{
				// The original timeout is restored whether or not the reply arrived.
				myGuideParams.bwSerialPort.ReadTimeout = OrigTimeout;
			}
		}

		//===========================================================================================================

		void bwGuide_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
		{
			// Runs after both success and failure of the pulse, so IsGuidingActive returns to
			// false once the worker ends.
			GuidingActive = false;
		}

		//===========================================================================================================

		static bool WriteWCheckSum(SerialPort thisSerialPort, string WriteData)
		{
			// Each char is cut to its low byte: "B3" becomes 0x42 0x33. Only single-byte
			// characters survive intact.
			char[] myChars = WriteData.ToCharArray();
			byte[] mybytes = new byte[WriteData.Length];

			for (int i = 0; i < WriteData.Length; i++)
				mybytes[i] = (byte)myChars[i];

			return WriteWCheckSum(thisSerialPort, mybytes, WriteData.Length);
		}

		//===========================================================================================================

		static bool WriteWCheckSum(SerialPort thisSerialPort, byte[] WriteData, int Count)
		{
			// Each byte is complemented, XORed into the sum, and the sum is kept to 7 bits. For
			// "q" (0x71), the complement's low byte is 0x8E, so the checksum is 0x0E.
			byte[] CheckSum = new byte[1];
			int count;
			int EchoByte;
			CheckSum[0] = 0;

			for (count = 0; count < Count; count++)
			{
				CheckSum[0] = (byte)(CheckSum[0] ^ ~WriteData[count]);
				CheckSum[0] = (byte)(CheckSum[0] & 0x7F);
			}

			count = 0;

			// Up to five attempts: data and checksum are resent while the echoed byte differs. Any
			// write or read exception closes the port and returns false, so later calls find the
			// port closed.
			do
			{
				try
				{
					thisSerialPort.Write(WriteData, 0, Count);
					thisSerialPort.Write(CheckSum, 0, 1);
				}
				catch
				{
					thisSerialPort.Close();
					return false;
				}
				try
				{
					EchoByte = thisSerialPort.ReadByte();
				}
				catch
				{
					thisSerialPort.Close();
					return false;
				}
				count++;
			}
			while ((CheckSum[0] != EchoByte) && (count < 5));

			// After five mismatched echoes the command counts as failed.
			if (CheckSum[0] != EchoByte)
				return false;

			return true;
		}

		//===========================================================================================================
	}

	#region Private Custom Classes

	/// <summary>
	/// Carries TakeImage's arguments and the port into bwTakeImage as its DoWork argument.
	/// </summary>
	class BWTakeImageParams
	{
		/// <summary>
		/// Treated by the progress and timing code as tenths of a millisecond. Only its low 24 bits
		/// reach the camera.
		/// </summary>
		public int ExposureTime;
		public byte Binning;
		public byte LightFrame;
		public SerialPort bwSerialPort;
		/// <summary>
		/// When true, the worker skips the exposure and TransferImage asks for the image with 'x'.
		/// </summary>
		public bool DownloadDebug;
	}

	//===========================================================================================================

	class BWGuideParams
	{
		public SerialPort bwSerialPort;
		public byte RelayBitmap;
		/// <summary>
		/// Sent as two big-endian bytes. Doubled, it is also added to the read timeout in
		/// milliseconds while the worker waits for the reply.
		/// </summary>
		public ushort ActivationTime;
	}

	//===========================================================================================================

	class ReprogramBWParams
	{
		/// <summary>
		/// Firmware file stream, passed with the bootloader port to the Reprogram form's
		/// bwReprogramFirmware worker.
		/// </summary>
		public Stream fs;
		public SerialPort mySP;
		/// <summary>
		/// Value read from the header's BinaryOffset line.
		/// </summary>
		public Int64 BF2BinaryOffset;
	}

	#endregion
}
