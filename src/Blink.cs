/*
 * Makes a sprite pulse with a white glow. On start, a copy whose shader is not "GUI/Text Shader"
 * clones its whole GameObject 0.01 closer on z, switches the clone to that shader and sets it to
 * fully transparent white. The clone carries this component too, so its own Start sees the shader
 * and skips cloning, and its FixedUpdate then fades its alpha up and down.
 */
using UnityEngine;

public class Blink : MonoBehaviour
{
    private bool isWhiteVersion;
    private int alphaDirection = 1;
    private float maxAlphaValue = 0.33f;
    // Start is called before the first frame update
    void Start()
    {
        isWhiteVersion = GetComponent<SpriteRenderer>().material.shader == (Shader.Find("GUI/Text Shader"));
        if (!isWhiteVersion)
        {
            // Creation d'un objet dupliqué par dessus l'objet qui change de couleur
            Vector3 position = new Vector3(transform.position.x, transform.position.y, transform.position.z - 0.01f);
            GameObject whiteVersion = Instantiate(gameObject, position, transform.rotation);
            whiteVersion.GetComponent<SpriteRenderer>().material.shader = Shader.Find("GUI/Text Shader");
            whiteVersion.GetComponent<SpriteRenderer>().color = new Color(1f, 1f, 1f, 0.0f);
        }
    }
    void FixedUpdate()
    {
        if (isWhiteVersion)
        {
            UpdateAlpha();
        }
    }
    void UpdateAlpha()
    {
        float alpha = GetComponent<SpriteRenderer>().color.a;
        // Alpha moves 0.01 per fixed step and turns around only after passing a bound, so it
        // overshoots a little: from 0 it climbs to about 0.34, then falls to about -0.01 before
        // rising again.
        if (alpha > maxAlphaValue || alpha < 0)
        {
            alphaDirection *= -1;
        }
        GetComponent<SpriteRenderer>().color = new Color(1f, 1f, 1f, alpha + (0.01f * alphaDirection));
    }
}
