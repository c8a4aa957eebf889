/*
 * Casts a ray forward from this object every frame and keeps the tag it hits. While that tag is
 * "Player", it runs an attack cycle that lowers the shared player health. Otherwise it holds the
 * chicken in its Idle animation.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class AI : MonoBehaviour
{
    public string hitTag;
    public GameObject Chicken;
    public AudioSource ChickenSound;
    public GameObject ChickenHurt;

    private void Update()
    {
        RaycastHit hit;

        if (Physics.Raycast(transform.position, transform.TransformDirection(Vector3.forward), out hit))
        {
            // This is set only on a hit, so a ray that hits nothing keeps the previous tag.
            hitTag = hit.transform.tag;
        }

        // The isGrowling flag allows one cycle at a time. Each cycle takes 0.5 + 2.5 = 3 s, so 20
        // health lasts four cycles.
        if (hitTag == "Player" && isGrowling == false)
        {
            StartCoroutine(ChickenGrowl());
        }

        if (hitTag != "Player")
        {
            Chicken.GetComponent<Animator>().Play("Idle");
            lookingAtPlayer = false;
        }
    }

    public bool lookingAtPlayer = false;
    public bool isGrowling = false;
    public float growlRate = 2.5f;

    IEnumerator ChickenGrowl()
    {
        isGrowling = true;
        // This restarts AttackB from normalized time 0 on the default layer.
        Chicken.GetComponent<Animator>().Play("AttackB", -1, 0f);
        Chicken.GetComponent<Animator>().Play("AttackB");
        ChickenHurt.SetActive(true);
        yield return new WaitForSeconds(0.5f);
        ChickenHurt.SetActive(false);
        ChickenSound.Play();
        lookingAtPlayer = true;
        GlobalHealth.healthValue -= 5;
        yield return new WaitForSeconds(growlRate);
        isGrowling = false;
    }
}
