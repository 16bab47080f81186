using UnityEngine;

public class Settings : MonoBehaviour
{
    /// <summary>
    /// Static, so the value is shared by every scene.
    /// </summary>
    public static string language = "French";
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }
}
