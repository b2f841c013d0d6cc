/*
 * Spawns the enemy waves of one level from text data in Resources and shows their progress on a
 * bar. Start reads the wave lists and per-level timers. startPlayGame then shows a countdown that
 * sets ManagerGame._state to PLAYING and launches two coroutines: one spawns a fixed number of
 * space waves with mini-bosses and a final boss, the other spawns ship or ground waves endlessly.
 * Every spawned object comes from ObjectPool, is parented here and is recorded in _DangerEnemy or
 * _DangerBoss so DangerEnemy can clear or reset them later. Enemy_Line calls SearchItem to find
 * drop prefabs.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using ProgressBar;

public class LevelManager : MonoBehaviour
{
    [SerializeField] Text _txtWaiting;
    [SerializeField] GameObject _Player;

    /// <summary>
    /// Drop prefabs indexed by SearchItem; Enemy_Line asks for indices 0 to 7.
    /// </summary>
    [SerializeField] public GameObject[] _fraItem;
    [SerializeField] public ProgressBarBehaviour _ProgressLevel;

    /// <summary>
    /// Seconds between space waves, read in Start from the level config; the ship coroutine waits
    /// this plus 2.
    /// </summary>
    float currentTimer;
    /// <summary>
    /// Count of space waves spawned so far in this level, driving both the boss schedule and the
    /// progress bar.
    /// </summary>
    int currentIndex;

    public float minTimer = 2.0f;
    public float maxTimer = 8.0f;
    /// <summary>
    /// Waves for DangerEnemy to clear and bosses for it to reset; entries are never removed, so
    /// objects already returned to the pool stay listed.
    /// </summary>
    List<GameObject> _DangerEnemy;
    List<GameObject> _DangerBoss;

    myLevel _myLevel;

    List<string> _List_AllLevel;
    List<string> _List_Stress;
    List<string> _List_Ship;
    List<string> _List_Bossmini;
    List<string> _List_Boss;

    /// <summary>
    /// Wave count per level, indexed by UserInfo.level - 1.
    /// </summary>
    List<int> _List_numberLevel;

    private void Start()
    {
        _DangerEnemy = new List<GameObject>();
        _DangerBoss = new List<GameObject>();

        // readLevel fills the comma-separated fields, which getListString and getListInt turn into
        // lists.
        _myLevel = readLevel();

        if (_myLevel != null)
        {
            _List_AllLevel = _myLevel.getListString(_myLevel.data_AllLevel);
            _List_Stress = _myLevel.getListString(_myLevel.data_Stress);
            _List_Ship = _myLevel.getListString(_myLevel.data_Ship);
            _List_Bossmini = _myLevel.getListString(_myLevel.data_miniboss);
            _List_Boss = _myLevel.getListString(_myLevel.data_boss);
            _List_numberLevel = _myLevel.getListInt(_myLevel.level);
        }

        if (_ProgressLevel != null)
        {
            currentIndex = 0;
            _ProgressLevel.Value = currentIndex;
        }
        _myLevel._levelConfig = getLevelConfig();
        // Level configs are looked up by position, so the file's array must list level 1 first
        // with one entry per level; level 3 reads index 2.
        currentTimer = _myLevel._levelConfig[UserInfo.level - 1].timer;

        // The countdown text stays hidden until startPlayGame shows it.
        _txtWaiting.gameObject.SetActive(false);
    }

    IEnumerator CreateWaveSpace()
    {
        if (_myLevel == null)
            yield break;

        // The state is checked once, before the loop, so later state changes do not halt the space
        // waves.
        if (ManagerGame._state == ManagerGame.STATE.PLAYING)
        {

            currentIndex = 0;
            bool isCheck = true;
            while (isCheck)
            {
                // The main boss comes five waves before the end: with 30 waves it is index 25, and
                // the four after it are ordinary waves. This check runs before the mini-boss one,
                // so if both fall on the same index only the boss spawns.
                if (currentIndex != _List_numberLevel[UserInfo.level - 1] - 5)
                {
                    // Mini-bosses appear at indices 10, 20, 30 and 40 when the level has that many
                    // waves.
                    if (currentIndex == 10 || currentIndex == 20 || currentIndex == 30 || currentIndex == 40)
                    {
                        // The int Range excludes the upper bound, so Count lets every name be
                        // chosen.
                        int index = Random.Range(0, _List_Bossmini.Count);
                        string _data = _List_Bossmini[index];

                        GameObject _objPool = SingletonBehaviour<ObjectPool>.Instance.GetObjectForType(_data, true);
                        if(_objPool != null)
                        {
                            _objPool.transform.parent = gameObject.transform;
                            _DangerBoss.Add(_objPool);
                        }
                    }
                    else
                    {
                        int index = Random.Range(0, _List_AllLevel.Count);
                        string _data = _List_AllLevel[index];

                        GameObject _objPool = SingletonBehaviour<ObjectPool>.Instance.GetObjectForType(_data, true);
                        if(_objPool!= null)
                        {
                            _objPool.transform.parent = gameObject.transform;
                        
                            // Names from the general list that match these four boss prefabs are
                            // tracked as bosses, so DangerEnemy resets their health instead of
                            // clearing them.
                            if(_data == "Boss_Way1_mini" || _data == "Boss_Way2_mini" || _data == "Boss1" || _data =="Boss2")
                            {
                                print("value: " + _data);
                                _DangerBoss.Add(_objPool);
                            }
                            else
                            {
                                _DangerEnemy.Add(_objPool);
                            }
                        }
                    }
                }
                else
                {
                    // Every fifth level uses the first boss name and all other levels the second,
                    // so _List_Boss needs at least two entries.
                    if(UserInfo.level % 5 == 0)
                    {
                        string _data = _List_Boss[0];

                        GameObject _objPool = SingletonBehaviour<ObjectPool>.Instance.GetObjectForType(_data, true);

                        print("Bosss: " + _data);
                        if(_objPool != null)
                        {
                            _DangerBoss.Add(_objPool);
                            _objPool.transform.parent = gameObject.transform;
                        }
                    }else{
                        string _data = _List_Boss[1];

                        GameObject _objPool = SingletonBehaviour<ObjectPool>.Instance.GetObjectForType(_data, true);

                        print("Bosss: " + _data);
                        if(_objPool != null)
                        {
                            _DangerBoss.Add(_objPool);
                            _objPool.transform.parent = gameObject.transform;
                        }
                    }
                    
                }

                currentIndex++;

                // The loop ends after exactly the configured number of waves, with currentIndex
                // counting up from 0 to that number.
                if (currentIndex == _List_numberLevel[UserInfo.level - 1])
                {
                    isCheck = false;
                }
                // Progress is a percentage: after 6 of 30 waves the bar shows 20.
                _ProgressLevel.Value = ((float)currentIndex / _List_numberLevel[UserInfo.level - 1]) * 100;

                yield return new WaitForSeconds(currentTimer);
            }
        }
    }
    IEnumerator CreateWaveShipOrCarTank()
    {
        bool isCheck = true;
        // This loop never ends on its own; it runs until the coroutine is stopped or the object
        // goes away, skipping spawns while the game is not PLAYING.
        while (isCheck)
        {
            if (ManagerGame._state == ManagerGame.STATE.PLAYING)
            {
                // UserInfo.SUMMER picks the list: 1 or 2 use ship waves, 3 or 4 use stress waves,
                // and any other value spawns nothing.
                if (UserInfo.SUMMER == 1 || UserInfo.SUMMER == 2)
                {
                    int _index = Random.Range(0, _List_Ship.Count);
                    GameObject _pool = SingletonBehaviour<ObjectPool>.Instance.GetObjectForType(_List_Ship[_index], true);
                    if(_pool != null)
                    {
                        _pool.transform.parent = gameObject.transform;
                        _DangerEnemy.Add(_pool);
                    }
                }
                else if (UserInfo.SUMMER == 4 || UserInfo.SUMMER == 3)
                {
                    int _index = Random.Range(0, _List_Stress.Count);
                    GameObject _pool = SingletonBehaviour<ObjectPool>.Instance.GetObjectForType(_List_Stress[_index], true);
                    if(_pool != null)
                    {
                        _pool.transform.parent = gameObject.transform;
                        _DangerEnemy.Add(_pool);
                    }
                }
            }

            yield return new WaitForSeconds(currentTimer + 2);
        }
    }

    /// <summary>
    /// Shows 3, 2, 1 a second apart; when the count hits 0 it hides the text, starts play and both
    /// spawn coroutines, then waits one more second and ends.
    /// </summary>
    IEnumerator TimerPlay()
    {
        bool isWaiting = true;
        int icount = 4;

        while (isWaiting)
        {
            icount--;

            _txtWaiting.text = string.Empty + icount;

            if (icount <= 0)
            {
                isWaiting = false;
                _txtWaiting.gameObject.SetActive(false);
                ManagerGame._state = ManagerGame.STATE.PLAYING;
                StartCoroutine(CreateWaveShipOrCarTank());
                StartCoroutine(CreateWaveSpace());
            }
            yield return new WaitForSeconds(1.0f);
        }
    }

    myLevel readLevel()
    {
        // Level/lvmanager is read with JsonUtility, so its keys must match the public field names
        // of myLevel.
        TextAsset textAsset = (TextAsset)Resources.Load("Level/lvmanager", typeof(TextAsset));

        string content = textAsset.text;

        if (content != null)
        {
            print("str: " + content);
            myLevel _lv = JsonUtility.FromJson<myLevel>(content);
            print(_lv.data_AllLevel);
            return _lv;
        }
        return null;
    }

    public List<myLevel.LevelConfig> getLevelConfig()
    {
        TextAsset textAsset = (TextAsset)Resources.Load("Level/lv", typeof(TextAsset));

        string content = textAsset.text;

        if (content != null)
        {
            // This file uses a separate JSON parser and reads the array under level_cofig, taking
            // a numeric level and a timer stored as a string.
            JSON.JSONObject parse = JSON.JSONObject.Parse(content);
            if (parse != null)
            {
                var jsonTypes = parse.GetArray("level_cofig");
                if (jsonTypes != null)
                {
                    List<myLevel.LevelConfig> _listLevel = new List<myLevel.LevelConfig>();
                    for (int i = 0; i < jsonTypes.Length; i++)
                    {
                        myLevel.LevelConfig _level = new myLevel.LevelConfig();
                        _level.level = (int)jsonTypes[i].Obj.GetNumber("level");
                        // Parsing with the invariant culture reads "2.5" as two and a half seconds
                        // whatever the device locale.
                        _level.timer = float.Parse(jsonTypes[i].Obj.GetString("timer").Trim(), System.Globalization.CultureInfo.InvariantCulture);
                        _listLevel.Add(_level);
                    }
                    return _listLevel;
                }
            }
        }
        // Returns null when the text does not parse or lacks the array.
        return null;
    }

    float timerWaveWithLevel()
    {
        UserInfo.level = 3;
        // The division is done in ints, so it is 0 below MaxLevel, which gives maxTimer + 1.
        float _timer = maxTimer - (maxTimer*(UserInfo.level / UtilsGame.MaxLevel))+1;
        if(_timer < 1 )
        {
            _timer = 1;
        }
        return _timer;
    }

    /// <summary>
    /// Returns the prefab, not an instance, so callers Instantiate it; an index past the array's
    /// end throws.
    /// </summary>
    public GameObject SearchItem(int index){
		if(_fraItem != null)
			return _fraItem[index];
		return null;
	}
    /// <summary>
    /// Does nothing when the level file did not load, so play never starts without wave data.
    /// </summary>
    public void startPlayGame()
    {
        if (_myLevel != null)
        {
            _txtWaiting.gameObject.SetActive(true);
            StartCoroutine(TimerPlay());
        }
    }
    /// <summary>
    /// Clears ordinary waves from the screen, resets boss health and sets PlayerControll._danger to
    /// 0.
    /// </summary>
    public void DangerEnemy()
    {
        for (int i = 0; i< _DangerEnemy.Count; i++)
        {
            // Inactive entries are waves already returned to the pool and are skipped.
            if (_DangerEnemy[i].activeInHierarchy == true)
            {
                WaveManager _Enemy = _DangerEnemy[i].GetComponent<WaveManager>();
                if (_Enemy != null)
                {
                    _Enemy.DangerEnemy();
                }
            }
        }
        print("_DangerBoss: " + _DangerBoss.Count);
        if (_DangerBoss.Count > 0)
        {
            for (int i = 0; i < _DangerBoss.Count; i++)
            {
                WaveManager _Enemy = _DangerBoss[i].GetComponent<WaveManager>();
                if (_Enemy != null)
                {
                    _Enemy.DangerBoss();
                }
            }
        }
        // This runs after WaveManager.DangerBoss, so if the same BossMulti is reached both ways
        // this value wins: at level 5 it becomes 150.
        GameObject[] _boss = GameObject.FindGameObjectsWithTag("Boss");
        if(_boss != null)
        {
            for(int i=0; i< _boss.Length; i++)
            {
                BossMulti _objBossMulti = _boss[i].GetComponent<BossMulti>();
                if(_objBossMulti != null)
                {
                    _objBossMulti.setBlood(100 + 10 * UserInfo.level);
                }
            }
        }

        PlayerControll._danger = 0;
    }
}
