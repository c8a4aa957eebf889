using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;

public class DefeatRestart : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {
        StartCoroutine(WaitToRestart());
    }

    /// <summary>
    /// Waits 2.5 s, then loads the scene at build index 0.
    /// </summary>
    IEnumerator WaitToRestart()
    {
        yield return new WaitForSeconds(2.5f);
        SceneManager.LoadScene(0);
    }
}
