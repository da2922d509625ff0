/*
 * Routes the Escape key, which Android raises for the back button, to a static stack of callbacks;
 * each press runs only the most recently added one. Listeners are added without duplicates,
 * removed one at a time or all at once, and cleared whenever a scene loads.
 */
using UnityEngine;
using System.Collections.Generic;


public class HardwareButtonService : MonoBehaviourSingleton<HardwareButtonService>
{
    static List<System.Action> OnBackButtonClickedListeners = new List<System.Action>();

    void Update()
    {
        if (Input.GetKeyDown(KeyCode.Escape) && OnBackButtonClickedListeners.Count > 0)
        {
            int lastIndexOfListener = OnBackButtonClickedListeners.Count - 1;
            OnBackButtonClickedListeners[lastIndexOfListener].Invoke();
        }
    }

    public static void AddListener(System.Action onBackButtonCallback)
    {
        // Delegates compare by target and method, so adding the same handler twice keeps one
        // entry.
        int index = OnBackButtonClickedListeners.FindIndex(p => p == onBackButtonCallback);
        if (index == -1)
        {
            OnBackButtonClickedListeners.Add(onBackButtonCallback);
        }
    }

    public static void RemoveListener(System.Action onBackButtonCallback = null)
    {
        if (onBackButtonCallback != null)
        {
            OnBackButtonClickedListeners.Remove(onBackButtonCallback);
        }
        else
        {
            OnBackButtonClickedListeners.Clear();
        }
    }

    public void OnLevelWasLoaded(int level)
    {
        OnBackButtonClickedListeners.Clear();
    }
}
