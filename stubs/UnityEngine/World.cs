// Stand-in for UnityEngine's rendering, physics and navigation components: Camera, Light,
// Renderer, Material, textures and sprites, LineRenderer; Collider, BoxCollider,
// CharacterController and Physics; UnityEngine.AI's agent and paths. Nothing is drawn; values are
// kept for the scripts and the host.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public enum LightType { Spot, Directional, Point }

    public class Camera : Behaviour
    {
        public float fieldOfView { get; set; } = 60;
        public static Camera main => GameObject.FindGameObjectsWithTag("MainCamera")
            .Select(g => g.GetComponent<Camera>()).FirstOrDefault(c => c != null && c.enabled);
        public Ray ViewportPointToRay(Vector3 position)
        {
            // The aspect is fixed at 16:9 here, whereas Unity uses the camera's aspect, by default
            // the screen's width over height.
            float h = Mathf.Sin(fieldOfView * Mathf.Deg2Rad / 2) / Mathf.Cos(fieldOfView * Mathf.Deg2Rad / 2), aspect = 16f / 9;
            var local = new Vector3((2 * position.x - 1) * h * aspect, (2 * position.y - 1) * h, 1);
            return new Ray(transform.position, transform.rotation * local);
        }
    }

    public class Light : Behaviour
    {
        public LightType type { get; set; } = LightType.Point;
        public float intensity { get; set; } = 1;
        public float range { get; set; } = 10;
        public float spotAngle { get; set; } = 30;
        public float bounceIntensity { get; set; } = 1;
    }

    public class Texture : Object { }
    public class Texture2D : Texture { }
    public class Sprite : Object { }

    public class Material : Object
    {
        readonly Dictionary<string, Color> colors = new Dictionary<string, Color>();
        /// <summary>The shader keywords switched on (read by the host).</summary>
        public readonly HashSet<string> keywords = new HashSet<string>();
        public Texture mainTexture { get; set; }
        public Color color { get => colors.TryGetValue("_Color", out var c) ? c : Color.white; set => SetColor("_Color", value); }
        public Color GetColor(string name) => colors.TryGetValue(name, out var c) ? c : default;
        public void SetColor(string name, Color value) => colors[name] = value;
        public void EnableKeyword(string keyword) => keywords.Add(keyword);
        public void DisableKeyword(string keyword) => keywords.Remove(keyword);
    }

    public class Renderer : Component
    {
        /// <summary>
        /// The array itself is handed out, so materials[0] = m takes effect; Unity's getter returns
        /// a copy, so such a write is lost there.
        /// </summary>
        public Material[] materials { get; set; } = { new Material() };
        public Material material { get => materials[0]; set => materials[0] = value; }
    }

    public class SkinnedMeshRenderer : Renderer { }

    public class LineRenderer : Renderer
    {
        /// <summary>The line's points (read by the host).</summary>
        public readonly List<Vector3> positions = new List<Vector3>();
        public int positionCount
        {
            get => positions.Count;
            set { while (positions.Count < value) positions.Add(Vector3.zero); positions.RemoveRange(value, positions.Count - value); }
        }
        public void SetVertexCount(int count) => positionCount = count;
        public void SetPosition(int index, Vector3 position) => positions[index] = position;
    }

    public class Collider : Component
    {
        static Collider()
        {
            Engine.FixedStep += Physics.SendTriggers;
            Engine.Cleared += Physics.touching.Clear;
        }

        public bool enabled { get; set; } = true;
        public bool isTrigger { get; set; }
        internal virtual Vector3 LocalSize => Vector3.one;
        public Bounds bounds => new Bounds(transform.position, Vector3.Scale(transform.lossyScale, LocalSize));
        internal bool Live => enabled && !destroyed && gameObject.activeInHierarchy;
    }

    public class BoxCollider : Collider
    {
        public Vector3 size { get; set; } = Vector3.one;
        internal override Vector3 LocalSize => size;
    }

    // Its capsule counts as a box one unit wide and two high.
    public class CharacterController : Collider
    {
        internal override Vector3 LocalSize => new Vector3(1, 2, 1);
        /// <summary>
        /// The transform moves by the whole motion with no collision check and nothing is returned,
        /// whereas Unity's Move stops at colliders and returns CollisionFlags.
        /// </summary>
        public void Move(Vector3 motion) => transform.position += motion;
    }

    public class Physics
    {
        internal static readonly HashSet<(Collider, Collider)> touching = new HashSet<(Collider, Collider)>();

        static List<Collider> Colliders() => Engine.Objects.SelectMany(g => g.components.OfType<Collider>()).Where(c => c.Live).ToList();

        public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo) => Raycast(origin, direction, out hitInfo, Mathf.Infinity);

        /// <summary>The nearest live collider whose layer is in the mask that the ray meets within the distance, seen as a box from its transform; a ray that starts inside a box does not hit it.
        /// The default mask leaves out layer 2, "Ignore Raycast".</summary>
        public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float maxDistance, int layerMask = ~(1 << 2))
        {
            hitInfo = default;
            var dir = direction.normalized;
            float best = maxDistance;
            foreach (var c in Colliders())
            {
                if ((layerMask & (1 << c.gameObject.layer)) == 0) continue;
                var o = c.transform.InverseTransformPoint(origin);
                var d = c.transform.InverseTransformPoint(origin + dir) - o;
                float near = float.NegativeInfinity, far = float.PositiveInfinity;
                var half = c.LocalSize * 0.5f;
                float[] os = { o.x, o.y, o.z }, ds = { d.x, d.y, d.z }, hs = { half.x, half.y, half.z };
                for (int a = 0; a < 3 && near <= far; a++)
                {
                    if (Mathf.Abs(ds[a]) < 1e-9f) { if (Mathf.Abs(os[a]) > hs[a]) far = -1; continue; }
                    float t1 = (-hs[a] - os[a]) / ds[a], t2 = (hs[a] - os[a]) / ds[a];
                    near = Math.Max(near, Math.Min(t1, t2));
                    far = Math.Min(far, Math.Max(t1, t2));
                }
                if (near > far || near < 0 || near > best) continue;
                best = near;
                hitInfo = new RaycastHit { collider = c, distance = near, point = origin + dir * near };
            }
            return hitInfo.collider != null;
        }

        public static bool Raycast(Ray ray, out RaycastHit hitInfo, float maxDistance, int layerMask = ~(1 << 2)) =>
            Raycast(ray.origin, ray.direction, out hitInfo, maxDistance, layerMask);

        // Each fixed step: colliders overlapping where one is a trigger get OnTriggerEnter once,
        // OnTriggerStay while they overlap and OnTriggerExit when they part, on both objects.
        internal static void SendTriggers()
        {
            var all = Colliders();
            var now = new HashSet<(Collider, Collider)>();
            // Pairs count with no Rigidbody involved, whereas Unity sends trigger messages only
            // when the pair involves a Rigidbody or CharacterController.
            for (int i = 0; i < all.Count; i++)
                for (int j = i + 1; j < all.Count; j++)
                    if ((all[i].isTrigger || all[j].isTrigger) && all[i].gameObject != all[j].gameObject && Overlap(all[i].bounds, all[j].bounds))
                        now.Add((all[i], all[j]));
            foreach (var pair in now) Send(pair, touching.Contains(pair) ? "OnTriggerStay" : "OnTriggerEnter");
            foreach (var pair in touching.Where(p => !now.Contains(p) && p.Item1.Live && p.Item2.Live).ToList()) Send(pair, "OnTriggerExit");
            touching.Clear();
            touching.UnionWith(now);
        }

        static bool Overlap(Bounds a, Bounds b)
        {
            var d = a.center - b.center; var s = (a.size + b.size) * 0.5f;
            return Mathf.Abs(d.x) <= s.x && Mathf.Abs(d.y) <= s.y && Mathf.Abs(d.z) <= s.z;
        }

        static void Send((Collider a, Collider b) pair, string message)
        {
            foreach (var (self, other) in new[] { (pair.a, pair.b), (pair.b, pair.a) })
                foreach (var script in self.gameObject.components.OfType<MonoBehaviour>().Where(m => m.awoken).ToList())
                    if (!Engine.Send(script, message, other)) Engine.Send(script, message);
        }
    }
}

// A flat, open floor at height 0: every path is the straight line to the floor point asked for.
namespace UnityEngine.AI
{
    public enum NavMeshPathStatus { PathComplete, PathPartial, PathInvalid }

    public class NavMeshPath
    {
        public Vector3[] corners { get; internal set; } = new Vector3[0];
        public NavMeshPathStatus status { get; internal set; } = NavMeshPathStatus.PathInvalid;
    }

    public struct NavMeshHit
    {
        public Vector3 position { get; set; }
    }

    public class NavMesh
    {
        internal static Vector3 Floor(Vector3 p) => new Vector3(p.x, 0, p.z);

        /// <summary>
        /// The areaMask is ignored here, whereas Unity samples only the areas in the mask.
        /// </summary>
        public static bool SamplePosition(Vector3 sourcePosition, out NavMeshHit hit, float maxDistance, int areaMask)
        {
            hit = new NavMeshHit { position = Floor(sourcePosition) };
            return Mathf.Abs(sourcePosition.y) <= maxDistance;
        }
    }

    public class NavMeshAgent : Behaviour
    {
        Vector3 target;
        public float speed { get; set; } = 3.5f;
        public float angularSpeed { get; set; } = 120;
        public float stoppingDistance { get; set; }
        public bool isStopped { get; set; }
        public bool pathPending => false;
        public bool hasPath { get; private set; }
        public Vector3 velocity { get; private set; }
        public NavMeshPath path { get; } = new NavMeshPath();
        public Vector3 destination { get => target; set => SetDestination(value); }
        public float remainingDistance => hasPath ? Vector3.Distance(transform.position, target) : Mathf.Infinity;

        // Each frame an agent that is not stopped walks toward its destination at its speed and turns toward it.
        static NavMeshAgent() => Engine.Animate += () =>
        {
            foreach (var a in Engine.Objects.ToList().SelectMany(g => g.components.OfType<NavMeshAgent>()))
            {
                a.velocity = Vector3.zero;
                if (!a.isActiveAndEnabled || a.isStopped || !a.hasPath || a.remainingDistance <= a.stoppingDistance) continue;
                var to = a.target - a.transform.position;
                float step = Mathf.Min(a.speed * Time.deltaTime, to.magnitude);
                // Velocity jumps straight to full speed and the agent halts at the stopping
                // distance, whereas Unity's agent accelerates (8 by default) and brakes as it
                // nears the target.
                a.velocity = to.normalized * a.speed;
                a.transform.position += to.normalized * step;
                var flat = new Vector3(to.x, 0, to.z);
                float angle = Vector3.Angle(a.transform.forward, flat);
                if (angle > 0.01f)
                    a.transform.rotation = Quaternion.Slerp(a.transform.rotation, Quaternion.LookRotation(flat), Mathf.Min(1, a.angularSpeed * Time.deltaTime / angle));
            }
        };

        public bool SetDestination(Vector3 target)
        {
            this.target = NavMesh.Floor(target);
            hasPath = CalculatePath(this.target, path);
            return true;
        }

        public bool CalculatePath(Vector3 targetPosition, NavMeshPath path)
        {
            path.corners = new[] { transform.position, NavMesh.Floor(targetPosition) };
            path.status = NavMeshPathStatus.PathComplete;
            return true;
        }

        public bool Warp(Vector3 newPosition)
        {
            transform.position = NavMesh.Floor(newPosition);
            hasPath = false;
            return true;
        }
    }
}
