// The host's part for one scene, the ring duel: it builds the scene's objects as Unity would load
// them, then plays it, holding the player's keys and pressing Return now and then. The fight,
// the score, the dialogue and the reset are the game's own.
using System;
using System.IO;
using UnityEngine;
using UnityEngine.UI;
using Yarn.Unity;
using Yarn.Unity.Example;

public class RingDuel
{
    public GameObject player;
    public GameObject opponent;
    public TestDialogueUI dialogueUI;

    public static RingDuel Build()
    {
        RingDuel ring = new RingDuel();
        GameObject parent = new GameObject("Ring");
        ring.player = Mech("Player", parent, new Vector3(-1.5f, 0, 0));
        ring.player.AddComponent<PlayerMechController>();
        ring.opponent = Mech("Opponent", parent, new Vector3(1.5f, 0, 0));
        ring.opponent.AddComponent<ChooseNemesis>().target = ring.player.GetComponent<MechPhysics>();
        ring.opponent.AddComponent<BloodsportFightAI>().target = ring.player;

        // The ring's edge: four triggers around a floor 10 wide and 6 high.
        GameObject edge = new GameObject("RingEdge");
        Edge(edge, new Vector2(0, 4), new Vector2(12, 2));
        Edge(edge, new Vector2(0, -4), new Vector2(12, 2));
        Edge(edge, new Vector2(-6, 0), new Vector2(2, 10));
        Edge(edge, new Vector2(6, 0), new Vector2(2, 10));
        BloodsportRingBehaviorScript ringScript = edge.AddComponent<BloodsportRingBehaviorScript>();
        ringScript.player = ring.player;
        ringScript.enemy = ring.opponent;

        GameObject camera = new GameObject("Camera");
        camera.AddComponent<Camera>();
        camera.AddComponent<CameraLook>();
        new GameObject("TimeManager").AddComponent<TimeManager>();

        ring.dialogueUI = (TestDialogueUI)Dialogue(File.ReadAllText(Path.Combine(AppContext.BaseDirectory, "Dialogue.yarn"))).dialogueUI;
        return ring;
    }

    // A DialogueRunner for the source, shown by a TestDialogueUI named DialogueUI.
    public static DialogueRunner Dialogue(string source)
    {
        TestDialogueUI dialogueUI = new GameObject("DialogueUI").AddComponent<TestDialogueUI>();
        dialogueUI.lineText = new GameObject("LineText").AddComponent<Text>();
        dialogueUI.nameText = new GameObject("NameText").AddComponent<Text>();
        DialogueRunner runner = new GameObject("DialogueRunner").AddComponent<DialogueRunner>();
        runner.sourceText = source;
        runner.dialogueUI = dialogueUI;
        return runner;
    }

    // A mech as the scene holds it: a body, a collider, and a child FightEffectsManager with its
    // damage effects (stun, dent, smoking, death) and its dirt and death effect prefabs.
    public static GameObject Mech(string name, GameObject parent, Vector3 position)
    {
        GameObject mech = new GameObject(name);
        mech.transform.SetParent(parent.transform);
        mech.transform.position = position;
        mech.AddComponent<Rigidbody2D>();
        mech.AddComponent<BoxCollider2D>();
        mech.AddComponent<MechPhysics>();

        GameObject effects = new GameObject("Effects");
        effects.transform.SetParent(mech.transform, false);
        FightEffectsManager manager = effects.AddComponent<FightEffectsManager>();
        foreach (string effect in new[] { "Stun", "Dent", "Smoking", "Death" })
        {
            GameObject shown = new GameObject(effect);
            shown.transform.SetParent(effects.transform, false);
            shown.SetActive(false);
        }
        manager.dirtEffect = new GameObject("Dirt", typeof(ParticleSystem), typeof(DirtEffect));
        EngineHost.MakePrefab(manager.dirtEffect);
        manager.deathEffect = new GameObject("DeathEffect", typeof(DeathEffectBehaviorScript));
        EngineHost.MakePrefab(manager.deathEffect);
        return mech;
    }

    private static void Edge(GameObject edge, Vector2 offset, Vector2 size)
    {
        BoxCollider2D side = edge.AddComponent<BoxCollider2D>();
        side.isTrigger = true;
        side.offset = offset;
        side.size = size;
    }

    public static void Main(string[] args)
    {
        float seconds = args.Length > 0 ? float.Parse(args[0]) : 30;
        RingDuel ring = Build();
        string score = "0-0";
        for (int frame = 0; frame * EngineHost.frameTime < seconds; frame++)
        {
            // Once a second, read what the dialogue shows and press Return to go on.
            bool pressReturn = frame % 50 == 49;
            if (pressReturn && ring.dialogueUI.lineText.gameObject.activeSelf)
            {
                string shown = ring.dialogueUI.lineText.text;
                Console.WriteLine("[dialogue] " + (ring.dialogueUI.nameText.text.Trim() + " " + shown).Trim());
                if (shown.Contains("-")) score = shown;
            }
            Vector3 toOpponent = ring.opponent.transform.position - ring.player.transform.position;
            EngineHost.Hold(toOpponent.x > 0 ? KeyCode.D : KeyCode.A, toOpponent.y > 0.3f ? KeyCode.W : toOpponent.y < -0.3f ? KeyCode.S : KeyCode.None, KeyCode.J, pressReturn ? KeyCode.Return : KeyCode.None);
            EngineHost.RunFrame();
        }
        Console.WriteLine("Final score, Brad-Lianna: " + score);
    }
}
