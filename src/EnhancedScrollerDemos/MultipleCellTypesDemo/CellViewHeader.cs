using UnityEngine;
using EnhancedUI.EnhancedScroller;
using UnityEngine.UI;

namespace EnhancedScrollerDemos.MultipleCellTypesDemo
{
	/// <summary>
	/// This is the cell view that is used to display headers in the scroller.
	/// SRP: This cell view is only concerned with the display of header data.
	/// </summary>
	public class CellViewHeader : CellView
	{
		private HeaderData _headerData;

		public Text categoryText;

		/// <summary>
		/// Must be given a HeaderData. Any other Data makes the cast yield null, and the next line
		/// then throws.
		/// </summary>
		public override void SetData(Data data)
		{
			base.SetData(data);

			_headerData = data as HeaderData;
			categoryText.text = _headerData.category;
		}
	}
}
