/*
 * Runs an emulator under mono for a given port and options, waits for its first output line, then
 * kills it and deletes the file named "COM" plus the port on disposal. Assembly-wide, tests run
 * one at a time.
 */
using System;
using System.Diagnostics;
using System.IO;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Tests
{
    /// <summary>
    /// Starts the SG-4 camera stand-in on port COM<see cref="Port"/> in the working directory.
    /// </summary>
    public class StandIn : IDisposable
    {
        public readonly byte Port;
        readonly Process emulator;

        public StandIn(byte port, string options = "")
        {
            Port = port;
            string exe = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "SG4Emulator.exe");
            emulator = Process.Start(new ProcessStartInfo("mono", "\"" + exe + "\" " + port + " " + options)
            {
                UseShellExecute = false,
                RedirectStandardOutput = true,
                WorkingDirectory = Directory.GetCurrentDirectory()
            });
            // Blocks until the emulator prints a line, so construction finishes only after that.
            emulator.StandardOutput.ReadLine();
        }

        public void Dispose()
        {
            emulator.Kill();
            emulator.WaitForExit();
            // This relative path resolves against the current directory, the emulator's working
            // directory.
            File.Delete("COM" + Port);
        }
    }
}
