/*
 * Tracks a helicopter's hit points with the same ApplyDamage pattern as the enemy status: damage
 * is subtracted, later hits are ignored once hp is zero or below, and Dead runs when hp first gets
 * there. Dead stops the muzzle flash, animator, fans and the AH object, shows two ragdoll objects,
 * adds 10 to GamePlay.score, plays the death sound and schedules destruction.
 */
using UnityEngine;
 
 public class StatusHeli : MonoBehaviour
 {
	public int hp = 100;
	public Rotateobject rotate;
	public GameObject MuzzleFlash;
	public L2H2MuzlleActivator L2H2Muzlle;
	public Animator animato;
	public AudioClip dieSound;
	public float dieTimeAttack;
	public GameObject[] deadbody;
	public GameObject dinoregdoll;
	public GameObject ManRagdoll;
	public AudioClip[] hitsound;
	Vector3 velositydamage;
	public GameObject fan1;
	public GameObject AH;
	public GameObject fan2;
	
	AS_ActionCamera actioncam;
	AS_RagdollReplace ragdollReplace;
	
	/// <summary>
	/// Invoke calls this method by name three seconds after death to stop the rotation component,
	/// so renaming the method would silently break that call.
	/// </summary>
	void fanoff()
	{
		rotate.enabled=false;
	}
	
	void Start()
	{
	}
	
	public void ApplyDamage(int damage, Vector3 velosity)
	{
		if (hp <= 0)
			return;
		
		hp -= damage;
		velositydamage = velosity;
		if (hp <= 0)
		{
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
          GameObject g = new GameObject("One shot audio");
          g.transform.position = position;
          AudioSource s = g.AddComponent<AudioSource>();
          s.clip = clip;
          s.volume = volume;
          s.minDistance = 20f;
          s.Play();
          Destroy(g, clip.length);
		// Plays the clip a second time on this object's own AudioSource, which must exist.
		GetComponent<AudioSource>().PlayOneShot(clip, 2);
      }
	public void Dead(int index)
	{
		MuzzleFlash.SetActive(false);
		L2H2Muzlle.enabled = false;
		animato.enabled = false;
		fan1.SetActive(false);
		fan2.SetActive(false);
		GamePlay.score += 10;
		AH.SetActive(false);
		dinoregdoll.SetActive(true);
		ManRagdoll.SetActive(true);
		PlayAudioClip(dieSound, transform.position, 1);
		// If dieTimeAttack is under 3 seconds, the object is destroyed first and fanoff never
		// runs.
		Invoke("fanoff", 3);
		// Shrinking the capsule to zero size leaves the wreck with no usable collider volume.
		GetComponent<CapsuleCollider>().direction = 2;
		GetComponent<CapsuleCollider>().radius = 0;
		GetComponent<CapsuleCollider>().height = 0;
		
		print ("Enemy dieng");
		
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
				Transform curSrc = src.Find (child.name);
				if (curSrc) {
					CopyTransformsRecurse (curSrc, child.gameObject);
				}
		}
	}
 }
