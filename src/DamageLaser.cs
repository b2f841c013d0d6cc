using UnityEngine;

public class DamageLaser : MonoBehaviour {
	// Use this for initialization
	public float _damager = 10f;
	void Start () {
		// Float math: update_laser 1 gives 10 + 10/5 = 12.
		_damager =_damager + _damager*UserInfo.update_laser/5;
	}
}
