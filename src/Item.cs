using UnityEngine;

/// <summary>
/// A power-up that the player or a helper ship picks up on contact.
/// </summary>
public class Item : MonoBehaviour
{
    public enum ITEM_TYPE
    {
        COINT,
        LIFES,
        SHIELD,
        MANGET,
        LASER,
        LINE,
        PLAN,
        ROCKET
    }
    public ITEM_TYPE _Type;
}
