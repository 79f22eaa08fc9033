// Stand-in for the game engine's rendering, physics, audio and animation components. Nothing is
// drawn or simulated: renderers keep their materials, bodies their velocity and gravity switch,
// wheels the ground contact that the host gives them. Art is blank: textures, meshes and sprites
// are named placeholders.
using System.Collections.Generic;

namespace UnityEngine
{
    public class Texture : Object
    {
        public Texture(string name)
        {
            this.name = name;
        }
    }

    public class Mesh : Object
    {
        public Mesh(string name)
        {
            this.name = name;
        }
    }

    public class Sprite : Object
    {
        public Sprite(string name)
        {
            this.name = name;
        }
    }

    public class Material : Object
    {
        public Color color = Color.white;
        public Vector2 mainTextureOffset;
        readonly Dictionary<string, Texture> textures = new Dictionary<string, Texture>();
        readonly Dictionary<string, float> floats = new Dictionary<string, float>();

        public Material(string name)
        {
            this.name = name;
        }

        internal Material(Material source)
        {
            name = source.name;
            color = source.color;
            mainTextureOffset = source.mainTextureOffset;
            textures = new Dictionary<string, Texture>(source.textures);
            floats = new Dictionary<string, float>(source.floats);
        }

        public void SetTexture(string property, Texture texture)
        {
            textures[property] = texture;
        }

        public Texture GetTexture(string property)
        {
            return textures.TryGetValue(property, out Texture texture) ? texture : null;
        }

        public void SetFloat(string property, float value)
        {
            floats[property] = value;
        }

        public float GetFloat(string property)
        {
            return floats.TryGetValue(property, out float value) ? value : 0f;
        }
    }

    public class Renderer : Component
    {
        public bool enabled = true;
        Material[] shared = new Material[0];
        Material[] instances;

        public Material[] sharedMaterials
        {
            set { shared = (Material[])value.Clone(); instances = null; }
        }

        /// <summary>
        /// This renderer's own copies of its materials, made on first use and named
        /// "NAME (Instance)"; changing them changes no other renderer.
        /// </summary>
        public Material[] materials
        {
            get
            {
                if (instances == null)
                {
                    instances = new Material[shared.Length];
                    for (int i = 0; i < shared.Length; i++)
                    {
                        instances[i] = new Material(shared[i]) { name = shared[i].name + " (Instance)" };
                    }
                }
                return (Material[])instances.Clone();
            }
        }

        public Material material { get { return materials[0]; } }
    }

    public class MeshRenderer : Renderer
    {
    }

    public class MeshFilter : Component
    {
        public Mesh mesh;
    }

    public enum ForceMode
    {
        Impulse
    }

    public class Rigidbody : Component
    {
        public bool useGravity = true;
        public Vector3 velocity;
        public float mass = 1f;

        /// <summary>
        /// An impulse, the only mode the game uses: velocity changes by force / mass.
        /// </summary>
        public void AddForce(float x, float y, float z, ForceMode mode)
        {
            velocity = velocity + new Vector3(x, y, z) / mass;
        }
    }

    public class Collider : Component
    {
    }

    public class Collision
    {
        public Collision(GameObject other)
        {
            gameObject = other;
        }

        public GameObject gameObject { get; private set; }
    }

    public struct WheelHit
    {
    }

    public class WheelCollider : Collider
    {
        public float suspensionDistance = 0.2f;

        /// <summary>
        /// Whether the wheel touches ground; the host sets it, as no physics runs here.
        /// </summary>
        public bool grounded = true;

        public bool GetGroundHit(out WheelHit hit)
        {
            hit = new WheelHit();
            return grounded;
        }
    }

    public class Animator : Behaviour
    {
        readonly Dictionary<string, bool> bools = new Dictionary<string, bool>();

        public void SetBool(string name, bool value)
        {
            bools[name] = value;
        }

        public bool GetBool(string name)
        {
            return bools.TryGetValue(name, out bool value) && value;
        }
    }

    public class AudioSource : Behaviour
    {
        public bool isPlaying { get; private set; }

        public void Play()
        {
            isPlaying = true;
        }
    }
}
