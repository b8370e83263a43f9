// Stand-in for the Windows ffmpeg.exe that the program embeds and the converter runs: it hands its
// arguments (ffmpeg's own, with backslashes in paths turned to slashes) to Debian's ffmpeg by
// replacing this process with it, so the converter waits for ffmpeg, gets its exit code, and ends
// ffmpeg itself when it kills this process.
using System;
using System.Runtime.InteropServices;

class ffmpeg
{
    [DllImport("libc", SetLastError = true)]
    private static extern int execv(string path, string[] argv);

    static int Main(string[] args)
    {
        string[] argv = new string[args.Length + 2];
        argv[0] = "ffmpeg";
        for (int i = 0; i < args.Length; i++)
        {
            argv[i + 1] = args[i].Replace('\\', '/');
        }
        execv("/usr/bin/ffmpeg", argv);
        Console.Error.WriteLine("ffmpeg: /usr/bin/ffmpeg could not be started (error " + Marshal.GetLastWin32Error() + ")");
        return 127;
    }
}
