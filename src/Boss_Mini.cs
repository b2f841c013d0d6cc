/*
 * Moves this object along the points of a PathDefinition while the game is PLAYING, and takes
 * damage once per entering player bullet and on every stay callback of a laser. Blood is rescaled
 * from the player level on each activation and in Start, and UpdateBosslevel shortens the linear
 * shot delays at the same moments. When Blood falls below zero it spawns a pooled effect, drops
 * items chosen by _TypeItem through the LevelManager, adds 10 to the score and deactivates both
 * itself and _RootBoss.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Boss_Mini : BaseEnemy
{
    
        /// <summary>
        /// Chooses how Update closes in on the current point: MoveTowards steps a fixed distance of
        /// Speed times frame time, while Lerp covers that fraction of the remaining gap, so it
        /// slows down as it nears the point.
        /// </summary>
        public enum FollowType
        {
            MoveTowards,
            Lerp
        }
        public FollowType Type = FollowType.MoveTowards;
        public PathDefinition _Path;
    public GameObject _RootBoss;
        public float Speed = 1;
        /// <summary>
        /// Arrival radius: once closer than this to the current point, Update moves on to the next
        /// one; the default 0.1 is compared as 0.01 squared.
        /// </summary>
        public float MaxDistanceToGoal = .1f;
        public float rotSpeed = 50f;
  
        /// <summary>
        /// Endless point sequence from _Path, where Current is the point being chased; it stays
        /// null when _Path is null, which makes Update do nothing.
        /// </summary>
        IEnumerator<Transform> _currentPoint;
        private Animator _Animator;
    /// <summary>
    /// Health; the kill path runs only when it goes strictly below zero, so a hit that leaves
    /// exactly 0 keeps the object alive.
    /// </summary>
    private float Blood;
    private float BloodMAX=200;
    public UbhCircleShot _ubhCircleShot;
    public UbhLinearShot[] _ubhLinearShot;
    void Start()
    {
        if (_Path == null)
        {
            Debug.LogError("Path cannot be null", gameObject);
            return;
        }
        //current point set to the first object in the enumerator reference of points. 
        _currentPoint = _Path.GetPathEnumerator();
        // MoveNext has to run once before Current holds anything; this selects the first path
        // point, onto which the object is then snapped.
        _currentPoint.MoveNext();
        if (_currentPoint.Current == null)
            return;

        transform.position = _currentPoint.Current.position;
        _Animator = GetComponent<Animator>();

        if (_TypeItem != ITEM.IDLE)
        {
            _levelManager = FindObjectOfType<LevelManager>();
        }
        // Scales health to as much as six times the base: 200 + 200 × (level / MaxLevel) × 5, so
        // level 0 gives 200 and a level equal to MaxLevel gives 1200. The float cast makes the
        // division fractional.
        Blood = BloodMAX + BloodMAX * ((float)UserInfo.level / UtilsGame.MaxLevel) * 5;
        UpdateBosslevel();

    }
    private void OnEnable()
    {
        // Runs on every activation, and before Start on the first one, so a reactivated object
        // starts with full level-scaled health and fresh shot delays instead of what was left from
        // its previous activation.
        Blood = BloodMAX + BloodMAX * ((float)UserInfo.level / UtilsGame.MaxLevel) * 5;
        UpdateBosslevel();
    }
    // Update is called once per frame
    void Update()
    {
        if (ManagerGame._state == ManagerGame.STATE.PLAYING)
        {
            if (_currentPoint == null || _currentPoint.Current == null)
                return;

            Vector3 heading = transform.position - _currentPoint.Current.position;
            heading.Normalize();

            // The step size is equal to speed times frame time.
            if (Type == FollowType.MoveTowards)
                transform.position = Vector3.MoveTowards(transform.position, _currentPoint.Current.position, Time.deltaTime * Speed);
            else if (Type == FollowType.Lerp)
                transform.position = Vector3.Lerp(transform.position, _currentPoint.Current.position, Time.deltaTime * Speed);



            // Squared distance avoids a square root. With the ping-pong enumerator from
            // PathDefinition, each arrival picks the next point, so the object sweeps back and
            // forth along the points with no end.
            var distanceSquared = (transform.position - _currentPoint.Current.position).sqrMagnitude;
            if (distanceSquared < MaxDistanceToGoal * MaxDistanceToGoal)
                _currentPoint.MoveNext();
        }
    }

    /// <summary>
    /// Objects tagged DieWaves ignore hits, as does everything outside PLAYING; each entering
    /// BulletPlayer subtracts its getDamage() once.
    /// </summary>
    private void OnTriggerEnter2D(Collider2D other)
    {
        if (ManagerGame._state == ManagerGame.STATE.PLAYING)
        {
            if (gameObject.tag != "DieWaves")
            {
                if (other.tag == "BulletPlayer")
                {
                    // Status 1 puts the Animator into its hit state; TriggerExit sets it back to
                    // 0.
                    _Animator.SetInteger("Status", 1);

                    BulletPlayer bullet = other.gameObject.GetComponent<BulletPlayer>();
                    if (bullet != null)
                    {
                        Blood -= bullet.getDamage();
                        if (Blood < 0)
                        {
                             GameObject Effect = ObjectPool.Instance.GetObjectForType("EffectBullet", true);
                                Effect.transform.position = other.transform.position;
                            if (_TypeItem != ITEM.IDLE)
                            {
                                switch (_TypeItem)
                                {
                                    case ITEM.COINT:
                                        // Six coins in a row: offsets of 3 - i place them at x =
                                        // +3, +2, +1, 0, -1, -2 from the bullet.
                                        for (int i = 0; i < 6; i++)
                                        {
                                            GameObject coins = Instantiate(_levelManager.SearchItem(0));
                                            coins.transform.position = other.transform.position + new Vector3(3 - i, 0, 0);
                                        }

                                        break;
                                    // Every other item type drops one copy of what SearchItem
                                    // returns for its fixed index; the indices do not follow the
                                    // enum order, for example LIFES uses 2 and LARES uses 1.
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

                            // A kill is worth 10 points, and deactivating the object ends its
                            // collision callbacks.
                            UserInfo.score += 10;
                            gameObject.SetActive(false);
                            // A kill also hides the root object, not just this one.
                            _RootBoss.SetActive(false);
                        }
                    }
                    // Every BulletPlayer that passes the tag check goes back to the Ubh pool,
                    // whether or not it had the component or made the kill, so a bullet is spent
                    // on any hit.
                    UbhSingletonMonoBehavior<UbhObjectPool>.Instance.ReleaseGameObject(other.gameObject);
                }
            }
        }
    }
    /// <summary>
    /// Returns the Animator to Status 0, ending the hit state the trigger handlers set.
    /// </summary>
    public void TriggerExit( ){
        _Animator.SetInteger("Status", 0);
    }
    /// <summary>
    /// Unlike a bullet, a Laser subtracts its _damager on every stay callback while it overlaps, so
    /// total damage grows with contact time, and the laser object is not released.
    /// </summary>
    private void OnTriggerStay2D(Collider2D other)
    {
        if (ManagerGame._state == ManagerGame.STATE.PLAYING)
        {
            if (gameObject.tag != "DieWaves")
            {
                if (other.tag == "Laser")
                {
                    _Animator.SetInteger("Status", 1);

                    DamageLaser damageLaser = other.gameObject.GetComponent<DamageLaser>();
                    if (damageLaser != null)
                    {
                        Blood -=damageLaser._damager;
                        if (Blood < 0)
                        {
                            GameObject Effect = ObjectPool.Instance.GetObjectForType("EffectBullet", true);
                            Effect.transform.position = other.transform.position;
                            if (_TypeItem != ITEM.IDLE)
                            {
                                switch (_TypeItem)
                                {
                                    case ITEM.COINT:
                                        // A laser kill drops four coins instead of six: offsets of
                                        // 2 - i give x = +2, +1, 0, -1 around the laser's
                                        // position.
                                        for (int i = 0; i < 4; i++)
                                        {
                                            GameObject coins = Instantiate(_levelManager.SearchItem(0));
                                            coins.transform.position = other.transform.position + new Vector3(2 - i, 0, 0);
                                        }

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
                            _RootBoss.SetActive(false);
                        }
                    }
                }

            }
        }
    }

    
        /// <summary>
        /// Takes 0.1 per level off a pause of 4.5 between linear shots: level 10 gives 3.5 and
        /// level 20 gives 2.5. A null array and null entries are skipped.
        /// </summary>
        public void UpdateBosslevel()
        {
            if (_ubhLinearShot != null)
            {
                for (int i = 0; i < _ubhLinearShot.Length; i++)
                {

                    if (_ubhLinearShot[i] != null)
                    {
                    _ubhLinearShot[i]._BetweenDelay = 4.5f - (UserInfo.level * .1f);
                    }

                }
            }

        }

        /// <summary>
        /// Subtracts the argument from Blood rather than assigning it and runs no death check, so
        /// the kill path only fires on a later trigger hit that leaves Blood below zero.
        /// </summary>
        public void setBlood(int blood)
        {
            Blood = Blood - blood;

        }


    
}
