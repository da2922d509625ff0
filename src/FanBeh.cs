/*
 * Pulses the sprite's alpha between 0.3 and 1.0 as the sine swings from -1 to 1, one cycle about
 * every 1.57 seconds.
 */
using UnityEngine;

public class FanBeh : MonoBehaviour {
    UI2DSprite sprite;
    private float cnt = 0;

    private void Awake()
    {
        this.sprite = this.GetComponent<UI2DSprite>();
    }

    private void Update()
    {
        this.cnt += Time.deltaTime * 2f;

        Color c = this.sprite.color;
        c.a = 0.35f * (Mathf.Sin(this.cnt * 2f) + 5.0f) - 1.1f;
        this.sprite.color = c;
    }
}
