// The host's part, which Unity and the scene do in the game: builds the menu and level 3, sets the
// scripts' fields, runs the frames and delivers the menu's clicks and the bullet kit's hits.
using System;
using UnityEngine;

/// <summary>
/// Holds what the example and tests reach after building: the level's main objects, the two hit
/// boxes that bullets are delivered to, and the one bullet whose Damage every hit carries.
/// </summary>
public class Level
{
	public GameObject player, soldier, soldier2, heli, ads;
	public Hit_Body soldierHitBox;
	public Hit_BodyHeli heliHitBox;
	public AS_Bullet bullet;
}

public static class Program
{
	/// <summary>
	/// Each call makes a new menu, and its Start runs only at the next Engine.Step, which starts
	/// every live script that has not started yet.
	/// </summary>
	public static ButtonClick BuildMenu() => new GameObject("Menu").AddComponent<ButtonClick>();

	/// <summary>
	/// Setting transform.parent puts the child in the parent's child list, which Find and
	/// GetComponentInChildren search. An inactive child, and anything under it, gets no Start or
	/// Update, since Live needs every ancestor to be active.
	/// </summary>
	static GameObject Child(GameObject parent, string name, bool active = true)
	{
		GameObject child = new GameObject(name);
		child.transform.parent = parent.transform;
		child.SetActive(active);
		return child;
	}

	/// <summary>
	/// Main and the tests call this only after the menu's Play, because ending a scene destroys
	/// every object that exists at that moment. The marine's scripts all get the same
	/// PatrolBehavior, MarineTroopHitDownToRun, targetObject and NavMeshAgent instances, so a flag
	/// one script changes is the flag the others read.
	/// </summary>
	public static Level BuildLevel()
	{
		Level l = new Level { player = new GameObject("Player"), soldier = new GameObject("Marine"), soldier2 = new GameObject("Marine 2"), heli = new GameObject("Helicopter") };
		l.player.transform.position = new Vector3(0, 0, -30);

		GameObject s = l.soldier;
		PatrolBehavior pat = s.AddComponent<PatrolBehavior>();
		MarineTroopHitDownToRun ai = s.AddComponent<MarineTroopHitDownToRun>();
		targetObject nav = s.AddComponent<targetObject>();
		NavMeshAgent agent = s.AddComponent<NavMeshAgent>();
		Rigidbody body = s.AddComponent<Rigidbody>();
		// The body starts frozen and without gravity, and the chase and attack tests expect
		// constraints None within 20 units and gravity on at 5.
		body.useGravity = false;
		body.constraints = RigidbodyConstraints.FreezeAll;
		s.AddComponent<CapsuleCollider>();
		s.AddComponent<AudioSource>();
		s.AddComponent<Animation>();
		GameObject hips = Child(s, "Hips");
		hips.AddComponent<SkinnedMeshRenderer>();
		hips.transform.position = new Vector3(0, 1, 0);
		// The ragdoll starts inactive, and the death test expects it to be active after the
		// killing hit.
		GameObject gun = Child(s, "Gun"), ragdoll = Child(s, "Ragdoll", false);
		Child(ragdoll, "Hips");
		Activation activation = s.AddComponent<Activation>();
		activation.muzzleFlash = Child(gun, "Muzzle Flash");
		activation.pat = pat;
		activation.ai = ai;
		DistanceMatcher matcher = s.AddComponent<DistanceMatcher>();
		matcher.navScript = nav;
		matcher.player = l.player;
		matcher.enemy = s;
		matcher.agent = agent;
		matcher.ai = ai;
		matcher.patrolling = pat;
		// Hits are delivered to this child box, and RootObject leads from it back to the marine.
		l.soldierHitBox = Child(s, "Hit Box").AddComponent<Hit_Body>();
		l.soldierHitBox.RootObject = s;
		Status status = s.AddComponent<Status>();
		status.taget = nav;
		status.navAgent = agent;
		status.distancm = matcher;
		status.pat = pat;
		status.activation = activation;
		status.dieSound = new AudioClip("marine dies");
		status.AI = ai;
		// With this value, SoldierDiesAndIsDestroyed expects the marine to be gone 2.5 seconds
		// after the killing hit.
		status.dieTimeAttack = 2;
		status.deadbody = new[] { ragdoll };
		status.dinoregdoll = ragdoll;
		status.gun = gun;
		EnemyHealth health = s.AddComponent<EnemyHealth>();
		health.hitboddy = l.soldierHitBox;
		health.clockBG = new Texture();

		// The second marine gets only AiActivator and the two scripts it switches, and the tests
		// expect patrol to hand over to the AI at about 3.5 seconds.
		AiActivator activator = l.soldier2.AddComponent<AiActivator>();
		activator.ai = l.soldier2.AddComponent<MarineTroopHitDownToRun>();
		activator.patroling = l.soldier2.AddComponent<PatrolBehavior>();

		GameObject h = l.heli;
		h.AddComponent<Animation>();
		h.AddComponent<CapsuleCollider>();
		h.AddComponent<AudioSource>();
		AnimationControlL2 control = h.AddComponent<AnimationControlL2>();
		// The two clip holders are on child objects, while Report asks the helicopter's own
		// Animation whether HeliComing or HeliBack is playing.
		control.heliComing = Child(h, "HeliComing").AddComponent<Animation>();
		control.heiBack = Child(h, "HeliBack").AddComponent<Animation>();
		StatusHeli heliStatus = h.AddComponent<StatusHeli>();
		heliStatus.rotate = Child(h, "Rotor").AddComponent<Rotateobject>();
		heliStatus.MuzzleFlash = Child(h, "Muzzle Flash");
		heliStatus.L2H2Muzlle = h.AddComponent<L2H2MuzlleActivator>();
		heliStatus.animato = h.AddComponent<Animator>();
		heliStatus.dieSound = new AudioClip("helicopter explodes");
		// With this value, the helicopter test expects the object to still exist 3.5 seconds after
		// death and to be gone by 5.5 seconds.
		heliStatus.dieTimeAttack = 5;
		heliStatus.dinoregdoll = Child(h, "Wreck", false);
		heliStatus.deadbody = new[] { heliStatus.dinoregdoll };
		heliStatus.ManRagdoll = Child(h, "Pilot Ragdoll", false);
		heliStatus.fan1 = Child(h, "Fan 1");
		heliStatus.fan2 = Child(h, "Fan 2");
		heliStatus.AH = Child(h, "AH");
		l.heliHitBox = Child(h, "Hit Box").AddComponent<Hit_BodyHeli>();
		l.heliHitBox.RootObject = h;

		l.ads = new GameObject("Ads");
		l.ads.AddComponent<callAdds>().adds = l.ads.AddComponent<admob_CallAdd>();
		l.bullet = new GameObject("Bullet").AddComponent<AS_Bullet>();
		// With hp starting at 100, this damage kills on the first hit that counts, which the tests
		// put at the marine's second hit and the helicopter's eighth.
		l.bullet.Damage = 100;
		l.bullet.HitForce = 20;
		return l;
	}

	/// <summary>A bullet reaching a hit box, as the kit's bullet delivers it.</summary>
	public static void Hit(AS_BulletHiter box, AS_Bullet bullet) => box.OnHit(new RaycastHit { point = box.transform.position }, bullet);

	static void Main()
	{
		ButtonClick menu = BuildMenu();
		// One frame lets the menu's Start run before the buttons are pressed, and the menu test
		// expects that Start to set Time.timeScale back to 1.
		Engine.Step(0.1f);
		menu.More();
		menu.ShareFAcebook();
		// Play loads level 3, which destroys the menu and everything else that exists, so the
		// level is built after it.
		menu.Play();
		Level l = BuildLevel();
		Status status = l.soldier.GetComponent<Status>();
		// 250 frames of 0.1 seconds make 25 simulated seconds. The player is 30 - 0.2 × frame
		// units from the marine at the origin: 20 at frame 50, 5 at frame 125, and held at 3 from
		// frame 135.
		for (int frame = 1; frame <= 250; frame++)
		{
			// The player walks up to the marine, from 30 units away to 3.
			l.player.transform.position = new Vector3(0, 0, Math.Min(-3, -30 + frame * 0.2f));
			// These are eight hits, at frames 40 to 110. If only the eighth and later do damage,
			// as the tests expect, the hit at frame 110 takes the helicopter's hp from 100 to 0.
			if (frame % 10 == 0 && frame >= 40 && frame <= 110) Hit(l.heliHitBox, l.bullet);
			// The tests expect the hit at frame 185 to do nothing, so the one at frame 195 takes
			// the marine's 100 hp.
			if (frame == 185 || frame == 195) Hit(l.soldierHitBox, l.bullet);
			if (frame == 195)
			{
				// The kit's ragdoll replacement takes the dead marine's pose.
				status.CopyTransformsRecurse(l.soldier.transform, status.dinoregdoll);
				Console.WriteLine("Ragdoll's Hips posed at " + status.dinoregdoll.transform.Find("Hips").position);
			}
			// Stepping after the hits lets this frame's Update, due Invokes and OnGUI see them.
			Engine.Step(0.1f);
			if (frame % 10 == 0) Report(l, frame / 10);
		}
		menu.Exit();
	}

	/// <summary>
	/// The bool conversion in !l.soldier and !l.heli turns false once the object is destroyed,
	/// while GetComponent still finds its components, so the line keeps printing after death.
	/// GUI.drawn[1] is the second of the two rectangles the health bar test expects in a frame.
	/// </summary>
	static void Report(Level l, int second)
	{
		Activation activation = l.soldier.GetComponent<Activation>();
		DistanceMatcher matcher = l.soldier.GetComponent<DistanceMatcher>();
		AiActivator activator = l.soldier2.GetComponent<AiActivator>();
		Animation clips = l.heli.GetComponent<Animation>();
		StatusHeli heli = l.heli.GetComponent<StatusHeli>();
		Console.WriteLine($"{second,2}s marine: {(activation.muzzleFlash.activeSelf ? "fire" : "patrol")}, ai {activation.ai.enabled}, "
			+ $"{Vector3.Distance(l.soldier.transform.position, l.player.transform.position):0.0} from player, chase {matcher.navScript.enabled && matcher.agent.enabled}, attack {matcher.isDistanceMatched}, "
			+ $"hp {l.soldier.GetComponent<Status>().hp}, destroyed {!l.soldier} | marine 2: patrol {activator.patroling.enabled}, ai {activator.ai.enabled} | "
			+ $"helicopter: {(clips.IsPlaying("HeliComing") ? "HeliComing" : clips.IsPlaying("HeliBack") ? "HeliBack" : "-")}, hp {heli.hp}, rotor {heli.rotate.enabled}, destroyed {!l.heli} | score {GamePlay.score}"
			+ (GUI.drawn.Count > 0 ? $" | health bar at ({GUI.drawn[1].x}, {GUI.drawn[1].y}), {GUI.drawn[1].width} wide" : ""));
	}
}
