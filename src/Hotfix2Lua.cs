/*
 * Init creates an empty GameObject carrying AnimationPlayerBaby and destroys it one second later,
 * so the component exists only briefly.
 */
using LuaInterface;
using Object = UnityEngine.Object;
using System;
using UnityEngine;
using ClientData;
using UIExt;

public class Hotfix2Lua {
    /// <summary>
    /// 初始化入口
    /// </summary>
    public static void Init()
    {
        //创建gameObject，1秒后销毁
        GameObject go = new GameObject();
        go.AddComponent<AnimationPlayerBaby>();
        Object.Destroy(go,1);
    }
}
