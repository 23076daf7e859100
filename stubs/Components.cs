// Stand-in for the Unity engine's animation, renderers and physics (Animator, SkinnedMeshRenderer,
// SpriteRenderer, BoxCollider, Physics.Raycast): a plain replacement that keeps the values the
// game sets, for the host to show. Nothing is drawn.
using System;
using System.Collections.Generic;

namespace UnityEngine {
	public class Animator : Behaviour {
		/// <summary>
		/// The state last played; read by the host.
		/// </summary>
		public string stateName { get; private set; }

		public void Play(string stateName, int layer, float normalizedTime) {
			this.stateName = stateName;
		}
	}

	public class SkinnedMeshRenderer : Component {
		private readonly Dictionary<int, float> weights = new Dictionary<int, float>();

		public void SetBlendShapeWeight(int index, float value) {
			weights[index] = value;
		}

		public float GetBlendShapeWeight(int index) {
			return weights.TryGetValue(index, out float value) ? value : 0;
		}
	}

	public class SpriteRenderer : Component {
		public Color color = Color.white;
	}

	/// <summary>
	/// An axis-aligned box of the object's world scale, centred on its position.
	/// </summary>
	public class BoxCollider : Component { }

	public static class Physics {
		public static bool Raycast(Ray ray, out RaycastHit hitInfo, float maxDistance) {
			hitInfo = new RaycastHit { distance = float.PositiveInfinity };
			foreach (GameObject o in Engine.objects) {
				if (o.GetComponent<BoxCollider>() == null || !o.activeInHierarchy) {
					continue;
				}
				float distance = Entry(ray, o.transform.position, o.transform.lossyScale / 2);
				if (distance <= maxDistance && distance < hitInfo.distance) {
					hitInfo = new RaycastHit { transform = o.transform, distance = distance };
				}
			}
			return hitInfo.transform != null;
		}

		// Slab test: the distance along the ray where it enters the box, or infinity.
		private static float Entry(Ray ray, Vector3 centre, Vector3 half) {
			float near = 0;
			float far = float.PositiveInfinity;
			float[] o = { ray.origin.x - centre.x, ray.origin.y - centre.y, ray.origin.z - centre.z };
			float[] d = { ray.direction.x, ray.direction.y, ray.direction.z };
			float[] h = { Math.Abs(half.x), Math.Abs(half.y), Math.Abs(half.z) };
			for (int i = 0; i < 3; i++) {
				if (d[i] == 0) {
					if (Math.Abs(o[i]) > h[i]) {
						return float.PositiveInfinity;
					}
					continue;
				}
				float t1 = (-h[i] - o[i]) / d[i];
				float t2 = (h[i] - o[i]) / d[i];
				near = Math.Max(near, Math.Min(t1, t2));
				far = Math.Min(far, Math.Max(t1, t2));
			}
			return near <= far ? near : float.PositiveInfinity;
		}
	}
}
