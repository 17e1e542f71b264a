// A stand-in for the Unity engine: vectors, colours, and the plain components (colliders, renderers, animator, UI).
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public record struct Vector2(float x, float y);

    public record struct Vector3(float x, float y, float z)
    {
        public static Vector3 zero => new Vector3(0, 0, 0);
        public static Vector3 one => new Vector3(1, 1, 1);
        public Vector3 normalized => this * (1 / MathF.Max(MathF.Sqrt(x * x + y * y + z * z), float.Epsilon));

        public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
        public static Vector3 operator -(Vector3 a, Vector3 b) => new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);
        public static Vector3 operator *(Vector3 a, float d) => new Vector3(a.x * d, a.y * d, a.z * d);
    }

    public record struct Color(float r, float g, float b, float a)
    {
        public static Color red => new Color(1, 0, 0, 1);
        public static Color green => new Color(0, 1, 0, 1);
        public static Color blue => new Color(0, 0, 1, 1);

        public override string ToString() => $"RGBA({r}, {g}, {b}, {a})";
    }

    public static class Mathf
    {
        public static float Sin(float f) => MathF.Sin(f);
    }

    /// <summary>
    /// A box of the given size centred on its object; a trigger reports overlaps without colliding.
    /// </summary>
    public class Collider2D : Component
    {
        public Vector2 size;
        public bool isTrigger;
    }

    public class Collision2D
    {
    }

    /// <summary>
    /// Keeps colours by name.
    /// </summary>
    public class Material : Object
    {
        internal Renderer owner;
        private readonly Dictionary<string, Color> colors = new Dictionary<string, Color>();

        public Material()
        {
        }

        public Material(Material source) => colors = new Dictionary<string, Color>(source.colors);

        public void SetColor(string name, Color color) => colors[name] = color;

        public Color GetColor(string name) => colors.GetValueOrDefault(name);
    }

    public class Renderer : Component
    {
        public Material sharedMaterial;
    }

    public class MeshRenderer : Renderer
    {
        /// <summary>
        /// This renderer's own copy of its material, made on first use.
        /// </summary>
        public Material material
        {
            get
            {
                if (sharedMaterial.owner != this) sharedMaterial = new Material(sharedMaterial) { owner = this };
                return sharedMaterial;
            }
        }
    }

    public class ParticleSystem : Component
    {
    }

    /// <summary>
    /// Keeps animation parameters by name.
    /// </summary>
    public class Animator : Component
    {
        private readonly Dictionary<string, float> floats = new Dictionary<string, float>();

        public void SetFloat(string name, float value) => floats[name] = value;

        public float GetFloat(string name) => floats.GetValueOrDefault(name);
    }
}

namespace UnityEngine.UI
{
    public class Text : Component
    {
    }
}
