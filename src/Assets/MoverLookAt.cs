using UnityEngine;
using UnityEngine.AI;

public class MoverLookAt : MonoBehaviour
{
    public Transform thePlayer;

    public GameObject EGPDest;
    private NavMeshAgent EGPAgent;

    public GameObject EGPOfficer;

    // Start is called before the first frame update
    void Start()
    {
        EGPAgent = GetComponent<NavMeshAgent>();
    }

    // Update is called once per frame
    void Update()
    {
        transform.LookAt(thePlayer);

        // The destination is reset every frame, so the agent follows EGPDest if it moves.
        EGPAgent.SetDestination(EGPDest.transform.position);
    }
}
