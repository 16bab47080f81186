/*
 * Drives the turn-based fight menu. Each living player in turn picks a skill or item from a
 * scrolling three-row list, and the choices are queued. Once the last player has chosen, a
 * coroutine plays the queued actions in order and then lets the foe act. The static state,
 * position and foe fields are shared with other classes, and foe must be assigned before this
 * scene starts. During a dialogue or skill animation, input is ignored and the cursor is parked
 * beside the dialogue box.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class Cursor : MonoBehaviour
{

    public enum State { MENU, ATTACK, ITEMS };
    /// <summary>
    /// FightSceneManager reads this when a dialogue closes, to return either to the dropdown or to
    /// the main menu.
    /// </summary>
    public static State state;

    public static GameObject options;

    // Menu
    private Dictionary<string, Vector3> positions;
    /// <summary>
    /// Key into positions. For dropdown slots, the last character is the slot digit 1 to 3, which
    /// Dropdown reads back arithmetically.
    /// </summary>
    public static string position;
    public FightSceneManager fightSceneManager;

    // Dropdown menu
    private List<string> dropDownContent;
    /// <summary>
    /// Index of the highlighted entry in dropDownContent, not of the visible row.
    /// </summary>
    private int dropDownIndex;
    public Text[] dropDownTexts;
    public GameObject[] dropDownArrows;

    public Text playerName;
    private int playerIndex;

    // Foe
    public static Foe foe;

    // Selected actions : true for attack and false for item
    Queue<(bool, string, Player)> selectedActions;

    public GameObject dialogue;

    public Text foeHp;
    public Text[] playersHp;
    // Start is called before the first frame update
    void Start()
    {
        position = "Attack";
        playerIndex = 0;
        playerName.text = Player.players[Player.playerOrder[playerIndex]].playerName;

        state = State.MENU;

        // Menu and dropdown positions are offsets from where the cursor starts, with dropdown rows
        // 0.2 units apart. Dialogue is a fixed world position.
        float x = transform.position.x;
        float y = transform.position.y;
        positions = new Dictionary<string, Vector3>();
        positions.Add("Attack", new Vector3(x, y, -2));
        positions.Add("Items", new Vector3(x + 1.79f, y, -2));

        positions.Add("Dropdown1", new Vector3(x, y, -2));
        positions.Add("Dropdown2", new Vector3(x, y - 0.2f, -2));
        positions.Add("Dropdown3", new Vector3(x, y - 0.4f, -2));

        positions.Add("Dialogue", new Vector3(1.355f, -0.7f, -2));

        selectedActions = new Queue<(bool, string, Player)>();
    }

    // Update is called once per frame
    void Update()
    {
        // No menu input is read while dialogueJustFinished is set, so the validate press that
        // closes a dialogue is not also taken as a menu choice.
        if(FightSceneManager.isDialogue || Skills.isAnimating)
		{
            transform.position = positions["Dialogue"];
		}
		else if(!FightSceneManager.dialogueJustFinished && !FightSceneManager.isFightWon)
		{
            if (state == State.MENU)
            {
                Menu();
            }
            else if(state == State.ATTACK || state == State.ITEMS)
            {
                Dropdown();
            }

            transform.position = positions[position];
        }

        updateHp();
    }

    private void Menu()
	{
        if(Input.GetKeyDown(Controls.right))
		{
            position = "Items";
            transform.position = positions[position];
        }

        if (Input.GetKeyDown(Controls.left))
        {
            position = "Attack";
            transform.position = positions[position];
        }

        if(Input.GetKeyDown(Controls.validate))
		{
            if(position == "Attack")
			{
                // The skill list is looked up by the displayed name, so playerName.text must be a
                // key of Skills.skills.
                dropDownContent = Skills.skills[playerName.text];
                state = State.ATTACK;
            }
            else if(position == "Items")
			{
                dropDownContent = Items.getItemsNamesList(playerName.text);
                state = State.ITEMS;
            }

            // Put the names in the texts
            if (dropDownContent.Count > 0)
			{
                dropDownTexts[0].text = dropDownContent[0];
            }
			else
            {
                dropDownTexts[0].text = "";
            }

            if (dropDownContent.Count > 1)
            {
                dropDownTexts[1].text = dropDownContent[1];
            }
            else
            {
                dropDownTexts[1].text = "";
            }

            if (dropDownContent.Count > 2)
            {
                dropDownTexts[2].text = dropDownContent[2];
            }
            else
            {
                dropDownTexts[2].text = "";
            }

            dropDownIndex = 0;
            fightSceneManager.ShowDropdown();

            position = "Dropdown1";
            transform.position = positions[position];
        }
    }

    private void Dropdown()
	{
        if (Input.GetKeyDown(Controls.up) && dropDownIndex > 0)
		{
            dropDownIndex -= 1;

            // At the top row, the cursor stays put and the three texts scroll instead. A nonzero
            // index here means the window was scrolled down, so at least three entries follow.
            if(position == "Dropdown1")
			{
                dropDownTexts[0].text = dropDownContent[dropDownIndex];
                dropDownTexts[1].text = dropDownContent[dropDownIndex + 1];
                dropDownTexts[2].text = dropDownContent[dropDownIndex + 2];
            }
			else
			{
                // Subtracting 48, the character code of '0', turns the slot digit into a number,
                // so "Dropdown2" gives 2 - 1 and becomes "Dropdown1".
                position = "Dropdown" + (position[position.Length - 1] - 48 - 1).ToString();
                transform.position = positions[position];
            }
        }

        // Down stops at the last entry. At the bottom row, the window scrolls so the highlighted
        // entry stays in the third row.
        if (Input.GetKeyDown(Controls.down) && dropDownIndex < dropDownContent.Count - 1)
        {
            dropDownIndex += 1;

            if (position == "Dropdown3")
            {
                dropDownTexts[0].text = dropDownContent[dropDownIndex - 2];
                dropDownTexts[1].text = dropDownContent[dropDownIndex - 1];
                dropDownTexts[2].text = dropDownContent[dropDownIndex];
            }
            else
            {
                position = "Dropdown" + (position[position.Length - 1] - 48 + 1).ToString();
                transform.position = positions[position];
            }
        }

        // Index minus (slot - 1) is the entry shown in the top row, and the up arrow shows when
        // entries are hidden above it. Example: with 4 entries, slot 3 and index 3, the top row is
        // entry 1, so the arrow shows.
        if (dropDownIndex - (position[position.Length - 1] - 48 - 1) > 0)
		{
            dropDownArrows[0].SetActive(true);
        }
        else
        {
            dropDownArrows[0].SetActive(false);
        }

        // The down arrow shows while the top row is below Count - 3, meaning entries are hidden
        // below. In the example above, 1 is not below 1, so it hides.
        if (dropDownIndex - (position[position.Length - 1] - 48 - 1) < dropDownContent.Count - 3)
        {
            dropDownArrows[1].SetActive(true);
        }
        else
        {
            dropDownArrows[1].SetActive(false);
        }

        // Validate does nothing on an empty list. If Check fails, which may queue a dialogue
        // explaining why, the same player keeps choosing.
        if (Input.GetKeyDown(Controls.validate) && dropDownContent.Count > 0)
		{
            bool actionSelected = false;

            if(state == State.ATTACK)
			{
                if (Skills.Check(dropDownContent[dropDownIndex], foe, Player.players[Player.playerOrder[playerIndex]]))
                {
                    actionSelected = true;
                    selectedActions.Enqueue((true, dropDownContent[dropDownIndex], Player.players[Player.playerOrder[playerIndex]]));
                }
            }
			else if (state == State.ITEMS)
			{
                if (Items.Check(dropDownContent[dropDownIndex]))
                {
                    actionSelected = true;
                    selectedActions.Enqueue((false, dropDownContent[dropDownIndex], Player.players[Player.playerOrder[playerIndex]]));
                }
            }

            if (actionSelected)
            {
                // Moves to the next player in playerOrder, skipping anyone at 0 hp. players.Count
                // is used as the length of playerOrder.
                playerIndex += 1;
                while (playerIndex < Player.players.Count)
                {
                    if (Player.players[Player.playerOrder[playerIndex]].hp > 0)
                    {
                        playerName.text = Player.players[Player.playerOrder[playerIndex]].playerName;
                        backToMenu();
                        break;
                    }
                    else
                    {
                        playerIndex += 1;
                    }
                }

                // Reaching the end means every living player has chosen.
                if (playerIndex == Player.players.Count)
                {
                    StartCoroutine("UseAttacks");
                }
            }
        }

        // GetKey rather than GetKeyDown, so the reset runs on every frame the cancel key is held.
        if(Input.GetKey(Controls.cancel))
		{
            backToMenu();
        }
    }

    private void backToMenu()
	{
        fightSceneManager.backToFightMenu();
        position = "Attack";
        transform.position = positions[position];
        state = State.MENU;
    }

    /// <summary>
    /// Plays at most one queued action per frame, and only while no skill animation runs. Actions
    /// that start no animation, such as items, Feint and ratPack, let the next one start on the
    /// following frame. It then waits for the last animation, and the foe acts only if the fight is
    /// not already won.
    /// </summary>
    IEnumerator UseAttacks()
	{
        fightSceneManager.AnimationScene();
        while (selectedActions.Count > 0)
        {
            if (!Skills.isAnimating)
            {
                var currentAction = selectedActions.Dequeue();

                string skillName = currentAction.Item2;
                Player player = currentAction.Item3;
                playerName.text = player.playerName;

                if (currentAction.Item1)
                {
                    Skills.Use(skillName, foe, player);
                }
                else
                {
                    Items.Use(skillName);
                }
            }

            yield return null;
        }


        playerName.text = "";
        while (Skills.isAnimating)
        {
            yield return null;
        }

        selectedActions.Clear();

        if (!FightSceneManager.isFightWon)
		{
            foeTurn();
        }
    }

    void foeTurn()
	{
        // The foe's skill list is keyed by its foeName. Null foe and player are passed because foe
        // skills read Foe.foes and Player.players directly.
        var skills = Skills.skills[foe.foeName];
        Skills.Use(skills[Random.Range(0, skills.Count)], null, null);
        playerIndex = 0;
        // Selection restarts at the first living player. The loop stops at the last index, so it
        // stays within playerOrder.
        while (Player.players[Player.playerOrder[playerIndex]].hp <= 0 && playerIndex < Player.players.Count - 1)
        {
            playerIndex += 1;
        }
        playerName.text = Player.players[Player.playerOrder[playerIndex]].playerName;
        backToMenu();
    }

    void updateHp()
	{
        foeHp.text = foe.hp.ToString();

        for (int playerNb = 0; playerNb < Player.players.Count; playerNb++)
        {
            // The HP labels follow playerOrder, one label per player.
            playersHp[playerNb].text = Player.players[Player.playerOrder[playerNb]].hp.ToString();
        }
    }
}
