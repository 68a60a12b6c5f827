using System.Collections.Generic;
using EnhancedUI;
using EnhancedUI.EnhancedScroller;
using UnityEngine;
using UnityEngine.UI;

namespace EnhancedScrollerDemos.SuperSimpleDemo
{
	/// <summary>
	/// This demo is the most straightforward and simple way to get an enhanced
	/// scroller up and running
	/// </summary>
	public class SimpleDemo : MonoBehaviour, IEnhancedScrollerDelegate
	{
		#region Inspector variables

		/// <summary>
		/// A reference to our scroller in the inspector
		/// </summary>
		public EnhancedScroller scroller;

		/// <summary>
		/// A reference to our cell view prefab in the inspector
		/// </summary>
		public EnhancedScrollerCellView cellViewPrefab;

		#endregion

		#region Member variables

		/// <summary>
		/// The internal data that our scroller and cell views will use for the demo
		/// </summary>
		private SmallList<Data> _data;

		#endregion

        /// <summary>
        /// Found at Start. GetNumberOfCells and GetCellView read adOffset, appIcons and
        /// DisplayAdsIndex from it, so a CustomAds must exist in the scene.
        /// </summary>
        private CustomAds ads_script;

		#region MonoBehaviour functions

		void Start()
		{
			// tell our scroller that this script will be its delegate
			scroller.Delegate = this;
            ads_script = FindObjectOfType<CustomAds>();
		}
		#endregion

		#region Public functions

		/// <summary>
		/// Only reloads the scroller. The row count comes from GlobalValues, not from _data.
		/// </summary>
		public void LoadLargeData()
		{
			scroller.ReloadData();
		}

		#endregion

		#region Private functions

		private void LoadSmallData()
		{
			// create a new SmallList
			// NOTE: if you're working a project with Unity prior to 5.3.5, you will want to modify
			// SmallList.cs to create your own SerializeableList because .NET 4.0 is not fully supported
			// in older versions of Unity. The alternative is to use a List<Data>
			_data = new SmallList<Data>();

			// add three cells worth of data
            _data.Add(new Data() { someText = "A" });
			_data.Add(new Data() { someText = "B" });
			_data.Add(new Data() { someText = "C" });

			// tell the scroller to reload now that we have the data
			scroller.ReloadData();
		}
        /// <summary>
        /// Scratch values, overwritten on every GetCellView call; they carry nothing from one cell
        /// to the next.
        /// </summary>
        int leftSlot;
        int adIndex;
        int imageIndex;
		#endregion

		#region UI Button Handlers

		public void LoadLargeDataButton_OnClick()
		{
			LoadLargeData();
		}

		public void LoadSmallDataButton_OnClick()
		{
			LoadSmallData();
		}

		#endregion

		#region EnhancedScroller Handlers
		
		/// <summary>
		/// This tells the scroller the number of cells that should have room allocated. This should be the length of your data array.
		/// </summary>
		/// <param name="scroller">The scroller that is requesting the data size</param>
		/// <returns>The number of cells</returns>
		public int GetNumberOfCells(EnhancedScroller scroller)
		{
			// two items per row, counting the ad slots between the images
            if(GlobalValues.user_selection_interest == 2)
            {
                // Rows = (images + ad slots + 1) / 2, which rounds an odd slot total up. Each run
                // of adOffset slots holds one ad and adOffset - 1 images. With adOffset 6 and 11
                // works: ceil(11 / 5) = 3 ads, so (11 + 3 + 1) / 2 = 7 rows.
                return ((GlobalValues.myWorksIcons.Count + Mathf.CeilToInt(GlobalValues.myWorksIcons.Count / ((float)ads_script.adOffset - 1))) + 1) / 2;
            }
			// Same count for the pictures: with adOffset 6, 4 images give ceil(4 / 5) = 1 ad and
			// (4 + 1 + 1) / 2 = 3 rows. adOffset must be at least 2, or this divides by zero.
			return ((GlobalValues.floral_Images_Count + Mathf.CeilToInt(GlobalValues.floral_Images_Count / ((float)ads_script.adOffset - 1))) + 1) / 2;
		}

		/// <summary>
		/// This tells the scroller what the size of a given cell will be. Cells can be any size and do not have
		/// to be uniform. For vertical scrollers the cell size will be the height. For horizontal scrollers the
		/// cell size will be the width.
		/// </summary>
		/// <param name="scroller">The scroller that is requesting the cell size</param>
		/// <param name="dataIndex">The index of the data that the scroller is requesting</param>
		/// <returns>The size of the cell</returns>
		public float GetCellViewSize(EnhancedScroller scroller, int dataIndex)
		{
			// every cell is 300 pixels tall
			return 300f;
		}

		/// <summary>
		/// Gets the cell to be displayed. You can have numerous cell types, allowing variety in your list.
		/// </summary>
		/// <param name="scroller">The scroller requesting the cell</param>
		/// <param name="dataIndex">The index of the data that the scroller is requesting</param>
		/// <param name="cellIndex">The index of the list. This will likely be different from the dataIndex if the scroller is looping</param>
		/// <returns></returns>
		public EnhancedScrollerCellView GetCellView(EnhancedScroller scroller, int dataIndex, int cellIndex)
		{
			// first, we get a cell from the scroller by passing a prefab.
			// if the scroller finds one it can recycle it will do so, otherwise
			// it will create a new cell.
            CellView cellView = scroller.GetCellView(cellViewPrefab) as CellView;
			cellView.name = "Cell " + dataIndex.ToString();

            // Slot index of the left tile; the right tile is the slot after it. Only the left
            // slot is tested, so ads appear only in the left column, at even slots that are
            // multiples of adOffset.
            leftSlot = cellIndex*2;
            if (leftSlot%ads_script.adOffset == 0)
            {
                setAppData(cellView, cellIndex);
            }
            else
            {
                setData(cellView, cellIndex);
            }

			return cellView;
		}
        /// <summary>
        /// Fills a row whose left tile is an ad and whose right tile is the next image.
        /// </summary>
        void setAppData(CellView cell,int index)
        {
            index = index * 2;
            // The ad picked for a slot is kept in DisplayAdsIndex. A recycled row scrolled back
            // into view then shows the same icon rather than a new random one.
            if (ads_script.DisplayAdsIndex.ContainsKey(index))
            {
                adIndex = ads_script.DisplayAdsIndex[index];
            }
            else
            {
                adIndex = ads_script.RandomAdsIndex();
                ads_script.DisplayAdsIndex.Add(index,adIndex);
            }
            
            // Ad tiles are named by slot index, image tiles by image index.
            cell.cell1.name = index + string.Empty;
            cell.cell1.transform.GetChild(1).gameObject.GetComponent<Image>().sprite = ads_script.appIcons[adIndex];

            cell.cell1.tag = "Ad";
            // Hide the loaded-image children that a recycled image tile may have left active.
            cell.cell1.transform.GetChild(2).gameObject.SetActive(false);
            cell.cell1.transform.GetChild(3).gameObject.SetActive(false);
                 
            // Cells are recycled, so the old listeners must be cleared first, or one tap would
            // fire every handler added before.
            cell.cell1.GetComponent<Button>().onClick.RemoveAllListeners();
            cell.cell1.GetComponent<Button>().onClick.AddListener(() => { selectionManager.instance.onButtonClick(); });

            index = index + 1;

            // Image index = slot minus the ad slots at or before it (multiples of adOffset,
            // counting 0). With adOffset 6: slot 1 gives 1 - 1 = 0, slot 5 gives 4, and slot 7
            // gives 7 - 2 = 5.
            imageIndex = index + ((index / ads_script.adOffset + 1) * -1);

            cell.cell2.name = imageIndex + string.Empty;
            
            cell.cell2.tag = "NormalCell";
            cell.cell2.GetComponent<Button>().onClick.RemoveAllListeners();
            if (GlobalValues.user_selection_interest == 2)
            {
                // The last row may be only half full; a tile past the end of the list is hidden.
                if (imageIndex < GlobalValues.myWorksIcons.Count)
                {
                    cell.cell2.transform.GetChild(1).gameObject.GetComponent<Image>().sprite = GlobalValues.myWorksIcons[imageIndex];
                    cell.cell2.GetComponent<Button>().onClick.AddListener(() => { selectionManager.instance.onWorksClick(); });
                    cell.cell2.SetActive(true);
                }
                else
                {
                    cell.cell2.SetActive(false);
                }
            }
            else
            {
                if (imageIndex < GlobalValues.floral_Images_Count)
                {

                    cell.cell2.transform.GetChild(1).gameObject.GetComponent<Image>().sprite = GlobalValues.default_sprites[imageIndex];
                    // With no loaded sprite, child 1 keeps the default sprite and children 2 and 3
                    // are hidden. With one, child 1 shows the loaded sprite and child 3 shows the
                    // default.
                    if (GlobalValues.loaded_sprites[imageIndex] == null)
                    {
                        cell.cell2.transform.GetChild(2).gameObject.SetActive(false);
                        cell.cell2.transform.GetChild(3).gameObject.SetActive(false);
                    }
                    else
                    {
                        cell.cell2.transform.GetChild(2).gameObject.SetActive(true);
                        cell.cell2.transform.GetChild(3).gameObject.SetActive(true);
                        cell.cell2.transform.GetChild(1).gameObject.GetComponent<Image>().sprite = GlobalValues.loaded_sprites[imageIndex];
                        cell.cell2.transform.GetChild(3).gameObject.GetComponent<Image>().sprite = GlobalValues.default_sprites[imageIndex];
                    }
                    cell.cell2.GetComponent<Button>().onClick.AddListener(() => { selectionManager.instance.onButtonClick(); });
                    cell.cell2.SetActive(true);

                }
                else
                {
                    cell.cell2.SetActive(false);
                }
            }
        }
        /// <summary>
        /// Fills a row of two image tiles, neither of them an ad.
        /// </summary>
        void setData(CellView cell, int index)
        {
           
            index = index * 2;

            // Same slot-to-image mapping as in setAppData; with adOffset 6, slot 2 gives 2 - 1 =
            // 1.
            imageIndex = index + ((index / ads_script.adOffset + 1) * -1);
            
            cell.cell1.name =imageIndex+ string.Empty;
            cell.cell1.tag = "NormalCell";
            cell.cell1.GetComponent<Button>().onClick.RemoveAllListeners();
            if (GlobalValues.user_selection_interest == 2)
            {

                if (imageIndex < GlobalValues.myWorksIcons.Count)
                {
                    cell.cell1.transform.GetChild(1).gameObject.GetComponent<Image>().sprite = GlobalValues.myWorksIcons[imageIndex];
                    cell.cell1.GetComponent<Button>().onClick.AddListener(() => { selectionManager.instance.onWorksClick(); });
                    cell.cell1.SetActive(true);
                }

                else
                {
                    // If the left tile is past the end, the right tile is too and is hidden below.
                    cell.cell1.SetActive(false);
                }
            
                
            }
            else
            {
                if (imageIndex < GlobalValues.floral_Images_Count)
                {

                    cell.cell1.transform.GetChild(1).gameObject.GetComponent<Image>().sprite = GlobalValues.default_sprites[imageIndex];
                    if (GlobalValues.loaded_sprites[imageIndex] == null)
                    {
                        cell.cell1.transform.GetChild(2).gameObject.SetActive(false);
                        cell.cell1.transform.GetChild(3).gameObject.SetActive(false);
                    }
                    else
                    {
                        cell.cell1.transform.GetChild(2).gameObject.SetActive(true);
                        cell.cell1.transform.GetChild(3).gameObject.SetActive(true);
                        cell.cell1.transform.GetChild(1).gameObject.GetComponent<Image>().sprite = GlobalValues.loaded_sprites[imageIndex];
                        cell.cell1.transform.GetChild(3).gameObject.GetComponent<Image>().sprite = GlobalValues.default_sprites[imageIndex];
                    }
                    cell.cell1.GetComponent<Button>().onClick.AddListener(() => { selectionManager.instance.onButtonClick(); });
                    cell.cell1.SetActive(true);

                }
                else
                {
                    cell.cell1.SetActive(false);
                }
            }


            // The right tile is the next slot. It is never tested for an ad, so it always takes
            // the image mapping.
            index = index + 1;

            imageIndex = index + ((index / ads_script.adOffset + 1) * -1);

            cell.cell2.name = imageIndex + string.Empty;


            cell.cell2.tag = "NormalCell";
            cell.cell2.GetComponent<Button>().onClick.RemoveAllListeners();
            if (GlobalValues.user_selection_interest == 2)
            {

                if (imageIndex < GlobalValues.myWorksIcons.Count)
                {
                    cell.cell2.transform.GetChild(1).gameObject.GetComponent<Image>().sprite = GlobalValues.myWorksIcons[imageIndex];
                    cell.cell2.GetComponent<Button>().onClick.AddListener(() => { selectionManager.instance.onWorksClick(); });
                    cell.cell2.SetActive(true);
                }
                else
                {
                    cell.cell2.SetActive(false);
                }
            }
            else
            {
                if (imageIndex < GlobalValues.floral_Images_Count)
                {

                     cell.cell2.transform.GetChild(1).gameObject.GetComponent<Image>().sprite = GlobalValues.default_sprites[imageIndex];
                    if (GlobalValues.loaded_sprites[imageIndex] == null)
                    {
                        cell.cell2.transform.GetChild(2).gameObject.SetActive(false);
                        cell.cell2.transform.GetChild(3).gameObject.SetActive(false);
                    }
                    else
                    {
                        cell.cell2.transform.GetChild(2).gameObject.SetActive(true);
                        cell.cell2.transform.GetChild(3).gameObject.SetActive(true);
                       cell.cell2.transform.GetChild(1).gameObject.GetComponent<Image>().sprite = GlobalValues.loaded_sprites[imageIndex];
                        cell.cell2.transform.GetChild(3).gameObject.GetComponent<Image>().sprite = GlobalValues.default_sprites[imageIndex];
                    }
                    cell.cell2.GetComponent<Button>().onClick.AddListener(() => { selectionManager.instance.onButtonClick(); });
                    cell.cell2.SetActive(true);

                }
                else
                {
                   
                    cell.cell2.SetActive(false);
                }
            }
        }
		#endregion
	}
}
