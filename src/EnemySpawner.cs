using UnityEngine;

public class EnemySpawner : MonoBehaviour
{
    public GameObject enemy;
    public GameObject target;

    // Start is called before the first frame update
    void Start()
    {
        // First spawn after 12 s, then one every 12 s for as long as the spawner exists.
        InvokeRepeating("SpawnEnemy", 12f, 12f);
    }

    private void SpawnEnemy()
    {
        GameObject enemyClone = Instantiate(enemy);
        // The enemy closes in from its parent's spot, so it stands under the spawner.
        enemyClone.transform.SetParent(transform);
        // Position is in world coordinates within -4..4 on both axes, whatever the spawner's own
        // position.
        enemyClone.transform.position = new Vector3(Random.Range(-4f, 4f), Random.Range(-4f, 4f), 0f);
        enemyClone.GetComponent<BasicEnemyBehaviorScript>().target = target;
        enemyClone.GetComponent<SpriteRenderer>().color = Color.Lerp(Color.black, Color.white, Random.Range(0f,1f));
        // The int range gives 0 or 1, an even split between Bash and Crush.
        if (Random.Range(0,2) == 0)
        {
            enemyClone.GetComponent<MechPhysics>().punch = MechPhysics.PunchType.Bash;
        }
        else
        {
            enemyClone.GetComponent<MechPhysics>().punch = MechPhysics.PunchType.Crush;
        }
    }

    // Update is called once per frame
    void Update()
    {
        
    }
}
