using UnityEngine;
using System;
using System.Collections;
using TMPro;

//<summary>
//Class to save a array of auidoclips for messages sound
//</summary>
[System.Serializable]
public class MessagesSound
{
	public AudioClip _acExcellent;
	public AudioClip _acGreat;
	public AudioClip _acPerfect;
	public AudioClip _acMagicMoment;
}

/// <summary>
/// Queues praise messages by move streak and shows one at a time. Each plays a spin-in, a drift and
/// a fade, then deactivates after 2 seconds.
/// </summary>
public class MessageController : MonoBehaviour {

	//<summary>
	//MessageController will control the messages when a move ends a sequence
	//</summary>

	//reference to the app controller class
	public AppController _appController = null;
	//auidoclip sound for messages
	public MessagesSound _sound = null;

	//reference to the gameobject which represents the explanesece of a good move
	public GameObject _goNicelyDone = null;
	//reference to the gameobject which represents the explanesece of an excellent move
	public GameObject _goExcellent = null;
	//reference to the gameobject which represents the explanesece of a perfect move
	public GameObject _goPerfect = null;
	//reference to the gameobject which represents the message will be played with a prob when the player is in happy moment
	public GameObject _goMagicMoment = null;
	//reference to the gameobject which represents the no more move msg when no more moves are available
	public GameObject _goNoMoreMoves = null;

	//static definition to the excellent move
	public static int M_EXCELLENT = 0;
	/// <summary>
	/// These values double as list entries in _alMessList and as the argument to PlayMessage.
	/// </summary>
	public static int M_GREAT = 1;
	public static int M_PERFECT = 2;
	public static int M_HAPPY_MOMENT = 3;
	public static int M_NO_MORE_MOVES = 4;

	//variable to save the actual type
	private int 	_iType				=	0;

	//variable to save if the class is inited
	public bool		_bIsInited			=	false;
	//variable to save if the class is active
	public bool		_bIsActive			=	false;

	//variable to save if the a new message is available
	private bool 	_bEnableAdd			= 	false;
	//variable to save if the class has to deactivate with a delay time
	public	bool	_bDelayDeactivate	= false;
	//variable to save the delay time if the class has to deactivate with a delay time
	private float	_fDelay				= 0.0f;
	//variable to count the number of moves to add a message
	public int		_iMessageConuter	= 	0;
	//variable to save the actual color
	private Color 	_cDefaultColor;

	//reference to the actual playing message
	public int 		_iActualPlayingMess = -1;
	//reference to the arraylist to push the messages
	private ArrayList 	_alMessList = new ArrayList();

	//reference to text container
	private TextMeshPro _txtNicelyDone = null;
	private TextMeshPro _txtExcellent = null;
	private TextMeshPro _txtPerfect = null;
	private TextMeshPro _txtMagicMoment = null;
	private TextMeshPro _txtNoMoreMoves= null;
	//variable to save the transform of the class
	private Transform _transform = null;
	//variable to save the transform of the class
	private AudioSource 	_audio;

	//reference to the GameConfig class to obtain all variables
	private GameConfig	_configGame = null;

	//<summary>
	//Start function
	//</summary>
	void Start () {
	
	}
	
	//<summary>
	//Update function
	//</summary>
	void Update () {

		//if the class is not inited return
		if(!_bIsInited){return;}

		//if delay deactivate, then deactivate
		if(_bDelayDeactivate){updateDeactivate();}

		//update behaviour
		updateMessageBehaviour();
	}

	//<summary>
	//Function to init variables and call functions SetTexts and Deactivate
	//</summary>
	public void Init(GameConfig _config)
	{
		if(_bIsInited){return;}
		// A fresh AudioSource is added here. The _bIsInited guard above stops repeated Init calls
		// from stacking more sources.
		gameObject.AddComponent<AudioSource>();
		_audio = GetComponent<AudioSource>();
		_audio.volume = 1.0f;
		_audio.playOnAwake	= false;

		_bIsInited		=	true;
		_transform		= transform;
		SetTexts();
		Deactivate();

	}

	//<summary>
	//Update counter when a move ends
	//</summary>
	public void updateCounter()
	{
		_iMessageConuter++;

		updateMessageCounter();
	}

	//<summary>
	//Reset the counter variable and clear arraylist
	//</summary>
	public void resetCounter()
	{
		_alMessList.Clear();
		_iMessageConuter = 0;
		_bEnableAdd = false;

	}

	//<summary>
	//Function to play a determinated message
	//</summary>
	public void PlayMessage(int _type)
	{
		// iTween.Stop cancels the tweens from any previous message before new ones start. Without
		// it, old rotation and alpha callbacks would fight the new ones.
		_iType	= _type;
		_iActualPlayingMess = _type;
		setSprite(_type);
		// The happy-moment sound plays from setSprite; every other message plays its own here.
		if(_type != M_HAPPY_MOMENT){playSound(_type);}
		iTween.Stop(gameObject);

		// reset drops the current type from the queue, so the same message is not replayed next
		// frame. It also clears the active flag, which is set again after it.
		reset();
		_bIsActive	= true;

		Hashtable hshTable = new Hashtable();
		// The message spins in from either -180 or +180 degrees, picked at random with roughly
		// equal odds.
		if(UnityEngine.Random.Range(0,100)%2 == 0)
		{
			hshTable.Add("from", -180.0f);
		}
		else
		{
			hshTable.Add("from", 180.0f);
		}

		hshTable.Add("to", 0.0f);
		hshTable.Add("time", 0.90f);
		hshTable.Add("easetype", iTween.EaseType.spring);
		hshTable.Add("looptype", iTween.LoopType.none);
		hshTable.Add("onupdate", "OnUpdateRotation");

		iTween.ValueTo(gameObject,hshTable);



		hshTable = new Hashtable();
		hshTable.Add("amount", new Vector3(0.0f, 7.0f, - 10.0f));
		hshTable.Add("delay", 0.6f);
		// "No more moves" moves and fades over 1.3 s. Other messages drift for 2.0 s and fade for
		// 1.7 s. All start after a 0.6 s delay.
		if(_iType == M_NO_MORE_MOVES)
		{
			hshTable.Add("time", 1.3f);
		}
		else
		{
			hshTable.Add("time", 2.0f);
		}
		hshTable.Add("easetype", iTween.EaseType.easeOutSine);
		hshTable.Add("looptype", iTween.LoopType.none);

		iTween.MoveBy (gameObject, hshTable);



		hshTable = new Hashtable();
		hshTable.Add("from", new Color(1.0f,1.0f,1.0f, 1.0f));
		hshTable.Add("to", new Color(1.0f,1.0f,1.0f, 0.0f));
		hshTable.Add("delay", 0.6f);
		if(_iType == M_NO_MORE_MOVES)
		{
			hshTable.Add("time", 1.3f);
		}
		else
		{
			hshTable.Add("time", 1.7f);
		}
		hshTable.Add("easetype", iTween.EaseType.easeOutSine);
		hshTable.Add("looptype", iTween.LoopType.none);
		hshTable.Add("onupdate", "OnUpdateAlpha");

		iTween.ValueTo(gameObject,hshTable);

		// Every message is cleared 2 s after it starts, whatever its tween times.
		DeactivateWithDelay(2.0f);
	}
	void OnUpdateRotation(float updatedValue)
	{
		// Only the z rotation is driven, which overwrites any x or y rotation.
		_transform.eulerAngles = new Vector3(0.0f, 0.0f,updatedValue);
	}
	void OnUpdateAlpha(Color updatedColor)
	{
		if (_goExcellent.activeInHierarchy) {
			_txtExcellent.color = updatedColor;
		}
		if (_goNicelyDone.activeInHierarchy) {
			_txtNicelyDone.color = updatedColor;
		}
		if (_goPerfect.activeInHierarchy) {
			_txtPerfect.color = updatedColor;
		}
        if (_goNoMoreMoves.activeInHierarchy) {
            _txtNoMoreMoves.color = updatedColor;
        }
        if (_goMagicMoment.activeInHierarchy) {
			_txtMagicMoment.color = updatedColor;
		}
	}

	//<summary>
	//Function to reset variables
	//</summary>
	void reset()
	{
		_bDelayDeactivate		= false;
		_bIsActive			= false;
		// ArrayList.Remove uses Equals, so the boxed int matches by value. Only the first
		// occurrence is removed, and a missing value is ignored.
		_alMessList.Remove(_iActualPlayingMess);
		// The position is reset to the origin before each message, so MoveBy always starts from
		// the same place.
		_transform.position	= Vector3.zero;
		// MoveTowards from 0 to 1 with a step of 1 always gives 1.
		_cDefaultColor.a 	= Mathf.MoveTowards (0,1,1.0f);
		_txtExcellent.color 	= new Color(1.0f, 1.0f, 1.0f, 1.0f);
		_txtNicelyDone.color 	= new Color(1.0f, 1.0f, 1.0f, 1.0f);
		_txtPerfect.color 	= new Color(1.0f, 1.0f, 1.0f, 1.0f);
		_txtNoMoreMoves.color = new Color(1.0f, 1.0f, 1.0f, 1.0f);
		_txtMagicMoment.color = new Color(1.0f, 1.0f, 1.0f, 1.0f);
	}

	//<summary>
	//Function to Activate the instance message
	//</summary>
	void Activate()
	{
	}

	//<summary>
	//Function to Deactivate the instance message
	//</summary>
	void Deactivate()
	{
		_alMessList.Remove(_iActualPlayingMess);
		_iActualPlayingMess	= -1;
		_goExcellent.SetActive(false);
		_goNicelyDone.SetActive(false);
		_goPerfect.SetActive(false);
		_goNoMoreMoves.SetActive(false);
		_goMagicMoment.SetActive(false);

	}

	//<summary>
	//Function to deactivate with delay
	//</summary>
	private void DeactivateWithDelay(float _fDel)
	{
		_fDelay				=	_fDel;
		_bDelayDeactivate	=	true;
	}
	private void updateDeactivate()
	{
		if (_fDelay > 0.0f) {
			_fDelay		-= 	Time.deltaTime;
		}
		else {
			reset();

			// The message objects are hidden only when nothing is queued. Otherwise
			// updateMessageBehaviour starts the next message on the following frame.
			if(_alMessList.Count <= 0)
			{
				Deactivate();
			}
		}
	}

	//<summary>
	//Update array and play
	//</summary>
	private	void updateArray()
	{
		if(_alMessList.Count <= 0)return;

		int res = 0;
		int.TryParse(_alMessList[0].ToString(), out res);
		PlayMessage(res);
	}

	//<summary>
	//Update the message counter and if add a new to the array
	//</summary>
	private void updateMessageCounter()
	{
		// Once PERFECT has been queued, no more messages are added until resetCounter clears this
		// flag.
		if(_bEnableAdd)return; //to force the show the PERFECT in a new turn of moves

		// The counts are checked only at exactly 3, 6 and 9. After PERFECT the counter returns to
		// 0, but the flag above blocks new messages until reset.
		if(_iMessageConuter == 9)
		{
			if(!isMessageInList(M_PERFECT))
			{
				_alMessList.Add(M_PERFECT);
				_bEnableAdd		= true; //do not add a new message if we get 10 combo before the new sequesnce of count
				_iMessageConuter= 0;
			}
		}
		else if(_iMessageConuter == 6)
		{
			if(!isMessageInList(M_EXCELLENT))
			{
				_alMessList.Add(M_EXCELLENT);
			}
		}
		else if(_iMessageConuter == 3)
		{
			if(!isMessageInList(M_GREAT))
			{
				_alMessList.Add(M_GREAT);
			}
		}
	}

	//<summary>
	//Return TRUE if a message is in list
	//</summary>
	private bool isMessageInList(int _type)
	{
		for (int i = 0; i < _alMessList.Count; i++) {
			// Contains scans the whole list, so the loop only repeats the same check. An empty
			// list returns false.
			if(_alMessList.Contains(_type))return true;
		}
		return false;
	}

	//<summary>
	//Update beahaviour of the class, check if update or active
	//</summary>
	private void updateMessageBehaviour()
	{
		// Nothing new starts while a message is shown. The head of the queue is skipped if it is
		// already the one playing.
		if(_bIsActive)return;
		if(_alMessList.Count == 0)return;

		int res = 0;
		int.TryParse(_alMessList[0].ToString(), out res);

		if(res == _iActualPlayingMess)return;

		PlayMessage(res);
	}

	//<summary>
	//Set the correct gameobject to display
	//</summary>
	private void setSprite(int _type)
	{
		_goExcellent.SetActive(false);
		_goNicelyDone.SetActive(false);
		_goPerfect.SetActive(false);
		_goNoMoreMoves.SetActive(false);
		_goMagicMoment.SetActive(false);

		if (_type == M_EXCELLENT) {
			_goExcellent.SetActive(true);
		}
		else if (_type == M_GREAT) {
			_goNicelyDone.SetActive(true);
		}
		else if (_type == M_PERFECT) {
			_goPerfect.SetActive(true);
		}
		else if (_type == M_NO_MORE_MOVES) {
			_goNoMoreMoves.SetActive(true);
		}
		else if(_type == M_HAPPY_MOMENT) {
			_goMagicMoment.SetActive(true);
			// Only the happy-moment message plays its sound here. PlayMessage plays the others
			// through playSound.
			playMessageSound(_sound._acMagicMoment);
		}
	}

	//<summary>
	//Function to check the if the music is on, then play the messages sound
	//</summary>
	public void playMessageSound(AudioClip _clip)
	{
		// Sound plays only when the stored "music" value is 0, which is also the default when the
		// key is absent.
		if (PlayerPrefs.GetInt("music")!=0) return;

		_audio.clip 		= _clip;
		_audio.Play	();
	}

	//<summary>
	//Function to call the correct sound
	//<summary>
	public void playSound(int _type)
	{
		if(_type == M_EXCELLENT)
		{
			playMessageSound(_sound._acExcellent);
		}
		else if(_type == M_GREAT)
		{
			playMessageSound(_sound._acGreat);
		}
		else if(_type == M_PERFECT)
		{
			playMessageSound(_sound._acPerfect);
		}
		else if(_type == M_HAPPY_MOMENT)
		{
			playMessageSound(_sound._acMagicMoment);
		}
	}

	//<summary>
	//Function to set all TextMeshPro texts using the AppController
	//</summary>
	private void SetTexts()
	{
		_txtExcellent = _goExcellent.GetComponent<TextMeshPro>();
		_txtExcellent.font = _appController.SwapFontAsset(_txtExcellent.font);

		_txtNicelyDone = _goNicelyDone.GetComponent<TextMeshPro>();
		_txtNicelyDone.font = _appController.SwapFontAsset(_txtNicelyDone.font);

		_txtPerfect = _goPerfect.GetComponent<TextMeshPro>();
		_txtPerfect.font = _appController.SwapFontAsset(_txtPerfect.font);
        _txtNoMoreMoves = _goNoMoreMoves.GetComponent<TextMeshPro>();
        _txtNoMoreMoves.font =  _appController.SwapFontAsset(_txtNoMoreMoves.font);
        _txtMagicMoment = _goMagicMoment.GetComponent<TextMeshPro>();
		_txtMagicMoment.font = _appController.SwapFontAsset(_txtMagicMoment.font);

		// The text indices come from the config text table, and each message object takes its own
		// entry.
		_txtExcellent.text = _appController.GetConfigTexts().getString(TextConfig._TEXT_EXCELLENT);
		_txtNicelyDone.text = _appController.GetConfigTexts().getString(TextConfig._TEXT_NICELY_DONE);
		_txtPerfect.text = _appController.GetConfigTexts().getString(TextConfig._TEXT_STUNNING);
		_txtNoMoreMoves.text = _appController.GetConfigTexts().getString(TextConfig._TEXT_NO_MORE_MOVES);
		_txtMagicMoment.text = _appController.GetConfigTexts().getString(TextConfig._TEXT_MAGIC_MOMENT);

		_goExcellent.SetActive(false);
		_goNicelyDone.SetActive(false);
		_goPerfect.SetActive(false);
		_goNoMoreMoves.SetActive(false);
		_goMagicMoment.SetActive(false);
	}
}
