/*
 * A fixed tool window whose status-strip bar shows a download's percentage, and whose closing
 * cancels the downloader that created it and registered itself through assignDownloader.
 */
namespace WindowsApplication1
{
	public class DownloadProgress : System.Windows.Forms.Form
	{
		private downloader thisDownloader;

		public DownloadProgress()
		{
			InitializeComponent();
		}

		private void button1_Click(object sender, System.EventArgs e)
		{
			thisDownloader.cancel();
		}

		public void assignDownloader(downloader d1)
		{
			thisDownloader = d1;
		}

		private void DownloadProgress_Closing(object sender, System.EventArgs e)
		{
			thisDownloader.cancel();
		}

		private void progressBar1_Click(object sender, System.EventArgs e)
		{
		}

		private void toolStripButton1_Click(object sender, System.EventArgs e)
		{
			thisDownloader.cancel();
		}

		private void DownloadProgress_Load(object sender, System.EventArgs e)
		{
		}

		private void toolStripButton1_Click_1(object sender, System.EventArgs e)
		{
			thisDownloader.cancel();
		}

		/// <summary>
		/// Hooked to FormClosing, so any close, including the downloader's own close after it
		/// finishes, calls cancel; assignDownloader must have run before the form can close.
		/// </summary>
		private void DownloadProgress_FormClosing(object sender, System.Windows.Forms.FormClosingEventArgs e)
		{
			thisDownloader.cancel();
		}

		private void statusStrip1_ItemClicked(object sender, System.Windows.Forms.ToolStripItemClickedEventArgs e)
		{
		}

        #region Windows Form Designer generated code
		protected override void Dispose(bool disposing)
		{
			if (disposing && (components != null)) {
				components.Dispose();
			}
			base.Dispose(disposing);
		}
		private void InitializeComponent()
		{
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(DownloadProgress));
            this.label1 = new System.Windows.Forms.Label();
            this.statusStrip1 = new System.Windows.Forms.StatusStrip();
            this.toolStripProgressBar2 = new System.Windows.Forms.ToolStripProgressBar();
            this.statusStrip1.SuspendLayout();
            this.SuspendLayout();
            //
            //label1
            //
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(28, 16);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(0, 17);
            this.label1.TabIndex = 2;
            //
            //statusStrip1
            //
            this.statusStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] { this.toolStripProgressBar2 });
            this.statusStrip1.Location = new System.Drawing.Point(0, 0);
            this.statusStrip1.Name = "statusStrip1";
            this.statusStrip1.Size = new System.Drawing.Size(330, 22);
            this.statusStrip1.SizingGrip = false;
            this.statusStrip1.TabIndex = 4;
            this.statusStrip1.Text = "statusStrip1";
            this.statusStrip1.ItemClicked += new System.Windows.Forms.ToolStripItemClickedEventHandler(this.statusStrip1_ItemClicked);
            //
            //toolStripProgressBar2
            //
            this.toolStripProgressBar2.Name = "toolStripProgressBar2";
            this.toolStripProgressBar2.Size = new System.Drawing.Size(325, 16);
            //
            //DownloadProgress
            //
            this.AutoScaleDimensions = new System.Drawing.SizeF(8F, 16F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(330, 22);
            this.Controls.Add(this.statusStrip1);
            this.Controls.Add(this.label1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedToolWindow;
            this.Icon = (System.Drawing.Icon) resources.GetObject("$this.Icon");
            this.MaximizeBox = false;
            this.Name = "DownloadProgress";
            this.Text = "Downloading: ";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.DownloadProgress_FormClosing);
            this.Load += new System.EventHandler(this.DownloadProgress_Load);
            this.statusStrip1.ResumeLayout(false);
            this.statusStrip1.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private System.ComponentModel.IContainer components = null;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.StatusStrip statusStrip1;
        /// <summary>
        /// Public so the downloader's ProgressChanged handler can set Value directly; the bar keeps
        /// its default 0 to 100 range, which is why that handler drops values over 100.
        /// </summary>
        public System.Windows.Forms.ToolStripProgressBar toolStripProgressBar2;
        #endregion
    }
}
