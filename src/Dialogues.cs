/*
 * Stores every conversation in code and serves it by name through reflection. GetDialogue and
 * GetFightDialogue build a private static method name from the requested name, strip spaces and
 * hyphens, and invoke it, so adding a dialogue only means adding a method named by that pattern.
 * Story lines are French DialogueLine records with a speaker and an italic flag, later passed to
 * Translate; fight lines are plain strings. getIntroPageText is the one public lookup, a switch on
 * page number that translates before returning.
 */
using System.Collections.Generic;
using System.Reflection;

public class Dialogues
{
    /// <summary>
    /// One displayed line: French text, the speaker name used for the text box and portrait, and
    /// whether it is drawn in the italic style.
    /// </summary>
    public struct DialogueLine
    {
        public string text;
        public string name;
        public bool isItalic;

        public DialogueLine(string _text, string _name,bool _isItalic)
        {
            text = _text;
            name = _name;
            isItalic = _isItalic;
        }
    }
    

    public static void GetDialogue(string dialogueName, ref Queue<DialogueLine> dialogueQueue)
    {
        // For example, "Go To Rich-District" becomes getGoToRichDistrictDialogue. The match is
        // case-sensitive, so the capitals in dialogueName must already be those of the method.
        string methodName = "get" + dialogueName + "Dialogue";

        // On retire les espaces et les tirets
        methodName = methodName.Replace(" ", "");
        methodName = methodName.Replace("-", "");

        // Only non-public static methods are searched, so the public getIntroPageText is never
        // picked up. With no match, method is null and the Invoke call below throws a
        // NullReferenceException.
        MethodInfo method = typeof(Dialogues).GetMethod(methodName, BindingFlags.Static | BindingFlags.NonPublic);
        
        // The result replaces the caller's queue through ref rather than adding to it, so any
        // lines left from before are dropped.
        dialogueQueue = (Queue<DialogueLine>)method.Invoke(null, null);
    }

    public static Queue<string> GetFightDialogue(string characterName, string dialogueName)
    {
        // Joined with no prefix or suffix: "jeweler" and "EndFight" give jewelerEndFight. The
        // method must return Queue<string>; a DialogueLine method found this way fails at the
        // cast.
        string methodName = characterName + dialogueName;
        // On retire les espaces et les tirets
        methodName = methodName.Replace(" ", "");
        methodName = methodName.Replace("-", "");

        MethodInfo method = typeof(Dialogues).GetMethod(methodName, BindingFlags.Static | BindingFlags.NonPublic);
        
        return (Queue<string>)method.Invoke(null, null);
    }

    #region Fight Dialogues

    /// <summary>
    /// Fight lines are written in English and are not run through Translate here.
    /// </summary>
    private static Queue<string> jewelerEndFight()
    {
        Queue<string> winningPhrases = new Queue<string>();

        winningPhrases.Enqueue("I will throw sharp stones in your eyes!!");

        return winningPhrases;
    }

    private static Queue<string> glassblowerEndFight()
    {
        Queue<string> winningPhrases = new Queue<string>();

        winningPhrases.Enqueue("You broke all the glasses...");

        return winningPhrases;
    }

    private static Queue<string> vegetablesellerEndFight()
    {
        Queue<string> winningPhrases = new Queue<string>();

        winningPhrases.Enqueue("My vegetables...");

        return winningPhrases;
    }

    private static Queue<string> clairvoyantEndFight()
    {
        Queue<string> winningPhrases = new Queue<string>();

        winningPhrases.Enqueue("I did not see this comming");

        return winningPhrases;
    }

    private static Queue<string> butcherEndFight()
    {
        Queue<string> winningPhrases = new Queue<string>();

        winningPhrases.Enqueue("RAAAAAAAAHHH!!!");

        return winningPhrases;
    }

    /// <summary>
    /// Reached through GetDialogue("Locked") despite its place among the fight dialogues, since
    /// only its name and return type matter.
    /// </summary>
    private static Queue<DialogueLine> getLockedDialogue()
    {
        var dialogues = new Queue<DialogueLine>();

        dialogues.Enqueue(new DialogueLine("C'est fermé.", "Mushi", false));

        return dialogues;
    }
    #endregion

    #region Situational Dialogues

    /// <summary>
    /// Pages 1 to 5 are returned translated; any other number returns an empty string without
    /// translation. Introduction asks for pageIndex + 1, so its first bookPages entry shows page 1.
    /// </summary>
    public static string getIntroPageText(int pageNumber)
    {
        switch (pageNumber)
        {
            case 1:
                return Translate.translate("Mushi ! Mushi !");
            case 2:
                return Translate.translate("Je revins à moi.");
            case 3:
                return Translate.translate("L’eau dissonante de la cascade sonnait comme un acouphène en mes oreilles.\n\nJe plissais les yeux, aveuglée par la lanterne que Kabuto me mettait en plein visage.");
            case 4:
                return Translate.translate("Je la repoussai d’un revers du bras plutôt agressif.");
            case 5:
                return Translate.translate("Le verre se brisa contre le sol et la flamme s’éteignit.\n\nJe regardai les alentours.");
            default:
                return "";
        }

    }

    private static Queue<DialogueLine> getIntroductionDialogue()
    {
        return new Queue<DialogueLine>(new DialogueLine[] { 
            new DialogueLine("Je suis bien chez moi, au sein de ma grotte souterraine, qui abritait le long de son cours d’eau de nombreux insectes", "Mushi",true),
            new DialogueLine("notamment des Hoplia coerulea, mes préférés.", "Mushi",true),
            new DialogueLine("Je me sens en sécurité ici mais Kabuto commençait à manifester sa lassitude pour cet endroit récemment.", "Mushi",true),
            new DialogueLine("Il sortait de plus en plus sans me prévenir.", "Mushi",true),
            new DialogueLine("Je suis désolé Mushi... Je ne voulais pas t’inquiéter.", "Kabuto",false),
            new DialogueLine("Ha oui, il parle de sa dernière fugue.", "Mushi",true),
            new DialogueLine("J’étais si dévastée qu’il puisse lui arriver malheur à l’extérieur sans que je ne puisse intervenir que j’ai fais une crise d’angoisse avant de m’évanouir.", "Mushi",true),
            new DialogueLine("Elles sont fréquentes depuis quelques temps.", "Mushi",true),
            new DialogueLine("Moi aussi je suis désolée Kabuto.", "Mushi",false),
            new DialogueLine("Je te fais confiance mais je me méfie des grandes personnes qui pourraient mettre la main sur toi. Je ne voulais pas entraver ta liberté.","Mushi",false),
            new DialogueLine("Notre repère, où l’on dissimulait un tas d’objets dénichés à l’extérieur, était notre plus grand secret.", "Mushi",true),
            new DialogueLine("Quand on s’exposait à la lumière du jour, il y avait toujours un risque d’être suivi par ceux à qui on a dérobé des objets.", "Mushi",true),
            new DialogueLine("Pourquoi fait-on ça\u00A0?", "Mushi",true),
            new DialogueLine("J’aimerais répondre à cette question par «\u00A0on en a besoin pour vivre correctement\u00A0»", "Mushi",true),
            new DialogueLine("mais en vérité c’est surtout pour assouvir un plaisir égoïste et répondre aux pulsions cleptomanes de Kabuto.","Mushi",true),
            new DialogueLine("En effet il a cet étrange mal en lui; celui d’avoir des envies irrépressibles de voler.", "Mushi",true),
            new DialogueLine("Il dit souvent qu'une certaine force le pousse à voler à tout prix.", "Mushi",true),
            new DialogueLine("On la nomme déesse des voleurs, Eruna. Elle est chargée d’assurer la protection des biens que nous possédons, peu importe comment on les a obtenus.","Mushi",true),
            new DialogueLine("Je me levai, ramassa quelques Hoplia coerulea que je mis dans un bocal.", "Mushi",true),
            new DialogueLine("Bon, je t’accompagne dehors. Essaie de ne pas agir imprudemment.", "Mushi",false),
            new DialogueLine("Compris grande sœur\u00A0!", "Kabuto",false)
        }
        );
    }

    /// <summary>
    /// Lines are shown in array order, because the Queue constructor enqueues them first to last.
    /// </summary>
    private static Queue<DialogueLine> getGoToRichDistrictDialogue()
    {
        return new Queue<DialogueLine>(new DialogueLine[] {
            new DialogueLine("Bon, on va où ?", "Mushi", false),
            new DialogueLine("J'ai repéré une maison au quartier riche, je suis sûr qu'il doit y avoir plein de trucs cools à voler à l'intérieur.", "Kabuto", false),
            new DialogueLine("soupir","Mushi",true),
            new DialogueLine("Bon, ok, allons-y.","Mushi",false),
            new DialogueLine("Merci Mushi ! Tu vas voir, c'est une grande maison jaune à deux étages et il y a un escalier sur le côté.","Kabuto",false),
            new DialogueLine("On devrait pouvoir s'introduire par là.","Kabuto",false)
        }
        );
    }

    /// <summary>
    /// Reached as GetDialogue("BlockMarket") or "Block Market". The line is spoken by Kabuto, so it
    /// gets his box and portrait.
    /// </summary>
    private static Queue<DialogueLine> getBlockMarketDialogue()
    {
        return new Queue<DialogueLine>(new DialogueLine[] {
            new DialogueLine("Non mushi, on va au quartier riche là, pas au marché.", "Kabuto",false)
        }
        );
    }

    /// <summary>
    /// Its first line is the same text as in getLadderRungOpenDialogue, so both share one Translate
    /// entry. The second lines differ after their first sentence and have separate entries.
    /// </summary>
    private static Queue<DialogueLine> getAngryKidWindowDialogue()
    {
        return new Queue<DialogueLine>(new DialogueLine[] {
            new DialogueLine("C'est ici, il faudrait qu'on passe par cette fenêtre.", "Kabuto", false),
            new DialogueLine("Ok, il nous faut un objet pour briser la vitre. On doit pouvoir trouver ça dans les souterrains.", "Mushi", false)
        }
        );
    }

    private static Queue<DialogueLine> getLadderRungOpenDialogue()
    {
        return new Queue<DialogueLine>(new DialogueLine[] {
            new DialogueLine("C'est ici, il faudrait qu'on passe par cette fenêtre.", "Kabuto",false),
            new DialogueLine("Ok, il nous faut un objet pour briser la vitre. Tu aurais de quoi faire ?", "Mushi",false),
            new DialogueLine("Oui, j'ai récupéré cette barre en metal qui trainait dans les souterrains.", "Kabuto",false),
            new DialogueLine("Essayons ça !", "Mushi",false)
        }
        );
    }
    #endregion 
}
