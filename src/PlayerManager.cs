/*
 * Creates the two party members and their turn order only once, since the static registry outlives
 * scene loads. The names used as keys are the ones Skills.skills and item users look up.
 */
using System.Collections.Generic;
using UnityEngine;

public class PlayerManager : MonoBehaviour
{
    private void Awake()
	{
        var players = Player.players;
        if(players.Count == 0)
		{
            Player player;

            player = new Player();
            player.playerName = "Mushi";
            player.hp = 100;
            player.attack = 4;
            player.defense = 6;
            players["Mushi"] = player;

            player = new Player();
            player.hp = 100;
            player.attack = 6;
            player.defense = 4;
            player.playerName = "Kabuto";
            players["Kabuto"] = player;

            Player.playerOrder = new List<string>()
            {
                "Mushi",
                "Kabuto"
            };

        }
    }
}
