/*
 * Tests run the fire scene with counts of water hits ("hit") or other hits ("hit-dry"). They check
 * the fire's health, its particle emitters, its tag, the smoke, its sounds and the health bar
 * drawn through GUI.
 */
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>FireScript in the start's fire scene.</summary>
public class FireTests {

	static ParticleEmitter Core(string name) {
		return GameObject.Find(name).GetComponent<ParticleEmitter>();
	}

	[Fact]
	public void WaterPutsTheFireOutAndTheSoundPlaysOnce() {
		ScriptTests.Run("fire", "hit", "1000", "hit", "5", "wait", "1");
		GameObject fire = GameObject.Find("Fire");
		Assert.Equal(0, FireScript.fireHealth);
		Assert.False(Core("OuterCore").emit || Core("InnerCore").emit);
		Assert.Equal("Untagged", fire.tag);
		// The smoke object ends up at local height 0.
		Assert.Equal(0f, GameObject.Find("Smoke").transform.localPosition.y);
		Assert.Equal(new[] { "FireExtinguished" }, fire.GetComponent<AudioSource>().played.Select(c => c.name));
	}

	[Fact]
	public void OnlyWaterCountsAndEachThresholdCutsOnce() {
		ScriptTests.Run("fire", "hit-dry", "50", "hit", "300");
		// The two health checks in this test fit 10 health per water hit from 10000: 300 hits
		// leave 7000 and 751 hits leave 2490. The 50 dry hits cost nothing.
		Assert.Equal(7000, FireScript.fireHealth);
		Assert.Equal(60f, Core("OuterCore").maxEmission);
		ScriptTests.Run("fire", "hit", "751", "wait", "1");
		Assert.Equal(2490, FireScript.fireHealth);
		// By 2490 health, three cuts of 0.5, 0.65 and 0.5 apply to the emission, each cut applied
		// only once.
		Assert.Equal(60 * 0.5f * 0.65f * 0.5f, Core("OuterCore").maxEmission, 3);
		Assert.Equal(20 * 0.5f * 0.65f * 0.5f, Core("InnerCore").minEmission, 3);
		Assert.Equal(new[] { 2f, 1f }, new[] { Core("OuterCore").maxSize, Core("InnerCore").maxSize });
	}

	[Fact]
	public void TheHealthBarShrinksFlashesRedFadesAndHidesWhilePaused() {
		ScriptTests.Run("fire", "hit", "500");
		// Right after the hits the bar is drawn with green near zero, so it flashes red.
		Assert.True(GUI.drawn.Single().color.g < 0.1f);
		ScriptTests.Run("fire", "hit", "500", "wait", "5");
		// 500 hits at 10 each leave half of 10000, so the bar is 190 * 0.5 = 95 wide.
		Assert.InRange(GUI.drawn.Single().rect.width, 190 * 0.5f - 0.1f, 190 * 0.5f + 0.1f);
		Assert.Equal(1f, GUI.drawn[0].color.g);
		ScriptTests.Run("fire", "hit", "500", "pause", "wait", "0.1");
		Assert.Empty(GUI.drawn);
	}
}
