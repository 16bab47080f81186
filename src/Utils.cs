using UnityEngine;

public class Utils : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }
    /// <summary>
    /// Relies on the Player layer being index 6 in the project's layer settings.
    /// </summary>
    public static bool IsPlayer(Collider2D collision)
    {
        return collision.gameObject.layer == 6; // Layer Player = 6
    }
    public static bool IsPlayer(Collision2D collision)
    {
        return collision.gameObject.layer == 6; // Layer Player = 6
    }
}
