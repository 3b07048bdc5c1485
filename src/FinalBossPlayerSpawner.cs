/*
 * The Yarn command spawnplayer creates a new player mech near the first player's recorded position
 * and points the boss and the kill zone at it.
 */
using UnityEngine;
using Yarn.Unity;

public class FinalBossPlayerSpawner : MonoBehaviour
{
    public GameObject alphaPlayer;
    public GameObject player;
    private Vector3 playerSpawnPoint;

    public FinalBossBehaviorScript boss;
    public FinalBossKillzoneScript killzone;

    // Start is called before the first frame update
    void Start()
    {
        playerSpawnPoint = alphaPlayer.transform.position;
    }

    [YarnCommand("spawnplayer")]
    public void SpawnPlayer(string playerNumber)
    {
        GameObject playerClone = Instantiate(player);
        // A jitter of up to 0.1 on each axis makes each spawn position differ slightly.
        playerClone.transform.position = playerSpawnPoint + new Vector3(Random.Range(-0.1f, 0.1f), Random.Range(-0.1f, 0.1f), 0f) ;
        playerClone.name = "Player";
        boss.target = playerClone;
        killzone.player = playerClone;
        int playerNumInt;
        // A non-numeric argument leaves playerNumInt at 0, so SetCharacter then receives 0.
        int.TryParse(playerNumber, out playerNumInt);
        Debug.Log(playerNumInt);
        playerClone.GetComponent<MechPhysics>().SetCharacter(playerNumInt);
        // The new mech starts locked; TestDialogueUI.DialogueComplete unlocks every MechPhysics
        // when a dialogue ends.
        playerClone.GetComponent<MechPhysics>().Lock();
    }

    // Update is called once per frame
    void Update()
    {
        
    }
}
