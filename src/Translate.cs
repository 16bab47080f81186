/*
 * Turns the game's French text into English by exact dictionary lookup when the language setting
 * asks for it. Dialogues passes every story line and intro page through translate, so each French
 * string is both the text shown to French players and the key for its English version. Any text
 * without an entry is shown in French whatever the setting. The class derives from MonoBehaviour
 * but only its static members are used, so it needs no instance in the scene.
 */
using System.Collections.Generic;
using UnityEngine;

public class Translate : MonoBehaviour
{
    private static Dictionary<string, string> frenchToEnglish = new Dictionary<string, string> {
    { "Mushi ! Mushi !", "Mushi! Mushi!"},
    { "Je revins à moi.", "I woke up."},
    { "L’eau dissonante de la cascade sonnait comme un acouphène en mes oreilles.\n\nJe plissais les yeux, aveuglée par la lanterne que Kabuto me mettait en plein visage.","The dissonant water of the cascade sounded like tinnitus in my ears.\n\nI squinted, blinded by the lantern Kabuto was shining in my face."},
    { "Je la repoussai d’un revers du bras plutôt agressif.", "I pushed it away with a rather aggressive sweep of my arm."},
    { "Le verre se brisa contre le sol et la flamme s’éteignit.\n\nJe regardai les alentours.", "The glass shattered against the floor and the flame went out.\n\nI looked around."},
    { "Je suis bien chez moi, au sein de ma grotte souterraine, qui abritait le long de son cours d’eau de nombreux insectes", "I'm right at home in my underground cave, which was also home to many insects along its watercourse"},
    { "notamment des Hoplia coerulea, mes préférés.", "including Hoplia coerulea, my favorite."},
    { "Je me sens en sécurité ici mais Kabuto commençait à manifester sa lassitude pour cet endroit récemment.", "I feel safe here, but Kabuto was beginning to show signs of weariness towards this place recently."},
    { "Il sortait de plus en plus sans me prévenir.", "He was going out more and more without telling me."},
    { "Je suis désolé Mushi... Je ne voulais pas t’inquiéter.", "I'm sorry Mushi... I didn't mean to worry you."},
    { "Ha oui, il parle de sa dernière fugue.", "Oh yes, he's talking about his last runaway."},
    { "J’étais si dévastée qu’il puisse lui arriver malheur à l’extérieur sans que je ne puisse intervenir que j’ai fais une crise d’angoisse avant de m’évanouir.", "I was so devastated that something could happen to him on the outside and I couldn't do anything about it, that I had an anxiety attack before fainting."},
    { "Elles sont fréquentes depuis quelques temps.", "They've been frequent for some time now." },
    { "Moi aussi je suis désolée Kabuto.","I'm sorry too Kabuto." },
    { "Je te fais confiance mais je me méfie des grandes personnes qui pourraient mettre la main sur toi. Je ne voulais pas entraver ta liberté.", "I trust you, but I'm wary of grown-ups who might get their hands on you. I didn't want to get in the way of your freedom." },
    { "Notre repère, où l’on dissimulait un tas d’objets dénichés à l’extérieur, était notre plus grand secret.", "Our hideaway, in which we concealed a host of objects unearthed outside, was our greatest secret." },
    { "Quand on s’exposait à la lumière du jour, il y avait toujours un risque d’être suivi par ceux à qui on a dérobé des objets.", "When we exposed ourselves to daylight, there was always a risk of being followed by those we had robbed." },
    { "Pourquoi fait-on ça\u00A0?", "Why are we doing this?" },
    { "J’aimerais répondre à cette question par «\u00A0on en a besoin pour vivre correctement\u00A0»", "I'd like to answer that question by saying \"we need it to live properly\"" },
    { "mais en vérité c’est surtout pour assouvir un plaisir égoïste et répondre aux pulsions cleptomanes de Kabuto.", "but the truth is, it's all about selfish pleasure and Kabuto's kleptomaniac urges." },
    { "En effet il a cet étrange mal en lui; celui d’avoir des envies irrépressibles de voler.", "In fact, he has this strange evil inside him: an irrepressible urge to steal." },
    { "Il dit souvent qu'une certaine force le pousse à voler à tout prix.", "He often says that a certain force drives his desire to steal at all costs." },
    { "On la nomme déesse des voleurs, Eruna. Elle est chargée d’assurer la protection des biens que nous possédons, peu importe comment on les a obtenus.", "We named her the goddess of thieves, Eruna. She's responsible for protecting what we own, no matter how we got it." },
    { "Je me levai, ramassa quelques Hoplia coerulea que je mis dans un bocal.", "I got up, picked up a few Hoplia coerulea and put them in a jar." },
    { "Bon, je t’accompagne dehors. Essaie de ne pas agir imprudemment.", "Well, I'll come outside with you. Try not to do anything reckless." },
    { "Compris grande sœur\u00A0!", "Got it, big sister!" },
    { "Non mushi, on va au quartier riche là, pas au marché.", "No mushi, we're going to the rich district, not the market." },
    { "Bon, on va où ?","So, where are we going?" },
    { "J'ai repéré une maison au quartier riche, je suis sûr qu'il doit y avoir plein de trucs cools à voler à l'intérieur.","I've spotted a house in the rich district, I'm sure there's lots of cool stuff to steal inside." },
    { "soupir","sigh" },
    { "Bon, ok, allons-y.","Well, okay, let's get going." },
    { "Merci Mushi ! Tu vas voir, c'est une grande maison jaune à deux étages et il y a un escalier sur le côté.","Thanks Mushi! You'll see, it's a big yellow house with two floors and a staircase to the side." },
    { "On devrait pouvoir s'introduire par là.","We should be able to break in through there." },
    { "C'est ici, il faudrait qu'on passe par cette fenêtre.","It's here, we'd have to go through this window." },
    { "Ok, il nous faut un objet pour briser la vitre. On doit pouvoir trouver ça dans les souterrains.","Okay, we need something to break the glass. We should be able to find it in the underground." },
    { "C'est fermé.","It's locked." },
    { "Ok, il nous faut un objet pour briser la vitre. Tu aurais de quoi faire ?","Okay, we need something to break the glass. Do you have anything?" },
    { "Oui, j'ai récupéré cette barre en metal qui trainait dans les souterrains.","Yes, I picked up this metal bar lying around in the underground." },
    { "Essayons ça !","Let's try it out!" },
    { "",""}

    };

    /// <summary>
    /// Settings.language is compared as an exact string, so only "French" and "English" are
    /// recognized. For example, with English selected, "soupir" returns "sigh", while "Soupir" with
    /// a capital finds no key and is returned unchanged.
    /// </summary>
    public static string translate(string textToTranslate)
    {
        // Si la langue du jeu est le français, alors on garde le texte tel quel.
        if (Settings.language == "French")
        {
            // French is the source language, so the text is already final.
            return textToTranslate;
        }
        else if (Settings.language == "English" && frenchToEnglish.ContainsKey(textToTranslate))
        {
            // ContainsKey is tested in the same condition, so a missing key never reaches the
            // indexer and its KeyNotFoundException.
            return frenchToEnglish[textToTranslate];
        }
        else
        {
            // Reached for any other language value and for English text with no entry, such as a
            // new line added to Dialogues without a matching key. The French is shown instead of
            // failing.
            return textToTranslate;
        }
    }
}
