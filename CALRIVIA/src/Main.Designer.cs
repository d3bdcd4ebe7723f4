using System.Windows.Forms;
namespace CALRIVIA
{
    public partial class Main
    {
        private System.ComponentModel.IContainer components = null;

        private System.ComponentModel.BackgroundWorker backgroundWorkerTakeImage;

        private System.Windows.Forms.MainMenu mainMenu;
        private System.Windows.Forms.MenuItem menuItemSetup;
        private System.Windows.Forms.MenuItem menuItemSerialPort;
        private System.Windows.Forms.MenuItem menuItemHelp;
        private System.Windows.Forms.MenuItem menuItemHelpContents;
        private System.Windows.Forms.MenuItem menuItem4;
        private System.Windows.Forms.MenuItem menuItemAbout;

        private System.Windows.Forms.StatusStrip statusStrip;
        private System.Windows.Forms.ToolStripStatusLabel toolStripStatusLabelCOMPort;
        private System.Windows.Forms.ToolStripStatusLabel toolStripStatusLabelBaudRate;
        private System.Windows.Forms.ToolStripStatusLabel labelStatus;
        private System.Windows.Forms.ToolStripProgressBar progressBar;
        public System.Windows.Forms.PictureBox pictureBoxCurrentImage;
        private System.Windows.Forms.GroupBox groupBox1;
        private System.Windows.Forms.Label label1;
        public System.Windows.Forms.TextBox textExposureTime;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.Button buttonFocus;
        private System.Windows.Forms.Button buttonTakeImage;
        private System.Windows.Forms.GroupBox groupBox2;
        private System.Windows.Forms.CheckBox checkBoxAutoScale;
        private System.Windows.Forms.Label label4;
        public System.Windows.Forms.TextBox textBoxRange;
        private System.Windows.Forms.Label label3;
        public System.Windows.Forms.TextBox textBoxBackground;
        private System.Windows.Forms.Label label5;
        private System.Windows.Forms.VScrollBar vScrollBarRange;
        private System.Windows.Forms.VScrollBar vScrollBarBackground;
        private System.Windows.Forms.ToolStripStatusLabel toolStripStatusFiller;
        private System.Windows.Forms.MenuItem menuItem1;
        private System.Windows.Forms.MenuItem menuItemSaveAsFITS;
        private System.Windows.Forms.MenuItem menuItemSaveAsJPG;
        private System.Windows.Forms.SaveFileDialog saveFileDialog;
        private System.Windows.Forms.ToolStripStatusLabel labelPixelData;
        private System.Windows.Forms.Button buttonCalibrate;
        private System.Windows.Forms.Button buttonAutoguide;
        private System.Windows.Forms.MenuItem menuItem2;
        private System.Windows.Forms.MenuItem menuItemGuideParams;
        private System.Windows.Forms.Label label6;
        private System.Windows.Forms.CheckBox checkBoxContinuous;
        private System.Windows.Forms.RadioButton radioButtonPCGuiding;
        private System.Windows.Forms.RadioButton radioButtonStandAloneGuiding;
        private System.Windows.Forms.MenuItem menuItem3;
        private System.Windows.Forms.MenuItem menuItemFileExit;
        private System.Windows.Forms.Button buttonAdvanced;


        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }


        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(Main));
            this.backgroundWorkerTakeImage = new System.ComponentModel.BackgroundWorker();
            this.mainMenu = new System.Windows.Forms.MainMenu(this.components);
            this.menuItem1 = new System.Windows.Forms.MenuItem();
            this.menuItemSaveAsFITS = new System.Windows.Forms.MenuItem();
            this.menuItemSaveAsJPG = new System.Windows.Forms.MenuItem();
            this.menuItem3 = new System.Windows.Forms.MenuItem();
            this.menuItemFileExit = new System.Windows.Forms.MenuItem();
            this.menuItemSetup = new System.Windows.Forms.MenuItem();
            this.menuItemSerialPort = new System.Windows.Forms.MenuItem();
            this.menuItem2 = new System.Windows.Forms.MenuItem();
            this.menuItemGuideParams = new System.Windows.Forms.MenuItem();
            this.menuItemHelp = new System.Windows.Forms.MenuItem();
            this.menuItemHelpContents = new System.Windows.Forms.MenuItem();
            this.menuItem4 = new System.Windows.Forms.MenuItem();
            this.menuItemAbout = new System.Windows.Forms.MenuItem();
            this.statusStrip = new System.Windows.Forms.StatusStrip();
            this.toolStripStatusLabelCOMPort = new System.Windows.Forms.ToolStripStatusLabel();
            this.toolStripStatusFiller = new System.Windows.Forms.ToolStripStatusLabel();
            this.toolStripStatusLabelBaudRate = new System.Windows.Forms.ToolStripStatusLabel();
            this.labelPixelData = new System.Windows.Forms.ToolStripStatusLabel();
            this.labelStatus = new System.Windows.Forms.ToolStripStatusLabel();
            this.progressBar = new System.Windows.Forms.ToolStripProgressBar();
            this.pictureBoxCurrentImage = new System.Windows.Forms.PictureBox();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.label6 = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.buttonFocus = new System.Windows.Forms.Button();
            this.buttonAdvanced = new System.Windows.Forms.Button();
            this.buttonTakeImage = new System.Windows.Forms.Button();
            this.checkBoxContinuous = new System.Windows.Forms.CheckBox();
            this.label1 = new System.Windows.Forms.Label();
            this.textExposureTime = new System.Windows.Forms.TextBox();
            this.groupBox2 = new System.Windows.Forms.GroupBox();
            this.vScrollBarRange = new System.Windows.Forms.VScrollBar();
            this.vScrollBarBackground = new System.Windows.Forms.VScrollBar();
            this.label5 = new System.Windows.Forms.Label();
            this.checkBoxAutoScale = new System.Windows.Forms.CheckBox();
            this.label4 = new System.Windows.Forms.Label();
            this.textBoxRange = new System.Windows.Forms.TextBox();
            this.label3 = new System.Windows.Forms.Label();
            this.textBoxBackground = new System.Windows.Forms.TextBox();
            this.saveFileDialog = new System.Windows.Forms.SaveFileDialog();
            this.buttonCalibrate = new System.Windows.Forms.Button();
            this.buttonAutoguide = new System.Windows.Forms.Button();
            this.radioButtonPCGuiding = new System.Windows.Forms.RadioButton();
            this.radioButtonStandAloneGuiding = new System.Windows.Forms.RadioButton();
            this.statusStrip.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxCurrentImage)).BeginInit();
            this.groupBox1.SuspendLayout();
            this.groupBox2.SuspendLayout();
            this.SuspendLayout();
            // 
            // backgroundWorkerTakeImage
            // 
            this.backgroundWorkerTakeImage.WorkerReportsProgress = true;
            this.backgroundWorkerTakeImage.WorkerSupportsCancellation = true;
            this.backgroundWorkerTakeImage.DoWork += new System.ComponentModel.DoWorkEventHandler(this.backgroundWorkerTakeImage_DoWork);
            this.backgroundWorkerTakeImage.RunWorkerCompleted += new System.ComponentModel.RunWorkerCompletedEventHandler(this.backgroundWorkerTakeImage_RunWorkerCompleted);
            this.backgroundWorkerTakeImage.ProgressChanged += new System.ComponentModel.ProgressChangedEventHandler(this.backgroundWorkerTakeImage_ProgressChanged);
            // 
            // mainMenu
            // 
            this.mainMenu.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
            this.menuItem1,
            this.menuItemSetup,
            this.menuItemHelp});
            // 
            // menuItem1
            // 
            this.menuItem1.Index = 0;
            this.menuItem1.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
            this.menuItemSaveAsFITS,
            this.menuItemSaveAsJPG,
            this.menuItem3,
            this.menuItemFileExit});
            this.menuItem1.Text = "File";
            // 
            // menuItemSaveAsFITS
            // 
            this.menuItemSaveAsFITS.Index = 0;
            this.menuItemSaveAsFITS.Text = "Save as FITS...";
            this.menuItemSaveAsFITS.Click += new System.EventHandler(this.menuItemSaveAsFITS_Click);
            // 
            // menuItemSaveAsJPG
            // 
            this.menuItemSaveAsJPG.Index = 1;
            this.menuItemSaveAsJPG.Text = "Save as JPG...";
            this.menuItemSaveAsJPG.Click += new System.EventHandler(this.menuItemSaveAsJPG_Click);
            // 
            // menuItem3
            // 
            this.menuItem3.Index = 2;
            this.menuItem3.Text = "-";
            // 
            // menuItemFileExit
            // 
            this.menuItemFileExit.Index = 3;
            this.menuItemFileExit.Text = "Exit";
            this.menuItemFileExit.Click += new System.EventHandler(this.menuItemFileExit_Click);
            // 
            // menuItemSetup
            // 
            this.menuItemSetup.Index = 1;
            this.menuItemSetup.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
            this.menuItemSerialPort,
            this.menuItem2,
            this.menuItemGuideParams});
            this.menuItemSetup.Text = "Setup";
            // 
            // menuItemSerialPort
            // 
            this.menuItemSerialPort.Index = 0;
            this.menuItemSerialPort.Text = "Serial Port...";
            this.menuItemSerialPort.Click += new System.EventHandler(this.menuItemSerialPort_Click);
            // 
            // menuItem2
            // 
            this.menuItem2.Index = 1;
            this.menuItem2.Text = "-";
            // 
            // menuItemGuideParams
            // 
            this.menuItemGuideParams.Index = 2;
            this.menuItemGuideParams.Text = "Guiding Parameters...";
            this.menuItemGuideParams.Click += new System.EventHandler(this.menuItemGuideParams_Click);
            // 
            // menuItemHelp
            // 
            this.menuItemHelp.Index = 2;
            this.menuItemHelp.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
            this.menuItemHelpContents,
            this.menuItem4,
            this.menuItemAbout});
            this.menuItemHelp.Text = "Help";
            // 
            // menuItemHelpContents
            // 
            this.menuItemHelpContents.Index = 0;
            this.menuItemHelpContents.Text = "Contents";
            this.menuItemHelpContents.Click += new System.EventHandler(this.menuItemHelpContents_Click);
            // 
            // menuItem4
            // 
            this.menuItem4.Index = 1;
            this.menuItem4.Text = "-";
            // 
            // menuItemAbout
            // 
            this.menuItemAbout.Index = 2;
            this.menuItemAbout.Text = "About";
            this.menuItemAbout.Click += new System.EventHandler(this.menuItemAbout_Click);
            // 
            // statusStrip
            // 
            this.statusStrip.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripStatusLabelCOMPort,
            this.toolStripStatusFiller,
            this.toolStripStatusLabelBaudRate,
            this.labelPixelData,
            this.labelStatus,
            this.progressBar});
            this.statusStrip.Location = new System.Drawing.Point(0, 486);
            this.statusStrip.Name = "statusStrip";
            this.statusStrip.Size = new System.Drawing.Size(790, 22);
            this.statusStrip.SizingGrip = false;
            this.statusStrip.TabIndex = 17;
            this.statusStrip.Text = "statusStrip";
            // 
            // toolStripStatusLabelCOMPort
            // 
            this.toolStripStatusLabelCOMPort.Name = "toolStripStatusLabelCOMPort";
            this.toolStripStatusLabelCOMPort.Size = new System.Drawing.Size(36, 17);
            this.toolStripStatusLabelCOMPort.Text = "COM1";
            // 
            // toolStripStatusFiller
            // 
            this.toolStripStatusFiller.Name = "toolStripStatusFiller";
            this.toolStripStatusFiller.Size = new System.Drawing.Size(0, 17);
            this.toolStripStatusFiller.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // toolStripStatusLabelBaudRate
            // 
            this.toolStripStatusLabelBaudRate.Name = "toolStripStatusLabelBaudRate";
            this.toolStripStatusLabelBaudRate.Size = new System.Drawing.Size(70, 17);
            this.toolStripStatusLabelBaudRate.Text = "115200 baud";
            // 
            // labelPixelData
            // 
            this.labelPixelData.AutoSize = false;
            this.labelPixelData.Name = "labelPixelData";
            this.labelPixelData.Size = new System.Drawing.Size(100, 17);
            this.labelPixelData.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // labelStatus
            // 
            this.labelStatus.AutoSize = false;
            this.labelStatus.Name = "labelStatus";
            this.labelStatus.Size = new System.Drawing.Size(367, 17);
            this.labelStatus.Spring = true;
            this.labelStatus.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // progressBar
            // 
            this.progressBar.AutoSize = false;
            this.progressBar.Name = "progressBar";
            this.progressBar.Size = new System.Drawing.Size(200, 16);
            // 
            // pictureBoxCurrentImage
            // 
            this.pictureBoxCurrentImage.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.pictureBoxCurrentImage.Location = new System.Drawing.Point(145, 0);
            this.pictureBoxCurrentImage.Margin = new System.Windows.Forms.Padding(0);
            this.pictureBoxCurrentImage.Name = "pictureBoxCurrentImage";
            this.pictureBoxCurrentImage.Size = new System.Drawing.Size(645, 485);
            this.pictureBoxCurrentImage.TabIndex = 18;
            this.pictureBoxCurrentImage.TabStop = false;
            this.pictureBoxCurrentImage.MouseMove += new System.Windows.Forms.MouseEventHandler(this.pictureBoxCurrentImage_MouseMove);
            this.pictureBoxCurrentImage.MouseClick += new System.Windows.Forms.MouseEventHandler(this.pictureBoxCurrentImage_MouseClick);
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.label6);
            this.groupBox1.Controls.Add(this.label2);
            this.groupBox1.Controls.Add(this.buttonFocus);
            this.groupBox1.Controls.Add(this.buttonAdvanced);
            this.groupBox1.Controls.Add(this.buttonTakeImage);
            this.groupBox1.Controls.Add(this.checkBoxContinuous);
            this.groupBox1.Controls.Add(this.label1);
            this.groupBox1.Controls.Add(this.textExposureTime);
            this.groupBox1.Location = new System.Drawing.Point(0, 0);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(143, 140);
            this.groupBox1.TabIndex = 1;
            this.groupBox1.TabStop = false;
            // 
            // label6
            // 
            this.label6.AutoSize = true;
            this.label6.Location = new System.Drawing.Point(35, 52);
            this.label6.Name = "label6";
            this.label6.Size = new System.Drawing.Size(63, 13);
            this.label6.TabIndex = 26;
            this.label6.Text = "Continuous:";
            this.label6.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // label2
            // 
            this.label2.Location = new System.Drawing.Point(6, 16);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(80, 13);
            this.label2.TabIndex = 20;
            this.label2.Text = "Exposure Time:";
            // 
            // buttonFocus
            // 
            this.buttonFocus.Location = new System.Drawing.Point(35, 111);
            this.buttonFocus.Name = "buttonFocus";
            this.buttonFocus.Size = new System.Drawing.Size(75, 23);
            this.buttonFocus.TabIndex = 4;
            this.buttonFocus.Text = "Focus";
            this.buttonFocus.UseVisualStyleBackColor = true;
            this.buttonFocus.Click += new System.EventHandler(this.buttonFocus_Click);
            // 
            // buttonAdvanced
            // 
            this.buttonAdvanced.Location = new System.Drawing.Point(6, 91);
            this.buttonAdvanced.Name = "buttonAdvanced";
            this.buttonAdvanced.Size = new System.Drawing.Size(19, 33);
            this.buttonAdvanced.TabIndex = 5;
            this.buttonAdvanced.Text = "<";
            this.buttonAdvanced.UseVisualStyleBackColor = true;
            this.buttonAdvanced.Click += new System.EventHandler(this.buttonAdvanced_Click);
            // 
            // buttonTakeImage
            // 
            this.buttonTakeImage.Location = new System.Drawing.Point(35, 82);
            this.buttonTakeImage.Name = "buttonTakeImage";
            this.buttonTakeImage.Size = new System.Drawing.Size(75, 23);
            this.buttonTakeImage.TabIndex = 3;
            this.buttonTakeImage.Text = "Take Image";
            this.buttonTakeImage.UseVisualStyleBackColor = true;
            this.buttonTakeImage.Click += new System.EventHandler(this.buttonTakeImage_Click);
            // 
            // checkBoxContinuous
            // 
            this.checkBoxContinuous.AutoSize = true;
            this.checkBoxContinuous.CheckAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.checkBoxContinuous.Checked = true;
            this.checkBoxContinuous.CheckState = System.Windows.Forms.CheckState.Checked;
            this.checkBoxContinuous.Location = new System.Drawing.Point(101, 52);
            this.checkBoxContinuous.Name = "checkBoxContinuous";
            this.checkBoxContinuous.Size = new System.Drawing.Size(15, 14);
            this.checkBoxContinuous.TabIndex = 2;
            this.checkBoxContinuous.UseVisualStyleBackColor = true;
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(125, 32);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(12, 13);
            this.label1.TabIndex = 2;
            this.label1.Text = "s";
            // 
            // textExposureTime
            // 
            this.textExposureTime.Location = new System.Drawing.Point(67, 29);
            this.textExposureTime.Margin = new System.Windows.Forms.Padding(0);
            this.textExposureTime.Name = "textExposureTime";
            this.textExposureTime.Size = new System.Drawing.Size(55, 20);
            this.textExposureTime.TabIndex = 1;
            this.textExposureTime.Text = "1.0000";
            this.textExposureTime.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.textExposureTime.Validating += new System.ComponentModel.CancelEventHandler(this.textExposureTime_Validating);
            // 
            // groupBox2
            // 
            this.groupBox2.Controls.Add(this.vScrollBarRange);
            this.groupBox2.Controls.Add(this.vScrollBarBackground);
            this.groupBox2.Controls.Add(this.label5);
            this.groupBox2.Controls.Add(this.checkBoxAutoScale);
            this.groupBox2.Controls.Add(this.label4);
            this.groupBox2.Controls.Add(this.textBoxRange);
            this.groupBox2.Controls.Add(this.label3);
            this.groupBox2.Controls.Add(this.textBoxBackground);
            this.groupBox2.Location = new System.Drawing.Point(0, 146);
            this.groupBox2.Name = "groupBox2";
            this.groupBox2.Size = new System.Drawing.Size(143, 82);
            this.groupBox2.TabIndex = 2;
            this.groupBox2.TabStop = false;
            // 
            // vScrollBarRange
            // 
            this.vScrollBarRange.Enabled = false;
            this.vScrollBarRange.Location = new System.Drawing.Point(114, 33);
            this.vScrollBarRange.Name = "vScrollBarRange";
            this.vScrollBarRange.Size = new System.Drawing.Size(19, 20);
            this.vScrollBarRange.TabIndex = 9;
            this.vScrollBarRange.Scroll += new System.Windows.Forms.ScrollEventHandler(this.vScrollBarRange_Scroll);
            // 
            // vScrollBarBackground
            // 
            this.vScrollBarBackground.Enabled = false;
            this.vScrollBarBackground.Location = new System.Drawing.Point(114, 13);
            this.vScrollBarBackground.Name = "vScrollBarBackground";
            this.vScrollBarBackground.Size = new System.Drawing.Size(19, 20);
            this.vScrollBarBackground.TabIndex = 7;
            this.vScrollBarBackground.Scroll += new System.Windows.Forms.ScrollEventHandler(this.vScrollBarBackground_Scroll);
            // 
            // label5
            // 
            this.label5.AutoSize = true;
            this.label5.Location = new System.Drawing.Point(12, 59);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(62, 13);
            this.label5.TabIndex = 26;
            this.label5.Text = "Auto Scale:";
            this.label5.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // checkBoxAutoScale
            // 
            this.checkBoxAutoScale.AutoSize = true;
            this.checkBoxAutoScale.CheckAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.checkBoxAutoScale.Checked = true;
            this.checkBoxAutoScale.CheckState = System.Windows.Forms.CheckState.Checked;
            this.checkBoxAutoScale.Location = new System.Drawing.Point(77, 59);
            this.checkBoxAutoScale.Name = "checkBoxAutoScale";
            this.checkBoxAutoScale.Size = new System.Drawing.Size(15, 14);
            this.checkBoxAutoScale.TabIndex = 10;
            this.checkBoxAutoScale.UseVisualStyleBackColor = true;
            this.checkBoxAutoScale.CheckedChanged += new System.EventHandler(this.checkBoxAutoScale_CheckedChanged);
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.Location = new System.Drawing.Point(32, 36);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(42, 13);
            this.label4.TabIndex = 24;
            this.label4.Text = "Range:";
            this.label4.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // textBoxRange
            // 
            this.textBoxRange.Enabled = false;
            this.textBoxRange.Location = new System.Drawing.Point(77, 33);
            this.textBoxRange.Margin = new System.Windows.Forms.Padding(0);
            this.textBoxRange.Name = "textBoxRange";
            this.textBoxRange.Size = new System.Drawing.Size(37, 20);
            this.textBoxRange.TabIndex = 8;
            this.textBoxRange.Text = "1";
            this.textBoxRange.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.textBoxRange.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.textBoxBackgroundRange_KeyPress);
            this.textBoxRange.Validating += new System.ComponentModel.CancelEventHandler(this.textBoxBackgroundRange_Validating);
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Location = new System.Drawing.Point(6, 16);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(68, 13);
            this.label3.TabIndex = 22;
            this.label3.Text = "Background:";
            this.label3.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // textBoxBackground
            // 
            this.textBoxBackground.Enabled = false;
            this.textBoxBackground.Location = new System.Drawing.Point(77, 13);
            this.textBoxBackground.Margin = new System.Windows.Forms.Padding(0);
            this.textBoxBackground.Name = "textBoxBackground";
            this.textBoxBackground.Size = new System.Drawing.Size(37, 20);
            this.textBoxBackground.TabIndex = 6;
            this.textBoxBackground.Text = "0";
            this.textBoxBackground.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.textBoxBackground.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.textBoxBackgroundRange_KeyPress);
            this.textBoxBackground.Validating += new System.ComponentModel.CancelEventHandler(this.textBoxBackgroundRange_Validating);
            // 
            // buttonCalibrate
            // 
            this.buttonCalibrate.Location = new System.Drawing.Point(35, 377);
            this.buttonCalibrate.Name = "buttonCalibrate";
            this.buttonCalibrate.Size = new System.Drawing.Size(75, 41);
            this.buttonCalibrate.TabIndex = 5;
            this.buttonCalibrate.Text = "Calibrate Guider";
            this.buttonCalibrate.UseVisualStyleBackColor = true;
            this.buttonCalibrate.Click += new System.EventHandler(this.buttonCalibrate_Click);
            // 
            // buttonAutoguide
            // 
            this.buttonAutoguide.Location = new System.Drawing.Point(35, 424);
            this.buttonAutoguide.Name = "buttonAutoguide";
            this.buttonAutoguide.Size = new System.Drawing.Size(75, 41);
            this.buttonAutoguide.TabIndex = 6;
            this.buttonAutoguide.Text = "Start Autoguiding";
            this.buttonAutoguide.UseVisualStyleBackColor = true;
            this.buttonAutoguide.Click += new System.EventHandler(this.buttonAutoguide_Click);
            // 
            // radioButtonPCGuiding
            // 
            this.radioButtonPCGuiding.AutoSize = true;
            this.radioButtonPCGuiding.Enabled = false;
            this.radioButtonPCGuiding.Location = new System.Drawing.Point(12, 308);
            this.radioButtonPCGuiding.Name = "radioButtonPCGuiding";
            this.radioButtonPCGuiding.Size = new System.Drawing.Size(111, 17);
            this.radioButtonPCGuiding.TabIndex = 3;
            this.radioButtonPCGuiding.Text = "PC Based Guiding";
            this.radioButtonPCGuiding.UseVisualStyleBackColor = true;
            // 
            // radioButtonStandAloneGuiding
            // 
            this.radioButtonStandAloneGuiding.AutoSize = true;
            this.radioButtonStandAloneGuiding.Checked = true;
            this.radioButtonStandAloneGuiding.Location = new System.Drawing.Point(12, 332);
            this.radioButtonStandAloneGuiding.Name = "radioButtonStandAloneGuiding";
            this.radioButtonStandAloneGuiding.Size = new System.Drawing.Size(121, 17);
            this.radioButtonStandAloneGuiding.TabIndex = 4;
            this.radioButtonStandAloneGuiding.TabStop = true;
            this.radioButtonStandAloneGuiding.Text = "Stand-alone Guiding";
            this.radioButtonStandAloneGuiding.UseVisualStyleBackColor = true;
            // 
            // Main
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(790, 508);
            this.Controls.Add(this.groupBox1);
            this.Controls.Add(this.radioButtonStandAloneGuiding);
            this.Controls.Add(this.radioButtonPCGuiding);
            this.Controls.Add(this.buttonAutoguide);
            this.Controls.Add(this.buttonCalibrate);
            this.Controls.Add(this.pictureBoxCurrentImage);
            this.Controls.Add(this.statusStrip);
            this.Controls.Add(this.groupBox2);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.Fixed3D;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MaximizeBox = false;
            this.Menu = this.mainMenu;
            this.Name = "Main";
            this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Hide;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "LANTATIX SG-4 Interface";
            this.Load += new System.EventHandler(this.Main_Load);
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.Main_FormClosing);
            this.HelpRequested += new System.Windows.Forms.HelpEventHandler(this.Main_HelpRequested);
            this.LocationChanged += new System.EventHandler(this.Main_LocationChanged);
            this.statusStrip.ResumeLayout(false);
            this.statusStrip.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxCurrentImage)).EndInit();
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            this.groupBox2.ResumeLayout(false);
            this.groupBox2.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }
    }
}
