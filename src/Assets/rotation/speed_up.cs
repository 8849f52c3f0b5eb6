/*
 * Click button that adds increase to, or with plus false subtracts it from, the rpm of circle's
 * rotation_manager, using the same hover and press colors as the resize button.
 */
using UnityEngine;

public class speed_up : MonoBehaviour
{
    public GameObject circle;
    public bool plus;
    private Color def;
    public float increase;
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
        if (plus)
        {
           // With increase 5, rpm 10 becomes 15; gears driven from circle pick this up when they
           // next recompute.
           circle.GetComponent<rotation_manager>().rpm += increase;
        }
        else
        {
            circle.GetComponent<rotation_manager>().rpm -= increase;
        }
        GetComponent<SpriteRenderer>().color = Color.black;
        Debug.Log("click registered");

    }
    private void OnMouseUp()
    {

        GetComponent<SpriteRenderer>().color = Color.white;

    }
}
