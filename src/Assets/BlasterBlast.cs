/*
 * When Fire1 is pressed and no shot is running, this fires one shot. It casts a ray from the
 * camera and sends "Damage" to the object it hits. It then plays the PaintBallBlasting animation,
 * flashes the effect and plays the sound. Finally it waits out a cooldown before the next shot.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class BlasterBlast : MonoBehaviour
{
    public GameObject theBlaster;
    public GameObject theBlasterFX;
    public AudioSource theBlasterSFX;

    public float targetDistance;

    public GameObject Chicken;

    public bool isBlasting = false;
    public int damageAmount = 20;

    public Camera fpsCam;

    // Update is called once per frame
    void Update()
    {
        if (Input.GetButtonDown("Fire1"))
        {
            if (isBlasting == false)
            {
                StartCoroutine(BlastingBlaster());
            }
        }
    }

    IEnumerator BlastingBlaster()
    {
        isBlasting = true;

        RaycastHit hit;

        if (Physics.Raycast(fpsCam.transform.position, fpsCam.transform.forward, out hit))
        {
            Debug.Log(hit.transform.name);
            // DontRequireReceiver lets walls or props without a Damage method absorb the shot
            // silently. The enemy scripts take 5 health per message, so 20 health needs four hits.
            hit.transform.SendMessage("Damage", SendMessageOptions.DontRequireReceiver);
        }

        theBlaster.GetComponent<Animator>().Play("PaintBallBlasting");

        theBlasterFX.SetActive(true);
        theBlasterSFX.Play();

        yield return new WaitForSeconds(0.02f);

        theBlasterFX.SetActive(false);

        // Together with the 0.02 s flash, this holds isBlasting true for 0.47 s. Presses during
        // that time are ignored.
        yield return new WaitForSeconds(0.45f);

        theBlaster.GetComponent<Animator>().Play("New State");

        isBlasting = false;
    }
}
