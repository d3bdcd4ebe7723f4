using System;
using System.Windows.Forms;
using CALRIVIA.Properties;

namespace CALRIVIA
{
    /// <summary>
    /// Setup > Serial Port...: the camera's COM port and speed, saved through this dialog's own
    /// settings instance when OK is pressed.
    /// </summary>
    public partial class frmCOMSetup : Form
    {
        Settings refSettings = new Settings();

        public frmCOMSetup()
        {
            InitializeComponent();
        }

        private void frmCOMSetup_Load(object sender, EventArgs e)
        {
            textCOMPort.Text = refSettings.COMPort.ToString();
            comboBoxBaudRates.SelectedItem = refSettings.BaudRate.ToString();
        }

        private void cmdOK_Click(object sender, EventArgs e)
        {
            try
            {
                refSettings.COMPort = Convert.ToByte(textCOMPort.Text);
                refSettings.BaudRate = Convert.ToInt32(comboBoxBaudRates.SelectedItem);
            }
            catch
            {
                // A non-numeric or out-of-range port entry keeps the dialog open.
                MessageBox.Show(this, "Entry error.  Check entries and try again.", "Serial Port Setup", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return;
            }
            refSettings.Save();
            this.DialogResult = DialogResult.OK;
        }
    }
}
