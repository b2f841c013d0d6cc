/*
 * Carries only a damage value, 10 by default.
 */
using UnityEngine;

public class BulletEnemy : MonoBehaviour
{
    public float _damage = 10f;
}
