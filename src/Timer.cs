/*
 * Drives the strike timing bar. Init places a target rectangle at a given z, fades the bar in and
 * sends a line down from z = 4 so it reaches the rectangle after a given time. Update fades the
 * sprites and moves the line; if the line passes the rectangle with no input, the attempt ends
 * without scoring. InputDevice stops the line and scores it by which fifth of the window it lies
 * in, reporting the result to MindBeh. AfterStrike then fades the bar out and deactivates it.
 */
using UnityEngine;

public class Timer : MonoBehaviour
{
    public GameLogic Logic;
    public Player PlayerDown;
    public GameObject TxtPerfect;
    private TextMesh txtPerfectMesh;

    public Transform TransRect;
    public Transform TransLine;
    /// <summary>
    /// True while the line travels. It is cleared when the line reaches the rectangle, by StopMove,
    /// and by InputDevice unless a strike is already registered.
    /// </summary>
    private bool move = false;
    private float lineSpeed = 0f;
    /// <summary>
    /// Set in rain mode. colorAlpha then leaves sprites 0 and 1 alone, and a finished fade-out
    /// keeps the object active.
    /// </summary>
    private bool invertAlpha;
    private float alpha = 0f;
    private float toAlpha = 0;

    private bool updateAlpha = false;

    public SpriteRenderer[] sprites;
    public Animator AnimBlur;

    /// <summary>
    /// Alpha units per second, so 10 gives a full fade in 0.1 s.
    /// </summary>
    private float fadeSpeed = 10;
    private float heightStart = 1;
    /// <summary>
    /// Depth in z of the scoring window above the rectangle's z, equal to heightStart times the
    /// rectangle scale.
    /// </summary>
    private float height;
    /// <summary>
    /// False from Init until the first input or until the line passes the rectangle; after that
    /// InputDevice cannot score again.
    /// </summary>
    private bool inputFirst;

	/// <summary>
	/// The five equal bands of the scoring window, each stored as (start z, end z), going up from
	/// the rectangle's z.
	/// </summary>
	private Vector2 zoneY1 = Vector2.zero;
    private Vector2 zoneO1 = Vector2.zero;
    private Vector2 zoneR = Vector2.zero;
    private Vector2 zoneO2 = Vector2.zero;
    private Vector2 zoneY2 = Vector2.zero;

    //-------------------------------------------//

    void Start()
    {
        this.colorAlpha(0f);
    }

    void Update()
    {
        if (updateAlpha)
        {
            // toAlpha of 0 fades out, any other value fades in, at fadeSpeed units of alpha per
            // second.
            if (this.toAlpha == 0f)
            {
                this.alpha -= Time.deltaTime * this.fadeSpeed;
                if (this.alpha <= 0f)
                {
                    this.alpha = 0f;
                    this.updateAlpha = false;
                    if (!this.invertAlpha)
                        this.gameObject.SetActive(false);
                }
            }
            else
            {
                this.alpha += Time.deltaTime * this.fadeSpeed;
                if (this.alpha >= 1f)
                {
                    this.alpha = 1f;
                    this.updateAlpha = false;
                }
            }
            this.colorAlpha(this.alpha);
        }

        if (this.move)
        {
            Vector3 p = this.TransLine.position;
            // Time.deltaTime is scaled, so the timeScale 0 set below freezes the line in place.
            p.z -= Time.deltaTime * this.lineSpeed;
            this.TransLine.position = p;

            if (MonoBehaviourSingleton<MindBeh>.Instance.TutState == MindBeh.TUT_STATE.T_LINE_STOP)
            {
                // In the line-stop tutorial step, the game pauses once the line is within 1.6 of
                // the rectangle's z.
                if (this.TransRect.position.z - 1.6f <= p.z && p.z <= this.TransRect.position.z + 1.6f)
                {
                    Time.timeScale = 0f;
                    MonoBehaviourSingleton<MindBeh>.Instance.NextTutorialState();
                }
            }

            if (this.Logic.PlaySelf)
            {
                // Self-play taps automatically once the line is within 0.9 of the rectangle's z,
                // on either side.
                if (this.TransRect.position.z - 0.9f <= p.z && p.z <= this.TransRect.position.z + 0.9f)
                {
                    this.InputDevice();
                }
            }

            // Reaching the rectangle's z with no input ends the attempt: inputFirst blocks later
            // scoring and no strike is flagged.
            if (p.z <= this.TransRect.position.z)
            {
                this.move = false;
                this.PlayerDown.InputStrike = false;
                this.inputFirst = true;
            }
        }
    }

    //---------------------------------------------------------//

    public void Prepare(int tourId, float scale, bool isMachineMode)
    {
        this.colorAlpha(0f);
        this.TxtPerfect.SetActive(false);
        this.gameObject.SetActive(false);

        // Caches the TextMesh only on the first call.
        if (this.txtPerfectMesh == null)
        {
            this.txtPerfectMesh = this.TxtPerfect.GetComponent<TextMesh>();
        }
    }

    public void Init(float zPos, float tTIntersect, bool isLobSmash, float scaleRect, bool activeRect)
    {
        this.TransRect.gameObject.SetActive(activeRect);
        this.TransLine.gameObject.SetActive(true);
        
        this.transform.position = Vector3.zero;
        this.gameObject.SetActive(true);

        this.inputFirst = false;

        // Lob or smash strikes get a rectangle scale of at least 1.4, e.g. 1.2 becomes 1.4 while
        // 2.0 is kept.
        if (isLobSmash && scaleRect < 1.4f)
        {
            scaleRect = 1.4f;
        }
        
        this.updateRectSize(scaleRect);
        Vector3 p = this.TransRect.position;
        p.z = zPos;
        this.TransRect.position = p;

        // Default is a 0.1 s fade-in from transparent; the rain branch replaces it.
        this.alpha = 0f;
        this.toAlpha = 1f;
        this.fadeSpeed = 10f;
        this.invertAlpha = false;
        this.AnimBlur.gameObject.SetActive(false);

        // In rain the bar starts opaque and fades out during the approach while the blur animation
        // plays at the rectangle. invertAlpha keeps sprites 0 and 1 out of the fade, with sprite 0
        // forced opaque.
        if (MonoBehaviourSingleton<WeatherManager>.Instance.Type == WeatherManager.TYPE.RAIN)
        {
            // For example, tTIntersect 1.0 gives fadeSpeed (1.0 + 0.5) * 1.1 = 1.65, a full fade in
            // about 0.6 s.
            this.fadeSpeed = (tTIntersect + 0.5f) * 1.1f;
            this.alpha = 1f;
            this.toAlpha = 0f;
            this.invertAlpha = true;
            this.AnimBlur.gameObject.SetActive(true);
            this.AnimBlur.Play(0, 0);
            this.AnimBlur.transform.position = p;
            this.colorAlphaForceLine(1f);
        }

        this.updateAlpha = true;
        this.colorAlpha(this.alpha);

        this.move = true;

        Vector3 pL = this.TransLine.position;
        // Expects zPos below 4 and tTIntersect above 0; otherwise the speed below is negative or
        // infinite.
        pL.z = 4f;
        this.TransLine.position = pL;

        // The line starts at z = 4 and reaches the rectangle at zPos after tTIntersect seconds;
        // e.g. zPos 1, tTIntersect 1.5 gives lineSpeed 2.
        this.lineSpeed = (pL.z - zPos) / tTIntersect;
        this.TxtPerfect.SetActive(false);
    }

    public void AfterStrike()
    {
        // Reads as "already fading out, or already transparent". In either case the bar is hidden
        // at once instead of starting another fade.
        if (this.toAlpha == 0f && this.updateAlpha || this.alpha == 0f)
        {
            this.gameObject.SetActive(false);
            return;
        }
        // Otherwise a 0.1 s fade-out from opaque runs; with invertAlpha false, Update deactivates
        // the object when it ends.
        this.alpha = 1f;
        this.toAlpha = 0f;
        this.updateAlpha = true;
        this.invertAlpha = false;
        this.fadeSpeed = 10f;
    }

    private void colorAlpha(float alpha)
    {
        for (int i = 0; i != this.sprites.Length; ++i)
        {
            if (this.invertAlpha && (i == 0 || i == 1))
            {
                continue;
            }
            Color c = this.sprites[i].color;
            c.a = alpha;
            this.sprites[i].color = c;
        }
    }

    public void colorAlphaForceLine(float alpha)
    {
        Color c = this.sprites[0].color;
        c.a = alpha;
        this.sprites[0].color = c;
    }

    //-------------------------------------------//

    public void InputDevice()
    {
        // A strike is already registered for this attempt, so further taps change nothing.
        if (this.inputFirst && this.PlayerDown.InputStrike)
        {
            return;
        }

        // The attempt already ended without a strike. Only make sure the line is stopped and no
        // strike is flagged.
        if (this.inputFirst)
        {
            this.move = false;
            this.PlayerDown.InputStrike = false;
            return;
        }

        this.move = false;
        this.inputFirst = true;

        // The line moves toward lower z, so this holds once it is within height above the
        // rectangle's z. Earlier taps go to the else branch as wrong input.
        if (this.TransRect.position.z + this.height >= this.TransLine.position.z)
        {
            this.PlayerDown.InputStrike = true;
            float lineZ = this.TransLine.position.z;

            float boxSizeY = this.height / 5f;
            this.zoneY1 = new Vector2(this.TransRect.position.z, this.TransRect.position.z + boxSizeY);
            this.zoneO1 = new Vector2(this.zoneY1.y, this.zoneY1.y + boxSizeY);
            this.zoneR = new Vector2(this.zoneO1.y, this.zoneO1.y + boxSizeY);
            this.zoneO2 = new Vector2(this.zoneR.y, this.zoneR.y + boxSizeY);
            this.zoneY2 = new Vector2(this.zoneO2.y, this.zoneO2.y + boxSizeY);

            // Score statisctic
            float score = 0f;
            if (this.zoneY1.x <= lineZ && lineZ <= this.zoneY1.y)
            {
                score = 40;
            }
            else if (this.zoneO1.x <= lineZ && lineZ <= this.zoneO1.y)
            {
                score = 75;
            }
            else if (this.zoneR.x <= lineZ && lineZ <= this.zoneR.y)
            {
                score = 100;
            }
            else if (this.zoneO2.x <= lineZ && lineZ <= this.zoneO2.y)
            {
                score = 75;
            }
            else if (this.zoneY2.x <= lineZ && lineZ <= this.zoneY2.y)
            {
                score = 40;
            }

            if (MenuDebug.PLAYSELF && MenuDebug.PLAYSELF_LOWSCORE)
            {
                score = 1f;
            }

            // The perfect text, voice and perfect counters are handled only outside machine mode.
            if (score == 100 && !MonoBehaviourSingleton<MindBeh>.Instance.IsMachineMode())
            {
                this.PlayerDown.WasPerfect = true;

                // Character size of the perfect text: 0.33 by default, smaller for some languages.
                // Spanish uses 0.2 in multiplayer and 0.24 otherwise.
                float scaleFactor = 0.33f;
                if (Localization.language.Equals(Declaration.LANGUAGE_POLISH))
                {
                    scaleFactor = 0.27f;
                }
                if (Localization.language.Equals(Declaration.LANGUAGE_ITALIANO))
                {
                    scaleFactor = 0.24f;
                }
                if (Localization.language.Equals(Declaration.LANGUAGE_SPANISH))
                {
                    if (MonoBehaviourSingleton<MindBeh>.Instance.IsMultiplayerMode())
                    {
                        scaleFactor = 0.2f;
                    }
                    else
                    {
                        scaleFactor = 0.24f;
                    }
                }
                if (Localization.language.Equals(Declaration.LANGUAGE_PORTUGAL))
                {
                    scaleFactor = 0.26f;
                }

                this.TxtPerfect.GetComponent<TextMesh>().characterSize = scaleFactor;
                this.TxtPerfect.SetActive(true);
                if (MonoBehaviourSingleton<MindBeh>.Instance.IsMultiplayerMode())
                {
                    this.TxtPerfect.GetComponent<TextMesh>().text = Localization.Get("MENU_MULTIPLAYER_STRIKE_PERFECT");
                }
                else
                {
                    this.TxtPerfect.GetComponent<TextMesh>().text = Localization.Get("GAME_PERFECT");
                }

                // The positive voice is chosen by the season number derived from the current
                // tournament id.
                MonoBehaviourSingleton<SndManager>.Instance.PlayVoicePositive(WeatherManager.GetSeasonNum(MonoBehaviourSingleton<MindBeh>.Instance.tournament.Id));

                MonoBehaviourSingleton<MindBeh>.Instance.AddPerfect();
                MonoBehaviourSingleton<MindBeh>.Instance.AddPerfectRow(false);
            }
            else if (score != 100 && !MonoBehaviourSingleton<MindBeh>.Instance.IsMachineMode())
            {
                MonoBehaviourSingleton<MindBeh>.Instance.AddPerfectRow(true);
            }

            // These four calls run for every registered strike, in any mode and whatever the
            // score.
            MonoBehaviourSingleton<MindBeh>.Instance.AddScore(score, score == 100);
            MonoBehaviourSingleton<MindBeh>.Instance.AddScoreEndless(score == 100);
            MonoBehaviourSingleton<MindBeh>.Instance.AddScoreMachine();
            MonoBehaviourSingleton<MindBeh>.Instance.AddScoreMulti();
        }
        else
        {
            // Too early: the line stops with no strike and MindBeh is told of a wrong input.
            this.move = false;
            this.PlayerDown.InputStrike = false;
            MonoBehaviourSingleton<MindBeh>.Instance.WrongTimerInput();
        }
    }

    private void updateRectSize(float size)
    {
        // The rectangle scales along its local y and the blur along its local z, both 1.73 wide.
        // Height follows size because heightStart is 1, e.g. size 2.5 gives a window 2.5 deep.
        Vector3 capsScale = new Vector3(1.73f, size, 0f);
        this.TransRect.localScale = capsScale;
        this.AnimBlur.transform.localScale = new Vector3(1.73f, 1f, size);
        this.height = this.heightStart * size;
    }

    public void SetFailTxt()
    {
        this.TxtPerfect.GetComponent<TextMesh>().text = Localization.Get("GAME_FAILED");
        this.TxtPerfect.SetActive(true);
    }

    public void ClearLine()
    {
        // Stops any running fade so Update cannot rewrite the alpha, then hides sprite 0.
        this.updateAlpha = false;
        
        Color c = this.sprites[0].color;
        c.a = 0f;
        this.sprites[0].color = c;
    }

    public void StopMove()
    {
        // Freezes the line where it is, without scoring or touching inputFirst.
        this.move = false;
    }
}
