// Stand-in for the Unity engine: sprites, textures, sprite renderers, property blocks, sound and
// animators. Nothing is drawn or heard: AudioSource.Play writes a line instead.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public class Texture2D : Object
    {
        public int width;
        public int height;

        public Texture2D(int width, int height)
        {
            this.width = width;
            this.height = height;
        }
    }

    public class Sprite : Object
    {
        public Texture2D texture;
        public Rect rect;

        /// <summary>
        /// In this stub the pivot and pixelsPerUnit arguments are ignored and only texture and rect
        /// are kept, unlike Unity, which uses both to place and size the sprite.
        /// </summary>
        public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot, float pixelsPerUnit)
        {
            return new Sprite { texture = texture, rect = rect };
        }
    }

    public class MaterialPropertyBlock
    {
        internal Dictionary<string, object> values = new Dictionary<string, object>();

        public void SetFloat(string name, float value) { values[name] = value; }
        public void SetTexture(string name, Texture2D value) { values[name] = value; }

        public float GetFloat(string name)
        {
            object v;
            return values.TryGetValue(name, out v) ? (float)v : 0;
        }
    }

    public class SpriteRenderer : Component
    {
        public Sprite sprite;
        public bool flipX;
        private Dictionary<string, object> block = new Dictionary<string, object>();

        public void SetPropertyBlock(MaterialPropertyBlock mp)
        {
            block = new Dictionary<string, object>(mp.values);
        }

        public void GetPropertyBlock(MaterialPropertyBlock mp)
        {
            mp.values = new Dictionary<string, object>(block);
        }
    }

    /// <summary>
    /// The stand-in's speaker: Play writes a line naming the sound's game object.
    /// </summary>
    public class AudioSource : Behaviour
    {
        public float volume = 1;

        public void Play()
        {
            Console.WriteLine("sound: " + gameObject.name);
        }
    }

    public class Animator : Behaviour
    {
        public float speed = 1;
    }
}
