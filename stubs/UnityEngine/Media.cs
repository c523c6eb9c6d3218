// Stand-in for Unity's media components and assets (engine not available here): AudioSource keeps
// its play/pause/stop state and volume (no sound device); Canvas is a marker component; Texture2D
// holds pixels read with Unity's default repeat wrap; Sprite wraps a texture. Nothing is drawn.
using System;

namespace UnityEngine
{
    public sealed class AudioSource : Behaviour
    {
        private bool m_Playing;
        private bool m_Paused;
        private float m_Volume = 1f;

        public bool loop;

        /// <summary>Playing and not paused.</summary>
        public bool isPlaying
        {
            get { return m_Playing && !m_Paused; }
        }

        /// <summary>0 to 1 (values outside are clamped).</summary>
        public float volume
        {
            get { return m_Volume; }
            set { m_Volume = Mathf.Clamp01(value); }
        }

        public void Play()
        {
            if (!isActiveAndEnabled)
            {
                Debug.LogWarning("Can not play a disabled audio source");
                return;
            }
            m_Playing = true;
            m_Paused = false;
        }

        public void Stop()
        {
            m_Playing = false;
            m_Paused = false;
        }

        public void Pause()
        {
            m_Paused = true;
        }

        public void UnPause()
        {
            m_Paused = false;
        }

        // A disabled or deactivated source stops sounding, as in Unity.
        internal override void OnEngineDisable()
        {
            Stop();
        }
    }

    public sealed class Canvas : Behaviour
    {
    }

    public class Texture : Object
    {
        internal int m_Width;
        internal int m_Height;

        public int width
        {
            get { return m_Width; }
        }

        public int height
        {
            get { return m_Height; }
        }
    }

    public sealed class Texture2D : Texture
    {
        private readonly Color[] m_Pixels;

        /// <summary>A texture of width x height pixels, all clear (transparent black).</summary>
        public Texture2D(int width, int height)
        {
            if (width <= 0 || height <= 0)
            {
                throw new ArgumentException("Texture2D needs a positive width and height.");
            }
            m_Width = width;
            m_Height = height;
            m_Pixels = new Color[width * height];
        }

        /// <summary>Coordinates outside the texture wrap around (repeat), Unity's default.</summary>
        public Color GetPixel(int x, int y)
        {
            return m_Pixels[Index(x, y)];
        }

        public void SetPixel(int x, int y, Color color)
        {
            m_Pixels[Index(x, y)] = color;
        }

        /// <summary>Uploads to the graphics card in Unity; nothing to do here.</summary>
        public void Apply()
        {
        }

        private int Index(int x, int y)
        {
            int px = x % m_Width;
            if (px < 0)
            {
                px += m_Width;
            }
            int py = y % m_Height;
            if (py < 0)
            {
                py += m_Height;
            }
            return py * m_Width + px;
        }
    }

    public sealed class Sprite : Object
    {
        private Texture2D m_Texture;
        private Rect m_Rect;
        private Vector2 m_Pivot;

        private Sprite()
        {
        }

        public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot)
        {
            Sprite sprite = new Sprite();
            sprite.m_Texture = texture;
            sprite.m_Rect = rect;
            sprite.m_Pivot = pivot;
            return sprite;
        }

        public Texture2D texture
        {
            get { return m_Texture; }
        }
    }
}
