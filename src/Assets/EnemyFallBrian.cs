/*
 * Each "Damage" message takes 5 off this chicken's health. When health reaches zero, it plays the
 * Fall animation once and loads scene 2 after 2.5 s.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;

public class EnemyFallBrian : MonoBehaviour
{
    public int enemyHealth = 20;
    public bool ChickenFall = false;
    public GameObject theChicken;

    public void Damage()
    {
        enemyHealth = enemyHealth - 5;
    }

    // Update is called once per frame
    void Update()
    {
        if (enemyHealth <= 0)
        {
            // This guard keeps Update from starting the coroutine again on every later frame.
            if (ChickenFall == false)
            {
                ChickenFall = true;
                theChicken.GetComponent<Animator>().Play("Fall");
                StartCoroutine(WaitToFinish());
            }
        }
    }

    IEnumerator WaitToFinish()
    {
        yield return new WaitForSeconds(2.5f);
        // Scene index 2 is also what GlobalHealth loads when player health runs out.
        SceneManager.LoadScene(2);
    }
}
