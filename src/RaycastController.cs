using UnityEngine;

/// <summary>
/// Base of Controller2D: casts its rays from the corners of the BoxCollider2D, shrunk by skinWidth.
/// </summary>
public class RaycastController : MonoBehaviour
{
    public LayerMask collisionMask;

    protected const float skinWidth = .015f;
    public int horizontalRayCount = 4;
    public int verticalRayCount = 4;

    protected float horizontalRaySpacing;
    protected float verticalRaySpacing;

    protected BoxCollider2D coll;
    public RaycastOrigins raycastOrigins;

    public virtual void Start()
    {
        coll = GetComponent<BoxCollider2D>();
        CalculateRaySpacing();
    }

    public void UpdateRaycastOrigins()
    {
        Bounds bounds = coll.bounds;
        bounds.Expand(skinWidth * -2);

        raycastOrigins.bottomLeft = new Vector2(bounds.min.x, bounds.min.y);
        raycastOrigins.bottomRight = new Vector2(bounds.max.x, bounds.min.y);
        raycastOrigins.topLeft = new Vector2(bounds.min.x, bounds.max.y);
    }

    /// <summary>
    /// Rays are spread evenly over the shrunk bounds, the first and last on its edges.
    /// </summary>
    public void CalculateRaySpacing()
    {
        Bounds bounds = coll.bounds;
        bounds.Expand(skinWidth * -2);

        horizontalRaySpacing = bounds.size.y / (horizontalRayCount - 1);
        verticalRaySpacing = bounds.size.x / (verticalRayCount - 1);
    }

    public struct RaycastOrigins
    {
        public Vector2 topLeft;
        public Vector2 bottomLeft, bottomRight;
    }
}
