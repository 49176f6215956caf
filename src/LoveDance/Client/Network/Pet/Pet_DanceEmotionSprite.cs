/*
 * Shows one emotion sprite on the object for a set time. Callers set the atlas and pick an emotion
 * with a duration. Update counts that duration down each frame and hides the sprite when it runs
 * out.
 */
using UnityEngine;

namespace LoveDance.Client.Network.Pet
{
    /// <summary>
    /// The emotion icon over a dancing pet: shows the sprite "pet_bq_EMOTION" of its atlas for a
    /// while, then hides it.
    /// </summary>
    public class Pet_DanceEmotionSprite : MonoBehaviour
    {
        private UISprite m_Sprite = null;
        private float m_fShowTime = 0;

        /// <summary>
        /// Adds the UISprite on first use and starts it disabled, so nothing is drawn until
        /// AddEmotionSprite enables it.
        /// </summary>
        private UISprite Sprite
        {
            get
            {
                if (m_Sprite == null)
                {
                    m_Sprite = gameObject.AddComponent<UISprite>();
                    m_Sprite.enabled = false;
                }
                return m_Sprite;
            }
        }

        public void SetAtlas(UIAtlas atlas)
        {
            Sprite.atlas = atlas;
        }

        public void AddEmotionSprite(PetDanceEmotion emotion, float showTime)
        {
            Sprite.spriteName = "pet_bq_" + emotion.ToString();
            Sprite.enabled = true;
            // A new call replaces the sprite name and restarts the countdown.
            m_fShowTime = showTime;
        }

        void Update()
        {
            if (m_fShowTime > 0)
            {
                // With showTime 1.5 and frames of 0.5 seconds, the third frame brings it to 0 and
                // hides the sprite; a showTime of 0 or less never enters this branch, so the
                // sprite stays shown.
                m_fShowTime -= Time.deltaTime;
                if (m_fShowTime <= 0)
                {
                    Sprite.enabled = false;
                }
            }
        }
    }
}
