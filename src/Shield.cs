/*
 * Destroys the object of each collider tagged BulletEnemy that enters this trigger.
 */
using UnityEngine;

public class Shield : MonoBehaviour {
    void OnTriggerEnter2D(Collider2D other)
    {
        if (other.tag == "BulletEnemy")
        {
            Destroy(other.gameObject);
        }
    }
}
