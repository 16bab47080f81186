// Stand-in for the Unity engine: sprites, materials, shaders, sprite animation and the camera.
// Nothing is drawn; the host reads these values to show what the screen would hold.
using System.Collections.Generic;

namespace UnityEngine
{
    /// <summary>A blank placeholder image: a name and nothing else.</summary>
    public class Sprite : Object
    {
        public Sprite(string name)
        {
            this.name = name;
        }
    }

    public class Shader : Object
    {
        private static readonly Dictionary<string, Shader> shaders = new Dictionary<string, Shader>();

        /// <summary>One shader object per name.</summary>
        public static Shader Find(string name)
        {
            if (!shaders.TryGetValue(name, out Shader shader))
            {
                shader = new Shader { name = name };
                shaders[name] = shader;
            }
            return shader;
        }
    }

    public class Material : Object
    {
        public Shader shader;

        public Material(Shader shader)
        {
            this.shader = shader;
        }
    }

    public class SpriteRenderer : Component
    {
        public Sprite sprite;
        public Color color = Color.white;
        public bool flipX;
        public Material material = new Material(Shader.Find("Sprites/Default"));

        /// <summary>Each copy gets its own material.</summary>
        internal override Component CloneFor(GameObject owner)
        {
            SpriteRenderer clone = (SpriteRenderer)base.CloneFor(owner);
            clone.material = new Material(material.shader);
            return clone;
        }
    }

    public class Camera : Component
    {
        public float orthographicSize = 5;
    }

    /// <summary>
    /// Keeps bool parameters and plays named sprite sequences (clips), 12 sprites a second, staying
    /// on the last; the default clip starts with the object.
    /// </summary>
    public class Animator : Component
    {
        public const float spritesPerSecond = 12;

        private Dictionary<string, bool> bools = new Dictionary<string, bool>();
        private Dictionary<string, Sprite[]> clips = new Dictionary<string, Sprite[]>();
        private string currentClip;
        private float clipTime;

        public void AddClip(string clipName, Sprite[] sprites, bool isDefault)
        {
            clips[clipName] = sprites;
            if (isDefault)
            {
                currentClip = clipName;
            }
        }

        public void SetBool(string name, bool value)
        {
            bools[name] = value;
        }

        public bool GetBool(string name)
        {
            return bools.TryGetValue(name, out bool value) && value;
        }

        public IEnumerable<string> TrueBools()
        {
            foreach (KeyValuePair<string, bool> pair in bools)
            {
                if (pair.Value)
                {
                    yield return pair.Key;
                }
            }
        }

        public void Play(string stateName, int layer, float normalizedTime)
        {
            currentClip = stateName;
            clipTime = normalizedTime * clips[stateName].Length / spritesPerSecond;
        }

        internal override Component CloneFor(GameObject owner)
        {
            Animator clone = (Animator)base.CloneFor(owner);
            clone.bools = new Dictionary<string, bool>(bools);
            return clone;
        }

        internal void Advance(float deltaTime)
        {
            SpriteRenderer renderer = GetComponent<SpriteRenderer>();
            if (currentClip == null || renderer == null)
            {
                return;
            }
            Sprite[] sprites = clips[currentClip];
            int index = System.Math.Min((int)(clipTime * spritesPerSecond + 1e-4f), sprites.Length - 1);
            renderer.sprite = sprites[index];
            clipTime += deltaTime;
        }
    }
}
