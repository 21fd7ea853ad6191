/*
 * Builds a playable level around the game's own components as a scene loads, and gives tests the
 * steps they need: start by touch, run the spawner, put a ball in the goal, hit the hazard or the
 * star, and track tweens. Load subscribes to SceneManager.sceneLoaded for a single load. Build
 * collects every root in a list and activates them all only at the end. The ball prefab built here
 * is shared by the spawner, and the step helpers use the goal, hazard, star and spawned fields
 * that Build and RunSpawning fill.
 */
using System.Collections.Generic;
using Holoville.HOTween;
using StandIn;
using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// What a level scene holds, built when the level loads: one spawner, one goal, a star, the HUD,
/// the menu and the pools. Fields are set while each object is inactive, as a scene's are before
/// Awake.
/// </summary>
public class LevelScene {
	public FPLevelManager levelManager;
	public FPMenu menu;
	public FPSpawnBalls spawner;
	public FPGoalLimitBallInside goal;
	public GameObject star;
	public FPStarCounter starHud;
	public tk2dTextMesh scoreText;
	public tk2dTextMesh orbsNeededText;
	public tk2dTextMesh coinsText;
	public BoxCollider pauseButton;
	public BoxCollider winButton;
	public BoxCollider loseButton;
	public GameObject hazard;
	/// <summary>
	/// Every Ball-tagged object seen by RunSpawning, in the order it was first found; entries are
	/// never removed.
	/// </summary>
	public List<GameObject> spawned = new List<GameObject>();
	List<Transform> tweenTargets = new List<Transform>();

	/// <summary>
	/// maxSpawn goes to the spawner and also caps RunSpawning; minBallComplete goes to the goal.
	/// </summary>
	int maxSpawn;
	int minBallComplete;
	GameObject ballPrefab;

	/// <summary>
	/// Loads the level by name after the singletons are up, and builds it as it loads.
	/// </summary>
	public static LevelScene Load(string levelName, int maxSpawn, int minBallComplete) {
		LevelScene scene = new LevelScene { maxSpawn = maxSpawn, minBallComplete = minBallComplete };
		// Assigned null first so the lambda can refer to itself when it unsubscribes.
		System.Action<Scene, LoadSceneMode> build = null;
		build = (loaded, mode) => {
			// Unsubscribing before building means later scene loads in the same test, such as a
			// restart, do not build the level a second time.
			SceneManager.sceneLoaded -= build;
			scene.Build();
		};
		SceneManager.sceneLoaded += build;
		SceneManager.LoadScene(levelName);
		// LoadScene takes effect on a later frame, so one step lets the load and Build happen
		// before the scene is returned.
		Player.Step();
		return scene;
	}

	static GameObject Inactive(string name, string tag = "Untagged", Transform parent = null) {
		GameObject go = new GameObject(name);
		go.SetActive(false);
		go.tag = tag;
		go.transform.parent = parent;
		return go;
	}

	void Build() {
		List<GameObject> roots = new List<GameObject>();

		ballPrefab = Player.Prefab("Ball");
		ballPrefab.tag = "Ball";
		ballPrefab.layer = 25;
		ballPrefab.AddComponent<Rigidbody2D>();
		ballPrefab.AddComponent<CircleCollider2D>().radius = 0.1f;
		ballPrefab.AddComponent<tk2dSprite>();
		ballPrefab.AddComponent<FPBallHitHazard>().explosionParticle = Player.Prefab("Explosion").transform;
		ballPrefab.AddComponent<FPBallCheckIdle>();
		FPBallChangeLayerOnEnterGoal layer = ballPrefab.AddComponent<FPBallChangeLayerOnEnterGoal>();
		ballPrefab.AddComponent<FPBallTimeOut>();
		// EnterGoal finds this child by the name GoalSensor, and the sensor reports to the ball's
		// layer-change component.
		Child("GoalSensor", ballPrefab).AddComponent<FPBallGoalOneSideCollider>().ball = layer;

		GameObject pools = Player.Prefab("Pools");
		pools.tag = "Pools";
		foreach (string pool in new[] { "Balls", "ExplodeParticles", "StarCollectParticles" }) {
			Child(pool, pools).AddComponent<PathologicalGames.SpawnPool>().poolName = pool;
		}
		// The pools prefab is not a root; the manager receives it as poolsPrefab.
		GameObject poolsManager = Inactive("FPPoolsManager");
		poolsManager.AddComponent<FPPoolsManager>().poolsPrefab = pools;
		roots.Add(poolsManager);

		GameObject camera = Inactive("tk2dCamera");
		camera.AddComponent<tk2dCamera>();
		roots.Add(camera);
		GameObject mainCamera = Inactive("Main Camera", "MainCamera");
		mainCamera.AddComponent<Camera>();
		mainCamera.AddComponent<FPCameraShake>();
		roots.Add(mainCamera);

		GameObject menuObject = Inactive("Menu", "Menu");
		menu = menuObject.AddComponent<FPMenu>();
		menu.adBanner = Make<PriretroAddBanner>("AdBanner", "AdBanner", menuObject).gameObject;
		menu.textLevels.Add(Make<tk2dTextMesh>("TextLevel", "Untagged", menuObject));
		// The pause button is in no list and stays enabled; resume, next and retry are disabled
		// and listed in the menu's pause, win and lose lists.
		pauseButton = Make<BoxCollider>("BtnPause", "Untagged", menuObject);
		AddButton("BtnResume", menuObject, menu.pauseButtons);
		winButton = AddButton("BtnNext", menuObject, menu.WinButtons);
		loseButton = AddButton("BtnRetry", menuObject, menu.LoseButtons);
		scoreText = Make<tk2dTextMesh>("TextScoreInGame", "TextScoreInGame", menuObject);
		orbsNeededText = Make<tk2dTextMesh>("TextOrbsNeeded", "Untagged", menuObject);
		// The buy window is not under the menu and starts inactive.
		menu.buyWindow = new GameObject("BuyWindow");
		menu.buyWindow.SetActive(false);
		roots.Add(menuObject);

		GameObject spawnerObject = Inactive("Spawner", "Spawner");
		spawner = spawnerObject.AddComponent<FPSpawnBalls>();
		spawner.transformPrefabBall = ballPrefab.transform;
		spawner.maxSpawn = maxSpawn;
		spawner.transformSpawnLocation = Child("SpawnLocation", spawnerObject).transform;
		spawner.transformSpawnDirection = Child("SpawnDirection", spawnerObject).transform;
		// The direction point sits one unit below the spawn location, with the spawner at y 3 and
		// the goal at y -3.
		spawner.transformSpawnDirection.localPosition = new Vector3(0f, -1f, 0f);
		spawner.maskProgress = Make<FPMaskProgress>("Mask", "Untagged", spawnerObject);
		spawner.maskProgress.endLocalPos = new Vector3(0f, 1f, 0f);
		Make<tk2dSpriteAnimator>("SpawnerExit", "Untagged", Child("SpawnerPivot", spawnerObject));
		spawnerObject.transform.position = new Vector3(0f, 3f, 0f);
		roots.Add(spawnerObject);

		GameObject goalObject = Inactive("Goal", "Goal");
		goal = goalObject.AddComponent<FPGoalLimitBallInside>();
		// Turning off the default count makes the goal use the minBallComplete given to Load.
		goal.useDefaultBallsCount = false;
		goal.minBallComplete = minBallComplete;
		goal.textLeft = Make<tk2dTextMesh>("TextLeft", "Untagged", goalObject);
		goal.targetMinAnimation = Player.Prefab("TargetMin").transform;
		goalObject.AddComponent<CircleCollider2D>().radius = 1f;
		goalObject.AddComponent<EdgeCollider2D>();
		goalObject.AddComponent<tk2dSpriteAnimator>();
		goalObject.AddComponent<MeshRenderer>();
		goalObject.transform.position = new Vector3(0f, -3f, 0f);
		roots.Add(goalObject);

		GameObject hudObject = Inactive("StarHud", "StarHud");
		starHud = hudObject.AddComponent<FPStarCounter>();
		for (int i = 0; i < 3; i++) {
			// The three filled stars start inactive under the HUD.
			GameObject filled = Inactive("StarFilled" + i, "Untagged", hudObject.transform);
			starHud.filledStars.Add(filled);
		}
		roots.Add(hudObject);

		GameObject hudManager = Inactive("HUDManager");
		coinsText = Make<tk2dTextMesh>("TextCoins", "Untagged", hudManager);
		hudManager.AddComponent<FPCollectibleCounter>().txtCollectedCoins = coinsText.transform;
		roots.Add(hudManager);

		star = Inactive("Star", "star");
		star.AddComponent<tk2dSprite>();
		star.AddComponent<CircleCollider2D>();
		star.AddComponent<FPTileAnimationHelper>();
		FPStarCollect collect = star.AddComponent<FPStarCollect>();
		collect.collectStarParticlePrefab = Player.Prefab("StarParticle").transform;
		collect.collectStarNumberParticlePrefab = Player.Prefab("StarNumberParticle").transform;
		roots.Add(star);

		hazard = Inactive("Hazard", "platformHazard");
		hazard.AddComponent<EdgeCollider2D>();
		roots.Add(hazard);

		GameObject enter = Inactive("LevelEnterAnimation");
		enter.AddComponent<FPLevelEnterAnimation>();
		roots.Add(enter);

		GameObject scripts = Inactive("Scripts", "Scripts");
		levelManager = scripts.AddComponent<FPLevelManager>();
		scripts.AddComponent<FPGameOver>();
		scripts.AddComponent<FPGameOverLose>();
		scripts.AddComponent<FPPauseGame>();
		scripts.AddComponent<FPPopUpEvents>();
		roots.Add(scripts);

		// Roots wake in list order: the pools manager first and the scripts object last.
		foreach (GameObject root in roots) {
			root.SetActive(true);
		}
	}

	static GameObject Child(string name, GameObject parent) {
		GameObject go = new GameObject(name);
		go.transform.parent = parent.transform;
		return go;
	}

	static T Make<T>(string name, string tag, GameObject parent) where T : Component {
		GameObject go = Child(name, parent);
		go.tag = tag;
		return go.AddComponent<T>();
	}

	static BoxCollider AddButton(string name, GameObject menuObject, List<BoxCollider> list) {
		BoxCollider button = Make<BoxCollider>(name, "Untagged", menuObject);
		button.enabled = false;
		list.Add(button);
		return button;
	}

	/// <summary>
	/// A scene tween with this id, moving its own target up by one unit.
	/// </summary>
	public Transform Tween(string id) {
		Transform target = new GameObject(id).transform;
		// Moves the target's localPosition to (0, 1, 0) over 0.1 s, under the given id.
		HOTween.To(target, 0.1f, new TweenParms().Prop("localPosition", new Vector3(0f, 1f, 0f)).Id(id));
		tweenTargets.Add(target);
		return target;
	}

	/// <summary>
	/// Puts the tweens' targets back down, so a target found up again was moved by a restart.
	/// </summary>
	public void RewindTweens() {
		foreach (Transform target in tweenTargets) {
			target.localPosition = Vector3.zero;
		}
	}

	/// <summary>
	/// Waits out the enter animation, then touches to start the spawner.
	/// </summary>
	public void TouchToStart() {
		// Waits 2.7 s, then presses and releases over two frames.
		Player.Run(2.7f);
		Player.pointerDown = true;
		Player.Step();
		Player.pointerDown = false;
		Player.Step();
	}

	/// <summary>
	/// Runs until the spawner has spawned every ball, keeping the new ones.
	/// </summary>
	public void RunSpawning() {
		// Stops once spawned reaches maxSpawn or after 500 frames, then takes one extra step.
		for (int i = 0; i < 500 && spawned.Count < maxSpawn; i++) {
			Player.Step();
			foreach (GameObject ball in GameObject.FindGameObjectsWithTag("Ball")) {
				if (!spawned.Contains(ball)) {
					spawned.Add(ball);
				}
			}
		}
		Player.Step();
	}

	/// <summary>
	/// The ball leaves the goal's trigger with its centre inside the goal.
	/// </summary>
	public void EnterGoal(GameObject ball) {
		Rigidbody2D body = ball.GetComponent<Rigidbody2D>();
		// Made kinematic at rest so physics cannot carry the ball off the goal before the exit
		// message arrives.
		body.velocity = Vector2.zero;
		body.isKinematic = true;
		ball.transform.position = goal.transform.position;
		// The exit is sent to the sensor with the goal's circle collider, while the ball's centre
		// sits on the goal centre.
		ball.transform.Find("GoalSensor").gameObject.SendMessage("OnTriggerExit2D", goal.GetComponent<CircleCollider2D>());
	}

	public void HitHazard(GameObject ball) {
		Collision2D collision = new Collision2D();
		collision.transform = hazard.transform;
		collision.collider = hazard.GetComponent<EdgeCollider2D>();
		// The contact is at the ball's position, with a downward relative velocity of 3.
		collision.contacts = new[] { new ContactPoint2D { point = ball.transform.position } };
		collision.relativeVelocity = new Vector2(0f, -3f);
		ball.SendMessage("OnCollisionEnter2D", collision);
	}

	public void HitStar(GameObject ball) {
		// The star receives the ball's collider as if the ball entered its trigger.
		star.SendMessage("OnTriggerEnter2D", ball.GetComponent<CircleCollider2D>());
	}
}
