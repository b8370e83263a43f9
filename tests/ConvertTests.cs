/*
 * Tests the program's .flv to .mp4 conversion end to end with the real ffmpeg and ffprobe
 * executables. Run starts a process and returns its trimmed standard output. MakeVideo uses Run to
 * write a test-pattern clip into the cache, and Window finds the open ConvertProgress form, or
 * null once none is open. Each test starts a conversion, waits for the progress window to close
 * and checks the output file. The last test finds the running ffmpeg through /proc, so it needs
 * Linux.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using WindowsApplication1;
using Xunit;

public class ConvertTests
{
    static string Run(string program, string arguments)
    {
        // Standard output can only be redirected when UseShellExecute is false.
        Process process = Process.Start(new ProcessStartInfo(program, arguments) { UseShellExecute = false, RedirectStandardOutput = true });
        // Reading to the end before WaitForExit keeps a full output pipe from blocking the child
        // while this thread waits for it.
        string output = process.StandardOutput.ReadToEnd();
        process.WaitForExit();
        // Trim drops ffprobe's trailing newline, so a lone video stream compares equal to "video".
        return output.Trim();
    }

    static void MakeVideo(string file, int seconds)
    {
        // Builds a 640x480, 25 fps lavfi test pattern lasting the given seconds and encodes it as
        // flv1. The quotes keep names with spaces, such as "Bread Baking Basics.flv", as one
        // argument.
        Run("ffmpeg", "-loglevel error -y -f lavfi -i testsrc=duration=" + seconds + ":size=640x480:rate=25 -c:v flv1 \"" + file + "\"");
    }

    static ConvertProgress Window()
    {
        return App.OpenForms().OfType<ConvertProgress>().FirstOrDefault();
    }

    [Fact]
    public void ConvertTurnsThePlayingVideosDownloadIntoAnMp4()
    {
        Form1 form = App.StartOnline();
        Form2 player = App.Play(form, 1);
        MakeVideo(App.Data + "cache/videos/Bread Baking Basics.flv", 1);
        // A stale file already sits at the target, so the ffprobe check below only passes if the
        // conversion replaces it.
        File.WriteAllText(App.Data + "converted media/Bread Baking Basics.mp4", "an earlier conversion's leftover");
        App.Click(player, "toolStripButton4");
        Assert.Equal(".mp4 conversion: Bread Baking Basics", Window().Text);
        App.WaitFor(() => Window() == null);
        Assert.Equal("video", Run("ffprobe", "-v error -select_streams v -show_entries stream=codec_type -of csv=p=0 \"" + App.Data + "converted media/Bread Baking Basics.mp4\""));
        App.Close(form);
    }

    [Fact]
    public void TheNamesAreTheTextBetweenTheLastBackslashAndTheLastDot()
    {
        Form1 form = App.StartOnline();
        // The name is cut between the last backslash and the last dot, so the inner dot and space
        // of "my.clip v1" stay.
        converter named = App.Ui(form, () => new converter("\\Altalio\\cache\\videos\\my.clip v1.flv", ".mp4"));
        Assert.Equal("my.clip v1", named.generateOriginalFileName());
        Assert.Equal("my.clip v1", named.generateTargetFileName());
        // There is no such file, so ffmpeg fails: that is said, and the window closes.
        Assert.Contains("The conversion failed", App.CloseMessageBox());
        App.WaitFor(() => Window() == null);
        Assert.Throws<ArgumentOutOfRangeException>(() => new converter("\\Altalio\\cache\\videos\\clip", ".mp4"));
        App.Close(form);
    }

    [Fact]
    public void TheWindowsLinkOpensConvertedMediaAndClosingTheWindowEndsFfmpegAndDropsItsOutput()
    {
        Form1 form = App.StartOnline();
        MakeVideo(App.Data + "cache/videos/long.flv", 120);
        App.Ui(form, () => form.convertFile("\\Altalio\\cache\\videos\\long.flv", ".mp4"));
        string ffmpeg = null;
        // Process ids are the all-digit folders of /proc. Their cmdline holds NUL-separated
        // arguments, and the input path shows with forward slashes. The match is kept for the
        // later exit check.
        App.WaitFor(() => (ffmpeg = Directory.GetDirectories("/proc").FirstOrDefault(p => Path.GetFileName(p).All(char.IsDigit)
            && SafeRead(p + "/cmdline").StartsWith("ffmpeg\0-y\0-i\0/Altalio/cache/videos/long.flv"))) != null);

        // Deleting the log first lets the wait below see only what this click writes.
        File.Delete(App.XdgLog);
        ConvertProgress window = Window();
        App.Ui(window, () => App.Call(window, "linkLabel1_LinkClicked", window, null));
        App.WaitFor(() => File.Exists(App.XdgLog));
        Assert.Equal("/Altalio/converted media", File.ReadAllText(App.XdgLog).Trim());

        App.Ui(window, window.Close);
        // Once ffmpeg exits, its /proc entry is gone and SafeRead returns "", which no longer
        // starts with "ffmpeg".
        App.WaitFor(() => !SafeRead(ffmpeg + "/cmdline").StartsWith("ffmpeg"), 3);
        // The output that the cancel cut short is not left as the converted video.
        App.WaitFor(() => !File.Exists(App.Data + "converted media/long.mp4"));
        App.Close(form);
    }

    /// <summary>
    /// Returns "" when reading fails with an IOException, which includes a missing file or folder,
    /// such as a /proc entry whose process has just ended.
    /// </summary>
    static string SafeRead(string file)
    {
        try
        {
            return File.ReadAllText(file);
        }
        catch (IOException)
        {
            return "";
        }
    }
}
