/*
 * Tests downloading a video and its thumbnail into the cache folders. The files are fetched from
 * the local sites tree under App.Sites. Holds compares a local file byte for byte with the served
 * file and counts an IOException as not finished yet, so each test can poll until every file
 * matches and the DownloadProgress windows are gone. The tests then check the Downloaded Videos
 * listing, the folder chosen by extension, refusal of a name holding "..", a failed download and
 * an 8 MiB transfer.
 */
using System;
using System.IO;
using System.Linq;
using WindowsApplication1;
using Xunit;

public class DownloadTests
{
    static bool Holds(string file, string served)
    {
        try
        {
            // File.Exists comes first, so a file not yet created gives false without reaching
            // ReadAllBytes.
            return File.Exists(file) && File.ReadAllBytes(file).SequenceEqual(File.ReadAllBytes(App.Sites + served));
        }
        catch (IOException)
        {
            // The downloader still holds the file open.
            return false;
        }
    }

    [Fact]
    public void DownloadKeepsThePlayingVideoAndItsThumbnailAndListsThemUnderDownloadedVideos()
    {
        Form1 form = App.StartOnline();
        App.ClickChannel(form, "Google Video");
        App.WaitFor(() => !App.Busy(form) && App.Titles(form)[0] == "Ocean Waves at Dawn");
        Form2 player = App.Play(form, 0);
        // A larger file of the same name is replaced, not written over.
        File.WriteAllBytes(App.Data + "cache/videos/Ocean Waves at Dawn.flv", new byte[10000]);
        App.Click(player, "toolStripButton3");
        // Both files must equal the served bytes, so none of the 10000 zero bytes may be left past
        // the end of the served video.
        App.WaitFor(() => Holds(App.Data + "cache/videos/Ocean Waves at Dawn.flv", "/video.google.com/videodownload.flv")
            && Holds(App.Data + "cache/images/Ocean Waves at Dawn.jpg", "/video.google.com/thumbnail.png"));
        App.WaitFor(() => !App.OpenForms().Any(f => f is DownloadProgress));

        App.Click(form, "toolStripDropDownButton2");
        App.WaitFor(() => !App.Busy(form) && App.Titles(form).SequenceEqual(new[] { "Ocean Waves at Dawn" }));
        exListBoxItem item = App.Items(form)[0];
        // 95 is the length the Google Video feed gives this clip, kept in the library entry.
        Assert.Equal(95, item.Length);
        Assert.Equal(32, item.ItemImage.Width);
        // The library entry plays from the local cache path, written with backslashes.
        Assert.Equal("\\Altalio\\cache\\videos\\Ocean Waves at Dawn.flv", item.PlayerURL);
        // Playing the downloaded entry reuses the player window that is still open.
        Assert.Same(player, App.Play(form, 0));
        App.Close(form);
    }

    [Fact]
    public void DownloadFilePicksTheCacheFolderByExtensionRefusesANameThatClimbsOutAndKeepsAFailedOnesWindow()
    {
        Form1 form = App.StartOnline();
        App.Play(form, 0);
        string url = "http://video.google.com/thumbnail.png";
        App.Ui(form, delegate
        {
            // "a.jpg" should land in cache/images and "b.jpg.flv" in cache/videos, since only the
            // last extension decides. "..\\..\\c.jpg" must not be written above the data folder.
            form.downloadFile(url, "a.jpg");
            form.downloadFile(url, "b.jpg.flv");
            form.downloadFile(url, "..\\..\\c.jpg");
        });
        App.WaitFor(() => Holds(App.Data + "cache/images/a.jpg", "/video.google.com/thumbnail.png")
            && Holds(App.Data + "cache/videos/b.jpg.flv", "/video.google.com/thumbnail.png"));
        App.WaitFor(() => !App.OpenForms().Any(f => f is DownloadProgress));
        Assert.False(File.Exists(App.Data + "c.jpg"));

        // A failed download says so and keeps its window open.
        App.Ui(form, () => form.downloadFile("http://video.google.com/missing.flv", "d.flv"));
        Assert.Contains("(404) Not Found", App.CloseMessageBox());
        // The pause gives a wrongly closing window time to go before the count is checked. The
        // earlier windows have all closed, so exactly one should remain.
        System.Threading.Thread.Sleep(1000);
        Assert.Single(App.OpenForms(), f => f is DownloadProgress);
        App.Close(form);
    }

    [Fact]
    public void ADownloadOfSeveralMegabytesCompletesAndTheProgramGoesOn()
    {
        // 8 << 20 is 8,388,608 bytes. The fixed seed gives the same content on every run.
        byte[] video = new byte[8 << 20];
        new Random(1).NextBytes(video);
        File.WriteAllBytes(App.Sites + "/video.google.com/large.flv", video);
        try
        {
            Form1 form = App.StartOnline();
            Form2 player = App.Play(form, 0);
            App.Ui(player, () => form.downloadFile("http://video.google.com/large.flv", "Large.flv"));
            // The wait gets a longer limit of 120 for the large transfer.
            App.WaitFor(() => !App.OpenForms().Any(f => f is DownloadProgress), 120);
            Assert.True(Holds(App.Data + "cache/videos/Large.flv", "/video.google.com/large.flv"));
            Assert.Contains(form, App.OpenForms());
            App.Close(form);
        }
        finally
        {
            // The large file is removed even when an assertion fails, so other tests see the usual
            // sites tree.
            File.Delete(App.Sites + "/video.google.com/large.flv");
        }
    }
}
