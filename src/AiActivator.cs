/*
 * Starts the unit patrolling with the AI off, then each Update starts a coroutine that, 3.5
 * seconds later, turns patrolling off and the AI on.
 */
using UnityEngine;
using System.Collections;
public class AiActivator : MonoBehaviour
{
    public MarineTroopHitDownToRun ai;
    public PatrolBehavior patroling;
    // Use this for initialization
    void Start()
    {
        patroling.enabled = true;
        ai.enabled = false;

    }
    void Update()
    {
        StartCoroutine(delayit());
    }
    IEnumerator delayit()
    {
        yield return new WaitForSeconds(3.5f);
        patroling.enabled = false;
        ai.enabled = true;
    }

}
