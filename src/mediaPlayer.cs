using System;
using System.Drawing;
using System.Threading;

namespace WindowsApplication1
{
    /// <summary>
    /// Owns one player window, which runs on its own thread under Windows, and rebuilds that window
    /// when it has been closed.
    /// </summary>
    public class mediaPlayer
    {
        private string _playerURI;
        private string _name;
        private string _thumbnailURI;
        private int _length;
        private string _mp4URL;
        private Image _thumbnailImage;

        public Form2 _frmMediaPlayer = null;

        public Thread ms_oThread = null;
        System.ComponentModel.BackgroundWorker backgroundWorker1 = new System.ComponentModel.BackgroundWorker();

        public mediaPlayer(string playerURI, string name, string thumbnailURI, int length, string mp4URI, Image thumbnailImage) 
        {
            _playerURI = playerURI;
            _name = name;
            _thumbnailURI = thumbnailURI;
            _length = length;
            _mp4URL = mp4URI;
            _thumbnailImage = thumbnailImage;
            // Constructing an instance opens the player window right away.
            Show();
        }

        public void ShowForm()
        {
            try
            {
                _frmMediaPlayer = new Form2();
                _frmMediaPlayer.axShockwaveFlash1.FlashCall += new AxShockwaveFlashObjects._IShockwaveFlashEvents_FlashCallEventHandler(axShockwaveFlash1_FlashCall);
                _frmMediaPlayer.Text = "Altalio: " + _name;

                // Initialize variables here
                _frmMediaPlayer._thumbnailURL = _thumbnailURI.Replace("&", "&amp;");
                _frmMediaPlayer._name = _name.Replace("&", "&amp;");
                _frmMediaPlayer._playerURL = _playerURI.Replace("&", "&amp;");
                _frmMediaPlayer._length = _length;
                _frmMediaPlayer._mp4URL = _mp4URL;
                _frmMediaPlayer._thumbnailFile = _thumbnailImage;
                _frmMediaPlayer.setVideo(_frmMediaPlayer._playerURL, _frmMediaPlayer._name, _frmMediaPlayer._thumbnailURL, _frmMediaPlayer._length,
                                         _frmMediaPlayer._mp4URL, _frmMediaPlayer._thumbnailFile);
                _frmMediaPlayer.Show();

                // On the player's own thread this runs its message loop, so ShowForm returns only when
                // the player window closes.
                if (Thread.CurrentThread == ms_oThread)
                {
                    System.Windows.Forms.Application.Run(_frmMediaPlayer);
                }
            }
            catch (Exception ex)
            {
                System.Windows.Forms.MessageBox.Show(ex.ToString());
            }
        }

        public void CloseForm()
        {
            try
            {
                ms_oThread.Abort();
            }
            catch (Exception ex)
            {
                System.Windows.Forms.MessageBox.Show(ex.ToString());
            }
        }

        public void Show()
        {
            // Mono's Windows Forms keeps one hover timer and one caret timer for the whole process,
            // and two threads that run message loops break them. Off Windows the player window
            // joins the caller's message loop instead.
            if (Environment.OSVersion.Platform == PlatformID.Unix)
            {
                ShowForm();
                return;
            }
            try
            {
                ms_oThread = new System.Threading.Thread(this.ShowForm);
                // As a background thread it does not keep the process alive once the main window
                // exits.
                ms_oThread.IsBackground = true;
                // The Flash ActiveX control and Windows Forms need a single-threaded apartment,
                // and this must be set before Start.
                ms_oThread.ApartmentState = System.Threading.ApartmentState.STA;
                ms_oThread.Priority = System.Threading.ThreadPriority.Highest;
                ms_oThread.Start();
            }
            catch (Exception ex)
            {
                System.Windows.Forms.MessageBox.Show(ex.ToString());
            }
        }

        private void axShockwaveFlash1_FlashCall(object sender, AxShockwaveFlashObjects._IShockwaveFlashEvents_FlashCallEvent e)
        {
            System.Xml.XmlDocument xmlResult = new System.Xml.XmlDocument();
            xmlResult.LoadXml(e.request);
            System.Xml.XmlNodeList nodeList = xmlResult.GetElementsByTagName("arguments");

            // Handle Actionscript Calls Here
            try
            {
                // Every call from the Flash movie, whatever its arguments, advances the main list
                // while Options > Autoplay next video is On.
                if (Form1.staticVar.playall)
                {
                    Form1.staticVar.exListBox1_MoveNext();
                }
            }
            catch (Exception ex)
            {
                System.Windows.Forms.MessageBox.Show(ex.ToString());
            }

        }

        public void setVideo1(string playerURI, string name, string thumbnailURI, int length, string mp4URI, Image thumbnailImage)
        {
            try
            {
                _playerURI = playerURI;
                _name = name;
                _thumbnailURI = thumbnailURI;
                _length = length;
                _mp4URL = mp4URI;
                _thumbnailImage = thumbnailImage;
                // The fields are assigned first because Show rebuilds the window from them. A
                // closed window gets a new thread, and an open one is updated in place.
                if (_frmMediaPlayer.IsDisposed)
                {
                    try
                    {
                        ms_oThread.Abort();
                    }
                    catch (Exception)
                    {
                    }
                    Show();
                }
                else
                {
                    // Escaped as ShowForm escapes them for a new window.
                    _frmMediaPlayer.setVideo(playerURI.Replace("&", "&amp;"), name.Replace("&", "&amp;"), thumbnailURI.Replace("&", "&amp;"), length, mp4URI, thumbnailImage);
                }
            }
            catch (Exception ex)
            {
                System.Windows.Forms.MessageBox.Show(ex.ToString());
            }
        }
    }
}
