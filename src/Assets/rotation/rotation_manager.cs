/*
 * Spins a gear about z at rpm. A root keeps its own rpm. Any other gear recomputes rpm each frame
 * from the gear in previous_Conected, reversed and scaled by the radius ratio, or, when isBrother
 * is set, copies brother's rpm unchanged. Radius is read from localScale.x.
 */
using UnityEngine;

public class rotation_manager : MonoBehaviour
{
    public float rpm, prevRPM;
    public float radius;
    public GameObject previous_Conected;
    public GameObject brother;
    public bool isRoot, isBrother = false;
    private Vector3 size;
    public float value;
    public float ratio = 1;

    // Start is called before the first frame update
    void Start()
    {
        size = transform.localScale;
        radius = size.x;
        if (isRoot == true)
        {
            prevRPM = rpm;
            previous_Conected = this.gameObject;
        }
       
    }
    void Awake()
    {
        size = transform.localScale;
        radius = size.x;
        if (isRoot == true)
        {
            prevRPM = rpm;
            previous_Conected = gameObject;
        }
        else
        {
            size = transform.localScale;
            radius = size.x;
        }
    }
    /// <summary>
    /// Enabling a non-root computes its rpm at once, so a gear activated after linking starts at
    /// the right speed before its first Update.
    /// </summary>
    void OnEnable()
    {
        size = transform.localScale;
        radius = size.x;
        if (isRoot == true)
        {
            prevRPM = rpm;
            previous_Conected = gameObject;
        }
        else
        {
            size = transform.localScale;
            radius = size.x;
            setRPM();

        }
    }

    // Update is called once per frame
    void Update()
    {
        if(isRoot == true)
        {
            // A root is re-pointed at itself every frame, and prevRPM follows any outside change
            // to rpm.
            previous_Conected = gameObject;
            Debug.Log(prevRPM.ToString() + " base");
            if (prevRPM != rpm)
            {
                prevRPM = rpm;
            }
        }
        else if (isRoot == false)
        {
            size = transform.localScale;
            radius = size.x;
            setRPM();
        }
        // rpm is turned into degrees per second: 10 rpm gives 60°/s, applied independently of
        // frame rate.
        float rpms = (rpm * 360) / 60;
        transform.Rotate(0, 0, rpms * Time.deltaTime);
    }
    void setRPM()
    {
        // Either reference being set is enough to enter; isBrother then chooses which one is read.
        if (previous_Conected != null || brother != null)
        {
            if(isBrother == false)
            {
                prevRPM = previous_Conected.GetComponent<rotation_manager>().rpm;
                // Meshing gears turn opposite ways. With the previous gear at 10 rpm and radius 2
                // and this one at radius 1, the ratio is 2 and rpm becomes -20.
                rpm = prevRPM * getRatio(previous_Conected) * -1;
            }
            else
            {
                prevRPM = brother.GetComponent<rotation_manager>().rpm;
                // A brother shares the brother gear's speed and sense.
                rpm = prevRPM * 1;
            }
           

        }
    }
    float getRatio(GameObject prevConected)
    {
        if (isRoot == false && isBrother == false)
        {
            rotation_manager previousGear = prevConected.GetComponent<rotation_manager>();
            ratio = (previousGear.radius / radius);
        }
        if(isBrother == true)
        {
            rotation_manager brotherGear = brother.GetComponent<rotation_manager>();
            ratio = (brotherGear.previous_Conected.GetComponent<rotation_manager>().radius / brotherGear.radius);
        }
        return ratio;

    }

    private void OnMouseEnter()
    {

        Debug.Log("mouse detected");
    }


}
