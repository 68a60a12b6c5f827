/*
 * Row entry read by CellViewRow, which loads the avatar through Resources.Load.
 */
namespace EnhancedScrollerDemos.MultipleCellTypesDemo
{
	public class RowData : Data
	{
		public string userName;
		public string userAvatarSpritePath;
		public ulong userHighScore;
	}
}
