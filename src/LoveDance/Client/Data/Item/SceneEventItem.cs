using UnityEngine;

namespace LoveDance.Client.Data.Item
{
    /// <summary>
    /// A thing of a scene that plays its own sound (on its AudioSource), muted while a voice message plays.
    /// </summary>
    public class SceneEventItem : MonoBehaviour
    {
    }
}
