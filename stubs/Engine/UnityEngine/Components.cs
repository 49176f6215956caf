// Stand-in of the Unity engine: components that hold their values and draw, play or simulate nothing.
namespace UnityEngine
{
    public class Renderer : Component
    {
    }

    public class Animation : Behaviour
    {
    }

    public class Rigidbody : Component
    {
    }

    public class Collider : Component
    {
    }

    public class Camera : Behaviour
    {
    }

    public class AudioSource : Behaviour
    {
    }
}
