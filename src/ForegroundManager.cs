using UnityEngine;

public class ForegroundManager : MonoBehaviour
{
    public Transform playerTransform;
    public float yForeGroundLowerBound;
    // Start is called before the first frame update
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {
        // Below the bound the foreground moves back to z = 1, behind the hero; otherwise it sits
        // at -1, in front.
        if (playerTransform.position.y < yForeGroundLowerBound)
        {
            transform.position = new Vector3(transform.position.x, transform.position.y, 1);
        }
        else
        {
            transform.position = new Vector3(transform.position.x, transform.position.y, -1);
        }
    }
}
