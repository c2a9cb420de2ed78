using UnityEngine;
using Xunit;

// The engine stand-in's state is global, so the tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class JobTests
{
	static void Run(float seconds)
	{
		for (float t = 0; t < seconds; t += 0.1f) Engine.Step(0.1f);
	}

	[Fact]
	public void PatrolHandsOverToAiAfterThreeAndAHalfSeconds()
	{
		GameObject soldier = new GameObject("Marine");
		AiActivator activator = soldier.AddComponent<AiActivator>();
		activator.ai = soldier.AddComponent<MarineTroopHitDownToRun>();
		activator.patroling = soldier.AddComponent<PatrolBehavior>();
		Run(0.1f);
		Assert.True(activator.patroling.enabled);
		Assert.False(activator.ai.enabled);
		Run(3.5f);
		Assert.False(activator.patroling.enabled);
		Assert.True(activator.ai.enabled);
	}
}
