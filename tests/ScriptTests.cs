using UnityEngine;
using Xunit;

// The engine stand-in is one static scene, so the tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>The small scripts, each through its scene in the start.</summary>
public class ScriptTests {

	internal static void Run(params string[] args) {
		Assert.Equal(0, Program.Main(args));
	}

	[Fact]
	public void CalibrationMakesLaterReadingsOffsetsFromTheStoredTilt() {
		// The first triple is stored as the tilt, and the second reads back as its offset from it:
		// 0.4-0.1, 0-0.2, -0.5-(-1) gives 0.3, -0.2, 0.5.
		Run("calibrate", "0.1", "0.2", "-1", "0.4", "0", "-0.5");
		Vector3 v = AccelerometerCalibrator.CalliberatedInput;
		Assert.Equal(new[] { 0.3f, -0.2f, 0.5f }, new[] { v.x, v.y, v.z }, new FloatComparer());
	}

	[Fact]
	public void LoadingAsksForTheNextLevelOnlyAfterThreeSeconds() {
		Run("loading", "2.9");
		// -1 is requestedLevel's value when LoadLevel was never called.
		Assert.Equal(-1, Application.requestedLevel);
		Run("loading", "3.1");
		Assert.Equal(1, Application.requestedLevel);
	}

	[Fact]
	public void LodGivesTheMainCameraItsDistances() {
		Run("lod", "100", "50", "0", "25");
		Assert.Equal(new float[] { 100, 50, 0, 25 }, Camera.main.layerCullDistances[..4]);
	}

	[Fact]
	public void PivotTurnsTheMeshHalfWayRoundY() {
		// A half turn round Y negates x and z, so (1,2,3) becomes (-1,2,-3).
		Run("pivot", "1,2,3", "-2,0.5,4");
		Vector3[] v = GameObject.Find("Model").GetComponent<MeshFilter>().mesh.vertices;
		Assert.Equal(new[] { -1f, 2, -3, 2, 0.5f, -4 }, new[] { v[0].x, v[0].y, v[0].z, v[1].x, v[1].y, v[1].z }, new FloatComparer());
	}
}

class FloatComparer : System.Collections.Generic.IEqualityComparer<float> {
	public bool Equals(float a, float b) { return System.Math.Abs(a - b) < 1e-4; }
	/// <summary>
	/// The constant hash keeps values that are equal within the tolerance in the same bucket.
	/// </summary>
	public int GetHashCode(float f) { return 0; }
}
