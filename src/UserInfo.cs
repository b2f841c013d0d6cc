/*
 * Static player profile held in memory: level, lives, score, and upgrade levels that other scripts
 * use to scale health, damage, effect timers and sprites. Nothing here saves or loads them, and
 * the constructor sets nothing.
 */
using UnityEngine;
using UnityEngine.UI;

public class UserInfo {
       public static   int level = 1;
        public static string id = string.Empty;
        public static string name = string.Empty;
        public static int lifes = 5;
                public static int score = 5000;
  		public static int update_rocket = 1;
		public  static int update_bullet =1;
		public static int update_magnet = 1;
        /// <summary>
        /// Upgrade levels start at 1; LaserNewScript indexes sprites with update_laser - 1, so it
        /// must stay at least 1.
        /// </summary>
        public static int update_laser = 1;
        /// <summary>
        /// PlayerControll.Start clamps this to its last sprite index and writes the result back
        /// here.
        /// </summary>
        public static int update_plan = 1;
		public static int update_lifes = 1;
		public static int update_DangerPlayer =1;
		public static int update_Shield = 1;
		public static int SUMMER = 4;
        public static bool isLogin = false;
    public static bool installFacebook = false;
    public static string getIDUser()
    {
        return "0000000";
    }
    public UserInfo()
    {
    
    }
}
