/*
 * Any collider entering the trigger adds 5 to player health, with no upper cap.
 */
using UnityEngine;

public class Pickup : MonoBehaviour
{
    public GameObject Coin;
    public AudioSource CoinSound;

    private void OnTriggerEnter(Collider other)
    {
        // The health is static, so GlobalHealth shows the new value on its next Update.
        GlobalHealth.healthValue = GlobalHealth.healthValue + 5;
        CoinSound.Play();
        Coin.SetActive(false);
    }
}
