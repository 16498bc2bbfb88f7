// Stand-in for the Unity engine: an orthographic camera and 2D box colliders.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    /// <summary>
    /// An orthographic camera on a 1920 by 1080 screen: 100 pixels to one world unit, with the
    /// screen's centre on the camera's position.
    /// </summary>
    public class Camera : Behaviour
    {
        private const float PixelsPerUnit = 100f;
        private static readonly Vector3 ScreenCentre = new Vector3(960, 540, 0);

        public static Camera main => GameObject.All.Select(o => o.GetComponent<Camera>()).FirstOrDefault(c => c != null);

        public Vector3 ScreenToWorldPoint(Vector3 point)
        {
            var world = transform.position + (point - ScreenCentre) * (1 / PixelsPerUnit);
            return new Vector3(world.x, world.y, transform.position.z + point.z);
        }

        public Vector3 WorldToScreenPoint(Vector3 point)
        {
            var screen = ScreenCentre + (point - transform.position) * PixelsPerUnit;
            return new Vector3(screen.x, screen.y, point.z - transform.position.z);
        }
    }

    /// <summary>
    /// A box one world unit a side, centred on its transform and scaled by its localScale.
    /// </summary>
    public class BoxCollider2D : Behaviour
    {
    }

    public struct RaycastHit2D
    {
        public Transform transform { get; internal set; }
    }

    public static class Physics2D
    {
        public static bool IsTouching(BoxCollider2D a, BoxCollider2D b)
        {
            var distance = a.transform.position - b.transform.position;
            var reach = (a.transform.localScale + b.transform.localScale) * 0.5f;
            return Math.Abs(distance.x) < reach.x && Math.Abs(distance.y) < reach.y;
        }

        /// <summary>
        /// A hit for every box that the segment from origin, distance long, crosses: nearest first,
        /// and of boxes as near, the one made last, as it is drawn on top.
        /// </summary>
        public static RaycastHit2D[] RaycastAll(Vector2 origin, Vector2 direction, float distance)
        {
            var length = (float) Math.Sqrt(direction.x * direction.x + direction.y * direction.y);
            var step = length == 0 ? direction : direction * (1 / length);
            var hits = new List<(float, RaycastHit2D)>();
            foreach (var box in GameObject.All.Select(o => o.GetComponent<BoxCollider2D>()).Where(b => b != null).Reverse())
            {
                float near = 0, far = distance;
                Vector3 centre = box.transform.position, half = box.transform.localScale * 0.5f;
                if (Cross(origin.x, step.x, centre.x, half.x, ref near, ref far)
                    && Cross(origin.y, step.y, centre.y, half.y, ref near, ref far))
                {
                    hits.Add((near, new RaycastHit2D { transform = box.transform }));
                }
            }
            return hits.OrderBy(h => h.Item1).Select(h => h.Item2).ToArray();
        }

        // Narrows [near, far] to the part of the segment inside the box along one axis.
        private static bool Cross(float origin, float step, float centre, float half, ref float near, ref float far)
        {
            if (step == 0)
                return Math.Abs(origin - centre) <= half;

            float enter = (centre - half - origin) / step, leave = (centre + half - origin) / step;
            near = Math.Max(near, Math.Min(enter, leave));
            far = Math.Min(far, Math.Max(enter, leave));
            return near <= far;
        }
    }
}
