// Stand-in for Unity's built-in components and assets that the scripts touch (AudioSource, Animator, CanvasGroup,
// MeshRenderer, BoxCollider, Rigidbody2D, Sprite, Texture2D, WWW, AnimationCurve). They hold state only: nothing is
// heard or drawn; colliders are tested by the frame loop's trigger physics. Not Unity itself.
using System.Collections.Generic;

namespace UnityEngine
{
    public class AudioClip : Object { }

    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public void Play() { }
    }

    public class Animator : Behaviour
    {
        private Dictionary<string, bool> bools = new Dictionary<string, bool>();
        public void SetBool(string name, bool value) { bools[name] = value; }
        public bool GetBool(string name) { return bools.TryGetValue(name, out var value) && value; }
    }

    public class CanvasGroup : Behaviour
    {
        public float alpha = 1f;
    }

    public class Renderer : Component
    {
        public bool enabled = true;
    }

    public class MeshRenderer : Renderer { }

    public class Collider : Component
    {
        public bool enabled = true;
        public bool isTrigger;
    }

    public class BoxCollider : Collider
    {
        public Vector3 center;
        public Vector3 size = new Vector3(1, 1, 1);
    }

    public class Rigidbody2D : Component
    {
        // Degrees a second about z, integrated by the frame loop each FixedUpdate.
        public float angularVelocity;
        public void AddTorque(float torque) { angularVelocity += torque * Time.deltaTime; }
    }

    public class Texture2D : Object
    {
        public int width, height;
        public Texture2D(int width, int height) { this.width = width; this.height = height; }
    }

    public class Sprite : Object
    {
        public Texture2D texture;
        public Rect rect;

        public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot)
        {
            return new Sprite { texture = texture, rect = rect, name = "sprite" };
        }
    }

    // Nothing is downloaded: the request is done at once and its texture is a blank placeholder.
    public class WWW
    {
        public string url;
        public WWW(string url) { this.url = url; }
        public Texture2D texture { get { return new Texture2D(64, 64); } }
    }

    public struct Keyframe
    {
        public float time, value;
        public Keyframe(float time, float value) { this.time = time; this.value = value; }
    }

    public class AnimationCurve
    {
        public Keyframe[] keys;
        public AnimationCurve(params Keyframe[] keys) { this.keys = keys; }

        // Straight lines between the keys, held flat before the first and after the last.
        public float Evaluate(float time)
        {
            if (time <= keys[0].time)
                return keys[0].value;
            for (int i = 1; i < keys.Length; i++)
            {
                if (time <= keys[i].time)
                {
                    Keyframe a = keys[i - 1], b = keys[i];
                    return a.value + (b.value - a.value) * (time - a.time) / (b.time - a.time);
                }
            }
            return keys[keys.Length - 1].value;
        }
    }
}
