using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;

public class WinnerRestart : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {
        StartCoroutine(WaitToRestart());
    }

    /// <summary>
    /// Waits 18.5 s, then loads build index 0.
    /// </summary>
    IEnumerator WaitToRestart()
    {
        yield return new WaitForSeconds(18.5f);
        SceneManager.LoadScene(0);
    }
}
