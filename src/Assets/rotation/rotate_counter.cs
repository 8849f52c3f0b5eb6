using UnityEngine;
using TMPro;

public class rotate_counter : MonoBehaviour
{
   // varialbes for the RPM even with the negative values
    public float rotation;
    public bool reset;
    public int count;
    public float fullC;
    // comparing variables for a more clear RPM
    public rotation_manager rotS;
    public GameObject texto;
    public TextMeshProUGUI mesh;
    // Start is called before the first frame update
    void Start()
    {
        mesh = texto.GetComponent<TextMeshProUGUI>();
    }

    // Update is called once per frame
    void Update()
    {
        rotation = transform.rotation.eulerAngles.z;
        // A turn is counted when z enters (0,10) after passing through (170,190). The reset flag
        // stops one pass from counting repeatedly.
        if (reset && rotation > 0 && rotation < 10)
        {
            reset = false;
            count += 1;

        }
        else if (rotation < 190 && rotation > 170)
        {
            reset = true;
        }
        // For rpm at or below 1, the fraction is measured the other way. For example, count 2 at z
        // 90 gives 2.25 here and 2.75 otherwise.
        if (rotS.rpm > 1)
        {
            fullC = count + (rotation / 360);
        }else
        {
            fullC = count + (1 - (rotation / 360));
        }
        string formattedValue = fullC.ToString("F2");
        if (mesh != null)
        {
            mesh.text = "rotaciones:" + formattedValue;
        }
        else
        {
            Debug.Log("not found");
        }
        
    }
}
