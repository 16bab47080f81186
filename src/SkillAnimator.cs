/*
 * Removes a skill animation once its sprite reaches the last frame, then clears Skills.isAnimating
 * so Cursor can play the next queued action.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class SkillAnimator : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    IEnumerator AnimateSkill((GameObject skillAnimation, int nbSprites) data)
	{
        GameObject skillAnimation = data.skillAnimation;
        int nbSprites = data.nbSprites;
        // Drops the 9-character "_0(Clone)" suffix left by Instantiate on a "<skill>_0" prefab.
        // "Bondage_0(Clone)" gives "Bondage", and with 18 sprites the loop waits for "Bondage_17".
        string skillName = skillAnimation.name.Substring(0, skillAnimation.name.Length - 9);
        while(skillAnimation.GetComponent<SpriteRenderer>().sprite.name != (skillName + "_" + (nbSprites - 1).ToString()))
		{
            yield return null;
        }

        Destroy(skillAnimation);
        Skills.isAnimating = false;
    }
}
