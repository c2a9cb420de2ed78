using UnityEngine;

public class Hit_Body : AS_BulletHiter
{
    public int i = 0;//How Many times do the bullet must hit this object for the "Damage Call" to be applied?
    //This way flat angles that wouldn't transport the bullets with much force can still call damage after some hits

    public override void OnHit(RaycastHit hit, AS_Bullet bullet)
    {
        i++;
        // From the second hit on, every hit applies damage.
        if (i >= 2)
        {
            // Integer Random.Range excludes its max, so the variant is 0 or 1.
            if (RootObject.GetComponent<Status>())
                RootObject.GetComponent<Status>().ApplyDamage(bullet.Damage, bullet.transform.forward * bullet.HitForce, Random.Range(0, 2));
            AddAudio(hit.point);
            base.OnHit(hit, bullet);
        }
    }
}
