// A stand-in for the Unity engine (no registry serves Unity): a small 2D physics of falling bodies
// and axis-aligned boxes, run once a frame at the fixed step.
using System;
using System.Collections.Generic;

namespace UnityEngine {
	public class Collider2D : Component {
		public bool enabled = true;
		public bool isTrigger;
	}

	/// <summary>
	/// A box of the given size, centred on its object's position.
	/// </summary>
	public class BoxCollider2D : Collider2D {
		public Vector2 size = new Vector2(1f, 1f);
	}

	public class Rigidbody2D : Component {
		public Vector2 velocity;
		public float gravityScale = 1f;
		public float mass = 1f;

		public void AddForce(Vector2 force) {
			velocity.x += force.x / mass * Time.deltaTime;
			velocity.y += force.y / mass * Time.deltaTime;
		}
	}

	public struct ContactPoint2D {
		public Vector2 normal;
	}

	/// <summary>
	/// What one side of a new contact is told of the other.
	/// </summary>
	public class Collision2D {
		public GameObject gameObject;
		public Collider2D collider;
		public ContactPoint2D[] contacts;
	}

	public static class Physics2D {
		private const float Gap = 0.0001f;
		private static readonly HashSet<(int, int)> ignoredLayers = new HashSet<(int, int)>();
		private static readonly HashSet<(Collider2D, Collider2D)> ignoredPairs = new HashSet<(Collider2D, Collider2D)>();
		private static Dictionary<(BoxCollider2D, BoxCollider2D), Vector2> touching = new Dictionary<(BoxCollider2D, BoxCollider2D), Vector2>();
		private static HashSet<(BoxCollider2D, BoxCollider2D)> overlapping = new HashSet<(BoxCollider2D, BoxCollider2D)>();

		public static void IgnoreLayerCollision(int layer1, int layer2, bool ignore) {
			if (ignore) {
				ignoredLayers.Add((Math.Min(layer1, layer2), Math.Max(layer1, layer2)));
			} else {
				ignoredLayers.Remove((Math.Min(layer1, layer2), Math.Max(layer1, layer2)));
			}
		}

		/// <summary>
		/// Passing false does nothing in this stub, whereas Unity then lets the pair collide again;
		/// here a pair once ignored stays ignored.
		/// </summary>
		public static void IgnoreCollision(Collider2D collider1, Collider2D collider2, bool ignore) {
			if (ignore) {
				ignoredPairs.Add((collider1, collider2));
			}
		}

		private static bool Ignored(Collider2D a, Collider2D b) {
			int la = a.gameObject.layer, lb = b.gameObject.layer;
			return ignoredLayers.Contains((Math.Min(la, lb), Math.Max(la, lb))) || ignoredPairs.Contains((a, b)) || ignoredPairs.Contains((b, a));
		}

		/// <summary>
		/// Whether the two boxes overlap; with sideTouch, boxes side by side count too, so that a body
		/// as wide as a hole does not drop into it.
		/// </summary>
		private static bool Overlap(BoxCollider2D box, Vector3 at, BoxCollider2D other, bool sideTouch = false) {
			Vector3 p = other.transform.position;
			return Math.Abs(at.x - p.x) < (box.size.x + other.size.x) / 2 + (sideTouch ? Gap : -Gap) && Math.Abs(at.y - p.y) < (box.size.y + other.size.y) / 2 - Gap;
		}

		/// <summary>
		/// Each body falls and moves, along y then along x, stopping flush at the solid boxes it
		/// would enter; then the new contacts and trigger overlaps are told to both sides.
		/// </summary>
		internal static void Step(List<GameObject> scene) {
			List<BoxCollider2D> colliders = new List<BoxCollider2D>();
			foreach (GameObject o in scene) {
				BoxCollider2D c = o.GetComponent<BoxCollider2D>();
				if (o.activeSelf && c != null && c.enabled) {
					colliders.Add(c);
				}
			}
			var touchingNow = new Dictionary<(BoxCollider2D, BoxCollider2D), Vector2>();
			var overlappingNow = new HashSet<(BoxCollider2D, BoxCollider2D)>();
			foreach (GameObject o in scene) {
				Rigidbody2D body = o.GetComponent<Rigidbody2D>();
				if (body == null || !o.activeSelf) {
					continue;
				}
				BoxCollider2D box = o.GetComponent<BoxCollider2D>();
				if (box != null && !box.enabled) {
					box = null;
				}
				body.velocity.y += -9.81f * body.gravityScale * Time.deltaTime;
				Move(body, box, colliders, true, touchingNow);
				Move(body, box, colliders, false, touchingNow);
				foreach (BoxCollider2D c in colliders) {
					if (box != null && c != box && (box.isTrigger || c.isTrigger) && !Ignored(box, c) && Overlap(box, o.transform.position, c)) {
						overlappingNow.Add((box, c));
					}
				}
			}
			var wasTouching = touching;
			var wasOverlapping = overlapping;
			touching = touchingNow;
			overlapping = overlappingNow;
			// Only entering is reported: unlike Unity, this stub never sends OnCollisionExit2D,
			// OnCollisionStay2D, OnTriggerExit2D or OnTriggerStay2D, so a script waiting for one
			// of those never hears it.
			foreach (var contact in touchingNow) {
				if (!wasTouching.ContainsKey(contact.Key)) {
					var (box, other) = contact.Key;
					Send(box.gameObject, "OnCollisionEnter2D", new Collision2D { gameObject = other.gameObject, collider = other, contacts = new[] { new ContactPoint2D { normal = contact.Value } } });
					Send(other.gameObject, "OnCollisionEnter2D", new Collision2D { gameObject = box.gameObject, collider = box, contacts = new[] { new ContactPoint2D { normal = new Vector2(-contact.Value.x, -contact.Value.y) } } });
				}
			}
			foreach (var (box, other) in overlappingNow) {
				if (!wasOverlapping.Contains((box, other))) {
					Send(box.gameObject, "OnTriggerEnter2D", other);
					Send(other.gameObject, "OnTriggerEnter2D", box);
				}
			}
		}

		private static void Move(Rigidbody2D body, BoxCollider2D box, List<BoxCollider2D> colliders, bool alongY, Dictionary<(BoxCollider2D, BoxCollider2D), Vector2> contacts) {
			Vector3 from = body.transform.position;
			Vector3 to = from;
			float step = (alongY ? body.velocity.y : body.velocity.x) * Time.deltaTime;
			if (alongY) {
				to.y += step;
			} else {
				to.x += step;
			}
			List<(BoxCollider2D c, float flush)> hits = new List<(BoxCollider2D, float)>();
			if (box != null && !box.isTrigger && step != 0) {
				foreach (BoxCollider2D c in colliders) {
					if (c != box && !c.isTrigger && !Ignored(box, c) && !Overlap(box, from, c, alongY) && Overlap(box, to, c, alongY)) {
						float reach = alongY ? (box.size.y + c.size.y) / 2 : (box.size.x + c.size.x) / 2;
						float centre = alongY ? c.transform.position.y : c.transform.position.x;
						hits.Add((c, step > 0 ? centre - reach : centre + reach));
					}
				}
			}
			if (hits.Count > 0) {
				float flush = hits[0].flush;
				foreach (var hit in hits) {
					flush = step > 0 ? Math.Min(flush, hit.flush) : Math.Max(flush, hit.flush);
				}
				Vector2 normal = alongY ? new Vector2(0, -Math.Sign(step)) : new Vector2(-Math.Sign(step), 0);
				foreach (var hit in hits) {
					if (Math.Abs(hit.flush - flush) < Gap) {
						contacts[(box, hit.c)] = normal;
					}
				}
				if (alongY) {
					to.y = flush;
					body.velocity.y = 0;
				} else {
					to.x = flush;
					body.velocity.x = 0;
				}
			}
			body.transform.position = to;
		}

		private static void Send(GameObject target, string message, object arg) {
			foreach (Component c in target.components.ToArray()) {
				if (c is MonoBehaviour b && target.activeSelf) {
					Engine.Call(b, message, arg);
				}
			}
		}
	}
}
