/*
 * Header entry whose category string CellViewHeader writes into categoryText.
 */
namespace EnhancedScrollerDemos.MultipleCellTypesDemo
{
	public class HeaderData : Data
	{
		public string category;
	}
}
