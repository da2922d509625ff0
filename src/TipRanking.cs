/*
 * Singleton ranking tip that Show places on screen and Close parks at Declaration.TRASH. No
 * hardware button listener is registered.
 */
using SA.Common.Pattern;
using UnityEngine;
using UnityEngine.UI;

public class TipRanking : MonoBehaviourSingleton<TipRanking>
{
    public void Close()
    {
        gameObject.SetActive(false);
        transform.localPosition = Declaration.TRASH;
    }

    public void Show()
    {
        transform.localPosition = Vector3.zero;
        gameObject.SetActive(true);
    }
}
