using UnityEngine;

public class SplashBeh : MonoBehaviour
{
    private float timeCnt;

	// Use this for initialization
	void Start ()
    {
	}
	
	// Update is called once per frame
	void Update ()
    {
        this.timeCnt += Time.deltaTime;
        // The elapsed time is counted but nothing acts on it; the scene changes only through
        // StartGame.
        if (this.timeCnt > 0.5f)
        {
        }
	}

    public void StartGame()
    {
        // Loads the scene at build index 1.
        UnityEngine.SceneManagement.SceneManager.LoadScene(1);
    }
}
