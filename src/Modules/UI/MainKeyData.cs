/*
 * Data handed to KeyCtrl.ShowUI for one key node: its position, quest config, track index, effect
 * prefabs and selection flag.
 */
using System.Collections.Generic;
using Config;
using Services;
using UnityEngine;

namespace Modules.UI
{
    /// <summary>
    /// 支线关键节点对应数据类
    /// </summary>
    public class MainKeyData
    {
        /// <summary>
        /// 默认显示的坐标
        /// </summary>
        public Vector3 position;
        /// <summary>
        /// 主线节点的配置
        /// </summary>
       public Item_t_quest config;
        /// <summary>
        /// 索引
        /// </summary>
        public int index;

        public GameObject objBlueKeyEffect;

        public GameObject objYellowKeyEffect;

        /// <summary>
        /// Read by KeyCtrl.RefreshBtnStatus to choose the selected background over the lock-based
        /// ones.
        /// </summary>
        public bool isSelected = false;

        public List<Item_t_quest> listLevelConfig = new List<Item_t_quest>();
    }
}
