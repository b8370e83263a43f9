/*
 * Turns the typed name into a playlist. button1_Click appends a playlist element, with id set to
 * the name and src set to the name plus ".rss", to playlists_v2.xml, and starts a new "<playlists
 * />" document when that file is missing. It then writes the feed file beside it. OK is also the
 * accept button, so Enter does the same.
 */
using System;
using System.IO;
using System.Drawing;
using System.Windows.Forms;
using System.Xml;

namespace WindowsApplication1
{
    /// <summary>
    /// Takes a playlist name, lists the playlist in playlists_v2.xml in the data folder (which
    /// fillPlaylistMenu reads at the next start) and creates its feed as an empty channel.
    /// </summary>
    public class addPlaylist : Form
    {
        public addPlaylist()
        {
            InitializeComponent();
        }

        private void button1_Click(object sender, EventArgs e)
        {
            string dataFolder = Environment.GetFolderPath(System.Environment.SpecialFolder.ProgramFiles) + "\\Altalio\\";
            string name = textBox1.Text;

            XmlDocument doc = new XmlDocument();
            if (File.Exists(dataFolder + "playlists_v2.xml"))
            {
                doc.Load(dataFolder + "playlists_v2.xml");
            }
            else
            {
                doc.LoadXml("<playlists />");
            }
            XmlElement playlist = doc.CreateElement("playlist");
            playlist.SetAttribute("id", name);
            playlist.SetAttribute("src", name + ".rss");
            doc.DocumentElement.AppendChild(playlist);
            doc.Save(dataFolder + "playlists_v2.xml");

            // File.CreateText overwrites an existing feed of the same name. A repeated name
            // therefore empties that feed, while playlists_v2.xml gains a second entry for it.
            using (StreamWriter sw = File.CreateText(dataFolder + name + ".rss"))
            {
                sw.WriteLine(@"<?xml version='1.0' encoding='utf-8'?>");
                sw.WriteLine("<rss version='2.0' xmlns:media='http://search.yahoo.com/mrss'>");
                sw.WriteLine(@"<channel>");
                // The name needs escaping here because it goes into element text. The attributes
                // set above are escaped by XmlDocument when it saves.
                sw.WriteLine("<title>" + System.Security.SecurityElement.Escape(name) + "</title>");
                sw.WriteLine(@"</channel>");
                sw.WriteLine("</rss>");
            }
            Close();
        }

        private void InitializeComponent()
        {
            this.label1 = new Label();
            this.textBox1 = new TextBox();
            this.button1 = new Button();
            this.SuspendLayout();
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new Point(8, 11);
            this.label1.Name = "label1";
            this.label1.Text = "Playlist name:";
            // 
            // textBox1
            // 
            this.textBox1.Location = new Point(100, 8);
            this.textBox1.Name = "textBox1";
            this.textBox1.Size = new Size(160, 20);
            // 
            // button1
            // 
            this.button1.Location = new Point(185, 36);
            this.button1.Name = "button1";
            this.button1.Size = new Size(75, 23);
            this.button1.Text = "OK";
            this.button1.Click += new EventHandler(this.button1_Click);
            // 
            // addPlaylist
            // 
            this.AcceptButton = this.button1;
            this.ClientSize = new Size(270, 68);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.textBox1);
            this.Controls.Add(this.button1);
            this.FormBorderStyle = FormBorderStyle.FixedToolWindow;
            this.Name = "addPlaylist";
            this.Text = "New playlist";
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private Label label1;
        public TextBox textBox1;
        private Button button1;
    }
}
