// A stand-in of the Unity engine, not Unity itself: camera, renderers, materials and sound are plain
// holders; nothing is drawn or heard.
namespace UnityEngine
{
    public class Camera : Behaviour
    {
        /// <summary>The screen is 1920 by 1080 pixels, 20 pixels a world unit.</summary>
        const float pixelsPerUnit = 20;

        public float fieldOfView = 60;

        public static Camera main => GameObject.FindGameObjectWithTag("MainCamera")?.GetComponent<Camera>();

        /// <summary>A plain linear projection around the camera, the same scale on x and y.</summary>
        public Vector3 WorldToScreenPoint(Vector3 position)
        {
            Vector3 offset = position - transform.position;
            return new Vector3(960 + offset.x * pixelsPerUnit, 540 + offset.y * pixelsPerUnit, offset.z);
        }
    }

    public class Renderer : Component
    {
        public bool enabled = true;
    }

    public class MeshRenderer : Renderer
    {
        Material[] own = new Material[0];

        /// <summary>Get gives a copy; set replaces.</summary>
        public Material[] materials
        {
            get { return (Material[])own.Clone(); }
            set { own = (Material[])value.Clone(); }
        }
    }

    public class Material : Object
    {
        public Material(string name)
        {
            this.name = name;
        }
    }

    public class Texture2D : Object { }

    public class AudioClip : Object
    {
        public AudioClip(string name)
        {
            this.name = name;
        }
    }

    public class AudioSource : Behaviour
    {
        public AudioClip clip;

        /// <summary>Stand-in only: the clip that Play started last.</summary>
        public AudioClip playing { get; private set; }

        public void Play() => playing = clip;
    }

    public static class Gizmos
    {
        public static Color color;

        public static void DrawWireSphere(Vector3 center, float radius) { }
    }
}
