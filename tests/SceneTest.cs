using System.IO;
using UnityEngine;
using Xunit;

// The stand-in's state is static, so tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Each test builds its few objects in a fresh stand-in scene and runs frames; what the game logs
// is kept in log.
public abstract class SceneTest
{
    protected readonly StringWriter log = new StringWriter();

    protected SceneTest()
    {
        EngineHost.Reset();
        Random.InitState(7);
        System.Console.SetOut(log);
    }

    protected static void Frames(int count)
    {
        for (int i = 0; i < count; i++) EngineHost.RunFrame();
    }

    protected static void Press(KeyCode key)
    {
        EngineHost.Hold(key);
        EngineHost.RunFrame();
        EngineHost.Hold();
    }

    protected static GameObject Mech(string name, float x, float y)
    {
        return RingDuel.Mech(name, new GameObject(name + "Spot"), new Vector3(x, y, 0));
    }

    protected static GameObject Trigger(string name, float x, float y, float width, float height)
    {
        GameObject zone = new GameObject(name);
        zone.transform.position = new Vector3(x, y, 0);
        BoxCollider2D box = zone.AddComponent<BoxCollider2D>();
        box.isTrigger = true;
        box.size = new Vector2(width, height);
        return zone;
    }

    protected static string GameDialogue()
    {
        return File.ReadAllText(Path.Combine(System.AppContext.BaseDirectory, "Dialogue.yarn"));
    }
}
