// The host's part: a short ASCOM client that loads the SG-4 camera driver as an astronomy
// program would. It registers the driver (as COM registration would), opens its setup dialog when
// asked, connects, takes one exposure and prints the image (or aborts it), pulse-guides once and
// disconnects.
//
// Example.exe [setup] [bin N] [frame X Y WIDTH HEIGHT] [duration SECONDS] [dark]
//             [abort MS] [guide north|south|east|west MS] [unregister]
using System;
using System.Diagnostics;
using System.Threading;
using System.Windows.Forms;
using ASCOM;
using ASCOM.CALRIVIA;
using ASCOM.Helper;
using ASCOM.Interface;

static class Example
{
    static void Main(string[] args)
    {
        // Returns the token that sits index places after the first occurrence of name, or
        // otherwise if name is absent. With args "frame 10 20 100 80", Arg("frame", 3, "0") gives
        // "100". If name is the last token, args[at + index] is out of range and the general catch
        // below reports it.
        string Arg(string name, int index, string otherwise)
        {
            int at = Array.IndexOf(args, name);
            return at >= 0 ? args[at + index] : otherwise;
        }

        // Registration runs before the Profile read, so the printed value shows what registration
        // stored.
        Camera.RegisterASCOM(typeof(Camera));
        Profile profile = new Profile { DeviceTypeV = "Camera" };
        Console.WriteLine("Registered ASCOM.CALRIVIA.Camera: " + profile.GetValue("ASCOM.CALRIVIA.Camera", "", ""));

        ICamera camera = new Camera();
        try
        {
            if (Array.IndexOf(args, "setup") >= 0)
                camera.SetupDialog();

            camera.Connected = true;
            Console.WriteLine("Connected to " + camera.Description);

            // Binning is set before the frame size, because the default NumX and NumY divide the
            // full sensor size by it. With CameraXSize 640 and bin 2, NumX defaults to 320.
            short bin = Convert.ToInt16(Arg("bin", 1, "1"));
            camera.BinX = bin;
            camera.BinY = bin;
            camera.StartX = Convert.ToInt32(Arg("frame", 1, "0"));
            camera.StartY = Convert.ToInt32(Arg("frame", 2, "0"));
            camera.NumX = Convert.ToInt32(Arg("frame", 3, (camera.CameraXSize / bin).ToString()));
            camera.NumY = Convert.ToInt32(Arg("frame", 4, (camera.CameraYSize / bin).ToString()));

            // The invariant culture makes "0.5" parse the same way on any locale.
            double duration = Convert.ToDouble(Arg("duration", 1, "0.5"), System.Globalization.CultureInfo.InvariantCulture);
            // The second argument is true for a light frame unless "dark" is given.
            camera.StartExposure(duration, Array.IndexOf(args, "dark") < 0);
            // The default of -1 means no time limit, so the loop waits only for ImageReady.
            int abort = Convert.ToInt32(Arg("abort", 1, "-1"));
            Stopwatch exposure = Stopwatch.StartNew();
            // Starting from cameraError means the first state read differs from it and gets
            // printed, unless the camera already reports an error.
            CameraStates state = CameraStates.cameraError;
            while (!camera.ImageReady && (abort < 0 || exposure.ElapsedMilliseconds < abort))
            {
                if (camera.CameraState != state)
                    Console.WriteLine("CameraState: " + (state = camera.CameraState));
                // DoEvents processes pending Windows messages on this thread between polls.
                Application.DoEvents();
                Thread.Sleep(20);
            }
            // ImageReady still false here means the abort time ran out, so the exposure is aborted
            // and the loop waits for cameraIdle.
            if (!camera.ImageReady)
            {
                camera.AbortExposure();
                while (camera.CameraState != CameraStates.cameraIdle)
                {
                    Application.DoEvents();
                    Thread.Sleep(20);
                }
                // This prints the configured abort time, not the measured elapsed time.
                Console.WriteLine("Aborted after {0} ms, CameraState: {1}", abort, camera.CameraState);
            }
            else
            {
                Console.WriteLine("CameraState: " + camera.CameraState);

                // The array is indexed [x, y], so dimension 0 is the width.
                int[,] image = (int[,])camera.ImageArray;
                int width = image.GetLength(0), height = image.GetLength(1);
                // Because max starts at 0, maxX and maxY stay 0,0 when no pixel is above zero.
                int min = int.MaxValue, max = 0, maxX = 0, maxY = 0;
                double sum = 0;
                for (int y = 0; y < height; y++)
                    for (int x = 0; x < width; x++)
                    {
                        int v = image[x, y];
                        min = Math.Min(min, v);
                        sum += v;
                        if (v > max) { max = v; maxX = x; maxY = y; }
                    }
                Console.WriteLine("Image {0} x {1}, exposure {2} s started {3}", width, height, camera.LastExposureDuration, camera.LastExposureStartTime);
                Console.WriteLine("min {0}, max {1} at {2},{3}, mean {4:F1}", min, max, maxX, maxY, sum / (width * height));
            }

            if (Array.IndexOf(args, "guide") >= 0)
            {
                // The enum name is "guide" plus the given word, parsed ignoring case, so "north"
                // becomes guideNorth.
                GuideDirections direction = (GuideDirections)Enum.Parse(typeof(GuideDirections), "guide" + Arg("guide", 1, ""), true);
                Stopwatch sw = Stopwatch.StartNew();
                // A missing duration token yields "", which Convert.ToInt32 rejects with a
                // FormatException.
                camera.PulseGuide(direction, Convert.ToInt32(Arg("guide", 2, "")));
                while (camera.IsPulseGuiding)
                {
                    Application.DoEvents();
                    Thread.Sleep(10);
                }
                Console.WriteLine("Pulse guide {0} finished after {1} ms", direction, sw.ElapsedMilliseconds);
            }

            camera.Connected = false;
            Console.WriteLine("Disconnected");
        }
        catch (DriverException e)
        {
            Console.WriteLine("DriverException 0x{0:X8}: {1}", e.Number, e.Message);
            // Disconnecting after any failure leaves the driver disconnected before the optional
            // unregister step.
            camera.Connected = false;
        }
        catch (Exception e)
        {
            Console.WriteLine("{0}: {1}", e.GetType().Name, e.Message);
            camera.Connected = false;
        }

        // Unregistering runs last and happens whether or not the session failed.
        if (Array.IndexOf(args, "unregister") >= 0)
        {
            Camera.UnregisterASCOM(typeof(Camera));
            // Reading the same profile key again shows what is left of the registration entry.
            Console.WriteLine("Unregistered: profile has \"" + profile.GetValue("ASCOM.CALRIVIA.Camera", "", "") + "\"");
        }
    }
}
