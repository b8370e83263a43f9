/*
 * Shows one video at a time in a Flash control and acts on it from a tool strip. setVideo stores
 * the video's addresses, name, length and thumbnail in the public fields and points the control at
 * the player address. When it is called from another thread, it first re-posts itself to this
 * window's thread. Previous and Next only move Form1's list selection through Form1.staticVar.
 * Download and Convert read the fields setVideo stored last, so they act on the last video it was
 * given.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.Xml;
using System.Xml.XPath;

namespace WindowsApplication1
{
    /// <summary>
    /// The player window. mediaPlayer runs it on its own thread under Windows; the tool strip moves
    /// the main list's selection and downloads or converts the video that plays.
    /// </summary>
    public class Form2 : Form
    {
        /// <summary>
        /// Matches setVideo's signature so that BeginInvoke can queue the same call, with all six
        /// arguments, on the window's thread.
        /// </summary>
        private delegate void SetVideo(string playerURL, string name, string thumbnailURL, int length, string mp4URL, Image thumbnailImage);

        /// <summary>
        /// These fields are set only by setVideo, and Download and Convert read them, so before the
        /// first setVideo they hold null and zero.
        /// </summary>
        public string _thumbnailURL;
        public string _name;
        public string _playerURL;
        public int _length;
        public string _mp4URL;
        public Image _thumbnailFile;

        public Form2()
        {
            InitializeComponent();
        }

        public void setVideo(string playerURL, string name, string thumbnailURL, int length, string mp4URL, Image thumbnailImage)
        {
            // Under Windows the main window's thread calls this on a window that belongs to the
            // player thread. BeginInvoke does not wait, so a player thread that waits on the main
            // window itself (Previous, Next, a FlashCall) cannot deadlock with it.
            if (InvokeRequired)
            {
                BeginInvoke(new SetVideo(setVideo), playerURL, name, thumbnailURL, length, mp4URL, thumbnailImage);
                return;
            }
            _playerURL = playerURL;
            _name = name;
            _thumbnailURL = thumbnailURL;
            _length = length;
            _mp4URL = mp4URL;
            _thumbnailFile = thumbnailImage;
            // mediaPlayer passes the name with "&" escaped as "&amp;".
            Text = "Altalio: " + name.Replace("&amp;", "&");
            axShockwaveFlash1.Movie = playerURL;
            axShockwaveFlash1.Play();
        }

        private void toolStripButton1_Click(object sender, EventArgs e)
        {
            Form1.staticVar.exListBox1_MovePrevious();
        }

        private void toolStripButton2_Click(object sender, EventArgs e)
        {
            Form1.staticVar.exListBox1_MoveNext();
        }

        /// <summary>
        /// Downloads the video (the FLV address the feed gave, else the player address) and its
        /// thumbnail into the cache, and lists them in library.rss for Downloaded Videos.
        /// </summary>
        private void toolStripButton3_Click(object sender, EventArgs e)
        {
            // Convert derives the same name and looks for it under cache\videos, the folder that
            // the library entry below names for the .flv.
            string fileName = Form1.staticVar.getLegalFilename(_name);
            string dataFolder = Environment.GetFolderPath(System.Environment.SpecialFolder.ProgramFiles) + "\\Altalio\\";

            // An empty _mp4URL falls back to the player address: "" picks _playerURL, and any
            // non-empty value is downloaded as it is.
            Form1.staticVar.downloadFile(_mp4URL.Length > 0 ? _mp4URL : _playerURL, fileName + ".flv");
            Form1.staticVar.downloadFile(_thumbnailURL, fileName + ".jpg");

            XmlDocument doc = new XmlDocument();
            doc.Load(dataFolder + "library.rss");
            XPathNavigator nav = doc.CreateNavigator();
            nav.MoveToChild("rss", "");
            nav.MoveToChild("channel", "");
            // The thumbnail path is relative to the data folder and the video path is absolute.
            // Both get "&" escaped as "&amp;" because they sit in attribute values inside the XML
            // string that AppendChild parses.
            nav.AppendChild("<item>" +
                    "<title>" + _name + "</title>" +
                    "<media:thumbnail url='cache\\images\\" + fileName.Replace("&", "&amp;") + ".jpg' />" +
                    "<enclosure url='" + (dataFolder + "cache\\videos\\" + fileName).Replace("&", "&amp;") + ".flv' duration='" + _length + "' />" +
                    "</item>");
            // Save rewrites the whole library.rss, with the new item now last in the channel.
            doc.Save(dataFolder + "library.rss");
        }

        private void toolStripButton4_Click(object sender, EventArgs e)
        {
            // Converts to .mp4 the .flv that Download saved for this name, so Download has to have
            // run for this video first.
            Form1.staticVar.convertFile(Environment.GetFolderPath(System.Environment.SpecialFolder.ProgramFiles) + "\\Altalio\\cache\\videos\\" + Form1.staticVar.getLegalFilename(_name) + ".flv", ".mp4");
        }

        private void InitializeComponent()
        {
            this.toolStrip1 = new ToolStrip();
            this.toolStripButton1 = new ToolStripButton();
            this.toolStripButton2 = new ToolStripButton();
            this.toolStripButton3 = new ToolStripButton();
            this.toolStripButton4 = new ToolStripButton();
            this.axShockwaveFlash1 = new AxShockwaveFlashObjects.AxShockwaveFlash();
            this.toolStrip1.SuspendLayout();
            this.SuspendLayout();
            // 
            // toolStrip1
            // 
            this.toolStrip1.Items.AddRange(new ToolStripItem[] {
                this.toolStripButton1,
                this.toolStripButton2,
                this.toolStripButton3,
                this.toolStripButton4});
            this.toolStrip1.Name = "toolStrip1";
            // 
            // toolStripButton1
            // 
            this.toolStripButton1.Image = global::WindowsApplication1.Properties.Resources.last_video;
            this.toolStripButton1.Name = "toolStripButton1";
            this.toolStripButton1.Text = "Previous";
            this.toolStripButton1.Click += new EventHandler(this.toolStripButton1_Click);
            // 
            // toolStripButton2
            // 
            this.toolStripButton2.Image = global::WindowsApplication1.Properties.Resources.next_video;
            this.toolStripButton2.Name = "toolStripButton2";
            this.toolStripButton2.Text = "Next";
            this.toolStripButton2.Click += new EventHandler(this.toolStripButton2_Click);
            // 
            // toolStripButton3
            // 
            this.toolStripButton3.Image = global::WindowsApplication1.Properties.Resources.download_arrow;
            this.toolStripButton3.Name = "toolStripButton3";
            this.toolStripButton3.Text = "Download";
            this.toolStripButton3.Click += new EventHandler(this.toolStripButton3_Click);
            // 
            // toolStripButton4
            // 
            this.toolStripButton4.Image = global::WindowsApplication1.Properties.Resources.ipod;
            this.toolStripButton4.Name = "toolStripButton4";
            this.toolStripButton4.Text = "Convert";
            this.toolStripButton4.Click += new EventHandler(this.toolStripButton4_Click);
            // 
            // axShockwaveFlash1
            // 
            this.axShockwaveFlash1.BackColor = Color.Black;
            this.axShockwaveFlash1.Dock = DockStyle.Fill;
            this.axShockwaveFlash1.ForeColor = Color.White;
            this.axShockwaveFlash1.Name = "axShockwaveFlash1";
            // 
            // Form2
            // 
            this.ClientSize = new Size(425, 370);
            this.Controls.Add(this.axShockwaveFlash1);
            this.Controls.Add(this.toolStrip1);
            this.Name = "Form2";
            this.toolStrip1.ResumeLayout(false);
            this.toolStrip1.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private ToolStrip toolStrip1;
        private ToolStripButton toolStripButton1;
        private ToolStripButton toolStripButton2;
        private ToolStripButton toolStripButton3;
        private ToolStripButton toolStripButton4;
        public AxShockwaveFlashObjects.AxShockwaveFlash axShockwaveFlash1;
    }
}
