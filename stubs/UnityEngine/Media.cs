// Stand-in for Unity's art, media and renderer types: blank placeholders that keep what the game
// sets on them (Sprite with a size in world units, Material, AudioClip, SpriteRenderer,
// SkinnedMeshRenderer, Cloth, CapsuleCollider, CanvasGroup, ParticleSystem).
namespace UnityEngine
{
    public class Sprite : Object
    {
        public readonly Vector2 size;
        public Sprite(string name, Vector2 size) { this.name = name; this.size = size; }
    }

    public class Material : Object
    {
        public Material(string name) { this.name = name; }
    }

    public class AudioClip : Object
    {
        public AudioClip(string name) { this.name = name; }
    }

    public class SpriteRenderer : Component
    {
        public Sprite sprite;
        public Color color = Color.white;
        public bool enabled = true;

        /// <summary>The sprite's size times the object's scale, centred on its position.</summary>
        public Bounds bounds
        {
            get
            {
                var s = transform.lossyScale;
                var size = sprite == null ? Vector2.zero : sprite.size;
                return new Bounds(transform.position, new Vector3(size.x * Mathf.Abs(s.x), size.y * Mathf.Abs(s.y), 0));
            }
        }
    }

    public class SkinnedMeshRenderer : Component
    {
        public Material material;
    }

    public class CapsuleCollider : Component { }

    public class Cloth : Component
    {
        public CapsuleCollider[] capsuleColliders;
    }

    public class CanvasGroup : Component
    {
        public float alpha = 1f;
        public bool blocksRaycasts = true;
    }

    public class ParticleSystem : Component
    {
        public Color startColor = Color.white;
        public bool isPlaying { get; private set; }

        public MainModule main => new MainModule(this);

        public void Play() => isPlaying = true;
        public void Stop() => isPlaying = false;

        public struct MainModule
        {
            readonly ParticleSystem system;
            internal MainModule(ParticleSystem system) { this.system = system; }
            public Color startColor { get => system.startColor; set => system.startColor = value; }
        }
    }
}
