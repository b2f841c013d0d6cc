/*
 * On every enable, stops and then restarts the assigned shot controller's routine.
 */
using UnityEngine;

public class ShootManager : MonoBehaviour {
	public UbhShotCtrl _ubhShotCtrl;
	// Use this for initialization
	void Start () {
	
	}

	void OnEnable() {
		if (_ubhShotCtrl != null) {
			_ubhShotCtrl.StopShotRoutine();
			_ubhShotCtrl.StartShotRoutine();
		}
	}
}
