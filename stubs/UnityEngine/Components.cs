// A plain stand-in for the Unity engine: camera, colliders and renderers. Nothing is drawn.
using System;

namespace UnityEngine
{
    public class Camera : Component
    {
        /// <summary>
        /// A perspective projection with a field of view of 60° onto a screen of 1920 by 1080
        /// pixels, origin bottom left; z is the depth in front of the camera.
        /// </summary>
        public Vector3 WorldToScreenPoint(Vector3 position)
        {
            Vector3 p = Quaternion.Inverse(transform.rotation) * (position - transform.position);
            float scale = 540 / (float)Math.Tan(Mathf.PI / 6) / p.z;
            return new Vector3(960 + p.x * scale, 540 + p.y * scale, p.z);
        }
    }

    public class Collider : Component
    {
        public bool isTrigger;
    }

    public class SphereCollider : Collider
    {
        public float radius = 0.5f;
    }

    public class Material
    {
        public Color color;

        public Material()
        {
        }

        public Material(Material source)
        {
            color = source.color;
        }

        public void SetColor(string name, Color value)
        {
            color = value;
        }
    }

    public class Renderer : Component
    {
        public Material sharedMaterial = new Material();
        bool own;

        /// <summary>
        /// As in Unity, the first use makes the renderer's own copy of a shared material.
        /// </summary>
        public Material material
        {
            get
            {
                if (!own) sharedMaterial = new Material(sharedMaterial);
                own = true;
                return sharedMaterial;
            }
            set
            {
                sharedMaterial = value;
                own = true;
            }
        }
    }

    public class MeshRenderer : Renderer
    {
    }

    public class LineRenderer : Renderer
    {
        public void SetPosition(int index, Vector3 position)
        {
        }
    }

    public static class Gizmos
    {
        /// <summary>
        /// Editor only; nothing is drawn here.
        /// </summary>
        public static void DrawWireCube(Vector3 center, Vector3 size)
        {
        }
    }
}
