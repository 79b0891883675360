/*
 * Runs the main menu scene. Init fetches the menu's buttons, particles, audio and mask from the
 * serialized MenuComponents, initializes them and registers the animated ones with the Scene base
 * so they show and hide as a group. The music button's sprite is refreshed from the music
 * controller on enable and on every show. ShowQuit and HideQuit open and close the quit dialog by
 * setting maskShown and resetting a timer, and Update then fades the mask over half a second.
 * PlayMenuParticles starts the menu particles and their sounds, and StopAudio stops the sounds.
 */
using UnityEngine;
using System.Collections;
using TMPro;

public class SceneMenu : Scene
{
	public MenuComponents _components;
	
	// controlleri butona
	ButtonFuncion _scrBtnPlay;
	ButtonFuncion _scrBtnMusic;
	ButtonFuncion _scrBtnInstr;
	ButtonFuncion _scrBtnAbout;
	ButtonFuncion _scrBtnQuit;
	ButtonFuncion _scrBtnQuitYes;
	ButtonFuncion _scrBtnQuitNo;
	ButtonFuncion _scrBtnLuckyWheel;
	
	ParticleSystem _psLight;
	ParticleSystem _psLogo;
	AudioSource _asLogo;
	AudioSource _asLight;
	
	tk2dSprite _sprMask;
	
	UniversalAVComponents		_scrUnvLogo;
	
	bool bFairyAnim;
	bool maskShown;
	/// <summary>
	/// Working copy of the mask sprite's color. Update changes only its alpha and writes it back to
	/// the sprite.
	/// </summary>
	Color color;
	/// <summary>
	/// Starts equal to duration, so Update does no fading until ShowQuit or HideQuit resets it to
	/// 0.
	/// </summary>
	float timer = 0.5f;
	float duration = 0.5f;
	
    public SceneMenu()
    {
    }

    public override void Init(AppController _controller)
    {
        base.Init(_controller);

        // Components must be fetched before initscripts calls Init on them and registers them.
        initVars();
        initComponents();
        initscripts();

        _components._goQuitLabel.GetComponent<TextMeshPro>().font = _appController.SwapFontAsset(_components._goQuitLabel.GetComponent<TextMeshPro>().font);
        _components._goQuitLabel.GetComponent<TextMeshPro>().text = _appController.GetConfigTexts().getString(TextConfig._TEXT_REALLY_QUIT);
    }

    private void initVars()
    {
        SetReverseAnimation(false);
    }

    private void initComponents()
    {
        _scrBtnPlay			= _components._goBtnPlay.GetComponent<ButtonFuncion>();
        _scrBtnMusic		= _components._goBtnMusic.GetComponent<ButtonFuncion>();
        _scrBtnInstr		= _components._goBtnInstructions.GetComponent<ButtonFuncion>();
        _scrBtnAbout		= _components._goBtnAbout.GetComponent<ButtonFuncion>();
        _scrBtnQuit			= _components._goBtnQuit.GetComponent<ButtonFuncion>();
        _scrBtnQuitYes		= _components._goBtnQuitYes.GetComponent<ButtonFuncion>();
        _scrBtnQuitNo		= _components._goBtnQuitNo.GetComponent<ButtonFuncion>();
        _scrBtnLuckyWheel   = _components._goBtnLuckyWheel.GetComponent<ButtonFuncion>();
        _psLight			= _components._goLight.GetComponent<ParticleSystem>();
        _psLogo				= _components._goLogo.GetComponent<ParticleSystem>();
        _asLight			= _components._goLight.GetComponent<AudioSource>();
        _asLogo				= _components._goLogo.GetComponent<AudioSource>();		
        _sprMask			= _components._goQuitMask.GetComponent<tk2dSprite>();
        color				= _sprMask.color;
        
        // The lucky wheel button, its label and its particle object are shown only when the stored
        // value is exactly 2. An unset key reads as 0 and hides them.
        if (PlayerPrefs.GetInt("firstLuckyWheel", 0) != 2)
        {
            _components._goBtnLuckyWheel.SetActive(false);
            _components._goBtnLuckyWheelLabel.SetActive(false);
            _components._goBtnLuckyWheelPS.SetActive(false);
        }
        else
        {
            _components._goBtnLuckyWheel.SetActive(true);
            _components._goBtnLuckyWheelLabel.SetActive(true);
            _components._goBtnLuckyWheelPS.SetActive(true);
        }

        _scrUnvLogo        = _components._goUnvLogo.GetComponent<UniversalAVComponents>();	
    }

    private void initscripts()
    {
        _scrBtnPlay.Init();
        _scrBtnMusic.Init();
        _scrBtnInstr.Init();
        _scrBtnAbout.Init();
        _scrBtnQuit.Init();
        _scrBtnQuitYes.Init();
        _scrBtnQuitNo.Init();
        _scrUnvLogo.Init();
        _scrBtnLuckyWheel.Init();
        
        _scrBtnMusic.ChangeButtonMusicSprite(_appController.GetMusicController().IsEnableMusic());

        // Only these elements join the scene's animated group. The quit window and its Yes and No
        // buttons are driven by ShowQuit, HideQuit and Update instead.
        RegisterAnimationElement(_scrBtnPlay);
        RegisterAnimationElement(_scrBtnMusic);
        RegisterAnimationElement(_scrBtnInstr);
        RegisterAnimationElement(_scrBtnAbout);
        RegisterAnimationElement(_scrBtnQuit);
        RegisterAnimationElement(_scrUnvLogo);
        RegisterAnimationElement(_scrBtnLuckyWheel);
        AutoSetShowElementsDelay();
        AutoSetHideElementsDelay(IsReverse());
    }

    private void reloadSoundButtonGraphics()
    {
        _scrBtnMusic.ChangeButtonMusicSprite(_appController.GetMusicController().IsEnableMusic());
    }

    public override void ShowWithDealey(float _fDelay)
    {
        reloadSoundButtonGraphics();
        base.ShowWithDealey(_fDelay);
    }

    public override void Show()
    {
        reloadSoundButtonGraphics();
        // Unlike ShowWithDealey, this path activates the scene itself before showing its elements.
        base.Activate();
        base.Show();
        ShowAllElements();
    }

    public override void Hide()
    {
        HideAllElements();
        base.Hide();
    }
	
	public GameObject GetPlayButton()
	{
		return _components._goBtnPlay;
	}
	
	public void PlayMenuParticles()
	{
		_psLight.Play();
		_psLogo.Play();
		// Sounds play only when the stored music value is 0, which is also what an unset key
		// returns, and only while the logo is active. The logo sound starts 2.5 seconds after the
		// light sound.
		if(PlayerPrefs.GetInt("music")==0 && _components._goLogo.activeInHierarchy)
		{
			_asLight.Play();
			StartCoroutine( PlaySound(2.5f,_asLogo));
		}
	}
	
	IEnumerator PlaySound(float delay,AudioSource audio)
	{
		yield return new WaitForSeconds(delay);
		audio.Play();
	}
	
	IEnumerator ShowFairy()
	{
		yield return new WaitForSeconds(GetShowTime()+1.0f);
		bFairyAnim=false;
	}

	void OnDisable()
	{
		bFairyAnim=false;	
	}
	
	public void StopAudio()
	{
		_asLight.Stop();
		_asLogo.Stop();
	}
	
	void Update()
	{
	    if (_components._goQuitWindow.activeInHierarchy && _components._goQuitMask.activeInHierarchy)
	    {
	        // Example: with duration 0.5, after 0.25 seconds progress is 0.5, so alpha is 0.3
	        // whether showing or hiding. Clamping the timer makes the last frame land exactly on
	        // 0.6 or 0.
	        if (timer < duration)
	        {
				timer += Time.deltaTime;
				if(timer > duration)
				{
					timer = duration;
				}
				
				float progress = (timer) / duration;
				if (maskShown)
				{
					color.a = Mathf.Lerp(0, 0.6f, progress);
					_sprMask.color = color;
				}
				else
				{
					color.a = Mathf.Lerp(0.6f, 0, progress);
					_sprMask.color = color ;
					// Exact equality holds because the timer was clamped to duration above. The
					// dialog objects are switched off only once the fade-out ends, which also
					// stops Update from acting on them.
					if (timer == duration)
					{
						_components._goQuitMask.SetActive(false);
                        _components._goQuitWindow.SetActive(false);
					}
				}
			}
		}
	}
	
	public void ShowQuit()
	{
		_components._goQuitMask.SetActive(true);
		_components._goQuitWindow.SetActive(true);
        _components._goQuitWindow.GetComponent<Animation>().Play("quitMoveUp");
		maskShown = true;
		timer = 0;
	}
	
	public void HideQuit()
	{
        _components._goQuitWindow.GetComponent<Animation>().Play("quitMoveDown");
		// maskShown turns false at once, so IsQuitShown reports the dialog as closed while it is
		// still fading out.
		maskShown= false;
		timer = 0;
	}
	
	public bool IsQuitShown()
	{
		return maskShown;
	}

	private void OnEnable()
	{
		// Keeps the music button in step with the music setting whenever the menu object is
		// enabled again.
		reloadSoundButtonGraphics();
	}
	
}
