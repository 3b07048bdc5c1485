/*
 * Rolls credits. While enabled, it spawns one entry from credit_prefab every 1.5 s, waits 9 s
 * after the last entry and starts over. Disabling it removes the spawned entries and stops the
 * timer.
 */
using UnityEngine;
using UnityEngine.UI;

public class CreditsManager : MonoBehaviour
{
#pragma warning disable 0649

    // Serialized struct array
    [System.Serializable]
    public struct Credit
#pragma warning restore 0649  
    {
        public string name;
        [Multiline]
        public string job;
    }
    private void OnDisable()
    {
        RestartCredits();
        CancelInvoke();
    }
    private void OnEnable()
    {
        InvokeRepeating("SpawnCredit", 0f, 1.5f);
    }
    public Credit[] credits;
    public GameObject credit_prefab;
    private int currentCredit = -1;
    public void RestartCredits()
    {
        // Starts at 2, so the first two children are kept. Destroy takes effect at frame end, so
        // the child indices do not shift during the loop.
        for (int i = 2; i < transform.childCount; i++)
        {
            Destroy(transform.GetChild(i).gameObject);
        }
        currentCredit = -1;
    }
    void SpawnCredit()
    {
        currentCredit++;
        // With 3 credits, calls at 0, 1.5 and 3 s spawn entries, and the call at 4.5 s restarts.
        // The next spawn comes 9 s later, at 13.5 s.
        if (currentCredit >= credits.Length)
        {
            CancelInvoke();
            currentCredit = -1;
            InvokeRepeating("SpawnCredit", 9f, 1.5f);
            return;
        }
        GameObject newCredit = Instantiate(credit_prefab);
        newCredit.GetComponent<RectTransform>().SetParent(transform, false);
        newCredit.GetComponent<Text>().text = credits[currentCredit].name;
        newCredit.transform.GetChild(0).GetComponent<Text>().text = credits[currentCredit].job;
    }
    // Update is called once per frame
    void Update()
    {
    }
}
