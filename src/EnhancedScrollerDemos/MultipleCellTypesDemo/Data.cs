/*
 * Empty base type that lets header, row and footer entries share one list.
 */
namespace EnhancedScrollerDemos.MultipleCellTypesDemo
{
	public class Data { }
}
