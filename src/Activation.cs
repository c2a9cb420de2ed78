/*
 * Switches a unit between patrolling and firing, each mode lasting about six seconds, by toggling
 * the patrol and AI components, the muzzle flash and the animation clips. Update applies the
 * current mode every frame, and the delayed DelayIt and DelayIt2 calls flip isPat.
 */
using UnityEngine;

public class Activation : MonoBehaviour
{
    public GameObject muzzleFlash;
    public PatrolBehavior pat;
    public MarineTroopHitDownToRun ai;
    /// <summary>
    /// False means patrol mode, and Update reads it every frame.
    /// </summary>
    bool isPat;
    bool isAI;
    // Use this for initialization
    void Start()
    {


    }
    void DelayIt()
    {
        isPat = true;
    }
    void DelayIt2()
    {
        isPat = false;
    }
    void Update()
    {
        if (isPat == false)
        {
            muzzleFlash.SetActive(false);
            ai.enabled = false;
            pat.enabled = true;
            gameObject.GetComponent<Animation>().Stop("Fire_Still");
            gameObject.GetComponent<Animation>().Play("Crouch_Walk");
            Invoke("DelayIt", 6f);
        }
        else
        {
            muzzleFlash.SetActive(true);
            ai.enabled = true;
            pat.enabled = false;
            gameObject.GetComponent<Animation>().Stop("Crouch_Walk");
            gameObject.GetComponent<Animation>().Play("Fire_Still");
            Invoke("DelayIt2", 6f);
        }

    }
}
