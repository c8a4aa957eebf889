/*
 * Each "Damage" message lowers health by 5. At zero, the chicken falls once, its AI object is
 * deactivated and its LookAt is disabled. No scene is loaded.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class EnemyFallSmall : MonoBehaviour
{
    public GameObject enemyAI;
    public int enemyHealth = 20;
    public bool ChickenFall = false;
    public GameObject theChicken;
    public GameObject theChickenMain;

    public void Damage()
    {
        enemyHealth = enemyHealth - 5;
    }

    // Update is called once per frame
    void Update()
    {
        if (enemyHealth <= 0)
        {
            // The flag makes the fall steps run only on the first frame that health is zero or
            // below.
            if (ChickenFall == false)
            {
                ChickenFall = true;
                theChicken.GetComponent<Animator>().Play("Fall");
                enemyAI.SetActive(false);
                theChickenMain.GetComponent<LookAt>().enabled = false;
            }
        }
    }
}
