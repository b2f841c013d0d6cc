/*
 * After startChildPlayer, flies a wingman animation object from y -10 toward the player at 5 units
 * per second, then keeps it locked to the player's position. resetChildPlayer parks it at (0, -10,
 * 0) and stops it.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class ChildPlayer : MonoBehaviour {
	public GameObject _Player;
	private  float _Speed = 5;
	private  bool isShow;
	private  	bool isEnd;
	public GameObject[] _Effect;

	void Update () {
		if (isShow) {
			if(!isEnd)
			{
					transform.position = Vector3.MoveTowards(transform.position, _Player.transform.position,Time.deltaTime*_Speed);
					// Within 0.3 units it snaps into place and sets isEnd, so hideEffects starts
					// only once and every _Effect object turns off two seconds later.
					if(Vector3.Distance(transform.position,_Player.transform.position) <=0.3f)
					{
						transform.position = _Player.transform.position;
						isEnd = true;
						StartCoroutine(hideEffects(2f));
					}
			}else{
						transform.position = _Player.transform.position;
			}
			
		}
	}

	public void resetChildPlayer(Vector3 v)
	{
		isShow = false;
		isEnd = false;

		transform.position = new Vector3 (0, -10, 0);
	}

	public void startChildPlayer(Vector3 v)
	{
		isShow = true;
		isEnd = false;
		transform.position = new Vector3 (v.x, -10, v.z);
	}

    IEnumerator hideEffects(float timer)
    {
        yield return new WaitForSeconds(timer);
       for(int i = 0;i<_Effect.Length;i++)
		{
			_Effect[i].SetActive(false);
		}
    }
}
