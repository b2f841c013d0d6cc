using UnityEngine;

public class DamageLaser : MonoBehaviour {
	// Use this for initialization
	public float _damager = 10f;
	void Start () {
		// Integer division: update_laser 1 gives 1/5 = 0, so damage stays 10 until level 5.
		_damager =_damager + _damager*UserInfo.update_laser/5;
	}
}
