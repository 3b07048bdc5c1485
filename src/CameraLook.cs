using System.Globalization;
using UnityEngine;

public class CameraLook : MonoBehaviour
{
    // player either refers to the player character or the room anchor depending whether the player is in the arena
    private GameObject player;
    private Vector3 targetLocation;
    private Vector3 anchor;
    private float speed = 0.07f;
    // how far the room anchor is relative to the player:
    // 1 - the same as the player, 2 - the center between the player and the anchor, e.t.c.
    private float anchorWeight = 2.5f;
    // Start is called before the first frame update
    void Start()
    {
        // We need to set this up
        PlayerMechController pmc = FindObjectOfType(typeof(PlayerMechController)) as PlayerMechController;
        player = pmc.gameObject;
    }
    public void SetAnchor(Vector3 newAnchor)
    {
        anchor = newAnchor;
        Debug.Log(anchor);
    }
    // Yarn things
    [Yarn.Unity.YarnCommand("setfocus")]
    public void SetFocus(string focusName)
    {
        // If no object has that name, player becomes null and Update keeps the last target
        // location.
        GameObject newFocus = GameObject.Find(focusName);
        player = newFocus;
    }
    [Yarn.Unity.YarnCommand("setweight")]
    public void SetWeight(string newWeight)
    {
        float parsedWeight;
        // Yarn passes command arguments as strings, written with a decimal point; a weight that
        // doesn't parse leaves the old one.
        if (float.TryParse(newWeight, NumberStyles.Float, CultureInfo.InvariantCulture, out parsedWeight))
            anchorWeight = parsedWeight;
    }
    // Update is called once per frame
    void Update()
    {
        if (player)
        targetLocation = (player.transform.position - anchor) / anchorWeight + anchor;
        
        // Closes 7% of the remaining gap each frame.
        transform.position = Vector3.Lerp(transform.position, targetLocation, speed);
    }
}
