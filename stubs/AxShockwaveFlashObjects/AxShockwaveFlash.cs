// Stand-in for the Flash Player ActiveX control (AxInterop.ShockwaveFlashObjects), which does not
// exist on this machine. It plays nothing: it shows the address of the movie it holds, and
// RaiseFlashCall raises FlashCall as a movie does when it calls out to its host.
using System;
using System.Drawing;
using System.Windows.Forms;

namespace AxShockwaveFlashObjects
{
    public class _IShockwaveFlashEvents_FlashCallEvent
    {
        public string request;

        public _IShockwaveFlashEvents_FlashCallEvent(string request)
        {
            this.request = request;
        }
    }

    public delegate void _IShockwaveFlashEvents_FlashCallEventHandler(object sender, _IShockwaveFlashEvents_FlashCallEvent e);

    public class AxShockwaveFlash : Control
    {
        private string movie = "";

        public event _IShockwaveFlashEvents_FlashCallEventHandler FlashCall;

        public string SAlign = "";

        public string Movie
        {
            get { return movie; }
            set { movie = value; Invalidate(); }
        }

        // Nothing plays, so there is nothing to start or stop.
        public void Play()
        {
        }

        public void Stop()
        {
        }

        public void RaiseFlashCall(string request)
        {
            if (FlashCall != null)
            {
                FlashCall(this, new _IShockwaveFlashEvents_FlashCallEvent(request));
            }
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            using (Brush brush = new SolidBrush(ForeColor))
            {
                e.Graphics.DrawString(movie, Font, brush, ClientRectangle);
            }
        }
    }
}
