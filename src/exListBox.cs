/*
 * Holds the video items and draws them. exListBoxItem keeps only the title, image, addresses,
 * length and MP4 address it is given. exListBox draws each row from those values and reorders its
 * rows by copying them out, sorting them and adding them back.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace WindowsApplication1
{
    /// <summary>
    /// One video of a feed: the thumbnail and text that its row shows, and the addresses that the
    /// player and the downloads use. Length is in seconds.
    /// </summary>
    public class exListBoxItem
    {
        public string Title { get; private set; }
        public Image ItemImage { get; private set; }
        public string PlayerURL { get; private set; }
        public string ThumbnailURL { get; private set; }
        public int Length { get; private set; }
        public string Mp4URL { get; private set; }

        public exListBoxItem(int id, string title, string details, Image image, string playerURL, string thumbnailURL, int length, string description, string mp4URL)
        {
            Title = title;
            ItemImage = image;
            PlayerURL = playerURL;
            ThumbnailURL = thumbnailURL;
            Length = length;
            Mp4URL = mp4URL;
        }
    }

    /// <summary>
    /// The owner-drawn video list: each row shows the thumbnail, the title and the length as
    /// minutes:seconds.
    /// </summary>
    public class exListBox : ListBox
    {
        protected override void OnDrawItem(DrawItemEventArgs e)
        {
            e.DrawBackground();
            if (e.Index >= 0 && e.Index < Items.Count)
            {
                exListBoxItem item = (exListBoxItem)Items[e.Index];
                Rectangle bounds = e.Bounds;
                // The thumbnail fills the row height less a 3-pixel margin above and below, at a
                // 4:3 width: a 60-pixel row gives a 54-high, 72-wide image.
                int imageHeight = bounds.Height - 6;
                e.Graphics.DrawImage(item.ItemImage, bounds.X + 3, bounds.Y + 3, imageHeight * 4 / 3, imageHeight);
                // Text starts 9 pixels past the image width from the row's left edge, leaving a
                // 6-pixel gap after the image, which itself starts at 3: in a 60-pixel row that is
                // 72 + 9 = 81.
                int textLeft = bounds.X + imageHeight * 4 / 3 + 9;
                // The title box ends 21 pixels above the row's bottom, leaving room for the length
                // line drawn 20 pixels above the bottom.
                e.Graphics.DrawString(item.Title, e.Font, Brushes.White, new RectangleF(textLeft, bounds.Y + 3, bounds.Right - textLeft, bounds.Height - 24));
                // Length in seconds shows as minutes and two-digit seconds: 125 gives 2:05, and 59
                // gives 0:59.
                e.Graphics.DrawString((item.Length / 60) + ":" + (item.Length % 60).ToString("00"), e.Font, Brushes.Silver, textLeft, bounds.Bottom - 20);
            }
            e.DrawFocusRectangle();
            base.OnDrawItem(e);
        }

        public void SortByTitle()
        {
            SortItems(delegate(exListBoxItem a, exListBoxItem b) { return String.Compare(a.Title, b.Title, StringComparison.CurrentCultureIgnoreCase); });
        }

        public void SortByLength()
        {
            SortItems(delegate(exListBoxItem a, exListBoxItem b) { return a.Length.CompareTo(b.Length); });
        }

        /// <summary>
        /// The items are copied out, sorted with the comparison and put back through Clear and
        /// AddRange, so every row is replaced. Array.Sort is not stable, so rows with equal titles
        /// or lengths may change places.
        /// </summary>
        private void SortItems(Comparison<exListBoxItem> comparison)
        {
            exListBoxItem[] items = new exListBoxItem[Items.Count];
            Items.CopyTo(items, 0);
            Array.Sort(items, comparison);
            Items.Clear();
            Items.AddRange(items);
        }
    }
}
