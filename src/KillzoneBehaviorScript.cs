/*
 * Kills any mech that enters this trigger, except a player flagged playerTutorial. A player death
 * shows the death screen when one exists. An enemy flagged enemyTutorial also starts the Winner
 * dialogue node.
 */
using UnityEngine;
using Yarn.Unity;

public class KillzoneBehaviorScript : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {

    }

    private void OnTriggerEnter2D(Collider2D col)
    {
        if (col.gameObject.GetComponent<MechPhysics>())
        {
            if (col.gameObject.GetComponent<PlayerMechController>())
            {
                // A tutorial player is ignored entirely: it neither dies nor triggers the death
                // screen.
                if (col.gameObject.GetComponent<MechPhysics>().playerTutorial)
                    return;

                col.gameObject.GetComponent<MechPhysics>().Die();

                DeathScreenBehaviorScript deathScreen = FindObjectOfType<DeathScreenBehaviorScript>();

                Debug.Log(deathScreen);

                if (deathScreen)
                {
                    deathScreen.ShowDeathScreen();
                }
            }
            else
            {
                // Die runs before the tutorial check, so the Winner dialogue starts after the
                // enemy is already dead.
                col.gameObject.GetComponent<MechPhysics>().Die();
                if (col.gameObject.GetComponent<MechPhysics>().enemyTutorial)
                {
                    DialogueRunner d = FindObjectOfType(typeof(DialogueRunner)) as DialogueRunner;
                    d.StartDialogue("Winner");
                }
            }
        }
    }

    // Update is called once per frame
    void Update()
    {

    }
}
