/*
 * Trigger zone that moves the player to another scene. The change happens on entry, or on the
 * validate key while inside when changeSceneOnValidate is set, unless isClosed shows the "Locked"
 * dialogue instead. With openIfItem set, entering does nothing by itself; if the item is held at
 * Start, the DialogueManager plays "<item>Open" and its completion callback changes the scene.
 * Fight and GetBackFromFight store and restore the scene, position and facing through statics and
 * the Movements starting values.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class SceneChanger : MonoBehaviour
{

    public string sceneToGoTo;
    public int spawn;
    public Movements.Direction startingDirection;
    public bool canClimb;
    public bool changeSceneOnValidate;
    public string openIfItem;
    public bool isClosed;
    
    /// <summary>
    /// Static so the values survive the load of the Fight scene.
    /// </summary>
    private static string fightPreviousScene;
    private static Vector3 fightPreviousPos;
    private static Movements.Direction fightPreviousDirection;
    private bool canChangeSceneOnValidate;
    private void Start()
    {
        if (openIfItem != "")
        {
            if (!Items.HasItem(openIfItem))
            {
                // Without the item no callback is wired, and OnTriggerEnter2D skips this gate
                // because openIfItem is not empty.
                return;
            }
            gameObject.GetComponent<DialogueManager>().dialogueName = openIfItem + "Open";
            gameObject.GetComponent<DialogueManager>().completedDialogueCallback = ChangeScene;
        }
    }

    private void Update()
    {
        if (canChangeSceneOnValidate && Input.GetKeyDown(Controls.validate))
        {
            if (isClosed == true)
            {
                DialogueDisplayer.DisplayDialogue("Locked", null);
                return;
            }
            ChangeScene();
        }
    }
    // Aller à la scene du Market
    public static void Market()
    {
        SceneManager.LoadScene("Market");
    }

    private static GameObject findPlayer()
    {
        Movements player = FindObjectOfType<Movements>();
        if (player != null)
        {
            return player.gameObject;
        }
        return null;
    }

    public static void Fight()
    {
        fightPreviousScene = SceneManager.GetActiveScene().name;
        fightPreviousPos = findPlayer().transform.position;
        fightPreviousDirection = Movements.GetCurrentDirection();
        SceneManager.LoadScene("Fight");
    }
    public static void GetBackFromFight()
    {
        SceneManager.LoadScene(fightPreviousScene);
        findPlayer();

        // LoadScene finishes on the next frame, so these values are in place before the new
        // player's Start reads them.
        Movements.startingPos = fightPreviousPos;
        Movements.startingDirection = fightPreviousDirection;
    }
    public static void Cave()
    {
        SceneManager.LoadScene("Cave");
    }
    public void ChangeScene()
    {
        SceneManager.LoadScene(sceneToGoTo);
        // For example, spawn 2 gives "Spawn 2", which must match a GameObject name in the target
        // scene.
        Movements.startingSpawn = "Spawn " + spawn;
        Movements.startingDirection = startingDirection;
        Movements.setCanClimb(canClimb);
    }
    private void OnTriggerEnter2D(Collider2D collision)
    {
        if (!Utils.IsPlayer(collision))
        {
            return;
        }
        // changeSceneOnValidate takes precedence. With it set, the item gate does not block entry;
        // only isClosed does.
        if (changeSceneOnValidate)
        {
            canChangeSceneOnValidate = true;
        }
        else if (openIfItem == "")
        {
            ChangeScene();
        }
    }
    private void OnTriggerExit2D(Collider2D collision)
    {
        if (Utils.IsPlayer(collision))
        {
            canChangeSceneOnValidate = false;
        }
    }
}
