/*
 * Builds and runs the level-select scene. During Init, initLevels creates one content group per
 * twelve levels and fills the shared _goBtnLevels array with instantiated level buttons; it also
 * adds one set marker per group and two arrow buttons. The content object scrolls vertically
 * between groups spaced 20 units apart. PreviousLevelSet, NextLevelSet and MoveToLevelSet pick a
 * target set, swap the marker sprites and start a lerp that Update carries out, after which only
 * the active group stays enabled. SetDefault jumps without animation to the set holding the
 * highest unlocked level.
 */
using UnityEngine;
using System.Collections;
using TMPro;

public class SceneSelectLevel : Scene
{
    public SelectLevelsComponents _components;
    public AudioClip _acSwipe;
    ButtonFuncion _scrBtnBack;
    ButtonFuncion _scrLeftArrow;
    ButtonFuncion _scrRightArrow;
    ButtonLevel[] _scrBtnLevels;
    TextMeshPro _fntLabel;
	/// <summary>
	/// Index into both levelGroups and sets. The two lists have the same count because initLevels
	/// adds one marker per group.
	/// </summary>
	int activeLevelSet = 0;
	/// <summary>
	/// Target y of the content object. Set n sits at 20 * n, matching the -20 spacing of the
	/// groups.
	/// </summary>
	float lerpToPosition;
	/// <summary>
	/// Lerp fraction from 0 to 1, advanced by frame time, so a scroll lasts about one second.
	/// </summary>
	float lerpTimer;
	bool lerping;
    ArrayList levelGroups = new ArrayList();
    ArrayList sets = new ArrayList();
    UniversalAVComponents		_scrUnvCenter;
    UniversalAVComponents		_scrSets;
    UniversalAVComponents		_scrKura;
    AudioSource _audioSource;
    /// <summary>
    /// Scene object fetched from the scene controller in initLevels. Level buttons are written into
    /// its _components._goBtnLevels array.
    /// </summary>
    GameObject sceneSelLvl;

    void Awake()
    {
        _audioSource = GetComponent<AudioSource>();
        _audioSource.playOnAwake = false;
        _audioSource.volume = 0.5f;
    }

    public override void Init(AppController _controller)
    {
        base.Init(_controller);

        initVars();
        initComponents();
        initscripts();
        // SetDefault needs the groups, markers and level buttons built by initComponents.
        SetDefault();

		// Replaces the text set during initLevels.
		_fntLabel.text = _appController.GetConfigTexts().getString(TextConfig._TEXT_SELECT_LEVEL);
    }

    private void initVars()
    {
        SetReverseAnimation(false);
    }

    private void initLevels()
    {
        // The scene is active while its objects are built and is deactivated at the end of this
        // method.
        Activate();
        sceneSelLvl = _appController.GetSceneController().GetSelectLevelScene().gameObject;
        GameObject prefabBtn = _components._goBtnLevelPrefab;
        // The target is set on the prefab before cloning, so every instantiated level button sends
        // its messages to the button controller.
        prefabBtn.GetComponent<tk2dUIItem>().sendMessageTarget = _appController.GetButtonController().gameObject;
        int index = 0;
        Vector3 pos = new Vector3(-9.5f,-10f,0.2f);
        GameObject currentLevelGroup = new GameObject();
		int currentGroupIndex = 1;
		currentLevelGroup.name = currentGroupIndex+".Levels";
		currentLevelGroup.transform.parent = _components._goContent.transform;
		currentLevelGroup.transform.localScale = new Vector3(1f,1f,1f);
		// Group n is placed at y = -20 * (n - 1), so scrolling the content to 20 * (n - 1) brings
		// it into view.
		currentLevelGroup.transform.localPosition = new Vector3(0,(-20f*(currentGroupIndex-1)),1.0f);
		levelGroups.Add(currentLevelGroup);
		// Start of the in-group layout: (-9.5, -10) plus (12, 20) gives (2.5, 10).
		pos = pos + new Vector3(12f,20f,0);
        int groupIndex = 0;
        // _goBtnLevels must hold at least TmpData._iTotalLevels entries, because index runs up to
        // that count minus one. Example: 30 levels give groups of 12, 12 and 6, so
        // currentGroupIndex ends at 3.
        for (int i = 0; i < TmpData._iTotalLevels; i++)
        {
            // After twelve buttons a new group starts and groupIndex goes back to 0. pos moves up
            // 10, which returns it to (2.5, 10), so every group repeats the same layout.
            if (groupIndex == 12)
			{
				currentLevelGroup = new GameObject();
				currentGroupIndex++;
				currentLevelGroup.name = currentGroupIndex+".Levels";
				currentLevelGroup.transform.parent = _components._goContent.transform;
				currentLevelGroup.transform.localScale = new Vector3(1f,1f,1f);
				currentLevelGroup.transform.localPosition = new Vector3(0,(-20f*(currentGroupIndex-1)),1.0f);
				levelGroups.Add(currentLevelGroup);
				pos = pos + new Vector3(0,10f,0);
				groupIndex -= 12;
			}
			if (groupIndex < 12)
			{
				GameObject go = GameObject.Instantiate(prefabBtn);
				// Button names restart at 1 in each group, so they are unique only within a group.
				go.name = (groupIndex+1)+".BtnLevel";
				go.transform.parent = currentLevelGroup.transform;
				// Buttons are laid out three per row. The first in a row steps left 5 and down
				// 2.5, the others step right 2.5. From (2.5, 10) this gives rows at y 7.5, 5, 2.5
				// and 0, with x at -2.5, 0 and 2.5.
				if (groupIndex % 3 == 0)
				{
					pos = pos + new Vector3(-5, -2.5f, 0);
				}
				else
				{
					pos = pos + new Vector3(2.5f,0,0);
				}
				go.transform.localPosition = pos;
				go.transform.localScale = new Vector3(1f, 1f, 1);
				sceneSelLvl.GetComponent<SceneSelectLevel>()._components._goBtnLevels[index] = go;
				index++;
			}
			groupIndex++;
        }   
		
		_fntLabel.text = "Level Select";
		
		GameObject setPrefab = _components._goSetPrefab;
		setPrefab.GetComponent<tk2dUIItem>().sendMessageTarget = _appController.GetButtonController().gameObject;
		GameObject leftArrowPrefab = _components._goLeftArrowPrefab;
		leftArrowPrefab.GetComponent<tk2dUIItem>().sendMessageTarget = _appController.GetButtonController().gameObject;
		GameObject rightArrowPrefab = _components._goRightArrowPrefab;
		rightArrowPrefab.GetComponent<tk2dUIItem>().sendMessageTarget = _appController.GetButtonController().gameObject;
		// Markers start at x = -n / 3 and are spaced (n / 3) / (n / 2) apart, where n / 2 is
		// integer division. For even n the start shifts by half a step so the row stays centered.
		// Example: n = 3 gives markers at -1, 0 and 1; n = 4 gives a step of 2/3 and markers at
		// -1, -1/3, 1/3 and 1.
		Vector3 posSet = new Vector3((-currentGroupIndex/3.0f),0,0);
		if (currentGroupIndex % 2 == 0)
		{
			posSet = new Vector3((-currentGroupIndex/3.0f)+((currentGroupIndex/3.0f)/(currentGroupIndex/2))/2,0,0);
		}
		// The arrows sit 1.5 units beyond the outer markers, mirrored about x = 0.
		Vector3 posLeftArrow = new Vector3(posSet.x-1.5f,0,-1f);
		Vector3 posRightArrow = new Vector3(-posSet.x+1.5f,0,-1f);
		
		GameObject nextArrow = GameObject.Instantiate(leftArrowPrefab);
		nextArrow.name = "UpArrow";
		nextArrow.transform.parent = _components._goSets.transform;
		nextArrow.transform.localPosition = posLeftArrow;
		nextArrow.transform.localScale = Vector3.one;
		nextArrow.transform.eulerAngles = new Vector3(0,0,0);
		
		GameObject prevArrow = GameObject.Instantiate(rightArrowPrefab);
		prevArrow.name = "DownArrow";
		prevArrow.transform.parent = _components._goSets.transform;
		prevArrow.transform.localPosition = posRightArrow;
		prevArrow.transform.localScale = Vector3.one;
		prevArrow.transform.eulerAngles = new Vector3(0,0,180);
		prevArrow.GetComponentInChildren<tk2dSprite>().FlipX=true;
		
		_scrLeftArrow = prevArrow.GetComponent<ButtonFuncion>();
		_scrRightArrow = nextArrow.GetComponent<ButtonFuncion>();
		
		for (int i=0;i<currentGroupIndex;i++)
		{
			GameObject go = GameObject.Instantiate(setPrefab);
			// MoveToLevelSet parses the number before the dot to find the set, so these names must
			// keep that form.
			go.name = (i+1)+".set";
			go.transform.parent = _components._goSets.transform;
			go.transform.localPosition = posSet;
			go.transform.localScale = Vector3.one;
		    // IMG_nav2 marks an inactive set, and the active set's marker uses IMG_nav.
		    go.GetComponentInChildren<tk2dSprite>().SetSprite("IMG_nav2");
			sets.Add(go);
			posSet = posSet + new Vector3((currentGroupIndex/3.0f)/(currentGroupIndex/2),0,0);
		}
		Deactivate();
	}

    private void initComponents()
    {
        _scrBtnBack = _components._goBtnBack.GetComponent<ButtonFuncion>();
        _fntLabel = _components._goLabel.GetComponent<TextMeshPro>();
        _fntLabel.font = _appController.SwapFontAsset(_fntLabel.font);
        initLevels();

        // Must run after initLevels, which filled _goBtnLevels.
        _scrBtnLevels = new ButtonLevel[_components._goBtnLevels.Length];
        for (int i = 0; i < _components._goBtnLevels.Length; i++)
        {
            _scrBtnLevels[i] = _components._goBtnLevels[i].GetComponent<ButtonLevel>();
            _scrBtnLevels[i].SetPropertiesFromPrefab(_components._goBtnLevelPrefab.transform);
        }
        _scrUnvCenter      = _components._goUnvCenter.GetComponent<UniversalAVComponents>();
        _scrSets		   = _components._goSets.GetComponent<UniversalAVComponents>();
        _scrKura		   = _components._goKura.GetComponent<UniversalAVComponents>();
    }

    private void initscripts()
    {
        _scrBtnBack.Init();
        _scrLeftArrow.Init();
        _scrRightArrow.Init();
        for (int i=0;i<sets.Count;i++)
        {
        	GameObject go = (GameObject)sets[i];
        	go.GetComponent<ButtonFuncion>().Init();
        }
        for (int i = 0; i < _scrBtnLevels.Length; i++)
        {
            _scrBtnLevels[i].Init();
        }
        _scrUnvCenter.Init();
        _scrSets.Init();
        _scrKura.Init();

        // Level buttons, arrows and set markers are initialized above but are not registered here.
        RegisterAnimationElement(_scrKura);
        RegisterAnimationElement(_scrSets);
        RegisterAnimationElement(_scrUnvCenter);
        RegisterAnimationElement(_scrBtnBack);
        AutoSetShowElementsDelay();
        AutoSetHideElementsDelay(IsReverse());
    }

    private void reloadContent()
    {
        for (int i = 0; i < _scrBtnLevels.Length; i++)
        {
            _scrBtnLevels[i].Reload();
        }
    }

    public override void Show()
    {
        reloadContent();
        base.Activate();
        base.Show();
        ShowAllElements();
    }

    public override void ShowWithDealey(float _fDelay)
    {
        reloadContent();
        base.ShowWithDealey(_fDelay);
    }

    public override void Hide()
    {
        HideAllElements();
        base.Hide();
    }
	
	public void PreviousLevelSet ()
	{
		// Stops at the first set. The target group is enabled before the scroll so it is visible
		// on the way in, and Update disables the rest when the scroll ends.
		if (activeLevelSet > 0)
		{
			GameObject go = (GameObject)sets[activeLevelSet];
			go.GetComponentInChildren<tk2dSprite>().SetSprite("IMG_nav2");
			activeLevelSet--;
			go = (GameObject)sets[activeLevelSet];
			go.GetComponentInChildren<tk2dSprite>().SetSprite("IMG_nav");
			go = (GameObject)levelGroups[activeLevelSet];
			go.SetActive(true);
			lerpTimer = 0;
			lerping = true;
			// Moving by one set changes the target by one group spacing of 20 units.
			lerpToPosition-=20f;
		}
	}
	public void NextLevelSet ()
	{
		if (activeLevelSet < levelGroups.Count-1)
		{
			GameObject go = (GameObject)sets[activeLevelSet];
			go.GetComponentInChildren<tk2dSprite>().SetSprite("IMG_nav2");
			activeLevelSet++;
			go = (GameObject)sets[activeLevelSet];
			go.GetComponentInChildren<tk2dSprite>().SetSprite("IMG_nav");
			go = (GameObject)levelGroups[activeLevelSet];
			go.SetActive(true);
			lerpTimer = 0;
			lerping = true;
			lerpToPosition+=20f;
		}
	}
	public void MoveToLevelSet (tk2dUIItem _item)
	{
		int which;
		// Example: a marker named 3.set gives which = 3, activeLevelSet 2 and a target y of 40.
		int.TryParse(_item.name.Split('.')[0],out which);
		GameObject go;
		for (int i=0; i<sets.Count; i++)
		{
			go = (GameObject)(sets[i]);
			go.GetComponentInChildren<tk2dSprite>().SetSprite("IMG_nav2");
		}
		
		// Every group is enabled because a jump may pass through several groups on the way.
		for (int i=0; i<levelGroups.Count; i++)
		{
			go = (GameObject)(levelGroups[i]);
			go.SetActive(true);
		}
		
		activeLevelSet = which-1;
		go = (GameObject)sets[activeLevelSet];
		go.GetComponentInChildren<tk2dSprite>().SetSprite("IMG_nav");
		lerpTimer = 0;
		lerping = true;
		lerpToPosition = 20f*(which-1);
	}
	
	void Update()
    {
        if (lerping)
        {
            if (lerpTimer < 1f)
            {
                lerpTimer += Time.deltaTime;
                if (lerpTimer > 1f)
                {
                    lerpTimer = 1f;
                }
                // Each frame lerps from the current position with a growing fraction, so the
                // motion eases in. At 60 frames per second the first frame covers about 1.7% of
                // the remaining distance, and the frame where lerpTimer reaches 1 lands exactly on
                // the target.
                _components._goContent.transform.localPosition = Vector3.Lerp(_components._goContent.transform.localPosition,new Vector3(_components._goContent.transform.localPosition.x,lerpToPosition,_components._goContent.transform.localPosition.z),lerpTimer);
            }
            else
            {
                // The frame after arrival hides every group except the active one.
                GameObject go;
                for (int i = 0; i < levelGroups.Count; i++)
                {
                    go = (GameObject) (levelGroups[i]);
                    go.SetActive(false);
                }
                go = (GameObject) levelGroups[activeLevelSet];
                go.SetActive(true);
                lerping = false;
            }
        }
	}
	
	public void SetDefault()
	{
        activeLevelSet = 0;
        // Scans from the last level down, and the first unlocked button found decides the set.
        // Example: if index 14 is the highest unlocked, the set is 14 / 12 = 1. With no unlocked
        // level, the set stays 0.
        for (int i = sceneSelLvl.GetComponent<SceneSelectLevel>()._components._goBtnLevels.Length - 1; i >= 0; i--)
        {
            if (sceneSelLvl.GetComponent<SceneSelectLevel>()._components._goBtnLevels[i].GetComponent<ButtonLevel>().IsUnlocked())
            {
                activeLevelSet = i/12;
                break;
            }    
        }
		GameObject go;
		for (int i=0; i<sets.Count; i++)
		{
			go = (GameObject)(sets[i]);
			go.GetComponentInChildren<tk2dSprite>().SetSprite("IMG_nav2");
		}
		for (int i=0; i<levelGroups.Count; i++)
		{
			go = (GameObject)(levelGroups[i]);
			go.SetActive(false);
		}
		go = (GameObject)sets[activeLevelSet];
		go.GetComponentInChildren<tk2dSprite>().SetSprite("IMG_nav");
		go = (GameObject)levelGroups[activeLevelSet];
		go.SetActive(true);
		lerpToPosition = activeLevelSet*20f;
		lerpTimer = 0;
		lerping = false;
		// Places the content at the target directly, with no scroll.
		_components._goContent.transform.localPosition = new Vector3(_components._goContent.transform.localPosition.x,lerpToPosition,_components._goContent.transform.localPosition.z);
	}
	
    public void PlayAudio()
    {
        // The swipe sound plays only when the stored music value is 0, which is also what an unset
        // key returns.
        if (PlayerPrefs.GetInt("music") != 0)
        {
            return;
        }
        _audioSource.clip = _acSwipe;
        _audioSource.Play();
    }
}
