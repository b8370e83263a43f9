/*
 * Tests the main window: the channel menu, the start feed, how each provider's feed is parsed,
 * search by Enter while the portal is down, feed failures, an empty search, the local library and
 * its path check, and the sort and autoplay options. Form state is read through App.Ui so it is
 * touched on the form's thread, and Status reads the status bar that way. Tests that move or
 * rewrite fixture files put them back in finally blocks or rewrite only the data folder.
 */
using System.IO;
using System.Linq;
using System.Windows.Forms;
using WindowsApplication1;
using Xunit;

public class MainWindowTests
{
    static string Status(Form1 form)
    {
        return App.Ui(form, () => form.toolStripStatusLabel1.Text);
    }

    [Fact]
    public void OnlineStartFillsTheChannelsMenuAndListsTheStartFeed()
    {
        Form1 form = App.StartOnline();
        // The channels appear in this order on the menu.
        Assert.Equal(new[] { "YouTube", "Google Video", "iFilm", "Metacafe", "Daily Motion", "Grouper.com" },
            App.Ui(form, () => form.toolStripDropDownButton1.DropDownItems.Cast<ToolStripItem>().Select(i => i.Text).ToArray()));
        exListBoxItem[] items = App.Items(form);
        Assert.Equal(new[] { "Paper Plane Record", "Bread Baking Basics", "Hot Air Balloons" }, items.Select(i => i.Title));
        // The start feed keeps its own order, unsorted, and each length comes from its feed entry.
        Assert.Equal(new[] { 185, 62, 340 }, items.Select(i => i.Length));
        Assert.All(items, i => Assert.Equal(32, i.ItemImage.Width));
        Assert.Equal("3 videos", Status(form));
        App.Close(form);
    }

    [Theory]
    [InlineData("Google Video", "Ocean Waves at Dawn", 95, 130, "http://video.google.com/googleplayer.swf?docId=1001&autoPlay=true", "http://video.google.com/videodownload.flv?docid=1001")]
    [InlineData("iFilm", "Street Juggler", 0, 0, "http://www.ifilm.com/flash/product/efp/player.swf?flvbaseclip=2001&rnd=0", "")]
    [InlineData("Metacafe", "Kite Surfing", 42, 77, "http://www.metacafe.com/fplayer/3001/player.swf", "http://www.metacafe.com/clip.flv?id=3001")]
    [InlineData("Daily Motion", "Mountain Bike Jump", 61, 0, "http://www.dailymotion.com/swf/4001", "http://www.dailymotion.com/clip.flv?id=4001")]
    [InlineData("YouTube", "Paper Plane Record", 185, 62, "http://www.youtube.com/v/yt101&autoplay=1", "")]
    [InlineData("Grouper.com", "Skate Park Session", 95, 800, "http://www.grouper.com/mtg/player.swf?id=5001&ap~1", "")]
    public void AChannelListsItsFeedParsedByTheFeedFormat(string provider, string title, int length, int secondLength, string player, string flv)
    {
        Form1 form = App.StartOnline();
        App.ClickChannel(form, provider);
        App.WaitFor(() => !App.Busy(form) && App.Titles(form)[0] == title);
        exListBoxItem[] items = App.Items(form);
        // The YouTube feed has three items, and every other feed has two.
        Assert.Equal(2, items.Length - (provider == "YouTube" ? 1 : 0));
        Assert.Equal(new[] { length, secondLength }, items.Take(2).Select(i => i.Length));
        Assert.Equal(player, items[0].PlayerURL);
        Assert.Equal(flv, items[0].Mp4URL);
        Assert.NotNull(items[0].ItemImage);
        if (provider == "iFilm")
        {
            // The expected address keeps the literal "&amp;" from the feed.
            Assert.Equal("http://img.ifilm.com/thumb.png?id=2001&amp;width=168", items[0].ThumbnailURL);
        }
        App.Close(form);
    }

    [Fact]
    public void EnterSearchesEvenWhenThePortalFailsAndTheResultsOfEverySearchFeedReplaceTheList()
    {
        Form1 form = App.StartOnline();
        string portal = App.Sites + "/videoportal.example/search.aspx";
        // Moving the portal page aside makes its request fail. The search must still gather
        // results from the other feeds.
        File.Move(portal, portal + ".off");
        try
        {
            ToolStripTextBox box = App.Get<ToolStripTextBox>(form, "toolStripTextBox1");
            App.Ui(form, delegate
            {
                form.Activate();
                box.Focus();
            });
            // The test waits until the box reports focus before typing and sending Enter.
            App.WaitFor(() => App.Ui(form, () => box.Focused));
            App.Ui(form, () => box.Text += "cats");
            // '\r' is the character an Enter key press delivers. The private handler is called
            // directly.
            App.Ui(form, () => App.Call(form, "Form1_KeyPress", form, new KeyPressEventArgs('\r')));
            App.WaitFor(() => !App.Busy(form) && App.Titles(form).Length == 7);
            // Results are sorted before comparing because the search feeds may finish in any
            // order.
            Assert.Equal(new[] { "Cat Agility Show", "Cat Meets Cucumber", "Cat Plays Piano", "Cats Chasing Laser", "Cats in Boxes", "Ocean Waves at Dawn", "Sleepy Kittens" },
                App.Titles(form).OrderBy(t => t));
            Assert.Equal("7 videos", Status(form));
        }
        finally
        {
            File.Move(portal + ".off", portal);
        }
        App.Close(form);
    }

    [Fact]
    public void AFeedThatFailsSaysSoAndKeepsTheListAndAnEmptySearchFeedKeepsWhatOthersCollected()
    {
        Form1 form = App.StartOnline();
        // A missing iFilm feed answers 404. The message is shown and the three start items stay
        // listed.
        videoRSS feed = App.Ui(form, () => new videoRSS("http://www.ifilm.com/rss/missing.xml", false));
        Assert.Contains("(404) Not Found", App.CloseMessageBox());
        App.WaitFor(() => !App.Ui(form, feed.isBusy));
        Assert.Equal(3, App.Titles(form).Length);

        File.WriteAllText(App.Data + "empty.rss", "<rss version='2.0'><channel><title>Empty</title></channel></rss>");
        exListBoxItem collected = App.Items(form)[0];
        feed = App.Ui(form, delegate
        {
            // One item is added directly, as if another feed had collected it. The empty search
            // feed then leaves 3 + 1 = 4 titles instead of clearing them.
            form.videos.Add(collected);
            return new videoRSS(App.Data + "empty.rss", true);
        });
        App.WaitFor(() => !App.Ui(form, feed.isBusy));
        Assert.Equal(4, App.Titles(form).Length);
        App.Close(form);
    }

    [Fact]
    public void AnEmptySearchSaysSoAndKeepsTheList()
    {
        Form1 form = App.StartOnline();
        App.Ui(form, () => App.Get<ToolStripTextBox>(form, "toolStripTextBox1").Text = "");
        // BeginInvoke returns at once, so this thread is free to close the message box the empty
        // query raises.
        form.BeginInvoke((MethodInvoker)App.Get<ToolStripItem>(form, "toolStripButton1").PerformClick);
        Assert.Contains("Video search query was empty", App.CloseMessageBox());
        Assert.Equal(3, App.Titles(form).Length);
        App.Close(form);
    }

    [Fact]
    public void DownloadedVideosListsTheLibraryWithLocalThumbnails()
    {
        App.WriteLibrary("Local Clip", 75);
        // fresh: false keeps the data folder holding the library just written.
        Form1 form = App.Start(fresh: false);
        App.WaitFor(() => !App.Busy(form));
        App.Click(form, "toolStripDropDownButton2");
        App.WaitFor(() => !App.Busy(form) && App.Titles(form).SequenceEqual(new[] { "Local Clip" }));
        exListBoxItem item = App.Items(form)[0];
        Assert.Equal(75, item.Length);
        Assert.Equal(32, item.ItemImage.Width);
        Assert.Equal("\\Altalio\\cache\\videos\\local.flv", item.PlayerURL);
        App.Close(form);
    }

    [Fact]
    public void ALocalThumbnailNameOutsideTheDataFolderIsRefused()
    {
        App.WriteLibrary("Escaping Clip", 75);
        // The thumbnail name is rewritten to climb out with "..\\tmp", and a real image is placed
        // at /tmp/local.png, so the name points at a file that exists and is still refused.
        System.IO.File.WriteAllText(App.Data + "library.rss", System.IO.File.ReadAllText(App.Data + "library.rss").Replace("cache\\images\\local.png", "..\\tmp\\local.png"));
        System.IO.File.Copy(App.Data + "cache/images/local.png", "/tmp/local.png", true);
        Form1 form = App.Start(fresh: false);
        App.WaitFor(() => !App.Busy(form));
        App.Click(form, "toolStripDropDownButton2");
        Assert.Contains("Thumbnail not found", App.CloseMessageBox());
        App.WaitFor(() => !App.Busy(form));
        Assert.Empty(App.Titles(form));
        App.Close(form);
    }

    [Fact]
    public void OptionsSortTheListAndMoveTheAutoplayTick()
    {
        Form1 form = App.StartOnline();
        App.Click(form, "titleToolStripMenuItem");
        Assert.Equal(new[] { "Bread Baking Basics", "Hot Air Balloons", "Paper Plane Record" }, App.Titles(form));
        App.Click(form, "lengthToolStripMenuItem");
        // Sorting by length is ascending: 62, 185, 340.
        Assert.Equal(new[] { 62, 185, 340 }, App.Items(form).Select(i => i.Length));

        ToolStripMenuItem on = App.Get<ToolStripMenuItem>(form, "onToolStripMenuItem1");
        ToolStripMenuItem off = App.Get<ToolStripMenuItem>(form, "offToolStripMenuItem1");
        App.Click(form, "offToolStripMenuItem1");
        Assert.False(form.playall);
        // The autoplay tick is shown as the menu item's Image, not its Checked state. Only the
        // chosen item has one.
        Assert.True(App.Ui(form, () => off.Image != null && on.Image == null));
        App.Click(form, "onToolStripMenuItem1");
        Assert.True(form.playall);
        Assert.True(App.Ui(form, () => on.Image != null && off.Image == null));
        App.Close(form);
    }
}
