/*
 * Makes the attached sprite flash at random. A countdown drawn from 1 to 4 seconds triggers a
 * 0.25-second flash with a SndManager sound, and then a new countdown starts.
 */
using UnityEngine;

public class FlashBeh : MonoBehaviour
{
    float nextFlash;
    float flashDur;
    SpriteRenderer spr;
    void Awake()
    {
        spr = GetComponent<SpriteRenderer>();
        spr.enabled = false;
    }

    void drawTime()
    {
        nextFlash = Random.Range(1f, 4f);
    }



    void Update()
    {
        // nextFlash starts at 0, so the first Update flashes at once.
        nextFlash -= Time.deltaTime;

        if (nextFlash <= 0)
        {
            drawTime();
            flashDur = 0.25f;
            spr.enabled = true;

            MonoBehaviourSingleton<SndManager>.Instance.PlayFlashSfx();
        }
        if (spr.enabled)
        {

            flashDur -= Time.deltaTime;
            if (flashDur <= 0)
            {
                spr.enabled = false;
            }
        }

    }
}
