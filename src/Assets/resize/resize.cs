/*
 * Click button that grows or shrinks circle by 0.1 on every axis per click, chosen by plus,
 * showing white on hover and release and black while pressed.
 */
using UnityEngine;

public class resize : MonoBehaviour
{
    public GameObject circle;
    public bool plus;
    private Color def;
    // Start is called before the first frame update
    void Start()
    {
        Debug.Log("started");
    }
    private void Awake()
    {
        def = GetComponent<SpriteRenderer>().color;
    }

    private void OnMouseEnter()
    {
        // def is re-read on each entry, so OnMouseExit restores whatever color the button had just
        // before the hover.
        def = GetComponent<SpriteRenderer>().color;
        GetComponent<SpriteRenderer>().color = Color.white;
        Debug.Log("mouse detected");
    }
    private void OnMouseExit()
    {
       GetComponent<SpriteRenderer>().color = def;
    }
    private void OnMouseDown()
    {
        float valueX, valueY, valueZ;
        if (plus)
        {
            // The step is added, not multiplied: a scale of (1,1,1) becomes (1.1,1.1,1.1). If
            // circle carries a rotation_manager, a non-root reads its radius from localScale.x
            // every frame, so its speed follows.
            valueX = circle.transform.localScale.x + 0.1f;
            valueY = circle.transform.localScale.y + 0.1f;
            valueZ = circle.transform.localScale.z + 0.1f;
        }
        else
        {
            valueX = circle.transform.localScale.x - 0.1f;
            valueY = circle.transform.localScale.y - 0.1f;
            valueZ = circle.transform.localScale.z - 0.1f;

        }
        circle.transform.localScale = new Vector3(valueX, valueY, valueZ);
        GetComponent<SpriteRenderer>().color = Color.black;
        Debug.Log("click registered");

    }
    private void OnMouseUp()
    {

        GetComponent<SpriteRenderer>().color = Color.white;

    }
}
