namespace CALRIVIA
{
    partial class GuiderParams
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
            this.labelMinMove = new System.Windows.Forms.Label();
            this.textBoxMinMove = new System.Windows.Forms.TextBox();
            this.labelMaxMove = new System.Windows.Forms.Label();
            this.textBoxMaxMove = new System.Windows.Forms.TextBox();
            this.labelXAggressiveness = new System.Windows.Forms.Label();
            this.textBoxXAggressiveness = new System.Windows.Forms.TextBox();
            this.labelYAggressiveness = new System.Windows.Forms.Label();
            this.textBoxYAggressiveness = new System.Windows.Forms.TextBox();
            this.labelStatus = new System.Windows.Forms.Label();
            this.cmdOK = new System.Windows.Forms.Button();
            this.cmdCancel = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // labelMinMove
            // 
            this.labelMinMove.Location = new System.Drawing.Point(12, 15);
            this.labelMinMove.Name = "labelMinMove";
            this.labelMinMove.Size = new System.Drawing.Size(100, 13);
            this.labelMinMove.Text = "Min Move:";
            this.labelMinMove.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // textBoxMinMove
            // 
            this.textBoxMinMove.Location = new System.Drawing.Point(118, 12);
            this.textBoxMinMove.Name = "textBoxMinMove";
            this.textBoxMinMove.Size = new System.Drawing.Size(50, 20);
            this.textBoxMinMove.TabIndex = 0;
            this.textBoxMinMove.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            // 
            // labelMaxMove
            // 
            this.labelMaxMove.Location = new System.Drawing.Point(12, 41);
            this.labelMaxMove.Name = "labelMaxMove";
            this.labelMaxMove.Size = new System.Drawing.Size(100, 13);
            this.labelMaxMove.Text = "Max Move:";
            this.labelMaxMove.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // textBoxMaxMove
            // 
            this.textBoxMaxMove.Location = new System.Drawing.Point(118, 38);
            this.textBoxMaxMove.Name = "textBoxMaxMove";
            this.textBoxMaxMove.Size = new System.Drawing.Size(50, 20);
            this.textBoxMaxMove.TabIndex = 1;
            this.textBoxMaxMove.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            // 
            // labelXAggressiveness
            // 
            this.labelXAggressiveness.Location = new System.Drawing.Point(12, 67);
            this.labelXAggressiveness.Name = "labelXAggressiveness";
            this.labelXAggressiveness.Size = new System.Drawing.Size(100, 13);
            this.labelXAggressiveness.Text = "X Aggressiveness:";
            this.labelXAggressiveness.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // textBoxXAggressiveness
            // 
            this.textBoxXAggressiveness.Location = new System.Drawing.Point(118, 64);
            this.textBoxXAggressiveness.Name = "textBoxXAggressiveness";
            this.textBoxXAggressiveness.Size = new System.Drawing.Size(50, 20);
            this.textBoxXAggressiveness.TabIndex = 2;
            this.textBoxXAggressiveness.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            // 
            // labelYAggressiveness
            // 
            this.labelYAggressiveness.Location = new System.Drawing.Point(12, 93);
            this.labelYAggressiveness.Name = "labelYAggressiveness";
            this.labelYAggressiveness.Size = new System.Drawing.Size(100, 13);
            this.labelYAggressiveness.Text = "Y Aggressiveness:";
            this.labelYAggressiveness.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // textBoxYAggressiveness
            // 
            this.textBoxYAggressiveness.Location = new System.Drawing.Point(118, 90);
            this.textBoxYAggressiveness.Name = "textBoxYAggressiveness";
            this.textBoxYAggressiveness.Size = new System.Drawing.Size(50, 20);
            this.textBoxYAggressiveness.TabIndex = 3;
            this.textBoxYAggressiveness.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            // 
            // labelStatus
            // 
            this.labelStatus.Location = new System.Drawing.Point(12, 118);
            this.labelStatus.Name = "labelStatus";
            this.labelStatus.Size = new System.Drawing.Size(260, 30);
            // 
            // cmdOK
            // 
            this.cmdOK.Location = new System.Drawing.Point(196, 10);
            this.cmdOK.Name = "cmdOK";
            this.cmdOK.Size = new System.Drawing.Size(59, 24);
            this.cmdOK.TabIndex = 4;
            this.cmdOK.Text = "OK";
            this.cmdOK.UseVisualStyleBackColor = true;
            this.cmdOK.Click += new System.EventHandler(this.cmdOK_Click);
            // 
            // cmdCancel
            // 
            this.cmdCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.cmdCancel.Location = new System.Drawing.Point(196, 38);
            this.cmdCancel.Name = "cmdCancel";
            this.cmdCancel.Size = new System.Drawing.Size(59, 24);
            this.cmdCancel.TabIndex = 5;
            this.cmdCancel.Text = "Cancel";
            this.cmdCancel.UseVisualStyleBackColor = true;
            // 
            // GuiderParams
            // 
            this.AcceptButton = this.cmdOK;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.cmdCancel;
            this.ClientSize = new System.Drawing.Size(270, 154);
            this.Controls.Add(this.labelMinMove);
            this.Controls.Add(this.textBoxMinMove);
            this.Controls.Add(this.labelMaxMove);
            this.Controls.Add(this.textBoxMaxMove);
            this.Controls.Add(this.labelXAggressiveness);
            this.Controls.Add(this.textBoxXAggressiveness);
            this.Controls.Add(this.labelYAggressiveness);
            this.Controls.Add(this.textBoxYAggressiveness);
            this.Controls.Add(this.labelStatus);
            this.Controls.Add(this.cmdOK);
            this.Controls.Add(this.cmdCancel);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "GuiderParams";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Guiding Parameters";
            this.Load += new System.EventHandler(this.GuiderParams_Load);
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion

        private System.Windows.Forms.Label labelMinMove;
        private System.Windows.Forms.TextBox textBoxMinMove;
        private System.Windows.Forms.Label labelMaxMove;
        private System.Windows.Forms.TextBox textBoxMaxMove;
        private System.Windows.Forms.Label labelXAggressiveness;
        private System.Windows.Forms.TextBox textBoxXAggressiveness;
        private System.Windows.Forms.Label labelYAggressiveness;
        private System.Windows.Forms.TextBox textBoxYAggressiveness;
        private System.Windows.Forms.Label labelStatus;
        private System.Windows.Forms.Button cmdOK;
        private System.Windows.Forms.Button cmdCancel;
    }
}
