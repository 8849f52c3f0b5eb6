/*
 * Pans this object with WASD or the arrow keys at camera_speed units per second, within x -35..35
 * and y -40..40.
 */
using UnityEngine;

public class move_camera : MonoBehaviour
{
    public float camera_speed;
    public float reduction;
    // Update is called once per frame
    void Update()
    {
        Vector3 direction = Vector3.zero;
        float getX = transform.position.x;
        float getY = transform.position.y;

        if (Input.GetKey(KeyCode.A) || Input.GetKey(KeyCode.LeftArrow))
        {
            // Bounds are checked against the position before moving, so the object can pass a
            // limit by up to one frame's step.
            if (getX > -35)
            {
                direction += Vector3.left;
            }

        }
        if (Input.GetKey(KeyCode.D) || Input.GetKey(KeyCode.RightArrow))
        {
            if (getX < 35)
            {
                direction += Vector3.right;
            }

        }
        if (Input.GetKey(KeyCode.W) || Input.GetKey(KeyCode.UpArrow))
        {
            if (getY < 40)
            {
                direction += Vector3.up;
            }

        }
        if (Input.GetKey(KeyCode.S) || Input.GetKey(KeyCode.DownArrow))
        {
            if (getY > -40)
            {
                direction += Vector3.down;
            }

        }
        // Normalizing keeps diagonals at the same speed: A plus W gives (-1,1), scaled to about
        // (-0.71,0.71), and opposite keys cancel to zero.
        direction = direction.normalized * camera_speed * Time.deltaTime;
        transform.Translate(direction);
    }
}
