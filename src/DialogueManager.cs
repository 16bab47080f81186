/*
 * Starts a named dialogue from a scene object in up to three ways, chosen by flags: when the
 * object starts, when the player collides with it, or when the player presses validate while
 * inside its trigger. A shared static list remembers displayOnce dialogues, so no manager, in this
 * scene or a later one, shows them again.
 */
using System.Collections.Generic;
using UnityEngine;

public class DialogueManager : MonoBehaviour
{
    public string dialogueName;

    public static List<string> deactivatedDialogues = new List<string>();

    public bool displayOnce;
    public bool displayOnSpawn;
    public bool displayOnCollision;
    public bool displayOnValidate;

    /// <summary>
    /// Set on every physics step while the player stays in the trigger and cleared when it leaves;
    /// only the validate mode reads it.
    /// </summary>
    private bool isTriggeredByPlayer = false;

    public DialogueDisplayer.CompletedDialogueCallback completedDialogueCallback;

    // Start is called before the first frame update
    void Start()
    {
        if (displayOnSpawn)
        {
            StartDialogue();
        }
    }

    // Update is called once per frame
    void Update()
    {
        if (displayOnValidate)
        {
            DisplayOnValidate();
        }
    }

    private void DisplayOnValidate()
    {
        if (isTriggeredByPlayer == false)
        {
            return;
        }

        if (Input.GetKeyDown(Controls.validate) == false)
        {
            return;
        }

        // Ignores the press while a dialogue is open or has just closed, since that press is
        // advancing or has ended it.
        if (DialogueDisplayer.isDisplaying == true)
        {
            return;
        }

        StartDialogue();
    }

    public void StartDialogue()
    {
        // Si le dialogue a été désactivé, on ne fait rien
        if (deactivatedDialogues.Contains(dialogueName))
        {
            return;
        }

        // DisplayDialogue ignores the request while another dialogue is displayed; the name is
        // then kept active, so it can be shown later.
        if (DialogueDisplayer.isDisplaying == true)
        {
            return;
        }

        DialogueDisplayer.DisplayDialogue(dialogueName, completedDialogueCallback);

        // Si l'option displayOnce est active et que le dialogue est affiché, on le rajoute à la liste de désactivation
        if (displayOnce)
        {
            // Contains is checked first, so each name is added at most once.
            deactivatedDialogues.Add(dialogueName);
        }
    }

    private void OnCollisionEnter2D(Collision2D collision)
    {
        if (displayOnCollision == false)
        {
            return;
        }
        
        // Only objects carrying a Movements component count as the player.
        Movements player = collision.gameObject.GetComponent<Movements>();

        if (player == null) // Si on récupère null dans la variable player, alors le joueur n'est pas concerné
        {
            return;
        }

        StartDialogue();
    }

    private void OnTriggerStay2D(Collider2D collider)
    {
        Movements player = collider.gameObject.GetComponent<Movements>();
        if (player == null) 
        {
            return;
        }
        isTriggeredByPlayer = true;
    }

    private void OnTriggerExit2D(Collider2D collider)
    {
        Movements player = collider.gameObject.GetComponent<Movements>();

        if (player == null)
        {
            return;
        }

        isTriggeredByPlayer = false;
    }
}
