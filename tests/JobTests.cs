using System.Collections.Generic;
using System.IO;
using System.Linq;
using Newtonsoft.Json.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;
using Yarn.Unity;
using Yarn.Unity.Example;

// One test for each job in JOBS.md, through the game's own scripts joined as a scene joins them.
public class JobTests : SceneTest
{
    [Fact]
    public void PlayerMechMovesOnHeldKeysPunchesWithJAndIgnoresKeysWhenLocked()
    {
        GameObject player = Mech("Player", 0, 0);
        player.AddComponent<PlayerMechController>();
        GameObject enemy = Mech("Enemy", 2, 0);
        // D moves the player right and J punches, so the player must pass x = 0.3 and the enemy,
        // two units away, must be pushed from x = 2 past 2.8.
        EngineHost.Hold(KeyCode.D, KeyCode.J);
        Frames(10);
        Assert.True(player.transform.position.x > 0.3f);
        Assert.True(enemy.transform.position.x > 2.8f);

        // After Lock, holding W, K and J must leave the position unchanged; Assert.Equal goes
        // through Vector3.Equals, which allows a difference below 1e-5.
        player.GetComponent<MechPhysics>().Lock();
        Vector3 lockedAt = player.transform.position;
        EngineHost.Hold(KeyCode.W, KeyCode.K, KeyCode.J);
        Frames(10);
        Assert.Equal(lockedAt, player.transform.position);
    }

    [Fact]
    public void EnemyClosesOnItsTargetAndPunchesIt()
    {
        GameObject target = Mech("Player", 0, 0);
        GameObject spot = new GameObject("Spot");
        spot.transform.position = new Vector3(6, 0, 0);
        // The enemy and its parent spot both sit at x = 6, six units from the target at the
        // origin.
        GameObject enemy = RingDuel.Mech("Enemy", spot, new Vector3(6, 0, 0));
        enemy.AddComponent<BasicEnemyBehaviorScript>().target = target;
        // During the run the enemy must close to under 3 units, log the punch, and knock the
        // target from x = 0 past -0.5, away from the side it came from.
        EngineHost.Run(16);
        Assert.True(Vector3.Distance(enemy.transform.position, target.transform.position) < 3);
        Assert.Contains("Player GOT PUNCHED", log.ToString());
        Assert.True(target.transform.position.x < -0.5f);
    }

    [Fact]
    public void OpponentTakesTheOtherFighterAndARingOutScoresAndResets()
    {
        RingDuel ring = RingDuel.Build();
        Frames(50);
        // Both fighters are locked after 50 frames, so the checks that follow see them standing
        // still.
        ring.player.GetComponent<MechPhysics>().Lock();
        ring.opponent.GetComponent<MechPhysics>().Lock();
        int opponent = ring.opponent.GetComponent<MechPhysics>().GetCharacter();
        // The opponent's character must be 2 minus the player's, e.g. 2 against 0; the log must
        // say "it's brad" for character 0 and "it's li" for any other.
        Assert.Equal(2 - ring.player.GetComponent<MechPhysics>().GetCharacter(), opponent);
        Assert.Contains(opponent == 0 ? "it's brad" : "it's li", log.ToString());

        // Moving the opponent to x = 6 is a ring-out: 20 frames later the score line reads 0-1 if
        // the opponent is character 0 and 1-0 otherwise, and 150 more frames must bring it back
        // within 0.1 of (1.5, 0, 0).
        ring.opponent.transform.position = new Vector3(6, 0, 0);
        Frames(20);
        Assert.Equal(opponent == 0 ? "0-1" : "1-0", ring.dialogueUI.lineText.text);
        Frames(150);
        Assert.True(Vector3.Distance(ring.opponent.transform.position, new Vector3(1.5f, 0, 0)) < 0.1f);

        // Return passes the score line; the locked player is then moved to x = -6, the mirrored
        // ring-out, which must bring the score to 1-1.
        Press(KeyCode.Return);
        ring.player.GetComponent<MechPhysics>().Lock();
        ring.player.transform.position = new Vector3(-6, 0, 0);
        Frames(20);
        Assert.Equal("1-1", ring.dialogueUI.lineText.text);
    }

    [Fact]
    public void FinalBossWaitsForDialogueAndKnockoutsRunTheirNodes()
    {
        GameObject arena = new GameObject("Arena");
        GameObject player = RingDuel.Mech("Player", arena, new Vector3(-2, 0, 0));
        player.AddComponent<PlayerMechController>();
        // The respawn prefab is a second Mech, registered through its parent object, so copies are
        // made from that whole parent.
        GameObject prefab = Mech("PlayerPrefab", 0, 0);
        prefab.AddComponent<PlayerMechController>();
        EngineHost.MakePrefab(prefab.transform.parent.gameObject);
        GameObject bossMech = RingDuel.Mech("Boss", arena, new Vector3(2, 0, 0));
        FinalBossBehaviorScript boss = bossMech.AddComponent<FinalBossBehaviorScript>();
        boss.target = player;
        FinalBossKillzoneScript killzone = Trigger("Killzone", 0, -10, 20, 4).AddComponent<FinalBossKillzoneScript>();
        killzone.player = player;
        killzone.enemy = bossMech;
        FinalBossPlayerSpawner spawner = new GameObject("Spawner").AddComponent<FinalBossPlayerSpawner>();
        spawner.alphaPlayer = player;
        spawner.player = prefab;
        spawner.boss = boss;
        spawner.killzone = killzone;
        new GameObject("TimeManager").AddComponent<TimeManager>();
        // The runner reads the game's own dialogue source, so the knockout lines checked below are
        // the game's text.
        TestDialogueUI ui = (TestDialogueUI)RingDuel.Dialogue(GameDialogue()).dialogueUI;
        Frames(50);
        // Fifty frames in, the boss must not have moved at all from (2, 0, 0).
        Assert.Equal(new Vector3(2, 0, 0), bossMech.transform.position);

        // Dropping the player to y = -10 puts it in the killzone made at (0, -10); within 100
        // frames the first player must be destroyed and SAM's knockout line shown.
        player.transform.position = new Vector3(0, -10, 0);
        Frames(100);
        Assert.False(player);
        Assert.Equal("SAM", ui.nameText.text);
        Assert.Equal("Down you go. Get up, the fight isn't over.", ui.lineText.text);
        // Return ends that line; the spawner must then have made a clone found by the name Player
        // and handed it to both the boss and the killzone.
        Press(KeyCode.Return);
        GameObject clone = GameObject.Find("Player");
        Assert.True(clone);
        Assert.Same(clone, boss.target);
        Assert.Same(clone, killzone.player);
        // The distance is taken before EngineHost.Run(1), after which the boss must be more than
        // one unit closer to the clone.
        float distance = Vector3.Distance(bossMech.transform.position, clone.transform.position);
        EngineHost.Run(1);
        Assert.True(Vector3.Distance(bossMech.transform.position, clone.transform.position) < distance - 1);

        // The boss in the killzone must set Time.timeScale to 0.05 within one frame (compared to
        // three decimals); 100 frames later the dialogue shows the line for the boss's fall.
        bossMech.transform.position = new Vector3(0, -10, 0);
        Frames(1);
        Assert.Equal(0.05f, Time.timeScale, 3);
        Frames(100);
        Assert.Equal("Got one hit in!", ui.lineText.text);
    }

    [Fact]
    public void CactusThrowsTheMechBackHurtsItAndStopsTime()
    {
        GameObject player = Mech("Player", 0, 0);
        player.AddComponent<PlayerMechController>();
        new GameObject("TimeManager").AddComponent<TimeManager>();
        // The cactus trigger sits at x = 1.2, just right of the player at the origin.
        Trigger("Cactus", 1.2f, 0, 1, 1).AddComponent<SpriteRenderer>();
        GameObject.Find("Cactus").AddComponent<CactusBehaviorScript>();
        Rigidbody2D body = player.GetComponent<Rigidbody2D>();
        // Each frame the velocity is set back to 3 rightward until it turns negative or 30 frames
        // pass, so the loop ends on the first frame in which the cactus has thrown the mech back.
        for (int i = 0; i < 30 && body.velocity.x >= 0; i++)
        {
            body.velocity = new Vector2(3, 0);
            Frames(1);
        }
        // The throw must be faster than 5 leftward, the object at child 0's child 2 must be shown,
        // and time must run at 0.015 to three decimals.
        Assert.True(body.velocity.x < -5);
        Assert.True(player.transform.GetChild(0).GetChild(2).gameObject.activeSelf);
        Assert.Equal(0.015f, Time.timeScale, 3);
    }

    [Fact]
    public void ClearedSectionShowsItsArrowWhichLeadsToTheNextSectionThenTheNextScene()
    {
        GameObject player = Mech("Player", 0, 0);
        player.AddComponent<PlayerMechController>();
        new GameObject("Camera", typeof(Camera), typeof(CameraLook));
        new GameObject("SceneChanger").AddComponent<SceneChanger>();
        CombatSegment first = Segment(0);
        CombatSegment second = Segment(20);
        // Only the first segment starts; its next is the second segment, whose arrow leads to
        // scene 4 and whose start point (18, 0, 0) is where the player should land.
        first.startingSegment = true;
        first.next = second;
        second.startPoint = new Vector3(18, 0, 0);
        second.nextScene = 4;
        // Child 0 of each segment is its enemy, made first in Segment: after two frames only the
        // starting segment's enemy is active.
        Frames(2);
        Assert.True(first.transform.GetChild(0).gameObject.activeSelf);
        Assert.False(second.transform.GetChild(0).gameObject.activeSelf);

        // Once that enemy dies and is destroyed, the arrow, added second, becomes child 0 and must
        // be shown.
        first.transform.GetChild(0).GetComponent<MechPhysics>().Die();
        Frames(2);
        GameObject arrow = first.transform.GetChild(0).gameObject;
        Assert.True(arrow.activeSelf);
        // Stepping onto the arrow must move the player to within 0.1 of the second start point,
        // hide the arrow and activate the second segment's enemy.
        player.transform.position = arrow.transform.position;
        Frames(2);
        Assert.True(Vector3.Distance(player.transform.position, second.startPoint) < 0.1f);
        Assert.False(arrow.activeSelf);
        Assert.True(second.transform.GetChild(0).gameObject.activeSelf);

        // The second segment has no next segment, so its arrow must load nextScene 4 instead.
        second.transform.GetChild(0).GetComponent<MechPhysics>().Die();
        Frames(2);
        player.transform.position = second.transform.GetChild(0).position;
        Frames(2);
        Assert.Equal(4, SceneManager.GetActiveScene().buildIndex);
    }

    /// <summary>
    /// Builds a segment at x with an enemy at x + 3 and an arrow trigger at x + 5, both under the
    /// segment and both inactive until the segment turns them on.
    /// </summary>
    private static CombatSegment Segment(float x)
    {
        CombatSegment segment = new GameObject("Segment" + x).AddComponent<CombatSegment>();
        segment.transform.position = new Vector3(x, 0, 0);
        RingDuel.Mech("Enemy", segment.gameObject, new Vector3(x + 3, 0, 0)).SetActive(false);
        GameObject arrow = Trigger("Arrow", x + 5, 0, 1, 1);
        arrow.AddComponent<NextArrow>();
        arrow.transform.SetParent(segment.transform);
        arrow.SetActive(false);
        return segment;
    }

    [Fact]
    public void CameraFollowsThePlayerTowardTheAnchorAndDialogueChangesFocusAndWeight()
    {
        Mech("Player", 10, 0).AddComponent<PlayerMechController>();
        GameObject camera = new GameObject("Camera", typeof(Camera), typeof(CameraLook));
        camera.GetComponent<CameraLook>().SetAnchor(new Vector3(0, 0, -10));
        // With the player at (10, 0, 0) and the anchor at (0, 0, -10), the camera must settle at
        // (4, 0, -6), which is 0.4 of the way from anchor to player on each axis: 0.4 × 10 = 4 and
        // -10 + 0.4 × 10 = -6.
        Frames(200);
        Assert.Equal(new Vector3(4, 0, -6), camera.transform.position);

        new GameObject("Other").transform.position = new Vector3(0, 8, -10);
        // setfocus points the camera at Other, and setweight 1 puts the camera exactly on that
        // focus, (0, 8, -10).
        RingDuel.Dialogue("title: Look\n---\n<<setfocus Camera Other>>\n<<setweight Camera 1>>\n===").StartDialogue("Look");
        Frames(200);
        Assert.Equal(new Vector3(0, 8, -10), camera.transform.position);

        // French, with its decimal comma, is the current culture only during this StartDialogue
        // call. The expected end (0, 3.2, -10) is 0.4 of Other's y of 8, the same fraction as the
        // first phase, and not y = 8, so whatever "2.5" and "heavy" yield, the weight may not stay
        // at 1.
        System.Globalization.CultureInfo culture = System.Globalization.CultureInfo.CurrentCulture;
        System.Globalization.CultureInfo.CurrentCulture = new System.Globalization.CultureInfo("fr-FR");
        RingDuel.Dialogue("title: Weigh\n---\n<<setweight Camera 2.5>>\n<<setweight Camera heavy>>\n===").StartDialogue("Weigh");
        System.Globalization.CultureInfo.CurrentCulture = culture;
        Frames(200);
        Assert.Equal(new Vector3(0, 3.2f, -10), camera.transform.position);
    }

    [Fact]
    public void DialogueTypesLinesWithTheSpeakerOffersOptionsAndLocksMechsUntilItEnds()
    {
        MechPhysics mech = Mech("Mech", 0, 0).GetComponent<MechPhysics>();
        // The "l" prefix must show as speaker LIANNA, and "Guard  Right it is" (two spaces) must
        // split into the speaker Guard and the line "Right it is".
        DialogueRunner runner = RingDuel.Dialogue("title: Start\n---\nl Hello there\n[[Go left|Left]]\n[[Go right|Right]]\n===\n" +
            "title: Left\n---\nb Left it is\n===\ntitle: Right\n---\nGuard  Right it is\n===");
        TestDialogueUI ui = (TestDialogueUI)runner.dialogueUI;
        // One option button for each link in Start, each with a Text child that receives the
        // option's label.
        for (int i = 0; i < 2; i++)
        {
            Button button = new GameObject("Option", typeof(Button)).GetComponent<Button>();
            new GameObject("Label", typeof(Text)).transform.SetParent(button.transform);
            ui.optionButtons.Add(button);
        }
        Frames(1);
        runner.StartDialogue("Start");
        // One frame in, the line is only partly typed out; 30 frames later it is whole.
        Frames(1);
        Assert.Equal("LIANNA", ui.nameText.text);
        Assert.True(ui.lineText.text.Length < "Hello there".Length);
        Frames(30);
        Assert.Equal("Hello there", ui.lineText.text);
        // While the dialogue runs the mech is locked, so TryMoveRight leaves its velocity at zero.
        mech.TryMoveRight();
        Assert.Equal(Vector2.zero, mech.GetComponent<Rigidbody2D>().velocity);

        // Return passes the line and brings up the links as options in order, so button 1 reads
        // "Go right".
        Press(KeyCode.Return);
        Assert.Equal("Go right", ui.optionButtons[1].GetComponentInChildren<Text>().text);
        // Choosing index 1 follows the link to Right; 30 frames later the buttons must be hidden
        // and Guard's line fully typed.
        ui.SetOption(1);
        Frames(30);
        Assert.False(ui.optionButtons[1].gameObject.activeSelf);
        Assert.Equal("Guard", ui.nameText.text);
        Assert.Equal("Right it is", ui.lineText.text);
        // Return after the last line ends the dialogue, and the mech can move right again.
        Press(KeyCode.Return);
        mech.TryMoveRight();
        Assert.True(mech.GetComponent<Rigidbody2D>().velocity.x > 0);
    }

    [Fact]
    public void CutsceneFiresEachCommandOnceWhenItsTimeComes()
    {
        GameObject image = new GameObject("Image", typeof(RectTransform), typeof(Image), typeof(CutsceneImage));
        GameObject text = new GameObject("Text", typeof(Text), typeof(CutsceneText));
        GameObject music = new GameObject("Music", typeof(AudioSource), typeof(MusicSwitcher));
        music.GetComponent<MusicSwitcher>().songs = new[] { new AudioClip { name = "Calm" }, new AudioClip { name = "Fight" } };
        GameObject still = new GameObject("Still", typeof(RectTransform), typeof(Image), typeof(CutsceneImage));
        new GameObject("SceneChanger").AddComponent<SceneChanger>();
        // These are the commandType values as this test checks them: 1 moves an image (its
        // anchorMin.y ends at 1), 2 sets text, 3 fades the image's alpha, 4 loads the scene in
        // destination, and 5 plays the song of that name. The "still" pair has zero durations and
        // must still land on its end values.
        new GameObject("Cutscene").AddComponent<CutsceneManager>().commands = new[]
        {
            new CutsceneManager.command { commandType = 1, startTime = 0, duration = 1, targetObject = image },
            new CutsceneManager.command { commandType = 3, startTime = 0, duration = 0.5f, opacity = 0, targetObject = image },
            new CutsceneManager.command { commandType = 2, startTime = 0.1f, text = "Long ago", targetObject = text },
            new CutsceneManager.command { commandType = 5, startTime = 0.2f, text = "Fight" },
            new CutsceneManager.command { commandType = 4, startTime = 2, destination = 6 },
            new CutsceneManager.command { commandType = 1, startTime = 0, duration = 0, targetObject = still },
            new CutsceneManager.command { commandType = 3, startTime = 0, duration = 0, opacity = 0.5f, targetObject = still },
        };
        Frames(10);
        Assert.NotEqual("Long ago", text.GetComponent<Text>().text);
        // After 1.5 s the one-second move and the half-second fade are over and the text and music
        // are set, but the scene change at 2 s has not fired; 0.5 s more must fire it.
        EngineHost.Run(1.5f);
        Assert.Equal(1, image.GetComponent<RectTransform>().anchorMin.y);
        Assert.Equal(0, image.GetComponent<Image>().color.a);
        Assert.Equal(1, still.GetComponent<RectTransform>().anchorMin.y);
        Assert.Equal(0.5f, still.GetComponent<Image>().color.a);
        Assert.Equal("Long ago", text.GetComponent<Text>().text);
        Assert.Equal("Fight", music.GetComponent<AudioSource>().clip.name);
        Assert.True(music.GetComponent<AudioSource>().isPlaying);
        Assert.NotEqual(6, SceneManager.GetActiveScene().buildIndex);
        EngineHost.Run(0.5f);
        Assert.Equal(6, SceneManager.GetActiveScene().buildIndex);
    }

    [Fact]
    public void NewGameSavesAndLoadGameReturnsToTheSavedScene()
    {
        // Each run gets a fresh temporary folder, so the save read here is the one this test
        // writes.
        Application.persistentDataPath = Directory.CreateTempSubdirectory().FullName;
        new GameObject("SceneChanger").AddComponent<SceneChanger>();
        DummySCM menu = new GameObject("Menu").AddComponent<DummySCM>();
        Frames(1);
        // StartNewGame(3) must load scene 3 at once and write save.mpx as JSON whose
        // loadDestination is 3.
        menu.StartNewGame(3);
        Assert.Equal(3, SceneManager.GetActiveScene().buildIndex);
        Assert.Equal(3, (int)JObject.Parse(File.ReadAllText(Application.persistentDataPath + "/save.mpx"))["loadDestination"]);
        // The load destroys root objects at the end of the frame, so one frame later the menu
        // tests false.
        Frames(1);
        Assert.False(menu);

        // With that save on disk, the continue button must be interactable after its first frame.
        Button button = new GameObject("Continue", typeof(Button), typeof(ContinueButtonBehaviorScript)).GetComponent<Button>();
        Frames(1);
        Assert.True(button.interactable);
        // Loading scene 5 clears the root objects, so a new SceneChanger and menu are built before
        // LoadGame, which must return to the saved scene 3.
        SceneManager.LoadScene(5);
        Frames(1);
        new GameObject("SceneChanger").AddComponent<SceneChanger>();
        menu = new GameObject("Menu").AddComponent<DummySCM>();
        Frames(1);
        menu.LoadGame();
        Assert.Equal(3, SceneManager.GetActiveScene().buildIndex);
    }

    [Fact]
    public void DeathScreenSaysYouDiedThenDarkensSlidesInAndShowsTheExitButton()
    {
        GameObject screen = new GameObject("DeathScreen", typeof(RectTransform), typeof(Image));
        screen.GetComponent<Image>().color = new Color(0, 0, 0, 0);
        // Children are made in the order Message 0, Back 1, Frame 2, Exit 3, and the checks below
        // use those indexes.
        foreach (string part in new[] { "Message", "Back", "Frame", "Exit" })
        {
            new GameObject(part, typeof(Text)).transform.SetParent(screen.transform);
        }
        DeathScreenBehaviorScript death = screen.AddComponent<DeathScreenBehaviorScript>();
        // After one frame the message begins with "YOU DIED!" and a newline, Exit is hidden, and
        // the screen is offset more than 30 to the right.
        Frames(1);
        Assert.StartsWith("YOU DIED!\n", screen.transform.GetChild(0).GetComponent<Text>().text);
        Assert.False(screen.transform.GetChild(3).gameObject.activeSelf);
        Assert.True(screen.GetComponent<RectTransform>().offsetMax.x > 30);

        // ShowDeathScreen shows Exit at once; over 150 frames the backdrop's alpha rises from 0 to
        // 0.6 (two decimals) and the offset shrinks below 1.
        death.ShowDeathScreen();
        Assert.True(screen.transform.GetChild(3).gameObject.activeSelf);
        Frames(150);
        Assert.Equal(0.6f, screen.GetComponent<Image>().color.a, 2);
        Assert.True(screen.GetComponent<RectTransform>().offsetMax.magnitude < 1);
    }

    [Fact]
    public void CreditsSpawnOneByOneRiseGoAndRestart()
    {
        GameObject credits = new GameObject("Credits", typeof(RectTransform));
        // Title and Back take indexes 0 and 1, so spawned credits start at index 2.
        new GameObject("Title").transform.SetParent(credits.transform);
        new GameObject("Back").transform.SetParent(credits.transform);
        GameObject prefab = new GameObject("Credit", typeof(RectTransform), typeof(Text), typeof(CreditBehaviorScript));
        new GameObject("Job", typeof(Text)).transform.SetParent(prefab.transform);
        EngineHost.MakePrefab(prefab);
        CreditsManager manager = credits.AddComponent<CreditsManager>();
        manager.credit_prefab = prefab;
        manager.credits = new[] { new CreditsManager.Credit { name = "ANA", job = "Art" }, new CreditsManager.Credit { name = "BEN", job = "Code" } };
        // After one frame the first credit, ANA, is at index 2, with its job Art in its child.
        Frames(1);
        Assert.Equal(3, credits.transform.childCount);
        Assert.Equal("ANA", credits.transform.GetChild(2).GetComponent<Text>().text);
        Assert.Equal("Art", credits.transform.GetChild(2).GetChild(0).GetComponent<Text>().text);
        // 1.6 s later BEN has spawned at index 3, and over 3 more seconds ANA's card must rise by
        // more than 100.
        EngineHost.Run(1.6f);
        Assert.Equal("BEN", credits.transform.GetChild(3).GetComponent<Text>().text);
        float y = credits.transform.GetChild(2).GetComponent<RectTransform>().anchoredPosition.y;
        EngineHost.Run(3);
        Assert.True(credits.transform.GetChild(2).GetComponent<RectTransform>().anchoredPosition.y > y + 100);

        // After 8 more seconds the list has wrapped and the newest child is ANA again; 10 seconds
        // after that only Title, Back and two credits remain, so risen credits are destroyed.
        EngineHost.Run(8);
        Assert.Equal("ANA", credits.transform.GetChild(credits.transform.childCount - 1).GetComponent<Text>().text);
        EngineHost.Run(10);
        Assert.Equal(4, credits.transform.childCount);
        EngineHost.Run(1.5f);

        // Turning the object off and on restarts the roll: a frame later only the first ANA credit
        // is there, at index 2.
        credits.SetActive(false);
        credits.SetActive(true);
        Frames(1);
        Assert.Equal(3, credits.transform.childCount);
        Assert.Equal("ANA", credits.transform.GetChild(2).GetComponent<Text>().text);
    }

    [Fact]
    public void BioCardsSlideInWrapAtBothEndsAndTheOldCardGoes()
    {
        GameObject prefab = new GameObject("Bio", typeof(RectTransform), typeof(Image), typeof(CharacterBioBehaviorScript));
        new GameObject("Name", typeof(Text)).transform.SetParent(prefab.transform);
        new GameObject("Text", typeof(Text)).transform.SetParent(prefab.transform);
        EngineHost.MakePrefab(prefab);
        CharacterBioManager manager = new GameObject("Bios", typeof(RectTransform)).AddComponent<CharacterBioManager>();
        manager.bioPrefab = prefab;
        // widthRatio 2 must scale the BRAD card to x 2 and its name child to 0.5, so the name is
        // drawn unstretched: 2 × 0.5 = 1.
        manager.biosLength = 2;
        manager.bios = new[]
        {
            new CharacterBioManager.Bio { name = "BRAD", bio = "Pilot", widthRatio = 2 },
            new CharacterBioManager.Bio { name = "LIANNA", bio = "Mechanic", widthRatio = 1 },
        };
        Frames(1);
        Transform card = manager.transform.GetChild(0);
        Assert.Equal("Pilot", card.GetChild(1).GetComponent<Text>().text);
        Assert.Equal(2, card.localScale.x);
        Assert.Equal(0.5f, card.GetChild(0).localScale.x);
        // Within 2 s the card must slide to within 0.1 of the anchored position (-300, 300).
        EngineHost.Run(2);
        Assert.True(Vector2.Distance(new Vector2(-300, 300), card.GetComponent<RectTransform>().anchoredPosition) < 0.1f);

        // NextCharacter adds LIANNA's card after the old one, at index 1; within 0.5 s the old
        // card has moved above y = 1000, and a second later it is destroyed.
        manager.NextCharacter();
        EngineHost.Run(0.5f);
        Assert.Equal("LIANNA", manager.transform.GetChild(1).GetChild(0).GetComponent<Text>().text);
        Assert.True(card.GetComponent<RectTransform>().anchoredPosition.y > 1000);
        EngineHost.Run(1);
        Assert.False(card);
        // Next from the last of the two bios wraps to BRAD; with the old card gone, the new card
        // is again at index 1.
        manager.NextCharacter();
        Frames(1);
        Assert.Equal("BRAD", manager.transform.GetChild(1).GetChild(0).GetComponent<Text>().text);
        // Two Prev steps from BRAD go to LIANNA and wrap back to BRAD, which the newest card must
        // show.
        manager.PrevCharacter();
        manager.PrevCharacter();
        Frames(1);
        Assert.Equal("BRAD", manager.transform.GetChild(manager.transform.childCount - 1).GetChild(0).GetComponent<Text>().text);
    }

    [Fact]
    public void FightEffectsShowAndAreCleanedUpAndHitStopRestoresTime()
    {
        GameObject mech = Mech("Mech", 0, 0);
        FightEffectsManager effects = mech.GetComponentInChildren<FightEffectsManager>();
        Frames(1);
        // Damage effect 1 shows the effects object's child 1 and must hide it again within 0.32 s.
        effects.ShowDamageEffect(1);
        Assert.True(effects.transform.GetChild(1).gameObject.activeSelf);
        EngineHost.Run(0.32f);
        Assert.False(effects.transform.GetChild(1).gameObject.activeSelf);

        // A trail from x = 0 along (3, 0) spawns dirt at x = 0, 1, 2 and 3, one for each unit with
        // both ends included; the positions are sorted before comparing because FindObjectsOfType
        // returns them in scene order.
        effects.MakeDirtTrail(new Vector3(0, 0, 0), new Vector2(3, 0));
        Frames(1);
        DirtEffect[] dirt = Object.FindObjectsOfType(typeof(DirtEffect)) as DirtEffect[];
        Assert.Equal(new float[] { 0, 1, 2, 3 }, dirt.Select(d => d.transform.position.x).OrderBy(x => x));
        // The dirt stops emitting by 0.3 s, and the object is gone 1.4 s later.
        EngineHost.Run(0.3f);
        Assert.False(dirt[0].GetComponent<ParticleSystem>().isPlaying);
        EngineHost.Run(1.4f);
        Assert.False(dirt[0]);

        // Dying destroys the mech within a frame and leaves a death effect at its last position
        // (5, 1, 0), which is removed within 4.9 s.
        mech.transform.position = new Vector3(5, 1, 0);
        mech.GetComponent<MechPhysics>().Die();
        Frames(1);
        Assert.False(mech);
        DeathEffectBehaviorScript deathEffect = Object.FindObjectOfType<DeathEffectBehaviorScript>();
        Assert.Equal(new Vector3(5, 1, 0), deathEffect.transform.position);
        EngineHost.Run(4.9f);
        Assert.False(deathEffect);

        TimeManager timeManager = new GameObject("TimeManager").AddComponent<TimeManager>();
        Frames(1);
        // HitStop(0.95, 2) must slow time to 1 - 0.95 = 0.05 for two frames and then restore 1;
        // each frame's scale is read as deltaTime over the host's frame time, rounded to three
        // places.
        timeManager.HitStop(0.95f, 2);
        List<float> scales = new List<float>();
        for (int i = 0; i < 3; i++)
        {
            Frames(1);
            scales.Add(Time.deltaTime / EngineHost.frameTime);
        }
        Assert.Equal(new[] { 0.05f, 0.05f, 1 }, scales.Select(s => (float)System.Math.Round(s, 3)));
        Assert.Equal(1, Time.timeScale);
    }

    [Fact]
    public void CopiesDifferInSpeedTintAndSizeAndACloneTakesItsTargetsCharacter()
    {
        GameObject prefab = new GameObject("Crowd", typeof(Animator), typeof(SpriteRenderer), typeof(AnimationRandomizer));
        GameObject look = new GameObject("Look", typeof(SpriteRenderer), typeof(LookRandomizer));
        look.transform.SetParent(prefab.transform);
        EngineHost.MakePrefab(prefab);
        // Three copies of one prefab, each with its own randomizers running after a frame.
        GameObject[] copies = { Object.Instantiate(prefab), Object.Instantiate(prefab), Object.Instantiate(prefab) };
        Frames(1);
        // Each copy must differ from the others in animator speed (within 0.9 to 1.1), body red,
        // look x scale and look green.
        Assert.Equal(3, copies.Select(c => c.GetComponent<Animator>().speed).Distinct().Count());
        Assert.All(copies, c => Assert.InRange(c.GetComponent<Animator>().speed, 0.9f, 1.1f));
        Assert.Equal(3, copies.Select(c => c.GetComponent<SpriteRenderer>().color.r).Distinct().Count());
        Assert.Equal(3, copies.Select(c => c.transform.GetChild(0).localScale.x).Distinct().Count());
        Assert.Equal(3, copies.Select(c => c.transform.GetChild(0).GetComponent<SpriteRenderer>().color.g).Distinct().Count());

        MechPhysics target = Mech("Target", 0, 0).GetComponent<MechPhysics>();
        target.SetCharacter(2);
        // A clone two units from a target set to character 2 must take character 2 within 0.2 s.
        GameObject clone = Mech("Clone", 2, 0);
        clone.AddComponent<CloneBehavior>().target = target;
        EngineHost.Run(0.2f);
        Assert.Equal(2, clone.GetComponent<MechPhysics>().GetCharacter());
    }
}
