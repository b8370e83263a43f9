using System.Drawing;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using System.Xml.Linq;
using WindowsApplication1;
using Xunit;

public class ContextMenuTests
{
    /// <summary>A right-click on a row, which exListBox1_MouseUp records for the menu's actions.</summary>
    static void RightClick(Form1 form, int row)
    {
        // The mouse handler is called directly on the UI thread, with a point 5 pixels inside the
        // row's rectangle, because GetItemRectangle and the handler both touch the list.
        App.Ui(form, delegate
        {
            Rectangle bounds = form.exListBox1.GetItemRectangle(row);
            App.Call(form, "exListBox1_MouseUp", form.exListBox1, new MouseEventArgs(MouseButtons.Right, 1, bounds.X + 5, bounds.Y + 5, 0));
        });
    }

    [Fact]
    public void MoveUpAndMoveDownSwapTheRowWithItsNeighbourButNotPastTheEnds()
    {
        Form1 form = App.StartOnline();
        ContextMenuStrip menu = App.Get<ContextMenuStrip>(form, "contextMenuStrip1");
        // The menu has to be the list's ContextMenuStrip for a real right-click on the list to
        // open it.
        Assert.Same(menu, form.exListBox1.ContextMenuStrip);
        Assert.Equal(new[] { "Move up", "Move down", "Delete", "Save to favorites", "New playlist...", "E-mail this video", "Open in new window" },
            App.Ui(form, () => menu.Items.Cast<ToolStripItem>().Select(i => i.Text).ToArray()));

        // The start order is Paper Plane Record, Bread Baking Basics, Hot Air Balloons, so moving
        // row 1 up swaps the first two.
        RightClick(form, 1);
        App.Click(form, "moveUpToolStripMenuItem1");
        Assert.Equal(new[] { "Bread Baking Basics", "Paper Plane Record", "Hot Air Balloons" }, App.Titles(form));
        // Moving the first row up and the last row down must both leave the order unchanged, which
        // the next assertion checks.
        RightClick(form, 0);
        App.Click(form, "moveUpToolStripMenuItem1");
        RightClick(form, 2);
        App.Click(form, "moveDownToolStripMenuItem1");
        Assert.Equal(new[] { "Bread Baking Basics", "Paper Plane Record", "Hot Air Balloons" }, App.Titles(form));
        // Moving row 0 down swaps it back and restores the start order.
        RightClick(form, 0);
        App.Click(form, "moveDownToolStripMenuItem1");
        Assert.Equal(new[] { "Paper Plane Record", "Bread Baking Basics", "Hot Air Balloons" }, App.Titles(form));
        App.Close(form);
    }

    [Fact]
    public void DeleteRemovesTheRowEvenWhileItPlays()
    {
        Form1 form = App.StartOnline();
        // Row 1 is playing when it is deleted, and the list must lose only that row.
        App.Play(form, 1);
        RightClick(form, 1);
        App.Click(form, "deleteToolStripMenuItem1");
        Assert.Equal(new[] { "Paper Plane Record", "Hot Air Balloons" }, App.Titles(form));
        App.Close(form);
    }

    [Fact]
    public void SaveToFavoritesAppendsTheSelectedVideoToFavorites()
    {
        Form1 form = App.StartOnline();
        App.Play(form, 2);
        // The count is taken first because favorites.rss may already hold items. The path is
        // relative to the working directory that App sets to the test folder.
        int before = XDocument.Load("favorites.rss").Descendants("item").Count();
        // There is no right-click here, because the saved video is the one playing: Hot Air
        // Balloons, from row 2.
        App.Click(form, "saveToFavoritesToolStripMenuItem");
        XElement saved = XDocument.Load("favorites.rss").Descendants("item").Last();
        Assert.Equal(before + 1, XDocument.Load("favorites.rss").Descendants("item").Count());
        Assert.Equal("Hot Air Balloons", saved.Element("title").Value);
        // An "&" in an XML attribute is stored escaped, and XDocument returns it as a plain "&".
        Assert.Equal("http://www.youtube.com/v/yt103&autoplay=1", saved.Element("enclosure").Attribute("url").Value);
        Assert.Equal("http://img.youtube.com/thumb.png?v=yt103", saved.Element(XName.Get("thumbnail", "http://search.yahoo.com/mrss")).Attribute("url").Value);
        App.Close(form);
    }

    [Fact]
    public void NewPlaylistIsListedInTheChannelsMenuAfterARestartAndLoads()
    {
        Form1 form = App.StartOnline();
        App.Click(form, "newPlaylistToolStripMenuItem1");
        addPlaylist dialog = null;
        // The dialog opens on the UI thread, so the test polls OpenForms until it appears.
        App.WaitFor(() => (dialog = App.OpenForms().OfType<addPlaylist>().FirstOrDefault()) != null);
        App.Ui(dialog, delegate
        {
            dialog.textBox1.Text = "Road Trip";
            App.Get<Button>(dialog, "button1").PerformClick();
        });
        XElement playlist = XDocument.Load(App.Data + "playlists_v2.xml").Descendants("playlist").Single();
        Assert.Equal("Road Trip", playlist.Attribute("id").Value);
        Assert.Equal("Road Trip.rss", playlist.Attribute("src").Value);
        Assert.Empty(XDocument.Load(App.Data + "Road Trip.rss").Descendants("item"));
        App.Close(form);

        // Adds one item with a local thumbnail to the new feed, then restarts without clearing the
        // data folder so that the channels menu is built from playlists_v2.xml.
        File.WriteAllText(App.Data + "Road Trip.rss", File.ReadAllText(App.Data + "Road Trip.rss").Replace("</channel>", App.LocalItem("Roadside Diner", 45) + "</channel>"));
        form = App.Start(fresh: false);
        App.WaitFor(() => !App.Busy(form));
        App.ClickChannel(form, "Road Trip");
        // Waiting until the loaders are idle and the list holds only the playlist's item shows
        // that the channel came from Road Trip.rss and not from the start feed.
        App.WaitFor(() => !App.Busy(form) && App.Titles(form).SequenceEqual(new[] { "Roadside Diner" }));
        App.Close(form);
    }

    [Fact]
    public void EmailStartsAMailtoHoldingTheSelectedVideosAddress()
    {
        Form1 form = App.StartOnline();
        App.Play(form, 1);
        // App's xdg-open script appends its arguments to this log. Deleting the log first means
        // its reappearance marks the call that this click makes.
        File.Delete(App.XdgLog);
        App.Click(form, "emailToolStripMenuItem");
        App.WaitFor(() => File.Exists(App.XdgLog));
        // The mail body is the playing video's player address followed by two encoded line breaks
        // (%0A%0A).
        Assert.StartsWith("mailto:?subject=Check out this video&body=http://www.youtube.com/v/yt102&autoplay=1%0A%0A", File.ReadAllText(App.XdgLog));
        App.Close(form);
    }

    [Fact]
    public void OpenInNewWindowShowsTheSelectedVideoInASecondPlayerWindow()
    {
        Form1 form = App.StartOnline();
        Form2 player = App.Play(form, 0);
        // BeginInvoke is needed because the click shows a modal message box, which would hold
        // Invoke until it closed. CloseMessageBox then closes that box from the test thread.
        form.BeginInvoke((MethodInvoker)App.Get<ToolStripItem>(form, "openInNewWindowToolStripMenuItem").PerformClick);
        Assert.Contains("Player stopped", App.CloseMessageBox());
        Form2 second = null;
        // The second player is the open Form2 that is not the first, found once its Flash control
        // holds row 0's address.
        App.WaitFor(() => (second = App.OpenForms().OfType<Form2>().FirstOrDefault(f => f != player)) != null
            && App.Ui(second, () => second.axShockwaveFlash1.Movie) == "http://www.youtube.com/v/yt101&autoplay=1");
        Assert.Equal("Altalio: Paper Plane Record", App.Ui(second, () => second.Text));
        App.Close(form);
    }
}
