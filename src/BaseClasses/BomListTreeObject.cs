/*
 * Holds one node of a tree whose children sit in an ObservableCollection, so WPF views bound to
 * Children see items added or removed. Each value lives in an underscore-prefixed auto-property
 * and is also exposed through a lower-case wrapper that reads and writes that same value, so
 * setting either name changes both.
 */
using System.Collections.ObjectModel;
using System.Windows;
using System.Windows.Controls;

namespace Garbenix.BaseClasses
{
	// Structure where all of the leaf nodes are managed
	public class BomListTreeObject
	{
		public ObservableCollection<BomListTreeObject> _children;

		public BomListTreeObject(int seq, int id, string name, int lv, int parent_code, double qty, string imgurl = "")
		{
			_seq = seq;
			_id = id;
			_name = name;
			_lv = lv;
			_parent_code = parent_code;
			_qty = qty;
			_imgurl = imgurl;
			// Every node starts with an empty child collection rather than null, so callers can
			// add children right after construction.
			_children = new ObservableCollection<BomListTreeObject>();
		}

		public int _seq { get; set; }

		public int seq
		{
			get { return _seq; }
			set { _seq = value; }
		}

		public int _id { get; set; }
		public int id
		{
			get { return _id; }
			set { _id = value; }
		}

		public string _name { get; set; }
		public string name
		{
			get { return _name; }
			set { _name = value; }
		}

		public int _lv { get; set; }
		public int lv
		{
			get { return _lv; }
			set { _lv = value; }
		}

		public int _parent_code { get; set; }
		public int parent_code
		{
			get { return _parent_code; }
			set { _parent_code = value; }
		}

		public double _qty { get; set; } //사용량

		public double qty
		{
			get { return _qty; }
			set { _qty = value; }
		}


		public ObservableCollection<BomListTreeObject> Children
		{
			get { return _children; }
			set { _children = value; }
		}

		public string _imgurl { get; set; }
		public string imgurl
		{
			get { return _imgurl; }
			set { _imgurl = value; }
		}
	}
}
