using System;

namespace MP.Model  
{
	/// <summary>
	/// 属于表示涉密文档的视图
	/// </summary>
    [Serializable]
	public class VIEW_MP_FILE_Sort
	{
		#region Model
		/// <summary>
		/// Nullable double used for ordering; null entries have no position.
		/// </summary>
		private double? _fid;
		/// <summary>
		/// Nullable here, while MP_FILE_Sort.SortID is a plain int, so copying from this view needs
		/// a null check.
		/// </summary>
		private int? _sortid;
		private string _sortname;
		private string _fieldname;


        /// <summary>
        /// 排序
        /// </summary>
		public double? fid
		{
			set{ _fid=value;}
			get{return _fid;}
		}
		/// <summary>
		/// 种类ID
		/// </summary>
		public int? Sortid
		{
			set{ _sortid=value;}
			get{return _sortid;}
		}
		/// <summary>
		/// 名字
		/// </summary>
		public string SortName
		{
			set{ _sortname=value;}
			get{return _sortname;}
		}
		/// <summary>
		/// 对应 问的字段名
		/// </summary>
		public string FieldName
		{
			set{ _fieldname=value;}
			get{return _fieldname;}
		}

		#endregion Model

	}
}
