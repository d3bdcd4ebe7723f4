namespace CALRIVIA.Properties
{
    /// <summary>
    /// The program's user settings: the serial port and speed of the camera, and the exposure
    /// time and continuous mode as they were when the program last closed.
    /// </summary>
    internal sealed partial class Settings : global::System.Configuration.ApplicationSettingsBase
    {
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("1")]
        public byte COMPort
        {
            get { return ((byte)(this["COMPort"])); }
            set { this["COMPort"] = value; }
        }

        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("115200")]
        public int BaudRate
        {
            get { return ((int)(this["BaudRate"])); }
            set { this["BaudRate"] = value; }
        }

        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("1")]
        public double ExposureTime
        {
            get { return ((double)(this["ExposureTime"])); }
            set { this["ExposureTime"] = value; }
        }

        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("True")]
        public bool ContinuousExposure
        {
            get { return ((bool)(this["ContinuousExposure"])); }
            set { this["ContinuousExposure"] = value; }
        }
    }
}
