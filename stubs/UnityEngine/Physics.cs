// A plain stand-in for the Unity engine (not the real engine): bodies, colliders, ray casts and the
// navigation agent. Nothing falls or collides by itself; the example delivers collisions.
using System;

namespace UnityEngine {

	[Flags]
	public enum RigidbodyConstraints {
		None = 0,
		FreezePositionX = 2,
		FreezePositionY = 4,
		FreezePositionZ = 8,
		FreezeRotationX = 16,
		FreezeRotationY = 32,
		FreezeRotationZ = 64,
		FreezePosition = 14,
		FreezeRotation = 112,
		FreezeAll = 126
	}

	public class Rigidbody : Component {
		public Vector3 velocity;
		public RigidbodyConstraints constraints;
	}

	public class Collider : Component {
		public bool enabled = true;
	}

	public class CapsuleCollider : Collider {
	}

	public class SphereCollider : Collider {
	}

	public class Collision {
		public GameObject gameObject;
		public Collider collider;
	}

	public static class Physics {
		/// <summary>
		/// True when the ray meets an enabled collider on a layer in the mask within distance; each
		/// collider counts as level ground at its object's height.
		/// </summary>
		public static bool Raycast(Vector3 origin, Vector3 direction, float distance, int layerMask) {
			foreach(Collider c in Object.FindObjectsOfType<Collider>()) {
				if(!c.enabled || (layerMask & 1 << c.gameObject.layer) == 0 || direction.y == 0)
					continue;
				float along = (c.transform.position.y - origin.y) / direction.y * direction.magnitude;
				if(along >= 0 && along <= distance)
					return true;
			}
			return false;
		}
	}

	/// <summary>Moves its object straight toward the destination at its speed each frame.</summary>
	public class NavMeshAgent : Behaviour {
		public float speed = 3.5f;
		public Vector3 destination { get; private set; }
		private bool moving;

		public bool SetDestination(Vector3 target) {
			destination = target;
			moving = true;
			return true;
		}

		/// <summary>Halts until SetDestination or Resume.</summary>
		public void Stop() {
			moving = false;
		}

		public void Resume() {
			moving = true;
		}

		internal void Move(float deltaTime) {
			if(!enabled || !moving)
				return;
			Vector3 way = destination - transform.position;
			float step = speed * deltaTime;
			transform.position = way.magnitude <= step ? destination : transform.position + way / way.magnitude * step;
		}
	}
}
