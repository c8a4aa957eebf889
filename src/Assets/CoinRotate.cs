using UnityEngine;

public class CoinRotate : MonoBehaviour
{
    public int rotateSpeed = 2;

    // Update is called once per frame
    void Update()
    {
        // Turns rotateSpeed degrees per frame, stopping when timeScale is 0.
        transform.Rotate(0, rotateSpeed * Time.timeScale, 0, Space.Self);
    }
}
