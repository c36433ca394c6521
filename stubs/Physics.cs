/*
 * A plain stand-in for Unity, written from the scripts' calls: axis-aligned box colliders with
 * raycasts, a character controller, renderer boxes, a camera looking along +z and its frustum,
 * and an animator that keeps its values. There is no physics engine: nothing blocks anything.
 */
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public class Collider : Component
    {
        public bool isTrigger;
        public bool enabled = true;
        public virtual Bounds bounds => new Bounds(transform.position, Vector3.zero);
    }

    public class BoxCollider : Collider
    {
        public Vector3 center;
        public Vector3 size = Vector3.one;
        public override Bounds bounds => new Bounds(transform.position + center, size);
    }

    public class CharacterController : Collider
    {
        public Vector3 center;
        public float height = 2;
        public float radius = 0.5f;
        public override Bounds bounds => new Bounds(transform.position + center, new Vector3(2 * radius, height, 2 * radius));
        public void Move(Vector3 motion) { transform.position += motion; }
    }

    public static class Physics
    {
        /// <summary>The nearest box that the ray enters within maxDistance, passing over boxes that hold its origin.</summary>
        public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float maxDistance)
        {
            hitInfo = default;
            Vector3 unit = direction.normalized;
            if (unit == Vector3.zero) return false;
            bool found = false;
            foreach (var collider in Host.Colliders())
            {
                Bounds box = collider.bounds;
                if (box.Contains(origin) || !box.Enter(origin, unit, out float distance) || distance > maxDistance) continue;
                if (found && distance >= hitInfo.distance) continue;
                hitInfo = new RaycastHit { collider = collider, point = origin + unit * distance, distance = distance };
                found = true;
            }
            return found;
        }

        public static bool Raycast(Ray ray, out RaycastHit hitInfo) =>
            Raycast(ray.origin, ray.direction, out hitInfo, Mathf.Infinity);
    }

    public class Renderer : Component
    {
        /// <summary>Host: the size of the box around the transform.</summary>
        public Vector3 size = Vector3.one;
        public Bounds bounds => new Bounds(transform.position, size);
    }

    /// <summary>Looks along +z from its transform: 60 degrees high, an 800 x 600 screen, near 0.3, far 1000.</summary>
    public class Camera : Behaviour
    {
        public const float fieldOfView = 60, nearClipPlane = 0.3f, farClipPlane = 1000;
        public const int pixelWidth = 800, pixelHeight = 600;

        internal static float HalfHeight => (float)Math.Tan(fieldOfView / 2 * Math.PI / 180);
        internal static float HalfWidth => HalfHeight * pixelWidth / pixelHeight;

        public Ray ScreenPointToRay(Vector3 position)
        {
            var direction = new Vector3((position.x / pixelWidth * 2 - 1) * HalfWidth, (position.y / pixelHeight * 2 - 1) * HalfHeight, 1);
            return new Ray(transform.position + direction * nearClipPlane, direction);
        }
    }

    public static class GeometryUtility
    {
        /// <summary>The six planes of the camera's frustum, their normals pointing inwards.</summary>
        public static Plane[] CalculateFrustumPlanes(Camera camera)
        {
            Vector3 eye = camera.transform.position;
            float w = Camera.HalfWidth, h = Camera.HalfHeight;
            return new[]
            {
                new Plane(new Vector3(1, 0, w), eye),
                new Plane(new Vector3(-1, 0, w), eye),
                new Plane(new Vector3(0, 1, h), eye),
                new Plane(new Vector3(0, -1, h), eye),
                new Plane(Vector3.forward, eye + Vector3.forward * Camera.nearClipPlane),
                new Plane(-Vector3.forward, eye + Vector3.forward * Camera.farClipPlane),
            };
        }

        /// <summary>False once the box lies wholly behind one plane.</summary>
        public static bool TestPlanesAABB(Plane[] planes, Bounds bounds)
        {
            foreach (var plane in planes)
            {
                Vector3 n = plane.normal, min = bounds.min, max = bounds.max;
                var farthest = new Vector3(n.x >= 0 ? max.x : min.x, n.y >= 0 ? max.y : min.y, n.z >= 0 ? max.z : min.z);
                if (plane.GetDistanceToPoint(farthest) < 0) return false;
            }
            return true;
        }
    }

    public class Animator : Behaviour
    {
        readonly Dictionary<string, float> floats = new Dictionary<string, float>();
        public void SetFloat(string name, float value) { floats[name] = value; }
    }
}
