using System;
using System.Windows.Forms;
using System.Diagnostics;

namespace WindowsApplication1
{
    public partial class ConvertProgress : Form
    {
        private converter thisConverter;

        public ConvertProgress()
        {
            InitializeComponent();
        }

        public void assignConverter(converter c1)
        {

            thisConverter = c1;
        }

        /// <summary>
        /// Whichever way the window closes, the running conversion is cancelled. This form assumes
        /// assignConverter was called first; otherwise thisConverter is null.
        /// </summary>
        private void ConvertProgress_Closing(Object sender, EventArgs e)   
        {
            thisConverter.cancel();
            
        }

        private void ConvertProgress_FormClosing(object sender, FormClosingEventArgs e)
        {

            thisConverter.cancel();

            
            
        }

        private void linkLabel1_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {

            // Process.Start on a folder path opens it in the file manager through the shell. This
            // is the converted media folder that the converter writes to.
            String path = Environment.GetFolderPath(Environment.SpecialFolder.ProgramFiles) + "\\Altalio\\converted media";

            Process p = new Process();
            p.StartInfo.FileName = path;
            // Mono's shell execute does not hand a folder on to xdg-open, so off Windows xdg-open is
            // started directly.
            if (Environment.OSVersion.Platform == PlatformID.Unix)
            {
                p.StartInfo.FileName = "xdg-open";
                p.StartInfo.Arguments = "\"" + System.IO.Path.GetFullPath(path) + "\"";
            }
            p.Start();
            p.Close();
        }

      
      

        
    }
}
