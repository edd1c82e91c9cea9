/*
 * Recycles objects that enter this trigger instead of destroying them. It moves each one 40 to 80
 * units further along z from this object's position, with a random sideways x offset. Which tags
 * get moved depends on the static TreeLoad.prefabno: dogs in modes 3 and 5, trees in 2 and 5, and
 * male zombies in 4 and 5. Trees are placed at a fixed height of 5.47; the others go to y 0.
 */
using UnityEngine;

public class Destroy_OnCollision : MonoBehaviour
{
    public Transform player;
    /// <summary>
    /// Alternates tree placement in mode 5. A value of 1 sends the next tree right of this object
    /// (x +2 to +35), and 2 sends it left, flipping after each move.
    /// </summary>
    private int no = 1;
    private bool nostatus=true;
    

    // Use this for initialization
    void Start()
    {
        no = 1;
        nostatus = true;
    }
    void OnTriggerEnter(Collider col)
    {
        if (col.transform.tag == "Dog")
        {
            if (TreeLoad.prefabno == 3)
            {
                col.transform.position = new Vector3(transform.position.x + Random.Range(-30f, 30f), 0, transform.position.z + Random.Range(40f, 80f));
            }

            if (TreeLoad.prefabno == 5)
            {
                col.transform.position = new Vector3(transform.position.x + Random.Range(-30f, 30f), 0, transform.position.z + Random.Range(40f, 80f));
            }
        }

        if (col.transform.tag == "Tree")
        {nostatus = true;
            if (TreeLoad.prefabno == 2)
            {
                col.transform.position = new Vector3(transform.position.x + Random.Range(-25f,25f), 5.47f, transform.position.z + Random.Range(40f, 80f));
            }

            if (TreeLoad.prefabno == 5)
            {if(nostatus==true)
                {
                    if (no == 1)
                    {
                        col.transform.position = new Vector3(transform.position.x + Random.Range(2f, 35f), 5.47f, transform.position.z + Random.Range(40f, 80f));
                        no = 2;
                        nostatus = false;
                    }
                    else
                    {
                        col.transform.position = new Vector3(transform.position.x + Random.Range(0f,-30f), 5.47f, transform.position.z + Random.Range(35f, 80f));
                        no = 1;
                        nostatus = false;
                    }
                }
            }
        }

        if (col.transform.tag == "maleZombie")
        {
            if (TreeLoad.prefabno == 4)
            {
                // The x offset runs from -25 to +35, which places zombies slightly more often to
                // the right.
                col.transform.position = new Vector3(transform.position.x + Random.Range(-25f, 35f), 0, transform.position.z + Random.Range(40f, 80f));
            }

            if (TreeLoad.prefabno == 5)
            {
                col.transform.position = new Vector3(transform.position.x + Random.Range(-25f, 35f), 0, transform.position.z + Random.Range(40f, 80f));
            }
        }
    }
}
