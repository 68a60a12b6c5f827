/*
 * Entry holding one text; SimpleDemo's LoadSmallData adds three of these.
 */
namespace EnhancedScrollerDemos.SuperSimpleDemo
{
	public class Data
	{
		public string someText;
	}
}
