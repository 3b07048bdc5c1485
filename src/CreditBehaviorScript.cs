using UnityEngine;

public class CreditBehaviorScript : MonoBehaviour
{
    private float xPos = -300;
    private float yPos = -150;
    private float speed = 0.1f;
    // Start is called before the first frame update
    void Start()
    {
        InvokeRepeating("MoveUp", 1.5f, 1.5f);
        Destroy(gameObject, 20);
    }
    private void MoveUp()
    {
        // The target rises 130 units every 1.5 s; the card is destroyed after 20 s, about 13
        // steps.
        yPos += 130;
    }
    // Update is called once per frame
    void Update()
    {
        GetComponent<RectTransform>().anchoredPosition = Vector2.Lerp(GetComponent<RectTransform>().anchoredPosition, new Vector2(xPos, yPos), speed);
    }
}
