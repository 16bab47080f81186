/*
 * Keeps a static inventory of items, each tagged with the names of the players allowed to use it,
 * and runs item effects by reflection.
 */
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;

public class Item
{
    public Item(string _name, List<string> _users)
    {
        name = _name;
        users = _users;
	}

    public string name;
    public List<string> users;
}

public class Items
{
    static List<Item> items = new List<Item>();

    public static void Use(string itemName)
	{
        string item = itemName.Replace(" ", "");
        // Spaces are removed and the private static method of that name is invoked, so "Item 1"
        // runs Item1.
        var m = typeof(Items).GetMethod(item, BindingFlags.NonPublic | BindingFlags.Static);
        m.Invoke(null, null);
	}

    public static bool Check(string itemName)
	{
        string item = itemName.Replace(" ", "");
        // An item with no matching Check method is always usable.
        var m = typeof(Items).GetMethod("Check" + item, BindingFlags.NonPublic | BindingFlags.Static);

        return m == null || (bool)m.Invoke(null, null);
    }

    public static bool HasItem(string itemName)
	{
        foreach(Item item in items)
		{
            if(item.name == itemName)
			{
                return true;
			}
		}

        return false;
    }

    public static void AddItem(Item item)
	{
        items.Add(item);
	}

    /// <summary>
    /// Lists only items whose users contain playerName, in the order they were added.
    /// </summary>
    public static List<string> getItemsNamesList(string playerName)
	{
        List<string> itemsNames = new List<string>();
        foreach (Item item in items)
        {
            if(item.users.Contains(playerName))
			{
                itemsNames.Add(item.name);
            }
        }

        return itemsNames;
    }

    private static void Item1()
	{
        Debug.Log("a");
	}
}
