/*
 * Runs the results screen shown when a level ends. SetGameOverProperties loads the level config,
 * updates stored scores and unlocks in Data and PlayerPrefs, and fills the texts. Show or
 * ShowWithDealey then starts WaitForDelay, which plays the win or lose clip and after 1.2 s sets
 * _bPlayScore. From then on Update calls updateScore every frame, counting the shown score up over
 * `duration` seconds. setScoreText fills the three clipped star backgrounds against the config
 * thresholds and reveals each star as its threshold is crossed. When counting ends, the new-record
 * label and the reward window may follow, and OnEnable can route the player to the lucky wheel
 * scene.
 */
using System.Collections;
using UnityEngine;
using TMPro;

public class SceneGameOver : Scene
{
	public SceneGameOverComponents _components;

	private int _iTmpScoreDelimiter = 2;

	private Animation _animationStar1;

	private Animation _animationStar2;

	private Animation _animationStar3;

	private AudioSource _audioStar1;

	private AudioSource _audioStar2;

	private AudioSource _audioStar3;

	private ButtonFuncion _scrBtnLevels;

	private ButtonFuncion _scrBtnNextOrRestart;

	private ButtonFuncion _scrBtnRestartOrHome;

	private TextMeshPro _fntLevel;

	private TextMeshPro _fntScore;

	private TextMeshPro _fntScoreLabel;

	private TextMeshPro _fntBestScore;

	private TextMeshPro _fntBestScoreLabel;

	private TextMeshPro _fntTitle;

	private TextMeshPro _fntMovesCounter;

	private TextMeshPro _fntScoreBeforeHappy;

	private tk2dSprite _tk2dSprBtnNextOrRestartButton;

	private tk2dSprite _tk2dSprBtnNextOrRestart;

	private tk2dSprite _tk2dSprBtnRestartOrHome;

	private tk2dSprite _tk2dSprStar1;
	
	private tk2dSprite _tk2dSprStar1Bg;

	private tk2dClippedSprite _tk2dSprStar1Clipped;
	
	private tk2dSprite _tk2dSprStar2;
	
	private tk2dSprite _tk2dSprStar2Bg;

	private tk2dClippedSprite _tk2dSprStar2Clipped;
	
	private tk2dSprite _tk2dSprStar3;
	
	private tk2dSprite _tk2dSprStar3Bg;

	private tk2dClippedSprite _tk2dSprStar3Clipped;

	private tk2dSprite _tk2dSprLabel;

	private tk2dSprite _sprMask;
	
	private tk2dSprite _sprBooster;

	private Color maskColor;

	private TextMeshPro _txtRewardTopLabel;

	private TextMeshPro _txtRewardCount;
	
	private TextMeshPro _txtRewardDesc;

	private ParticleSystem _psStar1;

	private ParticleSystem _psStar2;

	private ParticleSystem _psStar3;

	private ParticleSystem _psScore;

	/// <summary>
	/// Seconds the displayed score takes to count from 0 to the earned score; OnEnable resets it to
	/// 2.
	/// </summary>
	private float duration = 2f;
	/// <summary>
	/// Mask fade progress in seconds, clamped to 0.5. Starting at 0.5 keeps Update's fade idle
	/// until RewardDelay or HideReward sets it to 0.
	/// </summary>
	private float maskTimer = 0.5f;
	private UniversalAVComponents _scrUnvWindow;

	private bool _bWinLevel;
	/// <summary>
	/// While true, Update calls updateScore every frame. startWithDelay sets it, and updateScore
	/// clears it once counting has finished.
	/// </summary>
	private bool _bPlayScore;
	/// <summary>
	/// Set when the earned score beats the stored best; updateScore shows the new-record label once
	/// and then clears it.
	/// </summary>
	private bool _bPlayBest;

	private bool _bSet;
	private bool bWaitForLuckyWheel;
	private bool bestScoreLoaded;


	/// <summary>
	/// True only for a three-star result on a level whose stored stars were not three. HideReward
	/// clears it, and showLuckyWheel waits while it stays true.
	/// </summary>
	private bool showReward;

	private int _iLevelEarnedStars;
	private int _iScore;
	private int _iScoreBest;
	/// <summary>
	/// Counts star reveals fired during the count, in the order star1, star3, star2, so each
	/// showStar call happens once.
	/// </summary>
	private int _iStarsShown;
	/// <summary>
	/// Score still to be counted. It holds the earned score until counting ends, then 0, which
	/// switches updateScore to its finishing branch.
	/// </summary>
	private int _iTmpScore;
	private AudioSource _audioSource;

	private LevelConfig _configLevel;

	private float timer;

	/// <summary>
	/// Direction of the mask fade: true fades alpha from 0 to 0.6, false fades back to 0 and then
	/// deactivates the mask and window.
	/// </summary>
	private bool maskShown;

	public SceneGameOver()
	{
	}

	/// <summary>
	/// Order matters: initComponents assigns _txtRewardTopLabel and the buttons before initscripts
	/// and the label text use them.
	/// </summary>
	public override void Init(AppController _controller)
	{
		base.Init(_controller);

		initVars();
		initComponents();
		initscripts();

		_txtRewardTopLabel.text = _appController.GetConfigTexts().getString(TextConfig._TEXT_REWARD);
	}

	private void initVars()
	{
		// Set before initscripts, which passes IsReverse() to AutoSetHideElementsDelay.
		SetReverseAnimation(false);
	}

	/// <summary>
	/// Resolves every component from the serialized _components. Most labels get their font
	/// replaced through SwapFontAsset; the score and best-score value labels keep theirs.
	/// </summary>
	private void initComponents()
	{
		_audioSource = GetComponent<AudioSource>();

		_scrBtnLevels			= _components._goBtnLevels.GetComponent<ButtonFuncion>();
		_scrBtnNextOrRestart 	= _components._goBtnNextOrRestart.GetComponent<ButtonFuncion>();
		_scrBtnRestartOrHome 	= _components._goBtnRestartOrHome.GetComponent<ButtonFuncion>();
		
		_fntTitle 			= _components._goFntTitle			.GetComponent<TextMeshPro>();
		_fntTitle.font 		= _appController.SwapFontAsset(_fntTitle.font);
		_fntLevel 			= _components._goFntLevel			.GetComponent<TextMeshPro>();
		_fntLevel.font 		= _appController.SwapFontAsset(_fntLevel.font);
		_fntScore 			= _components._goFntScore			.GetComponent<TextMeshPro>();
		_fntScoreLabel 		= _components._goFntScoreLabel	.GetComponent<TextMeshPro>();
		_fntScoreLabel.font = _appController.SwapFontAsset(_fntScoreLabel.font);
		_fntBestScore 		= _components._goFntBestScore		.GetComponent<TextMeshPro>();
		_fntBestScoreLabel 	= _components._goFntBestScoreLabel.GetComponent<TextMeshPro>();
		_fntBestScoreLabel.font = _appController.SwapFontAsset(_fntBestScoreLabel.font);


		_txtRewardTopLabel = _components._goTopLabel.GetComponent<TextMeshPro>();
		_txtRewardTopLabel.font = _appController.SwapFontAsset(_txtRewardTopLabel.font);
		_txtRewardCount = _components._goCount.GetComponent<TextMeshPro>();
		_txtRewardCount.font = _appController.SwapFontAsset(_txtRewardCount.font);
		_txtRewardDesc = _components._goDesc.GetComponent<TextMeshPro>();
		_txtRewardDesc.font = _appController.SwapFontAsset(_txtRewardDesc.font);


		_fntMovesCounter = 		_components._goFntMovesCounter		.GetComponent<TextMeshPro>();
		_fntMovesCounter.font = _appController.SwapFontAsset(_fntMovesCounter.font);

		_fntScoreBeforeHappy = 		_components._goFntScoreBeforeHappy		.GetComponent<TextMeshPro>();
		_fntScoreBeforeHappy.font = _appController.SwapFontAsset(_fntScoreBeforeHappy.font);

		_tk2dSprBtnNextOrRestartButton  = _components._goSprBtnNextOrRestartButton.GetComponent<tk2dSprite>();
		_tk2dSprBtnNextOrRestart		= _components._goSprBtnNextOrRestart	  .GetComponent<tk2dSprite>();
		_tk2dSprBtnRestartOrHome		= _components._goSprBtnRestartOrHome	  .GetComponent<tk2dSprite>();

		_tk2dSprStar1					= _components._goSprStar1.GetComponent<tk2dSprite>();
		_tk2dSprStar1Bg 				= _components._goSprStar1Bg.GetComponent<tk2dSprite>();
		_tk2dSprStar1Clipped			= _components._goSprStar1Clipped.GetComponent<tk2dClippedSprite>();

		_tk2dSprStar2 					= _components._goSprStar2.GetComponent<tk2dSprite>();
		_tk2dSprStar2Bg 				= _components._goSprStar2Bg.GetComponent<tk2dSprite>();
		_tk2dSprStar2Clipped			= _components._goSprStar2Clipped.GetComponent<tk2dClippedSprite>();

		_tk2dSprStar3					= _components._goSprStar3.GetComponent<tk2dSprite>();
		_tk2dSprStar3Bg 				= _components._goSprStar3Bg.GetComponent<tk2dSprite>();
		_tk2dSprStar3Clipped			= _components._goSprStar3Clipped.GetComponent<tk2dClippedSprite>();

		_tk2dSprLabel					= _components._goSprLabel.GetComponent<tk2dSprite>();

		_sprBooster 						= _components._goBooster.GetComponent<tk2dSprite>();

		_sprMask 						= _components._goMask.GetComponent<tk2dSprite>();
		// Caches the mask colour so Update can change only its alpha.
		maskColor = _sprMask.color;

		_psStar1					= _components._goPsStar1.GetComponent<ParticleSystem>();
		_psStar2					= _components._goPsStar2.GetComponent<ParticleSystem>();
		_psStar3					= _components._goPsStar3.GetComponent<ParticleSystem>();
		_psScore					= _components._goPsScore.GetComponent<ParticleSystem>();

		_scrUnvWindow = _components._goUnvWindow.GetComponent<UniversalAVComponents>();

		// Star animations and audio sources sit on the same objects as the star sprites.
		_animationStar1 = _components._goSprStar1.GetComponent<Animation>();
		_animationStar2 = _components._goSprStar2.GetComponent<Animation>();
		_animationStar3 = _components._goSprStar3.GetComponent<Animation>();

		_audioStar1 = _components._goSprStar1.GetComponent<AudioSource>();
		_audioStar2 = _components._goSprStar2.GetComponent<AudioSource>();
		_audioStar3 = _components._goSprStar3.GetComponent<AudioSource>();
	}

	/// <summary>
	/// Each element is initialised before registration, and the automatic delays are computed only
	/// after all four are registered.
	/// </summary>
	private void initscripts()
	{
		_scrUnvWindow			.Init();
		_scrBtnNextOrRestart	.Init();
		_scrBtnRestartOrHome 	.Init();
		_scrBtnLevels			.Init();

		RegisterAnimationElement(_scrUnvWindow);
		RegisterAnimationElement(_scrBtnLevels);
		RegisterAnimationElement(_scrBtnRestartOrHome);
		RegisterAnimationElement(_scrBtnNextOrRestart);

		AutoSetShowElementsDelay();
		AutoSetHideElementsDelay(IsReverse());
	}
	
	/// <summary>
	/// Must run before the screen is shown, because it loads _configLevel, which setScoreText reads
	/// on a win.
	/// </summary>
	public void SetGameOverProperties(eGameMode _mode, bool _bWin, int _iEarnedScore, int _iEarnedStars, int movesCounter, int scoreBeforeHappy)
	{
		_configLevel= _appController.GetConfigManager().loadLevelWithPath(TmpData._sLevelPath, false);

		_bWinLevel 	= _bWin;
		_iScore 	= 0;
		_iTmpScore 	= _iEarnedScore;

		_iScoreBest	= Data.LoadLevelScore(TmpData._iLevelId);
		
		// A stored score of 1 is the unlock marker written below, so it counts as no best. A
		// freshly unlocked level therefore shows a best of 0.
		_iScoreBest = _iScoreBest == 1 ? 0 : _iScoreBest;

		_iLevelEarnedStars	= _iEarnedStars;

		// Stored stars are read before this method saves the new result, so the reward goes only
		// to the first three-star finish.
		if (_iEarnedStars == 3 && Data.LoadLevelEarnedStars(TmpData._iLevelId) != 3)
		{
			showReward = true;
		}
		else
		{
			showReward = false;
		}

		// Saves the new score together with its stars. _bPlayBest is only set here; updateScore
		// clears it.
		if (_iEarnedScore > _iScoreBest)
		{
			Data.SaveLevelScore(TmpData._iLevelId, _iEarnedScore, _iEarnedStars);

			_bPlayBest = true;
		}
		
		// On a win, a next level with no positive stored score is unlocked by saving score 1 and 0
		// stars. For example, winning level 4 of 50 with level 5 at 0 saves (5, 1, 0).
		if (_bWin && TmpData._iLevelId + 1 <= TmpData._iTotalLevels && Data.LoadLevelScore(TmpData._iLevelId + 1) <= 0)
		{
			Data.SaveLevelScore(TmpData._iLevelId + 1, 1, 0);

			// Winning level 3 while the flag is 0 sets it to 1. OnEnable reads this flag to decide
			// whether to route to the lucky wheel.
			if(PlayerPrefs.GetInt("firstLuckyWheel",0)==0 && TmpData._iLevelId == 3)
			{
				PlayerPrefs.SetInt("firstLuckyWheel",1);
			}
		}

		_fntLevel.text = _appController.GetConfigTexts().getString(TextConfig._TEXT_LEVEL) + " " + TmpData._iLevelId;
		
		if (IsWinLevel())
		{
			_fntTitle.text = _appController.GetConfigTexts().getString(TextConfig._TEXT_WIN);
		}
		else
		{
			_fntTitle.text = _appController.GetConfigTexts().getString(TextConfig._TEXT_LOSE);
		}
		
		// Zero-height clip rects start all three star fills empty; setScoreText grows their height
		// as the score counts.
		_tk2dSprStar1Clipped.ClipRect = new Rect(0, 0, 1, 0);
		_tk2dSprStar2Clipped.ClipRect = new Rect(0, 0, 1, 0);
		_tk2dSprStar3Clipped.ClipRect = new Rect(0, 0, 1, 0);
		
		_fntScoreLabel.text = _appController.GetConfigTexts().getString(TextConfig._TEXT_SCORE);
		_fntScore.text = _iScore.ToString();

		_fntBestScoreLabel.text = _appController.GetConfigTexts().getString(TextConfig._TEXT_BEST_SCORE);
		_fntBestScore.text = _iScoreBest.ToString();

		setButtonSprites();

		_fntMovesCounter.text = "Moves Counter: " + movesCounter;
		_fntScoreBeforeHappy.text = "Score Before Happy: " + scoreBeforeHappy;
	}
	
	/// <summary>
	/// PlayAudio checks the music setting itself. Score counting begins 1.2 s after the clip
	/// starts.
	/// </summary>
	private IEnumerator WaitForDelay()
	{
		PlayAudio(_bWinLevel ? _components._auxWin : _components._auxLose);

		yield return new WaitForSeconds(1.2f);
		startWithDelay();
	}
	
	private void startWithDelay()
	{
		_bPlayScore = true;
	}

	/// <summary>
	/// After 1.5 s, for counts 1 to 3, sets the star sprites and starts staggered reveals in the
	/// order star1, star3, star2. Any other count does nothing.
	/// </summary>
	private IEnumerator starsAnim(int _iCount)
	{
		yield return new WaitForSeconds(3 * 0.5f);

		if (_iCount == 1)
		{
			_tk2dSprStar1.SetSprite("SPR_stars1");
			StartCoroutine(showStarWithDelay(1, _psStar1,_animationStar1, _audioStar1, _tk2dSprStar1Bg,  _tk2dSprStar1Clipped));
		}
		else if (_iCount == 2)
		{
			_tk2dSprStar1.SetSprite("SPR_stars1");
			_tk2dSprStar3.SetSprite("SPR_stars1");
			
			StartCoroutine(showStarWithDelay(1, _psStar1,_animationStar1, _audioStar1, _tk2dSprStar1Bg,  _tk2dSprStar1Clipped));
			StartCoroutine(showStarWithDelay(2, _psStar3,_animationStar3, _audioStar3, _tk2dSprStar3Bg,  _tk2dSprStar3Clipped));
		}
		else if (_iCount == 3)
		{
			_tk2dSprStar1.SetSprite("SPR_stars1");
			_tk2dSprStar3.SetSprite("SPR_stars1");
			_tk2dSprStar2.SetSprite("SPR_stars1");
			
			StartCoroutine(showStarWithDelay(1, _psStar1,_animationStar1, _audioStar1, _tk2dSprStar1Bg,  _tk2dSprStar1Clipped));
			StartCoroutine(showStarWithDelay(2, _psStar3,_animationStar3, _audioStar3, _tk2dSprStar3Bg,  _tk2dSprStar3Clipped));
			StartCoroutine(showStarWithDelay(3, _psStar2,_animationStar2, _audioStar2, _tk2dSprStar2Bg,  _tk2dSprStar2Clipped));
		}
	}

	/// <summary>
	/// Restores the backgrounds and clipped fills to full scale and shrinks the stars to zero, so
	/// each reveal animation starts hidden. Also resets the reveal counter.
	/// </summary>
	void setStarsSprites(int _iCount)
	{
		_tk2dSprStar1Bg		.transform.localScale	= Vector3.one;
		_tk2dSprStar2Bg		.transform.localScale	= Vector3.one;
		_tk2dSprStar3Bg		.transform.localScale	= Vector3.one;

		_tk2dSprStar1Clipped.transform.localScale	= Vector3.one;
		_tk2dSprStar2Clipped.transform.localScale	= Vector3.one;
		_tk2dSprStar3Clipped.transform.localScale	= Vector3.one;
		
		_tk2dSprStar1.SetSprite("SPR_stars1");
		_tk2dSprStar2.SetSprite("SPR_stars1");
		_tk2dSprStar3.SetSprite("SPR_stars1");
		
		_tk2dSprStar1.transform.localScale = Vector3.zero;
		_tk2dSprStar2.transform.localScale = Vector3.zero;
		_tk2dSprStar3.transform.localScale = Vector3.zero;
		
		_iStarsShown = 0;
	}

	private IEnumerator showStarWithDelay(int _iOrder, ParticleSystem _ps, Animation anim, AudioSource audio, tk2dSprite bg,  tk2dClippedSprite clippedBg)
	{
		// The delay is order × 0.65 s, so orders 1, 2 and 3 fire at 0.65, 1.3 and 1.95 s.
		yield return new WaitForSeconds(_iOrder * 0.65f);
		showStar(_ps,anim, audio, bg, clippedBg);
	}

	/// <summary>
	/// If the reward window is pending, waits until HideReward clears showReward, then 0.5 s more.
	/// Otherwise waits 1.5 s plus GetShowTime(). It then frees the game and switches to the lucky
	/// wheel scene.
	/// </summary>
	private IEnumerator showLuckyWheel()
	{
		if(IsRewardShown())
		{
			yield return new WaitWhile(()=>IsRewardShown());
			yield return new WaitForSeconds(0.5f);
		}
		else
		{
			yield return new WaitForSeconds(1.5f+ GetShowTime());
		}

		_appController.GetSceneController().FreeGame();
		_appController.GetSceneController().SetSceneLuckyWheel();
	}

	/// <summary>
	/// Plays the star's animation and hides its background and fill once the default clip's length
	/// has passed. The particles start 0.25 s later, and the star sound plays only if music is
	/// enabled and it is not already playing.
	/// </summary>
	void showStar(ParticleSystem _ps, Animation anim, AudioSource audio, tk2dSprite bg, tk2dClippedSprite clippedBg)
	{
		anim.Play();
		StartCoroutine(hideStarBg(anim.GetClip(anim.clip.name).length, bg, clippedBg));

		if(_appController.IsEnableMusic() && !audio.isPlaying)
		{
			audio.Play();
		}

		StartCoroutine(WaitForParticle(_ps));
	}

	IEnumerator hideStarBg(float length, tk2dSprite bg, tk2dClippedSprite clippedBg)
	{
		yield return new WaitForSeconds(length);

		bg			.transform.localScale = Vector3.zero;
		clippedBg	.transform.localScale = Vector3.zero;
	}

	private IEnumerator WaitForParticle(ParticleSystem _ps)
	{
		yield return new WaitForSeconds(0.25f);
		_ps.Play();
	}
	
	/// <summary>
	/// A win with more levels left shows the next sprite and activates the second button. A loss,
	/// or winning the last level, shows sprite 1 and hides the second button; for example, winning
	/// level 10 of 10.
	/// </summary>
	private void setButtonSprites()
	{
		if (IsWinLevel())
		{
			if (TmpData._iLevelId < TmpData._iTotalLevels)
			{
				_tk2dSprBtnNextOrRestart.SetSprite("SPR_button/0");
				
				_components._goBtnRestartOrHome.SetActive(true);

				_tk2dSprBtnRestartOrHome.SetSprite("SPR_buttons/8");
			}
			else
			{
				_tk2dSprBtnNextOrRestart.SetSprite("SPR_button/1");

				_components._goBtnRestartOrHome.SetActive(false);
			}
		}
		else
		{
			_tk2dSprBtnNextOrRestart.SetSprite("SPR_button/1");

			_components._goBtnRestartOrHome.SetActive(false);
		}
	}
	
	/// <summary>
	/// Calls updateScore once, 1.5 s after it starts.
	/// </summary>
	private IEnumerator scoreAnim()
	{
		yield return new WaitForSeconds(3 * 0.5f);
		updateScore();
	}
	
	/// <summary>
	/// The fade runs only while the win window and mask are both active and maskTimer is below 0.5.
	/// </summary>
	private void Update()
	{

		if(_components._goWinWindow.activeInHierarchy)
		{
			if(_components._goMask.activeInHierarchy)
			{
				if(maskTimer <.5f)
				{
					maskTimer += Time.deltaTime;

					// The clamp makes the percent reach exactly 1, and the equality check below
					// depends on it. With 0.2 s frames the timer goes 0.2, 0.4, 0.6→0.5, giving
					// alpha 0.24, 0.48, 0.6.
					if (maskTimer > 0.5f)
					{
						maskTimer = 0.5f;
					}

					float _fPercent = maskTimer / 0.5f;

					if (maskShown)
					{
						maskColor.a = Mathf.Lerp(0f, 0.6f, _fPercent);
						_sprMask.color = maskColor;
					}
					else
					{
						maskColor.a = Mathf.Lerp(0.6f, 0f, _fPercent);
						_sprMask.color = maskColor;

						if (maskTimer == 0.5f)
						{
							_components._goMask.SetActive(false);
							_components._goWinWindow.SetActive(false);
						}
					}
				}
			}
		}
		// Counting waits for WaitForDelay to set _bPlayScore.
		if (!_bPlayScore)
		{
			return;
		}
		updateScore();
	}

	/// <summary>
	/// Works in two phases. While _iTmpScore is nonzero and the timer is running, it interpolates
	/// the shown score. Once _iTmpScore is 0, the first call stops counting and plays the score
	/// particles on a win. An earned score of 0 goes straight to this finishing branch.
	/// </summary>
	private void updateScore()
	{
		if (_iTmpScore == 0)
		{
			if (_bPlayScore)
			{
				_bPlayScore = false;

				if (IsWinLevel())
				{
					_psScore.Play();
				}
			}

			if (_bPlayBest)
			{
				_fntBestScoreLabel.text = _appController.GetConfigTexts().getString(TextConfig._TEXT_NEW_RECORD);
				_fntBestScore.text 		= string.Empty;

				_components._goFntBestScoreLabel.GetComponent<Animation>().Play();						

				// The record sound plays only when the "music" preference is 0.
				if(PlayerPrefs.GetInt("music") == 0)
				{
					_components._goFntBestScoreLabel.GetComponent<AudioSource>().clip = _components._auxHighscore;
					_components._goFntBestScoreLabel.GetComponent<AudioSource>().Play();
				}

				_bPlayBest = false;
			}
			
			return;
		}

		if (timer < duration)
		{
			// Starts the looping counting sound once, if it is not already playing.
			if( !_components._goFntScore.GetComponent<AudioSource>().isPlaying && PlayerPrefs.GetInt("music") == 0)
			{
				_components._goFntScore.GetComponent<AudioSource>().loop = true;
				_components._goFntScore.GetComponent<AudioSource>().clip = _components._auxScoreCounting;
				_components._goFntScore.GetComponent<AudioSource>().Play();
			}

			timer += Time.deltaTime;
			
			float _fPercent = timer / duration;

			// For example, an earned score of 1000 with duration 2 and timer 0.5 shows 250.
			_iScore = (int) Mathf.Lerp(0f, _iTmpScore, _fPercent);

			// On overshoot, snaps to the exact earned score. Zeroing _iTmpScore makes the next
			// call take the finishing branch. The reward window is opened here when showReward is
			// true.
			if (timer > duration)
			{
				timer = duration;
				_iScore = _iTmpScore;
				_iTmpScore = 0;

				if(PlayerPrefs.GetInt("music") == 0)
				{
					StartCoroutine(FinishCountingAudio());
				}

				if(IsRewardShown())
					ShowReward();
			}

			setScoreText();

			return;
		}
	}

	/// <summary>
	/// Turning off looping lets the current pass of the counting clip finish. The finish clip then
	/// plays once on the same source.
	/// </summary>
	private IEnumerator FinishCountingAudio()
	{
		_components._goFntScore.GetComponent<AudioSource>().loop = false;

		yield return new WaitWhile(()=> _components._goFntScore.GetComponent<AudioSource>().isPlaying);

		_components._goFntScore.GetComponent<AudioSource>().clip = _components._auxScoreFinish;
		_components._goFntScore.GetComponent<AudioSource>().Play();
	}

	private void incScoreLocal(int _iValue)
	{
		_iScore += _iValue;
		setScoreText();
	}

	/// <summary>
	/// Only a win fills the stars; a loss updates just the number. Star1 fills up to the minimum,
	/// star3 from minimum to medium, and star2 from medium to maximum, each as a height fraction.
	/// With thresholds 1000, 2000 and 3000 and a score of 1500, star1 is full and revealed, star3
	/// is at 0.5, and star2 is empty.
	/// </summary>
	private void setScoreText()
	{
		string _sLabelValue = string.Empty;

		_sLabelValue += _iScore;

		_fntScore.text = _sLabelValue;

		if (_bWinLevel)
		{
			if (_iScore < _configLevel._iScoreMinimum)
			{
				_tk2dSprStar1Clipped.ClipRect = new Rect(0, 0, 1, (float) _iScore / _configLevel._iScoreMinimum);
			}
			else
			{
				// The _iStarsShown checks keep each reveal to one call, in sequence, even though
				// this runs every frame.
				if (_iStarsShown == 0)
				{
					showStar(_psStar1, _animationStar1, _audioStar1, _tk2dSprStar1Bg, _tk2dSprStar1Clipped);
					_iStarsShown = 1;
				}
					_tk2dSprStar1Clipped.ClipRect = new Rect(0, 0, 1, 1);
			}
			
			if (_iScore >= _configLevel._iScoreMinimum)
			{
				if (_iScore < _configLevel._iScoreMedium)
				{
					_tk2dSprStar3Clipped.ClipRect = new Rect(0, 0, 1, (float) (_iScore - _configLevel._iScoreMinimum) / (_configLevel._iScoreMedium - _configLevel._iScoreMinimum));
				}
				else
				{
					if (_iStarsShown == 1)
					{
						showStar(_psStar3, _animationStar3, _audioStar3, _tk2dSprStar3Bg, _tk2dSprStar3Clipped);
						_iStarsShown = 2;
					}
						_tk2dSprStar3Clipped.ClipRect = new Rect(0, 0, 1, 1);
				}
			}
			
			if (_iScore >= _configLevel._iScoreMedium)
			{
				if (_iScore < _configLevel._iScoreMaximum)
				{
					_tk2dSprStar2Clipped.ClipRect = new Rect(0, 0, 1, (float) (_iScore - _configLevel._iScoreMedium) / (_configLevel._iScoreMaximum - _configLevel._iScoreMedium));
				}
				else
				{
					if (_iStarsShown == 2)
					{
						showStar(_psStar2, _animationStar2, _audioStar2, _tk2dSprStar2Bg, _tk2dSprStar2Clipped);
						_iStarsShown = 3;
					}
						_tk2dSprStar2Clipped.ClipRect = new Rect(0, 0, 1, 1);
				}
			}
		}
		
		playAnimScoreInc();
		
	}

	private void playAnimScoreInc() { }

	public bool IsWinLevel()
	{
		return _bWinLevel;
	}

	/// <summary>
	/// Starts the delayed counting and resets the stars, so the stars start hidden each time.
	/// </summary>
	public override void ShowWithDealey(float _fDelay)
	{
		base.ShowWithDealey(_fDelay);
				
		StartCoroutine(WaitForDelay());

		setStarsSprites(_iLevelEarnedStars);
	}
	
	/// <summary>
	/// Does nothing when music is disabled; otherwise it replaces whatever the scene's single
	/// AudioSource is playing.
	/// </summary>
	public void PlayAudio(AudioClip _clip)
	{
		if (!_appController.IsEnableMusic())
		{
			return;
		}
		
		_audioSource.clip = _clip;
		_audioSource.Play();
	}

	public override void Show()
	{
		Activate();
		base.Show();
		ShowAllElements();

		StartCoroutine(WaitForDelay());
	}
	
	/// <summary>
	/// Clears _bSet before hiding the elements.
	/// </summary>
	public override void Hide()
	{
		_bSet = false;
		
		HideAllElements();
		base.Hide();
	}

	/// <summary>
	/// Runs each time the object becomes active. It restarts the count timer, stops the record
	/// label animation and restores its scale, and reactivates the main buttons. When
	/// firstLuckyWheel is 1, it hides all three buttons and starts showLuckyWheel.
	/// </summary>
	void OnEnable()
	{
		timer=0;
		duration = 2f;

		bWaitForLuckyWheel = false;

		_components._goFntBestScoreLabel.GetComponent<Animation>().Stop();
		_components._goFntBestScoreLabel.transform.localScale = Vector3.one;

		if(!_components._goBtnLevels.activeInHierarchy || !_components._goBtnNextOrRestart.activeInHierarchy)
		{
			_components._goBtnLevels.SetActive(true);
			_components._goBtnNextOrRestart.SetActive(true);
		}

		if(PlayerPrefs.GetInt("firstLuckyWheel",0)==1)
		{
			bWaitForLuckyWheel = true;

			_components._goBtnLevels.SetActive(false);
			_components._goBtnNextOrRestart.SetActive(false);
			_components._goBtnRestartOrHome.SetActive(false);


			_components._goSprLabel.GetComponent<Animation>().Stop();
			_components._goSprLabel.transform.localScale = new Vector3(1,1,1);

			StartCoroutine(showLuckyWheel());
		}

		_components._goKura.transform.localPosition = new Vector3(-5,-10,-4);
	}

	/// <summary>
	/// Plays "WheelKuraDown" on _goKura after the given delay.
	/// </summary>
	public IEnumerator KuriatkoHide(float delay)
	{
		yield return new WaitForSeconds(delay);

		_components._goKura.GetComponent<Animation>().Play("WheelKuraDown");
	}
	

	public bool GetWaitForLuckyWheel()
	{
		return bWaitForLuckyWheel;
	}
	
	public void ShowReward()
	{
		StartCoroutine(RewardDelay());
	}

	/// <summary>
	/// Fills the reward before showing the window. Setting maskShown true and maskTimer 0 starts
	/// Update's mask fade-in.
	/// </summary>
	IEnumerator RewardDelay()
	{
		yield return new WaitForSeconds(0.5f);

		SetReward();

		_components._goMask.SetActive(true);
		_components._goWinWindow.SetActive(true);
		_components._goWinWindow.GetComponent<Animation>().Play("resultRewardScaleUp");

		maskShown = true;
		maskTimer = 0;

		_components._goKura.GetComponent<Animation>().Play("WheelKuraUp");

		_components._goKura.GetComponent<Kuriatko>().Animation(3);
	}

	/// <summary>
	/// Acts only while showReward is true. Clearing it releases showLuckyWheel's wait, and the
	/// reset timer starts the fade-out, which deactivates the mask and window when it ends.
	/// </summary>
	public void HideReward()
	{
		if (IsRewardShown())
		{
			_components._goWinWindow.GetComponent<Animation>().Play("hideScaleDown");
			showReward = false;

			maskShown = false;
			maskTimer = 0;

			_components._goKura.GetComponent<Animation>().Play("WheelKuraDown");
		}
	}

	public bool IsRewardShown()
	{
		return showReward;
	}

	public void SetReward()
	{
		_txtRewardCount.text = "1x";

		// Random.Range with ints excludes the upper bound, so rnd is 1 to 100. That gives 40%
		// bonusMove, 40% bonusDestroy and 20% bonusRandom, so one PlayerPrefs booster counter
		// always goes up by one.
		int rnd = Random.Range(1,101);

		if(rnd <= 40)
		{
			PlayerPrefs.SetInt("bonusMove",PlayerPrefs.GetInt("bonusMove")+1);
			_txtRewardDesc.text = "<#c087d6>" +_appController.GetConfigTexts().getString(TextConfig._TEXT_EXTRA_MOVE) + "</color> " + _appController.GetConfigTexts().getString(TextConfig._TEXT_EXTRA_MOVE_DESC);
			_sprBooster.SetSprite("IMG_barbonus3");
		}
		else if(rnd <= 80)
		{
			PlayerPrefs.SetInt("bonusDestroy",PlayerPrefs.GetInt("bonusDestroy")+1);
			_txtRewardDesc.text = "<#c087d6>"+_appController.GetConfigTexts().getString(TextConfig._TEXT_DESTROY) + "</color> " + _appController.GetConfigTexts().getString(TextConfig._TEXT_DESTROY_DESC);
			_sprBooster.SetSprite("IMG_barbonus2");
		}
		else if(rnd <= 100)
		{
			PlayerPrefs.SetInt("bonusRandom",PlayerPrefs.GetInt("bonusRandom")+1);
			_txtRewardDesc.text = "<#c087d6>"+_appController.GetConfigTexts().getString(TextConfig._TEXT_BUG_INVASION) + "</color> " + _appController.GetConfigTexts().getString(TextConfig._TEXT_BUG_INVASION_DESC);
			_sprBooster.SetSprite("IMG_barbonus1");
		}
	}
}
