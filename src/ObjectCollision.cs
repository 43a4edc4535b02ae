using UnityEngine;
using UnityEngine.UI;

public class ObjectCollision : MonoBehaviour
{
    /* This script is attached to the objects which are being displaced on collision,
     * basically this script object is checking which game object has collided with it, it'll hide 
     * that game object from the screen and fade in the current(attached) game object to the screen.
     */
    private void Start()
    {

    }

    private void Update()
    {

    }

    /* This func below is checking collision with the game objects.
     * There are some checks that are generic in nature, means applicable to each
     * part of the surgery.
     * Then there are some checks that only occur on some points, here we have a hierarchy
     * that I've followed to check those objects that has the same parent in their hierarchy;
     * for instance, in order to hide MASK while encountering with OXYGEN we need a checkpoint, because the hierarchal structures
     * of both are same.
     */
    void OnCollisionEnter2D(Collision2D col)
    {
        // Mask is tested before Skin and Bandage, so a name containing several of these takes the
        // Mask branch.
        if (col.gameObject.name.Contains("Mask"))
        {
            // The Mask's root object sits three parents up, one level deeper than the other tools.
            Destroy(col.transform.parent.parent.parent.gameObject);
        }
        else if (col.gameObject.name.Contains("Skin"))
        {
            // Skin is only deactivated, not destroyed, so its object stays in the scene.
            col.transform.parent.parent.gameObject.SetActive(false);
        }
        else if (!col.gameObject.name.Contains("Bandage"))
        {
            // Any other collider except Bandage has its root, two parents up, destroyed.
            Destroy(col.transform.parent.parent.gameObject);
        }


        GetComponent<Image>().enabled = true;

        // showing msgs that what is the next step after this stage of the surgery 
        if (transform.childCount > 0)
        {
            transform.GetChild(0).gameObject.SetActive(true);
        }

        // Here we are calling functions that are generic in nature
        if (!gameObject.name.Equals("BP") && !gameObject.name.Contains("Not") && !gameObject.name.Equals("Capsule") && !gameObject.name.Equals("angioplasty"))
        {
            // MoveToNext at 6s runs one second after HideObjects at 5s, so the pop animation plays
            // before the image is hidden and the next step appears.
            Invoke("MoveToNext", 6f);
            Invoke("HideObjects", 5f);
        }

        if (gameObject.name.Contains("RibsTray"))
        {
            // RibsTray advances the surgery controller instead of the checkup one.
            Invoke("DelayRibsTray", 1f);
        }
    }

    private void DelayRibsTray()
    {
        GetComponent<Animator>().SetTrigger("anim");
        MoveToNextInSurgery();
        // Destroying this component stops later collisions on it from advancing the step again,
        // and Unity also drops its pending MoveToNext and HideObjects invokes.
        Destroy(this);
    }

    // This func below is hiding objects with pop effect.
    public void HideObjects()
    {
        // The Animator is optional; enabling it starts the pop animation.
        if (GetComponent<Animator>() != null)
        {
            GetComponent<Animator>().enabled = true;
        }
    }

    /* This function below is hiding the current(attached) game object and showing the next game object
     * and interacting with the ObjectControllerScript, whether the game should be move to next stage or not.
     */
    public void MoveToNext()
    {
        GetComponent<Image>().enabled = false;
        if (transform.childCount > 0)
        {
            transform.GetChild(0).gameObject.SetActive(false);
        }

        // The counter is static, so it must be increased before SetObject reads it.
        ObjectControllerScript.objectHandler++;
        FindObjectOfType<ObjectControllerScript>().SetObject();
    }

    public void MoveToNextInSurgery()
    {
        GetComponent<Image>().enabled = false;
        if (transform.childCount > 0)
        {
            transform.GetChild(0).gameObject.SetActive(false);
        }

        ObjectControllerSurgeroy.objectHandler++;
        FindObjectOfType<ObjectControllerSurgeroy>().SetObject();
    }
}
