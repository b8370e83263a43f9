/*
 * Tests start-up. A first start creates the data folders, writes a GUID to config.xml, lists
 * library.rss in playlists.xml, writes an empty library titled "Library" and extracts the bundled
 * files next to the program. A second start keeps the GUID, and an offline start shows a warning
 * and lists only the library.
 */
using System;
using System.IO;
using System.Linq;
using System.Xml.Linq;
using WindowsApplication1;
using Xunit;

public class StartTests
{
    static readonly string[] Extracted = { "AltalioVideoPlayer.swf", "ClearOverPlaySeekMute.swf", "menu_new.xml", "ffmpeg.exe", "pthreadGC2.dll" };

    [Fact]
    public void FirstStartCreatesTheDataFolderAndASecondKeepsTheGuid()
    {
        // Deleting the extracted files first means the start must write them again.
        foreach (string file in Extracted) File.Delete(Path.Combine(App.Folder, file));
        Form1 form = App.StartOnline();
        Guid guid = form.AltalioGuid;
        App.Close(form);

        Assert.NotEqual(Guid.Empty, guid);
        foreach (string folder in new[] { "cache/videos", "cache/images", "converted media" })
            Assert.True(Directory.Exists(App.Data + folder), folder);
        Assert.Equal(guid.ToString(), XDocument.Load(App.Data + "config.xml").Root.Value);
        Assert.Equal("library.rss", XDocument.Load(App.Data + "playlists.xml").Descendants("feed").Single().Attribute("src").Value);
        Assert.Equal("Library", XDocument.Load(App.Data + "library.rss").Descendants("title").Single().Value);
        foreach (string file in Extracted) Assert.True(File.Exists(Path.Combine(App.Folder, file)), file);
        // The extracted ffmpeg.exe must be exactly as long as the embedded resource.
        Assert.Equal(File.ReadAllBytes(Path.Combine(App.Folder, "ffmpeg.exe")).Length,
            typeof(Form1).Assembly.GetManifestResourceStream("WindowsApplication1.ffmpeg.exe").Length);

        form = App.Start(fresh: false);
        Assert.Equal(guid, form.AltalioGuid);
        App.Close(form);
    }

    [Fact]
    public void OfflineStartSaysSoAndListsTheLibrary()
    {
        App.WriteLibrary("Offline Clip", 75);
        string message = null;
        // The warning appears while starting, so it is closed from the whileStarting callback
        // before Start returns.
        Form1 form = App.Start(fresh: false, online: false, whileStarting: () => message = App.CloseMessageBox());
        Assert.Contains("You are not connected to the Internet", message);
        App.WaitFor(() => App.Titles(form).SequenceEqual(new[] { "Offline Clip" }));
        // Offline, the channels menu stays empty.
        Assert.Empty(form.toolStripDropDownButton1.DropDownItems);
        App.Close(form);
    }
}
