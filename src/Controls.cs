/*
 * Holds the game's key bindings as static KeyCode fields that other scripts read directly, so
 * changing one here changes it everywhere; isValidating is refreshed on each physics step from the
 * validate key.
 */
using UnityEngine;

public class Controls : MonoBehaviour
{
    public static KeyCode right = KeyCode.RightArrow;
    public static KeyCode left = KeyCode.LeftArrow;
    public static KeyCode up = KeyCode.UpArrow;
    public static KeyCode down = KeyCode.DownArrow;
    public static KeyCode jump = KeyCode.Space;
    public static KeyCode validate = KeyCode.Return;
    public static KeyCode cancel = KeyCode.Backspace;

    public static bool isValidating;

    // Start is called before the first frame update
    void Start()
    {
        
    }

    void FixedUpdate()
    {
        if(Input.GetKeyDown(Controls.validate) == true)
        {
            isValidating = true;
        }
        else
        {
            isValidating = false;
        }
    }
}
