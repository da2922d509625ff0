/*
 * Deactivates the GameObject it sits on when EndAnimation is called.
 */
using UnityEngine;

public class AnimEnd : MonoBehaviour
{
    public AnimEnd()
    { }

    public void EndAnimation()
    {
        this.gameObject.SetActive(false);
    }
};
