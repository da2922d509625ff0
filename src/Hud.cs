/*
 * Drives the in-game heads-up display. Init picks one of three bar layouts and a score label for
 * the game type, sets face sprites from the saved skin (and from the opponent's skin in
 * multiplayer), and chooses between the pause and quit buttons. Game code then feeds progress and
 * score through RefreshBar and RefreshScore. A perfect bar refresh starts a short shader sweep
 * that Update advances each frame. Init must run before RefreshScore.
 */
using UnityEngine;

public class Hud : MonoBehaviour
{
    public GameObject BarPvp;
    public GameObject BarEndless;
    public GameObject BarMultiplayer;
    public MenuPause Pause;
    public GameObject BtnPause;
    public GameObject BtnQuit;
    public UI2DSprite SPBar;
    public UILabel TxtScoreEndless;
    public UILabel TxtScoreMulti;
    /// <summary>
    /// Points at one of the two public score labels. It stays null until Init runs, so calling
    /// RefreshScore before Init throws.
    /// </summary>
    private UILabel txtScore;
    public UI2DSprite SprFacePvP;
    public UI2DSprite SprFaceEndless;
    public UI2DSprite SprFaceMultiMe;
    public UI2DSprite SprFaceMultiOpponent;
    public BarBlink Bar;
    public Material mat;

    private bool flashing;
    private float flashValue;
    /// <summary>
    /// Sets both the start and the end of the flash sweep: the bar parameter runs from 0.8 down
    /// past -0.8, then rests at 0.8 when idle.
    /// </summary>
    private float offsetX = 0.8f;

    void Start()
    {
        Bar.Parametr = offsetX;
    }

    public void Init(GameLogic.GAME_TYPE type)
    {
        gameObject.SetActive(true);
        transform.localPosition = Vector3.zero;
        // Endless and machine games both use the PvP bar layout with the endless score label.
        if (type == GameLogic.GAME_TYPE.G_ENDLESS || type == GameLogic.GAME_TYPE.G_MACHINE)
        {
            txtScore = TxtScoreEndless;
            BarPvp.SetActive(true);
			BarEndless.SetActive (false);
			BarMultiplayer.SetActive (false);
            SprFacePvP.sprite2D = MonoBehaviourSingleton<SpriteKeeper>.Instance.SprFaces[PersistenceData.Instance.SaveData.SkinIndex];
            SprFacePvP.MakePixelPerfect();
        }
        else if (type == GameLogic.GAME_TYPE.G_MULTI)
        {
            txtScore = TxtScoreMulti;
            BarPvp.SetActive(false);
			BarEndless.SetActive (false);
			BarMultiplayer.SetActive (true);
            SprFaceMultiMe.sprite2D = MonoBehaviourSingleton<SpriteKeeper>.Instance.SprFaces[PersistenceData.Instance.SaveData.SkinIndex];
            SprFaceMultiMe.MakePixelPerfect();
            SprFaceMultiOpponent.sprite2D = MonoBehaviourSingleton<SpriteKeeper>.Instance.SprFaces[MonoBehaviourSingleton<ServerMultiLogic>.Instance.OpponentSkin];
            SprFaceMultiOpponent.MakePixelPerfect();
        }
        else
        {
            txtScore = TxtScoreEndless;
            BarPvp.SetActive(false);
            BarEndless.SetActive(true);
			BarMultiplayer.SetActive (false);
            SprFaceEndless.sprite2D = MonoBehaviourSingleton<SpriteKeeper>.Instance.SprFaces[PersistenceData.Instance.SaveData.SkinIndex];
            SprFaceEndless.MakePixelPerfect();
        }

        Pause.Close();

        // Any tutorial state other than T_INVALID hides the PvP and endless bars and both buttons.
        // This overrides the layout chosen above.
        if (MonoBehaviourSingleton<MindBeh>.Instance.TutState != MindBeh.TUT_STATE.T_INVALID)
        {
            BarPvp.SetActive(false);
            BarEndless.SetActive(false);
            BtnPause.SetActive(false);
            BtnQuit.SetActive(false);
        }
        else
        {
            BtnQuit.SetActive(false);
            BtnPause.SetActive(true);

            // Multiplayer shows the quit button instead of the pause button.
            if (type == GameLogic.GAME_TYPE.G_MULTI)
            {
                BtnQuit.SetActive(true);
                BtnPause.SetActive(false);
            }
        }
    }

    public void ShowPvpHudTutorial()
    {
        BarPvp.SetActive(true);
    }

    public void RefreshBar(float scaleX, bool perfect)
    {
        SPBar.fillAmount = scaleX;
        // A zero fill never flashes, even when the refresh is perfect.
        if (scaleX > 0 && perfect)
            startFlash();
    }

    public void RefreshScore(int score, bool perfect)
    {
        txtScore.text = score.ToString();
        if (perfect)
            txtScore.color = Color.yellow;
        else
            txtScore.color = Color.white;
    }

    public void Show(bool show)
    {
        gameObject.SetActive(show);
    }

    public void ClickPause()
    {
        MonoBehaviourSingleton<SndManager>.Instance.PlayTap();
        Pause.Show();
    }

    public void ClickQuit()
    {
        MonoBehaviourSingleton<SndManager>.Instance.PlayTap();
        MonoBehaviourSingleton<ServerMultiLogic>.Instance.ForceQuitMatch();
    }

    private void startFlash()
    {
        flashing = true;
        flashValue = offsetX;
    }

    void Update()
    {
        if (flashing)
        {
            // At 3 units per second the sweep covers 1.6 units in about 0.53 s, then resets and
            // stops. A new perfect refresh during a sweep restarts it at 0.8.
            flashValue -= Time.deltaTime * 3;
            Bar.Parametr = flashValue;
            if (flashValue < -offsetX)
            {
                flashValue = offsetX;
                flashing = false;
            }
        }
    }

    private void OnApplicationPause(bool pause)
    {
        // Opens the pause menu when the app returns to the foreground during play, except in
        // tutorials and multiplayer.
        if (!pause && MonoBehaviourSingleton<MindBeh>.Instance.TutState == MindBeh.TUT_STATE.T_INVALID && MonoBehaviourSingleton<MindBeh>.Instance.IsPlaying() && MonoBehaviourSingleton<MindBeh>.Instance.gameLogic.Type != GameLogic.GAME_TYPE.G_MULTI)
            Pause.Show();
    }
}
