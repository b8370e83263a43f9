using System;
using System.IO;
using System.Net;
using System.Web;
using System.ComponentModel;
using System.Windows.Forms;

namespace WindowsApplication1
{
    /// <summary>
    /// Creating a downloader starts the download: the constructor shows its own progress window and
    /// starts its own BackgroundWorker, one of each per instance.
    /// </summary>
    public class downloader
    {
        private string _fileName;
        private string _filePath;
        /// <summary>
        /// Created with the instance, so it is owned by the thread that constructs the downloader,
        /// which is also the thread that calls Show.
        /// </summary>
        private DownloadProgress frmDownloadProgress = new DownloadProgress();
        private long _fileLength;
        private int _lastPercent = -1;
        BackgroundWorker backgroundWorker1 = new BackgroundWorker();

        public downloader(string sourceURL, string filePath)
        {
            this._filePath = filePath;
            // Reads a chain of static members; if any link is null, construction throws before the
            // window is shown or the worker starts.
            this.frmDownloadProgress.Text = "Downloading: " + Form1.staticVar._mediaPlayer._frmMediaPlayer._name;
            // Must come before Show, since every close and cancel path in the window calls cancel
            // on this instance.
            frmDownloadProgress.assignDownloader(this);
            frmDownloadProgress.Show();

            InitializeBackgoundWorker();

            // The URL reaches DoWork as e.Argument. Handlers are wired first so that no event is
            // missed.
            backgroundWorker1.RunWorkerAsync(sourceURL);
        }

        private void TestFileIOPermission(string path, string filename)
        {
            try
            {
                System.Security.Permissions.FileIOPermission f = new System.Security.Permissions.FileIOPermission(System.Security.Permissions.FileIOPermissionAccess.Read, path);
                f.PermitOnly();
                StreamWriter fWriter = new StreamWriter(path + "\\" + filename);
                fWriter.WriteLine("FileIOPermision success");
                fWriter.Close();
            }
            catch (System.Security.SecurityException x)
            {
                System.Windows.Forms.MessageBox.Show(x.StackTrace);
                return;
            }
        }

        /// <summary>
        /// Runs on the worker thread. _filePath is the target file itself, not a folder, so the
        /// folder to create is the text before its last backslash.
        /// </summary>
        private void downloadFile(string sourceURL, BackgroundWorker worker, DoWorkEventArgs e)
        {

            String url = sourceURL;
            if (url.Length > 0)
            {
                string filePath = _filePath;
                if (!Directory.Exists(filePath))
                {
                    // Try to create the directory.
                    string parentDir = filePath.Substring(0, filePath.LastIndexOf("\\"));
                    // With no backslash in the path, LastIndexOf gives -1 and Substring throws
                    // outside the try, so the error reaches RunWorkerCompleted as e.Error.
                    Directory.CreateDirectory(parentDir);
                }

                Stream streamRemote = null;
                FileStream streamLocal = null;
                try
                {
                    // Undoes the HTML escaping of ampersands so that query parameters stay
                    // separate.
                    HttpWebRequest webRequest = (HttpWebRequest)WebRequest.Create(new Uri(url.Replace("&amp;", "&")));

                    webRequest.AllowAutoRedirect = true;
                    
                    webRequest.UserAgent = "Mozilla/4.0 (compatible; MSIE 6.0; Windows NT 5.1; SV1; FunWebProducts; .NET CLR 1.0.3705; .NET CLR 1.1.4322; Media Center PC 3.1; .NET CLR 2.0.50727)";
                    webRequest.Accept = "image/gif, image/x-xbitmap, image/jpeg, image/pjpeg, application/vnd.ms-excel, application/vnd.ms-powerpoint, application/msword, application/x-shockwave-flash, */*";

                    HttpWebResponse response = (HttpWebResponse)webRequest.GetResponse();

                    try
                    {
                        // ContentLength is -1 when the server sends no length. Percentages then
                        // come out negative, the progress bar setter throws, and the empty catch
                        // in ProgressChanged drops the update.
                        _fileLength = response.ContentLength;
                    }
                    catch (Exception)
                    {
                    }

                    streamRemote = response.GetResponseStream();

                    // Checked before the local file is opened, so a download cancelled by now
                    // creates no file.
                    if (worker.CancellationPending == true)
                    {
                        e.Cancel = true;
                    }
                    else
                    {
                        // Create truncates any existing file of that name.
                        streamLocal = new FileStream(filePath, FileMode.Create, FileAccess.Write);

                        ReadWriteStream(streamRemote, streamLocal, worker, e);
                    }
                }
                catch (Exception error1)
                {
                    // Passed on, so RunWorkerCompleted shows it and keeps the window open.
                    throw new Exception("file download : " + error1.Message, error1);
                }
                finally
                {
                    if (streamRemote != null)
                    {
                        streamRemote.Close();
                    }
                    if (streamLocal != null)
                    {
                        streamLocal.Close();
                    }
                }
            }
        }

        /// <summary>
        /// Reads the whole stream into memory, doubling the buffer each time it fills, e.g. 32768,
        /// then 65536, then 131072. Returns null if the first Read yields nothing.
        /// </summary>
        public byte[] ReadFully(Stream stream, int initialLength, BackgroundWorker worker, System.ComponentModel.DoWorkEventArgs e)
        {
            // If we've been passed an unhelpful initial length, just
            // use 32K.
            if (initialLength < 1)
            {
                initialLength = 32768;
            }

            // Buffer for storing the response stream.
            byte[] buffer = new byte[initialLength];
            byte[] returnbuffer = null;
            // Offset within the buffer array at which to store the next
            // read.
            int position = 0;

            // Read the stream in chunks of 32K (or whatever initial size
            // was specified.)  We do this because we don't know what
            // incoming stream size to expect to begin with.  This will
            // most likely result in half-filled byte[] read buffers
            // each time, but we'll cope with that later.

            int chunk;

            while ((chunk = stream.Read(buffer, position, buffer.Length - position)) > 0 && e.Cancel == false)
            {
                if (worker.CancellationPending == true)
                {
                    e.Cancel = true;
                }
                else
                {
                    position += chunk;

                    // If position is the same as buffer length
                    // we've filled the buffer and should try to
                    // extend it.
                    if (position == buffer.Length)
                    {
                        // We want to try reading one more byte
                        int nextByte = stream.ReadByte();
                        // If it was -1, we're at EOF, so just return
                        // what we've got here.
                        if (nextByte == -1)
                        {
                            // The buffer was filled exactly, so it is returned as is, without a
                            // trimmed copy.
                            return buffer;
                        }

                        // Otherwise, we resize the buffer array
                        // (allocating twice as much space as we
                        // currently have) and add in the byte
                        // we just read.
                        byte[] newBuffer = new byte[buffer.Length * 2];

                        // Copy over what we've already received...
                        Array.Copy(buffer, newBuffer, buffer.Length);

                        // ... and add in the byte we just read.
                        newBuffer[position] = (byte)nextByte;

                        // Swap the references round and increment
                        // position to compensate.
                        buffer = newBuffer;
                        position++;
                    }
                    int percentComplete = (int)((float)position / (float)_fileLength * 100);

                    backgroundWorker1.ReportProgress(percentComplete);
                }

                returnbuffer = new byte[position];

                // Copy over what we've already received...
                Array.Copy(buffer, returnbuffer, position);
            }
            return returnbuffer;
        }
        /// <summary>
        /// Copies in 256-byte chunks and reports progress after a write that changes the whole percentage.
        /// </summary>
        private void ReadWriteStream(Stream readStream, Stream writeStream, BackgroundWorker worker, System.ComponentModel.DoWorkEventArgs e)
        {

            int bytesWritten = 0;

            int chunkSize = 256;
            byte[] byteBuffer = new byte[chunkSize];
            int bytesRead;

            try
            {
                bytesRead = readStream.Read(byteBuffer, 0, chunkSize);

                if (worker.CancellationPending == true)
                {
                    e.Cancel = true;
                }
                else
                {
                    try
                    {
                        while (bytesRead > 0)
                        {
                            if (worker.CancellationPending == true)
                            {
                                e.Cancel = true;
                                // Zero ends the loop, so the streams are still closed below.
                                bytesRead = 0;
                            }
                            else
                            {
                                writeStream.Write(byteBuffer, 0, bytesRead);
                                // Counts the bytes written, so the last report is 100.
                                bytesWritten += bytesRead;
                                bytesRead = readStream.Read(byteBuffer, 0, chunkSize);
                               
                                // The float division keeps the ratio from truncating to 0 before
                                // the multiplication.
                                int percentComplete = (int)((float) bytesWritten/(float) _fileLength*100);

                                // Report progress only when it changes: a report per chunk floods the window's thread.
                                if (percentComplete != _lastPercent)
                                    backgroundWorker1.ReportProgress(_lastPercent = percentComplete);
                            }
                        }
                    }
                    catch (Exception)
                    {
                        // A read or write that fails partway is passed on, and downloadFile
                        // closes the streams.
                        throw;
                    }
                    readStream.Close();
                    writeStream.Close();
                }
            }
            catch (Exception)
            {
                throw;
            }
        }
        private void InitializeBackgoundWorker()
        {
            // ReportProgress and CancelAsync throw InvalidOperationException unless these flags
            // are set.
            backgroundWorker1.WorkerReportsProgress = true;
            backgroundWorker1.WorkerSupportsCancellation = true;

            backgroundWorker1.DoWork += new DoWorkEventHandler(backgroundWorker1_DoWork);
            backgroundWorker1.RunWorkerCompleted += new RunWorkerCompletedEventHandler(backgroundWorker1_RunWorkerCompleted);
            backgroundWorker1.ProgressChanged += new ProgressChangedEventHandler(backgroundWorker1_ProgressChanged);
        }

        private void backgroundWorker1_DoWork(object sender, DoWorkEventArgs e)
        {
            BackgroundWorker worker = sender as BackgroundWorker;
            
            downloadFile((string) e.Argument, worker, e);
        }

        /// <summary>
        /// Raised on the thread that started the worker. On error the window stays open; otherwise
        /// closing it raises FormClosing, which calls cancel again.
        /// </summary>
        private void backgroundWorker1_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            if (e.Error != null)
            {
                MessageBox.Show(e.Error.Message);
            }
            else if (e.Cancelled)
            {
                frmDownloadProgress.Close();
            }
            else
            {
                frmDownloadProgress.Close();
            }
        }
        
        
        /// <summary>
        /// Values over 100 are skipped. Anything the bar rejects, such as a negative value, throws
        /// and is ignored by the empty catch.
        /// </summary>
        private void backgroundWorker1_ProgressChanged(object sender, ProgressChangedEventArgs e)
        {
            try
            {

                if (e.ProgressPercentage > 100)
                {
                }
                else
                {
                    frmDownloadProgress.toolStripProgressBar2.Value = e.ProgressPercentage;
                }
            }
            catch (Exception)
            {
            }

        }
        /// <summary>
        /// Only sets CancellationPending. The copy loop stops at its next check, after the Read in
        /// progress returns.
        /// </summary>
        public void cancel()
        {
            backgroundWorker1.CancelAsync();
        }
    }
}
