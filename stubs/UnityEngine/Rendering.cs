// Stand-in for Unity's rendering and animation types (UnityEngine, UnityEngine.U2D): nothing is drawn, the values are kept.
using System.Collections.Generic;

namespace UnityEngine
{
    public class Sprite : Object { }

    public class Material : Object { }

    public class Renderer : Component
    {
        public bool enabled = true;
        public Material material = new Material { name = "Sprites-Default" };
    }

    public class SpriteRenderer : Renderer
    {
        public Sprite sprite;
        public bool flipY;
    }

    public class TrailRenderer : Renderer
    {
        public bool emitting = true;
    }

    public class Animator : Behaviour
    {
        readonly Dictionary<string, object> parameters = new Dictionary<string, object>();

        /// <summary>
        /// Any name is stored, and a trigger stays set because no state machine consumes it. Unity
        /// warns about a parameter the controller doesn't define and resets a trigger once a
        /// transition uses it.
        /// </summary>
        public void SetFloat(string name, float value) => parameters[name] = value;
        public void SetTrigger(string name) => parameters[name] = true;
    }

    public class CanvasGroup : Component
    {
        public float alpha = 1f;
    }

    public static class Gizmos
    {
        public static Color color;
        public static void DrawWireSphere(Vector3 center, float radius) { }
    }
}

namespace UnityEngine.U2D
{
    public class PixelPerfectCamera : Behaviour
    {
        public int assetsPPU = 100;
    }
}
