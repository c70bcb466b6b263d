/*
 * Drives the House and Creditos levels through Level.Run and Engine.Frame, and checks lights,
 * sanity, ghosts, items, doors and scene loads against fixed timings. House reseeds Random with 1
 * so that flicker values repeat from run to run. Most expected values are frame counts worked out
 * from the 1/60 s frame and the 0.02 s physics step.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

// The scripts share static fields: one test at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class GameTests
{
	/// <summary>
	/// Looked up on each use, because every load builds a new player.
	/// </summary>
	static paranoi Sanity => GameObject.Find("protagonista").GetComponent<paranoi>();
	static Light LightOf(string name) => GameObject.Find(name).GetComponent<Light>();

	static void House()
	{
		Random.InitState(1);
		Level.Load("House");
	}

	// Frames come every 1/60 s and physics steps every 0.02 s, so frame 6n+1 holds no step: the
	// button is pressed on such a frame.
	static void PressBetweenPhysicsSteps(string button)
	{
		// Once 6n frames have played, Time.time·60 rounds to 6n and the loop stops. Run then
		// presses the button and plays frame 6n+1; for example, frame 7 runs at 0.1167 s, before
		// the step due at 0.12 s.
		while (System.Math.Round(Time.time * 60) % 6 != 0)
			Engine.Frame();
		Level.Run(button);
	}

	[Fact]
	public void RoomLightsFlickerWithinTheirBandTimesEnergy()
	{
		House();
		var levels = new HashSet<float>();
		for (int i = 0; i < 120; i++) {
			Engine.Frame();
			Assert.InRange(LightOf("luz_sala").intensity, 4f, 6f);
			Assert.InRange(LightOf("luz_cuarto").intensity, 1f, 3f);
			levels.Add(LightOf("luz_sala").intensity);
		}
		Assert.True(levels.Count > 10);
		GameObject.Find("LightMaster").GetComponent<LightMaster>().energyLevel = 0.5f;
		Engine.Frame();
		// Sala's band is its level 5 ± 1 and cuarto's is 2 ± 1. An energy of 0.5 halves sala's
		// band to 2..3.
		Assert.InRange(LightOf("luz_sala").intensity, 2f, 3f);
	}

	[Fact]
	public void LightningAfterTheRestFlashesAndFadesTheGlobalLightAndShowsTheGhosts()
	{
		House();
		GameObject.Find("LightMaster").GetComponent<LightMaster>().lightningChance = 1;
		var thunder = GameObject.Find("ETF_M_Thunder").GetComponent<ParticleSystem>();
		Level.Run("go sotano");
		Sanity.paranoiLevel = 45;
		Level.Run("2");
		var ghosts = Sanity.fantasmoList.ToList();
		Assert.NotEmpty(ghosts);
		Level.Run("go cuarto");
		Sanity.paranoiLevel = 60;
		Level.Run("0.9");
		Assert.False(thunder.isPlaying);
		Assert.Equal(0, LightOf("Global Light").intensity);

		for (int i = 0; i < 10 && !thunder.isPlaying; i++)
			Engine.Frame();
		Assert.True(thunder.isPlaying);
		float flash = LightOf("Global Light").intensity;
		Assert.InRange(flash, 1.99f, 4f);
		Assert.All(ghosts, g => Assert.InRange(g.GetComponent<SpriteRenderer>().color.a, 0.95f, 1f));
		Level.Run("0.5");
		// "0.5" plays 30 frames. By then the flash must have dropped by exactly 0.3 and every
		// ghost's alpha must be 0.5.
		Assert.Equal(flash - 0.3f, LightOf("Global Light").intensity, 3);
		Assert.All(ghosts, g => Assert.Equal(0.5f, g.GetComponent<SpriteRenderer>().color.a));
	}

	[Fact]
	public void SanityDrainsInTheDarkAndDimRoomsAndComesBackInTheLitOne()
	{
		House();
		Level.Run("go sotano");
		Level.Run("1");
		// "go" plays one frame and "1" plays 60 more, so the expectation charges 0.12 for each of
		// 61 frames in sotano. The slider must track the level.
		Assert.Equal(100 - 61 * 0.12f, Sanity.paranoiLevel, 2);
		Assert.Equal(Sanity.paranoiLevel, Sanity.cordura.value, 2);
		Assert.Empty(Sanity.fantasmoList);

		float level = Sanity.paranoiLevel;
		Level.Run("go cuarto");
		Level.Run("1");
		Assert.Equal(level - 61 * 0.06f, Sanity.paranoiLevel, 2);
		Assert.Equal(Sanity.paranoiLevel, Sanity.cordura.value, 2);

		level = Sanity.paranoiLevel;
		Level.Run("go sala");
		Level.Run("1");
		Assert.Equal(level + 61 * 0.1f, Sanity.paranoiLevel, 2);
		Assert.Equal(Sanity.paranoiLevel, Sanity.cordura.value, 2);
	}

	[Fact]
	public void GameOverLoadsOnceSanityReachesZero()
	{
		House();
		Level.Run("go sotano");
		Sanity.paranoiLevel = 0.1f;
		// "0.01" plays round(0.6) = 1 frame. The first frame brings the level to 0 and the second
		// loads GameOver. The end of that second frame empties the world, so protagonista is gone.
		Level.Run("0.01");
		Assert.Equal(0, Sanity.paranoiLevel);
		Assert.Null(Engine.loadedScene);
		Level.Run("0.01");
		Assert.Equal("GameOver", Engine.loadedScene);
		Assert.Null(GameObject.Find("protagonista"));
	}

	[Fact]
	public void GhostsAppearBelowFiftyAtMostSixAndGoOnRecovery()
	{
		House();
		Level.Run("go sotano");
		Sanity.paranoiLevel = 49;
		Level.Run("5");
		var ghosts = Sanity.fantasmoList.ToList();
		Assert.Equal(6, ghosts.Count);
		Assert.All(ghosts, g => Assert.Same(GameObject.Find("FantasmosAll").transform, g.transform.parent));

		Sanity.paranoiLevel = 60;
		Level.Run("go sala");
		Assert.Empty(Sanity.fantasmoList);
		// One frame in sala must empty the list. Assert.False(g) uses the bool conversion, which
		// turns false once the object has left the world.
		Assert.All(ghosts, g => Assert.False(g));
	}

	[Fact]
	public void Fire1TakesThePropAndItIsGoneShortlyAfter()
	{
		House();
		Level.Run("go Fusil");
		Level.Run("1");
		Assert.False(take_objects.fusible);
		PressBetweenPhysicsSteps("Fire1");
		// "0.02" plays one frame. The prop must still exist after 9 more frames and be gone 6
		// frames after that.
		Level.Run("0.02");
		Assert.True(take_objects.fusible);
		Level.Run("0.15");
		Assert.NotNull(GameObject.Find("Fusil"));
		Level.Run("0.1");
		Assert.Null(GameObject.Find("Fusil"));
	}

	[Fact]
	public void SacuaDoorNeedsTheKeyThenMovesThePlayerToCuasa()
	{
		House();
		var player = GameObject.Find("protagonista").transform;
		Level.Run("go sacua");
		Level.Run("Fire3");
		// Without the key, pressing Fire3 at sacua leaves the player at x = 9 two seconds later.
		Level.Run("2");
		Assert.Equal(9f, player.position.x);
		// A go to a missing object moves nothing and plays no frame.
		Assert.StartsWith("unknown", Level.Run("go nowhere"));

		Level.Run("go llave");
		Level.Run("Fire1");
		Level.Run("0.02");
		Assert.True(take_objects.llave);
		Level.Run("go sacua");
		PressBetweenPhysicsSteps("Fire3");
		// "1.3" is 78 frames, after which the player must still be at sacua. Within 9 more frames
		// the player must stand on cuasa at x = 21.
		Level.Run("1.3");
		Assert.Equal(9f, player.position.x);
		Level.Run("0.15");
		Assert.Equal(21f, player.position.x);
		Assert.Equal("cuarto", Sanity.curRoom.name);
	}

	[Fact]
	public void CreditsLoadTheMenuAfterFourteenSeconds()
	{
		Level.Load("Creditos");
		// Load's frame plus 834 more make 13.9 s with no load yet; 12 further frames must load
		// Menu.
		Level.Run("13.9");
		Assert.Null(Engine.loadedScene);
		Level.Run("0.2");
		Assert.Equal("Menu", Engine.loadedScene);
	}

	[Fact]
	public void SpotlightLeavesItsParentAndFlickersBetweenItsBounds()
	{
		House();
		for (int i = 0; i < 120; i++) {
			Engine.Frame();
			Assert.InRange(LightOf("Spotlight1").intensity, 0.25f, 0.5f);
		}
		Assert.Null(GameObject.Find("Spotlight1").transform.parent);
	}

	[Fact]
	public void LightMasterTurnsANamedIndoorLightOffAndOnAgain()
	{
		House();
		Assert.Contains("luz_sala=off", Level.Run("send LightMaster turnOffLightName luz_sala"));
		Assert.True(LightOf("luz_cuarto").enabled);
		Level.Run("send LightMaster turnOnLightName luz_sala");
		Assert.True(LightOf("luz_sala").enabled);
	}

	[Fact]
	public void UpdateClosestLightPicksTheIndoorLightNearestThePlayer()
	{
		House();
		Level.Run("go ETF_M_Thunder");
		Level.Run("send protagonista updateClosestLight");
		// From (30, 20), luz_cuarto at (30, 3) is 17 away and luz_sala at (0, 3) is about 34.5
		// away. From sotano at (0, -30), luz_sala is 33 away against about 44.6 for luz_cuarto.
		Assert.Equal("luz_cuarto", Sanity.nearestLight.name);
		Level.Run("go sotano");
		Level.Run("send protagonista updateClosestLight");
		Assert.Equal("luz_sala", Sanity.nearestLight.name);
	}
}
