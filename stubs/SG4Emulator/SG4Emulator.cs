// Stand-in, not product code: an emulator of the LANTATIX SG-4 autoguider camera (a device) on a
// pseudo-terminal, so that the library, the program and the driver run without the hardware.
// Usage: mono SG4Emulator.exe N [K]   links COMN in the working directory to the pty, so a program
// in that directory whose port setting is N reaches it (run the program with stubs' ptyshim.so in
// LD_PRELOAD). With K, the XOR byte after the K-th image block it sends (from 0) is lost on the
// line, once. It speaks the protocol as SG4SerialCommunication.cs does; its images are computed
// from the exposure it was told to take.
using System;
using System.Collections.Concurrent;
using System.Diagnostics;
using System.Runtime.InteropServices;
using System.Text;
using System.Threading;

public class SG4Emulator
{
    [DllImport("libc", SetLastError = true)] static extern int posix_openpt(int flags);
    [DllImport("libc")] static extern int grantpt(int fd);
    [DllImport("libc")] static extern int unlockpt(int fd);
    [DllImport("libc")] static extern IntPtr ptsname(int fd);
    [DllImport("libc")] static extern int open(string path, int flags);
    [DllImport("libc")] static extern IntPtr read(int fd, byte[] buf, IntPtr count);
    [DllImport("libc")] static extern IntPtr write(int fd, byte[] buf, IntPtr count);
    [DllImport("libc")] static extern int tcgetattr(int fd, byte[] termios);
    [DllImport("libc")] static extern void cfmakeraw(byte[] termios);
    [DllImport("libc")] static extern int tcsetattr(int fd, int actions, byte[] termios);
    [DllImport("libc")] static extern int ioctl(int fd, ulong request, ref int value);
    [DllImport("libc")] static extern int symlink(string target, string linkPath);
    [DllImport("libc")] static extern int unlink(string path);
    [DllImport("libc")] static extern int fcntl(int fd, int cmd, int arg);
    [DllImport("libc")] static extern int poll(short[] fds, ulong nfds, int timeout);

    const int O_RDWR = 2, O_NOCTTY = 0x100, O_NONBLOCK = 0x800, F_SETFL = 4;
    const ulong FIONREAD = 0x541B;

    // Arguments after the command letter, by letter.
    static readonly string Commands = "E0V0r0q0n0m0z0y0N2M2Z1Y1B1S5T5A0X0x2G3g1P0H0I0";

    static int master, slave;
    static readonly BlockingCollection<byte> input = new BlockingCollection<byte>();
    static int pending = -1;

    // Camera state: what it was told, kept for the next query.
    static ushort version = 0x0107;
    static readonly string serialNumber = "SG4EMU0001";
    static int minMove = 250, maxMove = 5000, xAggressiveness = 191, yAggressiveness = 191;
    static int speed = 4, guidePort;
    static int subX = 4, subY = 4, subSize = 31;
    static double lastSeconds;
    static int loseXor = -1;

    static readonly int[,] Stars = { { 160, 120, 3000 }, { 420, 300, 8000 }, { 520, 90, 1500 }, { 300, 400, 5000 }, { 330, 250, 12000 } };

    static void Main(string[] args)
    {
        string link = "COM" + args[0];
        if (args.Length > 1)
            loseXor = int.Parse(args[1]);
        master = posix_openpt(O_RDWR | O_NOCTTY);
        fcntl(master, F_SETFL, O_NONBLOCK);
        grantpt(master);
        unlockpt(master);
        string slaveName = Marshal.PtrToStringAnsi(ptsname(master));
        // The emulator keeps the slave open itself, so the master does not fail each time the
        // program closes the port, and drops what nobody read through it.
        slave = open(slaveName, O_RDWR | O_NOCTTY);
        byte[] termios = new byte[256];
        tcgetattr(slave, termios);
        cfmakeraw(termios);
        tcsetattr(slave, 0, termios);
        unlink(link);
        symlink(slaveName, link);
        Console.WriteLine("SG-4 stand-in on " + slaveName + " as " + link);

        new Thread(ReadMaster) { IsBackground = true }.Start();
        while (true)
            Command();
    }

    static void ReadMaster()
    {
        byte[] buf = new byte[4096];
        short[] pollfd = { (short)master, 0, 1, 0 };    // fd (int), events POLLIN, revents
        while (true)
        {
            poll(pollfd, 1, 100);
            int n = (int)read(master, buf, (IntPtr)buf.Length);
            if (n <= 0) { Thread.Sleep(10); continue; }
            for (int i = 0; i < n; i++)
                input.Add(buf[i]);
        }
    }

    // The next byte from the program, or -1 after the timeout.
    static int Next(int timeoutMs)
    {
        if (pending >= 0) { int p = pending; pending = -1; return p; }
        byte b;
        return input.TryTake(out b, timeoutMs) ? b : -1;
    }

    // What the program does not take within 2 s is dropped, so a closed port never stalls the
    // camera.
    static void Send(params byte[] data)
    {
        int done = 0;
        Stopwatch idle = Stopwatch.StartNew();
        while (done < data.Length && idle.ElapsedMilliseconds < 2000)
        {
            byte[] rest = new byte[data.Length - done];
            Array.Copy(data, done, rest, 0, rest.Length);
            int n = (int)write(master, rest, (IntPtr)rest.Length);
            if (n > 0) { done += n; idle.Restart(); } else Thread.Sleep(1);
        }
    }

    static void Send(string text)
    {
        Send(Encoding.ASCII.GetBytes(text));
    }

    // Bytes sent but not yet read by the program.
    static int Unread()
    {
        int n = 0;
        ioctl(slave, FIONREAD, ref n);
        return n;
    }

    // The camera drops what it was still sending when a new command arrives.
    static void DropUnread()
    {
        int n = Unread();
        if (n > 0)
            read(slave, new byte[n], (IntPtr)n);
    }

    // A byte that breaks off streaming output is kept as the start of the next command.
    static bool Interrupted(int timeoutMs)
    {
        int b = Next(timeoutMs);
        if (b < 0) return false;
        pending = b;
        return true;
    }

    static void Command()
    {
        int letter = Next(Timeout.Infinite);
        int at = Commands.IndexOf((char)letter);
        if (at < 0 || at % 2 != 0) return;
        DropUnread();

        // Each command is its letter, its arguments and a checksum: the running XOR of each byte's
        // complement, masked to 7 bits. The camera echoes the checksum it computed, and carries out
        // only a command whose checksum matches.
        byte[] cmd = new byte[1 + Commands[at + 1] - '0'];
        cmd[0] = (byte)letter;
        for (int i = 1; i < cmd.Length; i++)
        {
            int b = Next(1000);
            if (b < 0) return;
            cmd[i] = (byte)b;
        }
        int sum = Next(1000);
        if (sum < 0) return;
        byte check = 0;
        foreach (byte b in cmd)
            check = (byte)((check ^ ~b) & 0x7F);
        Send(check);
        if (sum != check) return;
        Execute(cmd);
    }

    static void Execute(byte[] cmd)
    {
        switch ((char)cmd[0])
        {
            case 'E': Send((byte)'O'); break;
            case 'V': Send((byte)(version >> 8), (byte)version); break;
            case 'r': Send(serialNumber); break;
            case 'q': Send(150); break;
            case 'n': Send((byte)(minMove >> 8), (byte)minMove); break;
            case 'm': Send((byte)(maxMove >> 8), (byte)maxMove); break;
            case 'z': Send((byte)xAggressiveness); break;
            case 'y': Send((byte)yAggressiveness); break;
            case 'N': minMove = (cmd[1] << 8) + cmd[2]; Send((byte)'K'); break;
            case 'M': maxMove = (cmd[1] << 8) + cmd[2]; Send((byte)'K'); break;
            case 'Z': xAggressiveness = cmd[1]; Send((byte)'K'); break;
            case 'Y': yAggressiveness = cmd[1]; Send((byte)'K'); break;
            case 'g': guidePort = cmd[1]; break;
            case 'S': subX = (cmd[1] << 8) + cmd[2]; subY = (cmd[3] << 8) + cmd[4]; subSize = cmd[5]; break;
            case 'B': ChangeSpeed(cmd[1] - '0'); break;
            case 'T': Expose((cmd[1] << 16) + (cmd[2] << 8) + cmd[3], cmd[4], cmd[5]); break;
            case 'X': Download(lastMode, lastLight); break;
            case 'x': Download(cmd[1], cmd[2]); break;
            case 'G': Thread.Sleep((cmd[2] << 8) + cmd[3]); Send(cmd[1]); break;
            case 'P': BootLoader(); break;
            case 'H': StandAlone(false); break;
            case 'I': StandAlone(true); break;
        }
    }

    // B: the camera switches speed, sends one byte at the new speed, and keeps it when the PC's
    // "Test" is answered "TestOk" and confirmed with "k".
    static void ChangeSpeed(int newSpeed)
    {
        if (newSpeed < 0 || newSpeed > 6) return;
        Thread.Sleep(50);
        Send(0);
        foreach (char c in "Test")
            if (Next(2000) != c) return;
        Send("TestOk");
        if (Next(2000) == 'k')
            speed = newSpeed;
    }

    static byte lastMode, lastLight;

    // T: status 'E' while exposing (for the exposure's real duration), 'R' reading out, 'D' done.
    // A command from the PC ends the exposure and is then carried out.
    static void Expose(int tenthsOfMs, byte mode, byte light)
    {
        Stopwatch sw = Stopwatch.StartNew();
        lastSeconds = tenthsOfMs / 10000.0;
        lastMode = mode;
        lastLight = light;
        do
        {
            Send((byte)'E');
            if (Interrupted(Math.Max(0, Math.Min(100, (int)(tenthsOfMs / 10 - sw.ElapsedMilliseconds))))) return;
        }
        while (sw.ElapsedMilliseconds < tenthsOfMs / 10);
        Send((byte)'R');
        if (Interrupted(50)) return;
        Send((byte)'D');
    }

    // The sensor as the stand-in computes it, in full-frame pixels: bias, dark current and a fixed
    // pattern, and in a light frame sky and stars, all but the bias growing with exposure time.
    // Light 0 is a dark frame, 1 a light frame, 2 a light frame less its dark frame.
    public static int Pixel(int x, int y, double seconds, int light)
    {
        double dark = 200 + 30 * seconds + ((x * 7 + y * 13) % 16);
        double sky = 100 * seconds;
        for (int s = 0; s < Stars.GetLength(0); s++)
        {
            double dx = x - Stars[s, 0], dy = y - Stars[s, 1];
            sky += Stars[s, 2] * seconds * Math.Exp(-(dx * dx + dy * dy) / 4.5);
        }
        double value = light == 0 ? dark : light == 1 ? dark + sky : sky;
        return (int)Math.Min(65535, value);
    }

    // The image of the given mode: 0 is 640 x 480, 1 the middle 512 x 480, 2 the 2x2 sums as
    // 320 x 240, 0xFF the square subframe set by S.
    static byte[] Image(byte mode, byte light)
    {
        int w = mode == 0 ? 640 : mode == 1 ? 512 : mode == 2 ? 320 : subSize;
        int h = mode == 0 || mode == 1 ? 480 : mode == 2 ? 240 : subSize;
        byte[] image = new byte[w * h * 2];
        for (int y = 0; y < h; y++)
            for (int x = 0; x < w; x++)
            {
                int v;
                if (mode == 2)
                    v = Math.Min(65535, Pixel(2 * x, 2 * y, lastSeconds, light) + Pixel(2 * x + 1, 2 * y, lastSeconds, light)
                        + Pixel(2 * x, 2 * y + 1, lastSeconds, light) + Pixel(2 * x + 1, 2 * y + 1, lastSeconds, light));
                else if (mode == 1)
                    v = Pixel(x + 64, y, lastSeconds, light);
                else if (mode == 0)
                    v = Pixel(x, y, lastSeconds, light);
                else
                    v = Pixel(x + subX, y + subY, lastSeconds, light);
                image[(y * w + x) * 2] = (byte)v;
                image[(y * w + x) * 2 + 1] = (byte)(v >> 8);
            }
        return image;
    }

    // X / x: the image in blocks, each followed by the XOR of its bytes; the PC answers 'K' for
    // the next block, 'R' for the same again, 'S' to stop.
    static void Download(byte mode, byte light)
    {
        byte[] image = Image(mode, light);
        int block = mode == 0 || mode == 1 ? 8192 : mode == 2 ? 2048 : subSize * 2;
        for (int at = 0; at < image.Length;)
        {
            byte[] chunk = new byte[Math.Min(block, image.Length - at) + 1];
            Array.Copy(image, at, chunk, 0, chunk.Length - 1);
            for (int i = 0; i < chunk.Length - 1; i++)
                chunk[chunk.Length - 1] ^= chunk[i];
            if (loseXor-- == 0)
                Array.Resize(ref chunk, chunk.Length - 1);
            Send(chunk);
            int answer = Next(10000);
            if (answer == 'K') at += chunk.Length - 1;
            else if (answer != 'R') return;
        }
    }

    // P: the bootloader, at 9600 baud. It announces itself with '#' until the PC answers; '5' asks
    // for the version, then 'Y' starts the upload and 'N' declines it. Each uploaded block comes as
    // its length (16-bit big-endian), its bytes and their XOR, answered 'K', or 'R' to have it again;
    // length 0 ends it. The firmware then runs the uploaded image, whose first two bytes are its
    // version.
    static void BootLoader()
    {
        int answer;
        do
        {
            Send((byte)'#');
            answer = Next(200);
        }
        while (answer < 0);
        if (answer != '5') return;
        DropUnread();
        Send((byte)(version >> 8), (byte)version);
        if (Next(300000) != 'Y') return;

        var firmware = new System.Collections.Generic.List<byte>();
        while (true)
        {
            int hi = Next(5000), lo = Next(5000);
            if (hi < 0 || lo < 0) return;
            int len = (hi << 8) + lo, xor = 0;
            byte[] block = new byte[len];
            for (int i = 0; i < len; i++)
            {
                int b = Next(5000);
                if (b < 0) return;
                block[i] = (byte)b;
                xor ^= b;
            }
            if (Next(5000) != xor) { Send((byte)'R'); continue; }
            Send((byte)'K');
            if (len == 0) break;
            firmware.AddRange(block);
        }
        if (firmware.Count >= 2)
            version = (ushort)((firmware[0] << 8) + firmware[1]);
    }

    // H / I: stand-alone calibration or autoguiding, reported as text lines until a new command.
    // Lines that nobody reads are not piled up.
    static void StandAlone(bool guide)
    {
        string[] calibration = { "Calibrating...", "Guide star found at 330,250", "North: moved 14.2 pixels",
            "South: moved 14.0 pixels", "East: moved 13.8 pixels", "West: moved 13.9 pixels", "Calibration complete" };
        for (int i = 0; guide || i < calibration.Length; i++)
        {
            string line = guide
                ? String.Format("Guiding: error X {0:+0.00;-0.00} Y {1:+0.00;-0.00}", 0.3 * Math.Sin(i * 0.7), 0.3 * Math.Cos(i * 0.5))
                : calibration[i];
            if (Unread() < 512)
                Send(line + "\r\n");
            if (Interrupted(500)) return;
        }
    }
}
