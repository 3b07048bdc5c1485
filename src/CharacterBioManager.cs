/*
 * Cycles character bio cards. Each change spawns a new card from bioPrefab off to one side, fills
 * it from bios[currentBio] and slides it to the center. The previous card slides away and is
 * destroyed after 1.3 s. NextCharacter brings the new card in from the right and sends the old one
 * up. PrevCharacter brings it down from the top and sends the old one right. Card motion comes
 * from the card's CharacterBioBehaviorScript.
 */
using UnityEngine;
using UnityEngine.UI;

public class CharacterBioManager : MonoBehaviour
{
    /// <summary>
    /// Bounds the wrap-around separately from bios, so it must not exceed bios.Length or SetBio
    /// indexes past the array.
    /// </summary>
    public int biosLength;

    // Serialized struct array
    [System.Serializable]
    public struct Bio
#pragma warning restore 0649  
    {
        public float widthRatio;
        public Sprite sprite;
        public string name;
        [Multiline]
        public string bio;
    }
    public Bio[] bios;
    public GameObject bioPrefab;
    GameObject newBio;
    GameObject oldBio;
    private int currentBio = 0;
    void Start()
    {
        newBio = Instantiate(bioPrefab);
        newBio.GetComponent<RectTransform>().SetParent(transform, false);
        // Spawned at right/down, the card slides horizontally to the center pose at left/down.
        newBio.GetComponent<RectTransform>().anchoredPosition = new Vector2(newBio.GetComponent<CharacterBioBehaviorScript>().rightDest, newBio.GetComponent<CharacterBioBehaviorScript>().downDest);

        // Find out which thing we need to set
        // Set thing
        // Have it do a lil animation
        SetBio(newBio);
        newBio.GetComponent<CharacterBioBehaviorScript>().MoveCenter();
    }
    public void NextCharacter()
    {
        // Find out which thing we need to set
        currentBio += 1;
        // Wraps forward: with biosLength 3, index 2 goes to 0.
        if (currentBio >= biosLength)
        {
            currentBio = 0;
        }
        // Set thing
        // If main still isnt playing
        if (newBio)
        {
            // Only the latest card is tracked. When cards switch faster than 1.3 s, older outgoing
            // cards keep moving and are destroyed on their own timers.
            oldBio = newBio;
        }
        newBio = Instantiate(bioPrefab);
        newBio.GetComponent<RectTransform>().SetParent(transform, false);
        newBio.GetComponent<RectTransform>().anchoredPosition = new Vector2(newBio.GetComponent<CharacterBioBehaviorScript>().rightDest, newBio.GetComponent<CharacterBioBehaviorScript>().downDest);
        SetBio(newBio);
        newBio.GetComponent<CharacterBioBehaviorScript>().MoveCenter();

        if (oldBio)
        {
            oldBio.GetComponent<CharacterBioBehaviorScript>().MoveUp();
            Destroy(oldBio, 1.3f);
        }
    }
    public void PrevCharacter()
    {
        // Find out which thing we need to set
        currentBio -= 1;
        if (currentBio < 0)
        {
            // Wraps back: index 0 goes to biosLength - 1.
            currentBio = biosLength - 1;
        }
        // Set thing
        // If main still isnt playing
        if (newBio)
        {
            oldBio = newBio;
        }
        newBio = Instantiate(bioPrefab);
        newBio.GetComponent<RectTransform>().SetParent(transform, false);
        // Spawned at left/up, the card drops vertically to the center pose.
        newBio.GetComponent<RectTransform>().anchoredPosition = new Vector2(newBio.GetComponent<CharacterBioBehaviorScript>().leftDest, newBio.GetComponent<CharacterBioBehaviorScript>().upDest);
        SetBio(newBio);
        newBio.GetComponent<CharacterBioBehaviorScript>().MoveCenter();

        if (oldBio)
        {
            oldBio.GetComponent<CharacterBioBehaviorScript>().MoveRight();
            // Destroy is delayed so the card can slide off before it is removed.
            Destroy(oldBio, 1.3f);
        }
    }
    void SetBio(GameObject newBio)
    {
        newBio.GetComponent<Image>().sprite = bios[currentBio].sprite;
        // The prefab must hold the name Text on child 0 and the bio Text on child 1.
        newBio.transform.GetChild(0).GetComponent<Text>().text = bios[currentBio].name;
        newBio.transform.GetChild(1).GetComponent<Text>().text = bios[currentBio].bio;
        // Stretches the card by widthRatio and undoes it on every child, so the contents keep
        // their proportions. A ratio of 2 gives the children an x scale of 0.5.
        newBio.GetComponent<RectTransform>().localScale = new Vector2(bios[currentBio].widthRatio, 1);
        for (int i = 0; i < newBio.transform.childCount; i++)
        {
            newBio.transform.GetChild(i).localScale = new Vector2(1/ bios[currentBio].widthRatio, 1);
        }
    }
    void Update()
    {
        
    }
}
