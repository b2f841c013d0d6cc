/*
 * Moves this object and _ForgetBackground down by _Speed units per second in LateUpdate, and logs
 * the name of each collider entering this trigger. When that collider is tagged Player,
 * _Background and _ForgetBackground are both lifted by 19.5 units.
 */
using UnityEngine;

public class Background : MonoBehaviour
{
	#region Fields

	[SerializeField]
	GameObject _Background = null;
	[SerializeField]
	GameObject _ForgetBackground = null;

	[SerializeField] float _Speed = 0.0f;

	Vector3 vecRun = Vector3.zero;
	#endregion

	#region Methods

	void Start()
	{
	}

	//////////////////////////////////////////

	void LateUpdate()
	{
        if (this._Background != null)
        {
            // Scaling by frame time makes _Speed a rate per second: _Speed 2 at 60 frames per
            // second moves about 0.033 units a frame.
            vecRun.Set(0, _Speed * Time.deltaTime, 0);
            gameObject.transform.position -= vecRun;
            _ForgetBackground.transform.position -=vecRun;
        }
		
	}
    void OnTriggerEnter2D(Collider2D other)
    {
        print("other: "+other.gameObject.name);
        if( other.tag == "Player")
        {
            // Both backgrounds move up by 19.5.
            _Background.transform.position = new Vector3(_Background.transform.position.x ,_Background.transform.position.y+19.5f,_Background.transform.position.z);
            _ForgetBackground.transform.position = new Vector3(_Background.transform.position.x ,_ForgetBackground.transform.position.y+19.5f,_Background.transform.position.z);
        }
    }
	#endregion Methods
}
