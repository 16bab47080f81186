/*
 * Runs the fight scene's screen state. It shows queued dialogue lines one validate press at a time
 * and switches between the main menu and the dropdown. Each frame it checks whether all players or
 * the foe have reached 0 hp. Skills writes the static flags and dialogue queue, and Cursor reads
 * them; Start resets them because static values outlive a scene. A won fight plays the foe's
 * closing dialogue and then leaves the scene, while a lost one fades to a game-over screen.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class FightSceneManager : MonoBehaviour
{
    public GameObject fightMenu;
    public static SpriteRenderer foeSprite;

    public static Text dialogue;
    public GameObject dropdownMenu;
    public GameObject playerName;

    public static Queue<string> dialogueTexts;
    public static bool isDialogue;
    public static bool dialogueJustFinished;

    public GameObject[] earaseOnGameOver;
    public GameObject[] earaseOnGameOverInterface;
    public GameObject gameOverCanevas;
    public SpriteRenderer GameOverBackground;
    public static bool isGameOver;

    public static bool isFightWon;

    // Start is called before the first frame update
    void Start()
    {
        isGameOver = false;
        isFightWon = false;
        dialogueJustFinished = false;
        Skills.isAnimating = false;
        // Needs scene objects named Foe and Dialogue. The sprite is loaded from Resources at
        // Sprites/Foe/<foeName>, so Cursor.foe must be set before this runs.
        foeSprite = GameObject.Find("Foe").GetComponent<SpriteRenderer>();
        ChangeFoeSprite();
        dialogue = GameObject.Find("Dialogue").GetComponent<Text>();
        dialogueTexts = new Queue<string>();
    }

    // Update is called once per frame
    void Update()
    {
        if (!isGameOver)
        {
            if (isDialogue)
            {
                playerName.SetActive(false);
                Dialogue();
            }

            CheckGameOver();
            if (!isFightWon)
            {
                CheckFightWon();
            }
            else if (!isDialogue)
            {
                // Runs once the closing dialogue queued by CheckFightWon has been dismissed.
                EndOfFight();
            }
        }
    }

    private void CheckGameOver()
    {
        // It is game over only if no player has hp above 0. Dead players' hp is clamped to 0 so
        // negative values never show.
        isGameOver = true;
        foreach (KeyValuePair<string, Player> tuple in Player.players)
        {
            if (tuple.Value.hp > 0)
            {
                isGameOver = false;
            }
            else
            {
                tuple.Value.hp = 0;
            }
        }

        // isGameOver is now true, which stops Update, so the coroutine starts once.
        if (isGameOver)
        {
            StartCoroutine(GameOver());
        }
    }

    void CheckFightWon()
	{
        if(Cursor.foe.hp <= 0)
		{
            Cursor.foe.hp = 0;
            isFightWon = true;

            // Replaces any pending lines with the foe's EndFight dialogue.
            dialogueTexts = Dialogues.GetFightDialogue(Cursor.foe.foeName, "EndFight");
            isDialogue = true;
        }
	}

    IEnumerator GameOver()
	{
        isGameOver = true;
        yield return new WaitForSeconds(1);
        EraseInterface();

        // Alpha rises by 0.01 every 0.03 s, so starting from 0 the fade takes about 100 steps,
        // roughly 3 s. The assignment after the loop then pins it to exactly 1.
        while(GameOverBackground.color.a < 1)
		{
            Color c = GameOverBackground.color;
            c.a = c.a + 0.01f;
            GameOverBackground.color = c;
            yield return new WaitForSeconds(0.03f);
		}

        GameOverBackground.color = new Color(GameOverBackground.color.r, GameOverBackground.color.g, GameOverBackground.color.b, 1);
        EraseScene();
        EraseInterface();
        DisplayGameOverCanevas();
    }

    public void EraseScene()
	{
        foreach(GameObject g in earaseOnGameOver)
		{
            g.SetActive(false);
        }
    }

    public void EraseInterface()
    {
        foreach (GameObject g in earaseOnGameOverInterface)
        {
            g.SetActive(false);
        }
    }

    public void DisplayGameOverCanevas()
	{
        gameOverCanevas.SetActive(true);
    }

    public void ShowDropdown()
	{
        playerName.SetActive(true);
        fightMenu.SetActive(false);
        dropdownMenu.SetActive(true);
    }

    public void backToFightMenu()
	{
        playerName.SetActive(true);
        dropdownMenu.SetActive(false);
        fightMenu.SetActive(true);
	}

    public static void ChangeFoeSprite()
    {
        string foeName = Cursor.foe.foeName;
        Sprite newFoeSprite = Resources.Load<Sprite>("Sprites/Foe/" + foeName);
        foeSprite.sprite = newFoeSprite;
    }

    private void Dialogue()
    {
        // With the queue empty, the last line stays up until validate. Closing then returns to the
        // dropdown if a check failed there, and otherwise to the main menu.
        if (dialogueTexts.Count == 0)
        {
            if(Input.GetKeyDown(Controls.validate))
            {
                dialogue.text = "";
                if (Cursor.state == Cursor.State.ATTACK || Cursor.state == Cursor.State.ITEMS)
                {
                    ShowDropdown();
                }
                else
                {
                    backToFightMenu();
                }
                isDialogue = false;
                StartCoroutine("EndDialogue");
            }
        }
        else
		{
            // An empty text means a new dialogue, so the menus are hidden and the first line shows
            // at once without a key press. Each later line needs validate.
            if(dialogue.text == "")
			{
                fightMenu.SetActive(false);
                dropdownMenu.SetActive(false);
                message();
            }
            else if(Input.GetKeyDown(Controls.validate))
			{
                message();
            }
        }
    }

    IEnumerator EndDialogue()
	{
        // Stays true for 0.02 s, during which Cursor ignores menu input.
        dialogueJustFinished = true;
        yield return new WaitForSeconds(0.02f);
        dialogueJustFinished = false;
    }

    public void message()
    {
        string text = dialogueTexts.Dequeue();
        text = Translate.translate(text);

        dialogue.text = text;
    }

    public void AnimationScene()
	{
        fightMenu.SetActive(false);
        dropdownMenu.SetActive(false);
	}

    void EndOfFight()
	{
        // Only hp is restored on the shared Foe object before returning to the previous scene.
        Cursor.foe.hp = Cursor.foe.maxHp;
        isFightWon = false;
        SceneChanger.GetBackFromFight();
	}

}
