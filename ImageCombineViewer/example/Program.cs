/*
 * Shows the image files named on the command line as the pages of one scrolling document, with
 * buttons that page and zoom it. The constructor takes the page size from the first file and hands
 * all the paths to the viewer through ImageFilesDrawData, which loads page n from path n. A label
 * is kept in step with the viewer through its PageNumberChanged event.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using ImageCombineViewer;
using Viewer = ImageCombineViewer.ImageCombineViewer;

namespace ImageCombineViewerExample
{
	/// <summary>
	/// The example's source of pages: page n is the n-th image file given on the command line.
	/// </summary>
	class ImageFilesDrawData : IDrawData
	{
		private string[] _Files;

		public ImageFilesDrawData(string[] files)
		{
			_Files = files;
		}

		public Bitmap GetPageBitmap(int PageNumber)
		{
			// A new Bitmap is opened from the file on every call, and nothing is cached here. A
			// page number outside the array throws.
			return new Bitmap(_Files[PageNumber]);
		}

		public int Pages
		{
			get { return _Files.Length; }
		}
	}

	/// <summary>
	/// A form that hosts the viewer under a tool strip of page and zoom buttons.
	/// </summary>
	class ViewerForm : Form
	{
		private Viewer viewer = new Viewer();
		private ToolStripLabel pageLabel = new ToolStripLabel();

		public ViewerForm(string[] files)
		{
			Text = "ImageCombineViewer example";
			Size = new Size(900, 700);

			ToolStrip toolStrip = new ToolStrip();
			toolStrip.Items.Add("Previous", null, delegate { viewer.MovePreviousPage(); });
			toolStrip.Items.Add("Next", null, delegate { viewer.MoveNextPage(); });
			toolStrip.Items.Add("Fit width", null, delegate { viewer.FitWidth(); });
			toolStrip.Items.Add("Fit page", null, delegate { viewer.FitPage(); });
			toolStrip.Items.Add("Zoom in", null, delegate { viewer.AdjustPagesize(0.25); });
			toolStrip.Items.Add("Zoom out", null, delegate { viewer.AdjustPagesize(-0.2); });
			toolStrip.Items.Add(pageLabel);

			viewer.Dock = DockStyle.Fill;
			viewer.PageNumberChanged += delegate { ShowPageNumber(); };
			Controls.Add(viewer);
			// The tool strip is added last, so it docks first and takes the top. The filled viewer
			// then takes the area left below it.
			Controls.Add(toolStrip);

			if (files.Length > 0)
			{
				// Disposing the image releases the file once its size is read. With no files, the
				// viewer keeps its default page size.
				using (Image first = Image.FromFile(files[0]))
				{
					viewer.PageWidth = first.Width;
					viewer.PageHeight = first.Height;
				}
			}
			viewer.DrawData = new ImageFilesDrawData(files);
			ShowPageNumber();
			Shown += delegate { viewer.Focus(); };
		}

		private void ShowPageNumber()
		{
			// The number is shown counting from 1, so page 0 reads "Page 1 / n".
			pageLabel.Text = string.Format("Page {0} / {1}", viewer.CurrentPageNumber + 1, viewer.Pages);
		}
	}

	static class Program
	{
		[STAThread]
		static void Main(string[] args)
		{
			Application.EnableVisualStyles();
			Application.Run(new ViewerForm(args));
		}
	}
}
