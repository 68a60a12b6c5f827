using System.Collections;
using UnityEngine;
using UnityEngine.SceneManagement;
using EnhancedUI.EnhancedScroller;
using UnityEngine.UI;
using UnityEngine.EventSystems;

/// <summary>
/// Controls the picture-selection screen and is reachable through the static instance once Awake
/// has run.
/// </summary>
public class selectionManager : MonoBehaviour {

	private EnhancedScrollerDemos.SuperSimpleDemo.SimpleDemo _myDemo;

	private EnhancedUI.EnhancedScroller.EnhancedScroller _myScroller;

	public Image _drawingImg;

	public CustomAds custom_ads;

	public static selectionManager instance;

	public GameObject userChoice,loading,ratePanel,userChoiceWorks, nothingHere, deletePanel;

	public RectTransform scroller, backBtn;

	/// <summary>
	///  This method executes during object / component creation.
	/// </summary>
	void Awake () {
		GlobalValues.worksSpriteName = string.Empty;

		// Interest 2 lists saved works. 0 opens learning and 1 opens painting.
		if(GlobalValues.user_selection_interest==2)
		{
			//works
			gameObject.AddComponent<worksLoader>();
		}
		else
		{
			// Only the works loader decides whether the empty notice shows, so it is hidden in the
			// other modes.
			nothingHere.SetActive(false);
			gameObject.AddComponent<images_Loader>();
		}
		//if app is first time launched add lil delay before loading for intro at selection scene
		if(GlobalValues.firstRun)
			Invoke("hideLoading",3f);
		else
			Invoke("hideLoading",1.5f);
		// Clear the new/continue flags so only the choice made on this screen reaches the next
		// scene.
		GlobalValues.isNew=false;
		GlobalValues.isContinue = false;
		GlobalValues.canDraw = true;
		instance = this;
	}
		
	// Use this for initialization
	void Start () {

		if(GlobalValues.rate==0)
		{
			// While rate is 0, the rate panel shows on every other visit: rateCount 0, 2 and 4
			// show it, and 1 and 3 do not.
			if(GlobalValues.rateCount%2==0)
				ratePanel.SetActive(true);
			GlobalValues.rateCount++;
		}

		// Takes the first instance found, so the scene should hold only one demo and one scroller.
		_myDemo = FindObjectOfType<EnhancedScrollerDemos.SuperSimpleDemo.SimpleDemo>();

		_myScroller = FindObjectOfType<EnhancedUI.EnhancedScroller.EnhancedScroller>();
		//if it is first run that means intro is playing
		//add lil delay before loading drawing list to make sure scroller works
		if(GlobalValues.firstRun)
			Invoke("loadData",2);
		else
			Invoke("loadData",1);

		// A banner loaded before this scene will not raise the event again, so its layout is
		// applied here.
		if (Ads_Script.IsBanner_Loaded)
		{
			adjustUI();
		}
			
	}

	private void OnEnable()
	{
		// Subscribe and unsubscribe in pairs so a disabled screen gets no banner callbacks.
		GoogleMobileAdsDemoScript.BannerLoadedEvent += bannerLoaded;
	}
	private void OnDisable()
	{
		GoogleMobileAdsDemoScript.BannerLoadedEvent -= bannerLoaded;
	}

	public void onBackClick()
	{
		SceneManager.LoadSceneAsync ("Home");
	}

	public void onButtonClick()
	{
		GameObject go = EventSystem.current.currentSelectedGameObject; 
		// Tile objects must be named with their integer index, or int.Parse throws.
		int user_selection = int.Parse(go.name);

		GlobalValues.user_selected_image = user_selection;

		// Counts the ad tiles placed before this item. With adOffset 5 and item 12 this gives 12 +
		// 12/5 + 1 = 15. adOffset must not be zero.
		GlobalValues.scrollIndex = user_selection + user_selection / custom_ads.adOffset+1;

		// A tile is an ad only when its position is a multiple of adOffset and it is also tagged
		// "Ad".
		if (user_selection % custom_ads.adOffset == 0 && go.tag.Equals("Ad"))
		{
			openExternalAppsLinks(custom_ads.DisplayAdsIndex[user_selection]);

			custom_ads.switchAds (go);
		}
		else if (go.transform.GetChild (3).gameObject.activeSelf) {
			userChoice.SetActive (true);
		} else if (GlobalValues.user_selection_interest == 0) {
			loadLearning ();
		} else if (GlobalValues.user_selection_interest == 1) {	
			loadPainting ();
		}
	}

	/// <summary>
	/// Loads the data.
	/// </summary>
	public void loadData()
	{
		_myDemo.LoadLargeData();
		// Integer halving, so a scrollIndex of 15 jumps to cell 7.
		int _loadIndex = GlobalValues.scrollIndex / 2;
		//do not use index for works
		if(GlobalValues.user_selection_interest==2)
			_loadIndex =0;
		StartCoroutine(JumpToSpecificCell(_loadIndex));
	}

	public void onSelectionClick(int status)
	{
		if (status == 0) {
			GlobalValues.isNew = true;
		} else {
			GlobalValues.isContinue = true;
		}

		//if on selection selected is painting go directly to painting
		if (GlobalValues.user_selection_interest == 1) {
			loadPainting ();
		} else {
			//if learning is selected and new is clicked load learning
			if (status == 0) {
				loadLearning ();
			} else {
				//if user has already colored learning session start painting
				if (GlobalValues.getItem ("sketchComplete" + GlobalValues.user_selected_image) == 1) {
					loadPainting ();
				} else {
					//if learning session is incomplete continue learning
					loadLearning ();
				}
			}
		}

	}

	public void onCancelClick(GameObject hideMe)
	{
		hideMe.SetActive (false);
	}

	void loadLearning()
	{
		commonAction ();
		SceneManager.LoadSceneAsync ("Learning");
	}

	void loadPainting()
	{
		commonAction ();
		SceneManager.LoadSceneAsync ("Coloring");
	}

	void commonAction()
	{
		//play loading animation
		loading.SetActive (true);

		//if user has choosen new, remove the progress in case of any
		if (GlobalValues.isNew) {
			// Progress must be cleared before the scene loads, because the next scene reads these
			// keys.
			GlobalValues.setItem ("sketchComplete" + GlobalValues.user_selected_image, 0);
			GlobalValues.setItem ("sketchStep" + GlobalValues.user_selected_image, 0);
		}

		Ads_Script.current.ShowFullScreenAd();
	}

	void hideLoading()
	{
		loading.SetActive (false);
		//check if first run is complete
		GlobalValues.firstRun = false;
	}

	IEnumerator JumpToSpecificCell(int jumpDataIndex)
	{
		yield return new WaitForSeconds (0.01f);
		if (_myScroller)
		{
			// jump to the given cell at the start of the scroller.
			// also, while jumping just "snap" to that location without moving.
			_myScroller.JumpToDataIndex(jumpDataIndex, 0f, 0f, false, EnhancedUI.EnhancedScroller.EnhancedScroller.TweenType.immediate, 0.0f, null);
		}
	}

	public void openExternalAppsLinks(int appIndex)
	{ 
		// The market scheme opens the store listing, so appUrls must hold package ids.
		Application.OpenURL("market://details?id=" + custom_ads.appUrls[appIndex]);
	}

	public void onWorksClick()
	{
		GameObject go = EventSystem.current.currentSelectedGameObject; 
		// Sprite names are "<image>_<rest>", for example "12_a.png", which gives image 12 and name
		// "a.png". deleteWorks joins them back into the file name.
		string spriteName = go.transform.GetChild (1).GetComponent<Image> ().sprite.name;
		string[] nameSplit = spriteName.Split ('_');
		GlobalValues.worksSpriteName = nameSplit[1];
		GlobalValues.user_selected_image = int.Parse(nameSplit[0]);
		userChoiceWorks.SetActive (true);
	}

	public void onWorksSelectionClick(int status)
	{
		if (status == 0) {
			//start new learning session
			GlobalValues.isNew = true;
			loadLearning ();
		} else if (status == 1) {
			//start continue painting session
			GlobalValues.isContinue = true;
			loadPainting ();
		} else {
			//show delete panel
			deletePanel.SetActive (true);
		}
	}

	public void deleteWorks()
	{
		string workoutlineDirPath = System.IO.Path.Combine (Application.persistentDataPath, GlobalValues.myWorkOutlinesDirName);

		string workIconsDirPath = System.IO.Path.Combine (Application.persistentDataPath, GlobalValues.myWorkIconsDirName);

		string workBacksDirPath = System.IO.Path.Combine (Application.persistentDataPath, GlobalValues.myWorkBacksDirName);

		string filePath;

		filePath = GlobalValues.user_selected_image.ToString () + '_' + GlobalValues.worksSpriteName;

		// The icon is always deleted. The outline and back files are deleted only when they exist.
		System.IO.File.Delete(System.IO.Path.Combine(workIconsDirPath, filePath));

		if (System.IO.File.Exists(System.IO.Path.Combine(workoutlineDirPath, filePath))) {
			System.IO.File.Delete (System.IO.Path.Combine (workoutlineDirPath, filePath));
		}

		if (System.IO.File.Exists (System.IO.Path.Combine (workBacksDirPath, filePath))) {
			System.IO.File.Delete (System.IO.Path.Combine (workBacksDirPath, filePath));
		}

		int index;

		for (index=0;index<GlobalValues.myWorksIcons.Count; index++) {
			if (GlobalValues.myWorksIcons [index].name == filePath) {
				Debug.Log ("Sprite found in local from delete works");
				break;
			}
		}
		//remove the respective sprite in local list
		GlobalValues.myWorksIcons.RemoveAt(index);
		//finally relod selection
		SceneManager.LoadScene ("Selection");
	}


	private void bannerLoaded()
	{
		adjustUI();
	}

	private void adjustUI()
	{
		// Moves the back button and the scroller top down to make room for the banner.
		backBtn.anchoredPosition = new Vector3 (backBtn.anchoredPosition.x, -125);
		scroller.offsetMax = new Vector2 (scroller.offsetMax.x, -120);
	}

}
