/*
 * Steps through a sequence of examination props one at a time. Start resets the shared step
 * counter to 1, hides the props and schedules SetObject after 15 seconds. Each later step comes
 * from ObjectCollision.MoveToNext, which increments objectHandler and calls SetObject again.
 * SetObject only activates the prop for the current step, and leaves hiding earlier props to
 * ObjectCollision.
 */
using UnityEngine;
using UnityEngine.UI;

public class ObjectControllerScript : MonoBehaviour
{
    public GameObject oxygen;
    public GameObject thermometer;
    public GameObject stethoscpe;
    public GameObject BP;
    public GameObject BpMsg;
    public GameObject capsule;
    public GameObject BPMsg2;
    public GameObject angioplasty;
    public GameObject DoneMsg;
    public GameObject advicePanel;
    /// <summary>
    /// Static so ObjectCollision can advance it without a reference; Start resets it to 1 because a
    /// static keeps its value across scene reloads.
    /// </summary>
    public static int objectHandler;

    private void Start()
    {
        // We are deactivating each object, you can see in the hierarchy.
        objectHandler = 1;
        // DoneMsg and advicePanel are left as the scene set them; advicePanel is hidden only when
        // step 1 runs.
        oxygen.SetActive(false);
        thermometer.SetActive(false);
        stethoscpe.SetActive(false);
        BP.SetActive(false);
        BpMsg.SetActive(false);
        capsule.SetActive(false);
        BPMsg2.SetActive(false);
        angioplasty.SetActive(false);
        Invoke("SetObject", 15f);

        AdsManager.LoadAdmobInterstitial();
        AdsManager.CancelAdmobInterstitial();

    }

    private void Update()
    {
        
    }

    /* Here we are activating each object(prefab) while having check of where are we right now
     * for instance if we are at thermometer hashing, then it will activate thermometer.
     */
    public void SetObject()
    {
        // Values outside 1 to 9 match no branch and leave the scene as it is.
        if (objectHandler == 1)
        {
            oxygen.SetActive(true);
            advicePanel.SetActive(false);
        }
        else if (objectHandler == 2)
        {
            thermometer.SetActive(true);
        }
        else if (objectHandler == 3)
        {
            stethoscpe.SetActive(true);
        }
        else if (objectHandler == 4)
        {
            BP.SetActive(true);
        }
        else if (objectHandler == 5)
        {
            BpMsg.SetActive(true);
            capsule.SetActive(false);
        }
        else if (objectHandler == 6)
        {
            capsule.SetActive(true);
        }
        else if(objectHandler == 7)
        {
            BPMsg2.SetActive(true);
        }
        else if(objectHandler == 8)
        {
            angioplasty.SetActive(true);
        }
        else if(objectHandler == 9)
        {
            DoneMsg.SetActive(true);
        }

    }

    private void hideAdvicePanel()
    {
        
    }
}
