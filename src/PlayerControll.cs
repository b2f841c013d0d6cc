/*
 * Runs the player ship: an entrance flight from below, pointer-driven movement clamped to the
 * camera view, health, lives and respawn, weapon pickups and a danger meter. State is shared
 * through the static ManagerGame._state, UserInfo counters and the static _danger. Start and
 * resetPlayer place the ship at _start with _Effect[0] on and schedule StartLineShot after 10
 * seconds. Update then flies the ship to _finish and switches to PLAYING. OnTriggerEnter2D handles
 * enemy bullets, items and enemy rams, and ChildPlan forwards its non-PLAN pickups to
 * setItemEatPlayer.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using ProgressBar;

public class PlayerControll : UbhMonoBehaviour
{
	public const string NAME_ENEMY_BULLET = "EnemyBullet";
	public const string NAME_ENEMY = "Enemy";
	private const string AXIS_HORIZONTAL = "Horizontal";
	private const string AXIS_VERTICAL = "Vertical";

	[SerializeField]UbhUtil.AXIS _UseAxis;

	[SerializeField]
	float _Speed = 1f;

    Vector2 _TempVector2 = Vector2.zero;

    private readonly Vector2 VIEW_PORT_LEFT_BOTTOM = new Vector2(0f, 0f);
    private readonly Vector2 VIEW_PORT_RIGHT_TOP = new Vector2(1f, 1f);

    #region
    /// <summary>
    /// Set when the button goes down and cleared when it comes up; TouchMove moves the ship only
    /// while it is true.
    /// </summary>
    bool _IsTouch = false;
	float _LastXpos = 0f;
	float _LastYpos = 0f;
	#endregion

	public GameObject _shotRootLine;
	public GameObject _shotRootRocket;
	public GameObject _childPlan1;
	public GameObject _childPlan2;
	public GameObject _shotLine;
	public GameObject _shootLarse;
	public GameObject _shotRocket1;
	public GameObject _shotRocket2;
	public GameObject _shotChild1;
	public GameObject _shotChild2;
    public GameObject _ChildPlanAnimation;
	public GameObject[] _Effect;
	public LevelManager _LevelManager;

    /// <summary>
    /// Way count of the line shot, kept between 1 and 3 by LINE pickups and reset to 1 whenever the
    /// line shot restarts.
    /// </summary>
    private int _numLine = 1;
    private int _numShotPlan = 1;
	private int _numRocket = 1;
    public Animator _Animator;
	private int _numLaser = 1;

	public float _BloodMax;
    public float _Blood = 50f;
	/// <summary>
	/// These are the spawn point at y -12 and the entrance end point at y -3, both keeping the x
	/// and z the ship had in Start.
	/// </summary>
	private Vector3 _start ;
    private Vector3 _finish;

	[SerializeField] private Button btn_Danger;
	[SerializeField] private AudioSource _AudioShoot;
     [SerializeField]
    private AudioClip[] _AudioManager;
	public GameObject _LevelManaObject;
	public GameObject _ChildPlayer;
	public GameObject ChildPlanPlayer;
	/// <summary>
	/// Hits add 1 to 2 and pickups add 2 to 5; Update shows btn_Danger at 100 or more. Because the
	/// field is static, Start does not reset it; resetPlayer zeroes it.
	/// </summary>
	public  static float _danger = 0;
	public ProgressBar.ProgressBarBehaviour _BooldProgress;
	public  Sprite[] _spriteUpdate;
	void Start ()
	{
		_AudioShoot = GetComponent<AudioSource>();
		// Integer math: update_lifes 1 gives 50 + 50/5 = 60 health.
		_Blood = 50 + 50 * UserInfo.update_lifes/5;
		_BloodMax = _Blood;
		_start = new Vector3(this.transform.position.x,-12,this.transform.position.z);
		_finish = new Vector3(this.transform.position.x,-3,this.transform.position.z);
		ManagerGame._state = ManagerGame.STATE.WAITING;
		this.transform.position = _start;
		// All effects are hidden, then _Effect[0] is shown; while it is active, bullets and enemy
		// rams cannot hurt the ship, so the entrance is protected.
		for(int i = 0;i<_Effect.Length;i++)
		{
			_Effect[i].SetActive(false);
		}
		_Effect[0].SetActive(true);
	    _shotRootRocket.SetActive(true);
		_childPlan1.SetActive(false);
		_childPlan2.SetActive(false);
        _shootLarse.SetActive(false);
		if (SoundManager.getInstance() != null && SoundManager.getInstance().isSound() == 0)
		{
			SoundManager.getInstance().PlaySound(6);
		}
		// Firing only starts after this 10 second delay.
		StartCoroutine(StartLineShot(10f));
		if(_BooldProgress != null)
		{
			_BooldProgress.Value = 100;
		}

		SpriteRenderer _renderPlayer = gameObject.GetComponent<SpriteRenderer>();
		if(_renderPlayer != null)
		{
			// Clamps update_plan to the last sprite index and writes the result back to UserInfo.
			// Example with four sprites: update_plan 6 becomes 3, giving scale 2 + 2*0.1 = 2.2;
			// update_plan 1 gives scale 2.0.
			if(UserInfo.update_plan >= _spriteUpdate.Length)
			{
				UserInfo.update_plan = _spriteUpdate.Length-1;
			}
			float f = 2f+(UserInfo.update_plan-1)*0.1f;
			transform.localScale  = new Vector3(f,f,f);
			_renderPlayer.sprite = _spriteUpdate[UserInfo.update_plan];
		}
	}

	#region Update
	void Update()
	{	if(ManagerGame._state != ManagerGame.STATE.PAUSE)
		{
				// While entering, input is ignored and the ship moves up to _finish.
				if(ManagerGame._state == ManagerGame.STATE.WAITING || ManagerGame._state == ManagerGame.STATE.RESET)
				{
					 transform.position = Vector3.MoveTowards(transform.position, _finish, Time.deltaTime*_Speed);
					if(Vector3.Distance(transform.position,_finish) <= 0.3f)
					{
						// Only the first entrance, from WAITING, starts the level; a RESET
						// entrance after a lost life resumes without calling startPlayGame again.
						if(ManagerGame._state != ManagerGame.STATE.RESET)
						{
							_LevelManager.startPlayGame();
						}
						ManagerGame._state = ManagerGame.STATE.PLAYING;
						StartCoroutine(TimerHideEffect(0, 5f));
					}
				}else if(ManagerGame._state == ManagerGame.STATE.PLAYING)
				{
					// Pointer presses over UI elements such as btn_Danger do not move the ship.
					if (!EventSystem.current.IsPointerOverGameObject() && Input.GetMouseButton(0))
					{
						TouchMove();
					}
			
						if(_danger >= 100)
						{
							btn_Danger.gameObject.SetActive(true);
						}else{
							btn_Danger.gameObject.SetActive(false);
						}
				}
		}

	}
	#endregion
	void OnTriggerEnter2D(Collider2D other)
    {
		if( other.tag == "BulletEnemy")
        {
            // While _Effect[0] is active the bullet does no damage, but it is still released to
            // the pool below.
            if (!_Effect[0].activeInHierarchy)
            {
				playSound(0);
                BulletEnemy _Bullet = other.gameObject.GetComponent<BulletEnemy>();
	            if (_Bullet != null)
	            {
					_Animator.SetInteger("Status", 1);
	        		// Example: with max health 60, a bullet with _damage 15 leaves 45 health, so
	        		// the bar shows 45/60*100 = 75.
	        		_Blood -= _Bullet._damage;
					_danger += UnityEngine.Random.Range(1f,2f);
					_BooldProgress.Value =(_Blood/_BloodMax)*100;
	            	if( _Blood <=0)
	            	{
	            		GameObject _EffectBullet = SingletonBehaviour<ObjectPool>.Instance.GetObjectForType("EffectBullet", true);
                		_EffectBullet.transform.position =  other.transform.position ;
		            		// resetPlayer takes one life; at lifes 0 the state becomes GAMEOVER
		            		// instead. Example: with 1 life the ship respawns with 0 left, and the
		            		// next death ends the game.
		            		if(UserInfo.lifes < 1)
						{
							ManagerGame._state = ManagerGame.STATE.GAMEOVER;

						}else{
							resetPlayer();
						
						}
	            	}
	            }
            }
			UbhSingletonMonoBehavior<UbhObjectPool>.Instance.ReleaseGameObject(other.gameObject,false);

            
        }else if (other.tag == "Item")
        {
            Item _Item = other.gameObject.GetComponent<Item>();
	        if (_Item != null)
	        {
				playSound(2);
               	setItemEatPlayer(_Item);
	        }
            Destroy(other.gameObject);
        }else if(other.tag == NAME_ENEMY &&!_shootLarse.activeInHierarchy && !_Effect[0].activeInHierarchy)
		{
			 GameObject _EffectPlayer = SingletonBehaviour<ObjectPool>.Instance.GetObjectForType("EffectBullet", true);
                _EffectPlayer.transform.position =  transform.position ;

				if(UserInfo.lifes < 1)
				{
					ManagerGame._state = ManagerGame.STATE.GAMEOVER;
				}else{
	            			
	            			resetPlayer();
					}
                   GameObject _EffectEnemy = SingletonBehaviour<ObjectPool>.Instance.GetObjectForType("EffectBullet", true);
                _EffectEnemy.transform.position =  other.transform.position ;
					Destroy(other.gameObject);
		}
    }

	 public void TriggerExit()
    {
         _Animator.SetInteger("Status", 0);
    }

	public void setItemEatPlayer(Item item)
	{
		switch (item._Type)
		{
		case Item.ITEM_TYPE.COINT:
				UserInfo.score +=10;
			
			break;
		case Item.ITEM_TYPE.LIFES:
			UserInfo.lifes ++;
			break;
        case Item.ITEM_TYPE.SHIELD:
			// Each pickup starts its own TimerHideEffect, and earlier timers are not stopped, so
			// an older timer on the same effect can hide it before this one ends.
			_Effect[0].SetActive(true);
			// Integer math: update_Shield 1 gives 12 + 12/10 = 13 seconds.
			float timer = 12+12*UserInfo.update_Shield/10;
			StartCoroutine(TimerHideEffect(0,timer));
                break;
            case Item.ITEM_TYPE.MANGET:
			_Effect[1].SetActive(true);
			StartCoroutine(TimerHideEffect(1, 10f));
                break;
            case Item.ITEM_TYPE.LASER:
			  // The laser replaces the line shot and starts only when it is not already on;
			  // SoundFire then repeats the shot sound every 0.15 seconds until the laser turns
			  // off.
			  if (_shootLarse != null && !_shootLarse.activeInHierarchy)
                {
                   _shootLarse.SetActive(true);
                    _shotRootLine.SetActive(false);
					_numLaser = 1;
					StartCoroutine(SoundFire(0.15f));
                }
                break;
            case Item.ITEM_TYPE.LINE:
                    // With the line shot off, as after a laser pickup, this switches back to a
                    // one-way line shot and restarts it. Otherwise it adds a way, capped at 3: 1
                    // becomes 2, 2 becomes 3, and 3 stays 3.
                    if (!_shotRootLine.activeInHierarchy )
                    {
                        _shootLarse.SetActive(false);
                        _shotLine.SetActive(true);
                        _shotRootLine.SetActive(true);
                        _numLine = 1;
                        UbhNwayShot _UbhshotLinear = _shotLine.GetComponent<UbhNwayShot>();
                        UbhShotCtrl _shotCtrl = _shotRootLine.GetComponent<UbhShotCtrl>();
                        if (_UbhshotLinear != null)
                        {
                          _UbhshotLinear._WayNum = _numLine;
                        }
                        _shotCtrl.StartShotRoutine();
                    }else{
                         if(_numLine == 1)
                        {
                            _numLine = 2;
                        }else if(_numLine == 2)
                        {
                            _numLine = 3;
                        }
                       print("_numLine: "+_numLine);
                        UbhNwayShot _UbhshotLinear = _shotLine.GetComponent<UbhNwayShot>();
                        if (_UbhshotLinear != null)
                        {
                            _UbhshotLinear._WayNum = _numLine;
                        }
                    }
                
                break;
            case Item.ITEM_TYPE.PLAN:
                   
                    // If neither wingman is active, the ChildPlayer animation flies in and both
                    // start firing. If one is inactive, it is reactivated. If both are active,
                    // each one's setChildPlan adds a way, up to 3.
                    if (!_childPlan1.activeInHierarchy && !_childPlan2.activeInHierarchy)       
                    {
						ChildPlayer _ChildAnim = _ChildPlanAnimation.GetComponent<ChildPlayer>();
						if(_ChildAnim != null)
						{
							_ChildAnim.startChildPlayer(transform.position);
						}

                        _childPlan1.SetActive(true);
                        _childPlan2.SetActive(true);
                        UbhShotCtrl _ShotCb = _childPlan1.GetComponent<UbhShotCtrl>();
                        if(_ShotCb != null)
                        {
                            _ShotCb.StartShotRoutine();
                        }
                         UbhShotCtrl _ShotCc = _childPlan2.GetComponent<UbhShotCtrl>();
                        if(_ShotCc != null)
                        {
                            _ShotCc.StartShotRoutine();
                        }
                    }else if(!_childPlan1.activeInHierarchy && _childPlan2.activeInHierarchy)
                    {
                        _childPlan1.SetActive(true);
                    }else if(_childPlan1.activeInHierarchy && !_childPlan2.activeInHierarchy)
                    {
                        _childPlan2.SetActive(true);
                    }else
                    {
                        ChildPlan _ChildPlanA  = _childPlan1.GetComponent<ChildPlan>();
                        if(_ChildPlanA != null)
                        {
                            _ChildPlanA.setChildPlan();
                        }

                        ChildPlan _ChildPlanB  = _childPlan2.GetComponent<ChildPlan>();
                        if(_ChildPlanB != null)
                        {
                            _ChildPlanB.setChildPlan();
                        }
                    }
                break;
            case Item.ITEM_TYPE.ROCKET:
                    if (!_shotRocket1.activeInHierarchy && !_shotRocket2.activeInHierarchy)
                    {
                       _shotRocket1.SetActive(true);
                       _shotRocket2.SetActive(true);
					   _numRocket =1;
                    }
                break;

		}
		// Every pickup, including those forwarded by ChildPlan, raises _danger by 2 to 5.
		_danger += UnityEngine.Random.Range(2f, 5f);
	}
	#region Move
	void KeyMove()
    {
   	_TempVector2.x = Input.GetAxisRaw(AXIS_HORIZONTAL);
	_TempVector2.y = Input.GetAxisRaw(AXIS_VERTICAL);
        Move(_TempVector2.normalized);
    }
    /// <summary>
    /// Update calls this only while the button is held. On the press frame it only sets _IsTouch;
    /// on later held frames the ship jumps straight to the pointer's world position through Move,
    /// with no smoothing.
    /// </summary>
    void TouchMove()
    {
            float last_x = 0f;
            float last_y = 0f;
            if (Input.GetMouseButtonDown(0) )
            {        

                _IsTouch = true;
                Vector3 inputTouchPos = Camera.main.ScreenToWorldPoint(Input.mousePosition);
                last_x = inputTouchPos.x;
                last_y = inputTouchPos.y;
            }
            else if(Input.GetMouseButton(0))
            {
                Vector3 inputTouchPos = Camera.main.ScreenToWorldPoint(Input.mousePosition);
                last_x = inputTouchPos.x;
                last_y = inputTouchPos.y;

                if( _IsTouch == true)
                {
                    Move(inputTouchPos);

				}
            }
            else if( Input.GetMouseButtonUp(0) )
            {
                _IsTouch = false;
            }

            _LastXpos = last_x;
            _LastYpos = last_y;
    }

        void Move(Vector2 direction)
    {
        float offsetLeft = 0.5f;
        float offsetRight = 0.5f;
        // offsetLeft grows to 1.5 while _childPlan1 is active, and offsetRight grows to 1.5 while
        // _childPlan2 is active.
        if (_childPlan1.activeSelf)
        {
            offsetLeft = 1.5f;
        }
        if (_childPlan2.activeSelf)
        {
            offsetRight = 1.5f;
        }
        var min = Camera.main.ViewportToWorldPoint(VIEW_PORT_LEFT_BOTTOM);
        var max = Camera.main.ViewportToWorldPoint(VIEW_PORT_RIGHT_TOP);
        direction.x = Mathf.Clamp(direction.x, min.x + offsetLeft, max.x - offsetRight);
		Debug.Log("max: "+max);
        // y is clamped between bottom + 0.5 and max.y/6, then raised by 0.8. Example: with the
        // view from -5 to 5, y runs from -4.5 to about 0.83, so the ship sits between -3.7 and
        // about 1.63.
        direction.y = Mathf.Clamp(direction.y, min.y + 0.5f, (max.y/(6f)));
       transform.position = new Vector3(direction.x, direction.y + 0.8f, 0);
    }
	#endregion Move


	#region reset
	/// <summary>
	/// Respawns the ship after a death. It restores health and the bar, clears danger, takes one
	/// life, and returns to _start in RESET with the shield on. It also drops wingmen, rockets and
	/// laser, then restarts the line shot after 10 seconds.
	/// </summary>
	public void resetPlayer()
	{
		_Blood = 50 + 50 * UserInfo.update_lifes/5;
		_danger = 0;
		_BooldProgress.Value =100;
		ManagerGame._state = ManagerGame.STATE.RESET;
		this.transform.position = _start;
		UserInfo.lifes--;
		for(int i = 0;i<_Effect.Length;i++)
		{
			_Effect[i].SetActive(false);
		}
		_Effect[0].SetActive(true);
	    _shotRootRocket.SetActive(true);
		_childPlan1.SetActive(false);
		_childPlan2.SetActive(false);
        _shotRocket1.SetActive(false);
        _shotRocket2.SetActive(false);
        _shootLarse.SetActive(false);
		_shotRootLine.SetActive(true);
		StartCoroutine(StartLineShot(10f));
		if (SoundManager.getInstance() != null && SoundManager.getInstance().isSound() == 0)
		{
			SoundManager.getInstance().PlaySound(6);
		}
	}

	
	#endregion reset
	void playSound(int sound)
	{
		if (SoundManager.getInstance() != null && SoundManager.getInstance().isSound() == 0)
		{
			SoundManager.getInstance().PlaySound(sound);
		}
	}


	#region IEnu
	/// <summary>
	/// After the delay, turns on a one-way line shot, starts the root controller's shot routine,
	/// and then starts SoundFire, which plays only while the laser is active.
	/// </summary>
	IEnumerator StartLineShot(float timer)
    {
        yield return new WaitForSeconds(timer);
         _shotLine.SetActive(true);
            _numLine = 1;
            UbhNwayShot _UbhshotLinear = _shotLine.GetComponent<UbhNwayShot>();
            if (_UbhshotLinear != null)
            {
            _UbhshotLinear._WayNum = _numLine;
            }
            UbhShotCtrl _shotCtrl = _shotRootLine.GetComponent<UbhShotCtrl>();
            if (_UbhshotLinear != null)
            {
            _UbhshotLinear._WayNum = _numLine;
            }
            print("Auto: "+_shotCtrl);
            _shotCtrl.StartShotRoutine();
		StartCoroutine(SoundFire(0.15f));
    }
	/// <summary>
	/// Loops while the laser object is active, playing the shot clip every timer seconds when sound
	/// is enabled; the coroutine ends once the laser turns off.
	/// </summary>
	IEnumerator SoundFire(float timer)
    {
		if(_AudioShoot != null)
		{
			while(_shootLarse.activeInHierarchy)
			{
				if (SoundManager.getInstance() != null && SoundManager.getInstance().isSound() == 0)
				{
					_AudioShoot.Play();
				}
				yield return new WaitForSeconds(timer);
			}
		}
    }

	IEnumerator TimerHideEffect(int index,float timer)
    {
        yield return new WaitForSeconds(timer);
       _Effect[index].SetActive(false);
    }
	#endregion
}
