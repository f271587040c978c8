/*
 * Defines the short codes for server states, from offline (0) through terminated (5), and maps
 * each code to its English name for display.
 */
using System;
using System.Collections.Generic;

namespace tellalix
{
    ///<summary>
    /// 服务器状态。
    ///</summary>
    public static class server_state
    {
        /// <summary>
        /// 离线
        /// </summary>
        public const short offline = 0;

        /// <summary>
        /// 正常
        /// </summary>
        public const short normal = 1;

        /// <summary>
        /// 忙碌
        /// </summary>
        public const short busy = 2;

        /// <summary>
        /// 维护
        /// </summary>
        public const short maintenance = 3;

        /// <summary>
        /// 终止中
        /// </summary>
        public const short terminating = 4;

        /// <summary>
        /// 终止
        /// </summary>
        public const short terminated = 5;

        /// <summary>
        /// Shared by all callers, and starts empty until KeyToString first runs.
        /// </summary>
        private static Dictionary<short, String> names = new Dictionary<short, string>();
        public static string KeyToString(short key)
        {
            // The map is filled lazily on the first call, while it is still empty.
            if (names.Count == 0)
            {
                names[offline] = "offline";
                names[normal] = "normal";
                names[busy] = "busy";
                names[maintenance] = "maintenance";
                names[terminating] = "terminating";
                names[terminated] = "terminated";
            }
            // A key outside 0 to 5 throws KeyNotFoundException; for example, KeyToString(3)
            // returns "maintenance".
            return names[key];
        }
    }
}
