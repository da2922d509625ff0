/*
 * Shows an error overlay and restarts: CatchErr moves the object on screen and starts a timer, and
 * three seconds later Update loads the scene at build index 1.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
public class ErrorCatch : MonoBehaviourSingleton<ErrorCatch>
{
    private bool catchError;
    private float timer;
    void Awake(){
        transform.position = Declaration.TRASH;
    }
    void Update()
    {
        if(!catchError){
            return;
        }
        timer += Time.deltaTime;
        if(timer >= 3f){
            SceneManager.LoadScene(1);
        }
    }

    public void CatchErr(){
        catchError = true;
        timer = 0;
        transform.localPosition = Vector3.zero;
    }
}
