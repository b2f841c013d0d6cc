/*
 * Holds the drop item kind for an enemy and a LevelManager reference that subclasses fill in.
 */
using UnityEngine;

public class BaseEnemy : MonoBehaviour {
    public enum ITEM
    {
        IDLE,
        COINT,
        LIFES,
        BULLET,
        MANGET,
        LARES,
        ROCKET,
        PLAN,
        SHIELD
    }
    public ITEM _TypeItem = ITEM.IDLE;
    protected LevelManager _levelManager;
}
