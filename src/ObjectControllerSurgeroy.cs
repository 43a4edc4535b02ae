/*
 * Drives the chest surgery sequence by showing one prop or message per step, keyed by the static
 * objectHandler. Start resets it to 1, hides every assigned object and calls SetObject after one
 * second, so step 1 shows the syringe. Later steps come from collisions. RibsFixScript and
 * ObjectCollision.MoveToNextInSurgery, reached through DelayRibsTray, each increment the counter
 * and then call SetObject on the instance returned by FindObjectOfType. If more than one
 * controller exists, only the first one Unity finds reacts.
 */
using UnityEngine;
using UnityEngine.UI;

public class ObjectControllerSurgeroy : MonoBehaviour
{
    /// <summary>
    /// Static so the collision scripts can advance it without a reference; in the shown code every
    /// increment is followed by a SetObject call, so SetObject reads the step just reached.
    /// </summary>
    public static int objectHandler;
    /* Below variables are just storing the object of different
     * game objects that we wanted our game to follow, as per your AR chest surgery
     * demo game.
     */
    public GameObject syringe;
    public GameObject marker;
    public GameObject blade;
    public GameObject cloth;
    public GameObject seperator;
    public GameObject skin;
    public GameObject skin2;
    public GameObject boneCracker;
    public GameObject ribs;
    public GameObject ribsTray;
    public GameObject lungs;
    public GameObject lungs2;
    public GameObject zoomPanel;
    public GameObject lungsBack;
    public GameObject lungsBack2;
    public GameObject ribsBandage;
    public GameObject skinBack;
    public GameObject skinBack2;
    public GameObject needlePack;
    public GameObject tape;
    public GameObject CompleteMSg;
    public GameObject arrowForBtn;

    private void Start()
    {
        // Hiding all gameobjects
        objectHandler = 1;
        syringe.SetActive(false);
        marker.SetActive(false);
        blade.SetActive(false);
        cloth.SetActive(false);
        seperator.SetActive(false);
        skin.SetActive(false);
        skin2.SetActive(false);
        boneCracker.SetActive(false);
        ribs.SetActive(false);
        ribsTray.SetActive(false);
        lungs.SetActive(false);
        lungs2.SetActive(false);
        zoomPanel.SetActive(false);
        lungsBack.SetActive(false);
        lungsBack2.SetActive(false);
        ribsBandage.SetActive(false);
        skinBack.SetActive(false);
        skinBack2.SetActive(false);
        needlePack.SetActive(false);
        tape.SetActive(false);
        CompleteMSg.SetActive(false);
        arrowForBtn.SetActive(false);

        // Delayed by one second, so the syringe appears after the scene starts rather than in the
        // same frame as the hiding above.
        Invoke("SetObject", 1f);

        AdsManager.LoadAdmobInterstitial();
        AdsManager.CancelAdmobInterstitial();
    }

    private void Update()
    {

    }

    /* Here we are activating game objects while switchng from one to another
     * according to the surgery checklist
     */
    public void SetObject()
    {
        // Each branch only activates objects; nothing here deactivates the previous step, so
        // earlier props stay visible unless their own scripts hide or destroy them.
        if (objectHandler == 1)
        {
            syringe.SetActive(true);
        }
        else if (objectHandler == 2)
        {
            marker.SetActive(true);
        }
        else if (objectHandler == 3)
        {
            blade.SetActive(true);
        }
        else if (objectHandler == 4)
        {
            cloth.SetActive(true);
        }
        else if (objectHandler == 5)
        {
            seperator.SetActive(true);
        }
        else if (objectHandler == 6)
        {
            skin.SetActive(true);
        }
        else if (objectHandler == 7)
        {
            skin2.SetActive(true);
        }
        else if (objectHandler == 8)
        {
            boneCracker.SetActive(true);
        }
        else if (objectHandler == 9)
        {
            // Step 9 shows ribs and ribsTray together; a collision on an object whose name
            // contains RibsTray waits one second in ObjectCollision before advancing the count to
            // 10.
            ribs.SetActive(true);
            ribsTray.SetActive(true);
        }
        else if (objectHandler == 10)
        {
            lungs.SetActive(true);
        }
        else if (objectHandler == 11)
        {
            lungs2.SetActive(true);
        }
        else if (objectHandler == 12)
        {
            zoomPanel.SetActive(true);
        }
        else if (objectHandler == 13)
        {
            // The zoom panel shown at step 12 is hidden again here before the back view of the
            // lungs appears.
            zoomPanel.SetActive(false);
            lungsBack.SetActive(true);
        }
        else if (objectHandler == 14)
        {
            lungsBack2.SetActive(true);
        }
        else if (objectHandler == 16)
        {
            ribsBandage.SetActive(true);
        }
        else if (objectHandler == 17)
        {
            skinBack.SetActive(true);
        }
        else if (objectHandler == 18)
        {
            skinBack2.SetActive(true);
        }
        else if (objectHandler == 19)
        {
            arrowForBtn.SetActive(true);
        }
        else if (objectHandler == 20)
        {
            needlePack.SetActive(true);
        }
        else if (objectHandler == 21)
        {
            tape.SetActive(true);
        }
        else if (objectHandler == 22)
        {
            // Step 22 is the last handled value; any higher count matches no branch and leaves the
            // scene unchanged.
            CompleteMSg.SetActive(true);
        }

    }
}
