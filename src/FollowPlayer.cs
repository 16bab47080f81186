/*
 * Keeps the camera over the player at z -10 and zooms with the mouse wheel.
 */
using UnityEngine;

public class FollowPlayer : MonoBehaviour
{
    [SerializeField]
    public GameObject player;
    private int scrollSpeed = 1;
    private float minZoom = 0.8f;
    private float maxZoom = 2f;
    /// <summary>
    /// Static, so the zoom level carries over to the next camera that starts.
    /// </summary>
    static float currentZoom = 1.2f;

    void Start()
    {
        GetComponent<Camera>().orthographicSize = currentZoom;
    }

    void Update()
    {
        transform.position = player.transform.position + new Vector3(0, 0, -10);
        HandleZoom();
    }

    void HandleZoom()
    {
        // Scrolling up gives a positive axis value and shrinks the orthographic size, which zooms
        // in. The size is then clamped between 0.8 and 2.
        GetComponent<Camera>().orthographicSize -= Input.GetAxis("Mouse ScrollWheel") * scrollSpeed;
        GetComponent<Camera>().orthographicSize = Mathf.Clamp(GetComponent<Camera>().orthographicSize, minZoom, maxZoom);
        currentZoom = GetComponent<Camera>().orthographicSize;
    }
}
