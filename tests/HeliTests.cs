/*
 * Tests run the heli scene with start, slider, climb and collision commands. They check the
 * helicopter's position, speed, damage, sounds and the button rectangles drawn through GUI. Drawn
 * finds a button's rectangle by the name of its texture.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>HeliController and FlightOnHit in the start's heli scene.</summary>
public class HeliTests {

	static GameObject Heli() {
		return GameObject.Find("Helicopter");
	}

	static Rect Drawn(string button) {
		// Single throws unless exactly one drawn texture has that name.
		return GUI.drawn.Single(d => d.texture.name == button).rect;
	}

	[Fact]
	public void TheStartButtonRollsTheCraftOffThenItFliesAtTheSlidersSpeed() {
		ScriptTests.Run("heli", "press", "start", "slider", "5", "wait", "5");
		Assert.True(Heli().GetComponent<HeliController>().start);
		// The slider clamps its value into minValue..maxValue; reading 12 after asking for 5 fits
		// that clamp.
		Assert.Equal(12f, GameObject.Find("Slider2D").GetComponent<Slider>().value);
		Assert.InRange(Heli().transform.position.z, 1f, 50f);
		Assert.Equal("TakeOff", GameObject.Find("Main Camera").GetComponent<AudioSource>().played.Single().name);
		ScriptTests.Run("heli", "press", "start", "slider", "5", "wait", "12", "slider", "16", "wait", "0.02");
		float z = Heli().transform.position.z;
		Assert.True(RotateTyres.rotateTyre);
		ScriptTests.Run("heli", "press", "start", "slider", "5", "wait", "12", "slider", "16", "wait", "1.02");
		Assert.Equal(16f, HeliController.currentSpeed);
		// The two runs differ by one second after the slider reaches 16, so the expected 32 units
		// is twice currentSpeed per second.
		Assert.Equal(2 * 16f, Heli().transform.position.z - z, 1);
		Assert.Equal(61f, Heli().transform.position.y, 3);
	}

	[Theory]
	[InlineData("Landing", false, 1000)]
	[InlineData("Barrier", false, 0)]
	[InlineData("Scene", false, -100)]
	[InlineData("Tree", true, -400)]
	[InlineData("Landing", true, 900)]
	public void ContactsCostDamageByTagAndSpeed(string tag, bool fast, int hp) {
		// The fast case reaches slider speed 16 before the contact; the slow case meets it at
		// rest.
		if(fast)
			ScriptTests.Run("heli", "engine", "slider", "12", "wait", "12", "slider", "16", "wait", "0.1");
		else
			ScriptTests.Run("heli");
		GameObject heli = Heli();
		Program.Collide(heli, tag);
		Engine.Step(Program.Frame);
		Assert.Equal(hp, heli.GetComponent<DamageManager>().HP);
		// Implicit bool is false once the object is destroyed, so the helicopter survives only
		// with HP above zero.
		Assert.Equal(hp > 0, (bool)heli);
		Assert.Equal(tag != "Landing", heli.GetComponent<AudioSource>().played.Any(c => c.name == "CarCrash"));
		// The sound played at a point is heard once for every fast contact and for a slow Scene
		// contact.
		Assert.Equal(fast || tag == "Scene", AudioSource.playedAtPoint.Count == 1);
	}

	[Fact]
	public void ClimbWorksOnlyInFlightAndAButtonLiftedAwayFromItIsReleased() {
		ScriptTests.Run("heli", "press", "climb", "wait", "1");
		Assert.Equal(61f, Heli().transform.position.y);
		ScriptTests.Run("heli", "engine", "slider", "12", "wait", "12", "press", "climb", "wait", "1");
		Assert.InRange(Heli().transform.position.y, 72f, 74f);
		Assert.Equal(0.205f * 480, Drawn("Forward").width, 3);
		ScriptTests.Run("heli", "engine", "slider", "12", "wait", "12", "press", "climb", "wait", "1", "release", "climb", "outside", "wait", "9");
		Assert.Equal(0.18f * 480, Drawn("Forward").width, 3);
		float y = Heli().transform.position.y;
		// One more frame leaves the height unchanged, so the climb stopped when the button was
		// released outside.
		Engine.Step(Program.Frame);
		Assert.Equal(y, Heli().transform.position.y);
	}
}
