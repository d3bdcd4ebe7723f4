namespace CALRIVIA
{
    partial class AdvancedExposureParams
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
            this.groupBoxMode = new System.Windows.Forms.GroupBox();
            this.radioButtonBin0 = new System.Windows.Forms.RadioButton();
            this.radioButtonBin1 = new System.Windows.Forms.RadioButton();
            this.radioButtonBin2 = new System.Windows.Forms.RadioButton();
            this.groupBoxSubFrame = new System.Windows.Forms.GroupBox();
            this.checkBoxSubFrameEnable = new System.Windows.Forms.CheckBox();
            this.label1 = new System.Windows.Forms.Label();
            this.textBoxSubFrameSize = new System.Windows.Forms.TextBox();
            this.label2 = new System.Windows.Forms.Label();
            this.labelSubFrameCenter = new System.Windows.Forms.Label();
            this.groupBoxFrameType = new System.Windows.Forms.GroupBox();
            this.radioButtonLight = new System.Windows.Forms.RadioButton();
            this.radioButtonDark = new System.Windows.Forms.RadioButton();
            this.radioButtonAutoDark = new System.Windows.Forms.RadioButton();
            this.checkBoxDownloadOnly = new System.Windows.Forms.CheckBox();
            this.groupBoxMode.SuspendLayout();
            this.groupBoxSubFrame.SuspendLayout();
            this.groupBoxFrameType.SuspendLayout();
            this.SuspendLayout();
            // 
            // groupBoxMode
            // 
            this.groupBoxMode.Controls.Add(this.radioButtonBin0);
            this.groupBoxMode.Controls.Add(this.radioButtonBin1);
            this.groupBoxMode.Controls.Add(this.radioButtonBin2);
            this.groupBoxMode.Location = new System.Drawing.Point(4, 0);
            this.groupBoxMode.Name = "groupBoxMode";
            this.groupBoxMode.Size = new System.Drawing.Size(136, 84);
            this.groupBoxMode.TabIndex = 0;
            this.groupBoxMode.TabStop = false;
            this.groupBoxMode.Text = "Mode";
            // 
            // radioButtonBin0
            // 
            this.radioButtonBin0.AutoSize = true;
            this.radioButtonBin0.Checked = true;
            this.radioButtonBin0.Location = new System.Drawing.Point(8, 16);
            this.radioButtonBin0.Name = "radioButtonBin0";
            this.radioButtonBin0.TabIndex = 0;
            this.radioButtonBin0.TabStop = true;
            this.radioButtonBin0.Text = "640 x 480";
            // 
            // radioButtonBin1
            // 
            this.radioButtonBin1.AutoSize = true;
            this.radioButtonBin1.Location = new System.Drawing.Point(8, 38);
            this.radioButtonBin1.Name = "radioButtonBin1";
            this.radioButtonBin1.TabIndex = 1;
            this.radioButtonBin1.Text = "512 x 480";
            // 
            // radioButtonBin2
            // 
            this.radioButtonBin2.AutoSize = true;
            this.radioButtonBin2.Location = new System.Drawing.Point(8, 60);
            this.radioButtonBin2.Name = "radioButtonBin2";
            this.radioButtonBin2.TabIndex = 2;
            this.radioButtonBin2.Text = "2x2 320 x 240";
            // 
            // groupBoxSubFrame
            // 
            this.groupBoxSubFrame.Controls.Add(this.checkBoxSubFrameEnable);
            this.groupBoxSubFrame.Controls.Add(this.label1);
            this.groupBoxSubFrame.Controls.Add(this.textBoxSubFrameSize);
            this.groupBoxSubFrame.Controls.Add(this.label2);
            this.groupBoxSubFrame.Controls.Add(this.labelSubFrameCenter);
            this.groupBoxSubFrame.Location = new System.Drawing.Point(4, 88);
            this.groupBoxSubFrame.Name = "groupBoxSubFrame";
            this.groupBoxSubFrame.Size = new System.Drawing.Size(136, 84);
            this.groupBoxSubFrame.TabIndex = 1;
            this.groupBoxSubFrame.TabStop = false;
            this.groupBoxSubFrame.Text = "Subframe";
            // 
            // checkBoxSubFrameEnable
            // 
            this.checkBoxSubFrameEnable.AutoSize = true;
            this.checkBoxSubFrameEnable.Location = new System.Drawing.Point(8, 16);
            this.checkBoxSubFrameEnable.Name = "checkBoxSubFrameEnable";
            this.checkBoxSubFrameEnable.TabIndex = 0;
            this.checkBoxSubFrameEnable.Text = "Enable";
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(8, 40);
            this.label1.Name = "label1";
            this.label1.Text = "Size:";
            // 
            // textBoxSubFrameSize
            // 
            this.textBoxSubFrameSize.Location = new System.Drawing.Point(60, 37);
            this.textBoxSubFrameSize.Name = "textBoxSubFrameSize";
            this.textBoxSubFrameSize.Size = new System.Drawing.Size(40, 20);
            this.textBoxSubFrameSize.TabIndex = 1;
            this.textBoxSubFrameSize.Text = "31";
            this.textBoxSubFrameSize.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(8, 62);
            this.label2.Name = "label2";
            this.label2.Text = "Center:";
            // 
            // labelSubFrameCenter
            // 
            this.labelSubFrameCenter.Location = new System.Drawing.Point(60, 62);
            this.labelSubFrameCenter.Name = "labelSubFrameCenter";
            this.labelSubFrameCenter.Size = new System.Drawing.Size(70, 13);
            this.labelSubFrameCenter.Text = "0,0";
            // 
            // groupBoxFrameType
            // 
            this.groupBoxFrameType.Controls.Add(this.radioButtonLight);
            this.groupBoxFrameType.Controls.Add(this.radioButtonDark);
            this.groupBoxFrameType.Controls.Add(this.radioButtonAutoDark);
            this.groupBoxFrameType.Location = new System.Drawing.Point(4, 176);
            this.groupBoxFrameType.Name = "groupBoxFrameType";
            this.groupBoxFrameType.Size = new System.Drawing.Size(136, 84);
            this.groupBoxFrameType.TabIndex = 2;
            this.groupBoxFrameType.TabStop = false;
            this.groupBoxFrameType.Text = "Frame";
            // 
            // radioButtonLight
            // 
            this.radioButtonLight.AutoSize = true;
            this.radioButtonLight.Checked = true;
            this.radioButtonLight.Location = new System.Drawing.Point(8, 16);
            this.radioButtonLight.Name = "radioButtonLight";
            this.radioButtonLight.TabIndex = 0;
            this.radioButtonLight.TabStop = true;
            this.radioButtonLight.Text = "Light";
            // 
            // radioButtonDark
            // 
            this.radioButtonDark.AutoSize = true;
            this.radioButtonDark.Location = new System.Drawing.Point(8, 38);
            this.radioButtonDark.Name = "radioButtonDark";
            this.radioButtonDark.TabIndex = 1;
            this.radioButtonDark.Text = "Dark";
            // 
            // radioButtonAutoDark
            // 
            this.radioButtonAutoDark.AutoSize = true;
            this.radioButtonAutoDark.Location = new System.Drawing.Point(8, 60);
            this.radioButtonAutoDark.Name = "radioButtonAutoDark";
            this.radioButtonAutoDark.TabIndex = 2;
            this.radioButtonAutoDark.Text = "Auto Dark";
            // 
            // checkBoxDownloadOnly
            // 
            this.checkBoxDownloadOnly.AutoSize = true;
            this.checkBoxDownloadOnly.Location = new System.Drawing.Point(12, 266);
            this.checkBoxDownloadOnly.Name = "checkBoxDownloadOnly";
            this.checkBoxDownloadOnly.TabIndex = 3;
            this.checkBoxDownloadOnly.Text = "Download Only";
            // 
            // AdvancedExposureParams
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(144, 320);
            this.ControlBox = false;
            this.Controls.Add(this.groupBoxMode);
            this.Controls.Add(this.groupBoxSubFrame);
            this.Controls.Add(this.groupBoxFrameType);
            this.Controls.Add(this.checkBoxDownloadOnly);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedToolWindow;
            this.Name = "AdvancedExposureParams";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.Manual;
            this.Text = "Advanced";
            this.groupBoxMode.ResumeLayout(false);
            this.groupBoxMode.PerformLayout();
            this.groupBoxSubFrame.ResumeLayout(false);
            this.groupBoxSubFrame.PerformLayout();
            this.groupBoxFrameType.ResumeLayout(false);
            this.groupBoxFrameType.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion

        private System.Windows.Forms.GroupBox groupBoxMode;
        public System.Windows.Forms.RadioButton radioButtonBin0;
        public System.Windows.Forms.RadioButton radioButtonBin1;
        public System.Windows.Forms.RadioButton radioButtonBin2;
        private System.Windows.Forms.GroupBox groupBoxSubFrame;
        public System.Windows.Forms.CheckBox checkBoxSubFrameEnable;
        private System.Windows.Forms.Label label1;
        public System.Windows.Forms.TextBox textBoxSubFrameSize;
        private System.Windows.Forms.Label label2;
        public System.Windows.Forms.Label labelSubFrameCenter;
        private System.Windows.Forms.GroupBox groupBoxFrameType;
        public System.Windows.Forms.RadioButton radioButtonLight;
        public System.Windows.Forms.RadioButton radioButtonDark;
        public System.Windows.Forms.RadioButton radioButtonAutoDark;
        public System.Windows.Forms.CheckBox checkBoxDownloadOnly;
    }
}
