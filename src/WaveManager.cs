/*
 * Resets a pooled wave of child enemies each time it is enabled and lets LevelManager wipe the
 * wave or reset its bosses' health.
 */
using UnityEngine;

public class WaveManager : MonoBehaviour {

	public GameObject[] Child;
	public BossMulti _BossMulti;
	public Boss_Mini _BossMini;

	private Vector3[] _vecStart;

	private AudioSource _AudioSource;
	
	/// <summary>
	/// Awake runs once, before the first OnEnable, so these are the children's world positions as
	/// placed in the prefab.
	/// </summary>
	private void Awake() {
		_vecStart = new Vector3[Child.Length];
		for(int i =0; i < Child.Length; i++){
			_vecStart[i] =  Child[i].transform.position;
		}
	}

	/// <summary>
	/// Each reuse from the pool moves the wave back to the origin and restores every child,
	/// including ones killed last time.
	/// </summary>
	void OnEnable () {
		transform.position = new Vector3(0, 0, 0);

		for(int i =0; i < Child.Length; i++){
			Child[i].transform.position = _vecStart[i];
		}

		for(int i =0; i < Child.Length; i++){
			Child[i].SetActive(true);
		}
		_AudioSource = GetComponent<AudioSource>();
		if(_AudioSource != null){
			_AudioSource.Play();
		}
	}

	public void DangerEnemy()
	{
		for(int i =0; i < Child.Length; i++){
			if(Child[i].activeInHierarchy == true)
			{

				GameObject _pool = SingletonBehaviour<ObjectPool>.Instance.GetObjectForType("EffectBullet", true);
				_pool.transform.position = Child[i].transform.position;

				Child[i].SetActive(false);
			}
		}
		SingletonBehaviour<ObjectPool>.Instance.PoolObject(gameObject);
	}
	public void DangerBoss()
    {
		if (_BossMulti != null)
		{
			// Integer Range excludes its max and 10 * level / 2 uses integer division: at level 4
			// this picks 120 to 189, and the mini boss below gets 60 to 99.
			_BossMulti.setBlood(Random.Range(100 + 10 * UserInfo.level / 2, 150 + 10 * UserInfo.level));
		}
		if (_BossMini != null)
		{
			_BossMini.setBlood(Random.Range(50 + 5 * UserInfo.level / 2, 80 + 5 * UserInfo.level));
		}
    }
}
