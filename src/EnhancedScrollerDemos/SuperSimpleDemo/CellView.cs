/*
 * Two-tile row: SimpleDemo fills cell1 as the left tile and cell2 as the right.
 */
using EnhancedUI;
using EnhancedUI.EnhancedScroller;
using UnityEngine;
using UnityEngine.UI;

namespace EnhancedScrollerDemos.SuperSimpleDemo
{
	public class CellView : EnhancedScrollerCellView
	{
		public GameObject cell1;
		public GameObject cell2;

		public void SetData(Data data)
		{
		
		}
	}
}
