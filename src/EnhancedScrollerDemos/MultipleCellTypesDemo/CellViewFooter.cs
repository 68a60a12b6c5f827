/*
 * Footer cell view that adds nothing, so SetData only stores the Data.
 */
namespace EnhancedScrollerDemos.MultipleCellTypesDemo
{
	public class CellViewFooter : CellView
	{
	}
}
