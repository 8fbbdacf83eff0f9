// Stand-in for Unity's engine: 2D physics. Bodies move by their velocity; overlapping boxes get
// OnCollisionEnter2D once when they start to touch. No bouncing, rotation or gravity. Not Unity.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Rigidbody2D : Component
    {
        public Vector2 velocity;
    }

    public class BoxCollider2D : Behaviour
    {
        public Vector2 size = new Vector2(1, 1);
    }

    public class Collision2D
    {
        public GameObject gameObject;
    }

    public static class Physics2D
    {
        static HashSet<(BoxCollider2D, BoxCollider2D)> touching = new HashSet<(BoxCollider2D, BoxCollider2D)>();
        static readonly HashSet<(int, int)> ignored = new HashSet<(int, int)>();

        public static void IgnoreLayerCollision(int layer1, int layer2)
        {
            ignored.Add((layer1, layer2));
            ignored.Add((layer2, layer1));
        }

        internal static void Reset() { touching.Clear(); ignored.Clear(); }

        internal static void Step(float dt)
        {
            var live = EngineLoop.Live().ToList();
            foreach (var body in live.Select(g => g.GetComponent<Rigidbody2D>()).Where(b => b != null))
                body.transform.position += (Vector3)body.velocity * dt;
            var boxes = live.Select(g => g.GetComponent<BoxCollider2D>()).Where(b => b != null && b.enabled).ToList();
            var now = new HashSet<(BoxCollider2D, BoxCollider2D)>();
            for (int i = 0; i < boxes.Count; i++)
                for (int j = i + 1; j < boxes.Count; j++)
                {
                    BoxCollider2D a = boxes[i], b = boxes[j];
                    if (ignored.Contains((a.gameObject.layer, b.gameObject.layer))) continue;
                    if (a.GetComponent<Rigidbody2D>() == null && b.GetComponent<Rigidbody2D>() == null) continue;
                    Vector3 d = a.transform.position - b.transform.position;
                    // Overlap uses only the collider size and object positions, ignoring transform
                    // scale and collider offset, which Unity's box collider takes into account.
                    if (Mathf.Abs(d.x) * 2 >= a.size.x + b.size.x || Mathf.Abs(d.y) * 2 >= a.size.y + b.size.y) continue;
                    now.Add((a, b));
                    if (touching.Contains((a, b))) continue;
                    Hit(a.gameObject, b.gameObject);
                    Hit(b.gameObject, a.gameObject);
                }
            touching = now;
        }

        static void Hit(GameObject target, GameObject other)
        {
            if (target.destroyed) return;
            var coll = new Collision2D { gameObject = other };
            foreach (var b in target.components.OfType<MonoBehaviour>().ToList()) EngineLoop.Send(b, "OnCollisionEnter2D", coll);
        }
    }
}
