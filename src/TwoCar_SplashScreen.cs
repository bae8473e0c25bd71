/*
 * Runs a timed intro from Start: after 1 s the peanut enter tween plays, 0.2 s later the audio
 * object is enabled, 2 s later the peanut exits, and 0.5 s later the splash enters.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;

public class TwoCar_SplashScreen : MonoBehaviour
{
    public GameObject audioPeanut;
    public UIPlayTween enter_peanut;
    public UIPlayTween exit_peanut;
    public UIPlayTween enter_splash;
    public UIPlayTween exit_splash;

    // Start is called before the first frame update
    void Start()
    {
        StartCoroutine(PlaySplashScreen()); 
    }

    IEnumerator PlaySplashScreen()
    {
        yield return new WaitForSeconds(1f);

        enter_peanut.Play(true);

        yield return new WaitForSeconds(0.2f);

        audioPeanut.SetActive(true);       

        yield return new WaitForSeconds(2f);

        exit_peanut.Play(true);

        yield return new WaitForSeconds(0.5f);

        enter_splash.Play(true);

        yield return new WaitForSeconds(1f);

        // Loads the scene at build index 1, about 4.7 s after Start.
        SceneManager.LoadScene(1);

    }

}
