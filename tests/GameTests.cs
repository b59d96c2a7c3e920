/*
 * Plays the game through Program.Play and checks positions, scales, light ranges and printed texts
 * after set numbers of frames, each a thirtieth of a second. The engine's state is static and
 * shared by all tests (the level list, Time.time, the held keys, GUI.shown), so the tests run one
 * at a time. Laying out the level anew does not reset Time.time, so timed checks count from the
 * time a test begins. Some tests set a position, scale or light range directly between lines to
 * force a case.
 */
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Each test lays out "space" with the start's own builder and plays typed lines as the start does,
// without the background, whose texture costs a tenth of a second a frame, but in its own test.
public class GameTests {
	public GameTests() {
		Program.Open();
		Drop("background");
	}

	static Transform Find(string name) { return GameObject.Find(name).transform; }
	static void Drop(string name) { UnityEngine.Object.Destroy(GameObject.Find(name)); }

	[Fact]
	public void TypedLinePlaysItsFramesAndPrints() {
		float begin = Time.time;
		// Q is not a KeyCode, so the line is refused, and the unchanged Time.time shows that no
		// frame was played.
		Assert.StartsWith("Type KEYS FRAMES", Program.Play("W+Q 30"));
		Assert.Equal(begin, Time.time);
		string shown = Program.Play("W 30");
		Assert.Equal(6, Find("player").position.y, 2);
		// Thirty frames of 1/30 s each advance the clock by exactly one second.
		Assert.StartsWith($"time {begin + 1:0.00}: blackHole at", shown);
		Assert.EndsWith("stars left 10\nStars Absorbed: 0 / 10\nAbsorb ten stars to be bigger than the other black hole!\n", shown);
	}

	[Fact]
	public void BackgroundShowsGreyPerlinNoise() {
		Program.Open();
		Program.Play("- 1");
		Texture2D texture = (Texture2D)GameObject.Find("background").GetComponent<Renderer>().material.mainTexture;
		Assert.Equal((2048, 2048), (texture.width, texture.height));
		Color[] pixels = texture.GetPixels();
		foreach(int i in new[] { 0, 777777, pixels.Length - 1 }) {
			// For index 777777 the column is 777777 % 2048 = 1585 and the row is 777777 / 2048 =
			// 379, so the test expects noise at ((1.2 + 1585) / 22528, (.34 + 379) / 22528).
			float sample = Mathf.PerlinNoise((1.2f + i % 2048) / (2048 * 11f), (.34f + i / 2048) / (2048 * 11f));
			Assert.Equal(new Color(sample, sample, sample), pixels[i]);
		}
		Assert.NotEqual(pixels[0], pixels[pixels.Length - 1]);
	}

	[Theory]
	[InlineData("DownArrow", 0, -6)]
	[InlineData("A", -6, 0)]
	[InlineData("RightArrow", 6, 0)]
	public void KeysMoveThePlayerAtItsSpeed(string key, float x, float y) {
		Program.Play(key + " 30");
		Assert.Equal(x, Find("player").position.x, 2);
		Assert.Equal(y, Find("player").position.y, 2);
	}

	[Fact]
	public void PlayerStopsAtTheEdges() {
		// The rival is dropped so that it cannot end the game during the long drive to the
		// corners.
		Drop("sMBH");
		// 400 frames at 6 units a second would carry the player about 80 units, so stopping near
		// (64, 40) shows the limit.
		Program.Play("W+D 400");
		Assert.InRange(Find("player").position.x, 64, 64.25f);
		Assert.InRange(Find("player").position.y, 40, 40.25f);
		Program.Play("S+A 800");
		Assert.InRange(Find("player").position.x, -64.25f, -64);
		Assert.InRange(Find("player").position.y, -40.25f, -40);
	}

	[Fact]
	public void BlackHoleTrailsAndTheCameraFollowsIt() {
		Program.Play("W 30");
		// After one second the player is at 6, but the black hole trails at 4.6 and the camera
		// further back at 3.6; three more idle seconds let both catch up.
		Assert.Equal(4.6f, Find("blackHole").position.y, 1);
		Assert.Equal(3.6f, Camera.main.transform.position.y, 1);
		Program.Play("- 90");
		Assert.Equal(6, Find("blackHole").position.y, 1);
		Assert.Equal(6, Camera.main.transform.position.y, 1);
		Assert.Equal(-10, Camera.main.transform.position.z);
	}

	[Fact]
	public void StarsDrainNearTheBlackHoleAndAreAbsorbed() {
		Program.Play("- 30");
		sunScript[] suns = UnityEngine.Object.FindObjectsOfType<sunScript>();
		Color[] colours = { new Color(1, 0.5f, 0), new Color(1, 0.8f, 0), new Color(0.6f, 1, 0), new Color(1, 0.3f, 0) };
		foreach(sunScript sun in suns) {
			Assert.Contains(sun.light.color, colours);
			Assert.Equal(10, sun.light.range);
		}
		// A light range of 3.5 leads to absorption within one frame, but 3.6 does not and is left
		// unchanged for that frame.
		suns[0].light.range = 3.5f;
		suns[1].light.range = 3.6f;
		string shown = Program.Play("- 1");
		Assert.False(suns[0].gameObject);
		Assert.Equal(3.6f, suns[1].light.range);
		Assert.Contains("Stars Absorbed: 1 / 10", shown);
		suns[1].light.range = 10;
		Program.Play("W 30");
		Assert.Equal(7, Find("player").position.y, 2);
		Assert.InRange(Find("blackHole").localScale.x, 1.9f, 2);
		float range = suns[2].light.range;
		Program.Play("- 30");
		// Over 30 idle frames the range falls by 1, which is one unit a second.
		Assert.Equal(range - 1, suns[2].light.range, 3);
	}

	[Theory]
	[InlineData(1.01f, true)]
	[InlineData(1, false)]
	public void AtContactOnlyABiggerRivalKills(float scale, bool kills) {
		Find("sMBH").position = new Vector3(1, 0, 0);
		Find("sMBH").localScale = new Vector3(scale, scale, scale);
		Assert.Equal(kills, Program.Play("- 15").Contains("Press 'R' to restart"));
		// With a scale of 1.01 the rival wins, and with an equal scale of 1 the player wins; after
		// 15 frames the loser has shrunk to 0.5 and is gone 30 frames later.
		Assert.Equal(0.5f, Find(kills ? "blackHole" : "sMBH").localScale.x, 1);
		Program.Play("- 30");
		Assert.Equal(kills, !GameObject.Find("blackHole"));
		Assert.Equal(kills, (bool)GameObject.Find("sMBH"));
	}

	[Fact]
	public void TenStarsBeatTheChasingRival() {
		Program.Play("W 30");
		// After one second the rival has moved 4.4 units from its start at (60, 40).
		Assert.Equal(4.4f, Vector3.Distance(new Vector3(60, 40, 0), Find("sMBH").position), 2);
		Program.Play("- 900");
		Assert.False(GameObject.Find("sMBH"));
		Assert.Equal(new[] { "You win", "Press 'R' to restart" }, GUI.shown);
	}

	[Fact]
	public void ObjectiveShowsTenSecondsThenFadesOverTwo() {
		Drop("sMBH");
		// 345 frames make 11.5 s, while the text is still fading; the next 21 frames pass 12 s,
		// and the text is gone.
		Assert.Contains("Absorb ten stars", Program.Play("- 345"));
		Assert.DoesNotContain("Absorb ten stars", Program.Play("- 21"));
	}

	[Theory]
	[InlineData("playing", false)]
	[InlineData("dead", true)]
	[InlineData("gone", true)]
	[InlineData("won", true)]
	public void RLaysOutSpaceAnewOnceTheGameIsOver(string state, bool restarts) {
		Program.Play("- 1");
		GameObject player = GameObject.Find("player");
		if(state == "dead") player.GetComponent<playerScript>().SetDead(true);
		if(state == "gone") Drop("blackHole");
		// Passing 50 to AddGrowth stands for a won game here.
		if(state == "won") player.GetComponent<playerScript>().AddGrowth(50);
		Program.Play("R 1");
		// A restart builds a new player object, so finding a different instance shows that space
		// was laid out again.
		Assert.Equal(restarts, GameObject.Find("player") != player);
	}
}
