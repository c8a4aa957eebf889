/*
 * Any collider entering the trigger hides both magic objects and the hint.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class MagicDoor : MonoBehaviour
{
    public GameObject TheMagic;
    public GameObject TheMagicB;
    public GameObject Hint;

    private void OnTriggerEnter(Collider other)
    {
        TheMagic.SetActive(false);
        TheMagicB.SetActive(false);
        Hint.SetActive(false);
    }
}
