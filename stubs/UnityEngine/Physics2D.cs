// Stand-in for the Unity engine's plain 2D physics, colliders and camera: bodies fall and move; contacts are not detected, a host or test sends the physics messages.
using System;

namespace UnityEngine {

	public class Rigidbody2D : Component {
		public Vector2 velocity;
		public bool isKinematic;
		public float mass = 1f;
		public float gravityScale = 1f;

		/// <summary>
		/// A force acting over one fixed step.
		/// </summary>
		public void AddForce(Vector2 force) {
			if (!isKinematic) {
				velocity = velocity + force / mass * Time.fixedDeltaTime;
			}
		}

		public bool IsSleeping() {
			return velocity.sqrMagnitude < 0.0001f;
		}

		internal void Simulate(float step) {
			if (isKinematic) {
				return;
			}
			velocity = velocity + new Vector2(0f, -9.81f) * gravityScale * step;
			transform.position = transform.position + (Vector3)(velocity * step);
		}
	}

	public class PhysicsMaterial2D : Object {
		public float friction = 0.4f;
	}

	public class Collider2D : Component {
		public bool enabled = true;
		public PhysicsMaterial2D sharedMaterial;

		public virtual bool OverlapPoint(Vector2 point) {
			return false;
		}
	}

	public class CircleCollider2D : Collider2D {
		public float radius = 0.5f;

		public override bool OverlapPoint(Vector2 point) {
			return ((Vector2)transform.position - point).magnitude <= radius;
		}
	}

	public class EdgeCollider2D : Collider2D {
	}

	public class Collider : Component {
		public bool enabled = true;
	}

	public class BoxCollider : Collider {
	}

	public struct ContactPoint2D {
		public Vector2 point;
	}

	/// <summary>
	/// Filled by whoever delivers the collision message.
	/// </summary>
	public class Collision2D {
		public Vector2 relativeVelocity;
		public Collider2D collider;
		public Transform transform;
		public ContactPoint2D[] contacts = new ContactPoint2D[0];
	}

	public class Camera : Behaviour {
		public float orthographicSize = 5f;
		public float nearClipPlane = 0.3f;

		/// <summary>
		/// The enabled camera tagged MainCamera.
		/// </summary>
		public static Camera main {
			get {
				foreach (GameObject go in Engine.LiveObjects()) {
					Camera camera = go.GetComponent<Camera>();
					if (camera != null && camera.enabled && go.CompareTag("MainCamera")) {
						return camera;
					}
				}
				return null;
			}
		}

		/// <summary>
		/// For an orthographic view centred on the camera.
		/// </summary>
		public Vector3 ScreenToWorldPoint(Vector3 position) {
			float height = orthographicSize * 2f;
			float width = height * Screen.width / Screen.height;
			Vector3 centre = transform.position;
			return new Vector3(centre.x + (position.x / Screen.width - 0.5f) * width, centre.y + (position.y / Screen.height - 0.5f) * height, centre.z + position.z);
		}
	}
}
