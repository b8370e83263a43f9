/*
 * Loads one video RSS feed on a BackgroundWorker and puts the results into the main form's list.
 * The constructor starts the worker at once, and retrieveRSS runs on the worker thread. It picks
 * an item parser by a word found in the feed URL, downloads each thumbnail and adds an
 * exListBoxItem to the shared Form1.staticVar.videos list under a lock. Progress goes back through
 * ReportProgress to the form's progress bar, and the completion handler moves the shared list into
 * exListBox1 and then empties it. The append flag decides whether the list box is cleared first
 * and how empty feeds and load failures are treated, so that several instances can fill one list
 * as a search.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using System.Xml.XPath;
using System.Net;
using System.Drawing;
using System.IO;


namespace WindowsApplication1
{
    /// <summary>
    /// Each instance loads exactly one feed; nothing restarts the worker once it has run, so a new
    /// feed needs a new instance.
    /// </summary>
    public class videoRSS
    {
        /// <summary>
        /// False for a single feed that replaces the list, true for one of several search feeds
        /// that add to it. It changes the list clearing, the progress divisor, the empty-feed rule
        /// and the load-failure rule.
        /// </summary>
        private bool append = false;

        /// <summary>
        /// Progress is only reported when it rises above this value, so the bar never moves
        /// backwards and most items send no message.
        /// </summary>
        private int highestPercentageReached = 0;

        /// <summary>
        /// Owned by this instance alone; cancel and isBusy act on this worker only.
        /// </summary>
        private BackgroundWorker backgroundWorker1 = new BackgroundWorker();

        /// <summary>
        /// The worker starts before the constructor returns, so the caller gets an instance that is
        /// already running.
        /// </summary>
        public videoRSS(String videoRSSURL, bool _append)
        {
            // Set before RunWorkerAsync, because retrieveRSS and the completion handler both read
            // it.
            append = _append;

            // Flags and handlers must be in place before the start call, or the first progress
            // report or cancel request would find them missing.
            InitializeBackgoundWorker();
            // The URL travels as the worker argument and comes back as e.Argument in the DoWork
            // handler.
            backgroundWorker1.RunWorkerAsync(videoRSSURL);
        }


        /// <summary>
        /// Must run before RunWorkerAsync and only once, since each call adds the three handlers
        /// again.
        /// </summary>
        private void InitializeBackgoundWorker()
        {
            // Without this flag ReportProgress throws InvalidOperationException, which would end
            // the work through the outer catch.
            backgroundWorker1.WorkerReportsProgress = true;
            // Without this flag CancelAsync throws InvalidOperationException, so cancel depends on
            // it.
            backgroundWorker1.WorkerSupportsCancellation = true;
            backgroundWorker1.DoWork += new DoWorkEventHandler(backgroundWorker1_DoWork);
            backgroundWorker1.RunWorkerCompleted += new RunWorkerCompletedEventHandler(backgroundWorker1_RunWorkerCompleted);
            backgroundWorker1.ProgressChanged += new ProgressChangedEventHandler(backgroundWorker1_ProgressChanged);
        }


        // Sets the task to a collection of long operations that can perfom
        // in the background with regular updates being sent back to the user
        private void backgroundWorker1_DoWork(object sender, DoWorkEventArgs e)
        {
            // The sender is the worker itself, passed on so that retrieveRSS can read
            // CancellationPending and report progress.
            BackgroundWorker worker = sender as BackgroundWorker;

            // The same DoWorkEventArgs goes along, because retrieveRSS sets e.Cancel on it and
            // that value becomes Cancelled in the completion handler.
            this.retrieveRSS((string)e.Argument, worker, e);
        }


        // Occurs when the background process has completed
        // either naturally, it encountered an exception or 
        // the user has cancelled the process midway through.
        private void backgroundWorker1_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            // A single feed that could not be loaded lands here, and the list keeps what it shows.
            if (e.Error != null)
            {           
                // e.Error is only set when retrieveRSS rethrows, which happens just for a single
                // feed whose document could not be loaded.
                MessageBox.Show(e.Error.Message);
                // The bar is hidden while the status label stays visible, so the previous count
                // text remains on screen.
                Form1.staticVar.toolStripProgressBar1.Visible = false;
                Form1.staticVar.toolStripStatusLabel1.Visible = true;
            }
            else if (e.Cancelled)
            {
                // A cancelled load clears whatever items were collected so far, from this loader
                // and from any other still writing to the shared list.
                lock (Form1.staticVar.videos)
                {
                    // Items already moved into exListBox1 stay there; only the shared buffer is
                    // emptied.
                    Form1.staticVar.videos.Clear();
                }

                // The bar is set to full before being hidden, so the next load starts from a known
                // value.
                Form1.staticVar.toolStripProgressBar1.Value = 100;
                Form1.staticVar.toolStripProgressBar1.Visible = false;
                // Unlike the error case, the status label is hidden here too.
                Form1.staticVar.toolStripStatusLabel1.Visible = false;
            }
            else
            {
                // A single feed replaces the list box contents; a search feed adds to them.
                if (!append)
                {
                    // BeginUpdate and EndUpdate around Clear hold back repainting until the box is
                    // empty.
                    Form1.staticVar.exListBox1.BeginUpdate();
                    Form1.staticVar.exListBox1.Items.Clear();
                    Form1.staticVar.exListBox1.EndUpdate();
                }

                // A second update block wraps the adding of items below, which ends inside the
                // lock.
                Form1.staticVar.exListBox1.BeginUpdate();
                Form1.staticVar.toolStripStatusLabel1.Visible = true;

                // Loaders that are still running add to the shared list from their own threads, so it
                // is copied and emptied under a lock.
                lock (Form1.staticVar.videos)
                {
                    // Items are added in the order the loaders put them into the shared list,
                    // which for several search feeds can interleave their items.
                    for(int i=0;i<Form1.staticVar.videos.Count;i++)
                    {
                        // The same exListBoxItem objects are added; they are not rebuilt here.
                        Form1.staticVar.exListBox1.Items.Add(Form1.staticVar.videos[i]);
                    }
                    // Set after the loop, so that the last loader to end shows the total even when
                    // it brought no items of its own.
                    Form1.staticVar.toolStripStatusLabel1.Text = Form1.staticVar.exListBox1.Items.Count.ToString() + " videos";

                    // Repainting resumes here, before the busy check below may still change the
                    // status text.
                    Form1.staticVar.exListBox1.EndUpdate();

                    // If any other loader in Form1.staticVar.videoSearch still reports busy, the
                    // text is replaced with a still-searching message. For example, 12 items with
                    // one loader busy read "12 videos found - still searching...".
                    for (int i = 0; i < Form1.staticVar.videoSearch.Length; i++)
                    {
                        // Entries of the array may be null, and those are skipped.
                        if (Form1.staticVar.videoSearch[i] != null)
                        {
                            if (Form1.staticVar.videoSearch[i].isBusy() == true)
                            {
                                Form1.staticVar.toolStripStatusLabel1.Text = Form1.staticVar.exListBox1.Items.Count.ToString() + " videos found - still searching...";
                            }
                        }
                    }


                    // Emptying the shared list here means the next loader to finish only adds
                    // items that arrived after this point, so no item reaches the list box twice.
                    Form1.staticVar.videos.Clear();
                }
                // The bar is filled and hidden whether or not other loaders are still running.
                Form1.staticVar.toolStripProgressBar1.Value = 100;
                Form1.staticVar.toolStripProgressBar1.Visible = false;
            }
        }


        /// <summary>
        /// Runs for each ReportProgress call from retrieveRSS and sets the form's progress bar from
        /// the given percentage.
        /// </summary>
        void backgroundWorker1_ProgressChanged(object sender, ProgressChangedEventArgs e)
        {
            // Values above 100 are dropped. With the fixed search divisor the shared count can
            // pass it, e.g. 250 items over 235 gives 106.
            if (e.ProgressPercentage <= 100)
            {
                Form1.staticVar.toolStripProgressBar1.Value = e.ProgressPercentage;
            }

        }

        /// <summary>
        /// This only asks for a stop: retrieveRSS checks CancellationPending at the start of each
        /// item, so the item being parsed, with its thumbnail download, finishes first.
        /// </summary>
        public void cancel()
        {
            backgroundWorker1.CancelAsync();
        }

        /// <summary>
        /// Read by other loaders' completion handlers to choose between the final count text and
        /// the still-searching text.
        /// </summary>
        public bool isBusy()
        {
            return backgroundWorker1.IsBusy;
        }

        /// <summary>
        /// Maps a feed-supplied relative thumbnail name into the data folder that Form1 creates
        /// under Program Files. After normalisation the full path must still start with that
        /// folder, so a name such as "..\\x.jpg" that resolves outside it is rejected.
        /// </summary>
        private static string resolveLocalThumbnail(string name)
        {
            // The folder path is normalised once, so that the prefix test compares two full paths
            // in the same form.
            string baseDir = Path.GetFullPath(Environment.GetFolderPath(Environment.SpecialFolder.ProgramFiles) + "\\Altalio\\");
            // The feed value is joined to the folder as text, so a name starting with a separator
            // or containing ".." is resolved by GetFullPath before the check.
            string fullPath = Path.GetFullPath(baseDir + name);
            // baseDir ends in a separator, so a sibling folder whose name only begins with the
            // same letters does not pass the prefix test.
            if (!fullPath.StartsWith(baseDir, StringComparison.OrdinalIgnoreCase))
            {
                // The exception is caught in the retrieveRSS branch that called this method, so
                // the item is shown as an error and not added.
                throw new FileNotFoundException("Thumbnail not found.", name);
            }
            // The returned path is handed straight to Image.FromFile.
            return fullPath;
        }
        
        /// <summary>
        /// Runs on the worker thread. It loads the feed, counts its items, then parses one item per
        /// pass in a branch chosen by the feed URL, adding each finished item to the shared list
        /// and reporting progress. It ends on cancellation, on the last item or on an exception.
        /// </summary>
        private void retrieveRSS(string rssFeedStr, BackgroundWorker worker, DoWorkEventArgs e)
        {
            // Given to each item as its id and raised once per parsed item, even when that item
            // fails and is not added, so ids follow feed position with gaps.
            int tempId = 0;
            // Left null until the load succeeds, so the outer catch can tell a load failure from a
            // failure later in parsing.
            XPathDocument doc = null;
            try
            {
                // The feed URL is loaded synchronously on the worker thread. Any load or parse
                // failure falls through to the outer catch: a single feed that could not be loaded
                // passes it on, and otherwise the worker ends as completed with the items so far.
                doc = new XPathDocument(rssFeedStr);

                // One navigator over the whole document; each item below gets its own navigator
                // from the iterator.
                XPathNavigator nav = doc.CreateNavigator();
                // Only item elements under rss/channel are read, so feeds of another layout yield
                // zero items.
                XPathNodeIterator iter = nav.Select("//rss/channel/item");

                // Counted once, before the loop; the count is used as the progress divisor for a
                // single feed.
                int count = iter.Count;
                // A single feed with no items is treated as a cancellation, so the completion handler
                // clears state instead of replacing the list with nothing. A search's feed just
                // ends, since that clearing would drop what the search's other feeds collected.
                if (count == 0 && !append)
                {
                    // Calling cancel also sets CancellationPending, but e.Cancel is what both
                    // skips the loop and marks the run as cancelled.
                    this.cancel();
                    e.Cancel = true;
                }

                // e.Cancel is tested after MoveNext, so setting it, either above or inside the
                // loop, ends the loop before the next item is parsed.
                while (iter.MoveNext() && !e.Cancel)
                {
                    // Checked once per item, which is the only place a cancel request takes
                    // effect.
                    if (worker.CancellationPending)
                    {
                        // Setting e.Cancel both ends the loop and makes the completion handler
                        // take its cancelled path.
                        e.Cancel = true;
                    }
                    else
                    {
                        // Only the first title child is read. The branches below are chosen by
                        // testing the feed URL for "google", "ifilm", "metacafe" and "dailymotion"
                        // in that order, so the first word found wins, and any other URL falls to
                        // the enclosure-based branch at the end.
                        XPathNavigator itemNav = iter.Current;
                        XPathNodeIterator title = itemNav.Select("title");
                        title.MoveNext();
                        XPathNavigator titleNew = title.Current;

                        // this is for google
                        if (rssFeedStr.Contains("google"))
                        {
                            // Video ID
                            XPathNodeIterator url = itemNav.Select("guid");
                            url.MoveNext();
                            XPathNavigator newUrl = url.Current;
                            String newUrl1 = newUrl.Value;
                            int pFrom;
                            int pTo;
                            // If "?docid" is missing, IndexOf returns -1 and pFrom becomes 6, so
                            // the slice starts at the seventh character.
                            pFrom = newUrl1.IndexOf("?docid") + "?docid=".Length;
                            pTo = newUrl1.Length;
                            String videoID;
                            videoID = newUrl1.Substring(pFrom, pTo - pFrom);

                            // Thumbnail
                            XPathNodeIterator g = itemNav.Select("*[contains(name(), 'media:group')]");
                            // The thumbnail, content and duration values of this branch are all
                            // read inside the first media:group element.
                            g.MoveNext();
                            XPathNavigator gNav = g.Current;
                            XPathNodeIterator thumburl = gNav.Select("*[contains(name(), 'media:thumbnail')]/@url");
                            thumburl.MoveNext();
                            XPathNavigator thumburlNav = thumburl.Current;
                            
                            // flv video
                            XPathNodeIterator flvIterator = gNav.Select("*[contains(name(), 'media:content')]");
                            String flvVideo = "";
                            // Every media:content is checked and the last one with type
                            // video/x-flv wins; with none, the flv link stays empty.
                            while (flvIterator.MoveNext())
                            {
                                if (flvIterator.Current.GetAttribute("type","") == "video/x-flv")
                                {
                                    flvVideo = flvIterator.Current.GetAttribute("url", "");
                                }
                            }


                            // Duration
                            XPathNodeIterator duration = gNav.Select("*[contains(name(), 'media:content')]/@duration");
                            // Duration comes from the first media:content that carries a duration
                            // attribute, not necessarily the flv one chosen above.
                            duration.MoveNext();
                            XPathNavigator durationNav = duration.Current;


                            // Video URL
                            XPathNodeIterator videoURL = gNav.Select("*[contains(name(), 'media:content')]/@url");
                            videoURL.MoveNext();
                            XPathNavigator videoURLNav = videoURL.Current;
                            String url2 = "";

                            // The playback URL gets an autoplay suffix whose spelling depends on
                            // whether the content URL contains "google".
                            if (videoURLNav.Value.Contains("google"))
                            {
                                url2 = videoURLNav.Value + "&autoPlay=true";
                            }
                            else
                            {
                                url2 = videoURLNav.Value + "&autoplay=1";
                            }

                            Image img = null;

                            // A failure in the download, the image decode or Int32.Parse of the
                            // duration leaves the item out with no message, and parsing moves on
                            // to the next item.
                            try
                            {
                                WebClient wc = new WebClient(); 
                                // The thumbnail is fetched synchronously on the worker thread, one
                                // item at a time.
                                Stream stream = wc.OpenRead(thumburlNav.Value);
                                img = Image.FromStream(stream);
                                stream.Close();

                                // Other loaders and the completion handler use the same list, so
                                // every change goes through a lock on it.
                                lock (Form1.staticVar.videos)
                                {
                                    Form1.staticVar.videos.Add(new exListBoxItem(tempId, titleNew.Value, "", img, url2, thumburlNav.Value, Int32.Parse(durationNav.Value),"",flvVideo));
                                }
                            }
                            catch (Exception ex)
                            {
                            }

                            // For a single feed the divisor is the item count. For 20 items and 5
                            // in the shared list, (5 / 20f) * 100 gives 25.
                            float totalCount = count;

                            // Search feeds share one list whose final size is unknown, so a fixed
                            // divisor is used instead.
                            if (append)
                            {
                                // With 235, 47 items in the shared list give 20 percent; more than
                                // 235 items pass 100, which the progress handler drops.
                                totalCount = 235;
                            }

                            // The shared list count includes items from other loaders, not only
                            // this feed's, and the float divisor keeps the division from
                            // truncating to 0.
                            int percentComplete = (int)((Form1.staticVar.videos.Count / totalCount) * 100);

                            // Only rises are reported; a shared list emptied by a completion
                            // handler drops the value and sends nothing until it rises again.
                            if (percentComplete > highestPercentageReached)
                            {
                                highestPercentageReached = percentComplete;
                                worker.ReportProgress(percentComplete);
                            }

                            // Raised outside the try, so a failed item still uses up its id.
                            tempId++;
                        }


                        // this is for iFilm
                        else if (rssFeedStr.Contains("ifilm"))
                        {
                            // The id lies between "video/" and "?ns" in the link, e.g.
                            // ".../video/abc?ns=x" gives "abc".
                            XPathNodeIterator url = itemNav.Select("link");
                            url.MoveNext();
                            XPathNavigator newUrl = url.Current;
                            int pFrom, pTo;
                            pFrom = newUrl.Value.IndexOf("video/") + "video/".Length;
                            // If "?ns" is missing, pTo is -1 and Substring throws, which leaves
                            // through the outer catch and ends the whole loop.
                            pTo = newUrl.Value.IndexOf("?ns");
                            String videoID;
                            videoID = newUrl.Value.Substring(pFrom, pTo - pFrom);
                            
                            // The player URL is built from the id, with tempId added as its rnd
                            // value.
                            String swfURL = "http://www.ifilm.com/flash/product/efp/player.swf?flvbaseclip=" + videoID + "&rnd=" + tempId;

                            XPathNodeIterator img = itemNav.Select("description");
                            img.MoveNext();
                            XPathNavigator gNav = img.Current;
                            // The thumbnail URL is cut out of the description HTML: the +1 skips
                            // the character after "img src=", and the slice runs up to and
                            // including "width=168".
                            pFrom = gNav.Value.IndexOf("img src=") + "img src=".Length + 1;
                            pTo = gNav.Value.IndexOf("width=168") + "width=168".Length;
                            String imgURLString = gNav.Value.Substring(pFrom,pTo - pFrom);

                            // The description holds HTML-escaped text, so the &amp; sequences must
                            // be turned back into & before the URL can be requested.
                            Uri imgURL = new Uri(imgURLString.Replace("&amp;", "&"));

                            // The escaped string, not the unescaped Uri, is stored in the item as
                            // its thumbnail URL.
                            Image imgThumb = null;

                            try
                            {
                                WebClient wc = new WebClient();
                                Stream stream = wc.OpenRead(imgURL);
                                imgThumb = Image.FromStream(stream);
                                stream.Close();

                                lock (Form1.staticVar.videos)
                                {
                                    // Duration is passed as 0 and the flv link is left empty for
                                    // this branch.
                                    Form1.staticVar.videos.Add(new exListBoxItem(tempId, titleNew.Value, "", imgThumb, swfURL, imgURLString, 0, "",""));
                                }
                                
                            }
                            catch (Exception ex)
                            {
                            }

                            // Progress is computed as in the first branch.
                            float totalCount = count;

                            if (append)
                            {
                                totalCount = 235;
                            }

                            int percentComplete = (int)((Form1.staticVar.videos.Count / totalCount) * 100);

                            if (percentComplete > highestPercentageReached)
                            {
                                highestPercentageReached = percentComplete;
                                worker.ReportProgress(percentComplete);
                            }

                            // Counts this item, added or not.
                            tempId++;
                        }


                        // this is for metacafe
                        else if (rssFeedStr.Contains("metacafe"))
                        {
                            // Image URL
                            XPathNodeIterator thumburl = itemNav.Select("*[contains(name(), 'media:thumbnail')]/@url");
                            // Thumbnail, content and player values of this branch are read
                            // straight from the item, with no media:group between.
                            thumburl.MoveNext();
                            XPathNavigator thumburlNav = thumburl.Current;

                            // flv video
                            XPathNodeIterator flvIterator = itemNav.Select("*[contains(name(), 'media:content')]");
                            // Only the first media:content is read, and its url is taken as the
                            // flv link whatever its type.
                            flvIterator.MoveNext();
                            String flvVideo = flvIterator.Current.GetAttribute("url", "");

                            // duration
                            XPathNodeIterator duration = itemNav.Select("*[contains(name(), 'media:content')]/@duration");
                            // Int32.Parse below needs this duration to be a whole number, or the
                            // item is left out.
                            duration.MoveNext();
                            XPathNavigator durationNav = duration.Current;

                            // swf
                            XPathNodeIterator videoURL = itemNav.Select("*[contains(name(), 'media:player')]/@url");
                            videoURL.MoveNext();
                            XPathNavigator videoURLNav = videoURL.Current;
                            // The player URL is stored as the item's playback URL with no autoplay
                            // suffix added.
                            String metacafeURL = videoURLNav.Value;


                            Image imgThumb = null;

                            try
                            {
                                WebClient wc = new WebClient();
                                Stream stream = wc.OpenRead(thumburlNav.Value);
                                imgThumb = Image.FromStream(stream);
                                stream.Close();

                                lock (Form1.staticVar.videos)
                                {
                                    Form1.staticVar.videos.Add(new exListBoxItem(tempId, titleNew.Value, "", imgThumb, metacafeURL, thumburlNav.Value, Int32.Parse(durationNav.Value),"",flvVideo));
                                }

                            }
                            catch (Exception ex)
                            {
                            }

                            // Progress is computed as in the first branch.
                            float totalCount = count;

                            if (append)
                            {
                                totalCount = 235;
                            }

                            int percentComplete = (int)((Form1.staticVar.videos.Count / totalCount) * 100);

                            if (percentComplete > highestPercentageReached)
                            {
                                highestPercentageReached = percentComplete;
                                worker.ReportProgress(percentComplete);
                            }

                            // Counts this item, added or not.
                            tempId++;
                        }


                        // this is for dailymotion
                        else if (rssFeedStr.Contains("dailymotion"))
                        {
                            // Image URL
                            XPathNodeIterator thumburl = itemNav.Select("*[contains(name(), 'media:thumbnail')]/@url");
                            // The thumbnail is read from the item itself, while the duration and
                            // flv links come from its media:group.
                            thumburl.MoveNext();
                            XPathNavigator thumburlNav = thumburl.Current;

                            // Duration
                            XPathNodeIterator media = itemNav.Select("*[contains(name(), 'media:group')]");
                            media.MoveNext();
                            XPathNavigator mediaNav = media.Current;
                            XPathNodeIterator duration = mediaNav.Select("*[contains(name(), 'media:content')]/@duration");
                            duration.MoveNext();
                            XPathNavigator durationNav = duration.Current;


                            // An empty duration attribute becomes "0", so Int32.Parse accepts it
                            // and the item is still added.
                            String durationStr = durationNav.Value;
                            if (durationStr == "") { durationStr = "0"; }


                            // Video URL
                            XPathNodeIterator videoURL = itemNav.Select("guid");
                            videoURL.MoveNext();
                            XPathNavigator videoURLNav = videoURL.Current;
                            // The guid is used unchanged as the playback URL.
                            String url2 = videoURLNav.Value;

                            //flv video

                            XPathNodeIterator flvIterator = mediaNav.Select("*[contains(name(), 'media:content')]");
                            String flvVideo = "";
                            while (flvIterator.MoveNext())
                            {
                                // Only flv content with width 320 counts; of several matches the
                                // last one wins.
                                if (flvIterator.Current.GetAttribute("type","") == "video/x-flv" && flvIterator.Current.GetAttribute("width","") == "320")
                                {
                                    flvVideo = flvIterator.Current.GetAttribute("url", "");
                                }
                            }


                            Image imgThumb = null;

                            try
                            {
                                WebClient wc = new WebClient();
                                Stream stream = wc.OpenRead(thumburlNav.Value);
                                imgThumb = Image.FromStream(stream);
                                stream.Close();

                                lock (Form1.staticVar.videos)
                                {
                                    Form1.staticVar.videos.Add(new exListBoxItem(tempId, titleNew.Value, "", imgThumb, url2, thumburlNav.Value, Int32.Parse(durationStr), "",flvVideo));
                                }

                            }
                            catch (Exception ex)
                            {
                            }

                            // Progress is computed as in the first branch.
                            float totalCount = count;

                            if (append)
                            {
                                totalCount = 235;
                            }

                            int percentComplete = (int)((Form1.staticVar.videos.Count / totalCount) * 100);

                            if (percentComplete > highestPercentageReached)
                            {
                                highestPercentageReached = percentComplete;
                                worker.ReportProgress(percentComplete);
                            }

                            // Counts this item, added or not.
                            tempId++;
                        }

                        // this is for youtube
                        else
                        {
                            // Video URL
                            XPathNodeIterator url = itemNav.Select("enclosure/@url");
                            // Every feed not matched above is read here through the enclosure url,
                            // including feeds whose items come from "youtube", "google",
                            // "dailymotion" or "grouper" links.
                            url.MoveNext();
                            XPathNavigator newUrl = url.Current;
                            String url2 = newUrl.Value;

                            // for the url
                            if (newUrl.Value.Contains("youtube") && newUrl.Value.IndexOf(".swf") != -1) 
                            { 
                                int pTo = newUrl.Value.IndexOf(".swf");
                                url2 = newUrl.Value.Substring(0, pTo) + "&autoplay=1";
                            }

                            // Duration
                            XPathNavigator durationNav = null;
                            // The first and last cases both read enclosure/@duration; only
                            // "grouper" links read the media:content duration.
                            if (newUrl.Value.Contains("youtube") || newUrl.Value.Contains("google") || newUrl.Value.Contains("dailymotion"))
                            {
                                XPathNodeIterator durations = itemNav.Select("enclosure/@duration");
                                durations.MoveNext();
                                durationNav = durations.Current;
                            }
                            else if(newUrl.Value.Contains("grouper"))
                            {
                                XPathNodeIterator durations = itemNav.Select("*[contains(name(), 'media:content')]/@duration");
                                durations.MoveNext();
                                durationNav = durations.Current;
                            }
                            else
                            {
                                XPathNodeIterator durations = itemNav.Select("enclosure/@duration");
                                durations.MoveNext();
                                durationNav = durations.Current;
                            }

                            // Image URL
                            XPathNodeIterator thumburl = itemNav.Select("*[contains(name(), 'media:thumbnail')]/@url");
                            thumburl.MoveNext();
                            XPathNavigator thumburlNav = thumburl.Current;

                            Image imgThumb = null;
                            


                            try
                            {
                                // A value containing "http" is downloaded; anything else is
                                // treated as a file name inside the data folder.
                                if (thumburlNav.Value.Contains("http"))
                                {
                                    // Escaped &amp; sequences are turned back into & before the
                                    // URL is requested.
                                    Uri imgThumbURL = new Uri(thumburlNav.Value.Replace("&amp;", "&"));
                                    WebClient wc = new WebClient();
                                    Stream stream = wc.OpenRead(imgThumbURL);
                                    imgThumb = Image.FromStream(stream);
                                    stream.Close();
                                }
                                else
                                {
                                    // The name is checked and resolved by resolveLocalThumbnail,
                                    // which throws for paths outside the data folder.
                                    imgThumb = Image.FromFile(resolveLocalThumbnail(thumburlNav.Value));
                                }

                              

                                exListBoxItem newTile = null;

                                // For "grouper" links a duration above 1000 is divided by 1000,
                                // e.g. 125000 becomes 125; 1000 or less is kept as it is.
                                if (newUrl.Value.Contains("grouper") && Int32.Parse(durationNav.Value) > 1000)
                                {
                                    // The playback URL has every "ap~0" swapped for "ap~1" before
                                    // being stored.
                                    newTile = new exListBoxItem(tempId, titleNew.Value, "", imgThumb, url2.Replace("ap~0", "ap~1"), thumburlNav.Value, Int32.Parse(durationNav.Value) / 1000, "","");
                                }
                                else
                                {

                                    newTile = new exListBoxItem(tempId, titleNew.Value, "", imgThumb, url2.Replace("ap~0", "ap~1"), thumburlNav.Value, Int32.Parse(durationNav.Value),"","");

                                }
                                // Added under the same lock as in the other branches.
                                lock (Form1.staticVar.videos)
                                {
                                    Form1.staticVar.videos.Add(newTile);
                                }

                                
                            }
                            catch (Exception ex)
                            {
                                // Unlike the other branches, a failed item here is shown in a
                                // message box with the exception and the duration text, then
                                // parsing goes on.
                                MessageBox.Show(ex.ToString() + " : " + durationNav.Value);
                            }

                            // Progress is computed as in the first branch.
                            float totalCount = count;

                            if (append)
                            {
                                totalCount = 235;
                            }

                            int percentComplete = (int)((Form1.staticVar.videos.Count / totalCount) * 100);

                            if (percentComplete > highestPercentageReached)
                            {
                                highestPercentageReached = percentComplete;
                                worker.ReportProgress(percentComplete);
                            }

                            // Counts this item, added or not.
                            tempId++;
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // Only a single feed whose document never loaded passes the exception on, to
                // become e.Error in the completion handler. Any other failure is swallowed, and
                // the worker completes normally with the items gathered so far.
                if (!append && doc == null)
                {
                    // throw with no operand keeps the original exception and its stack trace.
                    throw;
                }
            }
           
        }
       
    }
}
