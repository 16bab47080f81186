/*
 * Runs the opening storybook as a small state machine driven by the validate key: cover, open
 * page, page-turn animation, open page again, back cover, then the cave scene. Each state is a
 * separate object, and changeBookState swaps which one sits at depth -1, then shows or hides the
 * text page for pageIndex. A turn takes two steps: validate starts the animation coroutine, which
 * blocks input and waits for the animation's last frame, and then the coroutine calls turnPage
 * itself to land on the next open page.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class Introduction : MonoBehaviour
{

    public SpriteRenderer[] images;
    public Text dialogueText;
    /// <summary>
    /// Index of the page to show next. It starts at 0 and is advanced after each page is displayed,
    /// so page n uses bookPages[n-1] and getIntroPageText(n).
    /// </summary>
    private int pageIndex = 0;
    /// <summary>
    /// Number of text pages. bookPages needs at least this many entries, and once pageIndex reaches
    /// it the next press goes to the back cover.
    /// </summary>
    private int nbPages = 5;
    bool canTurnPage = true;
    enum bookState
    {
        COVER,
        TURNINGPAGE,
        OPEN,
        BACKCOVER

    }
     /// <summary>
     /// Left at its default, the first member COVER, so the first press opens the book and moves
     /// this script's own object back as the old state.
     /// </summary>
     private bookState currentBookState;

     enum textType
     {
        MUSHI,
        KABUTO,
        DESCRIPTION

     }

    public GameObject bookTurningPage;
    public GameObject bookOpen;
    public GameObject bookBackCover;
    public GameObject[] bookPages;
    // Start is called before the first frame update
    void Start()
    {
        foreach (GameObject g in bookPages)
        {
            g.SetActive(false);
        }
    }

    // Update is called once per frame
    void Update()
    {
        if(canTurnPage == true && Input.GetKeyDown(Controls.validate))
        {
            turnPage();
        }
    }

    void turnPage()
    {
        //openning the book
        if(currentBookState == bookState.COVER)
        { 
            changeBookState(this.gameObject,bookOpen,bookState.OPEN);
            pageIndex++;
        }
        //turning the page
        else if (currentBookState == bookState.TURNINGPAGE)
        {
           changeBookState(bookTurningPage, bookOpen,bookState.OPEN);
           pageIndex++;
        }
        //opening the next turning page animation
        else if(currentBookState == bookState.OPEN && pageIndex < nbPages)
        {
            changeBookState(bookOpen, bookTurningPage,bookState.TURNINGPAGE);
            // Started by name, so the string has to match the coroutine method.
            StartCoroutine("deactivateCanTurnPageDuringAnimation");
        }
        //goes to last page where the character asks to go for the aim of the game
        else if(currentBookState == bookState.OPEN)
        {
            changeBookState(bookOpen, bookBackCover, bookState.BACKCOVER);
        }
        //loads cave scene if user confirms in last page
        else if(currentBookState == bookState.BACKCOVER)
        {
            SceneChanger.Cave();
        }

    }

    void changeBookState(GameObject oldObj, GameObject newObj, bookState newState)
    {
        //turns off the old state
        oldObj.transform.position = new Vector3(0f, 0f, 0f);
        //activates the new state
        newObj.transform.position = new Vector3(0f, 0f, -1f);
        //saves the state
        currentBookState = newState;
        if(newState == bookState.OPEN)
        {
            displayPage();
        }
        else
        {
            removePage();
        }


    }

    //waits until the animation of the page turning is finished (when we go from the image "pageTurn_5")
    IEnumerator deactivateCanTurnPageDuringAnimation()
    {
        canTurnPage = false;
       
        bookTurningPage.GetComponent<Animator>().Play("book turn page", -1, 0f);
        yield return new WaitForSeconds(0.1f);
        SpriteRenderer turningPageSpriteRenderer = bookTurningPage.GetComponent<SpriteRenderer>();
        while (turningPageSpriteRenderer.sprite.name != "pageTurn_5")
        {
            yield return new WaitForSeconds(0.01f);
        }
        canTurnPage = true;
        // Re-enters turnPage while the state is TURNINGPAGE, which reopens the book on the next
        // page without a second key press.
        turnPage();
    }

    void displayPage()
    {
        GameObject enabledPage = bookPages[pageIndex];
        enabledPage.SetActive(true);
        enabledPage.transform.GetComponentInChildren<Text>().text = Dialogues.getIntroPageText(pageIndex + 1);
    }

    void removePage()
    {
        if (bookPages.Length > (pageIndex - 1))
        {
            bookPages[pageIndex-1].SetActive(false);
        }
    }
}
