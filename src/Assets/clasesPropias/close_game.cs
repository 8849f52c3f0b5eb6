using UnityEngine;

public class close_game : MonoBehaviour
{
    // Update is called once per frame
    void Update()
    {
        // Escape quits the built game; in the Editor, Application.Quit has no effect.
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            Application.Quit();
        }
    }
}
