using System;
using System.Drawing;
using System.Collections;
using System.ComponentModel;
using System.Windows.Forms;
using System.Drawing.Imaging;
using System.Threading;

namespace ImageCombineViewer
{
	/// <summary>
	/// <para>本控件用于浏览按页存储的图片信息，各页面按顺序连续排列在画布中上下滚动浏览，</para>
	/// <para>并记录当前页面号。</para>
	/// </summary>
	public class ImageCombineViewer : System.Windows.Forms.UserControl
	{

		/// <summary>
		/// Designer components
		/// </summary>
		private System.ComponentModel.IContainer components;

		//界面组件
		private System.Windows.Forms.Panel panel1;
		private System.Windows.Forms.PictureBox pictureBox1;
		private System.Windows.Forms.HScrollBar hScrollBar1;
		private System.Windows.Forms.VScrollBar vScrollBar1;

		//实际滚动距离值
		private long CurrentPositionY = 0;//垂直
		private long CurrentPositionX = 0;//水平

		/// <summary>
		/// 页码变化响应函数
		/// </summary>
		public event System.EventHandler PageNumberChanged;

		//缓存数据量，单位图片
		private int CacheSize = 4;
		//页面间间距
		private int pageGapSize = 12;
		//等待绘制页码
		private Queue WaitingGetBitmapPages = new Queue();
		//进程用时间缓冲
		private ManualResetEvent autoEvent = new ManualResetEvent(false);
		// This viewer's own bitmaps, keyed by page number of its own document.
		internal ImageCache imageCache = new ImageCache();

		private int _Pages;
		private int _PageWidth = 2100;
		private int _PageHeight = 2970;
		private IDrawData _DrawData = null;
		private int _CurrentPageNumber = 0;

		/// <summary>
		/// Dispose data
		/// </summary>
		/// <param name="disposing">disposing</param>
		protected override void Dispose( bool disposing )
		{
			if( disposing && components != null )
			{
				components.Dispose();
			}
			base.Dispose( disposing );
			// Wakes GetBitmapThread, which ends once the control is disposed. Set under the
			// queue's lock, as the worker checks and resets there.
			lock(WaitingGetBitmapPages)
			{
				autoEvent.Set();
			}
		}

		//鼠标控制的标识
		private bool whetherSelected; 
		private System.Drawing.Point clickPosition;
		private System.Drawing.Point scrollPosition;

		/// <summary>
		/// ImageCombineViewer
		/// </summary>
		public ImageCombineViewer()
		{
			InitializeComponent();

			panel1.BackColor = this.BackColor;
			// Event Process
			this.MouseWheel += new MouseEventHandler(ImageCombineViewer_MouseWheel);
			this.pictureBox1.MouseUp +=new MouseEventHandler(pictureBox1_MouseUp);
			this.pictureBox1.MouseMove +=new MouseEventHandler(pictureBox1_MouseMove);
			this.pictureBox1.MouseDown +=new MouseEventHandler(pictureBox1_MouseDown);

			//设置图片缓冲区缓冲数量为最小缓冲CacheSize*2
			imageCache.CacheSize = 2 * CacheSize;

			//启动图片获取线程
			Thread t = new Thread(new ThreadStart(GetBitmapThread));
			// A background thread does not keep the process alive, and its loop ends at Dispose.
			t.IsBackground = true;
			t.Start();
		}

		/// <summary>
		/// 读取或设置页数
		/// </summary>
		public int Pages
		{
			get
			{
				return _Pages;
			}
			set
			{
				_Pages = value;
				// Cached bitmaps and queued numbers are keyed only by page number, so a new page count
				// drops them all rather than show pages from the previous source. The worker adds
				// under the same lock.
				lock(WaitingGetBitmapPages)
				{
					WaitingGetBitmapPages.Clear();
					imageCache.Clear();
				}
				RefreshPicSize();
			}
		}
		/// <summary>
		/// 读取或设置页面宽度
		/// </summary>
		public int PageWidth
		{
			get
			{
				return _PageWidth;
			}
			set
			{
				_PageWidth = value;
				RefreshPicSize();
			}
		}
		/// <summary>
		/// 读取或设置页面高度
		/// </summary>
		public int PageHeight
		{
			get
			{
				return _PageHeight;
			}
			set
			{
				_PageHeight = value;
				RefreshPicSize();
			}
		}
		/// <summary>
		/// IDrawData接口用于获取页面Bitmap，需要根据需要继承实现后，
		/// 将本接口和本控件结合起来
		/// </summary>
		public IDrawData DrawData
		{
			get
			{
				return _DrawData;
			}
			set
			{
				_DrawData = value;
				if (_DrawData != null)
				{
					Pages = _DrawData.Pages;
				}
				else
				{
					Pages = 0;
				}
				// Resetting to page 0 scrolls to the top and repaints.
				RefreshPicSize();
				//更新页面
				CurrentPageNumber = 0;
			}
		}

		/// <summary>
		/// 读取或设置当前页面号
		/// </summary>
		public int CurrentPageNumber
		{
			get
			{
				return _CurrentPageNumber;
			}
			set
			{
				_CurrentPageNumber = value;
				//调整防止页码超出范围
				if (_CurrentPageNumber < 0)
				{
					_CurrentPageNumber = 0;
				}
				// Runs after the lower bound, so with Pages 0 the result is -1.
				if (_CurrentPageNumber > Pages - 1)
				{
					_CurrentPageNumber = Pages - 1;
				}

				//将当前页面显示滚动到开头
				CurrentPositionY = _CurrentPageNumber * (_PageHeight + pageGapSize);
				DrawViewer();
			}
		}

		/// <summary>
		/// 读取或设置画布颜色，页面空白区域用此颜色填充
		/// </summary>
		public System.Drawing.Color BackColor
		{
			get
			{
				return panel1.BackColor;
			}
			set
			{
				panel1.BackColor = value;
				pictureBox1.Refresh();
			}
		}

		/// <summary>
		/// 根据页面宽度调整滚动条，用于控制拖动和滚动滑块的长度。
		/// </summary>
		private void RefreshPicSize()
		{
			//首先保证转动滚动滚轴后，CurrentPositionY正确
			CurrentPositionY = (long) ( (double)(_Pages * (_PageHeight + pageGapSize)) * vScrollBar1.Value / vScrollBar1.Maximum);
			
			//如果页面宽度小于窗口，则不需要水平滚动，否则因为有水平滚动条，所以pictureBox1的高度变小。
			if (_PageWidth <= panel1.Width - vScrollBar1.Width)
			{
				hScrollBar1.Visible = false;
				pictureBox1.Height = panel1.Height;
			}
			else
			{
				hScrollBar1.Visible = true;
				pictureBox1.Height = panel1.Height - hScrollBar1.Height;
			}

			if ( Pages * PageHeight < panel1.Height - hScrollBar1.Height)
			{
				vScrollBar1.Visible = false;
			}
			else
			{
				vScrollBar1.Visible = true;
				// One LargeChange per page, and position maps by Value / Maximum. With the default
				// LargeChange of 10 and 10 pages, Maximum is 100.
				vScrollBar1.Maximum = Pages * vScrollBar1.LargeChange;
			}
			
			//调整绘图区和控件的宽度、水平滚动范围
			if (_PageWidth > panel1.Width - vScrollBar1.Width)
			{
				// The horizontal range is the hidden part of the page: a 2100-wide page in a
				// 692-wide box gives Maximum 1408.
				pictureBox1.Width = panel1.Width - vScrollBar1.Width;

				//需考虑垂直滚动条的影响，需要减去垂直带点滚动条的宽度
				hScrollBar1.Maximum = _PageWidth - pictureBox1.Width;
			}
			else
			{
				pictureBox1.Width = _PageWidth;
				CurrentPositionX = 0;
			}

			//水平居中显示
			if (vScrollBar1.Visible)
			{
				// The vertical bar is docked right inside panel1, so its width is left out before
				// centring.
				pictureBox1.Left = (panel1.Width - pictureBox1.Width - vScrollBar1.Width) / 2;
			}
			else
			{
				pictureBox1.Left = (panel1.Width - pictureBox1.Width) / 2;
			}
			pictureBox1.Refresh();
		}

		/// <summary>
		/// 进行控件的绘制工作，对需要绘制的页面进行显示，设置当前页面号。
		/// </summary>
		/// <param name="sender">Sender.</param>
		/// <param name="e">E.</param>
		private void pictureBox1_Paint(object sender, System.Windows.Forms.PaintEventArgs e)
		{
			//可视窗口中，第一个显示页面的页码
			int PicNumberStart = 0;
			//可视窗口中，最后一个显示页面的页码
			int PicNumberEnd = 0;

			//首先获得第一张图片的页码
			PicNumberStart = (int)(CurrentPositionY / (_PageHeight + pageGapSize));
			//然后获得最后一张图片的页码
			PicNumberEnd = (int)((panel1.Height + CurrentPositionY) / (_PageHeight + pageGapSize));
			
			//防止最后一页之后计算出超出页码的情况出现。
			if (PicNumberEnd >= _Pages)
			{
				PicNumberEnd = _Pages - 1;
			}
			for(int PageNumber = PicNumberStart; PageNumber <= PicNumberEnd; PageNumber ++) 
			{
				// The worker's Add may dispose an evicted bitmap, so none is drawn outside the cache's lock.
				lock(imageCache.objLock)
				{
					RenderPages(PageNumber,e.Graphics);
				}
			}

			//根据图片的可视高度，设置当前页面，始终将页面可视高度较大的那张图片的页码，作为当
			//前页码
			if (PicNumberStart == PicNumberEnd)
			{
				_CurrentPageNumber = PicNumberStart;
			}
			else if ( GetPageVisibleHeight(PicNumberStart) > GetPageVisibleHeight(PicNumberEnd))
			{
				//如果第一张图片的可视高度大于第二张图片的高度
				if(PicNumberEnd - 1 == PicNumberStart )
				{
					//如果第一张和第二张是连续的页码，则据该页码记为当前页码，否则说明两个可视页面
					//之间有间断					
					_CurrentPageNumber = PicNumberStart;
				}
				else
				{
					// Start and end are more than one apart, so a whole page lies between them and
					// is taken as current.
					_CurrentPageNumber = PicNumberStart + 1;
				}
			}
			else
			{
				if(PicNumberEnd - 1 == PicNumberStart )
				{					
					_CurrentPageNumber = PicNumberEnd;
				}
				else
				{
					_CurrentPageNumber = PicNumberEnd - 1;
				}
			}
			// Kept within the pages there are, as the setter does: -1 when there are none.
			if (_CurrentPageNumber > _Pages - 1)
			{
				_CurrentPageNumber = _Pages - 1;
			}

			//调整缓冲范围的图片显示
			//判断是否需要添加图片绘制任务，将可视区域前后的页面加入预读队列
			for (int i = 1; i <= CacheSize; i ++)
			{
				bool HasNext=false;
				bool HasPrevious=false;
				

				// The queue is shared with GetBitmapThread, so it is scanned and filled under its
				// own lock. ImageCache takes a separate lock.
				lock(WaitingGetBitmapPages)
				{
					//判断队列是否存在和当前元素相关的元素
					foreach ( int QueuedPage in WaitingGetBitmapPages )
					{
						if (PicNumberEnd + i == QueuedPage)
						{
							HasNext = true;
						}
						if (PicNumberStart - i == QueuedPage)
						{
							HasPrevious = true;
						}
					}

					if (!HasNext && (PicNumberEnd + i <Pages) && !imageCache.Contains(PicNumberEnd + i))
					{
						WaitingGetBitmapPages.Enqueue(PicNumberEnd + i);
					}
					// Only numbers above zero are queued backward, so page 0 is loaded by
					// RenderPages during paint, never by the worker.
					if (!HasPrevious && !imageCache.Contains(PicNumberStart - i) && (PicNumberStart - i > 0))
					{
						WaitingGetBitmapPages.Enqueue(PicNumberStart - i);
					}

					// Called on every round, even if nothing was queued, to wake a waiting worker.
					autoEvent.Set();
				}

			}
			if (PageNumberChanged != null)
			{
				// Raised on every paint with null args, whether or not the number changed.
				PageNumberChanged(this, null);
			}
		}

		/// <summary>
		/// <para>GetPageVisibleHeight：得到某一页面可视区域的高度，进行控件绘制时候需用到本函数</para>
		/// <para>通过页面相对画布顶部的距离和画布高度进行判断，判断可能在页面顶部不可见，页面底部不可见</para>
		/// <para>overlap或者页面完全可见之间的一种情况，对于这三种情况分别计算得到页面的可视高度。</para>
		/// </summary>
		/// <param name="PageNumber">Page number.</param>
		/// <returns></returns>
		private int GetPageVisibleHeight(int PageNumber)
		{
			//页面顶断画布顶部的距离
			long y = PageNumber * (_PageHeight + pageGapSize) - CurrentPositionY; 
			//页面底断画布顶部的距离
			long y1 = (PageNumber + 1) * (_PageHeight + pageGapSize) - CurrentPositionY; 
			
			//页面上方不可见
			if (y1 < 0 )
			{
				// y1 includes the gap below the page. At height 2970, gap 12 and position 100,
				// page 0 gives y = -100 and y1 = 2882, and that 2882 counts the gap.
				return 0;
			}
			else if (y < 0)
			{
				return (int)y1;
			}
			//页面下方不可见或者页面完全可见
			else if (y1 < this.pictureBox1.Height)
			{
				//页面完全可以
				return _PageHeight;
			}
			//页面下方不可见
			else
			{
				return (int)(this.pictureBox1.Height - y) ; 
			}
		}
		//线程，用于绘制图片页面
		private void GetBitmapThread()
		{
			int PageNumber = -1;
			while (!IsDisposed)
			{
				// -1 marks that nothing was dequeued this pass.
				PageNumber = -1;
				//判断是否存在待绘制页面
				lock(WaitingGetBitmapPages)
				{
					if (WaitingGetBitmapPages.Count > 0)
					{
						PageNumber = (int) WaitingGetBitmapPages.Dequeue();
					}
					else if (!IsDisposed)
					{
						// The event is manual-reset. Without Reset, a Set left from an earlier paint
						// would let WaitOne return at once with an empty queue. Reset runs under the
						// lock that paint and Dispose set under, so no later Set is lost.
						autoEvent.Reset(); 
					}
				}

				//如果存在待绘制页面，则获取页面
				if (PageNumber > 0)
				{
					//如果页码超出范围，则跳过
					if (PageNumber >= _Pages)
					{
						// Pages may have shrunk since the number was queued, so stale numbers are
						// dropped.
						continue;
					}

					// Any exception from the source or from Clone is swallowed so the loop keeps
					// running. The page is then loaded on the next paint instead.
					try
					{
						Bitmap bm = imageCache.GetBitmap(PageNumber);
						if (bm == null)
						{
							IDrawData source = DrawData;
							Bitmap bmp = source.GetPageBitmap(PageNumber);
							if (bmp != null)
							{
								//为了防止GDI+的资源异常，需要执行bitmap.clone()复制一个新的bitmap
								Bitmap cb = (Bitmap)bmp.Clone();
								// Kept only if the source was not replaced meanwhile; Pages clears
								// under this lock.
								lock(WaitingGetBitmapPages)
								{
									if (source == _DrawData)
									{
										imageCache.Add(PageNumber, cb);
									}
								}
							}
						}
					}
					catch
					{}
				} //if (PageNumber > 0)
				else
				{
					autoEvent.WaitOne();
				}
			}
		}
		/// <summary>
		/// RenderPages(int PageNumber,Graphics graphics):本函数是最为核心的函数之一，用于绘制图片等对象	
		/// </summary>
		/// <param name="PageNumber">Page number.</param>
		/// <param name="graphics">Graphics.</param>
		private void RenderPages(int PageNumber,Graphics graphics )
		{
			// A page the worker has not cached yet is fetched here on the UI thread.
			Bitmap b = imageCache.GetBitmap(PageNumber);
			if ( b == null)
			{
				b = DrawData.GetPageBitmap(PageNumber);
				if (b != null)
				{
					//为了防止GDI+的资源异常，需要执行bitmap.clone()复制一个新的bitmap
					Bitmap cb = (Bitmap)b.Clone();
					imageCache.Add(PageNumber, cb);
					b = cb;
				}
			}
			//根据实际的页面宽度和高度进行绘制页面
			if (b != null)
			{
				graphics.DrawImage(b, 
					-CurrentPositionX, 
					(int) (PageNumber * (_PageHeight + pageGapSize) - CurrentPositionY)
					,_PageWidth,_PageHeight
					);
			}

			//绘制页码
			string PageNumberString = (PageNumber + 1).ToString();
			// 16 pt at a box width of 1050, scaled linearly: a 692-wide box gives about 10.5 pt.
			Font font=new Font("Arial", (16 * pictureBox1.Width / 1050f));
			SolidBrush ab = new SolidBrush(Color.Black);
			PointF StartPoint = new PointF(10 - CurrentPositionX, PageNumber * (_PageHeight + pageGapSize) - CurrentPositionY + 10);
			graphics.DrawString(PageNumberString, font, ab, StartPoint);
			font.Dispose();
			ab.Dispose();
			//绘制页面间隔和页面边框
			Pen myPen = new Pen(BackColor, pageGapSize); 
			// A pen as wide as the gap, drawn gap / 2 above the next page's top, paints over the
			// whole gap strip below this page.
			graphics.DrawLine(myPen, 
				new Point((int)(-CurrentPositionX), (int)((PageNumber + 1) * (_PageHeight + pageGapSize) - CurrentPositionY - pageGapSize / 2)), 
				new Point(_PageWidth, (int)((PageNumber + 1) * (_PageHeight + pageGapSize) - CurrentPositionY - pageGapSize / 2)));
			myPen.Dispose();
			Pen pen=new Pen(Color.Black, 1);
			
			// Width and height less one keep the 1-pixel border inside the page area.
			graphics.DrawRectangle(pen, 
				-CurrentPositionX, 
				PageNumber * (pageGapSize + _PageHeight) - CurrentPositionY,
				_PageWidth - 1, _PageHeight - 1);
			pen.Dispose();

		}

		/// <summary>
		/// Pictures the box1 MouseDown.
		/// 响应拖动控制滚动的函数之一，本函数用于响应鼠标按下的事件， 
		/// </summary>
		/// <param name="sender">Sender.</param>
		/// <param name="e">E.</param>
		private void pictureBox1_MouseDown(object sender, MouseEventArgs e)
		{
			if (e.Button == MouseButtons.Left)
			{
				//发生了点击事件 
				this.whetherSelected = true;

				//记下点击的坐标点 
				this.clickPosition.X = e.X;
				this.clickPosition.Y = e.Y;

				//记录下时间控件的滚动的坐标值
				this.scrollPosition = this.panel1.AutoScrollPosition;
				pictureBox1.Cursor = Cursors.Hand;
			}
		}

		/// <summary>
		/// Pictures the box1 MouseUp.
		///  响应拖动控制滚动的函数之一，本函数用于响应鼠标弹起的事件， 
		/// </summary>
		/// <param name="sender">Sender.</param>
		/// <param name="e">E.</param>
		private void pictureBox1_MouseUp(object sender, MouseEventArgs e)
		{
			//发生了弹起事件 
			pictureBox1.Cursor = Cursors.Default;
			this.whetherSelected = false;
		}

		/// <summary>
		/// Pictures the box1 MouseMove.
		/// 响应拖动控制滚动的函数之一，本函数用于响应鼠标移动的事件， 
		/// </summary>
		/// <param name="sender">Sender.</param>
		/// <param name="e">E.</param>
		private void pictureBox1_MouseMove(object sender, MouseEventArgs e)
		{
			if(whetherSelected)
			{
				// clickPosition is moved to the cursor after each step, so each move adds only the
				// new delta, and dragging up scrolls down.
				CurrentPositionY = CurrentPositionY + clickPosition.Y - e.Y;
				clickPosition.Y = e.Y;
				if (hScrollBar1.Visible)
				{
					CurrentPositionX = CurrentPositionX + clickPosition.X -e.X;
					clickPosition.X = e.X;
				}
				DrawViewer();
			}
		}
		/// <summary>
		/// 控制画布滚动，并且计算好滑块的位置
		/// </summary>
		private void DrawViewer()
		{
			//修正垂直滚动条改变范围发生移动
			if (CurrentPositionY > (_PageHeight + pageGapSize) * _Pages - panel1.Height)
			{
				CurrentPositionY = (pageGapSize + _PageHeight) * _Pages - panel1.Height;
			}
			// The top limit comes last, so pages shorter than the view start at the top.
			if (CurrentPositionY < 0 )
			{
				CurrentPositionY = 0;
			}
			//修正水平滚动条改变大小引起的移动
			if (CurrentPositionX < 0 )
			{
				CurrentPositionX = 0;
			}
			// The right-hand limit applies only when the page is wider than the box.
			if (CurrentPositionX > PageWidth - pictureBox1.Width && PageWidth > pictureBox1.Width)
			{
				CurrentPositionX = PageWidth - pictureBox1.Width;
			}

			//在滚动条大小变化的情况下，控制滚动条也会引起拖动事件
			//所以要进行修正，正式CurrentPositionY的长度值可能超过滚动条的范围
			int ScrollBarValue = (int)((double)CurrentPositionY / (_Pages * (_PageHeight + pageGapSize)) * vScrollBar1.Maximum) ;
				
			// Setting Value outside 0..Maximum throws ArgumentOutOfRangeException, so the mapped
			// value is clamped first.
			if ( ScrollBarValue > vScrollBar1.Maximum)
			{
				vScrollBar1.Value = vScrollBar1.Maximum;
			}
			else if (ScrollBarValue < 0)
			{
				vScrollBar1.Value = 0;
			}
			else
			{
				vScrollBar1.Value = ScrollBarValue;
			}


			int ScrollBarValueH = (int)((double)CurrentPositionX / (PageWidth - pictureBox1.Width) * hScrollBar1.Maximum) ;
			if ( ScrollBarValueH > hScrollBar1.Maximum)
			{
				hScrollBar1.Value = hScrollBar1.Maximum;
			}
			else if (ScrollBarValueH < 0)
			{
				hScrollBar1.Value = 0;
			}
			else
			{
				hScrollBar1.Value = ScrollBarValueH;
			}
			//刷新
			pictureBox1.Refresh();
		}
		/// <summary>
		/// ImageCombineViewer_MouseWheel
		/// </summary>
		/// <param name="sender">Sender.</param>
		/// <param name="e">E.</param>
		private void ImageCombineViewer_MouseWheel(object sender, MouseEventArgs e) 
		{
			if (e.Delta < 0)
			{
				// A fixed 120 pixels per event, whatever the size of Delta.
				CurrentPositionY = CurrentPositionY + 120;
			}
			else
			{
				CurrentPositionY = CurrentPositionY - 120;
			}
			DrawViewer();
		}

		/// <summary>
		/// Panels the1 resize.
		/// </summary>
		/// <param name="sender">Sender.</param>
		/// <param name="e">E.</param>
		private void panel1_Resize(object sender, System.EventArgs e)
		{
			RefreshPicSize();
		}

		/// <summary>
		/// Process special keys press
		/// </summary>
		/// <param name="keyData">keyData</param>
		protected override bool ProcessDialogKey(Keys keyData)
		{
			switch (keyData) {
				case Keys.Up:
				case Keys.Down:
				case Keys.Left:
				case Keys.Right:
					// Returning false keeps arrow keys from moving focus, so OnKeyDown receives
					// them.
					return false;
				default:
					return base.ProcessDialogKey(keyData);
			}
		}

		/// <summary>
		/// OnKeyDown
		/// </summary>
		/// <param name="e">e</param>
		protected override void OnKeyDown(KeyEventArgs e) 
		{
			// Vertical steps use 20 pixels and horizontal steps shift / 10 = 2.
			int shift = 20;

			switch (e.KeyData) 
			{
				case Keys.Up:
					CurrentPositionY -= shift;
					break;
				case Keys.Down:
					CurrentPositionY += shift;
					break;
				case Keys.Left:
					if (hScrollBar1.Visible) 
						CurrentPositionX -= shift / 10;
					break;
				case Keys.Right:
					if (hScrollBar1.Visible) 
						CurrentPositionX += shift / 10;
					break;
				case Keys.Space:
				case Keys.Next:
					CurrentPositionY += panel1.Height;
					break;
				case Keys.Prior:
					CurrentPositionY -= panel1.Height;
					break;
				case Keys.Home:
					CurrentPositionY = 0;
					CurrentPositionX = 0;
					break;
				case Keys.End:
					// The same bottom limit that DrawViewer enforces.
					CurrentPositionY = (_PageHeight + pageGapSize) * _Pages - panel1.Height;
					CurrentPositionX = 0;
					break;
			}			

			base.OnKeyDown(e);
			DrawViewer();
		}

		/// <summary>
		/// Fit window width
		/// </summary>
		public void FitWidth() 
		{
			// The ratio is relative to the current width. With panel width 714, bar width 22 and
			// page width 2100, ts = (692 - 2100) / 2100 ≈ -0.67, so pages scale by about 0.33 to
			// 692 wide.
			double ts=(double)(panel1.Width - vScrollBar1.Width-_PageWidth)/_PageWidth;
			AdjustPagesize(ts);
		}

		/// <summary>
		/// Fit one pages every window
		/// </summary>
		public void FitPage() 
		{
			double ts=(double)(panel1.Height - hScrollBar1.Height-_PageHeight)/_PageHeight;
			AdjustPagesize(ts);
		}

		/// <summary>
		/// AdjustPagesize
		/// </summary>
		/// <param name="SizeRatio">SizeRatio</param>
		public void AdjustPagesize(double SizeRatio) 
		{
			// Sizes and offsets are scaled by the same factor so the view keeps its relative spot.
			// The (int) cast truncates, so 2970 × 0.3295 = 978.6 becomes 978.
			_PageHeight = (int)((1 + SizeRatio)*_PageHeight);
			_PageWidth = (int)((1 + SizeRatio)*_PageWidth);
			CurrentPositionX = (long)((1 + SizeRatio)*CurrentPositionX);
			CurrentPositionY = (long)((1 + SizeRatio)*CurrentPositionY);

			RefreshPicSize();
		}

		/// <summary>
		/// Move to next page
		/// </summary>
		public void MoveNextPage() 
		{
			// Goes through the setter so the view scrolls and clamps.
			if (_CurrentPageNumber < Pages - 1) 
			{
				CurrentPageNumber += 1;
			}
		}

		/// <summary>
		/// Move to previous page
		/// </summary>
		public void MovePreviousPage() 
		{
			if (_CurrentPageNumber > 0) 
			{
				CurrentPageNumber -= 1;
			}
		}

		/// <summary>
		/// Arrow click
		/// </summary>
		/// <param name="sender">sender</param>
		/// <param name="e">e</param>
		private void vScrollBar1_Scroll(object sender, ScrollEventArgs e)
		{ 
			// The canvas includes the gaps, as in DrawViewer: Value 50 of Maximum 100 with 10 pages of
			// 2970 and gap 12 gives 14910.
			CurrentPositionY = (int) ((double)e.NewValue / vScrollBar1.Maximum * (_Pages * (_PageHeight + pageGapSize))); 
			DrawViewer();
		}

		/// <summary>
		/// Arrow click
		/// </summary>
		/// <param name="sender">sender</param>
		/// <param name="e">e</param>
		private void hScrollBar1_Scroll(object sender, ScrollEventArgs e)
		{ 
			CurrentPositionX = (int) ((double)e.NewValue / hScrollBar1.Maximum * (_PageWidth - pictureBox1.Width));
			DrawViewer();
		}

		/// <summary>
		/// 图象缓冲操作类，每个控件使用各自的实例
		/// </summary>
		internal class ImageCache
		{
			/// <summary>
			/// A shared instance. The viewers do not use it: each keeps its own in imageCache, so
			/// two viewers never show or clear each other's pages.
			/// </summary>
			static readonly ImageCache _Instance=new ImageCache();

			Hashtable hashCache=new Hashtable();
			// Held by the viewer's paint while it draws, since Add disposes the bitmaps it evicts.
			internal Object objLock = new Object();
			int _CacheSize=10;

			internal ImageCache()
			{
			}

			/// <summary>
			/// 本实例的单实例模式属性
			/// </summary>
			public static ImageCache Instance
			{
				get
				{
					return _Instance;
				}
			}
			/// <summary>
			/// 本函数用于想缓冲中添加图片，添加操作的线程只有一个，而读取操作可能有几个
			/// 所以采用同一读取操作来保证线程对缓冲的读写操作的正确性
			/// </summary>
			/// <param name="PageNumber">Page number.</param>
			/// <param name="bmp">Bitmap.</param>
			public void Add(int PageNumber,Bitmap bmp)
			{
				lock(objLock)
				{
					if (!hashCache.Contains(PageNumber))
					{
						// The check runs before the add, so the table can hold CacheSize + 1
						// entries. With CacheSize 8, a ninth page is added without eviction, and a
						// tenth first evicts one.
						if (hashCache.Count>_CacheSize)
						{
							//如果超出缓冲队列的范围，则在缓冲中删除一个可以删除的图片
							//删除距离本次请求图片页码最远的页面
							int MaxDistence = 0;
							int MaxNum = -1;

							foreach( int i in hashCache.Keys )
							{
								// The page farthest from the new one is evicted, and on a tie the
								// first found is kept as the choice. MaxNum cannot stay -1,
								// because PageNumber itself is not yet a key.
								if (System.Math.Abs(PageNumber - i) >  MaxDistence)
								{
									MaxDistence = System.Math.Abs(PageNumber - i) ;
									MaxNum = i;
								}
							}
							((Bitmap)hashCache[MaxNum]).Dispose();
							hashCache.Remove(MaxNum);
						}

						hashCache.Add (PageNumber,bmp);
					}
				}
			}
			/// <summary>
			/// 本方法用于获取队列中的图片，根据页面号获取图片
			/// </summary>
			/// <param name="PageNumber">Page number.</param>
			/// <returns></returns>
			public Bitmap GetBitmap(int PageNumber)
			{
				lock(objLock)
				{
					if (hashCache.Contains(PageNumber))
					{
						return (Bitmap)hashCache[PageNumber];
					}
					else
					{
						return null;
					}
				}
			}
			/// <summary>
			/// 本方法用于判断缓存中是否存在该图片
			/// </summary>
			/// <param name="PageNumber">Page number.</param>
			/// <returns></returns>
			public bool Contains(int PageNumber)
			{
				lock(objLock)
				{
					return hashCache.Contains(PageNumber);
				}
			}

			public int CacheSize
			{ 
				get 
				{ 
					return _CacheSize; 
				} 
				set
				{
					_CacheSize = value;
				}
			}

			/// <summary>
			/// 清空缓冲区
			/// </summary>
			internal void Clear()
			{
				lock(objLock)
				{
					hashCache.Clear();
					GC.Collect();
				}
			}

		} //class ImageCache

		#region " Component Designer generated code "

		/// <summary> 
		/// ImageCombineViewer
		/// </summary>
		private void InitializeComponent()
		{
			this.panel1 = new System.Windows.Forms.Panel();
			this.vScrollBar1 = new System.Windows.Forms.VScrollBar();
			this.hScrollBar1 = new System.Windows.Forms.HScrollBar();
			this.pictureBox1 = new System.Windows.Forms.PictureBox();
			this.panel1.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).BeginInit();
			this.SuspendLayout();
			// 
			// panel1
			// 
			this.panel1.BackColor = System.Drawing.SystemColors.ControlDark;
			this.panel1.Controls.Add(this.vScrollBar1);
			this.panel1.Controls.Add(this.hScrollBar1);
			this.panel1.Controls.Add(this.pictureBox1);
			this.panel1.Dock = System.Windows.Forms.DockStyle.Fill;
			this.panel1.Location = new System.Drawing.Point(0, 0);
			this.panel1.Name = "panel1";
			this.panel1.Size = new System.Drawing.Size(714, 442);
			this.panel1.TabIndex = 0;
			this.panel1.Resize += new System.EventHandler(this.panel1_Resize);
			// 
			// vScrollBar1
			// 
			this.vScrollBar1.Dock = System.Windows.Forms.DockStyle.Right;
			this.vScrollBar1.Location = new System.Drawing.Point(692, 0);
			this.vScrollBar1.Name = "vScrollBar1";
			this.vScrollBar1.Size = new System.Drawing.Size(22, 420);
			this.vScrollBar1.TabIndex = 3;
			this.vScrollBar1.Scroll += new System.Windows.Forms.ScrollEventHandler(this.vScrollBar1_Scroll);
			// 
			// hScrollBar1
			// 
			this.hScrollBar1.Dock = System.Windows.Forms.DockStyle.Bottom;
			this.hScrollBar1.Location = new System.Drawing.Point(0, 420);
			this.hScrollBar1.Name = "hScrollBar1";
			this.hScrollBar1.Size = new System.Drawing.Size(714, 22);
			this.hScrollBar1.TabIndex = 2;
			this.hScrollBar1.Scroll += new System.Windows.Forms.ScrollEventHandler(this.hScrollBar1_Scroll);
			// 
			// pictureBox1
			// 
			this.pictureBox1.BackColor = System.Drawing.SystemColors.ButtonHighlight;
			this.pictureBox1.Location = new System.Drawing.Point(3, 0);
			this.pictureBox1.Name = "pictureBox1";
			this.pictureBox1.Size = new System.Drawing.Size(611, 343);
			this.pictureBox1.TabIndex = 0;
			this.pictureBox1.TabStop = false;
			this.pictureBox1.Paint += new System.Windows.Forms.PaintEventHandler(this.pictureBox1_Paint);
			// 
			// ImageCombineViewer
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6, 12);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.Controls.Add(this.panel1);
			this.Name = "ImageCombineViewer";
			this.Size = new System.Drawing.Size(714, 442);
			this.panel1.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).EndInit();
			this.ResumeLayout(false);

		}

		#endregion
	}
}
