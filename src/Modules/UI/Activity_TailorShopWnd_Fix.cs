/*
 * Subscribes to the "RestartGame" message in Awake and, when it fires, sets the static
 * IsCleanLuaData flag, which nothing here clears.
 */
using Common.Messenger;
using UnityEngine;

namespace Modules.UI
{
    /// <summary>
    /// 重启游戏时标记需要清除缓存数据
    /// </summary>
    public class Activity_TailorShopWnd_Fix : MonoBehaviour
    {
        public static bool IsCleanLuaData;

        public void Awake()
        {
            Messenger.AddListener("RestartGame", ReStartGame);
        }

        private void ReStartGame()
        {
            IsCleanLuaData = true;
        }
    }
}
