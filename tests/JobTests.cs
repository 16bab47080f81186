/*
 * One test a job of the design, played through the example's scenes with key presses.
 */
using System;
using System.Collections.Generic;
using System.IO;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>
/// Each fact sets up a scene or a placed hero through the inherited Play helpers, then drives play
/// with key presses and frame waits. Some facts change static state such as Settings.language, the
/// item lists and hp, so the other facts' expectations hold only if that state is restored between
/// facts.
/// </summary>
public class JobTests : Play
{
    [Fact]
    public void StorybookShowsFivePagesThenTheCave()
    {
        // After the first Return, page 1 shows its text. Each of the next four Returns removes the
        // page before it, and 30 frames later the new page must hold the text Dialogues gives for
        // its number.
        Load("Introduction");
        Press(KeyCode.Return);
        Assert.Equal("Mushi ! Mushi !", TextOf("Page 1 text"));
        for (int page = 2; page <= 5; page++)
        {
            Press(KeyCode.Return);
            // Find gives null both for a destroyed page and for a hidden one, because the stub's
            // GameObject.Find skips objects that are not active in the hierarchy.
            Assert.Null(Find("Page " + (page - 1)));
            Wait(30);
            Assert.Equal(Dialogues.getIntroPageText(page), TextOf("Page " + page + " text"));
        }
        // Two more Returns follow page 5: one removes it, and the next leads to the Cave scene.
        Press(KeyCode.Return);
        Assert.Null(Find("Page 5"));
        Press(KeyCode.Return);
        Assert.Equal("Cave", Scene);
    }

    [Fact]
    public void SpawnDialogueShowsLineByLineOnceWithTheHeroFrozen()
    {
        Load("Cave");
        // Loading Cave on its own opens the spawn dialogue, in italic, with Mushi's text box and
        // face.
        Assert.StartsWith("Je suis bien chez moi", TextOf("Text"));
        Assert.Equal(FontStyle.Italic, Find("Text").GetComponent<Text>().fontStyle);
        Assert.Equal("MushiTextBox", Find("TextBox").GetComponent<Image>().sprite.name);
        Assert.Equal("Mushi", Find("Face").GetComponent<Image>().sprite.name);
        // Ten frames of walking leave the hero at x 0 while the dialogue is open.
        Hold(10, KeyCode.RightArrow);
        Assert.Equal(0, Hero.x, 3);
        DialogueManager streetTalk = Find("Intro talk").AddComponent<DialogueManager>();
        streetTalk.dialogueName = "Go To Rich-District";
        streetTalk.displayOnce = true;
        streetTalk.StartDialogue();

        Press(KeyCode.Return);
        Assert.StartsWith("Je suis bien chez moi", TextOf("Text"));
        Wait(25);
        for (int line = 2; line <= 5; line++)
        {
            Press(KeyCode.Return);
        }
        Assert.Equal("Je suis désolé Mushi... Je ne voulais pas t’inquiéter.", TextOf("Text"));
        Assert.Equal(FontStyle.Normal, Find("Text").GetComponent<Text>().fontStyle);
        Assert.Equal("KabutoTextBox", Find("TextBox").GetComponent<Image>().sprite.name);
        for (int line = 6; line <= 22; line++)
        {
            Press(KeyCode.Return);
        }
        Assert.Null(Find("Text"));
        Hold(10, KeyCode.RightArrow);
        Assert.True(Hero.x > 0.3f);

        // Reloading Cave no longer shows the spawn dialogue, while Market opens with its own first
        // line.
        Load("Cave");
        Assert.Null(Find("Text"));
        Load("Market");
        Assert.Equal("Bon, on va où ?", TextOf("Text"));
    }

    [Fact]
    public void EnglishLanguageTranslatesTheLines()
    {
        Settings.language = "English";
        Load("Introduction");
        Press(KeyCode.Return);
        Assert.Equal("Mushi! Mushi!", TextOf("Page 1 text"));
    }

    [Fact]
    public void SideViewHeroWalksAndJumpsOnlyFromTheGround()
    {
        // The hero covers 1 unit in 25 frames, which is 0.04 a frame, and five frames to the left
        // set flipX.
        Room("Cave", 0, 0.32f);
        Hold(25, KeyCode.RightArrow);
        Assert.Equal(1, Hero.x, 2);
        Hold(5, KeyCode.LeftArrow);
        Assert.True(Find("Player").GetComponent<SpriteRenderer>().flipX);

        Press(KeyCode.Space);
        Wait(5);
        Animator animator = Find("Player").GetComponent<Animator>();
        Assert.True(animator.GetBool("isJumping") && animator.GetBool("isMovingUp"));
        // This second Space comes while the hero is airborne, so the apex must still stay between
        // 1.0 and 1.2, as for a single jump.
        Press(KeyCode.Space);
        float top = 0;
        for (int i = 0; i < 60; i++)
        {
            Wait(1);
            // Using the current top as the lower bound keeps the highest y seen. With top 0.5, a y
            // of 0.7 gives 0.7, and a y of 0.4 keeps 0.5.
            top = Mathf.Clamp(Hero.y, top, 10);
        }
        Assert.InRange(top, 1.0f, 1.2f);
        Assert.Equal(0.32f, Hero.y, 2);
        Assert.False(animator.GetBool("isJumping"));
    }

    [Fact]
    public void TopViewHeroWalksWithoutGravity()
    {
        // In the top view, ten frames up move the hero 0.4, the same 0.04 a frame as in Cave. The
        // ten frames to the right leave y at -0.8, so nothing pulls the hero down.
        Room("Market", 0, -1.2f);
        Hold(10, KeyCode.UpArrow);
        Assert.Equal(-0.8f, Hero.y, 2);
        Assert.True(Find("Player").GetComponent<Animator>().GetBool("isBack"));
        Hold(10, KeyCode.RightArrow);
        Assert.Equal(0.4f, Hero.x, 2);
        Assert.Equal(-0.8f, Hero.y, 2);
    }

    [Fact]
    public void HeroClimbsTheLadder()
    {
        // Starting from x -2.9, holding up puts the hero at x -3 and above y 1, and 20 idle frames
        // later the hero is still above y 1.
        Room("Cave", -2.9f, 0.32f);
        Hold(30, KeyCode.UpArrow);
        Assert.Equal(-3, Hero.x, 3);
        Assert.True(Hero.y > 1);
        Assert.True(Find("Player").GetComponent<Animator>().GetBool("isClimbing"));
        Wait(20);
        Assert.True(Hero.y > 1);
    }

    [Fact]
    public void DoorsLeadToTheirSpawnFacingTheirDirection()
    {
        // Return at x 4 leads to Market. Assert.Equal on Vector3 uses the stub's exact Equals, so
        // the spawn must be exactly (0, -1.2, 0).
        Room("Cave", 4, 0.32f);
        Press(KeyCode.Return);
        Assert.Equal("Market", Scene);
        Assert.Equal(new Vector3(0, -1.2f, 0), Hero);
        Assert.True(Find("Player").GetComponent<Animator>().GetBool("isFront"));

        Hold(20, KeyCode.DownArrow);
        Assert.Equal("Cave", Scene);
        Assert.Equal(4, Hero.x, 3);
        Assert.True(Find("Player").GetComponent<SpriteRenderer>().flipX);
    }

    [Fact]
    public void CollectedItemsVanishForGoodAndJoinKabutosList()
    {
        // Return next to the item at x 0.8 collects it for Kabuto only.
        Room("Cave", 0.8f, 0.32f);
        Press(KeyCode.Return);
        Assert.Null(Find("Item1"));
        Assert.Equal(new List<string> { "Item1" }, Items.getItemsNamesList("Kabuto"));
        Assert.Empty(Items.getItemsNamesList("Mushi"));

        // After the reload the item stays gone, while the ladder rung is there again.
        Load("Cave");
        Assert.Null(Find("Item1"));
        Assert.NotNull(Find("Ladder Rung"));
    }

    [Fact]
    public void ValidateInAFoesTriggerStartsItsFight()
    {
        // The fight starts against the glass-blower at 25 hp, with Mushi named as the acting hero.
        Fight();
        Assert.Same(Foe.foes["glass-blower"], Cursor.foe);
        Assert.Equal("glass-blower", Find("Foe").GetComponent<SpriteRenderer>().sprite.name);
        Assert.Equal("Mushi", TextOf("Player name"));
        Assert.Equal("25", TextOf("Foe hp"));
    }

    [Fact]
    public void FightMenuScrollsItsThreeSlotsAndCancels()
    {
        Fight();
        // The list holds four skills in three slots. Three Downs scroll it by one, to skills 2 to
        // 4, after which only the up arrow shows, and three Ups bring the first skill back to the
        // top.
        Press(KeyCode.Return);
        Assert.Null(Find("Fight menu"));
        Assert.Equal(new[] { "Seduction", "Bondage", "Swarm of Hoplia Coerulea" }, new[] { TextOf("Option 1"), TextOf("Option 2"), TextOf("Option 3") });
        Assert.Null(Find("Up arrow"));
        Assert.NotNull(Find("Down arrow"));
        for (int i = 0; i < 3; i++)
        {
            Press(KeyCode.DownArrow);
        }
        Assert.Equal(new[] { "Bondage", "Swarm of Hoplia Coerulea", "Belittling" }, new[] { TextOf("Option 1"), TextOf("Option 2"), TextOf("Option 3") });
        Assert.NotNull(Find("Up arrow"));
        Assert.Null(Find("Down arrow"));
        for (int i = 0; i < 3; i++)
        {
            Press(KeyCode.UpArrow);
        }
        Assert.Equal("Seduction", TextOf("Option 1"));
        Assert.Null(Find("Up arrow"));

        // Backspace returns to the fight menu. Right then Return opens the list that shows Item1
        // in the item fight, and here that list is empty.
        Press(KeyCode.Backspace);
        Assert.NotNull(Find("Fight menu"));
        Assert.Null(Find("Dropdown menu"));
        Press(KeyCode.RightArrow);
        Press(KeyCode.Return);
        Assert.Equal("", TextOf("Option 1"));
        Press(KeyCode.Return);
        Assert.Equal("Mushi", TextOf("Player name"));
    }

    [Fact]
    public void SkillsHitTheFoeAndPlayTheirAnimations()
    {
        Fight();
        // The foe goes from 25 to 21 hp, 4 damage, with the Bondage animation. After 80 frames a
        // knife throw follows and brings it to 9, another 12.
        Choose(1);
        Choose(0);
        Assert.Equal(21, Cursor.foe.hp);
        Assert.NotNull(Find("Bondage_0(Clone)"));
        Wait(80);
        Assert.Null(Find("Bondage_0(Clone)"));
        Assert.NotNull(Find("Knife throw_0(Clone)"));
        Wait(80);
        Assert.Equal(9, Cursor.foe.hp);
        Assert.False(Skills.isAnimating);
    }

    [Fact]
    public void KabutoUsesAnItemInTheFight()
    {
        Items.AddItem(new Item("Item1", new List<string> { "Kabuto" }));
        Fight();
        Choose(1);
        TextWriter output = Console.Out;
        StringWriter log = new StringWriter();
        // The stub's Debug.Log writes to Console, so this redirect captures what gets logged.
        // Splitting on new lines makes Contains look for a whole line equal to a.
        Console.SetOut(log);
        Press(KeyCode.RightArrow);
        Press(KeyCode.Return);
        Assert.Equal("Item1", TextOf("Option 1"));
        Press(KeyCode.Return);
        Wait(100);
        Console.SetOut(output);
        Assert.Contains("a", log.ToString().Split(Environment.NewLine));
    }

    [Fact]
    public void FoeAnswersWithItsSkillDamageAndLines()
    {
        Fight();
        Choose(1);
        Choose(0);
        Wait(200);
        // The foe hits one hero: either Mushi loses 8 or Kabuto loses 12, and no other outcome
        // passes.
        Assert.Contains((Player.players["Mushi"].hp, Player.players["Kabuto"].hp), new[] { (92, 100), (100, 88) });
        Assert.Equal("glass-blower : uses \"Graphites\"", TextOf("Dialogue"));
        // Each Return moves to the next foe line. After three more Returns the box is empty and
        // Mushi is the acting hero again.
        Press(KeyCode.Return);
        Assert.Equal("glass-blower : Carving your bodies is a bloody art.", TextOf("Dialogue"));
        Press(KeyCode.Return);
        Press(KeyCode.Return);
        Press(KeyCode.Return);
        Assert.Equal("", TextOf("Dialogue"));
        Assert.Equal("Mushi", TextOf("Player name"));
    }

    [Fact]
    public void WinningRestoresTheFoeAndReturnsWhereTheFightStarted()
    {
        Fight();
        // At 4 hp, the same 4 damage seen in the skills fact is enough to win, and the win line
        // shows within 3 frames.
        Cursor.foe.hp = 4;
        Choose(1);
        Choose(0);
        Wait(3);
        Assert.Equal("You broke all the glasses...", TextOf("Dialogue"));
        Wait(200);
        Press(KeyCode.Return);
        Wait(2);
        // After the win the hero is back in Cave at x 6.52, facing left, and the foe's hp is back
        // at 25.
        Assert.Equal("Cave", Scene);
        Assert.Equal(6.52f, Hero.x, 2);
        Assert.True(Find("Player").GetComponent<SpriteRenderer>().flipX);
        Assert.Equal(25, Foe.foes["glass-blower"].hp);
    }

    [Fact]
    public void GameOverFadesInWhenEveryHeroIsDown()
    {
        Fight();
        // Both heroes at 0 hp or below end the fight, and the negative hp is shown as 0.
        Player.players["Mushi"].hp = 0;
        Player.players["Kabuto"].hp = -4;
        Wait(2);
        Assert.True(FightSceneManager.isGameOver);
        Assert.Equal("0", TextOf("Kabuto hp"));
        Wait(55);
        // After 55 frames the fade is partway, with alpha strictly inside 0.01 to 0.99. After 200
        // more it is opaque and the foe is gone.
        Assert.Null(Find("Fight menu"));
        Assert.NotNull(Find("Foe"));
        SpriteRenderer background = Find("Game over background").GetComponent<SpriteRenderer>();
        Assert.InRange(background.color.a, 0.01f, 0.99f);
        Wait(200);
        Assert.Equal(1, background.color.a);
        Assert.Null(Find("Foe"));
        Assert.Equal("Game over", TextOf("Game over"));
    }

    [Fact]
    public void CameraFollowsAndZoomsWithinBoundsAcrossScenes()
    {
        Room("Cave", 3.3f, 0.32f);
        // After ten frames to the right, the camera sits on the hero at z -10 with size 1.2.
        Hold(10, KeyCode.RightArrow);
        Camera camera = Find("Main Camera").GetComponent<Camera>();
        Assert.Equal(new Vector3(Hero.x, Hero.y, -10), camera.transform.position);
        Assert.Equal(1.2f, camera.orthographicSize);
        // The second argument of RunFrame changes the size. A first 0.3 lowers it to 0.9, a second
        // 0.3 stops it at 0.8, and -5 stops it at 2: the bounds the camera must keep, still
        // expected after moving to Market.
        Engine.RunFrame(new KeyCode[0], 0.3f);
        Assert.Equal(0.9f, camera.orthographicSize, 3);
        Engine.RunFrame(new KeyCode[0], 0.3f);
        Assert.Equal(0.8f, camera.orthographicSize, 3);
        Engine.RunFrame(new KeyCode[0], -5);
        Assert.Equal(2, camera.orthographicSize);
        Press(KeyCode.Return);
        Assert.Equal("Market", Scene);
        Assert.Equal(2, Find("Main Camera").GetComponent<Camera>().orthographicSize);
    }

    [Fact]
    public void ForegroundGoesInFrontOnceTheHeroIsHighEnough()
    {
        Room("Cave", -3, 0.32f);
        // The foreground starts at z 1 and is at z -1 after 30 frames of climbing.
        Assert.Equal(1, Find("Foreground").transform.position.z);
        Hold(30, KeyCode.UpArrow);
        Assert.Equal(-1, Find("Foreground").transform.position.z);
    }

    [Fact]
    public void BlinkPulsesTheAlphaOfAWhiteCopy()
    {
        Room("Cave", 0, 0.32f);
        // The copy gets the (Clone) suffix from the stub's Instantiate and its own material from
        // SpriteRenderer.CloneFor, so its shader changes apart from the original's. Shader.Find
        // keeps one object per name, which lets Assert.Same compare them.
        Wait(2);
        SpriteRenderer copy = Find("Sparkle(Clone)").GetComponent<SpriteRenderer>();
        Assert.Same(Shader.Find("GUI/Text Shader"), copy.material.shader);
        Assert.Same(Shader.Find("Sprites/Default"), Find("Sparkle").GetComponent<SpriteRenderer>().material.shader);
        Assert.Single(Engine.sceneObjects, o => o.name.StartsWith("Sparkle("));
        float top = 0;
        for (int i = 0; i < 40; i++)
        {
            Wait(1);
            top = Math.Max(top, copy.color.a);
        }
        // Over 40 frames the alpha peaks between 0.33 and 0.35 and then ends lower, so it falls
        // again after the peak.
        Assert.InRange(top, 0.33f, 0.35f);
        Assert.True(copy.color.a < top - 0.01f);
    }

    [Fact]
    public void LightningFlashesOnTheTracksTimings()
    {
        Load("House");
        GameObject lightning = Find("Storm").GetComponent<SImpleHeights>().lightning;
        List<double> flashes = new List<double>();
        bool wasOn = false;
        // Rising edges of the lightning's activeSelf are recorded until 164 seconds of engine
        // time.
        while (Engine.time < 164)
        {
            Engine.RunFrame(new KeyCode[0]);
            if (lightning.activeSelf && !wasOn)
            {
                flashes.Add(Engine.time);
            }
            wasOn = lightning.activeSelf;
        }
        // Each start time gives two flashes, the second 0.2 s after the first, for 12 edges in
        // all. The 0.05 margin allows for frame length.
        double[] starts = { 12.7, 14.1, 85.9, 87.3, 161.7, 163.1 };
        Assert.Equal(starts.Length * 2, flashes.Count);
        for (int i = 0; i < starts.Length; i++)
        {
            Assert.InRange(flashes[2 * i], starts[i], starts[i] + 0.05);
            Assert.Equal(flashes[2 * i] + 0.2, flashes[2 * i + 1], 3);
        }
    }

    [Fact]
    public void GroundCheckIsGroundedOnAPlatformEvenAtTheLadderFoot()
    {
        Room("Cave", -3, 0.32f);
        // At the ladder foot on the platform the hero counts as grounded, and five frames after a
        // jump no longer does.
        Wait(3);
        GroundCheck groundCheck = Find("GroundCheck").GetComponent<GroundCheck>();
        Assert.True(groundCheck.isGrounded);
        Press(KeyCode.Space);
        Wait(5);
        Assert.False(groundCheck.isGrounded);
    }
}
