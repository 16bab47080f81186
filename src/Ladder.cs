using UnityEngine;

/// <summary>
/// Has no behaviour; acts only as a marker component.
/// </summary>
public class Ladder : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }
}
