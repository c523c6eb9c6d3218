// Stand-in for Unity's UnityEngine.UI.Image (engine not available here): a UI picture holding its sprite.
// mainTexture is the sprite's texture, so the game can read the pixels of the map image under a tap.
namespace UnityEngine.UI
{
    public class Image : Graphic
    {
        private Sprite m_Sprite;

        public Sprite sprite
        {
            get { return m_Sprite; }
            set { m_Sprite = value; }
        }

        /// <summary>The sprite's texture, or null without a sprite.</summary>
        public Texture mainTexture
        {
            get { return m_Sprite != null ? m_Sprite.texture : null; }
        }
    }
}
