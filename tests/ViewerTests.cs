/*
 * Drives the viewer inside a real, shown form and checks what it paints on screen and what it asks
 * of its page source. SolidPages paints each page one colour and logs which thread asked for it.
 * Host builds the form, runs its messages, reads screen pixels and calls the viewer's protected
 * input handlers. Each test acts, pumps, and then compares pixel colours, page numbers or the log.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using ImageCombineViewer;
using Xunit;
using Viewer = ImageCombineViewer.ImageCombineViewer;

namespace Tests
{
    /// <summary>
    /// The tests' page source: each page one solid colour, with a log of the pages asked for on
    /// the test's own thread and on others.
    /// </summary>
    class SolidPages : IDrawData
    {
        readonly int count, width, height, first;
        /// <summary>
        /// Field initializers run in the constructor, so this records the test's thread. A request
        /// from any other thread, such as the viewer's worker, is logged with false.
        /// </summary>
        readonly int testThread = Thread.CurrentThread.ManagedThreadId;
        /// <summary>
        /// Each entry holds a page number and whether it was asked on the test's thread. The lock
        /// is needed because the worker adds entries while the test reads them.
        /// </summary>
        readonly List<KeyValuePair<int, bool>> asked = new List<KeyValuePair<int, bool>>();

        /// <summary>Page n has the colour of page first + n, so that two documents can differ.</summary>
        public SolidPages(int count, int width, int height, int first = 0)
        {
            this.count = count;
            this.width = width;
            this.height = height;
            this.first = first;
        }

        public int Pages { get { return count; } }

        public static int ColorOf(int page)
        {
            // Page 3 gives ARGB (255, 60, 90, 190). Red and blue stay within the 0 to 255 that
            // FromArgb requires only for pages 0 to 22, and the tests stay below that.
            return Color.FromArgb(255, 30 + 10 * page, 90, 220 - 10 * page).ToArgb();
        }

        public Bitmap GetPageBitmap(int PageNumber)
        {
            lock (asked) asked.Add(new KeyValuePair<int, bool>(PageNumber, Thread.CurrentThread.ManagedThreadId == testThread));
            Bitmap page = new Bitmap(width, height);
            using (Graphics g = Graphics.FromImage(page)) g.Clear(Color.FromArgb(ColorOf(first + PageNumber)));
            return page;
        }

        public int[] Asked(bool onTestThread)
        {
            lock (asked) return asked.Where(a => a.Value == onTestThread).Select(a => a.Key).ToArray();
        }

        public void ClearLog()
        {
            lock (asked) asked.Clear();
        }
    }

    /// <summary>
    /// A shown Form with the viewer docked to fill its 400 x 300 client area.
    /// </summary>
    sealed class Host : IDisposable
    {
        public readonly Form Form = new Form();
        public readonly Viewer Viewer = new Viewer();
        public readonly SolidPages Source;
        public int PageNumberChangedCount;
        readonly List<Exception> errors = new List<Exception>();

        public Host(SolidPages source, int pageWidth, int pageHeight)
        {
            // Exceptions thrown while the form handles messages, such as during a paint, are
            // routed here. Pump can then fail the test on them.
            Application.ThreadException += OnThreadException;
            Form.ClientSize = new Size(400, 300);
            Viewer.Dock = DockStyle.Fill;
            Viewer.PageNumberChanged += delegate { PageNumberChangedCount++; };
            Form.Controls.Add(Viewer);
            Form.Show();
            Viewer.PageWidth = pageWidth;
            Viewer.PageHeight = pageHeight;
            Source = source;
            if (source != null) Viewer.DrawData = source;
            Pump();
        }

        void OnThreadException(object sender, ThreadExceptionEventArgs e)
        {
            errors.Add(e.Exception);
        }

        /// <summary>Runs the form's pending messages; an exception thrown in a paint fails the test.</summary>
        public void Pump()
        {
            Application.DoEvents();
            Thread.Sleep(20);
            Application.DoEvents();
            Assert.Empty(errors);
        }

        public T Part<T>() where T : Control
        {
            // The viewer's parts sit in its first child control. Single throws unless exactly one
            // part of type T is there.
            return Viewer.Controls[0].Controls.OfType<T>().Single();
        }

        /// <summary>The colour the screen shows at a point of the canvas.</summary>
        public int ScreenColor(int x, int y)
        {
            using (Bitmap shot = new Bitmap(1, 1))
            {
                // This reads a real screen pixel, so the form must be on screen and uncovered. The
                // point is relative to the PictureBox.
                using (Graphics g = Graphics.FromImage(shot)) g.CopyFromScreen(Part<PictureBox>().PointToScreen(new Point(x, y)), Point.Empty, shot.Size);
                return shot.GetPixel(0, 0).ToArgb();
            }
        }

        /// <summary>Calls the handler that the form's message loop calls for a wheel turn, key press or scroll.</summary>
        public void Call(Control target, string method, EventArgs e, int times = 1)
        {
            // The handler is found by the exact argument type, so MouseEventArgs finds
            // OnMouseWheel(MouseEventArgs). The handler is called times times, followed by one
            // pump.
            MethodInfo handler = target.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.NonPublic, null, new[] { e.GetType() }, null);
            for (int i = 0; i < times; i++) handler.Invoke(target, new object[] { e });
            Pump();
        }

        public void Key(Keys key, int times = 1)
        {
            Call(Viewer, "OnKeyDown", new KeyEventArgs(key), times);
        }

        public void Dispose()
        {
            Viewer.DrawData = null;
            Form.Dispose();
            // The event is static, so a host left subscribed would collect other tests'
            // exceptions.
            Application.ThreadException -= OnThreadException;
        }
    }

    public class ViewerTests
    {
        [Fact]
        public void DrawDataSetPaintsThePagesWhereTheyBelong()
        {
            using (Host h = new Host(null, 200, 250))
            {
                SolidPages source = new SolidPages(6, 200, 250);
                h.Viewer.DrawData = source;
                h.Pump();

                Assert.Equal(6, h.Viewer.Pages);
                // Pages are 250 high in a 300-high view, so only pages 0 and 1 are visible and
                // fetched on the test's thread.
                Assert.Equal(new[] { 0, 1 }, source.Asked(true).Distinct().OrderBy(p => p));
                Assert.Equal(SolidPages.ColorOf(0), h.ScreenColor(100, 125));
                // Page 1 starts after 250 pixels of page and a 12-pixel gap, at 262. Going 20
                // further lands inside it and still within the view.
                Assert.Equal(SolidPages.ColorOf(1), h.ScreenColor(100, 250 + 12 + 20));

                using (Host other = new Host(new SolidPages(6, 200, 250, 10), 200, 250))
                {
                    // The second form sits to the right, so it covers no pixel read from the
                    // first. Its pages start at colour 10, which shows that each viewer paints its
                    // own source.
                    other.Form.Left = h.Form.Right;
                    h.Viewer.Refresh();
                    other.Pump();
                    Assert.Equal(SolidPages.ColorOf(0), h.ScreenColor(100, 125));
                    Assert.Equal(SolidPages.ColorOf(10), other.ScreenColor(100, 125));
                }

                h.Viewer.DrawData = null;
                h.Pump();
                source.ClearLog();
                h.Viewer.MoveNextPage();
                h.Key(Keys.PageDown);
                h.Viewer.Refresh();
                h.Pump();
                // Gives any worker time to appear in the log before checking that neither thread
                // asked for a page.
                Thread.Sleep(200);
                Assert.Equal(0, h.Viewer.Pages);
                Assert.Equal(-1, h.Viewer.CurrentPageNumber);
                Assert.Empty(source.Asked(true).Concat(source.Asked(false)));
            }
        }

        [Fact]
        public void NavigationIsClampedAndReportsThePage()
        {
            using (Host h = new Host(new SolidPages(10, 200, 400), 200, 400))
            {
                int raised = h.PageNumberChangedCount;
                h.Viewer.CurrentPageNumber = 3;
                Assert.Equal(3, h.Viewer.CurrentPageNumber);
                Assert.True(h.PageNumberChangedCount > raised);
                // Pages are 400 high in a 300-high view, so a point 150 down lies inside the
                // current page.
                Assert.Equal(SolidPages.ColorOf(3), h.ScreenColor(100, 150));

                // Out-of-range values clamp to the last page (9 of 10) or to page 0. Paging past
                // either end stays put.
                h.Viewer.CurrentPageNumber = 99;
                Assert.Equal(9, h.Viewer.CurrentPageNumber);
                h.Viewer.MoveNextPage();
                Assert.Equal(9, h.Viewer.CurrentPageNumber);
                h.Viewer.MovePreviousPage();
                Assert.Equal(8, h.Viewer.CurrentPageNumber);

                h.Viewer.CurrentPageNumber = -5;
                Assert.Equal(0, h.Viewer.CurrentPageNumber);
                h.Viewer.MovePreviousPage();
                Assert.Equal(0, h.Viewer.CurrentPageNumber);
                raised = h.PageNumberChangedCount;
                h.Viewer.MoveNextPage();
                Assert.Equal(1, h.Viewer.CurrentPageNumber);
                Assert.True(h.PageNumberChangedCount > raised);
            }
        }

        [Fact]
        public void WheelKeysAndScrollBarMoveTheCurrentPage()
        {
            // Pages are 400 high with a 12-pixel gap, in a view 300 high.
            using (Host h = new Host(new SolidPages(20, 200, 400), 200, 400))
            {
                h.Call(h.Viewer, "OnMouseWheel", new MouseEventArgs(MouseButtons.None, 0, 50, 50, -120), 4);
                Assert.Equal(1, h.Viewer.CurrentPageNumber);
                h.Call(h.Viewer, "OnMouseWheel", new MouseEventArgs(MouseButtons.None, 0, 50, 50, 120), 4);
                Assert.Equal(0, h.Viewer.CurrentPageNumber);

                h.Key(Keys.Down, 21);
                Assert.Equal(1, h.Viewer.CurrentPageNumber);
                h.Key(Keys.PageDown, 3);
                Assert.Equal(3, h.Viewer.CurrentPageNumber);
                h.Key(Keys.Space);
                Assert.Equal(4, h.Viewer.CurrentPageNumber);
                h.Key(Keys.Up, 5);
                h.Key(Keys.PageUp);
                Assert.Equal(3, h.Viewer.CurrentPageNumber);
                h.Key(Keys.End);
                Assert.Equal(19, h.Viewer.CurrentPageNumber);
                h.Key(Keys.Home);
                Assert.Equal(0, h.Viewer.CurrentPageNumber);

                // Maximum is ten a page, so the thumb at 150 shows page 15 at the top.
                VScrollBar bar = h.Part<VScrollBar>();
                // Thumb position 150 divided by ten scroll units per page gives page 15. A pixel
                // 10 down the view shows that page's colour.
                h.Call(bar, "OnScroll", new ScrollEventArgs(ScrollEventType.ThumbPosition, 0, 150));
                Assert.Equal(15, h.Viewer.CurrentPageNumber);
                Assert.Equal(SolidPages.ColorOf(15), h.ScreenColor(100, 10));
            }
        }

        [Fact]
        public void ZoomFitsTheViewAndKeepsThePage()
        {
            using (Host h = new Host(new SolidPages(20, 200, 400), 200, 400))
            {
                h.Viewer.CurrentPageNumber = 15;
                // AdjustPagesize(0.5) grows both sides by half, so 200 x 400 becomes 300 x 600,
                // and the current page stays 15.
                h.Viewer.AdjustPagesize(0.5);
                h.Pump();
                Assert.Equal(300, h.Viewer.PageWidth);
                Assert.Equal(600, h.Viewer.PageHeight);
                Assert.Equal(15, h.Viewer.CurrentPageNumber);

                int visibleWidth = h.Viewer.ClientSize.Width - h.Part<VScrollBar>().Width;
                h.Viewer.FitWidth();
                // The fitted width is the client width less the vertical scroll bar, give or take
                // one pixel for rounding.
                Assert.InRange(h.Viewer.PageWidth, visibleWidth - 1, visibleWidth);

                int visibleHeight = h.Viewer.ClientSize.Height - h.Part<HScrollBar>().Height;
                h.Viewer.FitPage();
                // FitPage fits the height to the client height less the horizontal scroll bar,
                // with the same tolerance.
                Assert.InRange(h.Viewer.PageHeight, visibleHeight - 1, visibleHeight);
            }
        }

        [Fact]
        public void GapsArePaintedInBackColor()
        {
            using (Host h = new Host(new SolidPages(6, 200, 250), 200, 250))
            {
                Color canvas = Color.FromArgb(255, 10, 200, 30);
                h.Viewer.BackColor = canvas;
                h.Pump();
                // The 12-pixel gap below page 0 runs from 250 to 262, so 256 is its middle.
                Assert.Equal(canvas.ToArgb(), h.ScreenColor(100, 250 + 6));
            }
        }

        [Fact]
        public void ReadAheadFetchesTheNextPagesOnAnotherThread()
        {
            using (Host h = new Host(new SolidPages(20, 200, 400), 200, 400))
            {
                // With page 0 shown, the worker is expected to fetch the next four pages.
                WaitForWorker(h, 1, 2, 3, 4);

                h.Viewer.imageCache.Clear();
                h.Source.ClearLog();
                h.Viewer.CurrentPageNumber = 2;
                // Around page 2, this means one page back and four ahead. Page 0, two back, must
                // not be fetched off the test's thread.
                WaitForWorker(h, 1, 3, 4, 5, 6);
                Assert.DoesNotContain(0, h.Source.Asked(false));
            }
        }

        /// <summary>Waits until the viewer's worker, not the test's thread, has fetched the pages into the cache.</summary>
        static void WaitForWorker(Host h, params int[] pages)
        {
            // The wait is done once every page is logged as asked off the test's thread and is
            // also in the viewer's cache.
            Func<bool> done = () => !pages.Except(h.Source.Asked(false)).Any() && pages.All(h.Viewer.imageCache.Contains);
            DateTime deadline = DateTime.Now.AddSeconds(10);
            // Refreshing and pumping lets the viewer take up the worker's results. After ten
            // seconds, the assertion reports the pages the worker did fetch.
            while (!done() && DateTime.Now < deadline)
            {
                h.Viewer.Refresh();
                h.Pump();
            }
            Assert.True(done(), "pages fetched by the worker: " + string.Join(",", h.Source.Asked(false)));
        }

        [Fact]
        public void CacheDropsThePageFarthestFromTheOneAdded()
        {
            Viewer.ImageCache cache = new Viewer.ImageCache();
            cache.CacheSize = 2;
            int[] pages = { 1, 2, 3, 10 };
            Bitmap[] added = pages.Select(page => new Bitmap(1, 1)).ToArray();
            // The asserted contents fit a cache that keeps CacheSize + 1 pages and then drops the
            // page farthest from the one added. Adding 10 to 1, 2 and 3 drops 1, which is nine
            // away.
            for (int i = 0; i < pages.Length; i++) cache.Add(pages[i], added[i]);
            Assert.Equal(new[] { false, true, true, true }, pages.Select(cache.Contains));
            // Width on a disposed Bitmap throws ArgumentException, so this confirms the dropped
            // page's bitmap was disposed.
            Assert.Throws<ArgumentException>(() => added[0].Width);
            cache.Add(0, new Bitmap(1, 1));
            // Adding 0 to 2, 3 and 10 drops 10, the page farthest from 0.
            Assert.Equal(new[] { true, true, true, false }, new[] { 0, 2, 3, 10 }.Select(cache.Contains));
        }
    }
}
