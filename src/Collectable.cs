/*
 * Lets the player pick up this object by standing in its trigger and pressing the validate key. A
 * static list of looted object names outlives scene loads, so Start hides the object again later.
 * Each pick-up adds an item of the same name that only Kabuto may use.
 */
using UnityEngine;
using System.Collections.Generic;

public class Collectable : MonoBehaviour
{
    private static List<string> isCollected = new List<string>();

    // Start is called before the first frame update
    void Start()
    {
        if(isCollected.Contains(gameObject.name))
		{
            gameObject.SetActive(false);
		}
    }

    // Update is called once per frame
    void Update()
    {
        if(canCollect && Input.GetKeyDown(Controls.validate))
		{
            Loot();
		}
    }

    void Loot()
	{
        gameObject.SetActive(false);
        isCollected.Add(gameObject.name);
        Items.AddItem(new Item(gameObject.name, new List<string>{ "Kabuto" } ));
    }

    /// <summary>
    /// Set and cleared by the trigger callbacks, so looting only works while the player overlaps
    /// the object.
    /// </summary>
    bool canCollect;
	private void OnTriggerEnter2D(Collider2D collision)
	{
        if(Utils.IsPlayer(collision))
		{
            canCollect = true;
        }
	}

	private void OnTriggerExit2D(Collider2D collision)
	{
        if (Utils.IsPlayer(collision))
        {
            canCollect = false;
        }
    }
}
