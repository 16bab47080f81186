using UnityEngine;

public class GroundCheck : MonoBehaviour
{
    public bool isGrounded = false;
    private bool exited = false;
    private bool stayed = false;

    /// <summary>
    /// Ground state lasts one physics step: it is true only if a Platform stay was seen since the
    /// last FixedUpdate.
    /// </summary>
    void FixedUpdate()
    {
        isGrounded = false;
        if (exited)
        {
            if (!stayed)
            {
                isGrounded = false;
            }

            exited = false;
        }

        if (stayed)
        {
            isGrounded = true;
            stayed = false;
        }
    }

    void OnTriggerStay2D(Collider2D collision)
    {
        // A platform stay keeps the value true for the rest of the step, whatever stays come after it.
        stayed = stayed ||
            collision != null &&
            collision.gameObject.layer == LayerMask.NameToLayer("Platform")
            ;
    }

    void OnTriggerExit2D(Collider2D collision)
    {
        exited = true;
    }
}
