using UnityEngine;

public class BulletPlayer : MonoBehaviour
{
    public float _damage = 10f;

    /// <summary>
    /// Raised by the bullet upgrade as DamageLaser is by the laser upgrade: update_bullet 1 gives 12.
    /// </summary>
    public float getDamage()
    {
        return _damage + _damage * UserInfo.update_bullet / 5;
    }
}
