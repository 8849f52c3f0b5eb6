/*
 * Turns a clicked circle into a spawner of new gear units. Each spawn instantiates prefab at a
 * fixed offset from this object's grandparent and deactivates it. It then hands the copy a
 * direction, points the rotation_manager on its child tagged in_circle at outcircle, and
 * reactivates it. A root spawns one copy per click, rightward, upward and leftward in that order,
 * until three exist; a non-root spawns a single copy in the direction it inherited, so chains grow
 * in a straight line. The same color is applied to this renderer and to other's for hover, press
 * and an exhausted grey.
 */
using UnityEngine;

public class circle_manager : MonoBehaviour
{
    // prefar
    public GameObject prefab;
    public GameObject outcircle;
    public GameObject other;
    /// <summary>
    /// Slots for spawned copies; any filled in the Inspector are counted in Start, so they use up
    /// spawns and shift where the next copy is stored.
    /// </summary>
    public GameObject[] nextCircles = new GameObject[3];
    private int count = 0;
    public bool root;
    /// <summary>
    /// Set by the spawning parent; 0, 1 and 2 select the right, up and left offsets used in
    /// OnMouseDown.
    /// </summary>
    public int direction;
    private Vector3 offset;
    // def value
    public string colorD;
    public float valueOffset;
    private Color def;



    // Start is called before the first frame update
    void Start()
    {
        foreach (GameObject c in nextCircles)
        {
            if (c != null)
            {
                count++;
            }

        }

    }
    void Awake() 
    {
        ColorUtility.TryParseHtmlString(colorD, out def);
        GetComponent<SpriteRenderer>().color = def;
        other.GetComponent<SpriteRenderer>().color = def;
    }
    void OnMouseDown()
    {
        // Spawning stops once count reaches 3; Update also pushes a non-root past that after its
        // first spawn.
        if (count < 3)
        {
            if (root)
            {
                // The spawn index picks the offset: with valueOffset 2 the three copies land at
                // (2,0,0), (0,3,0) and (-2,0,0) from the grandparent, the upward one 1.5 times
                // farther.
                switch (count)
                {
                    case 0:
                        {
                            offset = new Vector3(valueOffset, 0, 0);
                            nextCircles[count] = Instantiate(prefab, transform.parent.transform.parent.transform.position + offset, Quaternion.identity);
                            // Kept inactive while it is wired up, so that SetActive(true) below
                            // fires the copy's OnEnable, which recomputes its rpm from the link
                            // set here.
                            nextCircles[count].SetActive(false);
                            // The copy remembers which way it was placed and keeps extending in
                            // that same direction when clicked.
                            nextCircles[count].GetComponentInChildren<circle_manager>().direction = count;
                        }
                        break;
                    case 1:
                        {
                            offset = new Vector3(0, 1.5f * valueOffset, 0);
                            nextCircles[count] = Instantiate(prefab, transform.parent.transform.parent.transform.position + offset, Quaternion.identity);
                            nextCircles[count].SetActive(false);
                            nextCircles[count].GetComponentInChildren<circle_manager>().direction = count;

                        }
                        break;
                    case 2:
                        {
                            offset = new Vector3(-valueOffset, 0, 0);
                            nextCircles[count] = Instantiate(prefab, transform.parent.transform.parent.transform.position + offset, Quaternion.identity);
                            nextCircles[count].SetActive(false);
                            nextCircles[count].GetComponentInChildren<circle_manager>().direction = count;

                        }

                        break;
                }

                rotation_manager conected = null;

                // Of the copy's direct children, the last one tagged in_circle supplies the
                // rotation_manager; every other child only logs.
                foreach (Transform child in nextCircles[count].transform)
                {
                    if (child.CompareTag("in_circle"))
                    {
                        conected = child.GetComponent<rotation_manager>();

                    }
                    else
                    {
                        Debug.Log("tag not found");
                    }
                }

                // outcircle becomes the gear that drives the new one, so its rpm and radius set
                // the new gear's speed.
                conected.previous_Conected = outcircle;


                nextCircles[count].SetActive(true);
                // The return skips the black press color below, so a pressed root shows no black.
                count += 1;
                return;
            }
            else if (!root)
            {
                // A non-root ignores count when choosing the offset and uses its inherited
                // direction; for example, direction 1 places the copy 1.5 × valueOffset above its
                // grandparent.
                switch (direction)
                {
                    case 0:
                        {
                            offset = new Vector3(valueOffset, 0, 0);
                            nextCircles[count] = Instantiate(prefab, transform.parent.transform.parent.transform.position + offset, Quaternion.identity);
                            nextCircles[count].SetActive(false);
                            nextCircles[count].GetComponentInChildren<circle_manager>().direction = direction;
                        }
                        break;
                    case 1:
                        {
                            offset = new Vector3(0, 1.5f * valueOffset, 0);
                            nextCircles[count] = Instantiate(prefab, transform.parent.transform.parent.transform.position + offset, Quaternion.identity);
                            nextCircles[count].SetActive(false);
                            nextCircles[count].GetComponentInChildren<circle_manager>().direction = direction;
                        }
                        break;
                    case 2:
                        {
                            offset = new Vector3(-valueOffset, 0, 0);
                            nextCircles[count] = Instantiate(prefab, transform.parent.transform.parent.transform.position + offset, Quaternion.identity);
                            nextCircles[count].SetActive(false);
                            nextCircles[count].GetComponentInChildren<circle_manager>().direction = direction;
                        }
                        break;
                }
                rotation_manager conected = null;

                foreach (Transform child in nextCircles[count].transform)
                {
                    if (child.CompareTag("in_circle"))
                    {
                        conected = child.GetComponent<rotation_manager>();

                    }
                    else
                    {
                        Debug.Log("tag not found");
                    }
                }

                conected.previous_Conected = outcircle;


                nextCircles[count].SetActive(true);
                // Forcing 3 limits a non-root to one spawn.
                count = 3;
            }
            GetComponent<SpriteRenderer>().color = Color.black;
            other.GetComponent<SpriteRenderer>().color = Color.black;
        }
    }
    /// <summary>
    /// Hover and release both show white, and leaving restores def.
    /// </summary>
    void OnMouseUp()
    {
        GetComponent<SpriteRenderer>().color = Color.white;
        other.GetComponent<SpriteRenderer>().color = Color.white;
    }
    private void OnMouseEnter()
    {
        GetComponent<SpriteRenderer>().color = Color.white;
        other.GetComponent<SpriteRenderer>().color = Color.white;
    }
    private void OnMouseExit()
    {
        GetComponent<SpriteRenderer>().color = def;
        other.GetComponent<SpriteRenderer>().color = def;
    }

    // Update is called once per frame
    void Update()
    {
        // Any non-root that has spawned, or was given a slot in the Inspector, is pushed to 4 and
        // so is greyed from then on.
        if(!root && count > 0)
        {
            count = 4;
        }
        // Grey is reapplied every frame, overriding the hover and press colors once spawning is
        // over.
        if(count >= 3)
        {
            GetComponent<SpriteRenderer>().color = Color.grey;
            other.GetComponent<SpriteRenderer>().color = Color.grey;
        }
    }


}
