/*
 * Base cell view that stores its Data; subclasses override SetData to fill their widgets.
 */
using UnityEngine;
using EnhancedUI.EnhancedScroller;
using UnityEngine.UI;

namespace EnhancedScrollerDemos.MultipleCellTypesDemo
{
	public class CellView : EnhancedScrollerCellView
	{
		protected Data _data;

		public virtual void SetData(Data data)
		{
			_data = data;
		}
	}
}
