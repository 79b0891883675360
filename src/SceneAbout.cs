/*
 * Builds a scene with a back button and a logo. Init reads both scripts from the GameObjects held
 * in _components, initialises them, registers them as animation elements and sets their show and
 * hide delays. Init must run before Show or Hide, because the script fields stay unset until then.
 */
using UnityEngine;
using UnityEngine.UI;

public class SceneAbout : Scene {
    public AboutComponents _components;

    ButtonFuncion _scrBtnBack;
    UniversalAVComponents _scrUnvLogo;

    public SceneAbout() {
    }

    public override void Init(AppController _controller) {
        base.Init(_controller);
        this.initVars();
        this.initComponents();
        this.initscripts();
    }

    private void initVars() {
        SetReverseAnimation(false);
    }

    private void initComponents() {
        _scrBtnBack = _components._goBtnBack.GetComponent<ButtonFuncion>();
        _scrUnvLogo = _components._goUnvLogo.GetComponent<UniversalAVComponents>();
    }

    private void initscripts() {

        _scrBtnBack.Init();
        _scrUnvLogo.Init();

        RegisterAnimationElement(_scrUnvLogo);
        RegisterAnimationElement(_scrBtnBack);

        AutoSetShowElementsDelay();
        AutoSetHideElementsDelay(IsReverse());
    }

    public override void Show() {
        base.Activate();
        base.Show();

        ShowAllElements();
    }

    public override void Hide() {

        // Elements start hiding before the base hide runs, which is the reverse of the order in
        // Show.
        HideAllElements();
        base.Hide();
    }
}
