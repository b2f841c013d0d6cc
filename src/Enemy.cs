/*
 * Moves an enemy down or sideways each frame at a speed raised by the player level, and takes
 * damage from player bullets on entry and from lasers while they overlap. Start records the base
 * health and adds a level bonus. OnEnable restores that base plus the bonus on later activations,
 * and both rescale the attached shooters' delays. Below zero health it spawns a pooled effect,
 * drops an item by _TypeItem (some laser drops only by chance), adds to the score and deactivates
 * itself.
 */
using UnityEngine;

public class Enemy : BaseEnemy
{
    
  
    /// <summary>
    /// Direction of travel in LateUpdate: TOP moves down along -y, LEFT moves toward +x and RIGHT
    /// toward -x.
    /// </summary>
    public enum TYPE_ENEMY {TOP,LEFT,RIGHT }
    public TYPE_ENEMY type = TYPE_ENEMY.TOP;
  
    /// <summary>
    /// Inspector base speed, which Start replaces with the level-scaled value from speedWithLevel.
    /// </summary>
    public float _Speed = 1;
    private Animator _Animator;
    public UbhRandomShot _ubhRandomShot;
    public UbhRandomShot[] _ubhRandomShip;
    public UbhLinearShot[] _ubhLinearCar;
    /// <summary>
    /// Unscaled health captured in Start; it stays 0 until Start runs, which is how OnEnable tells
    /// the first activation apart from later ones.
    /// </summary>
    private float Blood_Default ;
  
    /// <summary>
    /// Used by speedWithLevel: reaching level max_level adds max_speed to the base speed.
    /// </summary>
    private float max_speed=6f;
    private float max_level=35f;
    public int index=1;
    
    /// <summary>
    /// Health at level 0; the kill code runs only once it goes strictly below zero.
    /// </summary>
    private float Blood = 100;

    void Start()
    {
       
        _Animator = GetComponent<Animator>();
        if (_TypeItem != ITEM.IDLE)
        {
            _levelManager = FindObjectOfType<LevelManager>();
        }
        _Speed = speedWithLevel();
        // The base is stored before the bonus is added, so later activations rebuild from 100
        // instead of stacking bonuses.
        Blood_Default = Blood;
        // The level bonus is 80 × level / 35, truncated: level 35 adds 80, and level 10 adds 22
        // (22.86 truncated), giving 122.
        Blood =Blood +(int)(80f * (UserInfo.level / 35f));
        UpdateGunWithLevel();
        

    }

    private void OnEnable()
    {
        // On the first activation OnEnable runs before Start while Blood_Default is still 0, so
        // the bonus is left for Start to add; later activations restore full scaled health here.
        if (Blood_Default > 0)
        {
            Blood = Blood_Default + (int)(80f * (UserInfo.level / 35f));
        }
        // Delays are rerolled on every activation, so each linear shooter gets a new random delay.
        UpdateGunWithLevel();
    }

    /// <summary>
    /// Moves _Speed units per second along the chosen axis, whatever the frame rate, and does
    /// nothing outside PLAYING.
    /// </summary>
    void LateUpdate()
    {
        if (ManagerGame._state == ManagerGame.STATE.PLAYING)
        {
            switch (type)
            {
                case TYPE_ENEMY.TOP:
                    transform.position += new Vector3(0, -_Speed * Time.deltaTime, 0);
                    break;
                case TYPE_ENEMY.LEFT:
                    transform.position += new Vector3(_Speed * Time.deltaTime, 0, 0);
                    break;
                case TYPE_ENEMY.RIGHT:
                    transform.position += new Vector3(-_Speed * Time.deltaTime, 0, 0);
                    break;
                default:

                    break;
            }
        }
    }

    /// <summary>
    /// Adds a level bonus to the inspector speed, with a floor of 1. Speed 1 at level 35 gives
    /// 1 + 6 = 7. Start runs once per object, so the bonus is not compounded.
    /// </summary>
    float speedWithLevel()
    {

        // With a base of 1 at level 10 this gives 1 + 6 × 10 / 35 ≈ 2.71; a base of 0 at level 0
        // is raised to 1.
        float _speed = _Speed +(  max_speed * (UserInfo.level / max_level));
        if (_speed < 1)
        {
            _speed = 1;
        }
        return _speed;
    }

    /// <summary>
    /// Laser damage is applied on every stay callback while the laser overlaps, so it grows with
    /// contact time; the print logs Blood on each call.
    /// </summary>
    private void OnTriggerStay2D(Collider2D other)
    {
        if ((ManagerGame._state == ManagerGame.STATE.PLAYING) && (gameObject.tag != "DieWaves") && (other.tag == "Laser"))
        {
            if (_Animator != null)
            {
                _Animator.SetInteger("Status", 1);
            }

            print("tag " +Blood) ;

            DamageLaser damageLaser = other.gameObject.GetComponent<DamageLaser>();
            if (damageLaser != null)
            {
                Blood -= damageLaser._damager;
                if (Blood < 0)
                {
                    GameObject Effect = ObjectPool.Instance.GetObjectForType("EffectBullet", true);
                    Effect.transform.position = other.transform.position;

                    if (_TypeItem != ITEM.IDLE)
                    {
                        switch (_TypeItem)
                        {
                            case ITEM.COINT:
                                GameObject coins = Instantiate(_levelManager.SearchItem(0));
                                coins.transform.position = other.transform.position;
                                break;
                            case ITEM.LIFES:
                                // Random.Range with int arguments excludes the max, so it returns
                                // 1 to 99: < 20 accepts 19 of 99 values (about 19%), and the
                                // BULLET case's < 60 accepts 59 of 99 (about 60%). COINT, MANGET,
                                // PLAN and SHIELD always drop.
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
                                if (percentRocket < 20)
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
                    // A laser kill is worth 10, and only this object is hidden.
                    UserInfo.score += 10;
                    gameObject.SetActive(false);
                }
            }
        }


    }

    /// <summary>
    /// Each entering bullet costs getDamage() once; every drop here is certain, with no random
    /// roll, and the kill is worth 5 points rather than 10.
    /// </summary>
    private void OnTriggerEnter2D(Collider2D other)
    {
        if ((ManagerGame._state == ManagerGame.STATE.PLAYING) && (gameObject.tag != "DieWaves") && (other.tag == "BulletPlayer"))
        {
            // The Animator is optional here; without one, hits still deal damage.
            if (_Animator != null)
            {
                _Animator.SetInteger("Status", 1);
            }
            BulletPlayer bullet = other.gameObject.GetComponent<BulletPlayer>();
            if (bullet != null)
            {
                Blood =Blood- bullet.getDamage();
                if (Blood < 0)
                {
                    GameObject Effect = ObjectPool.Instance.GetObjectForType("EffectBullet", true); 
                        Effect.transform.position = other.transform.position;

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
                    UserInfo.score +=5;
                    gameObject.SetActive(false);
                }
            }
            // Every player bullet that passes the tag check goes back to the Ubh pool, whether or
            // not it made the kill, so a bullet is spent on the first enemy it enters.
            UbhSingletonMonoBehavior<UbhObjectPool>.Instance.ReleaseGameObject(other.gameObject);

        }

        
    }
    /// <summary>
    /// Returns the Animator to Status 0 after the hit state.
    /// </summary>
    public void TriggerExit( ){
        _Animator.SetInteger("Status", 0);
    }
    
    
    /// <summary>
    /// Sets fire delays from the level: the window runs from 4 - 0.1 × level to 8 - 0.1 × level, so
    /// level 10 gives 3 to 7, and the width stays 4 at every level.
    /// </summary>
    private void UpdateGunWithLevel()
    {
        if (_ubhRandomShot != null)
        {
            float data_min =4 - UserInfo.level * .1f;
            float data_max = 8  - UserInfo.level * .1f;

            _ubhRandomShot._RandomDelayMin = data_min;
            _ubhRandomShot._RandomDelayMax = data_max;
        }

        // Null arrays and null entries are skipped, so shooters can be left unassigned.
        if (_ubhRandomShip != null)
        {
            for (int i = 0; i < _ubhRandomShip.Length; i++)
            {
                if (_ubhRandomShip[i] != null)
                {
                    float data_min =  4 - UserInfo.level * .1f;
                    float data_max = 8 - UserInfo.level * .1f;

                    _ubhRandomShip[i]._RandomDelayMin = data_min;
                    _ubhRandomShip[i]._RandomDelayMax = data_max;
                }
            }
        }

        if (_ubhLinearCar != null)
        {
            for (int i = 0; i < _ubhLinearCar.Length; i++)
            {
                if (_ubhLinearCar[i] != null)
                {
                    float data_min = 4 - UserInfo.level * .1f;
                    float data_max =  8 - UserInfo.level * .1f;
                    // Each linear shooter gets one delay drawn from the window, which stays until
                    // the next Start or OnEnable call.
                    _ubhLinearCar[i]._BetweenDelay = Random.Range(data_min, data_max);
                }
            }
        }

    }
}
