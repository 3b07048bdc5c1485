/*
 * One arena section in a chain. StartSection points the camera at this section and activates its
 * child mechs. Update waits until no child has MechPhysics left, then shows any NextArrow child
 * aimed at next.startPoint. StartNextSection starts the following section, or on the last one asks
 * a SceneChanger to load nextScene.
 */
using UnityEngine;
using Yarn.Unity.Example;

public class CombatSegment : MonoBehaviour
{
    private bool done = false;
    public CombatSegment next;
    public Vector3 startPoint;
    Vector3 cameraAnchor;
    public bool startingSegment = false;
    public int nextScene;
    // Start is called before the first frame update
    void Start()
    {
        // A z of -10 keeps the camera anchor in front of the 2D scene.
        cameraAnchor = new Vector3(transform.position.x, transform.position.y, -10);
        if (startingSegment) StartSection();
    }
    public void StartNextSection()
    {
        if (next) next.StartSection();
        else
        {
            // Break out of arena
            SceneChanger sceneChanger = FindObjectOfType(typeof(SceneChanger)) as SceneChanger;
            if (sceneChanger)
            {
                sceneChanger.ChangeScene(nextScene);
            }
            else
            {
                Debug.LogError("SCENE CHANGER NOT FOUND");
            }
        }
    }
    public void StartSection()
    {
        // Set the camera traveal
        Camera.main.GetComponent<CameraLook>().SetAnchor(cameraAnchor);
        // Enable all the enemies we need to fight
        for (int i = 0; i < transform.childCount; i++)
        {
            if (transform.GetChild(i).GetComponent<MechPhysics>())
            {
                // Only children with MechPhysics are activated; other children, such as the arrow,
                // are left as they are.
                transform.GetChild(i).gameObject.SetActive(true);
            }
        }
    }
    // Update is called once per frame
    void Update()
    {
        // Once done is true the check stops, so the arrow is set up only once.
        if (!done)
        {
            done = true;
            for (int i = 0; i < transform.childCount; i++)
            {
                // Inactive children still count, so the section finishes only when enemy objects
                // are destroyed or moved out from under it. A section with no enemy children
                // finishes on its first frame.
                if (transform.GetChild(i).GetComponent<MechPhysics>())
                {
                    done = false;
                }
            }
            if (done)
            {
                // Check for arrow thing
                for (int i = 0; i < transform.childCount; i++)
                {
                    if (transform.GetChild(i).GetComponent<NextArrow>())
                    {
                        transform.GetChild(i).gameObject.SetActive(true);
                        // On the last section the arrow is shown without a destination.
                        if (next) transform.GetChild(i).GetComponent<NextArrow>().SetDestination(next.startPoint);
                    }
                }
            }
        }
    }
}
