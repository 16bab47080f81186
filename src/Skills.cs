/*
 * Holds each character's and foe's skill list and applies skills by reflection. A display name
 * with spaces and hyphens removed names a private static method, and an optional method with a
 * Check prefix can refuse the choice. Use and Check store the acting foe and player in static
 * fields that the skill methods read, so a skill only sees the values from the latest call. Player
 * skills change the foe's stats or hp, and most start an animation that blocks Cursor until
 * isAnimating is cleared. Foe skills damage a player and queue dialogue lines.
 */
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;

public class Skills : MonoBehaviour
{
    /// <summary>
    /// Keyed by player or foe name. Cursor lists a player's entries in the dropdown and picks a
    /// foe's entry at random.
    /// </summary>
    public static Dictionary<string, List<string>> skills;

    private static Foe foe;
    private static Player player;
   
    private static string skillName;

    public static bool isAnimating;
    private static SkillAnimator skillAnimator;

    static Skills()
    {

        skills = new Dictionary<string, List<string>>
        {
            { "Mushi", new List<string>(){ "Seduction", "Bondage", "Swarm of Hoplia Coerulea", "Belittling"} },
            { "Kabuto", new List<string>(){ "Knife throw", "Firecracker", "Feint", "ratPack"} },
            { "glass-blower", new List<string>(){ "Graphites"} },
            { "jeweler", new List<string>(){ "La parure", "Perce-oreille"} },
            { "vegetable seller", new List<string>(){ "Rotten tomatoes"} },
            { "clairvoyant", new List<string>(){ "Sharp cards"} },
            { "butcher", new List<string>(){ "Cleaver"} }
        };

        isAnimating = false;
    }

    public static void Use(string _skillName, Foe _foe, Player _player)
	{
        skillName = _skillName;
        player = _player;
        foe = _foe;
        // "Swarm of Hoplia Coerulea" becomes SwarmofHopliaCoerulea, and "Perce-oreille" becomes
        // Perceoreille.
        string skill = skillName.Replace(" ", "");
        skill = skill.Replace("-", "");
        var m = typeof(Skills).GetMethod(skill, BindingFlags.NonPublic | BindingFlags.Static);
        m.Invoke(null, null);
    }

    public static bool Check(string skillName, Foe _foe, Player _player)
    {
        foe = _foe;
        player = _player;
        string skill = skillName.Replace(" ", "");
        skill = skill.Replace("-", "");
        // Without a Check method the skill is always allowed.
        var m = typeof(Skills).GetMethod("Check" + skill, BindingFlags.NonPublic | BindingFlags.Static);

        return m == null || (bool)m.Invoke(null, null);
    }

    private static void Animate(string skillName, int nbSprites)
	{
        isAnimating = true;
        // Loads Sprites/Animations/Skills/<player>/<skill>/<skill>_0 using the display name with
        // its spaces kept, and reads player, so only player skills can call this. The
        // SkillAnimator is found by name once and then cached.
        GameObject skillAnimation = Instantiate(Resources.Load<GameObject>("Sprites/Animations/Skills/" + player.playerName + "/" + skillName + "/" + skillName + "_0"), new Vector3(0, -0.2f, 0), Quaternion.identity);
        if(!skillAnimator)
		{
            skillAnimator = GameObject.Find("SkillAnimator").GetComponent<SkillAnimator>();
        }

        skillAnimator.StartCoroutine("AnimateSkill", (skillAnimation, nbSprites));
    }

    // Mushi

    static bool CheckSeduction()
	{
        // An already seduced foe cannot be seduced again. A dialogue explains this, and false
        // keeps the action out of Cursor's queue.
        if (foe.isSeducted)
		{
            FightSceneManager.isDialogue = true;
            FightSceneManager.dialogueTexts.Enqueue("Cet ennemi est déjà séduit");

        }

        return !foe.isSeducted;
	}

    static void Seduction()
    {
        foe.isSeducted = true;
        // Attack 5 becomes 15 / 4 = 3.
        foe.attack *= 3;
        foe.attack /= 4;
        Animate(skillName, 28);
    }

    static void Bondage()
    {
        // Mushi's attack of 4 gives 20 damage, which defense 5 cuts to 4 hp.
        foe.takeDamages(Player.players["Mushi"].attack * 5);
        Animate(skillName, 18);
    }

    static void SwarmofHopliaCoerulea()
    {
        // A precision of 1 drops to 3 / 4 = 0, which changes Feint.
        foe.precision *= 3;
        foe.precision /= 4;
        Animate(skillName, 48);
    }

    static bool CheckBelittling()
	{
        if (foe.isBelittled)
        {
            FightSceneManager.isDialogue = true;
            FightSceneManager.dialogueTexts.Enqueue("Cet ennemi est déjà rabaissé");

        }

        return !foe.isBelittled;
	}

    static void Belittling()
    {
        foe.isBelittled = true;
        // A seduced foe loses a third of its defense instead of a quarter: 5 becomes 3 either way,
        // but 10 becomes 6 rather than 7.
        if(foe.isSeducted)
		{
            foe.defense *= 2;
            foe.defense /= 3;
		}
		else
		{
            foe.defense *= 3;
            foe.defense /= 4;
        }
        Animate(skillName, 12);
    }

    // Kabuto

    static void Knifethrow()
    {
        foe.takeDamages(Player.players["Kabuto"].attack * 10);
        Animate(skillName, 17);
    }

    static void Firecracker()
    {
        foe.takeDamages(Player.players["Kabuto"].attack * 15);
        Animate(skillName, 22);
    }

    static void Feint()
    {
        // With Kabuto's attack of 6 against defense 5: at precision 1 the damage is 6 × 5 = 30,
        // giving 6 hp; at precision 0 it is 6 × 25 = 150, giving 30 hp.
        foe.takeDamages(Player.players["Kabuto"].attack * (5 + 20 * (1 - foe.precision)));
    }

    static void ratPack()
    {
        // The integer Random.Range excludes its upper bound, so there are 1 to 4 bites, each 6 × 5
        // = 30 damage before defense.
        int nbBites = Random.Range(1, 5);
        for (int bite = 0; bite < nbBites; bite++)
        {
            foe.takeDamages(Player.players["Kabuto"].attack * 5);
        }
    }

    // Foes
    static Player getPlayerTargeted()
	{
        // Rerolls until it draws a living player. The range uses players.Count as the length of
        // playerOrder.
        int index = Random.Range(0, Player.players.Count);
        Player player = Player.players[Player.playerOrder[index]];
        while(player.hp <= 0)
		{
            index = Random.Range(0, Player.players.Count);
            player = Player.players[Player.playerOrder[index]];
        }
        return player;
	}

    static void Graphites()
	{
        // Any index can be drawn, whatever that player's hp. The damage is 5 × 10 = 50, which is 8
        // hp on Mushi (defense 6) or 12 on Kabuto (defense 4).
        int playerNb = Random.Range(0, Player.players.Count);
        // Foe.foes holds the same object as Cursor.foe, so an attack lowered by Seduction also
        // lowers this damage.
        Player.players[Player.playerOrder[playerNb]].takeDamages(Foe.foes["glass-blower"].attack * 10);

        // Foe skills start no animation. FightSceneManager shows the queued lines one per validate
        // press.
        FightSceneManager.isDialogue = true;
        FightSceneManager.dialogueTexts.Enqueue("glass-blower : uses \"Graphites\"");
        FightSceneManager.dialogueTexts.Enqueue("glass-blower : Carving your bodies is a bloody art.");
        FightSceneManager.dialogueTexts.Enqueue("Mushi : Sorry, but I prefer glass shards, it's sharper");
        FightSceneManager.dialogueTexts.Enqueue("Kabuto : You're making the bottles the drunk fill with their piss");
    }

    static void Laparure()
	{
        getPlayerTargeted().takeDamages(Foe.foes["jeweler"].attack * 10);

        FightSceneManager.isDialogue = true;
        FightSceneManager.dialogueTexts.Enqueue("jeweler : uses \"La parure\"");
        FightSceneManager.dialogueTexts.Enqueue("jeweler : Cela vous va à ravir ! Je vous la cède seulement pour une dette à vie, Madame Loisel.");
    }

    static void Perceoreille()
	{
        int playerNb = Random.Range(0, Player.players.Count);
        Player.players[Player.playerOrder[playerNb]].takeDamages(Foe.foes["jeweler"].attack * 10);

        FightSceneManager.isDialogue = true;
        FightSceneManager.dialogueTexts.Enqueue("Bijoutière : utilise \"Perce-oreille\"");
        FightSceneManager.dialogueTexts.Enqueue("Bijoutière : Piercings, écarteurs, boucles d’oreilles, vous n’avez jamais assez de trous pour faire vos cochonneries.");
        FightSceneManager.dialogueTexts.Enqueue("Mushi : Je n’ai pas besoin de vos diamants pour briller tout en résistant à vos attaques.");
        FightSceneManager.dialogueTexts.Enqueue("Kabuto : Votre superficialité est-elle une caractéristique de votre classe sociale ?");
    }

    static void Rottentomatoes()
	{
        int playerNb = Random.Range(0, Player.players.Count);
        Player.players[Player.playerOrder[playerNb]].takeDamages(Foe.foes["vegetable seller"].attack * 10);

        FightSceneManager.isDialogue = true;
        FightSceneManager.dialogueTexts.Enqueue("vegetable seller : uses \"Rotten tomatoes\"");
    }

    static void Sharpcards()
	{
        int playerNb = Random.Range(0, Player.players.Count);
        Player.players[Player.playerOrder[playerNb]].takeDamages(Foe.foes["clairvoyant"].attack * 10);

        FightSceneManager.isDialogue = true;
        FightSceneManager.dialogueTexts.Enqueue("clairvoyant : uses \"Sharp cards\"");
        
    }

    static void Cleaver()
	{
        int playerNb = Random.Range(0, Player.players.Count);
        // An attack of 3 gives 30 damage: 5 hp on Mushi or 7 on Kabuto.
        Player.players[Player.playerOrder[playerNb]].takeDamages(Foe.foes["butcher"].attack * 10);

        FightSceneManager.isDialogue = true;
        FightSceneManager.dialogueTexts.Enqueue("butcher : uses \"Cleaver\"");
        
    }
}
