/*
 * Routes tk2dUIItem button events to the scene, music and app controllers, reached through the
 * AppController passed to Init, which must run before any handler. Most handlers first call
 * IsEnableInput and return when it is true, so they act only while it reports false. IsEnableInput
 * normally reports the flag stored by SetEnableInput, but reports true on the game-over scene
 * while the first lucky wheel is pending. Selecting or advancing a level writes the level id and
 * resource path into TmpData. The lucky-wheel entry reads the same PlayerPrefs keys as
 * AppController.Update.
 */
using UnityEngine;


public class ButtonsController : MonoBehaviour
{
    private AppController appController;

    /// <summary>
    /// Stored by SetEnableInput, for example false from AppController.PauseInput; IsEnableInput
    /// returns it except in the game-over lucky-wheel case.
    /// </summary>
    private bool enableInput;

    public void Init(AppController appController)
    {
        SetAppController(appController);
    }

    public void SetAppController(AppController appController)
    {
        this.appController = appController;
    }

    public void SetEnableInput(bool enable)
    {
        enableInput = enable;
    }

    public bool IsEnableInput()
    {
        // if we are in win screen and have unlocked lucky wheel,
        // enable btn press in case he doesnt want to go back
        if (appController.GetSceneController().GetActualScene() == eScenes._eSceneGameOver
            && PlayerPrefs.GetInt("firstLuckyWheel", 0) == 1
            && appController.GetSceneController().GetGameOverScene().GetWaitForLuckyWheel())
            return true;
        else
            return enableInput;
    }

    /// <summary>
    /// Looks up the Button script on the item and forwards the press with the sound setting from
    /// AppController; ButtonReleased and ButtonClicked do the same for their events.
    /// </summary>
    public void ButtonPressed(tk2dUIItem item)
    {
        if (IsEnableInput()) return;

        Button btn = item.gameObject.GetComponent<Button>();
        if (btn == null)
            Util.WriteLog(GetType().ToString(), "#ButtonPressed", "Missing button script");

        btn.Pressed(appController.IsEnableSounds());
    }

    public void ButtonReleased(tk2dUIItem item)
    {
        if (IsEnableInput()) return;

        Button btn = item.gameObject.GetComponent<Button>();
        if (btn == null)
            Util.WriteLog(GetType().ToString(), "#ButtonPressed", "Missing button script");

        btn.Released(appController.IsEnableSounds());
    }

    public void ButtonClicked(tk2dUIItem item)
    {
        if (IsEnableInput()) return;

        Button btn = item.gameObject.GetComponent<Button>();
        if (btn == null)
            Util.WriteLog(GetType().ToString(), "#ButtonPressed", "Missing button script");

        btn.Clicked(appController.IsEnableSounds());
    }

    /// <summary>
    /// Called every frame from AppController.Update; Unity reports the Android back key as
    /// KeyCode.Escape, and pressing it returns to the previous scene.
    /// </summary>
    public void HardwareBackButton()
    {
        if (IsEnableInput()) return;

        if (Input.GetKeyDown(KeyCode.Escape))
        {
            appController.GetSceneController().CallPrewiousScene();
        }
    }

    /// <summary>
    /// Same scene step as the back key without reading input; AppController.OnApplicationPause
    /// calls it.
    /// </summary>
    public void BackButton()
    {
        if (IsEnableInput()) return;

        appController.GetSceneController().CallPrewiousScene();
    }

    public void ButtonPlayMenu(tk2dUIItem item)
    {
        if (IsEnableInput()) return;

        appController.GetSceneController().SetSceneSelectLevels();
    }

    public void ButtonAboutMenu(tk2dUIItem item)
    {
        if (IsEnableInput()) return;

        appController.GetSceneController().SetSceneAbout();
    }

    public void ButtonInstMenu(tk2dUIItem item)
    {
        if (IsEnableInput()) return;

        appController.GetSceneController().SetSceneInstruction();
    }

    /// <summary>
    /// Hides the children of the menu play button that carry a SvetluskaAnim component; foreach
    /// over a Transform visits only direct children, not deeper descendants.
    /// </summary>
    private void deactivateFireflies()
    {
        foreach (Transform child in appController.GetSceneController().GetMenuScene().GetPlayButton().transform)
        {
            if (child.GetComponent<SvetluskaAnim>())
                child.gameObject.SetActive(false);
        }
    }

    #region Button music & sound

    public void ButtonSwitchMusic(tk2dUIItem item)
    {
        if (IsEnableInput()) return;

        // The value returned by SwitchMusic is handed to the item's ButtonFuncion so it can show
        // the matching sprite.
        item.GetComponent<ButtonFuncion>().ChangeButtonMusicSprite(appController.GetMusicController().SwitchMusic());
    }

    #endregion

    #region Button select level & play

    public void ButtonSelectLevel(tk2dUIItem item)
    {
        if (IsEnableInput()) return;
        // Locked level buttons are ignored before any state changes.
        if (!item.GetComponent<ButtonLevel>().IsUnlocked()) return;

        // set level
        TmpData._iLevelId = item.GetComponent<ButtonLevel>().GetLevelNum();

        // Resource path built from the level number, for example level 7 gives Stage_00/levels7;
        // it stays in TmpData so ButtonPlaySelectedLevel and ButtonNextOrRestart can reuse it.
        TmpData._sLevelPath = "Stage_00/levels" + TmpData._iLevelId;
        appController.GetMusicController().PlayGame();
        appController.GetSceneController().SetSceneGame(TmpData._sLevelPath, false);
    }

    /// <summary>
    /// Replays whatever path TmpData holds, so a level must have been selected earlier in the
    /// session.
    /// </summary>
    public void ButtonPlaySelectedLevel(tk2dUIItem item)
    {
        if (IsEnableInput()) return;

        appController.GetMusicController().PlayGame();
        appController.GetSceneController().SetSceneGame(TmpData._sLevelPath, false);
    }

    #endregion

    #region Levels Tarets

    public void ButtonHideLevelGoals()
    {
        if (IsEnableInput()) return;

        appController.GetSceneController().HideSceneLevelGoals();
    }

    #endregion

    #region Game Menu Pause
    //RESTART BUTTON
    public void ButtonPauseRestart()
    {
        if (IsEnableInput()) return;

        // Both pause buttons record the pending action before showing one shared confirmation
        // window; ButtonPauseConfirmYes reads it back through IsRestart.
        appController.GetSceneController().GetGamePauseScene().SetRestart(true);
        appController.GetSceneController().GetGamePauseScene().ShowConfirmationWindow();
    }

    //SELECT LEVELS
    public void ButtonPauseSelectLevel()
    {
        if (IsEnableInput()) return;

        appController.GetSceneController().GetGamePauseScene().SetRestart(false);
        appController.GetSceneController().GetGamePauseScene().ShowConfirmationWindow();
    }

    public void ButtonPauseConfirmYes()
    {
        if (IsEnableInput()) return;

        // A restart reactivates the game scene object before restarting; leaving frees the game
        // first, then switches to menu music and goes home.
        if (appController.GetSceneController().GetGamePauseScene().IsRestart())
        {
            appController.GetSceneController()._scenes._goSceneGame.SetActive(true);
            appController.GetSceneController().SetSceneGameRestart(true);
        }
        else
        {
            appController.GetSceneController().FreeGame();
            appController.GetMusicController().PlayMenu();
            appController.GetSceneController().SetSceneHomeFromGame();
        }
    }

    public void ButtonPauseConfirmNo()
    {
        if (IsEnableInput()) return;

        appController.GetSceneController().GetGamePauseScene().HideConfirmationWindow();
    }

    public void ButtonsInstPause()
    {
        if (IsEnableInput()) return;

        appController.GetSceneController().SetSceneInstruction();
    }

    #endregion

    #region Scene Game Over

    /// <summary>
    /// On a win with more levels left, frees the current game, advances TmpData._iLevelId and loads
    /// the next path with true. A win on the last level (id equal to _iTotalLevels) or a loss
    /// restarts the current level instead. Example: a win on level 5 of 20 moves to 6 and loads
    /// Stage_00/levels6.
    /// </summary>
    public void ButtonNextOrRestart()
    {
        if (IsEnableInput()) return;

        appController.GetMusicController().PlayGame();

        if (appController.GetSceneController().IsLevelWin())
        {
            if (TmpData._iLevelId < TmpData._iTotalLevels)
            {
                appController.GetSceneController().FreeGame();

                // set level
                TmpData._iLevelId++;

                TmpData._sLevelPath = "Stage_00/levels" + TmpData._iLevelId;
                appController.GetMusicController().PlayGame();
                appController.GetSceneController().SetSceneGame(TmpData._sLevelPath, true);
            }
            else
            {
                appController.GetSceneController().SetSceneGameRestart(false);
            }
        }
        else
        {
            appController.GetSceneController().SetSceneGameRestart(false);
        }
    }

    /// <summary>
    /// Mapped the other way from ButtonNextOrRestart: a win restarts the level with game music,
    /// while a loss frees the game and returns home with menu music.
    /// </summary>
    public void ButtonHomeOrRestart()
    {
        if (IsEnableInput()) return;

        if (appController.GetSceneController().IsLevelWin())
        {
            appController.GetMusicController().PlayGame();
            appController.GetSceneController().SetSceneGameRestart(false);
        }
        else
        {
            appController.GetMusicController().PlayMenu();
            appController.GetSceneController().FreeGame();
            appController.GetSceneController().SetSceneHomeFromGame();
        }
    }
    #endregion

    #region Scene Menu

    public void ButtonQuitGame()
    {
        if (IsEnableInput()) return;

        appController.QuitApplication();
    }

    public void ButtonShowQuit()
    {
        if (IsEnableInput()) return;

        appController.GetSceneController().GetMenuScene().ShowQuit();
    }

    public void ButtonHideQuit()
    {
        if (IsEnableInput()) return;

        appController.GetSceneController().GetMenuScene().HideQuit();
    }
    #endregion

    #region Game Over Scene

    /// <summary>
    /// Apart from BtnLuckyWheel, the handlers from here to the end do not call IsEnableInput, so
    /// they act whatever the input flag says.
    /// </summary>
    public void ButtonHideReward()
    {
        appController.GetSceneController().GetGameOverScene().HideReward();
    }

    #endregion

    #region Lucky Wheel
    public void ButtonSpinWheel()
    {
        appController.GetSceneController().GetLuckyWheelScene().SpinWheel();
    }
    #endregion

    #region Button move level set
    public void ButtonPreviousLevelSet()
    {
        appController.GetSceneController().GetSelectLevelScene().PreviousLevelSet();
    }

    public void ButtonNextLevelSet()
    {
        appController.GetSceneController().GetSelectLevelScene().NextLevelSet();
    }

    public void ButtonMoveToLevelSet(tk2dUIItem item)
    {
        appController.GetSceneController().GetSelectLevelScene().MoveToLevelSet(item);
    }
    #endregion

    /// <summary>
    /// Bonus buttons forward straight to the game scene script held by ScenesController.
    /// </summary>
    public void BtnBonusMove()
    {
        appController.GetSceneController()._scrSceneGame.BtnBonusMove();
    }

    public void BtnBonusDestroy()
    {
        appController.GetSceneController()._scrSceneGame.BtnBonusDestroy();
    }

    public void BtnBonusRandom()
    {
        appController.GetSceneController()._scrSceneGame.BtnBonusRandom();
    }

    public void BtnLuckyWheel()
    {
        if (IsEnableInput()) return;

        // Opens the wheel only in the unlocked state that Update sets once DailyTimer has passed:
        // luckyWheel 1 with firstLuckyWheel 2.
        if (PlayerPrefs.GetInt("luckyWheel", 0) == 1 && PlayerPrefs.GetInt("firstLuckyWheel", 0) == 2)
            appController.GetSceneController().SetSceneLuckyWheel();
    }

    /// <summary>
    /// Plays a random animation on the pressed item's Kuriatko; KuriatkoPressed plays Animation(0)
    /// instead.
    /// </summary>
    public void KuriatkoPressedRandom(tk2dUIItem item)
    {
        item.gameObject.GetComponent<Kuriatko>().AnimationRandom();
    }

    public void KuriatkoPressed(tk2dUIItem item)
    {
        item.gameObject.GetComponent<Kuriatko>().Animation(0);
    }
}
