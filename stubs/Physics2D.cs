// Stand-in for UnityEngine's 2D colliders: axis-aligned boxes only; the host sends OnTriggerEnter2D.
namespace UnityEngine
{
    public class Collider2D : Behaviour
    {
        public bool isTrigger { get; set; }
        public Vector2 size { get; set; } = new Vector2(1, 1);

        public Bounds bounds => new Bounds { center = transform.position, size = size };

        // The point of the box nearest to the given one.
        public Vector2 ClosestPoint(Vector2 position)
        {
            Bounds box = bounds;
            return new Vector2(System.Math.Clamp(position.x, box.min.x, box.max.x), System.Math.Clamp(position.y, box.min.y, box.max.y));
        }
    }

    public class BoxCollider2D : Collider2D { }
}
