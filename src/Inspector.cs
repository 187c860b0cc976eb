/*
 * Draws editor gizmos that outline this object's 2D colliders: yellow segments for an edge
 * collider and a red rectangle for a box collider. Collider points are shifted by the transform
 * position alone, and rotation, scale and the box collider's offset are not applied.
 */
using UnityEngine;

public class Inspector : MonoBehaviour
{
    private void OnDrawGizmos() {
        EdgeCollider2D edgeCollider = GetComponent<EdgeCollider2D>();
        BoxCollider2D boxCollider = GetComponent<BoxCollider2D>();
        if(edgeCollider != null) {
            int index = 0;
            foreach(Vector2 point in edgeCollider.points) {
                // The last point has no successor, so it draws nothing; with 4 points this draws 3
                // segments.
                if(index != edgeCollider.points.Length - 1) {
                    Vector3 point1 = new Vector3(point.x + transform.position.x, point.y + transform.position.y, 0);
                    Vector3 point2 = new Vector3(edgeCollider.points[index + 1].x + transform.position.x, edgeCollider.points[index + 1].y + transform.position.y, 0);
                    Gizmos.color = Color.yellow;
                    Gizmos.DrawLine(point1, point2);
                    // index follows the foreach position, so points[index + 1] is always the next
                    // point.
                    index += 1;
                }
            }
        }
        if(boxCollider != null) {
            // Corners sit half the box size around the transform position; a size of (2, 1) at (0,
            // 0) gives top-left (-1, 0.5).
            Vector3 topleft = new Vector3(transform.position.x - boxCollider.size.x/2, transform.position.y + boxCollider.size.y/2, 0);
            Vector3 botleft = new Vector3(transform.position.x - boxCollider.size.x/2, transform.position.y - boxCollider.size.y/2, 0);
            Vector3 botright = new Vector3(transform.position.x + boxCollider.size.x/2, transform.position.y - boxCollider.size.y/2, 0);
            Vector3 topright = new Vector3(transform.position.x + boxCollider.size.x/2, transform.position.y + boxCollider.size.y/2, 0);

            Gizmos.color = Color.red;

            Gizmos.DrawLine(topleft, botleft);
            Gizmos.DrawLine(botleft, botright);
            Gizmos.DrawLine(botright, topright);
            Gizmos.DrawLine(topright, topleft);
        }
    
    }
}
