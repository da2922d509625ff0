/*
 * Centers the loading dots horizontally halfway between TransAnchor and the screen's right edge in
 * world space, keeping y and z; the edge is read once at Awake from the main camera.
 */
using UnityEngine;

public class Loading : MonoBehaviour {

    public Transform TransAnchor;

    public GameObject LogoBRINENEX;

    public GameObject LoadingDots;
    private Vector3 WorldRight;
    private Transform MyTransform;

	void Awake () {
        WorldRight = Camera.main.ScreenToWorldPoint(new Vector3(Screen.width, 0f, 0f));
        MyTransform = transform;
	}
    public void UpdateLoadingDots()
    {
        Vector3 dotPos = MyTransform.position;
        dotPos.x = (TransAnchor.position.x + WorldRight.x) * 0.5f;
        MyTransform.position = dotPos;
    }
}
