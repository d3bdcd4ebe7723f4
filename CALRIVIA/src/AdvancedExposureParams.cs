using System.Windows.Forms;

namespace CALRIVIA
{
    /// <summary>
    /// The advanced exposure settings that Main docks to its left: mode, subframe, frame type and
    /// download only. It has no close box, as Main shows and hides it again and again.
    /// </summary>
    public partial class AdvancedExposureParams : Form
    {
        public AdvancedExposureParams()
        {
            InitializeComponent();
        }
    }
}
