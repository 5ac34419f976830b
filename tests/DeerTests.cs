using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>AnimalBehavior, GamePlayScript and FinalPoint in the start's deer scene.</summary>
public class DeerTests {

	/// <summary>
	/// GameObject.Find skips destroyed and inactive objects, so this throws a null dereference once
	/// the deer is gone; use it only while the deer is present.
	/// </summary>
	static AnimalBehavior Deer(int n) {
		return GameObject.Find("Deer" + n).GetComponent<AnimalBehavior>();
	}

	static string[] ShotTexts() {
		// FindObjectsOfType returns only active, live objects, and the parent filter keeps only
		// texts hung under another transform, so a destroyed text drops out of the list.
		return Object.FindObjectsOfType<Text>().Where(t => t.transform.parent != null).Select(t => t.text).ToArray();
	}

	static void Wait(float seconds) {
		// The frame count is truncated, so a time shorter than one frame steps nothing and any
		// remainder under a frame is dropped.
		for(int i = (int)(seconds / Program.Frame); i > 0; i--)
			Engine.Step(Program.Frame);
	}

	[Fact]
	public void ADeerThatHearsAShotFleesToTheFinalPointAndTheGameIsOver() {
		ScriptTests.Run("deer", "fire", "wait", "1");
		Assert.Equal(3, Deer(1).state);
		Wait(30);
		// A null result means the deer was destroyed or deactivated, since Find ignores both.
		Assert.Null(GameObject.Find("Deer1"));
		Assert.True(GamePlayScript.gameOver);
		Assert.False(GamePlayScript.levelClear);
	}

	[Fact]
	public void ADeerSetToRunDirectlyRunsFromItsStartAndAlarmsTheHerd() {
		ScriptTests.Run("deer", "direct");
		Assert.Equal(3, Deer(3).state);
		Assert.Equal(2, Deer(1).state);
	}

	/// <summary>
	/// A kill counts when the part hit is Body with bodyShot set or Head with headShot set, as each
	/// row shows.
	/// </summary>
	[Theory]
	[InlineData(true, true, "Body", true)]
	[InlineData(false, true, "Head", false)]
	[InlineData(false, true, "Body", true)]
	[InlineData(true, false, "Body", false)]
	[InlineData(true, false, "Head", true)]
	[InlineData(false, false, "Head", false)]
	public void AKillCountsOnlyOnThePartsAllowed(bool headShot, bool bodyShot, string part, bool counts) {
		ScriptTests.Run("deer");
		AnimalBehavior target = Deer(1);
		target.headShot = headShot;
		target.bodyShot = bodyShot;
		target.health = 0;
		target.GotHit(part + " shot", part);
		Engine.Step(Program.Frame);
		// A counted kill takes targetNumber from 1 to 0, and only a counted kill clears the level.
		Assert.Equal(counts ? 0 : 1, GamePlayScript.targetNumber);
		Assert.Equal(counts, GamePlayScript.levelClear);
	}

	[Fact]
	public void AKilledDeerDiesStandingOrRunningFallsAndIsGone() {
		ScriptTests.Run("deer", "hit", "1", "Body", "0", "wait", "1.5");
		Assert.Equal(5, Deer(1).state);
		Assert.False(Deer(1).myBody.enabled || Deer(1).myHead.enabled);
		ScriptTests.Run("deer", "fire", "wait", "3", "hit", "2", "Head", "0", "wait", "1.5");
		AnimalBehavior deer = Deer(2);
		Assert.Equal(7, deer.state);
		Assert.True(deer.GetComponent<Animation>()["DeerRunDeath"].enabled);
		Assert.Equal(new[] { "DeerDie", "DeerFall" }, deer.GetComponent<AudioSource>().played.Select(c => c.name));
		Wait(10);
		Assert.Null(GameObject.Find("Deer2"));
	}

	[Fact]
	public void ADeerTurnsTheShortWayToAWalkPointOnItsLeft() {
		ScriptTests.Run("deer");
		AnimalBehavior deer = Deer(1);
		// The yaw is read back from the local Euler angles, so a turn to the left shows up as 295
		// to 305 degrees.
		deer.walkPoints[0].position = new Vector3(-20, 0, -5);
		deer.state = 1;
		Wait(3.5f);
		Assert.Equal(1, deer.state);
		Assert.InRange(deer.transform.localEulerAngles.y, 295f, 305f);
	}

	[Fact]
	public void StopFreezesTheHerdUntilAHitThatSetsItRunning() {
		ScriptTests.Run("deer", "wait", "3", "stop", "1", "wait", "0.1");
		Vector3 first = Deer(1).transform.position, second = Deer(2).transform.position;
		// The positions taken after the stop must not change over a further second.
		Wait(1);
		Assert.Equal(first, Deer(1).transform.position);
		Assert.Equal(second, Deer(2).transform.position);
		Deer(2).GotHit("Body shot", "Body");
		Assert.Equal(4, Deer(2).state);
		// The shot text is still up 1.4 seconds after the hit and gone 0.2 seconds later, so it
		// lasts between those two times.
		Wait(1.4f);
		Assert.Equal(new[] { "Body shot" }, ShotTexts());
		Assert.Equal("DeerCry", Deer(2).GetComponent<AudioSource>().played.Single().name);
		Assert.Equal(3, Deer(1).state);
		Assert.NotEqual(first, Deer(1).transform.position);
		Wait(0.2f);
		Assert.Empty(ShotTexts());
	}
}
