// Stand-in for the Facebook sharing service (FaceManager): it prints and counts each share.
using UnityEngine;

public class FaceManager : MonoBehaviour
{
    public int shares;

    /// <summary>The one in the scene, else null.</summary>
    public static FaceManager getInstance() { return FindObjectOfType<FaceManager>(); }

    public void Share(bool isCoint)
    {
        shares++;
        Debug.Log("Facebook share" + (isCoint ? " for coins" : ""));
    }
}
