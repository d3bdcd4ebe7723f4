using System;
using System.Windows.Forms;

namespace CALRIVIA
{
    /// <summary>
    /// Shows the text the camera sends while it calibrates or guides on its own. Main opens
    /// serialPort and sends the command; the port is closed when the window closes.
    /// </summary>
    public partial class StandAloneOutput : Form
    {
        public StandAloneOutput()
        {
            InitializeComponent();
        }

        private void timerRead_Tick(object sender, EventArgs e)
        {
            // The port is polled, and read only when text is waiting.
            if (serialPort.IsOpen && serialPort.BytesToRead > 0)
                textBoxOutput.AppendText(serialPort.ReadExisting());
        }

        private void StandAloneOutput_FormClosing(object sender, FormClosingEventArgs e)
        {
            timerRead.Stop();
            serialPort.Close();
        }
    }
}
