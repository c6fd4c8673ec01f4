// Stand-in for the Unity engine: 2D bodies, box colliders, layer masks and contact filters. No
// gravity and no collision response.
using System;

namespace UnityEngine
{
    public enum ForceMode2D
    {
        Force
    }

    /// <summary>
    /// The physics step adds force/mass*dt to the velocity and moves the transform by velocity*dt.
    /// </summary>
    public class Rigidbody2D : Component
    {
        public Vector2 velocity;
        public float mass = 1;
        private Vector2 force;

        public void AddForce(Vector2 f, ForceMode2D mode = ForceMode2D.Force)
        {
            force += f;
        }

        internal void step(float dt)
        {
            velocity += force / mass * dt;
            force = new Vector2(0, 0);
            transform.position += (Vector3)(velocity * dt);
        }
    }

    public struct LayerMask
    {
        public int value;

        public static implicit operator int(LayerMask m) { return m.value; }
        public static implicit operator LayerMask(int v) { return new LayerMask { value = v }; }
    }

    public struct ContactFilter2D
    {
        public LayerMask layerMask;

        public void SetLayerMask(LayerMask m)
        {
            layerMask = m;
        }
    }

    public class Collider2D : Component
    {
        public Vector2 offset;

        internal virtual Vector2 boxSize
        {
            get { return new Vector2(0, 0); }
        }

        /// <summary>
        /// Writes the colliders of active objects, other than this one, whose boxes overlap this
        /// one's and whose layer is in the filter's mask; returns how many it wrote.
        /// </summary>
        public int OverlapCollider(ContactFilter2D filter, Collider2D[] results)
        {
            int n = 0;
            Vector2 a = (Vector2)transform.position + offset;
            foreach (Component c in Host.components)
            {
                Collider2D o = c as Collider2D;
                if (o == null || o == this || n >= results.Length || !o.gameObject.activeInHierarchy) continue;
                if ((filter.layerMask.value & (1 << o.gameObject.layer)) == 0) continue;
                Vector2 b = (Vector2)o.transform.position + o.offset;
                if (Math.Abs(a.x - b.x) < (Math.Abs(boxSize.x) + Math.Abs(o.boxSize.x)) / 2
                    && Math.Abs(a.y - b.y) < (Math.Abs(boxSize.y) + Math.Abs(o.boxSize.y)) / 2)
                {
                    results[n++] = o;
                }
            }
            return n;
        }
    }

    /// <summary>
    /// The box is centred at the transform's position plus offset.
    /// </summary>
    public class BoxCollider2D : Collider2D
    {
        public Vector2 size = new Vector2(1, 1);

        internal override Vector2 boxSize
        {
            get { return size; }
        }
    }
}
