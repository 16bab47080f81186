/*
 * The rules, branches and error paths that the jobs rest on, related cases grouped.
 */
using System;
using System.Collections.Generic;
using System.IO;
using UnityEngine;
using Xunit;

public class RuleTests : Play
{
    [Fact]
    public void TranslateAndDialogueLookupsByName()
    {
        Assert.Equal("soupir", Translate.translate("soupir"));
        Settings.language = "English";
        Assert.Equal("sigh", Translate.translate("soupir"));
        // The lookup is case-sensitive: the capitalised form has no English entry and is returned
        // as given.
        Assert.Equal("Soupir", Translate.translate("Soupir"));

        Queue<Dialogues.DialogueLine> lines = new Queue<Dialogues.DialogueLine>();
        // GetDialogue fills the queue passed by ref. Peek reads the first of the six lines without
        // removing it.
        Dialogues.GetDialogue("Go To Rich-District", ref lines);
        Assert.Equal(6, lines.Count);
        Assert.Equal("Bon, on va où ?", lines.Peek().text);
        Assert.Equal(new[] { "My vegetables..." }, Dialogues.GetFightDialogue("vegetable seller", "EndFight"));
    }

    [Fact]
    public void SeductionCutsTheAttackOnceThenSaysAlreadySeduced()
    {
        Fight();
        Foe foe = Cursor.foe;
        Player mushi = Player.players["Mushi"];
        Assert.True(Skills.Check("Seduction", foe, mushi));
        Skills.Use("Seduction", foe, mushi);
        Assert.True(foe.isSeducted);
        Assert.Equal(3, foe.attack);
        Assert.False(Skills.Check("Seduction", foe, mushi));
        Assert.True(FightSceneManager.isDialogue);
        Assert.Equal("Cet ennemi est déjà séduit", FightSceneManager.dialogueTexts.Peek());
    }

    [Fact]
    public void BelittlingCutsTheDefenseMoreOnASeducedFoeThenSaysAlreadyBelittled()
    {
        Fight();
        Player mushi = Player.players["Mushi"];
        // The butcher is read straight from Foe.foes rather than through the cursor.
        Foe butcher = Foe.foes["butcher"];
        Skills.Use("Belittling", butcher, mushi);
        Assert.Equal(7, butcher.defense);
        Assert.False(Skills.Check("Belittling", butcher, mushi));
        Assert.Equal("Cet ennemi est déjà rabaissé", FightSceneManager.dialogueTexts.Peek());

        // A hand-built foe outside the fight covers the seduced case: starting from defense 10,
        // Belittling leaves 6.
        Foe seduced = new Foe { defense = 10, isSeducted = true };
        Skills.Use("Belittling", seduced, mushi);
        Assert.Equal(6, seduced.defense);
    }

    [Fact]
    public void SwarmTakesThePrecisionThatFeintThenPunishes()
    {
        Fight();
        Foe foe = Cursor.foe;
        Skills.Use("Feint", foe, Player.players["Kabuto"]);
        // The expected values are written as sums. The foe starts at 25 hp and loses 30 / 5 = 6,
        // leaving 19. After Swarm sets its precision to 0, the second Feint takes 150 / 5 = 30, so
        // 19 - 30 = -11.
        Assert.Equal(25 - 30 / 5, foe.hp);
        Skills.Use("Swarm of Hoplia Coerulea", foe, Player.players["Mushi"]);
        Assert.Equal(0, foe.precision);
        Skills.Use("Feint", foe, Player.players["Kabuto"]);
        Assert.Equal(19 - 150 / 5, foe.hp);
    }

    [Fact]
    public void DamageIsDividedByDefenseRoundingDown()
    {
        // Integer division truncates. 24 / 5 = 4 leaves 21 of 25, and 50 / 4 = 12 leaves 88 of
        // 100.
        Foe foe = new Foe { hp = 25, defense = 5 };
        foe.takeDamages(24);
        Assert.Equal(21, foe.hp);
        Player player = new Player { hp = 100, defense = 4 };
        player.takeDamages(50);
        Assert.Equal(88, player.hp);
    }

    [Fact]
    public void ItemsAreListedForTheirUsersInPickUpOrderAndUsedByName()
    {
        Items.AddItem(new Item("Ladder Rung", new List<string> { "Kabuto" }));
        Items.AddItem(new Item("Item1", new List<string> { "Kabuto", "Mushi" }));
        // Kabuto's list keeps the order in which the items were added. Mushi's list only has the
        // item naming Mushi among its users.
        Assert.Equal(new List<string> { "Ladder Rung", "Item1" }, Items.getItemsNamesList("Kabuto"));
        Assert.Equal(new List<string> { "Item1" }, Items.getItemsNamesList("Mushi"));
        Assert.True(Items.HasItem("Ladder Rung"));
        // Names must match exactly; without the space nothing is found.
        Assert.False(Items.HasItem("LadderRung"));
        Assert.True(Items.Check("Item1"));

        // Use writes to the console. Console.Out is swapped for a StringWriter and put back before
        // the assertion, so later tests write to the real output again.
        TextWriter output = Console.Out;
        StringWriter log = new StringWriter();
        Console.SetOut(log);
        Items.Use("Item1");
        Console.SetOut(output);
        Assert.Equal("a" + Environment.NewLine, log.ToString());
    }

    [Fact]
    public void StallBlocksWithADialogueOnEveryCollision()
    {
        Room("Market", 0, 0.5f);
        // Starting at y 0.5 and holding Up for 15 frames, the hero is stopped near 0.93, checked
        // to two decimals.
        Hold(15, KeyCode.UpArrow);
        Assert.Equal(0.93f, Hero.y, 2);
        Assert.Equal("Non mushi, on va au quartier riche là, pas au marché.", TextOf("Text"));
        // Wait(n) runs n frames in all: n - 1 frames from Hold plus its release frame.
        Wait(25);
        Press(KeyCode.Return);
        Assert.Null(Find("Text"));
        Wait(25);
        // Stepping down and then walking back up makes a fresh collision, which must bring the
        // text up again.
        Hold(5, KeyCode.DownArrow);
        Hold(10, KeyCode.UpArrow);
        Assert.NotNull(Find("Text"));
    }

    [Fact]
    public void LockedDoorSaysSoAndStaysShut()
    {
        Room("Market", -2, 0);
        Press(KeyCode.Return);
        Assert.Equal("C'est fermé.", TextOf("Text"));
        Wait(25);
        Press(KeyCode.Return);
        Wait(2);
        Assert.Equal("Market", Scene);
        Assert.Null(Find("Text"));
    }

    [Fact]
    public void WindowOpensOnlyWithTheLadderRung()
    {
        Room("Market", 2, 0);
        Press(KeyCode.Return);
        Assert.Equal("C'est ici, il faudrait qu'on passe par cette fenêtre.", TextOf("Text"));
        Wait(25);
        Press(KeyCode.Return);
        Press(KeyCode.Return);
        // Without the rung the scene is still Market 30 frames after the dialogue.
        Wait(30);
        Assert.Equal("Market", Scene);

        Items.AddItem(new Item("Ladder Rung", new List<string> { "Kabuto" }));
        Room("Market", 2, 0);
        Press(KeyCode.Return);
        Wait(25);
        for (int line = 2; line <= 4; line++)
        {
            Press(KeyCode.Return);
        }
        Assert.Equal("Essayons ça !", TextOf("Text"));
        Press(KeyCode.Return);
        Assert.Equal("House", Scene);
    }

    [Fact]
    public void NoGameOverWhileOneHeroStands()
    {
        Fight();
        // Mushi's label shows 0 for a negative hp. Kabuto keeps 1 hp, so the fight menu stays up.
        Player.players["Mushi"].hp = -3;
        Player.players["Kabuto"].hp = 1;
        Wait(100);
        Assert.False(FightSceneManager.isGameOver);
        Assert.Equal("0", TextOf("Mushi hp"));
        Assert.NotNull(Find("Fight menu"));
    }

    [Fact]
    public void DoorsAfterAFightLeadToTheirSpawn()
    {
        Fight();
        Cursor.foe.hp = 1;
        // With the foe at 1 hp, each hero in turn takes an entry from the attack list. Wait(200)
        // lets the fight finish before Return leaves it.
        Choose(1);
        Choose(0);
        Wait(200);
        Press(KeyCode.Return);
        Wait(2);
        Hold(62, KeyCode.LeftArrow);
        Press(KeyCode.Return);
        Assert.Equal("Market", Scene);
        // Walking left for 62 frames reaches the door, which puts the hero at that door's spawn
        // position in the Market.
        Assert.Equal(new Vector3(0, -1.2f, 0), Hero);
    }

    [Fact]
    public void IsValidatingOnlyInTheFrameValidateGoesDown()
    {
        Room("Cave", 0, 0.32f);
        Assert.False(Controls.isValidating);
        // Return is held for two frames in a row; isValidating is true only in the first.
        Engine.RunFrame(new[] { KeyCode.Return });
        Assert.True(Controls.isValidating);
        Engine.RunFrame(new[] { KeyCode.Return });
        Assert.False(Controls.isValidating);
    }

    [Fact]
    public void NextFightTakesKeysAfterLeavingDuringAnAnimation()
    {
        Fight();
        Cursor.foe.hp = 1;
        Choose(1);
        Choose(0);
        Wait(3);
        Press(KeyCode.Return);
        Wait(2);
        Assert.Equal("Cave", Scene);
        Press(KeyCode.Return);
        Assert.Equal("Fight", Scene);
        Press(KeyCode.Return);
        Assert.Equal("Seduction", TextOf("Option 1"));
    }
}
