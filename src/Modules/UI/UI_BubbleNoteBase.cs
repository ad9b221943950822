/*
 * Base component for bubble notes, holding sprite-name tables and label colours for four variants
 * that subclasses share. It also caches Transform and GameObject lookups and declares empty
 * virtual hooks for auto play, combo and magic refresh, which subclasses override. ResetUIDepth
 * records each child widget's depth on its first call and later sets depths as offsets from those
 * stored values. IsInPool marks instances held by a pool.
 */
using UnityEngine;

using Dance.MusicTool;

namespace Modules.UI
{
    public abstract class UI_BubbleNoteBase : MonoBehaviour
    {
        /// <summary>
        /// Every table lists its four sprites in the same suffix order, so one index picks the
        /// matching variant across all of them.
        /// </summary>
        protected static string[] spNameBtnArray = new string[] { "bglv_1", "bglv_2", "bglv_4", "bglv_3" };
        protected static string[] spNameLongBtnArray = new string[] { "longbglv_1", "longbglv_2", "longbglv_4", "longbglv_3" };
        protected static string[] spNameQuanArray = new string[] { "quanlv_1", "quanlv_2", "quanlv_4", "quanlv_3" };
        protected static string[] spNameRadiusArray = new string[] { "dilv_1", "dilv_2", "dilv_4", "dilv_3" };
        protected static string[] spNamePointArray = new string[] { "pointlv_1", "pointlv_2", "pointlv_4", "pointlv_3" };
        protected static string[] spNameHuaArray = new string[] { "hualv_1", "hualv_2", "hualv_4", "hualv_3" };
        protected static string[] spNameArrow1Array = new string[] { "arrow1lv_1", "arrow1lv_2", "arrow1lv_4", "arrow1lv_3" };
        protected static string[] spNameArrow2Array = new string[] { "arrow2lv_1", "arrow2lv_2", "arrow2lv_4", "arrow2lv_3" };
        /// <summary>
        /// Four label colours, indexed like the sprite tables; the trailing comments name the note
        /// kind each one is for.
        /// </summary>
        protected static Color32[] colFontArray = new Color32[]
        {
            new Color32(33,133,234,255),//长条
            new Color32(227,36,203,255),//下滑
            new Color32(236,0,0,255),//上滑
            new Color32(230,111,5,255),//定音鼓

        };

        protected Transform m_Trans;
        public Transform CachedTransform
        {
            get
            {
                // The lookup runs only on first access, and later reads return the stored
                // reference.
                if (m_Trans == null)
                {
                    m_Trans = transform;
                }
                return m_Trans;
            }
        }

        protected GameObject m_Go;
        public GameObject CachedGameObject
        {
            get
            {
                if (m_Go == null)
                {
                    m_Go = gameObject;
                }
                return m_Go;
            }
        }

        [HideInInspector]
        public BubbleNote bubbleNote;
        [HideInInspector]
        public Dance.BubbleNoteUIPool.eBoomEffectType BoomType;

        /// <summary>
        /// 是否在pool中
        /// </summary>            
        public bool IsInPool = false;
        public virtual bool IsEnd { get { return false; } }

        protected UIWidget[] spriteArry;
        protected int[] initDepthArry;

        protected virtual void Start()
        {

        }
        /// <summary>
        /// 一定时间没输入后，根据预置的时间进行自动的动作
        /// </summary>
        public virtual void AutoPlay()
        {

        }
        /// <summary>
        /// 刷新是否成连击了
        /// </summary>
        public virtual void RefreshComboModfiy(int lvl)
        {
            
        }
        /// <summary>
        /// 刷新配合魔法了
        /// </summary>
        public virtual void RefreshLoveModfiy(bool isOpen)
        {
            
        }
        public virtual void ResetUIDepth(int offsetDepth)
        {
            // Only the first call collects child widgets and their original depths, so widgets
            // added under the object afterwards are never adjusted.
            if (spriteArry == null)
            {
                spriteArry = this.CachedGameObject.GetComponentsInChildren<UIWidget>();
                initDepthArry = new int[spriteArry.Length];
                for(int i=0,j= spriteArry.Length; i<j; i++)
                {
                    initDepthArry[i] = spriteArry[i].depth;
                }
            }

            // Each depth is set from its stored original plus the offset, so offsets never add up.
            // A widget at depth 5 becomes 15 with offset 10, then 8 with offset 3.
            for (int i = 0, j = spriteArry.Length; i < j; i++)
            {
                spriteArry[i].depth = initDepthArry[i] + offsetDepth;
            }
        }
    }
}
