using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class GlobalHealth : MonoBehaviour
{
    public GameObject healthDisplay;
    /// <summary>
    /// Static value shared by all scripts, reset to 20 whenever this object starts.
    /// </summary>
    public static int healthValue;
    public int internalHealth;

    // Start is called before the first frame update
    void Start()
    {
        healthValue = 20;
    }

    // Update is called once per frame
    void Update()
    {
        // Health of 0 or less loads build index 2.
        if (healthValue <= 0)
        {
            SceneManager.LoadScene(2);
        }

        internalHealth = healthValue;

        healthDisplay.GetComponent<Text>().text = "" + healthValue;
    }
}
