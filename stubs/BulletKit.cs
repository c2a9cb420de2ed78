// Plain stand-in for the bullet kit: only the members of AS_BulletHiter, AS_Bullet, AS_ActionCamera
// and AS_RagdollReplace that src/ calls. The kit's bullets call OnHit; here the example does.
using UnityEngine;

public class AS_BulletHiter : MonoBehaviour
{
	public GameObject RootObject;
	public virtual void OnHit(RaycastHit hit, AS_Bullet bullet) { }
	public void AddAudio(Vector3 point) => print("Hit sound at " + point);
}

public class AS_Bullet : MonoBehaviour
{
	public int Damage;
	public float HitForce;
}

public class AS_ActionCamera : MonoBehaviour
{
	public GameObject ObjectLookAtRoot, ObjectLookAt;
}

public class AS_RagdollReplace : MonoBehaviour
{
	public Transform LootAtObject;
}
