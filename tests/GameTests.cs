/*
 * Checks level 3's timings, distances, damage and deaths by stepping Engine frame by frame. xUnit
 * makes a new instance for each test, so the constructor's Play ends whatever scene the last test
 * left, and a fresh level is built. Run advances whole 0.1-second frames, and Output captures
 * console text. Hits go through Program.Hit with the level's bullet or straight to ApplyDamage.
 * The score and death counters are static and carry over between tests, so tests read them first
 * and assert the increase.
 */
using System;
using System.IO;
using UnityEngine;
using Xunit;

// The engine stand-in's state is global, so the tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Level 3 as the example builds it, entered from the menu.
public class GameTests
{
	readonly Level l;
	/// <summary>
	/// This is passed as the hit force to every direct ApplyDamage call.
	/// </summary>
	readonly Vector3 force = new Vector3(0, 0, 20);

	public GameTests()
	{
		Program.BuildMenu().Play();
		l = Program.BuildLevel();
	}

	/// <summary>
	/// The frame count is seconds × 10, rounded so that float error in the product cannot add or
	/// drop a frame: Run(6.5f) runs 65 frames.
	/// </summary>
	static void Run(float seconds)
	{
		for (int frame = 0; frame < Math.Round(seconds * 10); frame++) Engine.Step(0.1f);
	}

	/// <summary>
	/// Console.Out is swapped for a buffer while act runs, so sounds, hit sounds and score flashes,
	/// which are all printed, can be compared as text.
	/// </summary>
	static string Output(Action act)
	{
		TextWriter console = Console.Out, output = new StringWriter();
		Console.SetOut(output);
		act();
		Console.SetOut(console);
		return output.ToString();
	}

	/// <summary>
	/// This counts occurrences of part: splitting "a+10b+10" on "+10" gives three pieces, so the
	/// count is 2.
	/// </summary>
	static int Count(string text, string part) => text.Split(part).Length - 1;

	/// <summary>
	/// Two frames after the move let the distance scripts run Update with the new position.
	/// </summary>
	void WalkPlayerTo(float distance)
	{
		l.player.transform.position = new Vector3(0, 0, -distance);
		Run(0.2f);
	}

	[Fact]
	public void MarineSwitchesBetweenPatrolAndFireAboutEverySixSeconds()
	{
		Activation a = l.soldier.GetComponent<Activation>();
		Animation clips = l.soldier.GetComponent<Animation>();
		var mode = () => (a.muzzleFlash.activeSelf, a.ai.enabled, a.pat.enabled, clips.IsPlaying("Crouch_Walk"), clips.IsPlaying("Fire_Still"));
		// Counted from the level's start, the test expects patrol at 0.1 seconds, fire at 6.6 and
		// patrol again at 12.6.
		Run(0.1f);
		Assert.Equal((false, false, true, true, false), mode());
		Run(6.5f);
		Assert.Equal((true, true, false, false, true), mode());
		Run(6f);
		Assert.Equal((false, false, true, true, false), mode());
	}

	[Fact]
	public void PatrolHandsOverToAiAfterThreeAndAHalfSeconds()
	{
		AiActivator activator = l.soldier2.GetComponent<AiActivator>();
		var patrols = () => activator.patroling.enabled && !activator.ai.enabled;
		Run(0.1f);
		Assert.True(patrols());
		// At 3.4 seconds the marine is still patrolling, and by 3.8 the AI has taken over.
		Run(3.3f);
		Assert.True(patrols());
		Run(0.4f);
		Assert.True(!activator.patroling.enabled && activator.ai.enabled);
	}

	[Fact]
	public void HelicopterComesThenGoesBackFrom2Point3Seconds()
	{
		Animation clips = l.heli.GetComponent<Animation>();
		var comes = () => clips.IsPlaying("HeliComing") && !clips.IsPlaying("HeliBack");
		Run(0.1f);
		Assert.True(comes());
		// At 2.2 seconds the helicopter is still coming, and by 2.6 it is going back.
		Run(2.1f);
		Assert.True(comes());
		Run(0.4f);
		Assert.True(!clips.IsPlaying("HeliComing") && clips.IsPlaying("HeliBack"));
	}

	[Fact]
	public void MenuResetsTimeAndHandlesItsButtons()
	{
		// Setting zero first means the 1 asserted below can only come from the menu's Start, run
		// by that Step.
		Time.timeScale = 0;
		ButtonClick menu = Program.BuildMenu();
		Engine.Step(0.1f);
		Assert.Equal(1, Time.timeScale);
		Assert.Equal("Open URL https://play.google.com/store/apps/developer?id=Example%20Games%20Studio&hl=en\n", Output(menu.More));
		Assert.Equal("Open URL https://www.facebook.com/sharer/sharer.php?u=https%3A%2F%2Fplay.google.com%2Fstore%2Fapps%2Fdeveloper%3Fid%3DExample%2520Games%2520Studio%26hl%3Den\n", Output(menu.ShareFAcebook));
		Assert.Equal("Application quits\n", Output(menu.Exit));
		Assert.Equal("Level 3 loaded\n", Output(menu.Play));
		// Play ended the scene, so the level the constructor built is destroyed.
		Assert.False(l.soldier);
	}

	[Fact]
	public void EnemyChasesWithin20AndAttacksAt5()
	{
		DistanceMatcher m = l.soldier.GetComponent<DistanceMatcher>();
		Rigidbody body = l.soldier.GetComponent<Rigidbody>();
		// 19 is inside the 20-unit chase range but outside the 5-unit attack range.
		WalkPlayerTo(19);
		Assert.True(m.navScript.enabled && m.agent.enabled && !m.patrolling.enabled && !m.isDistanceMatched);
		Assert.Equal(RigidbodyConstraints.None, body.constraints);
		WalkPlayerTo(5);
		Assert.True(m.isDistanceMatched && !m.agent.enabled && !m.navScript.enabled && body.useGravity && m.ai.enabled);
	}

	[Fact]
	public void AttackLatchesAtADistanceTruncatingTo5AndStaysLatched()
	{
		DistanceMatcher m = l.soldier.GetComponent<DistanceMatcher>();
		WalkPlayerTo(6);
		Assert.True(m.navScript.enabled && !m.isDistanceMatched);
		// At 6 the chase goes on, but 5.9 already latches the attack, since truncated it is 5.
		WalkPlayerTo(5.9f);
		Assert.True(m.isDistanceMatched);
		// Walking back out to 30 leaves the attack latched.
		WalkPlayerTo(30);
		Assert.True(m.isDistanceMatched && !m.agent.enabled && m.ai.enabled);
	}

	[Fact]
	public void HealthBarShowsOverTheEnemyAfterTheFirstHitOnly()
	{
		Run(0.1f);
		Assert.Empty(GUI.drawn);
		Program.Hit(l.soldierHitBox, l.bullet);
		Run(0.1f);
		Assert.Equal(new[] { new Rect(560, 329, 30, 10), new Rect(560, 329, 70, 15) }, GUI.drawn);
		// With the bullet's 100 damage this second hit is the killing one, and no bar is drawn
		// after it.
		Program.Hit(l.soldierHitBox, l.bullet);
		Run(0.1f);
		Assert.Empty(GUI.drawn);
	}

	[Fact]
	public void HealthIsClampedAndSizesTheBar()
	{
		EnemyHealth health = l.soldier.GetComponent<EnemyHealth>();
		// The test expects curHealth clamped to 0..100 and a bar of 2 pixels a point, so 75 gives
		// 150.
		health.AddjustCurrentHealth(-150);
		Assert.Equal((0, 0f), (health.curHealth, health.healthBarLength));
		health.AddjustCurrentHealth(500);
		Assert.Equal((100, 200f), (health.curHealth, health.healthBarLength));
		health.AddjustCurrentHealth(-25);
		Assert.Equal((75, 150f), (health.curHealth, health.healthBarLength));
	}

	[Fact]
	public void EveryHitFromTheSecondOnASoldierAppliesDamageAndSounds()
	{
		Status status = l.soldier.GetComponent<Status>();
		// Damage 10 makes each counted hit visible: the first does nothing and prints nothing,
		// then hp goes 100, 90, 80.
		l.bullet.Damage = 10;
		var hit = () => (Output(() => Program.Hit(l.soldierHitBox, l.bullet)), status.hp);
		Assert.Equal(("", 100), hit());
		Assert.Equal(("Hit sound at (0.0, 0.0, 0.0)\n", 90), hit());
		Assert.Equal(("Hit sound at (0.0, 0.0, 0.0)\n", 80), hit());
	}

	[Fact]
	public void EveryHitFromTheEighthOnTheHelicopterAppliesDamage()
	{
		StatusHeli status = l.heli.GetComponent<StatusHeli>();
		l.bullet.Damage = 10;
		// The expected hp is min(100, 170 - 10 × hit): 100 for hits 1 to 7, then 90 and 80.
		for (int hit = 1; hit <= 9; hit++)
		{
			Program.Hit(l.heliHitBox, l.bullet);
			Assert.Equal(Math.Min(100, 170 - hit * 10), status.hp);
		}
	}

	[Fact]
	public void SoldierDiesAndIsDestroyed()
	{
		Status s = l.soldier.GetComponent<Status>();
		Run(0.1f);
		s.GetComponent<Animation>().Play("walk");
		int enemydied = Status.enemydied, score = GamePlay.score;
		// With the bullet's 100 damage, the first hit is skipped and the second kills.
		string output = Output(() => { Program.Hit(l.soldierHitBox, l.bullet); Program.Hit(l.soldierHitBox, l.bullet); });
		Assert.Equal((enemydied + 1, 1, true, score + 10), (Status.enemydied, Status.died, Status.isEnemyDied, GamePlay.score));
		Assert.Contains("Score flash +10\nSound marine dies\nSound marine dies\nEnemy dieng\n", output);
		Assert.False(s.taget.enabled || s.navAgent.enabled || s.distancm.enabled || s.activation.enabled || s.pat.enabled || s.AI.enabled || s.gun.activeSelf);
		Assert.False(s.GetComponent<Animation>().IsPlaying("walk") || s.GetComponentInChildren<SkinnedMeshRenderer>().enabled);
		CapsuleCollider capsule = s.GetComponent<CapsuleCollider>();
		Assert.Equal((2, 0f, 0f), (capsule.direction, capsule.radius, capsule.height));
		Assert.Equal(RigidbodyConstraints.FreezeAll, s.GetComponent<Rigidbody>().constraints);
		Assert.True(s.dinoregdoll.activeSelf && l.soldier);
		// 2.5 seconds covers the dieTimeAttack of 2 that BuildLevel sets, so the marine must be
		// destroyed by then.
		Run(2.5f);
		Assert.False(l.soldier);
	}

	[Fact]
	public void SoldierDiesOnceThoughDamageKeepsComing()
	{
		Status s = l.soldier.GetComponent<Status>();
		Run(0.1f);
		int enemydied = Status.enemydied, score = GamePlay.score;
		// 240 damage in four calls, one of them with a third argument of 0, must still count one
		// death and one +10.
		string output = Output(() => { s.ApplyDamage(60, force); s.ApplyDamage(60, force); s.ApplyDamage(60, force, 0); s.ApplyDamage(60, force); });
		Assert.Equal((enemydied + 1, 1, score + 10, 1), (Status.enemydied, Status.died, GamePlay.score, Count(output, "+10")));
	}

	[Fact]
	public void HelicopterDiesOnceStopsItsRotorLaterAndIsDestroyed()
	{
		StatusHeli h = l.heli.GetComponent<StatusHeli>();
		Run(0.1f);
		int score = GamePlay.score;
		string output = Output(() => { h.ApplyDamage(100, force); h.ApplyDamage(100, force, 0); });
		Assert.Equal(score + 10, GamePlay.score);
		// The death sound is printed twice, but the score above rises only once.
		Assert.Equal("Sound helicopter explodes\nSound helicopter explodes\nEnemy dieng\n", output);
		Assert.False(h.MuzzleFlash.activeSelf || h.L2H2Muzlle.enabled || h.animato.enabled || h.fan1.activeSelf || h.fan2.activeSelf || h.AH.activeSelf);
		Assert.True(h.dinoregdoll.activeSelf && h.ManRagdoll.activeSelf);
		// The test expects the rotor still enabled 2.7 seconds after death, off by 3.5, and the
		// helicopter gone by 5.5, with dieTimeAttack 5.
		Run(2.7f);
		Assert.True(h.rotate.enabled);
		Run(0.8f);
		Assert.True(!h.rotate.enabled && l.heli);
		Run(2f);
		Assert.False(l.heli);
	}

	[Fact]
	public void RagdollTakesThePoseChildByChildMatchedByName()
	{
		GameObject ragdoll = l.soldier.GetComponent<Status>().dinoregdoll, extra = new GameObject("Extra");
		// Extra has no namesake under the marine, so it must keep its default position, because
		// poses are copied only to children matched by name.
		extra.transform.parent = ragdoll.transform;
		Transform hips = l.soldier.transform.Find("Hips");
		void Check(Action<Transform, GameObject> copy, float x)
		{
			l.soldier.transform.rotation = new Quaternion(0, x, 0, 1);
			hips.position = new Vector3(x, 1, 0);
			copy(l.soldier.transform, ragdoll);
			Assert.Equal(l.soldier.transform.rotation, ragdoll.transform.rotation);
			Assert.Equal(hips.position, ragdoll.transform.Find("Hips").position);
			Assert.Equal(default, extra.transform.position);
		}
		// The Status and StatusHeli copies are both checked against the same marine and ragdoll,
		// each with its own rotation and offset.
		Check(l.soldier.GetComponent<Status>().CopyTransformsRecurse, 1);
		Check(l.heli.GetComponent<StatusHeli>().CopyTransformsRecurse, 2);
	}

	[Fact]
	public void AdsShowAtOnceThenEvery10Seconds()
	{
		// The test expects one request in the first frame, none for the next 9.5 seconds and one
		// in the second after that, which is a 10-second period.
		Assert.Equal(1, Count(Output(() => Run(0.1f)), "interstitial"));
		Assert.Equal(0, Count(Output(() => Run(9.5f)), "interstitial"));
		Assert.Equal(1, Count(Output(() => Run(1f)), "interstitial"));
	}
}
