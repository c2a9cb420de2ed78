/*
 * Tracks an enemy's hit points. Either ApplyDamage overload subtracts damage, keeps the hit
 * velocity and calls Dead when hp first drops to zero or below. Dead disables movement and AI
 * components, updates the static counters and GamePlay.score, plays the death sound, replaces the
 * skinned mesh with the dinoregdoll object and schedules destruction. CopyTransformsRecurse copies
 * a pose between two bone hierarchies whose children share names.
 */
using UnityEngine;
 
 public class Status : MonoBehaviour
 {
	public static bool isEnemyDied;
	public int hp = 100;
	public targetObject taget;
	public UnityEngine.NavMeshAgent navAgent;
	public DistanceMatcher distancm;
	public PatrolBehavior pat;
	public Activation activation;
	public AudioClip dieSound;
	public static int died = 0;
	public static int enemydied = 0;
	public MarineTroopHitDownToRun AI;
	public float dieTimeAttack;
	public GameObject[] deadbody;
	public GameObject dinoregdoll;
	public AudioClip[] hitsound;
	Vector3 velositydamage;
	public GameObject gun;
	AS_ActionCamera actioncam;
	AS_RagdollReplace ragdollReplace;
	
	void Start()
	{
		// died is static, so the Start of each instance clears the one count that all enemies
		// share.
		died = 0;
	}
	
	public void ApplyDamage(int damage, Vector3 velosity)
	{
		// This guard keeps Dead from running twice: with hp 100 and hits of 40, hp goes 60, 20,
		// -20, Dead fires on the third hit, and a fourth hit returns here.
		if (hp <= 0)
			return;
		
		hp -= damage;
		velositydamage = velosity;
		if (hp <= 0)
		{
			// Integer Random.Range excludes the upper bound, so the index runs from 0 to Length -
			// 1, or is 0 when the array is empty.
			Dead(Random.Range (0, deadbody.Length));
		}
		
		
	}
	
	public void ApplyDamage(int damage, Vector3 velosity, int deadIndex)
	{
		if (hp <= 0)
			return;
		
		hp -= damage;
		velositydamage = velosity;
		if (hp <= 0)
		{
			Dead(deadIndex);
		}
		
		
	}
	void PlayAudioClip(AudioClip clip, Vector3 position, float volume)
      {
          // The 3D sound plays on a separate object at the given position, so it can outlive this
          // object, which Dead destroys after dieTimeAttack seconds.
          GameObject g = new GameObject("One shot audio");
          g.transform.position = position;
          AudioSource s = g.AddComponent<AudioSource>();
          s.clip = clip;
          s.volume = volume;
          s.minDistance = 20f;
          s.Play();
          Destroy(g, clip.length);
		GetComponent<AudioSource>().PlayOneShot(clip, 2);
      }
	public void Dead(int index)
	{
		enemydied++;
		isEnemyDied=true;
		taget.enabled = false;
		navAgent.enabled = false;
		distancm.enabled = false;
		ScoreFlash.Push("+10");
		activation.enabled = false;
		pat.enabled = false;
		died++;
		GamePlay.score += 10;
		PlayAudioClip(dieSound,transform.position, 1);
				
		AI.enabled = false;
		gun.SetActive(false);
		GetComponent<Animation>().Stop("run");
		GetComponent<Animation>().Stop ("punchFrontal");
		
		GetComponent<Animation>().Stop ("walk");
		GetComponent<Animation>().Stop ("4LegsRoar");
		GetComponent<Animation>().Stop ("idle4Legs");
		GetComponent<CapsuleCollider>().direction = 2;
		GetComponent<CapsuleCollider>().radius = 0;
		GetComponent<CapsuleCollider>().height = 0;
		GetComponent<Rigidbody>().constraints = RigidbodyConstraints.FreezeAll;
		GetComponent<Rigidbody>().useGravity = true;
		
		print ("Enemy dieng");
		
		GetComponent<Animation>().Stop ("4LegsBiteAttack");

		GetComponentInChildren<SkinnedMeshRenderer>().enabled = false;		
		dinoregdoll.SetActive(true);
		

		
		Destroy(gameObject, dieTimeAttack);
		
		
		
	}
	
	void destroyDelay() {
		
		Destroy(gameObject, dieTimeAttack);
	}
	
	public void CopyTransformsRecurse (Transform src, GameObject dst) {
		dst.transform.position = src.position;
		dst.transform.rotation = src.rotation;
		if (actioncam && actioncam.ObjectLookAtRoot == gameObject && ragdollReplace != null) {
			actioncam.ObjectLookAt = ragdollReplace.LootAtObject.gameObject;
			if (ragdollReplace.GetComponent<Rigidbody>()) {
				ragdollReplace.GetComponent<Rigidbody>().AddForce(velositydamage, ForceMode.Impulse);
			}
		}
		foreach (Transform child in dst.transform) {
				// Find with a plain name searches only the direct children of src, so any dst
				// child without a same-named match is skipped along with its subtree.
				Transform curSrc = src.Find (child.name);
				if (curSrc) {
					CopyTransformsRecurse (curSrc, child.gameObject);
				}
		}
	}
 }
