/*
 * Exercises fight, hazard, dialogue and menu rules. Each test builds a few mechs, trigger zones,
 * dialogue runners or menu objects, advances frames or run time through EngineHost, then checks
 * velocities, active children, destroyed objects and the text captured in the base class's log.
 * Every test starts from the reset state and fixed random seed set up by the base constructor, so
 * numeric thresholds such as the velocity bounds assume that starting point. Some tests reset the
 * host or rebuild objects partway through, and their later checks depend only on what is created
 * after that point.
 */
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;
using Yarn.Unity;
using Yarn.Unity.Example;

// The rules, branches and error paths that the jobs rest on.
public class RuleTests : SceneTest
{
    // Fights

    [Fact]
    public void PunchTypesFinisherAndDashFollowTheirRules()
    {
        // Brad stands at the origin, with Ahead one unit to the right and Behind one unit to the
        // left, so a rightward punch must reach only Ahead; Lianna's pair sits five units up so
        // the two fights stay apart.
        MechPhysics brad = Mech("Brad", 0, 0).GetComponent<MechPhysics>();
        brad.SetCharacter(0);
        Rigidbody2D ahead = Mech("Ahead", 1, 0).GetComponent<Rigidbody2D>();
        Rigidbody2D behind = Mech("Behind", -1, 0).GetComponent<Rigidbody2D>();
        MechPhysics lianna = Mech("Lianna", 0, 5).GetComponent<MechPhysics>();
        lianna.SetCharacter(2);
        lianna.punch = MechPhysics.PunchType.Crush;
        Rigidbody2D dented = Mech("Dented", 1, 5).GetComponent<Rigidbody2D>();
        Frames(1);

        brad.TryThrowPunch(Vector2.right);
        // The punched speed is the reference for later checks: the move attempt must leave it
        // unchanged, the secondary action must more than double it, and the crush punch must land
        // between 1 and this value minus 1.
        float bashed = ahead.velocity.x;
        ahead.GetComponent<MechPhysics>().TryMoveLeft();
        Assert.Equal(bashed, ahead.velocity.x);
        Assert.Equal(Vector2.zero, behind.velocity);
        brad.TrySecondaryAction(Vector2.right);
        Assert.True(ahead.velocity.x > 2 * bashed);
        // Child 2 of the first child is the marker checked after the secondary action; the crush
        // punch below checks child 1 instead.
        Assert.True(ahead.transform.GetChild(0).GetChild(2).gameObject.activeSelf);

        lianna.TryThrowPunch(Vector2.right);
        Assert.InRange(dented.velocity.x, 1, bashed - 1);
        Assert.True(dented.transform.GetChild(0).GetChild(1).gameObject.activeSelf);
        // An upward secondary action must lift Lianna's own body above an upward speed of 10.
        lianna.TrySecondaryAction(Vector2.up);
        Assert.True(lianna.GetComponent<Rigidbody2D>().velocity.y > 10);
        // Four dirt effects in total must exist after both fighters' actions in this test.
        Assert.Equal(4, Object.FindObjectsOfType(typeof(DirtEffect)).Length);
    }

    [Fact]
    public void RingOpponentFightsInItsFightersStyle()
    {
        GameObject target = Mech("Player", 0, 0);
        GameObject brad = Mech("Brad", 1.5f, 0);
        brad.GetComponent<MechPhysics>().SetCharacter(0);
        brad.AddComponent<BloodsportFightAI>().target = target;
        Rigidbody2D body = target.GetComponent<Rigidbody2D>();
        // Steps at most 50 frames and stops as soon as the target starts moving, so the speed
        // check sees the first hit.
        for (int i = 0; i < 50 && body.velocity == Vector2.zero; i++) Frames(1);
        Assert.Contains("it's brad", log.ToString());
        Assert.True(body.velocity.magnitude > 20);

        // The second fight starts from a reset host, with Lianna six units away rather than 1.5.
        EngineHost.Reset();
        target = Mech("Player", 0, 0);
        GameObject lianna = Mech("Lianna", 6, 0);
        lianna.GetComponent<MechPhysics>().SetCharacter(2);
        lianna.AddComponent<BloodsportFightAI>().target = target;
        bool dashed = false;
        // The loop runs a fixed 300 frames and records whether a dirt effect ever existed, because
        // the effect may be gone by the last frame.
        for (int i = 0; i < 300; i++)
        {
            Frames(1);
            // The object's implicit bool conversion is false when nothing is found, and the |=
            // keeps the flag true once any DirtEffect has appeared.
            dashed |= Object.FindObjectOfType<DirtEffect>();
        }
        Assert.Contains("it's li", log.ToString());
        Assert.True(dashed);
    }

    [Fact]
    public void ChooseNemesisRetriesUntilTheTargetHasAFighter()
    {
        GameObject target = Mech("Player", 0, 0);
        // The target is deactivated at first, and the test expects the unset-character message in
        // the log during the first run.
        target.SetActive(false);
        GameObject opponent = Mech("Opponent", 2, 0);
        opponent.AddComponent<ChooseNemesis>().target = target.GetComponent<MechPhysics>();
        EngineHost.Run(0.3f);
        Assert.Contains("CHARACTER NOT SET", log.ToString());
        int picked = opponent.GetComponent<MechPhysics>().GetCharacter();
        target.GetComponent<MechPhysics>().SetCharacter(picked);
        EngineHost.Run(0.6f);
        // After the target takes the opponent's earlier pick, the opponent must switch to 2 minus
        // that pick; for example, a pick of 0 becomes 2.
        Assert.Equal(2 - picked, opponent.GetComponent<MechPhysics>().GetCharacter());
    }

    [Fact]
    public void SpawnerAddsAnEnemyEvery12SecondsThatChasesItsTarget()
    {
        GameObject target = Mech("Player", 0, 0);
        GameObject prefab = Mech("Enemy", 0, 0);
        prefab.AddComponent<SpriteRenderer>();
        prefab.AddComponent<BasicEnemyBehaviorScript>();
        // The mech's parent holder becomes the prefab, while the spawner's enemy field points at
        // the mech itself.
        EngineHost.MakePrefab(prefab.transform.parent.gameObject);
        EnemySpawner spawner = new GameObject("Spawner").AddComponent<EnemySpawner>();
        spawner.enemy = prefab;
        spawner.target = target;
        // The two runs bracket the spawn: the spawner has no children after the first run and two
        // after the second, and the first child's target must be the same player object.
        EngineHost.Run(11.9f);
        Assert.Equal(0, spawner.transform.childCount);
        EngineHost.Run(12.2f);
        Assert.Equal(2, spawner.transform.childCount);
        Assert.Same(target, spawner.transform.GetChild(0).GetComponent<BasicEnemyBehaviorScript>().target);
        Assert.DoesNotContain("Error", log.ToString());
    }

    [Fact]
    public void DodgeballKnocksOnlyNonPlayerMechsAndGoesWhenTheyAreGone()
    {
        // The player is at -3, the ball half a unit to its right at -2.5, and the enemy at 3; only
        // the enemy may log a punch.
        Mech("Player", -3, 0).AddComponent<PlayerMechController>();
        GameObject enemy = Mech("Enemy", 3, 0);
        GameObject ball = Trigger("Dodgeball", -2.5f, 0, 0.5f, 0.5f);
        ball.AddComponent<Rigidbody2D>();
        ball.AddComponent<DodgeballBehavior>();
        EngineHost.Run(4);
        Assert.Contains("Enemy GOT PUNCHED", log.ToString());
        Assert.DoesNotContain("Player GOT PUNCHED", log.ToString());
        // Killing the enemy leaves only the player, and two frames later the ball must be
        // destroyed, which its bool conversion reports as false.
        enemy.GetComponent<MechPhysics>().Die();
        Frames(2);
        Assert.False(ball);
    }

    // Hazards

    [Fact]
    public void CactusSpikesOnceForMechsTouchingTogetherAndStopsTimeOnlyForThePlayer()
    {
        // The cactus gets a frame before the mechs exist; the two mechs then start 0.6 apart
        // inside it, moving toward each other at speed 3.
        new GameObject("TimeManager").AddComponent<TimeManager>();
        Trigger("Cactus", 0, 0, 1, 1).AddComponent<SpriteRenderer>();
        GameObject.Find("Cactus").AddComponent<CactusBehaviorScript>();
        Frames(1);
        GameObject a = Mech("A", 0.3f, 0);
        GameObject b = Mech("B", -0.3f, 0);
        a.GetComponent<Rigidbody2D>().velocity = new Vector2(-3, 0);
        b.GetComponent<Rigidbody2D>().velocity = new Vector2(3, 0);
        Frames(1);
        // Exactly one of the two mechs may exceed speed 5, and the time scale must stay 1 because
        // neither is the player.
        Assert.Equal(1, new[] { a, b }.Count(m => m.GetComponent<Rigidbody2D>().velocity.magnitude > 5));
        Assert.Equal(1, Time.timeScale);
    }

    [Fact]
    public void KillzoneSparesATutorialPlayerKillsThePlayerWithTheDeathScreenAndRunsWinnerForATutorialEnemy()
    {
        Trigger("Killzone", 0, 0, 2, 2).AddComponent<KillzoneBehaviorScript>();
        GameObject screen = new GameObject("DeathScreen", typeof(RectTransform), typeof(Image));
        // The death screen gets four text children, and the one at index 3 must be active after
        // the player dies.
        for (int i = 0; i < 4; i++) new GameObject("Part", typeof(Text)).transform.SetParent(screen.transform);
        screen.AddComponent<DeathScreenBehaviorScript>();
        TestDialogueUI ui = (TestDialogueUI)RingDuel.Dialogue(GameDialogue()).dialogueUI;
        GameObject player = Mech("Player", 0, 0);
        player.AddComponent<PlayerMechController>();
        player.GetComponent<MechPhysics>().playerTutorial = true;
        // A tutorial player that stands in the zone for two frames must survive.
        Frames(2);
        Assert.True(player);

        player.GetComponent<MechPhysics>().playerTutorial = false;
        // Moving the player out for a frame and back in gives the zone a fresh entry, now with the
        // tutorial flag cleared.
        player.transform.position = new Vector3(5, 0, 0);
        Frames(1);
        player.transform.position = new Vector3(0, 0, 0);
        Frames(1);
        Assert.False(player);
        Assert.True(screen.transform.GetChild(3).gameObject.activeSelf);

        GameObject enemy = Mech("Enemy", 0, 0);
        enemy.GetComponent<MechPhysics>().enemyTutorial = true;
        // The tutorial enemy must be destroyed within sixty frames, and the dialogue must then
        // show the winner line from the game's script file.
        Frames(60);
        Assert.False(enemy);
        Assert.Equal("Winner! You knocked it out of the arena.", ui.lineText.text);
    }

    // Dialogue

    [Fact]
    public void DialogueRunnerRefusesAMissingNodeAndASecondStartJumpsAndPassesUnknownCommandsOn()
    {
        // Node A runs a shake command for a nonexistent name, shows a line, then jumps to B, so
        // its last line must never appear.
        DialogueRunner runner = RingDuel.Dialogue("title: A\n---\n<<shake Nobody 3>>\nn Hi\n[[B]]\nn Never\n===\ntitle: B\n---\nn There\n===");
        TestDialogueUI ui = (TestDialogueUI)runner.dialogueUI;
        Frames(1);
        // An unknown start node must log an error and must not log the start message.
        runner.StartDialogue("Missing");
        Assert.Contains("Error: No node named Missing", log.ToString());
        Assert.DoesNotContain("Dialogue starting!", log.ToString());

        runner.StartDialogue("A");
        Frames(20);
        Assert.Contains("Command: shake Nobody 3", log.ToString());
        // Starting B while A is running only logs a warning; after Return, the text shown must be
        // B's line.
        runner.StartDialogue("B");
        Assert.Contains("Warning: A dialogue is running already", log.ToString());
        Press(KeyCode.Return);
        Frames(20);
        Assert.Equal("There", ui.lineText.text);
    }

    [Fact]
    public void AutochorShowsTheSpeakersSpriteAndOWithZTogglesTheTextSpeed()
    {
        DialogueRunner runner = RingDuel.Dialogue("title: A\n---\n<<autochor DialogueUI 1>>\nl Hi\n===");
        TestDialogueUI ui = (TestDialogueUI)runner.dialogueUI;
        // Three images are marked as characters, in the order Brad, Lianna, Sam.
        Image[] sprites = new[] { "Brad", "Lianna", "Sam" }.Select(n => new GameObject(n, typeof(Image), typeof(SpriteSwitcher)).GetComponent<Image>()).ToArray();
        foreach (Image sprite in sprites) sprite.GetComponent<SpriteSwitcher>().isCharacter = true;
        Frames(1);
        runner.StartDialogue("A");
        Frames(10);
        // For the line spoken by l, the middle sprite must be at full red and the other two at
        // 0.5; after Return, all three must be fully transparent.
        Assert.Equal(new[] { 0.5f, 1, 0.5f }, sprites.Select(s => s.color.r));
        Press(KeyCode.Return);
        Assert.All(sprites, s => Assert.Equal(0, s.color.a));

        // Holding Z and O together sets the speed to 0, and holding O alone afterwards leaves it
        // at 0; holding Z first and then adding O brings it back to 0.01.
        EngineHost.Hold(KeyCode.Z, KeyCode.O);
        Frames(1);
        Assert.Equal(0, ui.textSpeed);
        EngineHost.Hold();
        Frames(1);
        EngineHost.Hold(KeyCode.O);
        Frames(1);
        Assert.Equal(0, ui.textSpeed);
        EngineHost.Hold(KeyCode.Z);
        Frames(1);
        EngineHost.Hold(KeyCode.Z, KeyCode.O);
        Frames(1);
        Assert.Equal(0.01f, ui.textSpeed);
    }

    [Fact]
    public void ChoreographerReadsNameEmotionAndAnOptionalDirection()
    {
        DialogueSpriteChoreographer choreographer = new GameObject("Choreographer").AddComponent<DialogueSpriteChoreographer>();
        choreographer.ShowCharacter("brad happy right");
        choreographer.ShowCharacter("lianna sad");
        // Each call must log, in order, its input, the name, a direction message only when a third
        // word is given, and the emotion.
        Assert.Equal(new[] { "brad happy right", "brad", "hell to the right", "happy", "lianna sad", "lianna", "sad" },
            log.ToString().Split('\n', System.StringSplitOptions.RemoveEmptyEntries));
    }

    // Menu

    [Fact]
    public void WithoutASaveContinueIsOffAndLoadGameStaysWhileReloadAndLoadSceneChangeScenes()
    {
        // A fresh temporary directory as the data path holds no save, so Continue starts disabled
        // and LoadGame logs an error.
        Application.persistentDataPath = Directory.CreateTempSubdirectory().FullName;
        new GameObject("SceneChanger").AddComponent<SceneChanger>();
        DummySCM menu = new GameObject("Menu").AddComponent<DummySCM>();
        Button button = new GameObject("Continue", typeof(Button), typeof(ContinueButtonBehaviorScript)).GetComponent<Button>();
        Frames(1);
        Assert.False(button.interactable);
        int scene = SceneManager.GetActiveScene().buildIndex;
        menu.LoadGame();
        Assert.Contains("Error: NO SAVE FOUND", log.ToString());
        menu.ReloadScene();
        Frames(1);
        Assert.Equal(scene, SceneManager.GetActiveScene().buildIndex);
        // ReloadScene keeps the build index but destroys the menu, so a new changer and menu are
        // built before LoadScene is tried.
        Assert.False(menu);

        new GameObject("SceneChanger").AddComponent<SceneChanger>();
        menu = new GameObject("Menu").AddComponent<DummySCM>();
        Frames(1);
        menu.LoadScene(scene + 2);
        Assert.Equal(scene + 2, SceneManager.GetActiveScene().buildIndex);
    }
}
