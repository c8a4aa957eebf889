using UnityEngine;

public class LookAt : MonoBehaviour
{
    public Transform thePlayer;

    // Update is called once per frame
    void Update()
    {
        // Turns this object's forward axis toward the player every frame.
        transform.LookAt(thePlayer);
    }
}
