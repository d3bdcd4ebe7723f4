// Stand-in, not the ASCOM Platform: the few Platform types that the SG-4 camera driver
// (ASCOM.CALRIVIA) uses, so that it builds and runs where the Platform (Windows, COM, the
// Chooser) is not installed. Profile keeps its values in the registry as the Platform does; under
// Mono that is Mono's own registry store.
using System;
using Microsoft.Win32;

namespace ASCOM
{
    public static class ErrorCodes
    {
        public const int DriverBase = unchecked((int)0x80040500);
    }

    public class DriverException : Exception
    {
        public DriverException(string message, int number) : base(message)
        {
            Number = number;
        }

        public int Number { get; private set; }
    }

    /// <summary>
    /// In this stub it derives straight from Exception and has no error number, unlike the ASCOM
    /// Platform, where it is a DriverException carrying the not-implemented code, so a catch of
    /// DriverException here does not catch it.
    /// </summary>
    public class PropertyNotImplementedException : Exception
    {
        public PropertyNotImplementedException(string property, bool accessorSet)
            : base("Property " + property + (accessorSet ? " write" : " read") + " is not implemented.")
        {
        }
    }

    /// <summary>
    /// As with the property case, this stub derives from Exception with no error number, unlike the
    /// Platform, whose class is a DriverException with the not-implemented code.
    /// </summary>
    public class MethodNotImplementedException : Exception
    {
        public MethodNotImplementedException(string method) : base("Method " + method + " is not implemented.")
        {
        }
    }
}

namespace ASCOM.Interface
{
    public enum CameraStates { cameraIdle, cameraWaiting, cameraExposing, cameraReading, cameraDownload, cameraError }

    public enum GuideDirections { guideNorth = 0, guideSouth = 1, guideEast = 2, guideWest = 3 }

    public interface ICamera
    {
        void AbortExposure();
        short BinX { get; set; }
        short BinY { get; set; }
        double CCDTemperature { get; }
        CameraStates CameraState { get; }
        int CameraXSize { get; }
        int CameraYSize { get; }
        bool CanAbortExposure { get; }
        bool CanAsymmetricBin { get; }
        bool CanGetCoolerPower { get; }
        bool CanPulseGuide { get; }
        bool CanSetCCDTemperature { get; }
        bool CanStopExposure { get; }
        bool Connected { get; set; }
        bool CoolerOn { get; set; }
        double CoolerPower { get; }
        string Description { get; }
        double ElectronsPerADU { get; }
        double FullWellCapacity { get; }
        bool HasShutter { get; }
        double HeatSinkTemperature { get; }
        object ImageArray { get; }
        object ImageArrayVariant { get; }
        bool ImageReady { get; }
        bool IsPulseGuiding { get; }
        string LastError { get; }
        double LastExposureDuration { get; }
        string LastExposureStartTime { get; }
        int MaxADU { get; }
        short MaxBinX { get; }
        short MaxBinY { get; }
        int NumX { get; set; }
        int NumY { get; set; }
        double PixelSizeX { get; }
        double PixelSizeY { get; }
        void PulseGuide(GuideDirections Direction, int Duration);
        double SetCCDTemperature { get; set; }
        void SetupDialog();
        void StartExposure(double Duration, bool Light);
        int StartX { get; set; }
        int StartY { get; set; }
        void StopExposure();
    }
}

namespace ASCOM.Helper
{
    /// <summary>
    /// The Platform's profile store: each driver's registration and settings, per device type,
    /// under HKEY_CURRENT_USER\Software\ASCOM\&lt;type&gt; Drivers\&lt;driver ID&gt;.
    /// </summary>
    public class Profile
    {
        public string DeviceTypeV { get; set; }

        string KeyName(string driverID, string subKey)
        {
            return @"Software\ASCOM\" + DeviceTypeV + @" Drivers\" + driverID + (subKey == "" ? "" : @"\" + subKey);
        }

        public void Register(string driverID, string description)
        {
            WriteValue(driverID, "", description, "");
        }

        public void Unregister(string driverID)
        {
            Registry.CurrentUser.DeleteSubKeyTree(KeyName(driverID, ""), false);
        }

        /// <summary>The value, or "" where there is none. The name "" gives the description.</summary>
        public string GetValue(string driverID, string name, string subKey)
        {
            using (RegistryKey key = Registry.CurrentUser.OpenSubKey(KeyName(driverID, subKey)))
                return key == null ? "" : (string)key.GetValue(name, "");
        }

        public void WriteValue(string driverID, string name, string value, string subKey)
        {
            using (RegistryKey key = Registry.CurrentUser.CreateSubKey(KeyName(driverID, subKey)))
                key.SetValue(name, value);
        }
    }
}
