/*
 * Plays heliComing at start, and AnimationDelay, scheduled 2.3 seconds out from Update, then swaps
 * to heiBack, using the two references' names as clip names.
 */
using UnityEngine;
public class AnimationControlL2 : MonoBehaviour
{
    public Animation heliComing;
    public Animation heiBack;
    // Use this for initialization
    void Start()
    {
        GetComponent<Animation>().Play(heliComing.name);
        GetComponent<Animation>().Stop(heiBack.name);
    }
    void AnimationDelay()
    {
        GetComponent<Animation>().Stop(heliComing.name);
        GetComponent<Animation>().Play(heiBack.name);
    }
    void Update()
    {
        Invoke("AnimationDelay", 2.3f);
    }

}
