/*
 * Holds level data loaded from JSON: comma-separated lists of wave names and wave counts, plus
 * per-level timers.
 */
using System.Collections.Generic;
using UnityEngine;

public class myLevel  {

    public string data_AllLevel;
    public string data_miniboss;
    public string data_boss;
    public string data_Stress;
    public string data_Ship;
    public string level;

    public List<LevelConfig> _levelConfig;

    [SerializeField]
    public class LevelConfig
    {
        public int level;
        public float timer;
    }

    /// <summary>
    /// Splits on commas and trims each part, so "a, b" gives a and b; an empty string returns null,
    /// and a null string throws when Length is read.
    /// </summary>
    public List<string> getListString(string s)
    {
        if(s.Length > 0)
        {
            string[] _listString = s.Split(',');
            List<string> _List = new List<string>();
            for(int i =0; i< _listString.Length; i++)
            {
                _List.Add(_listString[i].Trim());
            }
            return _List;
        }
        return null;
    }
    public List<int> getListInt(string s)
    {
        if(s.Length > 0)
        {
            string[] _listString = s.Split(',');
            List<int> _List = new List<int>();
            for(int i =0; i< _listString.Length; i++)
            {
                // int.Parse throws on any part that is not a whole number, such as the empty part
                // left by a trailing comma.
                _List.Add(int.Parse(_listString[i].Trim()));
            }
            return _List;
        }
        return null;
    }
}
