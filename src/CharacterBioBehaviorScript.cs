/*
 * Moves a bio card's RectTransform 10% of the way toward its destination each frame. MoveCenter,
 * MoveUp or MoveRight choose that destination; the center pose uses leftDest with downDest. Until
 * one of these is called, the destination is (0,0).
 */
using UnityEngine;

public class CharacterBioBehaviorScript : MonoBehaviour
{
    private float xDest;
    private float yDest;
    public float upDest = 1500;
    public float rightDest = 300;
    public float downDest = 300;
    public float leftDest = -300;
    private float speed = 0.1f;
    // Start is called before the first frame update
    void Start()
    {

    }
    public void MoveCenter()
    {
        xDest = leftDest;
        yDest = downDest;
    }
    public void MoveUp()
    {
        xDest = leftDest;
        yDest = upDest;
    }
    public void MoveRight()
    {
        xDest = rightDest;
        yDest = downDest;
    }
    // Update is called once per frame
    void Update()
    {
        GetComponent<RectTransform>().anchoredPosition = Vector2.Lerp(GetComponent<RectTransform>().anchoredPosition, new Vector2(xDest, yDest), speed);
    }
}
