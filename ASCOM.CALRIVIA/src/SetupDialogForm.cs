/*
 * Collects the serial port number and baud rate for the camera driver, talking to the device
 * through a link object supplied by the caller. Once the form is shown, editing either field
 * disables OK until Test succeeds. Test looks for a listed baud rate that opens the link, switches
 * the device to the selected rate, and displays the firmware version and serial number. OK and
 * Cancel only hide the form; the caller reads the fields and the dialog result afterwards.
 */
using System;
using System.Windows.Forms;

namespace ASCOM.CALRIVIA
{
    [System.Runtime.InteropServices.ComVisibleAttribute(false)]
    public partial class SetupDialogForm : Form
    {
        /// <summary>
        /// Must be set by the caller before Test or Reprogram is clicked.
        /// </summary>
        public SG4SerialInterface.SG4SerialCommunication SerialCommunication;

        public SetupDialogForm()
        {
            InitializeComponent();
        }

        private void cmdOK_Click(object sender, EventArgs e) // OK button event handler
        {
            this.Hide();
        }

        private void cmdCancel_Click(object sender, EventArgs e) // Cancel button event handler
        {
            this.Hide();
        }

        private void BrowseToAscom(object sender, EventArgs e) // Click on logo event handler
        {
            try
            {
                System.Diagnostics.Process.Start("http://www.camera-vendor.example/");
            }
            catch (System.ComponentModel.Win32Exception noBrowser)
            {
                if (noBrowser.ErrorCode == -2147467259)
                    MessageBox.Show(noBrowser.Message);
            }
            catch (System.Exception other)
            {
                MessageBox.Show(other.Message);
            }
        }

        private void comboBoxBaudRates_SelectedIndexChanged(object sender, EventArgs e)
        {
            // The Visible check lets the caller prefill the fields before ShowDialog without
            // disabling OK.
            if (this.Visible == true) cmdOK.Enabled = false;
        }

        private void textCOMPort_TextChanged(object sender, EventArgs e)
        {
            if (this.Visible == true) cmdOK.Enabled = false;
        }

        private void buttonTest_Click(object sender, EventArgs e)
        {
            bool result = false;

            Cursor.Current = Cursors.WaitCursor;

            try
            {
                // Each listed rate is tried in order until one opens the link, and the port is
                // closed after each failed attempt.
                for (int i = 0; i < comboBoxBaudRates.Items.Count; ++i)
                {
                    result = SerialCommunication.OpenCommunication(Convert.ToByte(textCOMPort.Text), Convert.ToInt32(comboBoxBaudRates.Items[i]));
                    if (result == true) break;
                    SerialCommunication.CloseCommunication();
                }
                // Then asks the device to switch to the selected rate, so the rate that gets saved
                // is the one the device now uses.
                if (result) result = SerialCommunication.ChangeBaudRate(Convert.ToInt32(comboBoxBaudRates.SelectedItem));
                if (result)
                {
                    Cursor.Current = Cursors.Default;
                    MessageBox.Show(this, "Test successful!", "LANTATIX SG-4 Setup", MessageBoxButtons.OK, MessageBoxIcon.Information);
                    cmdOK.Enabled = true;
                    labelFirmwareVersion.Text = SerialCommunication.VersionNumber;
                    labelSN.Text = SerialCommunication.SerialNumber;
                }
                else
                {
                    Cursor.Current = Cursors.Default;
                    MessageBox.Show("Error talking to camera.", "LANTATIX SG-4 Setup", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                }
                // Closed on both outcomes; the Connected setter reopens the link later.
                SerialCommunication.CloseCommunication();
            }
            catch
            {
                // Reached when the port text is not a number from 0 to 255, or when a link call
                // throws.
                Cursor.Current = Cursors.Default;
                MessageBox.Show("Entry error.  Check entries and try again.", "LANTATIX SG-4 Setup", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        private void cmdReprogram_Click(object sender, EventArgs e)
        {
            try
            {
                // Passes this form as the owner together with the port number; any exception is
                // reported as a failed reprogramming.
                SerialCommunication.ReprogramFirmware(this, Convert.ToByte(textCOMPort.Text));
                MessageBox.Show(this, "Reprogramming complete.  Please 'Test' again.", "LANTATIX SG-4 Setup", MessageBoxButtons.OK, MessageBoxIcon.Information);
            }
            catch
            {
                MessageBox.Show(this, "Reprogramming failed.  Please cycle power and try again.", "LANTATIX SG-4 Setup", MessageBoxButtons.OK, MessageBoxIcon.Information);
            }
            return;
        }
    }
}
