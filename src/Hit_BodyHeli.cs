using UnityEngine;

public class Hit_BodyHeli : AS_BulletHiter
{
    public int i = 0;

    public override void OnHit(RaycastHit hit, AS_Bullet bullet)
    {
        i++;
        // From the eighth hit on, every hit acts; hits one to seven do nothing here.
        if (i >= 8)
        {
            if (RootObject.GetComponent<StatusHeli>())
                RootObject.GetComponent<StatusHeli>().ApplyDamage(bullet.Damage, bullet.transform.forward * bullet.HitForce, Random.Range(0, 2));
            AddAudio(hit.point); base.OnHit(hit, bullet);
        }
    }
}
