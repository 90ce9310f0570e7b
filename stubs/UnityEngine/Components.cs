// Stand-in for the Unity engine, not the engine itself: the components that src/ uses, with no
// renderer, sound or contact solver behind them. Runtime.cs moves the bodies and delivers the
// contacts that the start reports.
namespace UnityEngine
{
    public class Rigidbody2D : Component
    {
        public const float PhysicsStep = 0.02f;
        public Vector2 velocity;
        public float gravityScale = 1f;

        // The engine's default force mode: the force acts over one physics step on a mass of 1.
        public void AddForce(Vector2 force) => velocity += force * PhysicsStep;

        internal void Step(float deltaTime)
        {
            velocity.y -= 9.81f * gravityScale * deltaTime;
            transform.position += (Vector3)(velocity * deltaTime);
        }
    }

    public class Collider2D : Behaviour
    {
        public bool isTrigger;
    }

    public class BoxCollider2D : Collider2D
    {
        public Vector2 size;
    }

    public class PolygonCollider2D : Collider2D { }

    public class AudioClip : Object { }

    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        // Nothing is heard: the clip's name is kept for the start to show.
        public void Play() => Runtime.played.Add(clip?.name);
    }

    public class Animation : Behaviour
    {
        public bool isPlaying { get; private set; }
        public void Play() => isPlaying = true;
        public void Stop() => isPlaying = false;
    }

    public class Animator : Behaviour { }

    public class SpriteRenderer : Component
    {
        public Color color = Color.white;
    }
}

namespace UnityEngine.UI
{
    public class Text : Behaviour
    {
        public string text = "";
    }

    public class InputField : Behaviour
    {
        public string text = "";
    }

    public class Image : Behaviour
    {
        public Color color = Color.white;
    }

    public class Button : Behaviour { }
}

namespace UnityEngine.EventSystems
{
    public class PointerEventData { }

    public interface IPointerEnterHandler
    {
        void OnPointerEnter(PointerEventData eventData);
    }

    public interface IPointerExitHandler
    {
        void OnPointerExit(PointerEventData eventData);
    }
}
