/*
 * Footer entry with no fields, so only its type marks a footer.
 */
namespace EnhancedScrollerDemos.MultipleCellTypesDemo
{
	public class FooterData : Data
	{ }
}
