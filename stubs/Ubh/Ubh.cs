// Stand-in for the Uni Bullet Hell library (Ubh*): a plain replacement with the members the game
// calls. Shot controllers only keep whether their routine runs; they fire no bullets.
using UnityEngine;

public class UbhMonoBehaviour : MonoBehaviour { }

public class UbhSingletonMonoBehavior<T> : UbhMonoBehaviour where T : MonoBehaviour
{
    static T instance;

    /// <summary>The one in the scene, or a new one.</summary>
    public static T Instance
    {
        get
        {
            if (instance == null)
                instance = FindObjectOfType<T>() ?? new GameObject(typeof(T).Name).AddComponent<T>();
            return instance;
        }
    }
}

public class UbhObjectPool : UbhSingletonMonoBehavior<UbhObjectPool>
{
    /// <summary>Deactivates the object for reuse, or destroys it.</summary>
    public void ReleaseGameObject(GameObject go, bool destroy = false)
    {
        if (destroy)
            Destroy(go);
        else
            go.SetActive(false);
    }
}

public class UbhShotCtrl : UbhMonoBehaviour
{
    public bool shooting { get; private set; }

    public void StartShotRoutine() { shooting = true; }
    public void StopShotRoutine() { shooting = false; }
}

public class UbhNwayShot : UbhMonoBehaviour
{
    public int _WayNum = 1;
}

public class UbhRandomShot : UbhMonoBehaviour
{
    public float _RandomDelayMin;
    public float _RandomDelayMax;
}

public class UbhLinearShot : UbhMonoBehaviour
{
    public float _BetweenDelay;
}

public class UbhCircleShot : UbhMonoBehaviour { }

public class UbhUtil
{
    public enum AXIS
    {
        X_AND_Y,
        X_AND_Z,
    }
}
