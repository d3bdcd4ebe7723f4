namespace SG4SerialInterface
{
	partial class Reprogram
	{
		private System.ComponentModel.IContainer components = null;

		protected override void Dispose(bool disposing)
		{
			if (disposing && (components != null))
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		#region Windows Form Designer generated code

		private void InitializeComponent()
		{
			this.bwReprogramFirmware = new System.ComponentModel.BackgroundWorker();
			this.labelStatus = new System.Windows.Forms.Label();
			this.progressBar = new System.Windows.Forms.ProgressBar();
			this.SuspendLayout();
			// 
			// bwReprogramFirmware
			// 
			this.bwReprogramFirmware.WorkerReportsProgress = true;
			this.bwReprogramFirmware.DoWork += new System.ComponentModel.DoWorkEventHandler(this.bwReprogramFirmware_DoWork);
			this.bwReprogramFirmware.ProgressChanged += new System.ComponentModel.ProgressChangedEventHandler(this.bwReprogramFirmware_ProgressChanged);
			this.bwReprogramFirmware.RunWorkerCompleted += new System.ComponentModel.RunWorkerCompletedEventHandler(this.bwReprogramFirmware_RunWorkerCompleted);
			// 
			// labelStatus
			// 
			this.labelStatus.Location = new System.Drawing.Point(12, 12);
			this.labelStatus.Name = "labelStatus";
			this.labelStatus.Size = new System.Drawing.Size(276, 17);
			this.labelStatus.Text = "Reprogramming the SG-4 firmware...";
			// 
			// progressBar
			// 
			this.progressBar.Location = new System.Drawing.Point(12, 35);
			this.progressBar.Name = "progressBar";
			this.progressBar.Size = new System.Drawing.Size(276, 20);
			// 
			// Reprogram
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.ClientSize = new System.Drawing.Size(300, 67);
			this.ControlBox = false;
			this.Controls.Add(this.progressBar);
			this.Controls.Add(this.labelStatus);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.Name = "Reprogram";
			this.ShowInTaskbar = false;
			this.Text = "SG-4 Reprogram Firmware";
			this.ResumeLayout(false);
		}

		#endregion

		public System.ComponentModel.BackgroundWorker bwReprogramFirmware;
		private System.Windows.Forms.Label labelStatus;
		private System.Windows.Forms.ProgressBar progressBar;
	}
}
