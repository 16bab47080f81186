/*
 * Shows a queued conversation in one shared dialogue canvas and advances it line by line on the
 * validate key. DisplayDialogue fills the static queue from Dialogues, freezes player movement and
 * shows the first line. Update then dequeues one line per press, translates the text and picks the
 * box and portrait by speaker name. When the queue empties, the UI is hidden, movement is restored
 * and the optional callback runs. All state is static, so one instance must have run Start, which
 * loads the sprites and creates the canvas, before any dialogue is requested.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class DialogueDisplayer : MonoBehaviour
{
    public delegate void CompletedDialogueCallback();

    /// <summary>
    /// Stays true for half a second after a dialogue closes, so the press that ended it cannot
    /// immediately restart one through DialogueManager.
    /// </summary>
    public static bool isDisplaying = false;

    static private Queue<Dialogues.DialogueLine> displayQueue = new Queue<Dialogues.DialogueLine>();

    /// <summary>
    /// Stays false until half a second after a dialogue starts, so the press that began it does not
    /// also skip its first line.
    /// </summary>
    static private bool canChangeDialogue = false;
    static private CompletedDialogueCallback completedDialogueCallback = null;

    static private Sprite MushiTextBox;
    static private Sprite KabutoTextBox;
    static private Sprite NeutralTextBox;
    static private GameObject TextBox;
    static private GameObject Text;
    static private GameObject Face;

    /// <summary>
    /// Holds the scene instance, so the static methods can start coroutines and call instance
    /// methods on it.
    /// </summary>
    private static DialogueDisplayer dialogueDisplayer; // Pour accéder facilement à cette instance de script

    // Start is called before the first frame update
    private void Start()
    {
        dialogueDisplayer = this;
        // The delay that clears isDisplaying dies with the previous scene's instance.
        isDisplaying = false;
        
        MushiTextBox = Resources.Load<Sprite>("Sprites/Dialogues/MushiTextBox");
        KabutoTextBox = Resources.Load<Sprite>("Sprites/Dialogues/KabutoTextBox");
        NeutralTextBox = Resources.Load<Sprite>("Sprites/Dialogues/NeutralTextBox");

        var canvasInstance = Instantiate(Resources.Load<GameObject>("Prefabs/UI/DialogueCanvas"), new Vector3(0, 0, 0), Quaternion.identity);
        TextBox = canvasInstance.transform.Find("TextBox").gameObject;
        Text = canvasInstance.transform.Find("Text").gameObject;
        Face = canvasInstance.transform.Find("Face").gameObject;

        // On masque les composants UI jusqu'à ce qu'on commence un dialogue
        TextBox.SetActive(false);
        Text.SetActive(false);
        Face.SetActive(false);
    }

    private void Update() // Ne fonctionne que si le script est attachés à un GameObject actif
    {
        if (isDisplaying == false)
        {
            return;
        }
        // On ne réalise rien si le prochain texte de dialog ne doit pas s'afficher
        if (NextDialogueLineShouldBeDisplayed() == false)
        {
            return;
        }

        // Si les composant UI s'affichent, on tente maintenant d'afficher le texte du dialogue
        DisplayNextDialogueLine();
    }

    #region Display Dialogue
    public static void DisplayDialogue(string dialogueName, CompletedDialogueCallback callBack = null)
    {
        // Pour ne pas lancer un nouveau dialogue si un autre est en cours
        if (isDisplaying == true)
        {
            return;
        }

        completedDialogueCallback = callBack;
        TextBox.SetActive(true);
        Text.SetActive(true);
        Face.SetActive(true);
        // Replaces displayQueue with the lines returned by the Dialogues method that matches
        // dialogueName.
        Dialogues.GetDialogue(dialogueName, ref displayQueue);
        isDisplaying = true;
        Movements.canMove = false;
        // The first line is shown at once; later lines wait for canChangeDialogue and a validate
        // press.
        dialogueDisplayer.DisplayNextDialogueLine();
        dialogueDisplayer.StartCoroutine("DelayCanChangeDialogueSet", true);
    }

    IEnumerator DelayCanChangeDialogueSet(bool canChangeDialogueValue)
    {
        yield return new WaitForSeconds(.5f);
        canChangeDialogue = canChangeDialogueValue;
    }

    private void EndOfDialogue()
    {
        canChangeDialogue = false;
        TextBox.SetActive(false);
        Text.SetActive(false);
        Face.SetActive(false);
        Movements.canMove = true;
        // isDisplaying is reset only after the delay, so a callback that calls DisplayDialogue is
        // dropped by that method's early return.
        dialogueDisplayer.StartCoroutine("DelayIsDisplayingSet", false);

        if (completedDialogueCallback != null)
        {
            completedDialogueCallback();
            completedDialogueCallback = null;
        }
    }

    IEnumerator DelayIsDisplayingSet(bool isDisplayingValue)
    {
        yield return new WaitForSeconds(.5f);
        isDisplaying = isDisplayingValue;
    }

    private void DisplayNextDialogueLine()
    {
        // S'il n'y a plus d'éléments dans la file, on informe qu'elle est terminée
        // Sinon, on affiche la prochaine ligne de dialog
        if (displayQueue.Count == 0)
        {
            EndOfDialogue();
            return;
        }

        Dialogues.DialogueLine dialogueLine = displayQueue.Dequeue();

        TextBox.GetComponent<Image>().sprite = GetTextBoxSprite(dialogueLine.name);
        string translatedText = Translate.translate(dialogueLine.text);
        Text.GetComponent<Text>().text = translatedText;
        Face.GetComponent<Image>().sprite = GetFace(dialogueLine.name);
        // Italic lines get dark grey text and the rest black. Both branches set both properties,
        // so nothing carries over from the previous line.
        setFontStyle(Text.GetComponent<Text>(),dialogueLine.isItalic);
    }

    private void setFontStyle(Text text,bool isItalic)
    {
        if (isItalic)
        {
            text.fontStyle = FontStyle.Italic;
            text.color = new Color(0.12f, 0.12f, 0.12f);
        }
        else
        {
            text.fontStyle = FontStyle.Normal;
            text.color = new Color(0f, 0f, 0f);
        }
    }
    #endregion

    #region Side display
    private Sprite GetTextBoxSprite(string name)
    {
        // Speaker names are matched exactly and case-sensitively; any other name gets the neutral
        // box.
        if (name == "Mushi")
        {
            return MushiTextBox;
        }
        else if (name == "Kabuto")
        {
            return KabutoTextBox;
        }
        else
        {
            // Si le nom ne correspond pas à un des deux personnages, on utilise la textbox neutre
            return NeutralTextBox;
        }
    }

    private Sprite GetFace(string name)
    {
        // Loaded on every line by speaker name. With no sprite of that name, Resources.Load
        // returns null and the portrait image is left without a sprite.
        return Resources.Load<Sprite>("Sprites/Dialogues/Faces/" + name);
    }
    #endregion

    #region Update SwitchLineInDialog Utils

    // On vérifie qu'on a envoyé le signal pour changer la ligne dans le dialog
    // (touche de validation). Si oui, on informe qu'il peut changer.
    private bool NextDialogueLineShouldBeDisplayed()
    {
        // S'il ne doit pas changer, rien ne se passe
        if (canChangeDialogue == false)
        {
            return false;
        }

        // GetKeyDown is true only in the frame the key goes down, so holding validate advances
        // just one line.
        if (Input.GetKeyDown(Controls.validate))
        {
            return true;
        }
        
        return false;
    }
    #endregion
}
