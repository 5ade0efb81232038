// A plain stand-in for the Unity engine, written from the scripts' calls: box colliders, raycasts,
// layers and the camera.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public struct LayerMask
    {
        int value;

        public static implicit operator int(LayerMask mask) => mask.value;

        public static implicit operator LayerMask(int value) => new LayerMask { value = value };
    }

    // A box of the given size centred on its object.
    public class Collider2D : Behaviour
    {
        public Vector2 size;
        public bool isTrigger;

        internal bool Overlaps(Collider2D other)
        {
            Vector3 a = transform.position, b = other.transform.position;
            return Math.Abs(a.x - b.x) < (size.x + other.size.x) / 2f && Math.Abs(a.y - b.y) < (size.y + other.size.y) / 2f;
        }

        // How far along the normalised direction the segment from origin first meets the box, or
        // null when it misses it within distance; 0 when the box holds origin.
        internal float? Hit(Vector2 origin, Vector2 direction, float distance)
        {
            Vector3 centre = transform.position;
            float[] from = { origin.x, origin.y }, along = { direction.x, direction.y };
            float[] low = { centre.x - size.x / 2f, centre.y - size.y / 2f }, high = { centre.x + size.x / 2f, centre.y + size.y / 2f };
            float enter = 0f, leave = distance;
            for (int axis = 0; axis < 2; axis++)
            {
                if (Math.Abs(along[axis]) < 1e-9f)
                {
                    if (from[axis] < low[axis] || from[axis] > high[axis])
                    {
                        return null;
                    }
                    continue;
                }
                float t1 = (low[axis] - from[axis]) / along[axis], t2 = (high[axis] - from[axis]) / along[axis];
                enter = Math.Max(enter, Math.Min(t1, t2));
                leave = Math.Min(leave, Math.Max(t1, t2));
            }
            return enter <= leave ? enter : (float?)null;
        }
    }

    public struct RaycastHit2D
    {
        public Collider2D collider;

        public static implicit operator bool(RaycastHit2D hit) => hit.collider != null;
    }

    public static class Physics2D
    {
        static readonly HashSet<(int, int)> ignored = new HashSet<(int, int)>();

        public static void IgnoreLayerCollision(int layer1, int layer2)
        {
            ignored.Add((layer1, layer2));
            ignored.Add((layer2, layer1));
        }

        internal static bool Ignores(int layer1, int layer2) => ignored.Contains((layer1, layer2));

        // The nearest box on a layer in the mask that the segment meets.
        public static RaycastHit2D Raycast(Vector2 origin, Vector2 direction, float distance, int layerMask)
        {
            Vector3 along = Vector3.Normalize(direction);
            var hits = Engine.Live()
                .Where(o => (layerMask & (1 << o.layer)) != 0)
                .SelectMany(o => o.components.OfType<Collider2D>())
                .Select(c => (collider: c, at: c.Hit(origin, along, distance)))
                .Where(h => h.at != null)
                .OrderBy(h => h.at);
            return new RaycastHit2D { collider = hits.FirstOrDefault().collider };
        }
    }

    public class Camera : Behaviour
    {
        // The live camera.
        public static Camera main => Engine.Live().Select(o => o.GetComponent<Camera>()).LastOrDefault(c => c != null && c.enabled);

        // The screen is 800 x 600 pixels and shows 5 units above and below the camera.
        public Vector3 ScreenToWorldPoint(Vector3 position)
        {
            Vector3 eye = transform.position;
            return new Vector3(eye.x + (position.x - 400f) / 60f, eye.y + (position.y - 300f) / 60f, eye.z + position.z);
        }
    }
}
