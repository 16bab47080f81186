/*
 * Holds a party member's stats, with a static registry by name and a list giving the turn and
 * display order.
 */
using System.Collections.Generic;

public class Player
{
    public static List<string> playerOrder;

    public static Dictionary<string, Player> players = new Dictionary<string, Player>();
    public string playerName;
    public int attack;
    public int defense;
    public int hp;

    public int precision = 100;

    public void takeDamages(int damages)
    {
        // Integer division by defense. For example, 50 damage at defense 6 takes 8 hp.
        hp -= damages / defense;
    }
}
