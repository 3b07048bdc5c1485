using UnityEngine;

public class FightEffectsManager : MonoBehaviour
{
    public GameObject dirtEffect;
    public GameObject deathEffect;

    // Start is called before the first frame update
    void Start()
    {
        
    }

    // damageNum:
    // 0 = stun
    // 1 = dent
    // 2 = smoking
    // 3 = death
    public void ShowDamageEffect(int damageNum)
    {
        // Child order must match the damageNum list above; an index past the child count throws.
        transform.GetChild(damageNum).gameObject.SetActive(true);
        // The hide turns off every child, so an effect shown shortly before another one is also
        // cut off 0.3 s after the later call.
        Invoke("HideDamageEffects", 0.3f);
    }

    // Will make dirt
    public void MakeDirtTrail(Vector3 position, Vector2 direction)
    {
        for (int i = 0; i < 4; i++)
        {
            GameObject dirt = Instantiate(dirtEffect);
            // Four puffs at 0, 1/3, 2/3 and all of direction. For example, direction (3, 0) gives
            // x offsets 0, 1, 2 and 3.
            dirt.transform.position = position + new Vector3(direction.x/3f*i, direction.y/3f*i, 0);
        }
    }

    public void MakeDeathEffect(Vector3 position)
    {
        GameObject death = Instantiate(deathEffect);
        death.transform.position = position;
    }

    // Hides any damage effects that are present
    private void HideDamageEffects()
    {
        for (int i = 0; i < transform.childCount; i++)
        {
            transform.GetChild(i).gameObject.SetActive(false);
        }
    }

    // Update is called once per frame
    void Update()
    {
        
    }
}
