using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Each colliding chest part needs an Animator and at least one child.
/// </summary>
public class RibsFixScript : MonoBehaviour
{
    private void Start()
    {
        
    }

    private void Update()
    {
        
    }

    /* This script is been attached to the mushed_ribcage game object,
     * which is just a collision checker for each part of the chest which is linked with this
     * game object, while collision hapes it triggers the animation that is like popping up from
     * the collision point.
     */
    private void OnCollisionEnter2D(Collision2D coll)
    {
        GetComponent<Image>().enabled = true;
        coll.transform.GetComponent<Animator>().SetTrigger("anim");
        Destroy(coll.transform.GetChild(0).gameObject);

        // Every collision advances the surgery by one step.
        ObjectControllerSurgeroy.objectHandler++;
        FindObjectOfType<ObjectControllerSurgeroy>().SetObject();
    }
}
