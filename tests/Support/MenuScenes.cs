using System;
using StandIn;
using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// What the menu scenes hold, as far as the navigation jobs need it.
/// </summary>
public static class MenuScenes {

	public static void On(string scene, Action build) {
		SceneManager.sceneLoaded += (loaded, mode) => {
			if (loaded.name == scene) {
				build();
			}
		};
	}

	/// <summary>
	/// The screen's script on the object tagged Scripts, with the tk2d camera its buttons read.
	/// </summary>
	public static T Scripts<T>() where T : Component {
		return (T)Scripts(typeof(T));
	}

	public static Component Scripts(Type type) {
		new GameObject("Camera").AddComponent<tk2dCamera>();
		GameObject scripts = new GameObject("Scripts");
		scripts.tag = "Scripts";
		return scripts.AddComponent(type);
	}

	/// <summary>
	/// Main as the game enters it first: it reloads through MainLoading, whose splash opens it again.
	/// </summary>
	public static void EnterMain() {
		On("Main", () => Scripts<FPScreenMain>());
		On("MainLoading", () => new GameObject("Splash").AddComponent<FPMainLoading>());
		SceneManager.LoadScene("Main");
		Player.Run(1.2f);
	}

	public static FPSpriteButton Button(string name, Vector2 at, string message, Transform parent = null) {
		GameObject go = Child(name, parent);
		go.transform.localPosition = at;
		go.AddComponent<CircleCollider2D>().radius = 0.5f;
		go.AddComponent<tk2dSprite>();
		FPSpriteButton button = go.AddComponent<FPSpriteButton>();
		button.messageString = message;
		button.targetIsScript = true;
		return button;
	}

	/// <summary>
	/// Main_Packs_Select: five packs 8 units apart on the carousel, each with its button at (0, -2)
	/// once the carousel has brought it to the centre.
	/// </summary>
	public static FPPacksDisplayTouchControl PackSelect() {
		Scripts<FPGroupSelect>();
		GameObject carousel = new GameObject("Packs");
		FPPacksDisplayTouchControl control = carousel.AddComponent<FPPacksDisplayTouchControl>();
		for (int i = 0; i < 5; i++) {
			control.displayPacks.Add(Pack(i, carousel.transform));
		}
		return control;
	}

	static FPPackDisplay Pack(int groupId, Transform carousel) {
		GameObject go = Child("Pack" + (groupId + 1), carousel);
		go.transform.localPosition = new Vector3(groupId * 8, 0, 0);
		FPPackDisplay pack = go.AddComponent<FPPackDisplay>();
		pack.groupId = groupId;
		pack.textStarsEarned = Child("StarsEarned", go.transform).AddComponent<tk2dTextMesh>();
		pack.textStarsRequired = Child("StarsRequired", go.transform).AddComponent<tk2dTextMesh>();
		pack.textCoinsRequired = Child("CoinsRequired", go.transform).AddComponent<tk2dTextMesh>();
		pack.btnPlay = Child("BtnPlay", go.transform).transform;
		pack.btnPlay.gameObject.AddComponent<Rigidbody2D>().isKinematic = true;
		pack.btnInvite = Child("BtnInvite", go.transform).transform;
		pack.btnUpgrade = Child("BtnUpgrade", go.transform).transform;
		pack.groupLockedInvite = Child("LockedInvite", go.transform).transform;
		pack.groupLockedStars = Child("LockedStars", go.transform).transform;
		pack.groupUnlocked = Child("Unlocked", go.transform).transform;
		pack.PlayButton = Child("Play", go.transform);
		pack.BuyButton = Child("Buy", go.transform);
		pack.messageTxt = Child("Message", go.transform);
		pack.mainButton = Button("Button", new Vector2(0, -2), null, go.transform).gameObject;
		return pack;
	}

	/// <summary>
	/// A level tile of a LevelSelectPack scene: a button that sends itself to LevelBtnPressed, with
	/// its lock, title and stars hidden until the display shows them.
	/// </summary>
	public static FPLevelDisplay LevelTile(int levelIndex, Vector2 at) {
		FPSpriteButton button = Button("Level" + (levelIndex + 1), at, "LevelBtnPressed");
		button.messageParam = string.Empty;
		button.sendSelf = true;
		FPLevelDisplay tile = button.gameObject.AddComponent<FPLevelDisplay>();
		tile.levelIndex = levelIndex;
		tile.spriteLock = Hidden("Lock", button.transform);
		tile.textLevelTitle = Hidden("Title", button.transform);
		for (int i = 0; i < 3; i++) {
			tile.starsEmpty.Add(Hidden("StarEmpty" + i, button.transform));
			tile.starsFilled.Add(Hidden("StarFilled" + i, button.transform));
		}
		return tile;
	}

	static Transform Hidden(string name, Transform parent) {
		GameObject go = Child(name, parent);
		go.SetActive(false);
		return go.transform;
	}

	static GameObject Child(string name, Transform parent) {
		GameObject go = new GameObject(name);
		go.transform.parent = parent;
		return go;
	}
}
