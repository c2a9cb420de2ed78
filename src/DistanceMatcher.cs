/*
 * Moves an enemy from patrolling to navigation and then to its AI, based on its distance from the
 * player. Within distance, Update turns on navigation and the agent and turns patrolling off. Once
 * within about 5 units it latches isDistanceMatched, after which the agent and navigation stay
 * off, gravity is on and the AI runs.
 */
using UnityEngine;

public class DistanceMatcher : MonoBehaviour
{
    public float distance = 20f;
    public float Attackdistance = 10f;
    public targetObject navScript;
    public GameObject player;
    public GameObject enemy;
    public NavMeshAgent agent;
    public int AttackTime;
    public MarineTroopHitDownToRun ai;
    public PatrolBehavior patrolling;
    public bool isDistanceMatched;
    void Start()
    {
        navScript.enabled = false;

    }
    void AttackEnemy()
    {
        isDistanceMatched = true;
    }
    void Update()
    {
        // The distance is truncated, so 5.9 becomes 5, which already counts as attack range.
        AttackTime = (int)(Vector3.Distance(enemy.transform.position, player.transform.position));
        if (isDistanceMatched)
        {
            agent.enabled = false;
            navScript.enabled = false;
            GetComponent<Rigidbody>().useGravity = true;
            ai.enabled = true;
            GetComponent<Rigidbody>().constraints = RigidbodyConstraints.None;
        }
        if (Vector3.Distance(enemy.transform.position, player.transform.position) <= distance && !isDistanceMatched)
        {

            navScript.enabled = true;
            if (AttackTime <= 5)
            {
                AttackEnemy();
            }
            agent.enabled = true;
            GetComponent<Rigidbody>().constraints = RigidbodyConstraints.None;
            patrolling.enabled = false;
        }

    }
}
