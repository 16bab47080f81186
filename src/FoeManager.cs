/*
 * Fills the static foe registry only on the first Awake, so changes made to these objects during
 * fights persist across later scene loads. The keys must match the parent names StartFight looks
 * up, the Skills.skills entries and the sprite names under Sprites/Foe.
 */
using UnityEngine;

public class FoeManager : MonoBehaviour
{
    private void Awake()
	{
        var foes = Foe.foes;
        if(foes.Count == 0)
		{
            Foe foe;

            foe = new Foe();
            foe.maxHp = 25;
            foe.hp = 25;
            foe.attack = 5;
            foe.defense = 5;
            foe.foeName = "glass-blower";
            // A precision of 1 is cut to 0 by Swarm of Hoplia Coerulea (1 × 3 / 4), which raises
            // Feint's multiplier from 5 to 25.
            foe.precision = 1;
            foes[foe.foeName] = foe;

            foe = new Foe();
            foe.maxHp = 30;
            foe.hp = 30;
            foe.attack = 5;
            foe.defense = 5;
            foe.foeName = "jeweler";
            foe.precision = 1;
            foes[foe.foeName] = foe;

            foe = new Foe();
            foe.maxHp = 30;
            foe.hp = 30;
            foe.attack = 5;
            foe.defense = 5;
            foe.foeName = "vegetable seller";
            foe.precision = 1;
            foes[foe.foeName] = foe;

            foe = new Foe();
            foe.maxHp = 30;
            foe.hp = 30;
            foe.attack = 5;
            foe.defense = 5;
            foe.foeName = "clairvoyant";
            foe.precision = 1;
            foes[foe.foeName] = foe;

            foe = new Foe();
            foe.maxHp = 50;
            foe.hp = 50;
            foe.attack = 3;
            foe.defense = 10;
            foe.foeName = "butcher";
            foe.precision = 1;
            foes[foe.foeName] = foe;
        }
    }
}
