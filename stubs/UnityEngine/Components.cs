// Stand-in for the Unity engine: the built-in components and assets the scripts use. They hold
// their values; nothing is simulated, drawn or heard. Each sound started is recorded for the start.
namespace UnityEngine
{
    public sealed class Rigidbody : Component
    {
        public Vector3 velocity;

        public Vector3 position { get { return transform.position; } }
    }

    public class Collider : Component
    {
        public bool isTrigger;
    }

    // What one side of a contact learns of the other.
    public class Collision
    {
        public Collision(GameObject other) { gameObject = other; }

        public GameObject gameObject { get; private set; }
        public Transform transform { get { return gameObject.transform; } }
        public Rigidbody rigidbody { get { return gameObject.rigidbody; } }
    }

    public sealed class AudioSource : Behaviour
    {
        public AudioClip clip;
        public bool loop;
        public bool playOnAwake = true;

        private void Awake()
        {
            if (playOnAwake && clip)
                Play();
        }

        public void Play() { Player.Sounds.Add(clip.name + (loop ? " (loop)" : "")); }

        public void PlayOneShot(AudioClip oneShot) { Player.Sounds.Add(oneShot.name); }
    }

    public sealed class AudioClip : Object { }

    public sealed class Texture2D : Object { }

    public sealed class GUISkin : Object { }

    public sealed class Material : Object
    {
        public Color color = Color.white;
    }

    public class Renderer : Component
    {
        public Material material;
        public bool enabled = true;
    }

    public sealed class MeshRenderer : Renderer { }

    public sealed class SkinnedMeshRenderer : Renderer
    {
        public Mesh sharedMesh;
        public Transform[] bones;
    }

    public sealed class MeshFilter : Component
    {
        public Mesh mesh;
    }

    public struct BoneWeight
    {
        public float weight0;
        public int boneIndex0;
    }

    public sealed class Mesh : Object
    {
        public Vector3[] vertices = new Vector3[0];
        public Vector3[] normals = new Vector3[0];
        public Vector2[] uv = new Vector2[0];
        public int[] triangles = new int[0];
        public BoneWeight[] boneWeights = new BoneWeight[0];
        public Matrix4x4[] bindposes = new Matrix4x4[0];
    }

    // Placed by its transform, in viewport units (0..1 across the screen).
    public sealed class GUIText : Behaviour { }

    public sealed class GUITexture : Behaviour { }
}
