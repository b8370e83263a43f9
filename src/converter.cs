/*
 * Converts a local video file by running ffmpeg.exe from the executing assembly's folder on a
 * BackgroundWorker while a ConvertProgress window is shown. Constructing a converter shows that
 * window, wires the worker and starts it, so no further call is needed. ffmpeg writes into
 * "Altalio\converted media" under Program Files, using the source's short-name stem. On success
 * the completed handler moves that file to the original long stem, and on cancel it deletes it.
 * cancel flags the worker and then kills the process.
 */
using System;
using System.Text;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using System.ComponentModel;
using System.Diagnostics;
using System.Reflection;
using System.IO;

namespace WindowsApplication1
{
    public class converter
    {
        [DllImport("kernel32.dll", CharSet = CharSet.Auto, SetLastError = true)]
        private static extern uint GetShortPathName([MarshalAs(UnmanagedType.LPTStr)] string lpszLongPath, [MarshalAs(UnmanagedType.LPTStr)] StringBuilder lpszShortPath, uint cchBuffer);
        
        private static StringBuilder transcodeOutput = null;
        private static int numOutputLines = 0;
        private String fileExtension = "*.mp4";
        private string sourceFile = "";
        ConvertProgress frmConverter = new ConvertProgress();
        BackgroundWorker backgroundWorker1 = new BackgroundWorker();
        Process converterProcess = null;
        /// <summary>
        /// Must run on the UI thread, because the worker raises its completed event on the context
        /// captured by RunWorkerAsync, and the completed handler closes the window from there.
        /// </summary>
        public converter(String sourceFile, String fileExtension)
        {
            this.sourceFile = sourceFile;
            this.fileExtension = fileExtension;
            frmConverter.assignConverter(this);
            frmConverter.Text = fileExtension + " conversion: " + generateOriginalFileName();
            frmConverter.Show();

            InitializeBackgoundWorker();

            backgroundWorker1.RunWorkerAsync();
        }

        public void convertVideoFile(String arguments, BackgroundWorker worker, System.ComponentModel.DoWorkEventArgs e)
        {
            converterProcess = new Process();

            Assembly currentAssem = Assembly.GetExecutingAssembly();
            String assemLoc = Path.GetDirectoryName(currentAssem.Location);
            converterProcess.StartInfo.FileName = assemLoc + "\\ffmpeg.exe";
            
            // The folder is not created here, and ToShortPathName yields nothing usable for a path
            // that does not exist, so the folder must already exist for the output path to point
            // into it.
            String programDir = System.Environment.GetFolderPath(Environment.SpecialFolder.ProgramFiles) + "\\Altalio\\converted media";
               
            // fileExtension is appended as given, so it must carry its dot. For C:\Videos\My
            // Clip.flv and ".avi", the output is named from the short-name stem plus ".avi". -y
            // overwrites an output of that name, since the hidden window cannot be asked.
            converterProcess.StartInfo.Arguments = "-y -i \"" + ToShortPathName(sourceFile) + "\" \"" + ToShortPathName(programDir) + "\\" + generateTargetFileName() + fileExtension + "\"";
            converterProcess.StartInfo.WindowStyle = ProcessWindowStyle.Minimized;
            converterProcess.StartInfo.WindowStyle = ProcessWindowStyle.Hidden;
            converterProcess.Start();
            converterProcess.WaitForExit();
            // This is read after the process ends. cancel sets the pending flag before killing
            // ffmpeg, so a killed run is marked cancelled and its non-zero exit code is not
            // treated as failure.
            e.Cancel = worker.CancellationPending;
            if (!e.Cancel && converterProcess.ExitCode != 0)
            {
                throw new Exception("The conversion failed: the converter exited with code " + converterProcess.ExitCode + ".");
            }
            converterProcess.Close();
        }
        public void TranscodeOutputHandler(object sendingProcess, DataReceivedEventArgs outLine)
        {
            if (!String.IsNullOrEmpty(outLine.Data))
            {
                ++numOutputLines;
                
                MessageBox.Show( "Altalio: " + outLine.Data);
            }
        }
        private void InitializeBackgoundWorker()
        {
            backgroundWorker1.WorkerReportsProgress = true;
            // Cancellation support is required, or CancelAsync in cancel would throw
            // InvalidOperationException.
            backgroundWorker1.WorkerSupportsCancellation = true;

            backgroundWorker1.DoWork += new DoWorkEventHandler(backgroundWorker1_DoWork);
            backgroundWorker1.RunWorkerCompleted += new RunWorkerCompletedEventHandler(backgroundWorker1_RunWorkerCompleted);
            backgroundWorker1.ProgressChanged += new ProgressChangedEventHandler(backgroundWorker1_ProgressChanged);
        }

        private void backgroundWorker1_DoWork(object sender, DoWorkEventArgs e)
        {
            BackgroundWorker worker = sender as BackgroundWorker;
            
            // RunWorkerAsync is called with no argument, so e.Argument is null here;
            // convertVideoFile builds its command line from the fields instead.
            convertVideoFile((string) e.Argument, worker, e);
        }

        private void backgroundWorker1_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            if (e.Error != null)
            {
                MessageBox.Show(e.Error.Message);
                frmConverter.Close();
            }
            else if (e.Cancelled)
            {
                // cancel has killed the converter already; the output it cut short is not kept.
                try
                {
                    converterProcess.Kill();
                }
                catch (Exception)
                {
                }
                String programDir = System.Environment.GetFolderPath(Environment.SpecialFolder.ProgramFiles) + "\\Altalio\\converted media";
                // Rebuilds the same short-name output path that convertVideoFile passed to ffmpeg;
                // File.Delete does not throw when that file was never created.
                System.IO.File.Delete(ToShortPathName(programDir) + "\\" + generateTargetFileName() + fileExtension);
            }
            else
            {
                frmConverter.Close();

                String programDir = System.Environment.GetFolderPath(Environment.SpecialFolder.ProgramFiles) + "\\Altalio\\converted media";
                
                // Renames the short-name output to the original long stem, e.g. "My Clip.avi".
                // Copy with overwrite replaces an existing file of that name; if the copy or
                // delete fails, the short-named file remains and the error is shown.
                String filePath = ToShortPathName(programDir) + "\\" + generateTargetFileName() + fileExtension;
                String filePath2 = ToShortPathName(programDir) + "\\" + generateOriginalFileName() + fileExtension;

                // Copy the file and overwrite it if it exists. Where there are no short names the
                // two paths are the same, and a copy onto itself would empty the file.
                try
                {
                    if (filePath != filePath2)
                    {
                        System.IO.File.Copy(filePath, filePath2, true);
                        System.IO.File.Delete(filePath);
                    }
                }
                catch (Exception ex)
                {
                    MessageBox.Show(ex.Message);
                }
                
            }
        }
        
        
        private void backgroundWorker1_ProgressChanged(object sender, ProgressChangedEventArgs e)
        {
            try
            {
                if (e.ProgressPercentage > 100)
                {
                }
                else
                {
                }
            }
            catch (Exception)
            {
            }

        }
        /// <summary>
        /// The killed conversion ends as cancelled. Kill throws if the process is null or has
        /// exited; the exception is swallowed.
        /// </summary>
        public void cancel()
        {
            backgroundWorker1.CancelAsync();

                try
                {
                    // Killing ends WaitForExit in convertVideoFile, and because CancelAsync ran
                    // first, that worker then sees the pending flag and finishes as cancelled.
                    converterProcess.Kill();
                }
                catch (Exception)
                {
                }
        }
        
        /// <summary>
        /// The API's return value, which reports failure or a larger size needed, is not checked,
        /// so the result is whatever the buffer holds. On volumes without short names, the long
        /// path comes back unchanged.
        /// </summary>
        public static String ToShortPathName(String longName)
        {
            StringBuilder shortNameBuffer = new StringBuilder(256);
            uint bufferSize = (uint)shortNameBuffer.Capacity;
            GetShortPathName(longName, shortNameBuffer, bufferSize);

            return shortNameBuffer.ToString();
        }
        /// <summary>
        /// Uses the same slicing as generateOriginalFileName but on the short path, so an 8.3 name
        /// such as MYCLIP~1.FLV gives MYCLIP~1. If the short path comes back empty, both indexes
        /// are -1 and Substring throws on the length of -1.
        /// </summary>
        public String generateTargetFileName()
        {
            int last = ToShortPathName(this.sourceFile).LastIndexOf("\\");
            int lastDot = ToShortPathName(this.sourceFile).LastIndexOf(".");
            String fileName = ToShortPathName(this.sourceFile).Substring(last + 1, lastDot - last - 1);
            
            return fileName;
        }
        /// <summary>
        /// Takes the text between the last backslash and the last dot: for C:\Videos\My Clip.flv,
        /// last is 9 and lastDot is 17, so Substring(10, 7) gives "My Clip". A source with no dot
        /// after its last backslash gives a negative length and Substring throws.
        /// </summary>
        public String generateOriginalFileName()
        {
            int last = this.sourceFile.LastIndexOf("\\");
            int lastDot = this.sourceFile.LastIndexOf(".");

            String fileName = this.sourceFile.Substring(last + 1, lastDot - last - 1);

            return fileName;
        }
    }
}
