using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using TMPro;

/// <summary>
/// Base of every screen: activation, the staggered show/hide of its registered elements and the
/// times ScenesController waits for them, and where back navigation leads from it.
/// </summary>
public class Scene : MonoBehaviour {

	protected AppController			_appController;

	// the scene's own show/hide clip and sound, besides its elements'
	public SceneAnimations			_sceneAnimations;
	public SceneSounds				_sceneSounds;

	// elementy sceny v poradi registracie; ich oneskorenia vychadzaju z tohto poradia
	private List<UniversalAVComponents>	_lElements = new List<UniversalAVComponents>();

	private bool					_bReverse;
	private float					_fShowTime;
	private float					_fHideTime;

	// odstup medzi elementmi pri postupnom zobrazovani a skryvani
	private const float				_fElementStep = 0.1f;

	public virtual void Init(AppController _controller) {
		_appController = _controller;
	}

	public void Activate() {
		gameObject.SetActive(true);
	}

	public void Deactivate() {
		gameObject.SetActive(false);
	}

	// scene-level part of showing; the subclasses activate and show their elements around it
	public virtual void Show() {
		playScene(_sceneAnimations._acShow, _sceneSounds._acShow);
	}

	public virtual void Hide() {
		playScene(_sceneAnimations._acHide, _sceneSounds._acHide);
	}

	// the sound only while sounds are on, as for the buttons
	private void playScene(AnimationClip _clip, AudioClip _sound) {
		Animation _animation = GetComponent<Animation>();
		_animation.clip = _clip;
		_animation.Play();
		if (_appController.IsEnableSounds()) {
			AudioSource _audio = GetComponent<AudioSource>();
			_audio.clip = _sound;
			_audio.Play();
		}
	}

	public void ShowAllElements() {
		for (int i = 0; i < _lElements.Count; i++) {
			_lElements[i].ShowWithDelay();
		}
	}

	public void HideAllElements() {
		for (int i = 0; i < _lElements.Count; i++) {
			_lElements[i].HideWithDelay();
		}
	}

	// the scene is active at once, its elements start to show after the delay
	public virtual void ShowWithDealey(float _fDelay) {
		Activate();
		StartCoroutine(WaitToShow(_fDelay));
	}

	IEnumerator WaitToShow(float _fDelay) {
		yield return new WaitForSeconds(_fDelay);
		ShowAllElements();
	}

	// elements hide at once, the scene is switched off after the delay
	public void HideWithDealey(float _fDelay) {
		Hide();
		StartCoroutine(DeactivateAfter(_fDelay));
	}

	public void HideAndDeactivate() {
		Hide();
		StartCoroutine(DeactivateAfter(GetHideTime()));
	}

	IEnumerator DeactivateAfter(float _fDelay) {
		yield return new WaitForSeconds(_fDelay);
		Deactivate();
	}

	/// <summary>
	/// Pause back to the game: run by ScenesController. After the delay this scene hides and is
	/// switched off, then a paused game plays again (GameContinue, not ShowAfterPause, which keeps
	/// the pause state). A restart has already left the pause state; its goal panel starts play.
	/// </summary>
	public IEnumerator HideWithDelay(float _fDelay, Scene _scrNext) {
		yield return new WaitForSeconds(_fDelay);
		Hide();
		yield return new WaitForSeconds(GetHideTime());
		Deactivate();
		if (SceneGame.getGameState() == GameState.pause) {
			((SceneGame)_scrNext).GameContinue();
		}
	}

	public void RegisterAnimationElement(UniversalAVComponents _element) {
		_lElements.Add(_element);
	}

	// element i starts i steps after the first; the show time ends with the last one
	public void AutoSetShowElementsDelay() {
		_fShowTime = 0f;
		for (int i = 0; i < _lElements.Count; i++) {
			float _fDelay = i * _fElementStep;
			_lElements[i].SetShowDelay(_fDelay);
			if (_fDelay + _lElements[i].GetShowAnimationLenght() > _fShowTime) {
				_fShowTime = _fDelay + _lElements[i].GetShowAnimationLenght();
			}
		}
	}

	// reverse: the last registered element hides first
	public void AutoSetHideElementsDelay(bool _bReverseOrder) {
		_fHideTime = 0f;
		for (int i = 0; i < _lElements.Count; i++) {
			float _fDelay = (_bReverseOrder ? _lElements.Count - 1 - i : i) * _fElementStep;
			_lElements[i].SetHideDelay(_fDelay);
			if (_fDelay + _lElements[i].GetHideAnimationLenght() > _fHideTime) {
				_fHideTime = _fDelay + _lElements[i].GetHideAnimationLenght();
			}
		}
	}

	public bool IsReverse() {
		return _bReverse;
	}

	public void SetReverseAnimation(bool _bRev) {
		_bReverse = _bRev;
	}

	public float GetShowTime() {
		return _fShowTime;
	}

	public void SetShowTime(float _fTime) {
		_fShowTime = _fTime;
	}

	public float GetHideTime() {
		return _fHideTime;
	}

	public void SetHideTime(float _fTime) {
		_fHideTime = _fTime;
	}

	// scena, ktoru tato scena predstavuje
	public eScenes GetScene() {
		if (this is SceneMenu) return eScenes._eSceneMenu;
		if (this is SceneSelectLevel) return eScenes._eSceneSelectLevel;
		if (this is SceneGame) return eScenes._eSceneGame;
		if (this is SceneGamePause) return eScenes._eSceneGamePause;
		if (this is SceneGameOver) return eScenes._eSceneGameOver;
		if (this is SceneInstruction) return eScenes._eSceneInstruction;
		if (this is SceneAbout) return eScenes._eSceneAbout;
		if (this is SceneLevel) return eScenes._eSceneLevel;
		if (this is SceneLuckyWheel) return eScenes._eSceneLuckyWheel;
		return eScenes._eSceneEmpty;
	}

	/// <summary>
	/// Where back leads from this scene; the same table as ScenesController.getScene (about and
	/// instructions return to pause while they are part of a game).
	/// </summary>
	public eScenes GetParentScene() {
		switch (GetScene()) {
		case eScenes._eSceneInstruction:
		case eScenes._eSceneAbout:
			return _appController.GetSceneController()._bSceneGame ? eScenes._eSceneGamePause : eScenes._eSceneMenu;
		case eScenes._eSceneGame:
			return eScenes._eSceneGamePause;
		case eScenes._eSceneGamePause:
			return eScenes._eSceneGame;
		case eScenes._eSceneGameOver:
		case eScenes._eSceneLevel:
			return eScenes._eSceneSelectLevel;
		default:
			return eScenes._eSceneMenu;
		}
	}

	// a text of the table, in the font for the language
	protected void setText(GameObject _go, int _iTextId) {
		TextMeshPro _fnt = _go.GetComponent<TextMeshPro>();
		_fnt.font = _appController.SwapFontAsset(_fnt.font);
		_fnt.text = _appController.GetConfigTexts().getString(_iTextId);
	}

	public void SetPositions(float x) {
		transform.localPosition = new Vector3(x, transform.localPosition.y, transform.localPosition.z);
	}

	// stops what the scene still has running (SceneGame frees its board first)
	public virtual void FreeMemory() {
		StopAllCoroutines();
	}
}
