/*
 * Scores rounds of the final fight. When a mech enters this trigger while a round is live, it
 * starts the next Yarn dialogue node for a boss or player win. It then pauses scoring for three
 * seconds, and meanwhile FixedUpdate eases both fighters back toward their starting spots. Start
 * records those spots, so player and enemy must be assigned before it runs.
 */
using UnityEngine;
using Yarn.Unity;

public class FinalBossKillzoneScript : MonoBehaviour
{
    private int playerScore;
    private int bossScore;

    public GameObject player;
    public GameObject enemy;
    private Vector3 playerBasePos;
    private Vector3 enemyBasePos;
    private ExampleVariableStorage vars;

    private bool isFighting = true;
    private float speed = 0.05f;

    // Start is called before the first frame update
    void Start()
    {
        playerBasePos = player.transform.position;
        enemyBasePos = enemy.transform.position;
        vars = FindObjectOfType(typeof(ExampleVariableStorage)) as ExampleVariableStorage;
    }

    private void OnTriggerEnter2D(Collider2D col)
    {
        // isFighting stays false for 3 s after a hit, so a mech passing through the zone again
        // during that time is not counted a second time.
        if (isFighting && col.gameObject.GetComponent<MechPhysics>())
        {
            string toSay = string.Empty;
            DialogueRunner d = FindObjectOfType(typeof(DialogueRunner)) as DialogueRunner;

            if (col.gameObject.GetComponent<PlayerMechController>())
            {
                col.gameObject.GetComponent<MechPhysics>().Die();

                bossScore++;

                // The boss's first five wins play boss1 to boss5, and the sixth plays BadEnd.
                if (bossScore < 6)
                {
                    toSay = "boss" + bossScore.ToString();
                    d.StartDialogue(toSay);
                }
                else
                {
                    toSay = "BadEnd";
                    d.StartDialogue("BadEnd");
                }
            }
            else
            {
                TimeManager tm = FindObjectOfType(typeof(TimeManager)) as TimeManager;
                tm.HitStop(0.95f, 2);
                Debug.Log("HITSTOP CALLED");

                playerScore++;

                // The player needs only five wins: player1 to player4, then GoodEnd on the fifth.
                if (playerScore < 5)
                {
                    toSay = "player" + playerScore.ToString() ;
                    d.StartDialogue(toSay);
                }
                else
                {
                    toSay = "GoodEnd";
                    d.StartDialogue("GoodEnd");
                }
            }

            StopFighting();
            // StartFighting runs after 3 s, so the scores and dialogue above happen once per
            // round.
            Invoke("StartFighting", 3f);

            Debug.Log(toSay);
        }
    }

    void StopFighting()
    {
        isFighting = false;
    }

    void StartFighting()
    {
        isFighting = true;
    }

    private void FixedUpdate()
    {
        if (!isFighting)
        {
            if (player)
            {
                // A lerp factor of 0.05 per physics step closes 5% of the remaining gap each step,
                // so a fighter eases toward its base position rather than jumping there.
                player.transform.position = Vector3.Lerp(player.transform.position, playerBasePos, speed);
            }
            enemy.transform.position = Vector3.Lerp(enemy.transform.position, enemyBasePos, speed);


        }
    }
}
