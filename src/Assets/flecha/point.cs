/*
 * Keeps an arrow sprite on a 3-unit circle around the camera, turned toward the world origin. It
 * shows the arrow only while it lies outside the rectangle bounded by four marker objects.
 */
using UnityEngine;

public class point : MonoBehaviour
{
    public GameObject camera;
    private Vector3 nAngle;
    private Vector3 temp;
    private Vector3 posOffset;
    public GameObject upC;
public GameObject downC;
public GameObject leftC;
public GameObject rightC;
    public float offset;
    // Update is called once per frame
    void Update()
    {
        float hU, hD, hL, hR;
        Vector2 myPos;
        myPos = transform.position;
        hU = upC.transform.position.y;
        hD = downC.transform.position.y; 
        hL = leftC.transform.position.x;
        hR = rightC.transform.position.x;
        // upC and downC bound y, and leftC and rightC bound x; the test uses the position from the
        // previous frame's placement.
        if(myPos.y > hU || myPos.y < hD || myPos.x > hR || myPos.x < hL)
        {
            gameObject.GetComponent<SpriteRenderer>().enabled = true;
        }
        else
        {
            gameObject.GetComponent<SpriteRenderer>().enabled = false;
        }
        Vector2 dir = new Vector2(0, 0) - (Vector2)transform.position;

        // Calcular el ángulo de rotación
        float angle = Mathf.Atan2(dir.y, dir.x) * Mathf.Rad2Deg + offset;

        // Aplicar la rotación al objeto
        Vector3 eulerRotation = new Vector3(0, 0, angle);
        transform.rotation = Quaternion.Euler(eulerRotation);

        // Removing offset recovers the true direction, which only the sprite's rotation carries.
        // With the arrow at (10,0), dir is (-10,0) and the angle 180°, so the arrow is set 3 units
        // left of the camera.
        float x = Mathf.Cos((angle-offset) * Mathf.Deg2Rad);
        float y = Mathf.Sin((angle-offset) * Mathf.Deg2Rad);
		Vector3 newVector = new Vector3(x,y,0);

		newVector.x = newVector.x*3;
		newVector.y = newVector.y*3;


        Vector3 posFinal;
        posFinal.x  = camera.transform.position.x + newVector.x;
        posFinal.y  = camera.transform.position.y + newVector.y;
        // z is fixed at 10 regardless of the camera's depth.
        posFinal.z = 10;
        transform.position = posFinal;


    }
}
