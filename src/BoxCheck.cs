/*
 * Any player or enemy bullet that enters this trigger is handed back to the bullet pool instead of
 * travelling on.
 */
using UnityEngine;

public class BoxCheck : MonoBehaviour
{
    void OnTriggerEnter2D(Collider2D other) {
        
        if(other.tag == "BulletPlayer" || other.tag == "BulletEnemy")
        {
              UbhSingletonMonoBehavior<UbhObjectPool>.Instance.ReleaseGameObject(other.gameObject, false);
        }

        if(other.tag == "Enemy")
        {

        }
    }
}
