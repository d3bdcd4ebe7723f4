using System;
using System.IO;
using System.ComponentModel;
using System.Windows.Forms;

namespace SG4SerialInterface
{
	/// <summary>
	/// Progress window for ReprogramFirmware. Its worker uploads the firmware image to the bootloader.
	/// </summary>
	partial class Reprogram : Form
	{
		ReprogramBWParams myParams;

		public Reprogram()
		{
			InitializeComponent();
		}

		//===========================================================================================================

		void bwReprogramFirmware_DoWork(object sender, DoWorkEventArgs e)
		{
			myParams = (ReprogramBWParams)e.Argument;

			// The image runs from 1536 bytes past the declared offset to the end of the file. It is
			// sent in blocks, each as its length (16-bit big-endian), its bytes and their XOR. The
			// bootloader answers 'K' to take the block or 'R' to have it sent again. A block of
			// length 0 ends the upload.
			byte[] Block = new byte[256];
			Int64 Start = 1536 + myParams.BF2BinaryOffset;
			Int64 Total = myParams.fs.Length - Start;
			Int64 Sent = 0;
			int Len;

			myParams.fs.Seek(Start, SeekOrigin.Begin);
			do
			{
				Len = myParams.fs.Read(Block, 0, Block.Length);

				byte[] Frame = new byte[Len + 3];
				Frame[0] = (byte)(Len >> 8);
				Frame[1] = (byte)Len;
				for (int i = 0; i < Len; i++)
				{
					Frame[i + 2] = Block[i];
					Frame[Len + 2] ^= Block[i];
				}

				int Tries = 0;
				do
				{
					if (++Tries > 5)
						throw new IOException("The bootloader refused a block.");
					myParams.mySP.Write(Frame, 0, Frame.Length);
				}
				while (myParams.mySP.ReadByte() != 'K');

				Sent += Len;
				if (Total > 0)
					bwReprogramFirmware.ReportProgress((int)(Sent * 100 / Total));
			}
			while (Len != 0);
		}

		//===========================================================================================================

		void bwReprogramFirmware_ProgressChanged(object sender, ProgressChangedEventArgs e)
		{
			progressBar.Value = e.ProgressPercentage;
		}

		//===========================================================================================================

		void bwReprogramFirmware_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
		{
			this.Close();
			myParams.mySP.Close();
			myParams.fs.Close();
		}
	}
}
