using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using WindowsApplication1;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Runs the main window as Program.Main does, on a UI thread of its own, against the sites
/// stand-in; the test thread acts on it through Invoke, as a user's clicks would.
/// </summary>
static class App
{
    public const string Data = "/Altalio/";
    public static readonly string Folder = AppDomain.CurrentDomain.BaseDirectory;
    public static readonly string Sites = Path.Combine(Folder, "files");
    public static readonly string XdgLog = Path.Combine(Path.GetTempPath(), "xdg-open.log");
    static readonly IWebProxy proxy;

    static App()
    {
        TcpListener probe = new TcpListener(IPAddress.Loopback, 0);
        probe.Start();
        int port = ((IPEndPoint)probe.LocalEndpoint).Port;
        probe.Stop();
        SitesServer.Start(port, Sites);
        proxy = WebRequest.DefaultWebProxy = new WebProxy("127.0.0.1", port);
        // xdg-open is replaced by a script that records what it was asked to open.
        string bin = Path.Combine(Path.GetTempPath(), "xdg-bin");
        Directory.CreateDirectory(bin);
        File.WriteAllText(bin + "/xdg-open", "#!/bin/sh\necho \"$@\" >> '" + XdgLog + "'\n");
        Process.Start("chmod", "+x " + bin + "/xdg-open").WaitForExit();
        Environment.SetEnvironmentVariable("PATH", bin + ":" + Environment.GetEnvironmentVariable("PATH"));
        Environment.CurrentDirectory = Folder;
    }

    /// <summary>
    /// Mono posts every BackgroundWorker completion to the first thread that ran a message loop,
    /// so all main windows run on one UI thread that lives as long as the tests.
    /// </summary>
    static Control UiThread()
    {
        if (ui == null)
        {
            ManualResetEvent ready = new ManualResetEvent(false);
            Thread thread = new Thread(delegate()
            {
                ui = new Control();
                ui.CreateControl();
                ready.Set();
                Application.Run();
            });
            thread.SetApartmentState(ApartmentState.STA);
            thread.IsBackground = true;
            thread.Start();
            ready.WaitOne();
        }
        return ui;
    }

    static Control ui;

    /// <summary>Starts the program; fresh removes the data folder first. whileStarting runs
    /// while the constructor may still be waiting on a message box.</summary>
    public static Form1 Start(bool fresh = true, bool online = true, Action whileStarting = null)
    {
        if (fresh && Directory.Exists(Data)) Directory.Delete(Data, true);
        WebRequest.DefaultWebProxy = online ? proxy : new WebProxy("127.0.0.1", 9);
        Form1 form = null;
        ManualResetEvent shown = new ManualResetEvent(false);
        UiThread().BeginInvoke((Action)delegate
        {
            form = new Form1();
            form.Load += delegate { shown.Set(); };
            form.Show();
        });
        if (whileStarting != null) whileStarting();
        Assert.True(shown.WaitOne(30000), "the main window did not open");
        WebRequest.DefaultWebProxy = proxy;
        return form;
    }

    /// <summary>Starts online and waits for the start feed.</summary>
    public static Form1 StartOnline()
    {
        Form1 form = Start();
        WaitFor(() => Titles(form).Length == 3 && !Busy(form));
        return form;
    }

    /// <summary>Waits for the feed loaders to end, then closes the window.</summary>
    public static void Close(Form1 form)
    {
        WaitFor(() => !Busy(form));
        foreach (Form open in OpenForms().Where(f => f != form))
        {
            Ui(open, open.Close);
        }
        Ui(form, form.Close);
    }

    public static bool Busy(Form1 form)
    {
        videoRSS videoFeed = Get<videoRSS>(form, "videoFeed");
        return Ui(form, () => (videoFeed != null && videoFeed.isBusy()) || form.videoSearch.Any(v => v != null && v.isBusy()));
    }

    public static void Ui(Control control, Action action)
    {
        control.Invoke(action);
    }

    public static T Ui<T>(Control control, Func<T> func)
    {
        return (T)control.Invoke(func);
    }

    public static void WaitFor(Func<bool> condition, int seconds = 30)
    {
        Stopwatch watch = Stopwatch.StartNew();
        while (!condition())
        {
            Assert.True(watch.Elapsed.TotalSeconds < seconds, "timed out waiting");
            Thread.Sleep(100);
        }
    }

    public static exListBoxItem[] Items(Form1 form)
    {
        return Ui(form, () => form.exListBox1.Items.Cast<exListBoxItem>().ToArray());
    }

    public static string[] Titles(Form1 form)
    {
        return Items(form).Select(i => i.Title).ToArray();
    }

    public static T Get<T>(object target, string field)
    {
        return (T)target.GetType().GetField(field, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public).GetValue(target);
    }

    public static void Call(object target, string method, params object[] args)
    {
        target.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.NonPublic).Invoke(target, args);
    }

    /// <summary>Clicks a menu item or button of the form on the form's own thread.</summary>
    public static void Click(Control form, string item)
    {
        ToolStripItem clicked = Get<ToolStripItem>(form, item);
        Ui(form, clicked.PerformClick);
    }

    public static void ClickChannel(Form1 form, string provider)
    {
        Ui(form, delegate
        {
            ToolStripMenuItem menu = form.toolStripDropDownButton1.DropDownItems.Cast<ToolStripMenuItem>().First(m => m.Text == provider);
            (menu.DropDownItems.Count > 0 ? menu.DropDownItems[0] : menu).PerformClick();
        });
    }

    public static Form[] OpenForms()
    {
        while (true)
        {
            try
            {
                return Application.OpenForms.Cast<Form>().ToArray();
            }
            catch (InvalidOperationException)
            {
            }
        }
    }

    /// <summary>Waits for a message box, closes it and returns its text.</summary>
    public static string CloseMessageBox()
    {
        Form box = null;
        WaitFor(() => (box = OpenForms().FirstOrDefault(f => f.GetType().Name == "MessageBoxForm" && f.Visible)) != null);
        string text = string.Join("|", box.GetType().GetFields(BindingFlags.Instance | BindingFlags.NonPublic)
            .Where(f => f.FieldType == typeof(string)).Select(f => (string)f.GetValue(box)));
        Ui(box, box.Close);
        return text;
    }

    /// <summary>Selects a row as a click does and returns the player window once it shows the row's video.</summary>
    public static Form2 Play(Form1 form, int index)
    {
        Ui(form, () => form.exListBox1.SelectedIndex = index);
        string url = Items(form)[index].PlayerURL;
        Form2 player = null;
        // The player gets the address with "&" escaped, as mediaPlayer passes it.
        WaitFor(() => (player = form._mediaPlayer == null ? null : form._mediaPlayer._frmMediaPlayer) != null
            && player.IsHandleCreated && url.Replace("&", "&amp;") == Ui(player, () => player.axShockwaveFlash1.Movie));
        return player;
    }

    /// <summary>A fresh data folder whose library.rss lists one video with a local thumbnail name.</summary>
    public static void WriteLibrary(string title, int length)
    {
        if (Directory.Exists(Data)) Directory.Delete(Data, true);
        File.WriteAllText(Data + "library.rss", "<rss version='2.0' xmlns:media='http://search.yahoo.com/mrss'><channel><title>Library</title>"
            + LocalItem(title, length) + "</channel></rss>");
    }

    /// <summary>A feed item whose thumbnail is a file in the data folder, which it puts there.</summary>
    public static string LocalItem(string title, int length)
    {
        Directory.CreateDirectory(Data + "cache/images");
        File.Copy(Sites + "/www.grouper.com/thumb.png", Data + "cache/images/local.png", true);
        return "<item><title>" + title + "</title><media:thumbnail url='cache\\images\\local.png' />" +
            "<enclosure url='\\Altalio\\cache\\videos\\local.flv' duration='" + length + "' /></item>";
    }
}
