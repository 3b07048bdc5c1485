/*
 * Referees a ring. When a mech enters the trigger during a live round, the other fighter scores.
 * The score is shown by starting a Yarn dialogue node named after it. For 3 s Update then eases
 * both fighters back to the positions recorded at Start.
 */
using UnityEngine;
#pragma warning disable 618

public class BloodsportRingBehaviorScript : MonoBehaviour
{
    private bool isFighting = true;
    private int bradScore;
    private int liannaScore;
    public GameObject player;
    public GameObject enemy;
    private Vector3 playerBasePos;
    private Vector3 enemyBasePos;
    private float speed = 0.05f;
    // Start is called before the first frame update
    void Start()
    {
        playerBasePos = player.transform.position;
        enemyBasePos = enemy.transform.position;
    }
    private void OnTriggerEnter2D(Collider2D col)
    {
        if (isFighting)
        {
            if (col.gameObject.GetComponent<MechPhysics>())
            {
                // A character 0 mech entering the trigger scores for Lianna. Any other character
                // scores for Brad.
                if (col.gameObject.GetComponent<MechPhysics>().GetCharacter() == 0) liannaScore++;
                else bradScore++;
                // Show scoreboard
                string scoreString = bradScore.ToString() + "-" + liannaScore.ToString();
                // The score string, such as "2-1" for Brad 2 and Lianna 1, is the node name, so
                // the Yarn project needs a node for each score that can be reached.
                Yarn.Unity.DialogueRunner dialogueRunner = FindObjectOfType(typeof(Yarn.Unity.DialogueRunner)) as Yarn.Unity.DialogueRunner;
                dialogueRunner.StartDialogue(scoreString);
                // Reset fighters
                StopFighting();
                // With isFighting false, further trigger entries score nothing until StartFighting
                // runs.
                Invoke("StartFighting", 3);
            }
        }
    }
    private void StopFighting()
    {
        isFighting = false;
    }
    private void StartFighting()
    {
        isFighting = true;
    }
    // Update is called once per frame
    void Update()
    {
        if (!isFighting)
        {
            // Each frame closes 5% of the remaining distance, so the reset speed depends on frame
            // rate.
            player.transform.position = Vector3.Lerp(player.transform.position, playerBasePos, speed);
            enemy.transform.position = Vector3.Lerp(enemy.transform.position, enemyBasePos, speed);
        }
    }
}
