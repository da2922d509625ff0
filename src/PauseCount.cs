/*
 * Closes the linked pause menu when End is called.
 */
using UnityEngine;

public class PauseCount : MonoBehaviour
{
    [SerializeField]
    public MenuPause Pause;

    public void End()
    {
        this.Pause.Close();
    }
}
