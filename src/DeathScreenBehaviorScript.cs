/*
 * Death overlay. At Start it is transparent and set 1000 units larger than its parent on every
 * side, and it shows a random caption. ShowDeathScreen sets targets so Update eases it to 60%
 * black that exactly fills the parent. Child 0 is the caption and child 3 the exit button. The
 * button is hidden at Start, then shown and destroyed one second later.
 */
using UnityEngine;
using UnityEngine.UI;

public class DeathScreenBehaviorScript : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {
        cusses = new string[] { "YOU DIED!\nSHIT!", "YOU DIED!\nFUCK!", "YOU DIED!\nMOTHERFUCKER!", "YOU DIED!\nDAMMIT!", "YOU DIED!\nHELL ASS!", "YOU DIED!\nSHIT!!!", "YOU DIED!\nFUCK!!!" };
        transform.GetChild(0).gameObject.GetComponent<Text>().text = cusses[Random.Range(0, cusses.Length)];
        transform.GetChild(3).gameObject.SetActive(false); // The exit button
    }

    private float targetOpacity = 0;
    string[] cusses;
    public void ShowDeathScreen()
    {
        targetOpacity = 0.6f;
        targetHeight = 0;
        transform.GetChild(3).gameObject.SetActive(true);
        Destroy(transform.GetChild(3).gameObject, 1);
    }
    float targetHeight = -1000;
    float colorSpeed = 0.1f;
    float moveSpeed = 0.05f;
    // Update is called once per frame
    void Update()
    {
        GetComponent<Image>().color = Color.Lerp(GetComponent<Image>().color, new Color(0, 0, 0, targetOpacity), colorSpeed);
        // offsetMax is (-h,-h) and offsetMin is (h,h). At h = -1000 the rect overhangs each edge
        // by 1000; at h = 0 it fits the parent.
        GetComponent<RectTransform>().offsetMax = Vector2.Lerp(GetComponent<RectTransform>().offsetMax, new Vector2(-targetHeight, -targetHeight), moveSpeed);
        GetComponent<RectTransform>().offsetMin = Vector2.Lerp(GetComponent<RectTransform>().offsetMin, new Vector2(targetHeight, targetHeight), moveSpeed);
    }
}
