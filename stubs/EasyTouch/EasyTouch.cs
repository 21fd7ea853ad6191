// Stand-in for EasyTouch: reads the mouse pointer (finger 0) each frame and raises touch, tap and swipe events.
using UnityEngine;

public class Gesture {
	public int fingerIndex;
	public Vector2 position;
	public EasyTouch.SwipeType swipe;
	public GameObject pickObject;
}

/// <summary>
/// Once anything subscribes, a hidden object with this component reads the pointer each frame.
/// </summary>
public class EasyTouch : MonoBehaviour {

	public enum SwipeType {
		None,
		Left,
		Right,
		Up,
		Down,
	}

	public delegate void GestureHandler (Gesture gesture);

	const float swipeThreshold = 20f;
	const float tapTime = 0.5f;

	static EasyTouch driver;
	static GestureHandler onTouchStart;
	static GestureHandler onTouchDown;
	static GestureHandler onTouchUp;
	static GestureHandler onSimpleTap;
	static GestureHandler onSwipeStart;
	static GestureHandler onSwipe;
	static GestureHandler onSwipeEnd;

	bool pressed;
	bool swiping;
	Vector2 startPosition;
	float startTime;

	public static event GestureHandler On_TouchStart {
		add { onTouchStart += value; EnsureDriver(); }
		remove { onTouchStart -= value; }
	}

	public static event GestureHandler On_TouchDown {
		add { onTouchDown += value; EnsureDriver(); }
		remove { onTouchDown -= value; }
	}

	public static event GestureHandler On_TouchUp {
		add { onTouchUp += value; EnsureDriver(); }
		remove { onTouchUp -= value; }
	}

	public static event GestureHandler On_SimpleTap {
		add { onSimpleTap += value; EnsureDriver(); }
		remove { onSimpleTap -= value; }
	}

	public static event GestureHandler On_SwipeStart {
		add { onSwipeStart += value; EnsureDriver(); }
		remove { onSwipeStart -= value; }
	}

	public static event GestureHandler On_Swipe {
		add { onSwipe += value; EnsureDriver(); }
		remove { onSwipe -= value; }
	}

	public static event GestureHandler On_SwipeEnd {
		add { onSwipeEnd += value; EnsureDriver(); }
		remove { onSwipeEnd -= value; }
	}

	static void EnsureDriver () {
		if (driver == null) {
			GameObject go = new GameObject("EasyTouch");
			DontDestroyOnLoad(go);
			driver = go.AddComponent<EasyTouch>();
		}
	}

	void Update () {
		Vector2 position = new Vector2(Input.mousePosition.x, Input.mousePosition.y);

		if (Input.GetMouseButtonDown(0)) {
			pressed = true;
			swiping = false;
			startPosition = position;
			startTime = Time.realtimeSinceStartup;
			Raise(onTouchStart, position);
		}

		if (!pressed) {
			return;
		}

		bool held = Input.GetMouseButton(0);
		bool released = Input.GetMouseButtonUp(0);

		if (held) {
			Raise(onTouchDown, position);
		}
		if (held || released) {
			if (!swiping && (position - startPosition).magnitude > swipeThreshold) {
				swiping = true;
				Raise(onSwipeStart, position);
			}
			if (swiping && held) {
				Raise(onSwipe, position);
			}
		}

		if (released) {
			pressed = false;
			if (swiping) {
				Raise(onSwipeEnd, position);
			} else if (Time.realtimeSinceStartup - startTime < tapTime) {
				// A tap is where the finger landed; the release that follows is where it lifted.
				Raise(onSimpleTap, startPosition);
			}
			Raise(onTouchUp, position);
		} else if (!held) {
			pressed = false;
		}
	}

	void Raise (GestureHandler handler, Vector2 position) {
		if (handler == null) {
			return;
		}
		Gesture gesture = new Gesture();
		// Always finger 0, because only the left mouse button is read. EasyTouch gives each finger
		// on a touch screen its own index.
		gesture.fingerIndex = 0;
		gesture.position = position;
		gesture.swipe = swiping ? GetSwipe(position) : SwipeType.None;
		gesture.pickObject = PickObject(position);
		handler(gesture);
	}

	SwipeType GetSwipe (Vector2 position) {
		Vector2 move = position - startPosition;
		if (Mathf.Abs(move.x) >= Mathf.Abs(move.y)) {
			return move.x > 0 ? SwipeType.Right : SwipeType.Left;
		}
		return move.y > 0 ? SwipeType.Up : SwipeType.Down;
	}

	/// <summary>
	/// The active object with an enabled 2D collider under the pointer, or null.
	/// </summary>
	static GameObject PickObject (Vector2 position) {
		Camera camera = Camera.main;
		if (camera == null) {
			return null;
		}
		Vector3 world = camera.ScreenToWorldPoint(new Vector3(position.x, position.y, 0));
		foreach (Object found in FindObjectsOfType(typeof(Collider2D))) {
			Collider2D collider = (Collider2D)found;
			if (collider.enabled && collider.gameObject.activeInHierarchy && collider.OverlapPoint(new Vector2(world.x, world.y))) {
				return collider.gameObject;
			}
		}
		return null;
	}
}
