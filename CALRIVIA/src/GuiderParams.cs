/*
 * Dialog that reads the camera's guiding parameters over a serial link and writes edited values
 * back. Load and OK each open the port named in the stored settings, read or assign the mySC
 * properties, and close the port again, so no connection stays open while the user edits. If Load
 * cannot open the port, the boxes stay empty and OK is disabled.
 */
using System;
using System.Windows.Forms;
using SG4SerialInterface;
using CALRIVIA.Properties;

namespace CALRIVIA
{
    /// <summary>
    /// Setup > Guiding Parameters...: reads the camera's guiding parameters over the port in the
    /// settings, and writes them back when OK is pressed.
    /// </summary>
    public partial class GuiderParams : Form
    {
        Settings refSettings = new Settings();
        SG4SerialCommunication mySC = new SG4SerialCommunication();

        public GuiderParams()
        {
            InitializeComponent();
        }

        private void GuiderParams_Load(object sender, EventArgs e)
        {
            if (!mySC.OpenCommunication(refSettings.COMPort, refSettings.BaudRate))
            {
                labelStatus.Text = "Cannot talk to the camera on COM" + refSettings.COMPort.ToString() + " at " +
                                   refSettings.BaudRate.ToString() + " baud.";
                // With OK disabled, Cancel is the only way out, so values that were never read can
                // never be written back.
                cmdOK.Enabled = false;
                return;
            }

            // Min and max move show three decimals and the aggressiveness values two, for example
            // 0.25 shows as "0.250" and "0.25".
            textBoxMinMove.Text = String.Format("{0:F3}", mySC.MinMove);
            textBoxMaxMove.Text = String.Format("{0:F3}", mySC.MaxMove);
            textBoxXAggressiveness.Text = String.Format("{0:F2}", mySC.XAggressiveness);
            textBoxYAggressiveness.Text = String.Format("{0:F2}", mySC.YAggressiveness);

            mySC.CloseCommunication();
        }

        private void cmdOK_Click(object sender, EventArgs e)
        {
            float MinMove, MaxMove, XAggressiveness, YAggressiveness;

            // All four boxes are parsed before the port is opened, so one bad entry means nothing
            // at all is sent to the camera.
            try
            {
                // Convert.ToSingle uses the current culture, so the decimal separator must match
                // the one Load wrote with String.Format.
                MinMove = Convert.ToSingle(textBoxMinMove.Text);
                MaxMove = Convert.ToSingle(textBoxMaxMove.Text);
                XAggressiveness = Convert.ToSingle(textBoxXAggressiveness.Text);
                YAggressiveness = Convert.ToSingle(textBoxYAggressiveness.Text);
            }
            catch
            {
                MessageBox.Show(this, "Entry error.  Check entries and try again.", "Guiding Parameters", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return;
            }

            if (!mySC.OpenCommunication(refSettings.COMPort, refSettings.BaudRate))
            {
                MessageBox.Show(this, "Error talking to camera.", "Guiding Parameters", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return;
            }

            mySC.MinMove = MinMove;
            mySC.MaxMove = MaxMove;
            mySC.XAggressiveness = XAggressiveness;
            mySC.YAggressiveness = YAggressiveness;

            mySC.CloseCommunication();
            // Setting DialogResult closes the modal form, which happens only after the values are
            // written. On a parse or port error the dialog stays open for another try.
            this.DialogResult = DialogResult.OK;
        }
    }
}
