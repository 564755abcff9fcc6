/*
 * On Awake it keeps the newest instance in Instance and has ItemManager build its catalogue;
 * GetRemoteInt reads an int remote setting and gives defaultValue for a key that was never set.
 */
using UnityEngine;

namespace Game
{
    /// <summary>
    /// The game's start
    /// </summary>
    public class GameApplication : MonoBehaviour
    {
        public static GameApplication Instance { get; private set; }

        void Awake()
        {
            Instance = this;
            ItemManager.Instance.Initialize();
        }

        public int GetRemoteInt(string key, int defaultValue)
        {
            return RemoteConfig.GetInt(key, defaultValue);
        }
    }
}
