/*
 * Plays runs through the Scene host and Run helpers and checks the runner, level, camera, score,
 * gems, sounds and views. Run.NewGame chooses whether the tutorial is on and which segment type
 * the level uses, Run.Start begins running and Run.TurnAtEnd makes the turn at a segment's end.
 * Collapsing, falling, crushing and drowning each kill the runner and open the game over view, and
 * AudioSource.played and Host.Look record the sounds and effects the asserts look for.
 */
using System.Linq;
using System.Reflection;
using PathologicalGames;
using UnityEngine;
using Xunit;

public class RunTests
{
	[Fact]
	public void TheTitleScreenShowsALaidLevelWithTheRunnerAtItsStart()
	{
		Scene.Start();
		Scene.Do("wait 1");

		Assert.True(Scene.IsOpen<PreGameView>());
		Assert.Equal(0f, Object.FindObjectOfType<PreGameView>().fadeImage.targetGroup.alpha);
		// The title scene already has at least segmentsAhead segments laid, with the runner
		// standing still at the start.
		Assert.True(Scene.All<Segment>().Length >= LevelBuilder.Instance.segmentsAhead);
		Assert.Equal(LevelBuilder.Instance.StartPosition, Run.Runner.transform.position);
		Assert.False(Run.Runner.Alive);
	}

	[Fact]
	public void AGoodRunTurnsAtEachEndScoresTheDistanceAndLaysTheLevelAhead()
	{
		Scene.Start();
		Run.NewGame(false, SegmentID.Segment_Plain);
		Camera cam = Camera.main;
		float cameraOffset = cam.transform.position.z - Run.Runner.transform.position.z;
		Vector3 cameraStart = cam.transform.position, cameraMoves = Vector3.zero;
		// Adds up every move the camera reports, so the sum can be compared with how far it really
		// went.
		System.Action<Vector3> onMove = delta => cameraMoves += delta;
		CameraFollow.OnCameraMove += onMove;
		Run.Start();
		Assert.True(Scene.IsOpen<HUDView>());

		// Twelve turns go both ways, as the turn sounds show, and lay many new segments.
		for(int turn = 0; turn < 12; turn++)
		{
			Run.TurnAtEnd();
		}

		Assert.True(Run.Runner.Alive);
		// The score is the z distance in run units, rounded down, and may lag by one: at z = 50.4
		// with a unit of 5 it is 9 or 10.
		int score = Mathf.FloorToInt(Run.Runner.transform.position.z / GameConstants.runUnitDistance);
		Assert.InRange(ScoreManager.Instance.GameScore, score - 1, score);
		Assert.Equal(ScoreManager.Instance.GameScore.ToString(), HUDView.Instance.scoreText.text);
		Assert.Contains("charTurnLeftSound", AudioSource.played);
		Assert.Contains("charTurnRightSound", AudioSource.played);
		Assert.Contains("runnerTurnSound", AudioSource.played);
		// The camera keeps its z offset from the runner to one decimal place.
		Assert.Equal(cameraOffset, cam.transform.position.z - Run.Runner.transform.position.z, 1);
		CameraFollow.OnCameraMove -= onMove;
		Assert.Equal((cam.transform.position - cameraStart).z, cameraMoves.z, 1);
		// After twelve turns the segment count stays between 10 and 14, so the level does not grow
		// with each turn.
		Assert.InRange(Scene.All<Segment>().Length, 10, 14);
		Assert.Empty(Engine.Exceptions);
	}

	[Fact]
	public void ASegmentTheRunnerStaysOnCollapsesUnderIt()
	{
		Scene.Start();
		Run.NewGame(true, SegmentID.Segment_Plain);
		Run.Start();
		Assert.True(Scene.RunUntil(() => Scene.IsOpen<OverlayView>()));

		// Waits the collapse delay plus the fall time plus one second.
		Scene.Do("wait " + (Run.Segment.collapseDelay + Run.Segment.GetComponentInChildren<Collapse>().fallDuration + 1));

		Assert.False(Run.Runner.Alive);
		Assert.True(Scene.IsOpen<GameOverView>());
		// Reads the private static OnPlayerTap event by reflection; the dead runner's controller
		// must not be among its targets, and a null field means no subscriber.
		var taps = (System.Delegate)typeof(TutorialManager).GetField("OnPlayerTap", BindingFlags.NonPublic | BindingFlags.Static).GetValue(null);
		Assert.DoesNotContain(Run.Runner.GetComponent<CharController>(), taps == null ? new object[0] : taps.GetInvocationList().Select(d => d.Target));
	}

	[Fact]
	public void ATapInAJumpBoxJumpsTheGap()
	{
		Scene.Start();
		Run.NewGame(false, SegmentID.Segment_3x1);
		// With startSegments set to 1, PrepareGame rebuilds the level before the run.
		LevelBuilder.Instance.startSegments = 1;
		GameManager.Instance.PrepareGame();
		Scene.Do("wait 0.1");
		Run.Start();
		Run.TurnAtEnd();
		// Taps once the runner is under 3.8 units from the segment end; half a second later it has
		// landed at height 0 within 2 units of its segment's end.
		Scene.RunUntil(() => Run.Segment.DistanceToEnd(Run.Runner.transform.position) < 3.8f);

		Scene.Do("tap", "wait 0.1");
		Assert.Contains("charJumpSound", AudioSource.played);
		Assert.True(Run.Runner.transform.position.y > 0.1f);

		Scene.Do("wait 0.4");
		Assert.True(Run.Runner.Alive);
		Assert.Equal(0f, Run.Runner.transform.position.y, 2);
		Assert.True(Run.Segment.DistanceToEnd(Run.Runner.transform.position) < 2f);
	}

	[Fact]
	public void NoTapAtTheEndFallsAndEndsTheRun()
	{
		Scene.Start();
		Run.NewGame(false, SegmentID.Segment_Plain);
		int ended = 0;
		System.Action onEnd = () => ended++;
		GameManager.OnGameEnd += onEnd;
		Run.Start();

		// Off the edge it falls from rest, not at the speed of its time on the ground.
		Scene.RunUntil(() => Run.Runner.transform.position.y < 0f);
		Assert.True(Run.Runner.transform.position.y > -0.1f);
		Scene.Do("wait 3");
		GameManager.OnGameEnd -= onEnd;

		// The game end event fires exactly once for the fall.
		Assert.Equal(1, ended);
		Assert.True(Run.Runner.deathExclamation.activeSelf);
		Assert.Contains("charPreFallSound", AudioSource.played);
		Assert.Contains("charFallSound", AudioSource.played);
		Assert.True(Scene.IsOpen<GameOverView>());
		Assert.False(Scene.IsOpen<HUDView>());
		// The camera stays more than 15 units above the falling runner.
		Assert.True(Camera.main.transform.position.y > Run.Runner.transform.position.y + 15);
	}

	[Fact]
	public void ACrushBoxCrushesTheRunner()
	{
		Scene.Start();
		Run.NewGame(false, SegmentID.Segment_Plain);
		Run.Start();
		var box = new GameObject("Crush Box");
		box.layer = LayerMask.NameToLayer("CrushBox");
		box.AddComponent<BoxCollider>().isTrigger = true;
		// A trigger on the CrushBox layer one unit behind the runner crushes it, flattening its y
		// scale below 0.1.
		box.transform.position = Run.Runner.transform.position + Run.Runner.transform.forward * -1f;

		Scene.Do("wait 0.5");

		Assert.False(Run.Runner.Alive);
		Assert.True(Run.Runner.transform.localScale.y < 0.1f);
		Assert.Contains("charCrushSound", AudioSource.played);
		Assert.Contains("playerCrushEffect", Host.Look());
		Assert.True(Scene.IsOpen<GameOverView>());
	}

	[Fact]
	public void TheRiverDrownsARunnerWithNoPlankUnderIt()
	{
		Scene.Start();
		Run.NewGame(false, SegmentID.Segment_River);
		foreach(Bridge bridge in Scene.All<Bridge>())
		{
			// Hiding both planks of every bridge leaves no footing over the river.
			bridge.leftPlank.SetActive(false);
			bridge.rightPlank.SetActive(false);
		}
		Run.Start();

		Scene.Do("wait 1");

		Assert.False(Run.Runner.Alive);
		Assert.Contains("charDrownSound", AudioSource.played);
		Assert.Contains("playerDrownEffect", Host.Look());
		// Drowning disables every renderer of the runner, inactive ones included.
		Assert.All(Run.Runner.GetComponentsInChildren<Renderer>(true), r => Assert.False(r.enabled));
		Assert.True(Scene.IsOpen<GameOverView>());
	}

	[Fact]
	public void GemsOnThePathAreCountedAndSaved()
	{
		string folder = Scene.Start();
		Run.NewGame(false, SegmentID.Segment_Plain);
		Run.Start();
		// A rock on the CrushBox layer at the furthest gem ends the run there, which leaves the
		// count at 2.
		var rock = new GameObject("Rock", typeof(BoxCollider), typeof(Rigidbody));
		rock.layer = LayerMask.NameToLayer("CrushBox");
		rock.GetComponent<Rigidbody>().useGravity = false;
		rock.transform.position = Scene.All<Gem>().OrderBy(g => g.transform.position.z).Last().transform.position;

		Scene.Do("wait 0.8");
		Assert.Equal(2, GemManager.Instance.Gems);
		Assert.Equal("2", HUDView.Instance.coinsText.text);
		Assert.Contains("gemPickUpEffect", Host.Look());

		Scene.Do("wait 3");
		// The count is saved after the game ends, without a background step.
		Scene.Start(folder);
		Assert.Equal(2, GemManager.Instance.Gems);
	}

	[Fact]
	public void SegmentsLaidAgainFromThePoolCarryAllTheirGems()
	{
		Scene.Start();
		Run.ToGameOver();
		int gems = GemManager.Instance.Gems;

		Run.NewGame(false, SegmentID.Segment_Plain);
		// Each segment laid again from the pool has a gem at every spot: segmentsAhead times the
		// start segment's spots, such as 8 × 3 = 24.
		Assert.Equal(LevelBuilder.Instance.segmentsAhead * LevelBuilder.Instance.startSegmentPrefab.GetComponent<Segment>().gemSpots.Length, Scene.All<Gem>().Length);
		Run.Start();
		Scene.Do("wait 0.8");
		Assert.Equal(gems + 2, GemManager.Instance.Gems);
	}

	[Fact]
	public void TheGemMultiplierCountsEachGemTwice()
	{
		Scene.Start();
		CollectionManager.Instance.GemMultiplierUnlockable.Unlock();
		Run.NewGame(false, SegmentID.Segment_Plain);
		Run.Start();

		Scene.Do("wait 0.8");

		// The same two gems count double, giving 4.
		Assert.Equal(4, GemManager.Instance.Gems);
	}

	[Fact]
	public void GameOverShowsTheScoresAndPlayAgainGivesANewLevelAndRunner()
	{
		Scene.Start();
		Run.NewGame(false, SegmentID.Segment_Plain);
		Run.Start();
		Run.TurnAtEnd();
		Scene.Do("wait 3");
		GameOverView gameOver = Object.FindObjectOfType<GameOverView>();
		int score = ScoreManager.Instance.GameScore;
		Assert.Equal(score.ToString(), gameOver.scoreText.text);
		Assert.Equal(score.ToString(), gameOver.highestScoreText.text);
		// toGoAmount is the claw price minus current gems.
		Assert.Equal((ClawMachineManager.Instance.playPrice - GemManager.Instance.Gems).ToString(), gameOver.toGoAmount.text);
		Assert.True(gameOver.banner.slotMachineContainer.activeSelf);
		Character first = Run.Runner;

		Scene.Do("press GameOverView OnPlayAgainButtonPress", "wait 0.1");

		Assert.True(Scene.IsOpen<PreGameView>());
		// A destroyed Unity object compares false, so play again has destroyed the first runner.
		Assert.False(first);
		Assert.Equal(LevelBuilder.Instance.StartPosition, Run.Runner.transform.position);
		Assert.Equal(0, ScoreManager.Instance.GameScore);
		Run.Start();
		Scene.Do("wait 0.5");
		// Half a second of running scores 1 to 4, and the top score keeps the earlier game's.
		Assert.InRange(ScoreManager.Instance.GameScore, 1, 4);
		Assert.Equal(score, ScoreManager.Instance.TopScore);
	}

	[Fact]
	public void TheTutorialPausesBeforeTheFirstTurnsThenTurnsItselfOff()
	{
		string folder = Scene.Start();
		Run.NewGame(true, SegmentID.Segment_Plain);
		Run.Start();

		// For each tutorial turn the run pauses under an overlay with position and animation
		// frozen and a speech bubble shown; a tap closes it and the runner reaches the next
		// segment.
		for(int turn = 0; turn < TutorialManager.Instance.tutorialTurns; turn++)
		{
			Assert.True(Scene.RunUntil(() => Scene.IsOpen<OverlayView>()));
			Vector3 paused = Run.Runner.transform.position;
			Scene.Do("wait 1");
			Assert.Equal(paused, Run.Runner.transform.position);
			Assert.Equal(0f, Run.Runner.GetComponentInChildren<Animator>().speed);
			Assert.True(Object.FindObjectOfType<SpeechBubble>().gameObject.activeInHierarchy);

			Segment segment = Run.Segment;
			Scene.Do("tap");
			Assert.False(Scene.IsOpen<OverlayView>());
			Assert.True(Scene.RunUntil(() => Run.Segment != segment));
		}

		// After the set number of turns the tutorial switches itself off, stays off after a
		// restart, and later turns no longer pause.
		Assert.False(TutorialManager.Instance.TutorialOn);
		Run.TurnAtEnd();
		Assert.True(Run.Runner.Alive);
		Assert.False(Scene.IsOpen<OverlayView>());
		Scene.Start(folder);
		Assert.False(TutorialManager.Instance.TutorialOn);
	}

	[Fact]
	public void GoingToTheBackgroundPausesTheRunUntilTheCountdownEnds()
	{
		Scene.Start();
		Run.NewGame(false, SegmentID.Segment_Plain);
		Run.Start();
		// A tap while in the background must not resume the run.
		Scene.Do("wait 0.3", "background", "tap");
		Vector3 paused = Run.Runner.transform.position;

		// Back in the foreground the pause view holds the run; its countdown still shows 2 two
		// seconds after play, and only 1.5 seconds later does the runner move on.
		Scene.Do("foreground", "wait 2");
		Assert.True(Scene.IsOpen<PauseView>());
		Assert.Equal(paused, Run.Runner.transform.position);

		Scene.Do("press PauseView OnPlayButtonPress", "wait 2");
		Assert.Equal("2", Object.FindObjectOfType<PauseView>().countdownLabel.text);
		Assert.Equal(paused, Run.Runner.transform.position);

		Scene.Do("wait 1.5");
		Assert.False(Scene.IsOpen<PauseView>());
		Assert.True(Run.Runner.transform.position.z > paused.z);
		Run.TurnAtEnd();
		Assert.True(Run.Runner.Alive);
	}
}
