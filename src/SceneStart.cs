/*
 * Builds the game's scene in code. Awake names the layers, makes an inactive root and a holder for
 * templates, then creates Prefs, the camera and lights, the managers with the collection, themes
 * and the gem, segment and runner templates, and the UI views; a last Fill pass covers the
 * templates, the root is activated, and the managers' Awake and Start begin the game. View buttons
 * are wired by reflection, matching method names ending in Press to fields of similar names. Fill
 * and Placeholder give still-empty serialized fields blank values: empty strings and lists, named
 * assets, or child objects.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using PathologicalGames;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

/// <summary>
/// The start: makes what the main scene holds (camera, managers, the pool, the runner and segment
/// prefabs, the UI with its views, and the game's data), then lets the managers start the game.
/// Serialized fields that the scene would fill and that nothing here sets get blank placeholders.
/// </summary>
public class SceneStart : MonoBehaviour
{
	/// <summary>
	/// World units: the path is 2 wide and a segment runs 6 along it; MakeSegment measures its
	/// parts from these.
	/// </summary>
	const float segmentWidth = 2f;
	const float segmentLength = 6f;

	Transform _scene;
	/// <summary>
	/// Parent of every template; GameManager instantiates the runner from here and LevelBuilder
	/// spawns segments from the pool.
	/// </summary>
	Transform _assets;
	AudioClip _buttonPressSound;
	AudioClip _buttonReleaseSound;
	/// <summary>
	/// Set in MakeManagers before any segment is made, since every segment keeps it for its gem
	/// spots.
	/// </summary>
	Transform _gemPrefab;
	/// <summary>
	/// Filled by MakeThemes, which runs before the segments are made so that Paint finds its
	/// materials here.
	/// </summary>
	Material[] _meadowMaterials;

	void Awake()
	{
		// The index is the layer number: Water 4, UI 5, JumpBox 8, CrushBox 9, DrownBox 10. Set
		// first, as later steps call NameToLayer.
		LayerMask.names = new[] { "Default", "TransparentFX", "Ignore Raycast", "", "Water", "UI", "", "", "JumpBox", "CrushBox", "DrownBox" };

		// Built inactive, as a scene is loaded: every field is set before the first Awake.
		_scene = new GameObject("Main Scene").transform;
		_scene.gameObject.SetActive(false);
		_assets = Engine.MakePrefab(new GameObject("Prefabs")).transform;
		// One pair of clips is shared by every button's ButtonSound.
		_buttonPressSound = new AudioClip { name = "buttonPressSound" };
		_buttonReleaseSound = new AudioClip { name = "buttonReleaseSound" };

		// Prefs first, so that what was saved is loaded before the other managers read it.
		Make<Prefs>(_scene);
		MakeCamera();
		MakeManagers();
		MakeUI();

		// Most template scripts were added with AddComponent rather than Make, so this pass gives
		// them placeholders; fields already set, such as a segment's gemSpots, keep their values.
		foreach(MonoBehaviour part in _assets.GetComponentsInChildren<MonoBehaviour>(true))
		{
			Fill(part);
		}
		// Wakes the whole scene; GameManager's Start then prepares the first game.
		_scene.gameObject.SetActive(true);
	}

	#region Scene

	void MakeCamera()
	{
		Camera cam = Make<Camera>(_scene, "Main Camera");
		// The tag lets Camera.main find it, as FollowTransformUIObject does.
		cam.tag = "MainCamera";
		// Ten up and eight back; pitched 45 degrees down, its line of sight meets the ground at z
		// 2.
		cam.transform.position = new Vector3(0, 10, -8);
		cam.transform.rotation = Quaternion.Euler(45, 0, 0);
		cam.gameObject.AddComponent<CameraFollow>();

		Transform sky = new GameObject("Sky").transform;
		sky.SetParent(cam.transform, false);
		new GameObject("Default Sky").transform.SetParent(sky, false);

		CameraSky backdrop = Make<CameraSky>(_scene, "Sky Backdrop");
		Make<ScaleToFillScreen>(backdrop.transform, "Sky Plane").cam = cam;

		CompensateParentMove parallax = Make<CompensateParentMove>(cam.transform, "Parallax Clouds");
		parallax.parent = cam.transform;
		parallax.multiplier = 0.5f;
		for(int i = 0; i < 3; i++)
		{
			Cloud cloud = Make<Cloud>(parallax.transform, "Cloud");
			cloud.transform.localPosition = new Vector3(-8 + i * 8, 4 + i, 20);
			cloud.transform.localRotation = Quaternion.Euler(0, 180, 0);
			cloud.speed = 0.5f + i * 0.5f;
			cloud.spawnX = 12f;
			cloud.despawnX = -12f;
		}

		Light sun = Make<Light>(_scene, "Sun");
		LightingAttributes sunAttributes = Make<LightingAttributes>(sun.transform, "Daylight");
		sunAttributes.targetlight = sun;
		sunAttributes.localRotation = new Vector3(50, -30, 0);
		sunAttributes.intensity = 1f;
		sunAttributes.color = new Color(1f, 0.95f, 0.85f);

		LightningFX lightning = Make<LightningFX>(_scene, "Storm Light");
		lightning.strikeRange = new IntRange(1, 3);
		lightning.rampRange = new FloatRange(4f, 8f);
		lightning.colorRange = new ColorRange(new Color(0.7f, 0.7f, 0.9f), Color.white);
		lightning.intensityRange = new FloatRange(2f, 4f);
		lightning.frequencyRange = new FloatRange(5f, 10f);

		DancefloorFX disco = Make<DancefloorFX>(_scene, "Dancefloor Light");
		disco.colorRange = new ColorRange(Color.black, Color.white);
		disco.colorChangeSpeedRange = new FloatRange(1f, 3f);
	}

	void MakeManagers()
	{
		Make<AndroidManager>(_scene);
		// The name LevelBuilder looks up in PoolManager.Pools.
		Make<SpawnPool>(_scene, "Pool").poolName = "Pool";
		Make<InputManager>(_scene);
		Make<SoundManager>(_scene);
		Make<ScoreManager>(_scene);
		Make<GemManager>(_scene);
		Make<TutorialManager>(_scene);
		Make<ClawMachineManager>(_scene);
		Make<SlotMachineManager>(_scene);
		Make<IAPManager>(_scene);
		Make<RankingManager>(_scene);
		Make<ShareManager>(_scene);
		Make<ScreenshotCamera>(_scene);
		Make<FXManager>(_scene);
		MakeCollection();
		MakeThemes();

		GemStoreManager gemStore = Make<GemStoreManager>(_scene);
		// GemStoreManager matches these IAPids against completed purchases.
		gemStore.products = new[]
		{
			new GemStoreProduct { quantity = 500, IAPid = "gems_500", price = "$0.99" },
			new GemStoreProduct { quantity = 3000, IAPid = "gems_3000", price = "$4.99" },
			new GemStoreProduct { quantity = 8000, IAPid = "gems_8000", price = "$9.99" }
		};

		GameObject gem = Box(_assets.gameObject, "Gem", Vector3.zero, new Vector3(0.5f, 0.5f, 0.5f), true, 0);
		gem.AddComponent<Gem>().layers = 1;
		gem.AddComponent<DestroyOnHit>().layers = 1;
		_gemPrefab = gem.transform;

		LevelBuilder levelBuilder = Make<LevelBuilder>(_scene);
		// The first startSegments segments of each level, four by default, use this plain
		// template.
		levelBuilder.startSegmentPrefab = MakeSegment(SegmentID.Segment_Plain);
		// Plain is listed twice among six, so a random pick is plain with odds 2 in 6 and each
		// other kind 1 in 6.
		levelBuilder.segmentPrefabs = new[]
		{
			levelBuilder.startSegmentPrefab,
			levelBuilder.startSegmentPrefab,
			MakeSegment(SegmentID.Segment_3x1),
			MakeSegment(SegmentID.Segment_River),
			MakeSegment(SegmentID.Segment_Pusher),
			MakeSegment(SegmentID.Segment_Sweeper)
		};

		Make<GameManager>(_scene).characterPrefab = MakeRunner();
	}

	void MakeCollection()
	{
		CollectionManager collection = Make<CollectionManager>(_scene);
		// Kept out of the characters list; when it is the current choice, GameManager swaps it
		// each game for a random unlocked playable character.
		collection.randomUnlockable = MakeCharacter("random", "Random", UnlockRequirement.UnlockThroughPlay, new Color(0.5f, 0.5f, 0.5f));
		collection.randomUnlockable.unlockedAtStart = true;
		collection.randomUnlockable.description = "A random character each game";

		collection.characters = new List<Unlockable>
		{
			MakeCharacter("runner", "Runner", UnlockRequirement.GambleOrPayToUnlock, new Color(0.9f, 0.6f, 0.2f)),
			MakeCharacter("ninja", "Ninja", UnlockRequirement.GambleOrPayToUnlock, new Color(0.1f, 0.1f, 0.1f)),
			MakeCharacter("robot", "Robot", UnlockRequirement.GambleOrPayToUnlock, new Color(0.6f, 0.7f, 0.8f)),
			MakeCharacter("chicken", "Chicken", UnlockRequirement.GambleOrPayToUnlock, new Color(1f, 1f, 0.9f)),
			MakeCharacter("unicorn", "Unicorn", UnlockRequirement.GambleOrPayToUnlock, new Color(1f, 0.7f, 0.9f)),
			MakeCharacter("dragon", "Dragon", UnlockRequirement.GambleOrPayToUnlock, new Color(0.2f, 0.7f, 0.2f)),
			MakeCharacter("partyanimal", "Party Animal", UnlockRequirement.FacebookLike, new Color(1f, 0.2f, 0.6f)),
			MakeCharacter("renbeno", "Renbeno", UnlockRequirement.UnlockThroughPlay, new Color(0.6f, 0.3f, 0.1f)),
			MakeCharacter("zack", "Zack", UnlockRequirement.UnlockThroughPlay, new Color(0.3f, 0.3f, 0.6f))
		};
		// Owned from the start, and the current character when none is saved.
		collection.characters[0].unlockedAtStart = true;
		collection.characters[4].isRare = true;
		collection.characters[5].isRare = true;
		collection.characters[6].description = "Like us to unlock";
		collection.characters[7].description = "Find me in the credits";
		collection.characters[8].description = "Find me in the credits";

		// The first six are the gamble-or-pay characters, the claw machine's prize pool: each gets
		// an IAPid of character_ plus its id, e.g. character_ninja, and a price by rarity.
		for(int i = 0; i < 6; i++)
		{
			collection.characters[i].IAPid = "character_" + collection.characters[i].id;
			collection.characters[i].price = collection.characters[i].isRare ? "$1.99" : "$0.99";
		}

		collection.gemMultiplierUnlockable = MakeCharacter("gemmultiplier", "Gem Doubler", UnlockRequirement.PayToUnlock, new Color(1f, 0.85f, 0.1f));
		// Not playable, so the random pick skips it and buying it shows no unlock view.
		collection.gemMultiplierUnlockable.isPlayable = false;
		collection.gemMultiplierUnlockable.IAPid = "gem_multiplier";
		collection.gemMultiplierUnlockable.price = "$2.99";
		collection.gemMultiplierUnlockable.description = "Get gems twice as fast";
	}

	Unlockable MakeCharacter(string id, string characterName, UnlockRequirement requirement, Color color)
	{
		// The model template that GameManager places under the runner's Animator object for the
		// chosen character.
		GameObject model = Asset("Model_" + id);
		model.AddComponent<MeshRenderer>().sharedMaterials = new[] { new Material("CHARACTER_" + id) { color = color } };

		// The ground shadow is not shown where the model stands in the UI.
		GameObject shadow = new GameObject("Shadow");
		shadow.transform.SetParent(model.transform, false);
		DisableOnLayer disableOnLayer = model.AddComponent<DisableOnLayer>();
		disableOnLayer.disableObjects = new[] { shadow };
		// UI is layer 5, so this mask is 32.
		disableOnLayer.layerMask = 1 << LayerMask.NameToLayer("UI");

		return new Unlockable { id = id, name = characterName, modelPrefab = model, unlockRequirement = requirement };
	}

	void MakeThemes()
	{
		ThemeManager themes = Make<ThemeManager>(_scene);
		var biomes = new[] { BiomeType.Meadow, BiomeType.Desert, BiomeType.Snow };
		var tints = new[] { new Color(0.3f, 0.7f, 0.3f), new Color(0.9f, 0.8f, 0.5f), new Color(0.95f, 0.95f, 1f) };
		themes.biomeMaterialSets = new BiomeMaterialSet[biomes.Length];

		for(int i = 0; i < biomes.Length; i++)
		{
			// The bottom is the tint scaled by 0.6, so meadow's 0.3, 0.7, 0.3 becomes 0.18, 0.42,
			// 0.18 in red, green and blue; only snow gets the pale fluid. Paint looks materials up
			// by these names.
			themes.biomeMaterialSets[i] = new BiomeMaterialSet
			{
				biome = biomes[i],
				segmentTopMaterial = new Material("CLIFF_TOP") { color = tints[i] },
				segmentBottomMaterial = new Material("CLIFF_BOTTOM") { color = tints[i] * 0.6f },
				segmentFluidMaterial = new Material("CLIFF_RIVER") { color = i == 2 ? new Color(0.7f, 0.9f, 1f) : new Color(0.2f, 0.4f, 0.9f) },
				segmentBridgeMaterial = new Material("CLIFF_BRIDGE") { color = new Color(0.5f, 0.3f, 0.1f) }
			};
		}
		BiomeMaterialSet meadow = themes.biomeMaterialSets[0];
		_meadowMaterials = new[] { meadow.segmentTopMaterial, meadow.segmentBottomMaterial, meadow.segmentFluidMaterial, meadow.segmentBridgeMaterial };

		themes.decorationPropSets = new[] { LogSet(DecorativePropType.Oak), LogSet(DecorativePropType.Birch) };
	}

	DecorationPropSet LogSet(DecorativePropType type)
	{
		return new DecorationPropSet { type = type, logVariant = Log(Asset("Log_" + type), type) };
	}

	static GameObject Log(GameObject log, DecorativePropType type)
	{
		log.AddComponent<MeshFilter>().sharedMesh = new Mesh { name = "Log_" + type };
		log.AddComponent<MeshRenderer>().sharedMaterials = new[] { new Material("LOG_" + type) };
		return log;
	}

	#endregion

	#region Prefabs

	GameObject MakeRunner()
	{
		GameObject runner = Asset("Runner");
		Character character = runner.AddComponent<Character>();
		// One entry per CharacterSoundTypes value, each with a single clip named after it, e.g.
		// runnerJumpSound.
		runner.AddComponent<CharSounds>().sounds = Array.ConvertAll((CharacterSoundTypes[])Enum.GetValues(typeof(CharacterSoundTypes)), type => new CharSounds.SoundsForType { type = type, clips = new[] { new AudioClip { name = "runner" + type + "Sound" } } });
		// Filled here so aboveHead and deathExclamation exist before they are arranged.
		Fill(character);
		character.deathExclamation.transform.SetParent(character.aboveHead.transform, false);
		character.aboveHead.transform.localPosition = new Vector3(0, 1.5f, 0);

		var rays = new Transform[2];
		for(int i = 0; i < rays.Length; i++)
		{
			rays[i] = new GameObject("Ray").transform;
			rays[i].SetParent(runner.transform, false);
			// Two probes 0.1 up, one 0.2 ahead and one 0.2 behind, for CharLifeCheck.
			rays[i].localPosition = new Vector3(0, 0.1f, i == 0 ? 0.2f : -0.2f);
		}
		runner.GetComponent<CharLifeCheck>().rays = rays;

		GameObject model = new GameObject("Model");
		model.transform.SetParent(runner.transform, false);
		// GameManager attaches the chosen character's model to the object holding this Animator.
		model.AddComponent<Animator>();
		return runner;
	}

	/// <summary>
	/// A segment runs along its forward axis from its origin; its ground starts half a width in,
	/// since the corner square at its start belongs to the segment before.
	/// </summary>
	Transform MakeSegment(SegmentID id)
	{
		GameObject root = Asset(id.ToString());
		Segment segment = root.AddComponent<Segment>();
		segment.id = id;
		segment.length = segmentLength;
		// With width 2 and length 6, ground runs from z 1 to z 7.
		float start = segmentWidth / 2, end = segmentLength + segmentWidth / 2;

		Box(root, "Guide", new Vector3(0, 0, segmentLength / 2), Vector3.zero, false, 0).AddComponent<DestroyOnAwake>();

		Log(Box(root, "Log", new Vector3(segmentWidth, 0.2f, 3f), Vector3.zero, false, 0), DecorativePropType.Oak).AddComponent<BiomeMesh>();

		if(id == SegmentID.Segment_3x1 || id == SegmentID.Segment_River)
		{
			// These two kinds leave a one-unit gap between z 3 and z 4: ground from 1 to 3 and
			// from 4 to 7.
			Ground(root, start, 3f);
			Ground(root, 4f, end);
		}
		else
		{
			Ground(root, start, end);
		}

		switch(id)
		{
		case SegmentID.Segment_3x1:
			// The jump trigger covers z 1.6 to 3.0, up to the gap, and one unit of height.
			Box(root, "JumpBox", new Vector3(0, 0.5f, 2.3f), new Vector3(segmentWidth, 1, 1.4f), true, LayerMask.NameToLayer("JumpBox")).AddComponent<JumpBox>();
			break;
		case SegmentID.Segment_River:
			// The bridge sits in the middle of the gap; its two one-unit planks cover the path's
			// width between x -1 and 1.
			Bridge bridge = Box(root, "Bridge", new Vector3(0, 0, 3.5f), Vector3.zero, false, 0).AddComponent<Bridge>();
			bridge.leftPlank = Paint(Box(bridge.gameObject, "Left Plank", new Vector3(-0.5f, -0.1f, 0), new Vector3(1, 0.2f, 1), false, 0), "CLIFF_BRIDGE");
			bridge.rightPlank = Paint(Box(bridge.gameObject, "Right Plank", new Vector3(0.5f, -0.1f, 0), new Vector3(1, 0.2f, 1), false, 0), "CLIFF_BRIDGE");
			// The drowning trigger fills the gap below the path: 3 wide, heights -3.0 to -0.3, z 3
			// to 4.
			GameObject river = Paint(Box(root, "River", new Vector3(0, -1.65f, 3.5f), new Vector3(segmentWidth + 1, 2.7f, 1), true, LayerMask.NameToLayer("DrownBox")), "CLIFF_RIVER");
			river.AddComponent<DrownBox>().layers = 1;
			break;
		case SegmentID.Segment_Pusher:
			Pusher pusher = Box(root, "Pusher", new Vector3(0, 0, 3.5f), Vector3.zero, false, 0).AddComponent<Pusher>();
			// Arms at x ±0.85, 0.4 thick, so each spans 0.65 to 1.05 out from the centre line, at
			// the path's edges.
			pusher.arm1 = Box(pusher.gameObject, "Left Arm", new Vector3(-0.85f, 0.75f, 0), new Vector3(0.4f, 1.5f, 0.6f), true, LayerMask.NameToLayer("CrushBox"));
			pusher.arm2 = Box(pusher.gameObject, "Right Arm", new Vector3(0.85f, 0.75f, 0), new Vector3(0.4f, 1.5f, 0.6f), true, LayerMask.NameToLayer("CrushBox"));
			break;
		case SegmentID.Segment_Sweeper:
			// Turned so that its spins, about their own z, go round the world's up.
			GameObject sweeperObject = Box(root, "Sweeper", new Vector3(segmentWidth / 2 + 0.2f, 0, 4f), Vector3.zero, false, 0);
			sweeperObject.transform.localRotation = Quaternion.Euler(-90, 0, 0);
			Sweeper sweeper = sweeperObject.AddComponent<Sweeper>();
			sweeper.speed = 60f;
			sweeper.armsSpin = Box(sweeperObject, "Arms", Vector3.zero, Vector3.zero, false, 0).AddComponent<Spin>();
			Box(sweeper.armsSpin.gameObject, "Arm", new Vector3(-0.3f, 0, 0.5f), new Vector3(0.6f, 0.3f, 1f), true, LayerMask.NameToLayer("CrushBox"));
			sweeper.topSpin = Box(sweeperObject, "Top", new Vector3(0, 0, 1.2f), Vector3.zero, false, 0).AddComponent<Spin>();
			break;
		}

		var gemSpots = new List<Transform>();
		// Every 2 units from z 3 while short of end minus 1: z 3 and 5 for an end of 7; the jump
		// segment gets none.
		for(float z = 3f; id != SegmentID.Segment_3x1 && z < end - 1f; z += 2f)
		{
			gemSpots.Add(Box(root, "Gem Spot", new Vector3(0, 0.5f, z), Vector3.zero, false, 0).transform);
		}
		segment.gemSpots = gemSpots.ToArray();
		segment.gemPrefab = _gemPrefab;
		return root.transform;
	}

	void Ground(GameObject segment, float from, float to)
	{
		// A one-unit-thick slab with its top at height 0, centred between from and to; 1 to 7
		// gives centre 4, length 6.
		GameObject ground = Paint(Box(segment, "Ground", new Vector3(0, -0.5f, (from + to) / 2), new Vector3(segmentWidth, 1, to - from), false, 0), "CLIFF_TOP", "CLIFF_BOTTOM");
		Collapse collapse = ground.AddComponent<Collapse>();
		collapse.rotationSpeed = new Vector3(20, 0, 10);
	}

	static GameObject Box(GameObject parent, string name, Vector3 center, Vector3 size, bool trigger, int layer)
	{
		var box = new GameObject(name);
		box.layer = layer;
		box.transform.SetParent(parent.transform, false);
		box.transform.localPosition = center;
		if(size != Vector3.zero)
		{
			BoxCollider collider = box.AddComponent<BoxCollider>();
			collider.size = size;
			collider.isTrigger = trigger;
		}
		return box;
	}

	/// <summary>
	/// The slots hold the default biome's (Meadow's) materials of those names, as BiomeMaterial
	/// swaps nothing for the biome that a part starts in.
	/// </summary>
	GameObject Paint(GameObject part, params string[] materials)
	{
		part.AddComponent<BiomeMaterial>();
		// Each name picks the meadow material of that name; a name with no match leaves that slot
		// null.
		part.GetComponent<Renderer>().sharedMaterials = Array.ConvertAll(materials, m => Array.Find(_meadowMaterials, meadow => meadow.name == m));
		return part;
	}

	GameObject Asset(string name)
	{
		var asset = new GameObject(name);
		asset.transform.SetParent(_assets, false);
		return asset;
	}

	#endregion

	#region UI

	void MakeUI()
	{
		Make<PerspectiveUICamera>(_scene, "UI Camera").gameObject.AddComponent<Camera>();

		var canvas = new GameObject("Canvas", typeof(RectTransform), typeof(Canvas));
		// Views, buttons and placeholders made under the canvas take its UI layer from their
		// parent.
		canvas.layer = LayerMask.NameToLayer("UI");
		canvas.transform.SetParent(_scene, false);

		// These views stack over whatever is open; the three base views made first do not.
		var stacking = new[]
		{
			typeof(PauseView), typeof(OverlayView), typeof(AlertView), typeof(SettingsView), typeof(CreditsView),
			typeof(ClawMachineView), typeof(SlotMachineView), typeof(CollectionView), typeof(GemStoreView),
			typeof(CharacterUnlockView), typeof(BuyGemMultiplierView), typeof(LikeUsOnFacebookView)
		};
		foreach(Type type in new[] { typeof(PreGameView), typeof(HUDView), typeof(GameOverView) })
		{
			MakeView(canvas.transform, type, false);
		}
		foreach(Type type in stacking)
		{
			MakeView(canvas.transform, type, true);
		}
	}

	void MakeView(Transform canvas, Type type, bool stacksWithOthers)
	{
		var viewObject = new GameObject(type.Name, typeof(RectTransform));
		viewObject.layer = canvas.gameObject.layer;
		// Kept inactive so the view does not wake while being built.
		viewObject.SetActive(false);
		viewObject.transform.SetParent(canvas, false);

		if(type == typeof(CollectionView))
		{
			// In the canvas's pixels; the slots sit under the scroll view.
			CollectionScrollView scrollView = Make<CollectionScrollView>(viewObject.transform, "Scroll View");
			scrollView.slotSize = 300f;
			scrollView.dampening = 5f;
		}
		SlotMachine slotMachine = null;
		if(type == typeof(SlotMachineView))
		{
			// The slot machine is made first so it can be assigned before Fill(view), which would
			// otherwise give the view's field a blank placeholder.
			slotMachine = Make<Animation>(viewObject.transform, "slotMachine").gameObject.AddComponent<SlotMachine>();
			Fill(slotMachine);
		}

		var view = (BaseView)viewObject.AddComponent(type);
		if(slotMachine != null) ((SlotMachineView)view).slotMachine = slotMachine;
		view.stacksWithOthers = stacksWithOthers;
		view.registerForInput = type == typeof(PreGameView);
		Fill(view);

		// Method names wired by hand here, so WireButtons makes no extra buttons for them.
		var wired = new HashSet<string>();
		if(type == typeof(GameOverView))
		{
			GameOverBanner banner = ((GameOverView)view).banner;
			wired.Add(Wire(view, "OnClawMachineButtonPress", banner.clawMachineContainer));
			wired.Add(Wire(view, "OnWatchAdButtonPress", banner.watchAdContainer));
			wired.Add(Wire(view, "OnSlotMachineButtonPress", banner.slotMachineEnabledButton));
			wired.Add(Wire(view, "OnGemStoreButtonPress", banner.buyGemsContainer));
			wired.Add(Wire(view, "OnBuyCharacterButtonPress", banner.buyCharacterContainer));
			wired.Add(Wire(view, "OnBuyCharacterButtonPress", banner.buyGemMultContainer));
			wired.Add(Wire(view, "OnShareTopScoreButtonPress", banner.highScoreContainer));
		}
		if(type == typeof(AlertView))
		{
			// Its close button dismisses the alert directly instead of calling a view method.
			wired.Add(Wire(view, "OnButtoPress", ((AlertView)view).button.gameObject));
			AddButton(((AlertView)view).closeButton.gameObject, AlertView.Dismiss);
		}
		if(type == typeof(OverlayView))
		{
			((OverlayView)view).speechBubble.gameObject.AddComponent<FollowTransformUIObject>();
			// In the speech bubble, which follows a world object on screen; it swaps between its
			// two images every half second, starting with the first.
			ImageAnimation tapIcon = Make<ImageAnimation>(((OverlayView)view).speechBubble.transform, "Tap Icon");
			tapIcon.images.Add(new Sprite { name = "Finger Up" });
			tapIcon.images.Add(new Sprite { name = "Finger Down" });
			tapIcon.swapInterval = 0.5f;
			tapIcon.GetComponent<Image>().sprite = tapIcon.images[0];
		}
		// These ids match the two credits characters made in MakeCollection.
		if(type == typeof(CreditsView))
		{
			((CreditsView)view).renbenoID = "renbeno";
			((CreditsView)view).zackID = "zack";
		}
		// The id matches the like-to-unlock character made in MakeCollection.
		if(type == typeof(LikeUsOnFacebookView))
		{
			((LikeUsOnFacebookView)view).facebookUrl = "https://facebook.example/like-us";
			((LikeUsOnFacebookView)view).characterToUnlockID = "partyanimal";
		}
		if(type == typeof(CollectionView))
		{
			((CollectionView)view).commonBackgroundColor = new Color(0.6f, 0.8f, 0.9f);
			((CollectionView)view).rareBackgroundColor = new Color(0.7f, 0.4f, 0.9f);
			((CollectionView)view).premiumBackgroundColor = new Color(1f, 0.8f, 0.2f);
		}

		WireButtons(view, wired);
	}

	/// <summary>
	/// Each button method of the view gets the button or switch field of the same name (playButton
	/// for OnPlayButtonPress), on the view or on a part of it, or a new button of its own, which on
	/// GameOverView goes among its bottom buttons.
	/// </summary>
	void WireButtons(BaseView view, HashSet<string> wired)
	{
		// Button-like fields keyed by their lower-cased name without button and switch, from the
		// view or its action buttons.
		var fields = new Dictionary<string, GameObject>();
		CollectButtonFields(view, fields);

		foreach(MethodInfo method in view.GetType().GetMethods(BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly))
		{
			// Button methods are public, parameterless, declared on the view's own class, and end
			// in Press.
			if(!method.Name.EndsWith("Press") || method.GetParameters().Length > 0) continue;

			// OnPlayButtonPress gives the key play, which matches a field playButton, whose key is
			// also play.
			string key = method.Name.Replace("ButtonPress", "").Replace("Press", "").ToLower();
			if(key.StartsWith("on")) key = key.Substring(2);

			GameObject target = null;
			foreach(var field in fields)
			{
				// A field matches when the key starts with its name; when several do, the last one
				// enumerated wins.
				if(key.StartsWith(field.Key)) target = field.Value;
			}
			// A method wired by hand gets no new button, though a matching field is still wired to
			// it.
			if(target == null && wired.Contains(method.Name)) continue;
			Wire(view, method.Name, target ?? NewButton(view is GameOverView ? ((GameOverView)view).bottomButtonsContainer.transform : view.transform, method.Name));
		}

		// The views that close themselves (an alert, the overlay, the pause countdown, a reward's
		// sequence) get no back button.
		var closeThemselves = new[] { typeof(AlertView), typeof(OverlayView), typeof(PauseView), typeof(CharacterUnlockView), typeof(SlotMachineView) };
		// A stacking view with no OnBackButtonPress of its own, and not among those above, gets a
		// button calling UIManager.Back, reusing a back field such as backButton if present.
		if(view.stacksWithOthers && view.GetType().GetMethod("OnBackButtonPress") == null && Array.IndexOf(closeThemselves, view.GetType()) < 0)
		{
			AddButton(fields.ContainsKey("back") ? fields["back"] : NewButton(view.transform, "Back"), UIManager.Back);
		}

		foreach(FieldInfo field in view.GetType().GetFields())
		{
			// An InputField field x is tied to OnXStringChange, e.g. a field name to
			// OnNameStringChange, which receives each new text.
			MethodInfo onChange = view.GetType().GetMethod("On" + char.ToUpper(field.Name[0]) + field.Name.Substring(1) + "StringChange");
			if(field.FieldType == typeof(InputField) && onChange != null)
			{
				((InputField)field.GetValue(view)).onValueChanged.AddListener((UnityAction<string>)Delegate.CreateDelegate(typeof(UnityAction<string>), view, onChange));
			}
		}
	}

	static GameObject NewButton(Transform parent, string name)
	{
		var button = new GameObject(name, typeof(RectTransform));
		button.layer = parent.gameObject.layer;
		button.transform.SetParent(parent, false);
		return button;
	}

	static void CollectButtonFields(Component component, Dictionary<string, GameObject> fields)
	{
		foreach(FieldInfo field in component.GetType().GetFields())
		{
			object value = field.GetValue(component);
			// Both words are removed wherever they occur, so playButton and musicSwitch give play
			// and music; a field named only button gives an empty key and is skipped.
			string key = field.Name.ToLower().Replace("button", "").Replace("switch", "");

			if(key.Length == 0) continue;
			// Plain GameObject fields count only when named with a Button ending; an action
			// button's own fields are collected as if they were the view's, replacing keys already
			// present.
			if(value is Button || value is UISwitch) fields[key] = ((Component)value).gameObject;
			else if(value is GameObject && field.Name.EndsWith("Button")) fields[key] = (GameObject)value;
			else if(value is CollectionViewActionButton) CollectButtonFields((Component)value, fields);
		}
	}

	string Wire(BaseView view, string methodName, GameObject target)
	{
		// CreateDelegate binds the view's instance method of that name and throws if no
		// parameterless one can be bound.
		AddButton(target, (UnityAction)Delegate.CreateDelegate(typeof(UnityAction), view, methodName));
		return methodName;
	}

	void AddButton(GameObject target, UnityAction action)
	{
		// An existing Button is reused, so wiring one object twice gives it two listeners.
		Button button = target.GetComponent<Button>() ?? target.AddComponent<Button>();
		button.onClick.AddListener(action);

		ButtonSound sound = target.AddComponent<ButtonSound>();
		sound.pressSound = _buttonPressSound;
		sound.releaseSound = _buttonReleaseSound;
	}

	#endregion

	#region Placeholders

	T Make<T>(Transform parent, string name = null) where T : Component
	{
		// Under a UI parent the new object gets a RectTransform, so it is laid out as UI.
		var go = new GameObject(name ?? typeof(T).Name, parent is RectTransform ? new[] { typeof(RectTransform) } : new Type[0]);
		go.layer = parent.gameObject.layer;
		go.transform.SetParent(parent, false);
		T component = go.AddComponent<T>();
		Fill(component);
		return component;
	}

	/// <summary>
	/// Gives each serialized field that is still unset a blank placeholder: an empty string or
	/// list, a blank asset named for the field, or a child object holding what the field needs.
	/// The engine's parts that follow a *Container field are made inside that container.
	/// </summary>
	static void Fill(Component component)
	{
		// A manager's references to the scene's scripts are made at run time, not in the scene.
		bool manager = false;
		var types = new List<Type>();
		// Walks from the component's class up to the engine's base classes, inserting each at the
		// front, so base-class fields are filled first; a MonoSingleton anywhere in the chain
		// marks a manager.
		for(Type type = component.GetType(); type != typeof(MonoBehaviour) && type != typeof(Behaviour) && type != typeof(Component); type = type.BaseType)
		{
			types.Insert(0, type);
			manager |= type.IsGenericType && type.GetGenericTypeDefinition() == typeof(MonoSingleton<>);
		}

		foreach(Type type in types)
		{
			Transform holder = component.transform;
			foreach(FieldInfo field in type.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
			{
				// Only fields the engine serializes: public ones or those marked SerializeField.
				if(!field.IsPublic && field.GetCustomAttribute<SerializeField>() == null) continue;
				if(manager && typeof(MonoBehaviour).IsAssignableFrom(field.FieldType)) continue;
				// A Header starts a new group, so later parts leave the last container.
				if(field.GetCustomAttribute<HeaderAttribute>() != null) holder = component.transform;

				// A button's text goes on that button.
				FieldInfo owner = field.Name.EndsWith("Text") ? type.GetField(field.Name.Substring(0, field.Name.Length - 4)) : null;
				// For a field like playButtonText the owner is playButton; if that holds a
				// component, the placeholder is made under it.
				object ownerValue = owner != null ? owner.GetValue(component) : null;

				object value = field.GetValue(component);
				// A destroyed engine object counts as unset, since the engine's Object converts to
				// false then.
				if(value == null || (value is UnityEngine.Object && !(UnityEngine.Object)value))
				{
					// Fields whose type comes from the engine's own assembly, other than
					// containers, go into the current container; the rest go on the component's
					// own object.
					bool part = field.FieldType.Assembly == typeof(GameObject).Assembly && !field.Name.EndsWith("Container");
					value = Placeholder(field.FieldType, field.Name, ownerValue is Component ? ((Component)ownerValue).transform : part ? holder : component.transform);
					if(value != null) field.SetValue(component, value);
				}
				// A GameObject container becomes the holder for the fields after it at this class
				// level.
				if(field.Name.EndsWith("Container") && value is GameObject) holder = ((GameObject)value).transform;
			}
		}
	}

	static object Placeholder(Type type, string name, Transform parent)
	{
		// Strings get the empty string, arrays an empty array of their element type, lists a new
		// empty list.
		if(type == typeof(string)) return string.Empty;
		if(type.IsArray) return Array.CreateInstance(type.GetElementType(), 0);
		if(type.IsGenericType && type.GetGenericTypeDefinition() == typeof(List<>)) return Activator.CreateInstance(type);
		// Cameras and anything that is not an engine object get nothing, and the field stays null.
		if(type == typeof(Camera) || !typeof(UnityEngine.Object).IsAssignableFrom(type)) return null;
		if(type == typeof(Texture2D)) return new Texture2D(1, 1) { name = name };
		if(type == typeof(Material)) return new Material(name);
		// Other engine assets, such as clips or sprites, come from their parameterless
		// constructor, named for the field.
		if(type != typeof(GameObject) && !typeof(Component).IsAssignableFrom(type))
		{
			var asset = (UnityEngine.Object)Activator.CreateInstance(type);
			asset.name = name;
			return asset;
		}

		// Everything else is a child named for the field, with a RectTransform under UI parents.
		var child = new GameObject(name, parent is RectTransform ? new[] { typeof(RectTransform) } : new Type[0]);
		child.layer = parent.gameObject.layer;
		child.transform.SetParent(parent, false);
		if(type == typeof(GameObject)) return child;
		if(typeof(Transform).IsAssignableFrom(type)) return child.transform;

		Component component = child.AddComponent(type);
		// A new script is filled in turn, so nested references get placeholders too.
		if(component is MonoBehaviour) Fill(component);
		return component;
	}

	#endregion
}
