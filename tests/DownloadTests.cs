using System.IO;
using System.Linq;
using WindowsApplication1;
using Xunit;

public class DownloadTests
{
    static bool Holds(string file, string served)
    {
        return File.Exists(file) && File.ReadAllBytes(file).SequenceEqual(File.ReadAllBytes(App.Sites + served));
    }

    [Fact]
    public void DownloadKeepsThePlayingVideoAndItsThumbnailAndListsThemUnderDownloadedVideos()
    {
        Form1 form = App.StartOnline();
        App.ClickChannel(form, "Google Video");
        App.WaitFor(() => !App.Busy(form) && App.Titles(form)[0] == "Ocean Waves at Dawn");
        Form2 player = App.Play(form, 0);
        App.Click(player, "toolStripButton3");
        App.WaitFor(() => Holds(App.Data + "cache/videos/Ocean Waves at Dawn.flv", "/video.google.com/videodownload.flv")
            && Holds(App.Data + "cache/images/Ocean Waves at Dawn.jpg", "/video.google.com/thumbnail.png"));
        App.WaitFor(() => !App.OpenForms().Any(f => f is DownloadProgress));

        App.Click(form, "toolStripDropDownButton2");
        App.WaitFor(() => !App.Busy(form) && App.Titles(form).SequenceEqual(new[] { "Ocean Waves at Dawn" }));
        exListBoxItem item = App.Items(form)[0];
        Assert.Equal(95, item.Length);
        Assert.Equal(32, item.ItemImage.Width);
        Assert.Equal("\\Altalio\\cache\\videos\\Ocean Waves at Dawn.flv", item.PlayerURL);
        Assert.Same(player, App.Play(form, 0));
        App.Close(form);
    }

    [Fact]
    public void DownloadFilePicksTheCacheFolderByExtensionAndRefusesANameThatClimbsOut()
    {
        Form1 form = App.StartOnline();
        App.Play(form, 0);
        string url = "http://video.google.com/thumbnail.png";
        App.Ui(form, delegate
        {
            form.downloadFile(url, "a.jpg");
            form.downloadFile(url, "b.jpg.flv");
            form.downloadFile(url, "..\\..\\c.jpg");
        });
        App.WaitFor(() => Holds(App.Data + "cache/images/a.jpg", "/video.google.com/thumbnail.png")
            && Holds(App.Data + "cache/videos/b.jpg.flv", "/video.google.com/thumbnail.png"));
        App.WaitFor(() => !App.OpenForms().Any(f => f is DownloadProgress));
        Assert.False(File.Exists(App.Data + "c.jpg"));
        App.Close(form);
    }
}
