/*
 * Builds a five-item list (a header, three score rows and a footer) and serves it to an
 * EnhancedScroller through the delegate interface. Start registers the demo as delegate and
 * reloads. The scroller then asks for the count, for each item's size, and for a cell view at each
 * visible index. An item's runtime type picks both its size and its prefab, and anything that is
 * neither a header nor a row is treated as the footer.
 */
using UnityEngine;
using EnhancedUI;
using EnhancedUI.EnhancedScroller;

namespace EnhancedScrollerDemos.MultipleCellTypesDemo
{
	/// <summary>
	/// Feeds one scroller with a header, rows and a footer, each with its own prefab and size.
	/// </summary>
	public class MultipleCellTypesDemo : MonoBehaviour, IEnhancedScrollerDelegate
	{
		private SmallList<Data> _data;

		public EnhancedScroller scroller;
		public EnhancedScrollerCellView headerCellViewPrefab;
		public EnhancedScrollerCellView rowCellViewPrefab;
		public EnhancedScrollerCellView footerCellViewPrefab;
		public float headerCellViewSize = 100f;
		public float rowCellViewSize = 200f;
		public float footerCellViewSize = 100f;

		void Start()
		{
			// The delegate must be set before ReloadData, which does nothing while Delegate is
			// null.
			scroller.Delegate = this;
			LoadData();
		}

		private void LoadData()
		{
			_data = new SmallList<Data>();
			_data.Add(new HeaderData() { category = "Top Scores" });
			_data.Add(new RowData() { userName = "Anna", userAvatarSpritePath = "Small/1", userHighScore = 1234567 });
			_data.Add(new RowData() { userName = "Ben", userAvatarSpritePath = "Small/2", userHighScore = 98765 });
			_data.Add(new RowData() { userName = "Cleo", userAvatarSpritePath = "Small/3", userHighScore = 4321 });
			_data.Add(new FooterData());
			scroller.ReloadData();
		}

		public int GetNumberOfCells(EnhancedScroller scroller)
		{
			return _data.Count;
		}

		public float GetCellViewSize(EnhancedScroller scroller, int dataIndex)
		{
			if (_data[dataIndex] is HeaderData)
				return headerCellViewSize;
			if (_data[dataIndex] is RowData)
				return rowCellViewSize;
			// FooterData lands here, giving a total height of 100 + 3 × 200 + 100 = 800.
			return footerCellViewSize;
		}

		public EnhancedScrollerCellView GetCellView(EnhancedScroller scroller, int dataIndex, int cellIndex)
		{
			EnhancedScrollerCellView prefab = _data[dataIndex] is HeaderData ? headerCellViewPrefab :
				_data[dataIndex] is RowData ? rowCellViewPrefab : footerCellViewPrefab;
			CellView cellView = scroller.GetCellView(prefab) as CellView;
			// Views are renamed on every hand-out, so a recycled view takes the name of the item
			// it now shows.
			cellView.name = "Cell " + dataIndex;
			cellView.SetData(_data[dataIndex]);
			return cellView;
		}
	}
}
