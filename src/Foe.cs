/*
 * Holds one foe's combat stats, plus a static registry of foes keyed by name.
 */
using System.Collections.Generic;
using UnityEngine;

public class Foe
{
    public string foeName;
    public int attack;
    public int defense;
    public int maxHp;
    public int hp;

    public int precision = 100;

    public bool isSeducted;
    public bool isBelittled;

    public static Dictionary<string, Foe> foes = new Dictionary<string, Foe>();

    public void takeDamages(int damages)
	{
        // Integer division by defense. For example, 20 damage against defense 5 removes 4 hp.
        hp -= damages / defense;
	}
}
