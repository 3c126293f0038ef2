/*
 * Plays seeded runs through the test scene helpers and checks the scenery's visible state: theme
 * materials on pooled segments, obstacle shapes at spawn, pickups and collapsing ground, moving
 * background and lights, and interface animation. Each test begins with Scene.Start, which clears
 * the engine and seeds the random state. Tests that play also call Run.NewGame to limit the level
 * to the named segment kinds, then usually Run.Start. Assertions read materials, active flags and
 * transforms directly, after Scene.Do waits or Scene.RunUntil has stepped frames.
 */
using System.Linq;
using PathologicalGames;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class SceneryTests
{
	[Fact]
	public void SegmentsFromThePoolTakeTheNewGamesTheme()
	{
		Scene.Start(seed: 3);
		ThemeManager themes = ThemeManager.Instance;
		Run.NewGame(false, SegmentID.Segment_River);
		BiomeMaterialSet meadow = themes.GetBiomeMaterialSet(BiomeType.Meadow);
		Assert.All(Scene.All<Segment>(), segment => Assert.Equal(meadow.segmentTopMaterial.color, segment.transform.Find("Ground").GetComponent<Renderer>().sharedMaterials[0].color));
		// Plays at most ten games until the biome leaves Meadow, so a biome that never changes
		// ends the loop and fails the next assertion.
		for(int game = 0; game < 10 && themes.CurrentBiome == BiomeType.Meadow; game++)
		{
			Run.Start();
			Scene.RunUntil(() => Scene.IsOpen<GameOverView>());
			Scene.Do("press GameOverView OnPlayAgainButtonPress", "wait 0.1");
		}
		BiomeMaterialSet set = themes.GetBiomeMaterialSet(themes.CurrentBiome);
		Assert.NotEqual(BiomeType.Meadow, themes.CurrentBiome);

		// Every active segment, including ones taken back from the pool, must carry the new set's
		// top, bottom and fluid colours and that prop set's log mesh.
		foreach(Segment segment in Scene.All<Segment>())
		{
			Material[] ground = segment.transform.Find("Ground").GetComponent<Renderer>().sharedMaterials;
			Assert.Equal(set.segmentTopMaterial.color, ground[0].color);
			Assert.Equal(set.segmentBottomMaterial.color, ground[1].color);
			Assert.Equal(set.segmentFluidMaterial.color, segment.transform.Find("River").GetComponent<Renderer>().sharedMaterials[0].color);
			Assert.Equal("Log_" + themes.CurrentPropSet, segment.transform.Find("Log").GetComponent<MeshFilter>().sharedMesh.name);
		}
	}

	[Fact]
	public void ObstaclesTakeTheirShapeWhenSpawned()
	{
		Scene.Start(seed: 5);
		Run.NewGame(false, SegmentID.Segment_Pusher, SegmentID.Segment_Sweeper, SegmentID.Segment_River);
		Assert.All(Scene.All<Bridge>(), b => Assert.True(b.leftPlank.activeSelf && b.rightPlank.activeSelf));
		// Exactly one pusher arm is shown, since the check is an exclusive or.
		Assert.All(Scene.All<Pusher>(), p => Assert.True(p.arm1.activeSelf != p.arm2.activeSelf));
		// The top spins opposite the arms at half their speed; arms at 40 give a top at -20.
		Assert.All(Scene.All<Sweeper>(), s => Assert.Equal(-s.armsSpin.speed.z / 2, s.topSpin.speed.z));
		Assert.DoesNotContain(Scene.All<Transform>(), t => t.name == "Guide");

		Sweeper sweeper = Scene.All<Sweeper>()[0];
		float angle = sweeper.armsSpin.transform.localEulerAngles.z;
		Scene.Do("wait 0.5");
		Assert.NotEqual(angle, sweeper.armsSpin.transform.localEulerAngles.z);

		Run.Start();
		ScoreManager.Instance.SetScore(150);
		Transform river = LevelBuilder.Instance.segmentPrefabs.First(p => p.GetComponent<Segment>().id == SegmentID.Segment_River);
		// Twenty spawns at a score of 150 give enough draws that at least one bridge should lack
		// each plank.
		var bridges = Enumerable.Range(0, 20).Select(i => PoolManager.Pools["Pool"].Spawn(river).GetComponentInChildren<Bridge>()).ToList();
		Assert.Contains(bridges, b => !b.leftPlank.activeSelf);
		Assert.Contains(bridges, b => !b.rightPlank.activeSelf);
	}

	[Fact]
	public void WhatADestroyOnHitMeetsGoesBackToThePoolOrIsDestroyed()
	{
		Scene.Start();
		Run.NewGame(false, SegmentID.Segment_Plain);
		Run.Start();
		// Takes the gem nearest the runner, the one it should run through first.
		Gem gem = Scene.All<Gem>().OrderBy(g => Vector3.Distance(g.transform.position, Run.Runner.transform.position)).First();
		SpawnPool pool = PoolManager.Pools["Pool"];

		Scene.Do("wait 0.5");
		Assert.False(pool.IsSpawned(gem.transform));
		Assert.False(gem.gameObject.activeSelf);

		// Made with Instantiate, not spawned from the pool, so the hit should destroy it rather
		// than despawn it.
		Transform loose = Object.Instantiate(LevelBuilder.Instance.startSegmentPrefab.GetComponent<Segment>().gemPrefab);
		loose.position = Run.Runner.transform.position + Run.Runner.transform.forward * 0.3f;
		Scene.Do("wait 0.1");
		// Unity's bool conversion is false for a destroyed object.
		Assert.False(loose);
	}

	[Fact]
	public void CollapsingPiecesFallAndTheirSegmentIsRemoved()
	{
		Scene.Start();
		Run.NewGame(false, SegmentID.Segment_Plain);
		Run.Start();
		Segment first = Run.Segment;
		// Two turns carry the runner beyond the first segment, so it should start to collapse.
		Run.TurnAtEnd();
		Run.TurnAtEnd();
		Transform piece = first.transform.Find("Ground");

		Assert.True(first.Collapsing);
		Assert.True(piece.position.y < -1f);
		Scene.Do("wait 3");

		// Removed, then laid again ahead from the pool, whole.
		Assert.True(first.transform.position.z > Run.Runner.transform.position.z + 10f);
		Assert.False(first.Collapsing);
		// The ground piece is back at its resting height of -0.5.
		Assert.Equal(-0.5f, piece.localPosition.y);
	}

	[Fact]
	public void TheSceneryMovesAndTheLightsChange()
	{
		Scene.Start();
		Camera cam = Camera.main;
		Cloud cloud = Scene.All<Cloud>()[0];
		Light storm = Object.FindObjectOfType<LightningFX>().GetComponent<Light>();
		Light disco = Object.FindObjectOfType<DancefloorFX>().GetComponent<Light>();
		Color discoColor = disco.color;
		float cloudX = cloud.transform.localPosition.x;
		Assert.Equal(0, QualitySettings.antiAliasing);
		Assert.Equal("Sky", Object.FindObjectOfType<CameraSky>().transform.parent.name);
		Assert.Single(Object.FindObjectOfType<CameraSky>().transform.parent.Cast<Transform>());
		Assert.Equal(new Vector3(50, 330, 0), Object.FindObjectOfType<LightingAttributes>().targetlight.transform.localEulerAngles);
		Assert.True(Object.FindObjectOfType<ScaleToFillScreen>().transform.localScale.x > 100f);

		Scene.Do("wait 1");
		Assert.True(cloud.transform.localPosition.x < cloudX);
		Assert.NotEqual(discoColor, disco.color);
		// The lightning flash is random, so this step waits up to fifteen seconds for it.
		Assert.True(Scene.RunUntil(() => storm.intensity > 1.5f, 15));

		Transform clouds = cloud.transform.parent;
		float layerX = clouds.position.x;
		cam.transform.position += Vector3.right * 2f;
		Scene.Do("wait 0.1");
		// Moving the camera 2 to the right moves the cloud layer 1, half as far, checked to two
		// decimals.
		Assert.Equal(layerX + 1f, clouds.position.x, 2);

		cloud.transform.localPosition = new Vector3(cloud.despawnX, 0, 20);
		Scene.Do("wait 0.1");
		// A cloud that reaches despawnX wraps back to spawnX.
		Assert.Equal(cloud.spawnX, cloud.transform.localPosition.x, 0);
	}

	[Fact]
	public void TheInterfaceAnimatesZoomsAndClicks()
	{
		Scene.Start();
		Animation uiCamera = PerspectiveUICamera.Instance.GetComponent<Animation>();
		Scene.Do("press PreGameView OnClawMachineButtonPress");
		Assert.Equal("clawZoomInClip", uiCamera.playing);
		Assert.Contains("buttonPressSound", AudioSource.played);
		Assert.Contains("buttonReleaseSound", AudioSource.played);
		Scene.Do("press ClawMachineView Back");
		Assert.Null(uiCamera.playing);

		// Gives the hide animation a 0.3 second clip, shorter than the 0.6 second wait below.
		Resources.FindObjectsOfTypeAll<SpeechBubble>()[0].gameObject.AddComponent<Animation>()["SpeechBubbleHide"].clip.length = 0.3f;
		var overlay = (OverlayView)UIManager.OpenView(typeof(OverlayView));
		overlay.ShowSpeechBubble(Run.Runner.gameObject, "Tap!");
		overlay.HideSpeechBubble();
		// Showing again just after hiding must cancel the pending hide, so the bubble stays active
		// after the clip's length.
		overlay.ShowSpeechBubble(Run.Runner.gameObject, "Tap!");
		Image icon = overlay.GetComponentInChildren<ImageAnimation>().GetComponent<Image>();
		Sprite shown = icon.sprite;
		Scene.Do("wait 0.6");
		Assert.NotNull(shown);
		Assert.NotEqual(shown, icon.sprite);
		Assert.True(overlay.speechBubble.gameObject.activeSelf);
	}
}
