/*
 * Sets up and runs the main video browser window. The constructor prepares cache, conversion and
 * settings files under Program Files, writes bundled player, converter and menu files into the
 * working folder when they are absent, fills the channel menu from the local playlist and remote
 * provider lists, then starts a default feed. The channel, search and downloads handlers each
 * cancel any busy videoRSS loader in videoFeed and videoSearch, reset the status strip and start
 * new loaders. Selecting a row passes its item to one shared mediaPlayer. The sort and reorder
 * handlers raise the sorting flag around their index changes so that those changes do not start
 * playback. The public download, convert, filename and move methods can be called from elsewhere,
 * and the move methods marshal themselves onto the UI thread.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Windows.Forms;
using System.Drawing;

using System.Xml;
using System.Net;
using System.Diagnostics;
using System.Xml.XPath;
using System.Web;
using System.IO;
using System.Xml.Schema;
using System.Reflection;

namespace WindowsApplication1
{
    public class Form1 : Form
    {   
        /// <summary>
        /// Delegates with no arguments that exListBox1_MoveNext and exListBox1_MovePrevious use to
        /// re-enter themselves through Invoke when called off the UI thread.
        /// </summary>
        private delegate void MoveNext();
        private delegate void MovePrevious();
        /// <summary>
        /// Single static handle to the form. It stays null until the constructor has finished its
        /// file setup.
        /// </summary>
        public static Form1 staticVar = null;
        
        /// <summary>
        /// Loader for the current channel, playlist, library or startup feed. It is replaced on
        /// each load, after any busy instance has been cancelled.
        /// </summary>
        private videoRSS videoFeed;
        /// <summary>
        /// Ten search loaders, filled all at once by the search handler. Every slot stays null
        /// until the first search, which is why each loop over them checks for null.
        /// </summary>
        public videoRSS[] videoSearch = new videoRSS[10];
        /// <summary>
        /// Per-install id, read from or first written to config.xml. It is URL-encoded into every
        /// report request and into the provider list URL.
        /// </summary>
        public Guid AltalioGuid;

        public int itemCount = 0;
        /// <summary>
        /// True only while a sort or move handler changes the selection, so
        /// exListBox1_SelectedIndexChanged returns without playing.
        /// </summary>
        bool sorting = false;
        /// <summary>
        /// Autoplay setting switched by the On and Off menu items. It starts true, matching the
        /// tick that the designer code puts on On.
        /// </summary>
        public bool playall = true;
        /// <summary>
        /// Starts true and is cleared only by a failure in fillRSSMenu. The constructor reads it
        /// right after that call to choose the startup feed.
        /// </summary>
        bool connected = true;

        /// <summary>
        /// Created on the first playback selection and reused for every later one.
        /// </summary>
        public mediaPlayer _mediaPlayer;

        public Form2 frmAbout = new Form2();
        Form3 frmManageDownloads=new Form3();

        public exListBox exListBox1;

        public System.Collections.ObjectModel.Collection<exListBoxItem> videos = new System.Collections.ObjectModel.Collection<exListBoxItem>();
  
        public Form1()
        {
            // The controls must exist before the menu filling and progress bar calls further down
            // touch them.
            InitializeComponent();

            // Only the videos folder is tested. When it is missing, both cache subfolders are
            // created together.
            if (!Directory.Exists(Environment.GetFolderPath(System.Environment.SpecialFolder.ProgramFiles) + "\\Altalio\\cache\\videos"))
            {
                Directory.CreateDirectory(Environment.GetFolderPath(System.Environment.SpecialFolder.ProgramFiles) + "\\Altalio\\cache\\videos");
                Directory.CreateDirectory(Environment.GetFolderPath(System.Environment.SpecialFolder.ProgramFiles) + "\\Altalio\\cache\\images");
            }

            if (!Directory.Exists(Environment.GetFolderPath(System.Environment.SpecialFolder.ProgramFiles) + "\\Altalio\\converted media"))
            {
                Directory.CreateDirectory(Environment.GetFolderPath(System.Environment.SpecialFolder.ProgramFiles) + "\\Altalio\\converted media");
            }

            string config = Environment.GetFolderPath(System.Environment.SpecialFolder.ProgramFiles) + "\\Altalio\\config.xml";

            // The GUID is generated once, on the first run, and saved in a hidden config file.
            // Later runs read it back. If several GUID elements exist, the last one wins. A read
            // failure only shows a message box, which leaves AltalioGuid empty.
            if (!File.Exists(config))
            {
                AltalioGuid = Guid.NewGuid();
  
                using (StreamWriter sw = File.CreateText(config)) 
                {
                    sw.WriteLine(@"<?xml version='1.0' encoding='utf-8'?>");
                    sw.WriteLine("<GUID>" + AltalioGuid + "</GUID>");
                }

                // The hidden attribute is set after the using block has closed the writer, so the
                // file is complete before its attributes change.
                File.SetAttributes(config, FileAttributes.Hidden);
            }
            else
            {
                 try
                {
       
                    XPathDocument doc1 = new XPathDocument(config);
                    XPathNavigator nav1 = doc1.CreateNavigator();
                    XPathNodeIterator it1 = nav1.Select("//GUID");

                    while (it1.MoveNext())
                    {
                        // A malformed GUID text makes new Guid throw FormatException, which the
                        // catch below reports.
                        AltalioGuid = new Guid(it1.Current.Value);
                    }

                }

            catch (Exception error1)
            {
                MessageBox.Show(error1.ToString());
            }
            
            }

            // The default playlist file lists one provider with one feed. Its src is a bare file
            // name, which dropDownButtonsClick resolves against the app folder.
            string playlists=Environment.GetFolderPath(System.Environment.SpecialFolder.ProgramFiles) + "\\Altalio\\playlists.xml";

            if (!File.Exists(playlists))
            {
   
                using (StreamWriter sw = File.CreateText(playlists))
                {
                    sw.WriteLine(@"<?xml version='1.0' encoding='utf-8'?>");
                    sw.WriteLine("<feeds>");
                    sw.WriteLine("<provider id='My Downloads'>");
                    sw.WriteLine("<feed id='All' src='library.rss' />");
                    sw.WriteLine(@"</provider>");
                    sw.WriteLine(@"</feeds>");
                }
            }

            // The path variable is reused for the local library feed. It starts as an RSS 2.0
            // channel with no items, and the media namespace is declared so that later items can
            // carry media elements.
            playlists = Environment.GetFolderPath(System.Environment.SpecialFolder.ProgramFiles) + "\\Altalio\\library.rss";

            if (!File.Exists(playlists))
            {

                using (StreamWriter sw = File.CreateText(playlists))
                {
                    sw.WriteLine(@"<?xml version='1.0' encoding='utf-8'?>");
                    sw.WriteLine("<rss version='2.0' xmlns:media='http://search.yahoo.com/mrss'>");
                    sw.WriteLine(@"<channel>");
                    sw.WriteLine(@"<title>Library</title>");
                    sw.WriteLine(@"</channel>");
                    sw.WriteLine("</rss>");
                }
            }

            // Each resource below is written into the working folder, not the Program Files
            // folder, and only when no file of that name exists there. An existing copy is left as
            // it is.
            Assembly appAssembly = Assembly.GetExecutingAssembly();

            //Create Stream object 
            Stream stream = appAssembly.GetManifestResourceStream("WindowsApplication1.AltalioVideoPlayer.swf");

            //file path where Binary file will be created.
            string outFile = "AltalioVideoPlayer.swf";

            // Check if AltalioVideoPlayer.swf exists and if not, create file

            if (!File.Exists(outFile))
            {
                try
                {
                    //Create file stream
                    Stream outstream = File.Create(outFile);

                    //Create Binary reader object to read bytes of length length
                    BinaryReader reader = new BinaryReader(stream);
                    // ReadBytes fetches the whole resource in one call, sized by the stream Length
                    // cast to int. Any failure in these steps is shown in a message box and the
                    // constructor carries on.
                    BinaryWriter writer = new BinaryWriter(outstream);

                    //Read from embedded resource stream and write them on file stream 
                    writer.Write(reader.ReadBytes((int)stream.Length));

                    //Flush buffered bytes to file
                    writer.Flush();

                    //Close file
                    writer.Close();

                    //Close Embedded resource object 
                    reader.Close();
                }
                catch (Exception error)
                {
                    MessageBox.Show(error.ToString());
                }
            }

            // The second player file is copied with the same byte copy, reusing the stream and
            // outFile variables.
            stream = appAssembly.GetManifestResourceStream("WindowsApplication1.ClearOverPlaySeekMute.swf");
            outFile = "ClearOverPlaySeekMute.swf";

            // Check if ClearOverPlaySeekMute.swf exists and if not, create file

            if (!File.Exists(outFile))
            {
                try
                {
                    //Create file stream
                    Stream outstream = File.Create(outFile);

                    //Create Binary reader object to read bytes of length length
                    BinaryReader reader = new BinaryReader(stream);
                    BinaryWriter writer = new BinaryWriter(outstream);

                    //Read from embedded resource stream and write them on file stream 
                    writer.Write(reader.ReadBytes((int)stream.Length));

                    //Flush buffered bytes to file
                    writer.Flush();

                    //Close file
                    writer.Close();

                    //Close Embedded resource object 
                    reader.Close();

                }
                catch (Exception error)
                {
                    MessageBox.Show(error.ToString());
                }
            }
            // This overload scopes the resource name by the namespace of the form's type, so it
            // resolves to WindowsApplication1.menu_new.xml.
            Stream configStream = appAssembly.GetManifestResourceStream(this.GetType(), "menu_new.xml");
            outFile = "menu_new.xml";

            // Check if menu_new.xml exists and if not, create file

            if (!File.Exists(outFile))
            {
                try
                {
                    XmlDocument doc = new XmlDocument();
                    StreamReader reader = new StreamReader(configStream);

                    doc.Load(reader);
                    configStream.Close();
                    reader.Close();

                    // The file is parsed and saved again through XmlDocument rather than copied as
                    // bytes. If the resource is not well-formed XML, Load throws into the catch
                    // and no file is written.
                    doc.Save("menu_new.xml");


                }
                catch(Exception error)
                {
                    MessageBox.Show(error.ToString());
                }
            }


            // The converter executable and, after it, its library are extracted with the same byte
            // copy as the player files.
            stream = appAssembly.GetManifestResourceStream("WindowsApplication1.ffmpeg.exe");
            outFile = "ffmpeg.exe";


            // Check if ffmpeg.exe exists and if not, create file

            if (!File.Exists(outFile))
            {
                try
                {
                    //Create file stream
                    Stream outstream = File.Create(outFile);

                    //Create Binary reader object to read bytes of length length
                    BinaryReader reader = new BinaryReader(stream);
                    BinaryWriter writer = new BinaryWriter(outstream);

                    //Read from embedded resource stream and write them on file stream 
                    writer.Write(reader.ReadBytes((int)stream.Length));

                    //Flush buffered bytes to file
                    writer.Flush();

                    //Close file
                    writer.Close();

                    //Close Embedded resource object 
                    reader.Close();
                }
                catch (Exception error)
                {
                    MessageBox.Show(error.ToString());
                }

            }


            stream = appAssembly.GetManifestResourceStream("WindowsApplication1.pthreadGC2.dll");
            outFile = "pthreadGC2.dll";

            // Check if pthreadGC2.dll exists and if not, create file

            if (!File.Exists(outFile))
            {
                try
                {
                    //Create file stream
                    Stream outstream = File.Create(outFile);

                    //Create Binary reader object to read bytes of length length
                    BinaryReader reader = new BinaryReader(stream);
                    BinaryWriter writer = new BinaryWriter(outstream);

                    //Read from embedded resource stream and write them on file stream 
                    writer.Write(reader.ReadBytes((int)stream.Length));

                    //Flush buffered bytes to file
                    writer.Flush();

                    //Close file
                    writer.Close();

                    //Close Embedded resource object 
                    reader.Close();
                }
                catch (Exception error)
                {
                    MessageBox.Show(error.ToString());
                }

            }

            // Set once setup is done and before the first feed loader starts: the loaders reach
            // this form through the static reference from their own threads, and a local feed can
            // be read before the constructor returns. Selecting a video sets it again.
            staticVar = this;

            // The playlist items are added first, so they appear above the remote providers in the
            // same drop-down.
            fillPlaylistMenu();
            // Any failure while fetching or parsing this list clears connected, and the check
            // below then loads the local library instead of the online feed.
            fillRSSMenu("http://www.videoportal.example/channelList.aspx?guid="+ HttpUtility.UrlEncode(AltalioGuid.ToString()));
            
            // The progress bar is shown before the startup feed is created, the same way each feed
            // handler shows it before a new load.
            toolStripProgressBar1.Visible = true;

            if (connected)
            {
                // The second argument is false for channel and library feeds. Only the search
                // handler passes true.
                videoFeed = new videoRSS("http://youtube.com/rss/global/top_viewed_today.rss", false);
            }
            else
            {
                MessageBox.Show("You are not connected to the Internet and will only be able to play your downloaded videos.");
                videoFeed = new videoRSS(Environment.GetFolderPath(System.Environment.SpecialFolder.ProgramFiles) + "\\Altalio\\library.rss",false);
            }

        
        }


        /// <summary>
        /// Reads a provider list from a URL or path. It adds one submenu per provider element,
        /// anywhere in the document, holding one clickable item per feed child, and each item's Tag
        /// is an RSS_feed wrapping the feed's src. DTDs are skipped rather than processed. Any
        /// exception, from download to parsing, clears connected, and providers already added
        /// before the failure stay in the menu.
        /// </summary>
        public void fillRSSMenu(string path)
        {
            try
            {
                XmlReaderSettings settings = new XmlReaderSettings();
                settings.DtdProcessing = DtdProcessing.Ignore;
                XPathDocument doc;
                using (XmlReader xmlReader = XmlReader.Create(path, settings))
                {
                    doc = new XPathDocument(xmlReader);
                }
                XPathNavigator nav = doc.CreateNavigator();
                XPathNodeIterator it = nav.Select("//provider");

                while (it.MoveNext())
                {
                    ToolStripMenuItem sub1 = new ToolStripMenuItem();
                    // GetAttribute returns an empty string when the attribute is missing, so a
                    // provider without an id still gets a blank item with the default icon.
                    sub1.Text = it.Current.GetAttribute("id", "");
                        // This is the default icon. Only the exact, case-sensitive ids in the
                        // switch get their own image: "My Downloads" gets the favorites icon,
                        // while "my downloads" keeps this one.
                        Image image1 = WindowsApplication1.Properties.Resources.library1;
                        switch (sub1.Text)
                        {
                            case "My Downloads":
                                image1 = WindowsApplication1.Properties.Resources.favorites2;
                                break;
                            case "Daily Motion":
                                image1 = WindowsApplication1.Properties.Resources.dailymotion_icon;
                                break;
                            case "Google Video":
                                image1 = WindowsApplication1.Properties.Resources.google_icon;
                                break;
                            case "Grouper.com":
                                image1 = WindowsApplication1.Properties.Resources.grouper_icon;
                                break;
                            case "YouTube":
                                image1 = WindowsApplication1.Properties.Resources.youtube_icon;
                                break;
                            case "Metacafe":
                                image1 = WindowsApplication1.Properties.Resources.metacafe3;
                                break;
                        }

                        sub1.Image = image1;

                        toolStripDropDownButton1.DropDownItems.Add(sub1);

                   


                    // Only direct feed children count. A provider whose children are all of other
                    // kinds gets an empty submenu.
                    if (it.Current.HasChildren)
                    {

                        XPathNodeIterator it2 = it.Current.SelectChildren("feed", "");

                        while (it2.MoveNext())
                        {
                            ToolStripMenuItem sub2 = new ToolStripMenuItem();
                            sub2.Text = it2.Current.GetAttribute("id", "");
                            sub2.Tag = new RSS_feed(it2.Current.GetAttribute("src", ""));
                            // Each feed item reuses its provider's icon.
                            sub2.Image = image1;

                            sub2.MouseEnter += new EventHandler(feed_MouseEnter);
                            sub2.Click += new EventHandler(dropDownButtonsClick);
                            sub1.DropDownItems.Add(sub2);



                        }
                    }


                }
            }
            catch (Exception)
            {
                connected = false;
            }
        }

        /// <summary>
        /// Adds one top-level item per playlist element in playlists_v2.xml in the app folder, each
        /// tagged with an RSS_feed of its src. A missing or unreadable file is passed over
        /// silently, leaving only the providers in the menu, and connected is not changed.
        /// </summary>
        public void fillPlaylistMenu()
        {
            try
            {
                XPathDocument doc = new XPathDocument(Environment.GetFolderPath(System.Environment.SpecialFolder.ProgramFiles)+"\\Altalio\\playlists_v2.xml");
                XPathNavigator nav = doc.CreateNavigator();
                XPathNodeIterator it = nav.Select("//playlist");

                while (it.MoveNext())
                {

                    ToolStripMenuItem sub1 = new ToolStripMenuItem();
                    sub1.Text = it.Current.GetAttribute("id", "");
                    sub1.Tag = new RSS_feed(it.Current.GetAttribute("src", ""));
                    Image image1 = WindowsApplication1.Properties.Resources.application_view_list;
                    sub1.Image = image1;

                    sub1.Click += new EventHandler(dropDownButtonsClick);
                    toolStripDropDownButton1.DropDownItems.Add(sub1);

                }
            }
            catch (Exception)
            {
            }
        }

        private void feed_MouseEnter(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// Shared click handler for feed and playlist items. Provider headers from fillRSSMenu
        /// carry no Tag, so a click on one does nothing here. Before loading, every busy search
        /// loader and the busy feed loader are cancelled.
        /// </summary>
        private void dropDownButtonsClick(object sender, EventArgs e)
        {
            ToolStripMenuItem temp = (ToolStripMenuItem)sender;


          
            // The type test compares only the simple class name, so any Tag whose class is named
            // RSS_feed passes.
            if (temp.Tag!=null && temp.Tag.GetType().Name.Equals("RSS_feed"))
            {
                for(int j=0;j<videoSearch.Length;j++)
                    if (videoSearch[j] != null)
                    {
                        if (videoSearch[j].isBusy())
                        {
                            videoSearch[j].cancel();

                        }
                    }
                if (videoFeed != null)
                {
                    if (videoFeed.isBusy())
                    {
                        videoFeed.cancel();

                    }
                }
                toolStripProgressBar1.Value = 0;
                toolStripProgressBar1.Visible = true;
                toolStripStatusLabel1.Visible = false;

                // Feed sources without "http" are file names relative to the Altalio folder under
                // Program Files, such as the default "library.rss".
                if (!temp.Tag.ToString().Contains("http"))
                {
                    videoFeed = new videoRSS(Environment.GetFolderPath(System.Environment.SpecialFolder.ProgramFiles) + "\\Altalio\\" + temp.Tag.ToString(), false);
                }
                else
                {
                    videoFeed = new videoRSS(temp.Tag.ToString(), false);
                }

                try
                {
                    // After the loader is created, the feed's menu text, its source and the GUID
                    // are sent URL-encoded in a request. The response is only closed, never read,
                    // and any failure is ignored, so the load goes on either way.
                    HttpWebRequest hwr1 = (HttpWebRequest)WebRequest.Create(new Uri("http://videoportal.example/channel.aspx?provider=&feed=" + HttpUtility.UrlEncode(temp.Text) + "&url=" + HttpUtility.UrlEncode(temp.Tag.ToString()) + "&guid=" + HttpUtility.UrlEncode(AltalioGuid.ToString())));
                    hwr1.AllowAutoRedirect = true;
                    // The same fixed browser-style User-Agent and Accept headers are set on each
                    // report request in this form.
                    hwr1.UserAgent = "Mozilla/4.0 (compatible; MSIE 6.0; Windows NT 5.1; SV1; FunWebProducts; .NET CLR 1.0.3705; .NET CLR 1.1.4322; Media Center PC 3.1; .NET CLR 2.0.50727)";
                    hwr1.Accept = "image/gif, image/x-xbitmap, image/jpeg, image/pjpeg, application/vnd.ms-excel, application/vnd.ms-powerpoint, application/msword, application/x-shockwave-flash, */*";

                    HttpWebResponse hwResp1 = (HttpWebResponse)hwr1.GetResponse();
                    hwResp1.Close();
                }
                catch (Exception)
                {
                }
            }

         
             
         
        }
        /// <summary>
        /// Search handler, also reached by Enter in the search box through Form1_KeyPress. An empty
        /// box shows only a message. Otherwise busy loaders are cancelled, the list is cleared, the
        /// query is reported and ten new loaders start.
        /// </summary>
        private void toolStripButton1_Click_2(object sender, EventArgs e)
        {
            if (toolStripTextBox1.Text.Length == 0)
            {
                MessageBox.Show("Video search query was empty. Please try again.");
            }
            else
            {
                for(int i=0;i<videoSearch.Length;i++)
                    if (videoSearch[i] != null)
                    {
                        if (videoSearch[i].isBusy())
                        {
                            videoSearch[i].cancel();

                        }
                    }
                if (videoFeed != null)
                {
                    if (videoFeed.isBusy())
                    {
                        videoFeed.cancel();

                    }
                }
                toolStripProgressBar1.Value = 0;
                toolStripProgressBar1.Visible = true;
                toolStripStatusLabel1.Visible = false;

                // Unlike the channel handler, a search always clears the list first. BeginUpdate
                // and EndUpdate keep it from repainting during the clear.
                exListBox1.BeginUpdate();
                exListBox1.Items.Clear();
                exListBox1.EndUpdate();

                try
                {
                    HttpWebRequest hwr1 = (HttpWebRequest)WebRequest.Create(new Uri("http://videoportal.example/search.aspx?query="+HttpUtility.UrlEncode(toolStripTextBox1.Text)+"&guid="+HttpUtility.UrlEncode(AltalioGuid.ToString())));

                    hwr1.AllowAutoRedirect = true;
                    hwr1.UserAgent = "Mozilla/4.0 (compatible; MSIE 6.0; Windows NT 5.1; SV1; FunWebProducts; .NET CLR 1.0.3705; .NET CLR 1.1.4322; Media Center PC 3.1; .NET CLR 2.0.50727)";
                    hwr1.Accept = "image/gif, image/x-xbitmap, image/jpeg, image/pjpeg, application/vnd.ms-excel, application/vnd.ms-powerpoint, application/msword, application/x-shockwave-flash, */*";

                    // A failure of this request is ignored, so it never keeps the searches from
                    // starting.
                    try
                    {
                        HttpWebResponse hwResp1 = (HttpWebResponse)hwr1.GetResponse();
                        hwResp1.Close();
                    }
                    catch (Exception)
                    {
                    }
                    // The raw query text is joined into each feed address, so a query of cats
                    // makes slot 1 request the tag path ending in cats.rss. Slots 3 to 9 ask for
                    // pages 1 to 7 of one search feed, so that source can give up to seven pages
                    // while the other three give one each. If a constructor throws, the earlier
                    // slots keep their new loaders and the later slots keep the ones from the
                    // previous search.
                    videoSearch[0] = new videoRSS("http://video.google.com/videofeed?type=search&q=" + toolStripTextBox1.Text + "+site:video.google.com&num=20&output=rss", true);
                    videoSearch[1] = new videoRSS("http://www.youtube.com/rss/tag/" + toolStripTextBox1.Text + ".rss", true);
                    videoSearch[2] = new videoRSS("http://www.metacafe.com/tags/" + toolStripTextBox1.Text + "/rss.xml", true);
                    videoSearch[3] = new videoRSS("http://www.dailymotion.com/rss/visited/search/" + toolStripTextBox1.Text+"/1", true);
                    videoSearch[4] = new videoRSS("http://www.dailymotion.com/rss/visited/search/" + toolStripTextBox1.Text + "/2", true);
                    videoSearch[5] = new videoRSS("http://www.dailymotion.com/rss/visited/search/" + toolStripTextBox1.Text + "/3", true);
                    videoSearch[6] = new videoRSS("http://www.dailymotion.com/rss/visited/search/" + toolStripTextBox1.Text + "/4", true);
                    videoSearch[7] = new videoRSS("http://www.dailymotion.com/rss/visited/search/" + toolStripTextBox1.Text + "/5", true);
                    videoSearch[8] = new videoRSS("http://www.dailymotion.com/rss/visited/search/" + toolStripTextBox1.Text + "/6", true);
                    videoSearch[9] = new videoRSS("http://www.dailymotion.com/rss/visited/search/" + toolStripTextBox1.Text + "/7", true);

                }
                catch (Exception)
                {
                   
                }
            }
       
        }

        private void axShockwaveFlash1_Enter(object sender, EventArgs e)
        {

        }

        private void listBox1_SelectedIndexChanged(object sender, EventArgs e)
        {

        }

        private void exListBox1_DrawItem(object sender, DrawItemEventArgs e)
        {

        }

        private void exListBox1_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Sorting and reordering change SelectedIndex, which raises this event. The flag makes
            // those changes return here without starting playback, as does a selection that
            // ends when its row is removed or the list is cleared.
            if (sorting || exListBox1.SelectedItem == null) return;
            staticVar = this;

            // A negative length is clamped to 0 before it reaches the player.
            int length = ((exListBoxItem)exListBox1.SelectedItem).Length;
            if (length < 0)
            {
                length = 0;
            }

            // Any exception while building or updating the player is swallowed, so a failed
            // selection shows no message.
            try
            {
                // The player is built on the first selection. Later selections reuse it, reopening
                // its window with Show if that window was disposed, then load the item through
                // setVideo1.
                if (_mediaPlayer == null)
                {
                    _mediaPlayer = new mediaPlayer(((exListBoxItem)exListBox1.SelectedItem).PlayerURL, ((exListBoxItem)exListBox1.SelectedItem).Title, ((exListBoxItem)exListBox1.SelectedItem).ThumbnailURL, length, ((exListBoxItem)exListBox1.SelectedItem).Mp4URL, ((exListBoxItem)exListBox1.SelectedItem).ItemImage);
                }
                else
                {
                    if (_mediaPlayer._frmMediaPlayer.IsDisposed)
                    {
                        _mediaPlayer.Show();
                    }
                    _mediaPlayer.setVideo1(((exListBoxItem)exListBox1.SelectedItem).PlayerURL, ((exListBoxItem)exListBox1.SelectedItem).Title, ((exListBoxItem)exListBox1.SelectedItem).ThumbnailURL, length, ((exListBoxItem)exListBox1.SelectedItem).Mp4URL, ((exListBoxItem)exListBox1.SelectedItem).ItemImage);
                }
                
            }
            catch (Exception)
            {
            }
        }

        private void toolStripButton1_Click(object sender, EventArgs e)
        {

        }

        private void button3_Click(object sender, EventArgs e)
        {

        }

        private void button4_Click(object sender, EventArgs e)
        {

        }

        private void emailToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // The %0A sequences are encoded line breaks in the mail body, which holds the item's
            // player URL followed by fixed text.
            string mailto = "mailto:?subject=Check out this video&body="+((exListBoxItem)exListBox1.SelectedItem).PlayerURL+"%0A%0AThis video brought to you by Altalio%0A%0ABring the video Internet to your desktop with Altalio%0A%0Awww.videoportal.example";
            // Mono's shell execute does not hand a URL on to xdg-open, so off Windows xdg-open is
            // started directly.
            if (Environment.OSVersion.Platform == PlatformID.Unix)
            {
                Process.Start("xdg-open", "\"" + mailto + "\"");
            }
            else
            {
                // On Windows the shell opens the mailto link with the default mail handler.
                Process.Start(mailto, "");
            }
        }

        /// <summary>
        /// Opens a separate Form2 for the selected item. The Flash control is stopped, and because
        /// the message box is modal, the movie is only set and played after the user closes it.
        /// </summary>
        private void openInNewWindowToolStripMenuItem_Click(object sender, EventArgs e)
        {
            Form2 frm = new Form2();
            frm.Text = "Altalio: " + ((exListBoxItem)exListBox1.SelectedItem).Title;
            frm.Show();
            frm.axShockwaveFlash1.Stop();
            
            
            MessageBox.Show("Player stopped");
            frm.axShockwaveFlash1.SAlign = "";
            frm.axShockwaveFlash1.Movie = ((exListBoxItem)exListBox1.SelectedItem).PlayerURL;
            frm.axShockwaveFlash1.Play();

            


        }

        private void toolStripTextBox1_Click(object sender, EventArgs e)
        {

        }

        private void axShockwaveFlash1_Enter_1(object sender, EventArgs e)
        {

        }

        /// <summary>
        /// Appends the selected item to favorites.rss in the working folder. The navigator is first
        /// moved to rss and then channel, so AppendChild adds the new item as the channel's last
        /// child.
        /// </summary>
        private void saveToFavoritesToolStripMenuItem_Click(object sender, EventArgs e)
        {
            XmlDocument doc = new XmlDocument();
            doc.Load(@"favorites.rss");

            XPathNavigator nav = doc.CreateNavigator();
            nav.MoveToChild("rss", "");
            nav.MoveToChild("channel", "");


            try
            {

                // Each ampersand is turned into an entity so that URLs with query strings parse as
                // XML, for example a=1&b=2 becomes a=1&amp;b=2. The Length value is written as its
                // integer text.
                nav.AppendChild("<item>" +
                        "<media:thumbnail url='" + ((exListBoxItem)exListBox1.SelectedItem).ThumbnailURL.Replace("&", "&amp;") + "' />" +
                        "<title>" + ((exListBoxItem)exListBox1.SelectedItem).Title.Replace("&", "&amp;") + "</title>" +
                        "<enclosure url='" + ((exListBoxItem)exListBox1.SelectedItem).PlayerURL.Replace("&", "&amp;") + "' length='" + ((exListBoxItem)exListBox1.SelectedItem).Length.ToString() + "' />" +
                        
                        "</item>");

                

            }
            catch (Exception error1)
            {
                MessageBox.Show(error1.ToString());
            }

            // The document is saved whether or not the append succeeded.
            doc.Save(@"favorites.rss");



        }

        private void pictureBox1_Click(object sender, EventArgs e)
        {

        }

        private void Form1_Load(object sender, EventArgs e)
        {

        }

        /// <summary>
        /// Chooses a cache folder by the file name. A name containing .jpg goes to the images cache
        /// and one containing .flv to the videos cache, and the .flv test runs second, so it wins
        /// when both appear. Any other name goes to downloader unchanged, relative to the working
        /// folder. For cached names, a path that resolves outside its folder returns without
        /// downloading, for example ..\x.jpg would land in cache rather than cache\images.
        /// </summary>
        public void downloadFile(string _sourceURL, string _fileName)
        {
            string path = _fileName;
            string cacheFolder = null;

            if (_fileName.Contains(".jpg"))
            {
                cacheFolder = Environment.GetFolderPath(System.Environment.SpecialFolder.ProgramFiles) + "\\Altalio\\cache\\images\\";
                path = cacheFolder + _fileName;
            }
            if (_fileName.Contains(".flv"))
            {
                cacheFolder = Environment.GetFolderPath(System.Environment.SpecialFolder.ProgramFiles) + "\\Altalio\\cache\\videos\\";
                path = cacheFolder + _fileName;
            }

            if (cacheFolder != null && !isInsideFolder(cacheFolder, path))
            {
                return;
            }

            // The downloader instance is not stored here.
            new downloader(_sourceURL, path);

        }

        /// <summary>
        /// Resolves both paths to full form and compares them with a trailing separator on the
        /// folder. Without the separator, C:\c\images would match C:\c\images2\a.jpg; with it,
        /// C:\c\images\ does not. The comparison ignores case.
        /// </summary>
        private static bool isInsideFolder(string folder, string path)
        {
            string root = Path.GetFullPath(folder);
            if (!root.EndsWith(Path.DirectorySeparatorChar.ToString()))
            {
                root += Path.DirectorySeparatorChar;
            }
            return Path.GetFullPath(path).StartsWith(root, StringComparison.OrdinalIgnoreCase);
        }

        /// <summary>
        /// Starts a converter for the given source file and target extension; the instance is not
        /// kept.
        /// </summary>
        public void convertFile(string _sourceFile, string _fileExtension)
        {
            new converter(_sourceFile, _fileExtension);
        }

        /// <summary>
        /// Drops, rather than replaces, each listed character and keeps all others in order, so
        /// a/b: c.flv becomes ab cflv. Because the dot is removed too, an extension has to be added
        /// after cleaning. Empty input returns an empty string.
        /// </summary>
        public string getLegalFilename(String s)
        {
            StringBuilder result = new StringBuilder();
            for (int i = 0; i < s.Length; i++)
            {
                Char ch = s[i];
                switch (ch)
                {
                    case '\\':
                    case '/':
                    case ':':
                    case '*':
                    case '?':
                    case '\"':
                    case '<':
                    case '>':
                    case '[':
                    case ']':
                    case '+':
                    case ',':
                    case '=':
                    case '.':
                    case ';':
                        // skip
                        break;
                    default:
                        result.Append(ch.ToString());
                        break;
                }
            }
            return result.ToString();
        }

        /// <summary>
        /// Selects the row after the current one, wrapping from the last row to the first.
        /// Selecting raises SelectedIndexChanged, which plays the new row. With nothing selected,
        /// -1 differs from Count-1, so row 0 is chosen. On an empty list both values are -1,
        /// SetSelected(0) throws, and the error is shown.
        /// </summary>
        public void exListBox1_MoveNext()
        {
            if (exListBox1.InvokeRequired)
            {


                MoveNext d = new MoveNext(exListBox1_MoveNext);
                // Invoke blocks the calling thread until the UI thread has run the method again,
                // this time taking the else branch.
                this.Invoke(d);

            }
            else
            {
                try
                {
                    if (exListBox1.SelectedIndex != exListBox1.Items.Count - 1)
                    {
                        exListBox1.SetSelected(exListBox1.SelectedIndex + 1, true);
                    }
                    else
                    {
                        exListBox1.SetSelected(0, true);
                    }
                }
                catch (Exception error1)
                {
                    MessageBox.Show(error1.ToString());
                }
            }

        }

        /// <summary>
        /// Selects the previous row, wrapping from row 0 to the last row. With nothing selected, -1
        /// is not 0, so index -2 is requested, which is out of range, and the resulting exception
        /// is shown in a message box.
        /// </summary>
        public void exListBox1_MovePrevious()
        {
            if (exListBox1.InvokeRequired)
            {
                MovePrevious d = new MovePrevious(exListBox1_MovePrevious);
                this.Invoke(d);
            }
            else
            {
                try
                {

                    if (exListBox1.SelectedIndex != 0)
                    {
                        exListBox1.SetSelected(exListBox1.SelectedIndex - 1, true);
                    }
                    else
                    {
                        exListBox1.SetSelected(exListBox1.Items.Count - 1, true);
                    }
                }
                catch (Exception error1)
                {
                    MessageBox.Show(error1.ToString());
                }
            }

        }

        /// <summary>
        /// Pairs a display name with a player URL. ToString returns the name, which list and menu
        /// controls show as the item's text.
        /// </summary>
        class Title
        {
            public string Name;
            public string PlayerURL;

            public Title(string name, string playerURL)
            {
                Name = name;
                PlayerURL = playerURL;
            }

            public override string ToString()
            {
                return Name;
            }
        }

        /// <summary>
        /// Stays true until the search box placeholder has been cleared once by
        /// toolStripTextBox1_Click_1.
        /// </summary>
        bool emptyVSentry = true;
        /// <summary>
        /// The box starts out holding the placeholder "Video Search". Only the first click (or,
        /// under Mono, which raises no Click, the first focus) clears it; after that, typed text is kept.
        /// </summary>
        private void toolStripTextBox1_Click_1(object sender, EventArgs e)
        {
            if (emptyVSentry)
            {
                toolStripTextBox1.Text = "";
                emptyVSentry = false;
            }
        }

        /// <summary>
        /// Tag object for feed and playlist menu items. ToString returns the stored source, either
        /// a full URL or a file name relative to the app folder, and dropDownButtonsClick reads
        /// that.
        /// </summary>
        public class RSS_feed
        {
            public string _name;
            public string _URL;

            public RSS_feed(string URL)
            {
                _URL = URL;
            }

            public override string ToString()
            {
                return _URL;
            }

        }

        /// <summary>
        /// KeyPreview is on, so the form sees key presses before the focused control. Enter, which
        /// is character 13, in the search box clicks the search button and is marked handled so the
        /// box does not process it as well.
        /// </summary>
        private void Form1_KeyPress(object sender, KeyPressEventArgs e)
        {
            if (toolStripTextBox1.Focused)
            {
                if (e.KeyChar == (char)Keys.Enter)
                {
                    toolStripButton1.PerformClick();
                    e.Handled = true;

                }
            }

           

        }

        

        private void toolStrip1_ItemClicked(object sender, ToolStripItemClickedEventArgs e)
        {
             
        }

        private void toolStripButton3_Click(object sender, EventArgs e)
        {
            
        }

        /// <summary>
        /// The selection is cleared and the sorting flag is raised before SortByLength, so none of
        /// the index changes the sort causes start playback. No row is selected afterwards.
        /// </summary>
        private void byDurationToolStripMenuItem_Click(object sender, EventArgs e)
        {
           
            Cursor.Current = Cursors.WaitCursor;
            exListBox1.Refresh();
            exListBox1.BeginUpdate();
            sorting = true;
            exListBox1.SelectedIndex = -1;
            exListBox1.SortByLength();
            sorting = false;
            exListBox1.EndUpdate();
            Cursor.Current = Cursors.WaitCursor;
        }

        int videoSelection = 0;

        /// <summary>
        /// Records the row under the pointer for the context menu actions. IndexFromPoint returns
        /// -1 over empty space, and that leaves the last recorded row in place.
        /// </summary>
        private void exListBox1_MouseUp(object sender, MouseEventArgs e)
        {
            int index = exListBox1.IndexFromPoint(e.X, e.Y);

            if (index >= 0 && index < exListBox1.Items.Count)
            {
                videoSelection = index;

            }
        }

        

        /// <summary>
        /// Swaps the recorded row with the one above it. With videoSelection 3, rows 2 and 3 trade
        /// places, but videoSelection stays 3, so a second Move up without a new click moves the
        /// item that is now in row 3.
        /// </summary>
        private void moveUpToolStripMenuItem1_Click(object sender, EventArgs e)
        {
            object itemAtIndex = exListBox1.Items[videoSelection];
            exListBox1.BeginUpdate();
            sorting = true;
            exListBox1.SelectedIndex = -1;
            // The top item cannot move up, so nothing is swapped when it is selected. Moving down
            // uses the same rule for the last item.
            if (videoSelection != 0)
            {
                exListBox1.Items[videoSelection] = exListBox1.Items[videoSelection - 1];
                exListBox1.Items[videoSelection - 1] = itemAtIndex;

                if (exListBox1.SelectedIndex == videoSelection)
                {
                    exListBox1.SelectedIndex = videoSelection - 1;
                }

            }
            sorting = false;
            exListBox1.EndUpdate();
        }

        private void toolTip1_Popup(object sender, PopupEventArgs e)
        {

        }

        /// <summary>
        /// Removes the recorded row without updating videoSelection. Afterwards the index names the
        /// row that moved up into that place.
        /// </summary>
        private void deleteToolStripMenuItem1_Click(object sender, EventArgs e)
        {
         
            exListBox1.Items.RemoveAt(videoSelection);
        }

        /// <summary>
        /// Mirror of Move up. With five rows and videoSelection 3, rows 3 and 4 swap, and on row 4
        /// nothing changes.
        /// </summary>
        private void moveDownToolStripMenuItem1_Click(object sender, EventArgs e)
        {
            object itemAtIndex = exListBox1.Items[videoSelection];
            exListBox1.BeginUpdate();
            sorting = true;
            exListBox1.SelectedIndex = -1;
            if (videoSelection != exListBox1.Items.Count - 1)
            {
                exListBox1.Items[videoSelection] = exListBox1.Items[videoSelection + 1];
                exListBox1.Items[videoSelection + 1] = itemAtIndex;

                if (exListBox1.SelectedIndex == videoSelection)
                {
                    exListBox1.SelectedIndex = videoSelection + 1;
                }

            }
            sorting = false;
            exListBox1.EndUpdate();
        }

        /// <summary>
        /// Same steps as the length sort, ordering by title through SortByTitle.
        /// </summary>
        private void byTitleToolStripMenuItem_Click(object sender, EventArgs e)
        {
            Cursor.Current = Cursors.WaitCursor;
            exListBox1.Refresh();
            exListBox1.BeginUpdate();
            sorting = true;
            exListBox1.SelectedIndex = -1;
            exListBox1.SortByTitle();
            sorting = false;
            exListBox1.EndUpdate();
            Cursor.Current = Cursors.WaitCursor;
        }

        /// <summary>
        /// Opens a new non-modal playlist dialog on each click.
        /// </summary>
        private void newPlaylistToolStripMenuItem1_Click(object sender, EventArgs e)
        {
            addPlaylist frm = new addPlaylist();
            frm.Show();
        }

        private void toolStripDropDownButton1_Click(object sender, EventArgs e)
        {

        }

        /// <summary>
        /// The tick image on On or Off is the only visible mark of the playall setting, so the two
        /// handlers always move it together with the flag.
        /// </summary>
        private void onToolStripMenuItem1_Click(object sender, EventArgs e)
        {
            onToolStripMenuItem1.Image = global::WindowsApplication1.Properties.Resources.tick;
            offToolStripMenuItem1.Image = null;
            playall = true;
        }

        private void offToolStripMenuItem1_Click(object sender, EventArgs e)
        {
            offToolStripMenuItem1.Image = global::WindowsApplication1.Properties.Resources.tick;
            onToolStripMenuItem1.Image = null;
            playall = false;
        }

        private void titleToolStripMenuItem_Click(object sender, EventArgs e)
        {
            Cursor.Current = Cursors.WaitCursor;
            exListBox1.Refresh();
            exListBox1.BeginUpdate();
            sorting = true;
            exListBox1.SelectedIndex = -1;
            exListBox1.SortByTitle();
            sorting = false;
            exListBox1.EndUpdate();
            Cursor.Current = Cursors.WaitCursor;
        }

        private void lengthToolStripMenuItem_Click(object sender, EventArgs e)
        {
            Cursor.Current = Cursors.WaitCursor;
            exListBox1.Refresh();
            exListBox1.BeginUpdate();
            sorting = true;
            exListBox1.SelectedIndex = -1;
            exListBox1.SortByLength();
            sorting = false;
            exListBox1.EndUpdate();
            Cursor.Current = Cursors.WaitCursor;
        }

        private void createPlaylistToolStripMenuItem_Click(object sender, EventArgs e)
        {
            
        }

        private void createNewPlaylistToolStripMenuItem_Click(object sender, EventArgs e)
        {
            
            addPlaylist frm = new addPlaylist();
            frm.Show();
        }

        /// <summary>
        /// Wired to the tool strip's MouseEnter, so pointing at the tool strip gives focus to the
        /// form.
        /// </summary>
        private void Form1_MouseEnter(object sender, EventArgs e)
        {
            this.Focus();
        }

        /// <summary>
        /// Loads the local library feed after cancelling busy loaders, the same way a channel item
        /// loads. It then reports the fixed library feed name with the GUID and ignores any failure
        /// of that report.
        /// </summary>
        private void toolStripDropDownButton2_Click(object sender, EventArgs e)
        {
            for (int i = 0; i < videoSearch.Length; i++)
                if (videoSearch[i] != null)
                {
                    if (videoSearch[i].isBusy())
                    {
                        videoSearch[i].cancel();

                    }
                }
            if (videoFeed != null)
            {
                if (videoFeed.isBusy())
                {
                    videoFeed.cancel();

                }
            }
            toolStripProgressBar1.Value = 0;
            toolStripProgressBar1.Visible = true;
            toolStripStatusLabel1.Visible = false;

            videoFeed = new videoRSS(Environment.GetFolderPath(System.Environment.SpecialFolder.ProgramFiles) + "\\Altalio\\library.rss", false);

            try
            {
                HttpWebRequest hwr1 = (HttpWebRequest)WebRequest.Create(new Uri("http://videoportal.example/channel.aspx?provider=&feed=library&url=library.rss&guid=" + HttpUtility.UrlEncode(AltalioGuid.ToString())));
                hwr1.AllowAutoRedirect = true;
                hwr1.UserAgent = "Mozilla/4.0 (compatible; MSIE 6.0; Windows NT 5.1; SV1; FunWebProducts; .NET CLR 1.0.3705; .NET CLR 1.1.4322; Media Center PC 3.1; .NET CLR 2.0.50727)";
                hwr1.Accept = "image/gif, image/x-xbitmap, image/jpeg, image/pjpeg, application/vnd.ms-excel, application/vnd.ms-powerpoint, application/msword, application/x-shockwave-flash, */*";
                
                HttpWebResponse hwResp1 = (HttpWebResponse)hwr1.GetResponse();
                hwResp1.Close();
            }
            catch (Exception)
            {
            }
        
        }

        private void contextMenuStrip1_Opening(object sender, System.ComponentModel.CancelEventArgs e)
        {

        }

        /// <summary>
        /// Holds the timer, tooltip and context menu so that Dispose releases them together with
        /// the form.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        private ToolStrip toolStrip1;
        private Timer timer1;
        private ToolStripTextBox toolStripTextBox1;
        public ToolStripDropDownButton toolStripDropDownButton1;
        private ToolStripButton toolStripButton1;
        private HelpProvider helpProvider1;
        public ToolStripProgressBar toolStripProgressBar1;
        public ToolStripStatusLabel toolStripStatusLabel1;
        private ToolStripStatusLabel toolStripStatusLabel2;
        public StatusStrip statusStrip1;
        private ToolTip toolTip1;
        private ToolStripSeparator toolStripSeparator2;
        private ToolStripDropDownButton toolStripDropDownButton3;
        private ToolStripMenuItem sortByToolStripMenuItem;
        private ToolStripMenuItem titleToolStripMenuItem;
        private ToolStripMenuItem lengthToolStripMenuItem;
        private ToolStripMenuItem autoplayNextVideoToolStripMenuItem1;
        private ToolStripMenuItem onToolStripMenuItem1;
        private ToolStripMenuItem offToolStripMenuItem1;
        private ToolStripButton toolStripDropDownButton2;
        private ContextMenuStrip contextMenuStrip1;
        private ToolStripMenuItem moveUpToolStripMenuItem1;
        private ToolStripMenuItem moveDownToolStripMenuItem1;
        private ToolStripMenuItem deleteToolStripMenuItem1;
        private ToolStripMenuItem saveToFavoritesToolStripMenuItem;
        private ToolStripMenuItem newPlaylistToolStripMenuItem1;
        private ToolStripMenuItem emailToolStripMenuItem;
        private ToolStripMenuItem openInNewWindowToolStripMenuItem;

        /// <summary>
        /// The components container is released only on an explicit dispose. The base call runs in
        /// every case.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Creates every control, suspends layout while sizes, images and event wiring are set,
        /// then resumes it. Equal minimum and maximum sizes with maximize off fix the window at 422
        /// by 506. The search box sends both Click and Enter to the placeholder handler. The list
        /// uses owner drawing with variable row heights, and its context menu holds the move,
        /// delete, favorites, playlist, e-mail and new-window actions.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(Form1));
            this.toolStrip1 = new ToolStrip();
            this.toolStripDropDownButton1 = new ToolStripDropDownButton();
            this.toolStripDropDownButton3 = new ToolStripDropDownButton();
            this.sortByToolStripMenuItem = new ToolStripMenuItem();
            this.titleToolStripMenuItem = new ToolStripMenuItem();
            this.lengthToolStripMenuItem = new ToolStripMenuItem();
            this.autoplayNextVideoToolStripMenuItem1 = new ToolStripMenuItem();
            this.onToolStripMenuItem1 = new ToolStripMenuItem();
            this.offToolStripMenuItem1 = new ToolStripMenuItem();
            this.toolStripTextBox1 = new ToolStripTextBox();
            this.toolStripButton1 = new ToolStripButton();
            this.toolStripSeparator2 = new ToolStripSeparator();
            this.toolStripDropDownButton2 = new ToolStripButton();
            this.timer1 = new Timer(this.components);
            this.helpProvider1 = new HelpProvider();
            this.toolStripProgressBar1 = new ToolStripProgressBar();
            this.toolStripStatusLabel1 = new ToolStripStatusLabel();
            this.toolStripStatusLabel2 = new ToolStripStatusLabel();
            this.statusStrip1 = new StatusStrip();
            this.toolTip1 = new ToolTip(this.components);
            this.exListBox1 = new exListBox();
            this.contextMenuStrip1 = new ContextMenuStrip(this.components);
            this.moveUpToolStripMenuItem1 = new ToolStripMenuItem();
            this.moveDownToolStripMenuItem1 = new ToolStripMenuItem();
            this.deleteToolStripMenuItem1 = new ToolStripMenuItem();
            this.saveToFavoritesToolStripMenuItem = new ToolStripMenuItem();
            this.newPlaylistToolStripMenuItem1 = new ToolStripMenuItem();
            this.emailToolStripMenuItem = new ToolStripMenuItem();
            this.openInNewWindowToolStripMenuItem = new ToolStripMenuItem();
            this.toolStrip1.SuspendLayout();
            this.contextMenuStrip1.SuspendLayout();
            this.statusStrip1.SuspendLayout();
            this.SuspendLayout();
            // 
            // toolStrip1
            // 
            this.toolStrip1.BackColor = SystemColors.Control;
            this.toolStrip1.CanOverflow = false;
            this.toolStrip1.Items.AddRange(new ToolStripItem[] {
                this.toolStripDropDownButton1,
                this.toolStripDropDownButton3,
                this.toolStripTextBox1,
                this.toolStripButton1,
                this.toolStripSeparator2,
                this.toolStripDropDownButton2});
            this.toolStrip1.Location = new Point(0, 0);
            this.toolStrip1.Name = "toolStrip1";
            this.toolStrip1.Padding = new Padding(0, 0, 2, 0);
            this.toolStrip1.Size = new Size(414, 28);
            this.toolStrip1.TabIndex = 15;
            this.toolStrip1.Text = "toolStrip1";
            this.toolStrip1.MouseEnter += new EventHandler(this.Form1_MouseEnter);
            this.toolStrip1.ItemClicked += new ToolStripItemClickedEventHandler(this.toolStrip1_ItemClicked);
            // 
            // toolStripDropDownButton1
            // 
            this.toolStripDropDownButton1.DisplayStyle = ToolStripItemDisplayStyle.Image;
            this.toolStripDropDownButton1.Image = global::WindowsApplication1.Properties.Resources.rss_ico;
            this.toolStripDropDownButton1.ImageScaling = ToolStripItemImageScaling.None;
            this.toolStripDropDownButton1.ImageTransparentColor = Color.Magenta;
            this.toolStripDropDownButton1.Name = "toolStripDropDownButton1";
            this.toolStripDropDownButton1.Size = new Size(29, 25);
            this.toolStripDropDownButton1.Text = "toolStripDropDownButton1";
            this.toolStripDropDownButton1.ToolTipText = "Video Channels";
            this.toolStripDropDownButton1.Click += new EventHandler(this.toolStripDropDownButton1_Click);
            // 
            // toolStripDropDownButton3
            // 
            this.toolStripDropDownButton3.DisplayStyle = ToolStripItemDisplayStyle.Image;
            this.toolStripDropDownButton3.DropDownItems.AddRange(new ToolStripItem[] {
                this.sortByToolStripMenuItem,
                this.autoplayNextVideoToolStripMenuItem1});
            this.toolStripDropDownButton3.Image = global::WindowsApplication1.Properties.Resources.wrench_orange;
            this.toolStripDropDownButton3.ImageTransparentColor = Color.Magenta;
            this.toolStripDropDownButton3.Name = "toolStripDropDownButton3";
            this.toolStripDropDownButton3.Size = new Size(29, 25);
            this.toolStripDropDownButton3.Text = "toolStripDropDownButton3";
            this.toolStripDropDownButton3.ToolTipText = "Options";
            // 
            // sortByToolStripMenuItem
            // 
            this.sortByToolStripMenuItem.DropDownItems.AddRange(new ToolStripItem[] {
                this.titleToolStripMenuItem,
                this.lengthToolStripMenuItem});
            this.sortByToolStripMenuItem.Image = global::WindowsApplication1.Properties.Resources.application_put;
            this.sortByToolStripMenuItem.Name = "sortByToolStripMenuItem";
            this.sortByToolStripMenuItem.Size = new Size(205, 22);
            this.sortByToolStripMenuItem.Text = "Sort by...";
            // 
            // titleToolStripMenuItem
            // 
            this.titleToolStripMenuItem.Image = global::WindowsApplication1.Properties.Resources.atoz;
            this.titleToolStripMenuItem.Name = "titleToolStripMenuItem";
            this.titleToolStripMenuItem.Size = new Size(120, 22);
            this.titleToolStripMenuItem.Text = "Title";
            this.titleToolStripMenuItem.Click += new EventHandler(this.titleToolStripMenuItem_Click);
            // 
            // lengthToolStripMenuItem
            // 
            this.lengthToolStripMenuItem.Image = global::WindowsApplication1.Properties.Resources.time;
            this.lengthToolStripMenuItem.Name = "lengthToolStripMenuItem";
            this.lengthToolStripMenuItem.Size = new Size(120, 22);
            this.lengthToolStripMenuItem.Text = "Length";
            this.lengthToolStripMenuItem.Click += new EventHandler(this.lengthToolStripMenuItem_Click);
            // 
            // autoplayNextVideoToolStripMenuItem1
            // 
            this.autoplayNextVideoToolStripMenuItem1.DropDownItems.AddRange(new ToolStripItem[] {
                this.onToolStripMenuItem1,
                this.offToolStripMenuItem1});
            this.autoplayNextVideoToolStripMenuItem1.Image = global::WindowsApplication1.Properties.Resources.arrow_rotate_clockwise;
            this.autoplayNextVideoToolStripMenuItem1.Name = "autoplayNextVideoToolStripMenuItem1";
            this.autoplayNextVideoToolStripMenuItem1.Size = new Size(205, 22);
            this.autoplayNextVideoToolStripMenuItem1.Text = "Autoplay next video";
            // 
            // onToolStripMenuItem1
            // 
            this.onToolStripMenuItem1.Image = global::WindowsApplication1.Properties.Resources.tick;
            this.onToolStripMenuItem1.Name = "onToolStripMenuItem1";
            this.onToolStripMenuItem1.Size = new Size(97, 22);
            this.onToolStripMenuItem1.Text = "On";
            this.onToolStripMenuItem1.Click += new EventHandler(this.onToolStripMenuItem1_Click);
            // 
            // offToolStripMenuItem1
            // 
            this.offToolStripMenuItem1.Name = "offToolStripMenuItem1";
            this.offToolStripMenuItem1.Size = new Size(97, 22);
            this.offToolStripMenuItem1.Text = "Off";
            this.offToolStripMenuItem1.Click += new EventHandler(this.offToolStripMenuItem1_Click);
            // 
            // toolStripTextBox1
            // 
            this.toolStripTextBox1.AcceptsReturn = true;
            this.toolStripTextBox1.AutoCompleteMode = AutoCompleteMode.SuggestAppend;
            this.toolStripTextBox1.AutoSize = false;
            this.toolStripTextBox1.BackColor = Color.White;
            this.toolStripTextBox1.Font = new Font("Tahoma", 10.2F, FontStyle.Italic, GraphicsUnit.Point, ((byte)(0)));
            this.toolStripTextBox1.Name = "toolStripTextBox1";
            this.toolStripTextBox1.Size = new Size(280, 28);
            this.toolStripTextBox1.Text = "Video Search";
            this.toolStripTextBox1.Click += new EventHandler(this.toolStripTextBox1_Click_1);
            this.toolStripTextBox1.Enter += new EventHandler(this.toolStripTextBox1_Click_1);
            // 
            // toolStripButton1
            // 
            this.toolStripButton1.DisplayStyle = ToolStripItemDisplayStyle.Image;
            this.toolStripButton1.Image = global::WindowsApplication1.Properties.Resources.zoom;
            this.toolStripButton1.ImageScaling = ToolStripItemImageScaling.None;
            this.toolStripButton1.ImageTransparentColor = Color.Magenta;
            this.toolStripButton1.Name = "toolStripButton1";
            this.toolStripButton1.Size = new Size(23, 25);
            this.toolStripButton1.Text = "toolStripButton1";
            this.toolStripButton1.ToolTipText = "Search";
            this.toolStripButton1.Click += new EventHandler(this.toolStripButton1_Click_2);
            // 
            // toolStripSeparator2
            // 
            this.toolStripSeparator2.Name = "toolStripSeparator2";
            this.toolStripSeparator2.Size = new Size(6, 28);
            // 
            // toolStripDropDownButton2
            // 
            this.toolStripDropDownButton2.DisplayStyle = ToolStripItemDisplayStyle.Image;
            this.toolStripDropDownButton2.Image = global::WindowsApplication1.Properties.Resources.folder_go;
            this.toolStripDropDownButton2.ImageTransparentColor = Color.Magenta;
            this.toolStripDropDownButton2.Name = "toolStripDropDownButton2";
            this.toolStripDropDownButton2.Size = new Size(23, 25);
            this.toolStripDropDownButton2.Text = "Downloaded Videos";
            this.toolStripDropDownButton2.Click += new EventHandler(this.toolStripDropDownButton2_Click);
            // 
            // toolStripProgressBar1
            // 
            this.toolStripProgressBar1.Name = "toolStripProgressBar1";
            this.toolStripProgressBar1.Size = new Size(100, 17);
            this.toolStripProgressBar1.Visible = false;
            // 
            // toolStripStatusLabel1
            // 
            this.toolStripStatusLabel1.BackColor = SystemColors.Control;
            this.toolStripStatusLabel1.ForeColor = Color.Black;
            this.toolStripStatusLabel1.Name = "toolStripStatusLabel1";
            this.toolStripStatusLabel1.Size = new Size(0, 18);
            // 
            // toolStripStatusLabel2
            // 
            this.toolStripStatusLabel2.ForeColor = SystemColors.Control;
            this.toolStripStatusLabel2.Name = "toolStripStatusLabel2";
            this.toolStripStatusLabel2.Size = new Size(0, 18);
            // 
            // statusStrip1
            // 
            this.statusStrip1.BackColor = SystemColors.Control;
            this.statusStrip1.Items.AddRange(new ToolStripItem[] {
                this.toolStripProgressBar1,
                this.toolStripStatusLabel1,
                this.toolStripStatusLabel2});
            this.statusStrip1.Location = new Point(0, 443);
            this.statusStrip1.Name = "statusStrip1";
            this.statusStrip1.Padding = new Padding(2, 0, 15, 0);
            this.statusStrip1.Size = new Size(414, 23);
            this.statusStrip1.SizingGrip = false;
            this.statusStrip1.TabIndex = 17;
            this.statusStrip1.Text = "statusStrip1";
            // 
            // toolTip1
            // 
            this.toolTip1.IsBalloon = true;
            this.toolTip1.ShowAlways = true;
            this.toolTip1.Popup += new PopupEventHandler(this.toolTip1_Popup);
            // 
            // exListBox1
            // 
            this.exListBox1.BackColor = SystemColors.ControlText;
            this.exListBox1.ContextMenuStrip = this.contextMenuStrip1;
            this.exListBox1.Cursor = Cursors.Arrow;
            this.exListBox1.DrawMode = DrawMode.OwnerDrawVariable;
            this.exListBox1.FormattingEnabled = true;
            this.exListBox1.ItemHeight = 66;
            this.exListBox1.Location = new Point(3, 36);
            this.exListBox1.Margin = new Padding(4);
            this.exListBox1.Name = "exListBox1";
            this.exListBox1.Size = new Size(406, 403);
            this.exListBox1.TabIndex = 0;
            this.exListBox1.DrawItem += new DrawItemEventHandler(this.exListBox1_DrawItem);
            this.exListBox1.SelectedIndexChanged += new EventHandler(this.exListBox1_SelectedIndexChanged);
            this.exListBox1.MouseUp += new MouseEventHandler(this.exListBox1_MouseUp);
            // 
            // contextMenuStrip1
            // 
            this.contextMenuStrip1.Items.AddRange(new ToolStripItem[] {
                this.moveUpToolStripMenuItem1,
                this.moveDownToolStripMenuItem1,
                this.deleteToolStripMenuItem1,
                this.saveToFavoritesToolStripMenuItem,
                this.newPlaylistToolStripMenuItem1,
                this.emailToolStripMenuItem,
                this.openInNewWindowToolStripMenuItem});
            this.contextMenuStrip1.Name = "contextMenuStrip1";
            this.contextMenuStrip1.Opening += new System.ComponentModel.CancelEventHandler(this.contextMenuStrip1_Opening);
            // 
            // moveUpToolStripMenuItem1
            // 
            this.moveUpToolStripMenuItem1.Image = global::WindowsApplication1.Properties.Resources.arrow_up;
            this.moveUpToolStripMenuItem1.Name = "moveUpToolStripMenuItem1";
            this.moveUpToolStripMenuItem1.Text = "Move up";
            this.moveUpToolStripMenuItem1.Click += new EventHandler(this.moveUpToolStripMenuItem1_Click);
            // 
            // moveDownToolStripMenuItem1
            // 
            this.moveDownToolStripMenuItem1.Image = global::WindowsApplication1.Properties.Resources.arrow_down;
            this.moveDownToolStripMenuItem1.Name = "moveDownToolStripMenuItem1";
            this.moveDownToolStripMenuItem1.Text = "Move down";
            this.moveDownToolStripMenuItem1.Click += new EventHandler(this.moveDownToolStripMenuItem1_Click);
            // 
            // deleteToolStripMenuItem1
            // 
            this.deleteToolStripMenuItem1.Image = global::WindowsApplication1.Properties.Resources.delete;
            this.deleteToolStripMenuItem1.Name = "deleteToolStripMenuItem1";
            this.deleteToolStripMenuItem1.Text = "Delete";
            this.deleteToolStripMenuItem1.Click += new EventHandler(this.deleteToolStripMenuItem1_Click);
            // 
            // saveToFavoritesToolStripMenuItem
            // 
            this.saveToFavoritesToolStripMenuItem.Image = global::WindowsApplication1.Properties.Resources.favorites;
            this.saveToFavoritesToolStripMenuItem.Name = "saveToFavoritesToolStripMenuItem";
            this.saveToFavoritesToolStripMenuItem.Text = "Save to favorites";
            this.saveToFavoritesToolStripMenuItem.Click += new EventHandler(this.saveToFavoritesToolStripMenuItem_Click);
            // 
            // newPlaylistToolStripMenuItem1
            // 
            this.newPlaylistToolStripMenuItem1.Image = global::WindowsApplication1.Properties.Resources.application_view_list;
            this.newPlaylistToolStripMenuItem1.Name = "newPlaylistToolStripMenuItem1";
            this.newPlaylistToolStripMenuItem1.Text = "New playlist...";
            this.newPlaylistToolStripMenuItem1.Click += new EventHandler(this.newPlaylistToolStripMenuItem1_Click);
            // 
            // emailToolStripMenuItem
            // 
            this.emailToolStripMenuItem.Image = global::WindowsApplication1.Properties.Resources.sendto;
            this.emailToolStripMenuItem.Name = "emailToolStripMenuItem";
            this.emailToolStripMenuItem.Text = "E-mail this video";
            this.emailToolStripMenuItem.Click += new EventHandler(this.emailToolStripMenuItem_Click);
            // 
            // openInNewWindowToolStripMenuItem
            // 
            this.openInNewWindowToolStripMenuItem.Image = global::WindowsApplication1.Properties.Resources.film_go;
            this.openInNewWindowToolStripMenuItem.Name = "openInNewWindowToolStripMenuItem";
            this.openInNewWindowToolStripMenuItem.Text = "Open in new window";
            this.openInNewWindowToolStripMenuItem.Click += new EventHandler(this.openInNewWindowToolStripMenuItem_Click);
            // 
            // Form1
            // 
            this.AutoScaleDimensions = new SizeF(9F, 18F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.BackColor = SystemColors.ControlText;
            this.ClientSize = new Size(414, 466);
            this.Controls.Add(this.statusStrip1);
            this.Controls.Add(this.toolStrip1);
            this.Controls.Add(this.exListBox1);
            this.Font = new Font("Microsoft Sans Serif", 9F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            this.Icon = ((Icon)(resources.GetObject("$this.Icon")));
            this.KeyPreview = true;
            this.MaximizeBox = false;
            this.MaximumSize = new Size(422, 506);
            this.MinimumSize = new Size(422, 506);
            this.Name = "Form1";
            this.Text = "Altalio Video Browser";
            this.KeyPress += new KeyPressEventHandler(this.Form1_KeyPress);
            this.Load += new EventHandler(this.Form1_Load);
            this.toolStrip1.ResumeLayout(false);
            this.toolStrip1.PerformLayout();
            this.contextMenuStrip1.ResumeLayout(false);
            this.statusStrip1.ResumeLayout(false);
            this.statusStrip1.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();
        }
        }
}
