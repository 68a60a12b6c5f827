using UnityEngine;
using EnhancedUI.EnhancedScroller;
using UnityEngine.UI;

namespace EnhancedScrollerDemos.MultipleCellTypesDemo
{
	/// <summary>
	/// This is the cell view that is used to show rows in the scroller.
	/// SRP: This cell view is only concerned with the display of row data.
	/// </summary>
	public class CellViewRow : CellView
	{
		private RowData _rowData;

		public Text userNameText;
		public Image userAvatarImage;
		public Text userHighScoreText;

		/// <summary>
		/// Must be given a RowData; any other Data makes the cast yield null, and the reads below
		/// then throw.
		/// </summary>
		public override void SetData(Data data)
		{
			base.SetData(data);

			_rowData = data as RowData;

			userNameText.text = _rowData.userName;
			// The path is relative to a Resources folder. A path with no sprite loads null and
			// leaves the image without one.
			userAvatarImage.sprite = Resources.Load<Sprite>(_rowData.userAvatarSpritePath);
			// "n0" adds group separators and no decimals, e.g. 1234567 becomes "1,234,567" under
			// an English culture.
			userHighScoreText.text = string.Format("{0:n0}", _rowData.userHighScore);
		}
	}
}
