/*
 * Drives one pooled line enemy: it moves at a level-scaled speed, shoots on level-scaled delays,
 * and loses health to player bullets and lasers. Start fetches its steering, shooter and animator
 * components, while OnEnable restores health and gun timing each time the pool reactivates it.
 * Both damage handlers read the shared ManagerGame._state and UserInfo.level. When health falls
 * below zero they spawn an explosion, may drop an item through LevelManager.SearchItem, add 10 to
 * UserInfo.score and deactivate the object so the pool can reuse it.
 */
using UnityEngine;
using UnitySteer2D.Behaviors;

public class Enemy_Line : BaseEnemy {

	public enum TYPE_ENEMY{
		TOP_1,
		TOP_2,
		TOP_3,
	}
	/// <summary>
	/// Set per prefab; Start enables the shot controller only when this is true, and otherwise also
	/// stops any shot routine already running.
	/// </summary>
	public bool isShoot;
	public TYPE_ENEMY _type;
	AutonomousVehicle2D _autoVehicle2D;
	UbhShotCtrl _ubhShotCtrl;
	Animator _Animator;
	public UbhRandomShot _ubhRandomShot;
	public UbhRandomShot[] _ubhRandomShip;
	public UbhLinearShot[] _ubhLinearCar;
	int[] ValueRandomItem = {3,4,7,8,9};
	float _Speed = 3.0f ;
	float max_speed = 6;
	float max_level = 30;
	float Blood = 100;

	
	public int index= 1;

	void Start () {
		// The level manager is looked up only for item carriers, so _levelManager stays null when
		// _TypeItem is IDLE and must not be used on that path.
		if(_TypeItem != ITEM.IDLE){
			_levelManager = GameObject.FindObjectOfType<LevelManager>();
		}
		
		// Speed is 6 * level / 30, so level 15 moves at 3 and level 30 at 6; the value is not
		// clamped, so level 45 gives 9.
		_Speed = speedWithLevel();
		_autoVehicle2D = GetComponent<AutonomousVehicle2D>();
		_autoVehicle2D.setSpeed(_Speed);

		_ubhShotCtrl = GetComponent<UbhShotCtrl>();
		if( _ubhShotCtrl != null )
		{
			_ubhShotCtrl.enabled = isShoot;
			if( !isShoot )
			{
				_ubhShotCtrl.StopShotRoutine();
			}
		}

		_Animator = GetComponent<Animator>();

		// On first activation Unity calls OnEnable before Start, so the gun delays are set twice
		// and the linear shooters' delays are rolled again here.
		UpdateGunWithLevel();
	}

	private void OnEnable() {
		// Every enable resets health to 100 plus 80 * level / 35, so a pooled enemy comes back
		// whole: at level 35 it has 180.
		Blood = 100 + (int)(80 * (UserInfo.level/35f));
		
		UpdateGunWithLevel();
	}

	float speedWithLevel()
	{
		return max_speed* (UserInfo.level/max_level);
	}
	
	bool checkItem(){
		for (int i = 0; i < ValueRandomItem.Length; i++)
		{
			if(ValueRandomItem[i] == index)
				return true;
		}
		return false;
	}

	void OnTriggerEnter2D(Collider2D other) {

		// Hits count only while the game is PLAYING; during the countdown, pause or end screens
		// this handler does nothing, including the bullet release below.
		if(ManagerGame._state == ManagerGame.STATE.PLAYING)
        {
			// An enemy tagged DieWaves ignores all damage.
			if (gameObject.tag == "DieWaves")
				return;

			if (other.tag == "BulletPlayer")
			{
				// Status 1 switches the animator to its hit state; TriggerExit sets it back to 0.
				_Animator.SetInteger("Status", 1);
				BulletPlayer bullet = other.gameObject.GetComponent<BulletPlayer>();
				if (bullet != null)
				{
					// Death needs health strictly below zero, so an enemy left at exactly 0
					// survives until the next hit.
					Blood -= bullet.getDamage();
					if (Blood < 0)
					{
						// The explosion comes from the shared ObjectPool and is placed at the
						// bullet, not at the enemy.
						GameObject _pool = SingletonBehaviour<ObjectPool>.Instance.GetObjectForType("EffectBullet", true);
						_pool.transform.position = other.transform.position;

						if (_TypeItem != ITEM.IDLE)
						{
							// COINT uses item 0, LARES 1, LIFES 2, BULLET 3, MANGET 4, PLAN 5,
							// ROCKET 6 and SHIELD 7, so _fraItem needs at least eight entries.
							switch (_TypeItem)
							{
								case ITEM.COINT:
									GameObject coins = Instantiate(_levelManager.SearchItem(0));
									coins.transform.position = other.transform.position;
									break;
								case ITEM.LIFES:
									// Random.Range on ints excludes 100, so the roll is 1 to 99
									// and a value under 20 drops a life in 19 of 99 cases; the
									// laser roll is the same, and the bullet and rocket rolls pass
									// in 59 and 29 of 99.
									int percentLife = Random.Range(1, 100);
									if (percentLife < 20)
									{
										GameObject life = Instantiate(_levelManager.SearchItem(2));
										life.transform.position = other.transform.position;
									}
									break;
								case ITEM.BULLET:
									int percentBullet = Random.Range(1, 100);
									if (percentBullet < 60)
									{
										GameObject Gift = Instantiate(_levelManager.SearchItem(3));
										Gift.transform.position = other.transform.position;
									}
									break;
								case ITEM.LARES:
									int percentLaser = Random.Range(1, 100);
									if (percentLaser < 20)
									{
										GameObject laser = Instantiate(_levelManager.SearchItem(1));
										laser.transform.position = other.transform.position;
									}
									break;
								case ITEM.MANGET:
									GameObject magnets = Instantiate(_levelManager.SearchItem(4));
									magnets.transform.position = other.transform.position;
									break;
								case ITEM.ROCKET:
									int percentRocket = Random.Range(1, 100);
									if (percentRocket < 30)
									{
										GameObject rockets = Instantiate(_levelManager.SearchItem(6));
										rockets.transform.position = other.transform.position;
									}
									break;
								case ITEM.PLAN:
									GameObject plane = Instantiate(_levelManager.SearchItem(5));
									plane.transform.position = other.transform.position;
									break;
								case ITEM.SHIELD:
									GameObject shield = Instantiate(_levelManager.SearchItem(7));
									shield.transform.position = other.transform.position;
									break;
							}
						}
						UserInfo.score += 10;
						// Deactivating instead of destroying leaves the object for the pool; the
						// next OnEnable refills its health.
						gameObject.SetActive(false);
					}
				}
				// The bullet is released even when it carries no BulletPlayer component, so each
				// player bullet is consumed on first contact.
				UbhSingletonMonoBehavior<UbhObjectPool>.Instance.ReleaseGameObject(other.gameObject, false);
			}
		}
	}
	/// <summary>
	/// Returns the animator to Status 0, clearing the hit state the damage handlers set.
	/// </summary>
	public void TriggerExit()
    {
		_Animator.SetInteger("Status", 0);

	}
	/// <summary>
	/// Lasers damage on every physics step of contact, so damage is _damager per step rather than
	/// once per touch.
	/// </summary>
	void OnTriggerStay2D(Collider2D other) {

		if(ManagerGame._state == ManagerGame.STATE.PLAYING)
        {
			if (gameObject.tag == "DieWaves")
				return;

			if (other.tag == "Laser")
			{
				_Animator.SetInteger("Status", 1);
				DamageLaser damageLaser = other.gameObject.GetComponent<DamageLaser>();
				if (damageLaser != null)
				{
					Blood -= damageLaser._damager;
					if (Blood < 0)
					{
						GameObject _pool = SingletonBehaviour<ObjectPool>.Instance.GetObjectForType("EffectBullet", true);
						_pool.transform.position = other.transform.position;
						// Unlike the bullet path, a laser kill always drops the carried item, with
						// no random roll.
						if (_TypeItem != ITEM.IDLE)
						{
							switch (_TypeItem)
							{
								case ITEM.COINT:
									GameObject coins = Instantiate(_levelManager.SearchItem(0));
									coins.transform.position = other.transform.position;
									break;
								case ITEM.LIFES:
									GameObject life = Instantiate(_levelManager.SearchItem(2));
									life.transform.position = other.transform.position;
									break;
								case ITEM.BULLET:
									GameObject Gift = Instantiate(_levelManager.SearchItem(3));
									Gift.transform.position = other.transform.position;
									break;
								case ITEM.LARES:
									GameObject laser = Instantiate(_levelManager.SearchItem(1));
									laser.transform.position = other.transform.position;
									break;
								case ITEM.MANGET:
									GameObject magnets = Instantiate(_levelManager.SearchItem(4));
									magnets.transform.position = other.transform.position;
									break;
								case ITEM.ROCKET:
									GameObject rockets = Instantiate(_levelManager.SearchItem(6));
									rockets.transform.position = other.transform.position;
									break;
								case ITEM.PLAN:
									GameObject plane = Instantiate(_levelManager.SearchItem(5));
									plane.transform.position = other.transform.position;
									break;
								case ITEM.SHIELD:
									GameObject shield = Instantiate(_levelManager.SearchItem(7));
									shield.transform.position = other.transform.position;
									break;
							}
						}
						UserInfo.score += 10;
						gameObject.SetActive(false);
					}
				}
			}
		}
	}
	/// <summary>
	/// Shot delays shrink by 0.1 second per level: at level 10 random shots wait 3 to 7 seconds,
	/// and the minimum reaches 0 at level 40.
	/// </summary>
	void UpdateGunWithLevel()
	{
		if (_ubhRandomShot != null)
		{
			float delayMin = 4 - UserInfo.level * 0.1f;
			float delayMax = 8 - UserInfo.level * 0.1f;

			_ubhRandomShot._RandomDelayMin = delayMin;
			_ubhRandomShot._RandomDelayMax = delayMax;
		}
		if(_ubhRandomShip != null)
		{
			for (int j = 0; j < _ubhRandomShip.Length; j++)
			{
				if (_ubhRandomShip[j] != null)
				{
					float delayMin = 4 - UserInfo.level * 0.1f;
			        float delayMax = 8 - UserInfo.level * 0.1f;

			        _ubhRandomShip[j]._RandomDelayMin = delayMin;
			        _ubhRandomShip[j]._RandomDelayMax = delayMax;
				}
			}
		}
		if(_ubhLinearCar != null)
		{
			for (int j = 0; j < _ubhLinearCar.Length; j++)
			{
				if (_ubhLinearCar[j] != null)
				{
					float delayMin = 4 - UserInfo.level * 0.1f;
			        float delayMax = 8 - UserInfo.level * 0.1f;

			        // Linear shooters get a single delay picked from the same float range, both
			        // ends included, each time this runs.
			        _ubhLinearCar[j]._BetweenDelay = Random.Range(delayMin, delayMax);
				}
			}
		}
	}
}
