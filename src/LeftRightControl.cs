/*
 * Slides the object along one axis away from where it stood in Start, and snaps that axis back to
 * its start value once the offset passes maxOffset, giving a repeating one-way sweep. Direction
 * picks the axis and the sign. Each frame the other axes keep their current values, so only the
 * chosen axis is ever changed here.
 */
using UnityEngine;

public class LeftRightControl : MonoBehaviour
{
    public enum Direction
    { 
        DirectionUp,
        DirectionDown,
        DirectionLeft,
        DirectionRight
    }

    public Direction direction;
    private Vector3 startPosition;
    public float maxOffset = 10.0f;
    public float time = 1.0f;
    private void Start()
    {
        // Captured once; every wrap-around check and snap-back measures from this point.
        startPosition = new Vector3(transform.position.x, transform.position.y, transform.position.z);
    }

    private void Update()
    {

        // Per-frame step sized so maxOffset is covered in about time seconds: with maxOffset 10,
        // time 1 and a 0.02 s frame, ti is 0.2.
        float ti = Time.deltaTime / time * maxOffset;

        switch (direction)
        {
            case Direction.DirectionUp:
            {
                transform.position = new Vector3(transform.position.x, transform.position.y + ti, transform.position.z);

                // The check runs after moving, so the object can overshoot by up to one step
                // before it snaps back.
                if (transform.position.y - startPosition.y > maxOffset)
                {
                    transform.position = new Vector3(transform.position.x, startPosition.y, transform.position.z);
                }
            }
            break;
            case Direction.DirectionDown:
            {
                transform.position = new Vector3(transform.position.x, transform.position.y - ti, transform.position.z);

                if (transform.position.y - startPosition.y < -maxOffset)
                {
                    transform.position = new Vector3(transform.position.x, startPosition.y, transform.position.z);
                }
            }
            break;
            case Direction.DirectionLeft:
            {
                transform.position = new Vector3(transform.position.x - ti, transform.position.y, transform.position.z);

                if (transform.position.x - startPosition.x < -maxOffset)
                {
                    transform.position = new Vector3(startPosition.x, transform.position.y, transform.position.z);
                }
            }
            break;
            case Direction.DirectionRight:
            {
                transform.position = new Vector3(transform.position.x + ti, transform.position.y, transform.position.z);

                if (transform.position.x - startPosition.x > maxOffset)
                {
                    transform.position = new Vector3(startPosition.x, transform.position.y, transform.position.z);
                }
            }
            break;
            // Any value outside the four named directions leaves the object where it is.
            default:
            { 
                break;
            }
        }
    }
}
