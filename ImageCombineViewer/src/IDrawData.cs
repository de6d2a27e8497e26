using System.Drawing;
					   
namespace ImageCombineViewer
{
	/// <summary>
	/// IDrawData，绘图接口，需要实现绘制出每一页的图片，基本方法GetPageBitmap
	/// </summary>
	public interface IDrawData
	{
		/// <summary>
		/// 获取页面图片的方法，由用户根据实际页面编号去获取，需要根据自己的实际情况实现
		/// </summary>
		/// <param name="PageNumber">Page number.</param>
		/// <returns></returns>
		Bitmap GetPageBitmap(int PageNumber);
		/// <summary>
		/// 总页数属性
		/// </summary>
		int Pages { get; }
	}
}
