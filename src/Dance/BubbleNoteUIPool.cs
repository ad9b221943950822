using System.Collections.Generic;
using Common;
using Dance.MusicTool;
using Modules.UI;
using UnityEngine;

namespace Dance
{
    /// <summary>
    /// 泡泡池: the bubble widgets of the bubble window, made from their prefabs under NoteRoot the
    /// first time they are asked for and kept, hidden, for the next note once a note is done; the
    /// critical rings, the hold effects and one judgement effect for each level likewise.
    /// </summary>
    public class BubbleNoteUIPool
    {
        /// <summary>The burst a bubble shows when it is hit.</summary>
        public enum eBoomEffectType
        {
            Common,
            Hold,
            /// <summary>A critical bubble hit before any combo level.</summary>
            Critical,
            /// <summary>A critical bubble hit while a combo level is on.</summary>
            CriticalCombo,
        }

        public Transform NoteRoot;

        private Dictionary<string, Stack<GameObject>> m_Free = new Dictionary<string, Stack<GameObject>>();
        private Dictionary<string, NGUIAssetItem> m_Prefabs = new Dictionary<string, NGUIAssetItem>();
        private Dictionary<eNoteJudgeLevel, Transform> m_RankEffects = new Dictionary<eNoteJudgeLevel, Transform>();

        public static eBoomEffectType GetCritBoomType(int comboLvl)
        {
            return comboLvl > 0 ? eBoomEffectType.CriticalCombo : eBoomEffectType.Critical;
        }

        /// <summary>A hidden instance of the prefab, else a new one, shown under NoteRoot.</summary>
        private GameObject Get(string name)
        {
            Stack<GameObject> free;
            GameObject go = null;
            if (m_Free.TryGetValue(name, out free) && free.Count > 0)
            {
                go = free.Pop();
            }
            if (go == null)
            {
                NGUIAssetItem prefab;
                if (!m_Prefabs.TryGetValue(name, out prefab))
                {
                    prefab = new NGUIAssetItem(UIFlag.ui_dance_bubble, name);
                    prefab.Load();
                    m_Prefabs[name] = prefab;
                }
                go = Object.Instantiate(prefab.Prefab) as GameObject;
                go.name = name;
            }
            go.transform.parent = NoteRoot;
            go.transform.localScale = Vector3.one;
            go.SetActive(true);
            return go;
        }

        private void Dispose(string name, GameObject go)
        {
            go.SetActive(false);
            Stack<GameObject> free;
            if (!m_Free.TryGetValue(name, out free))
            {
                free = new Stack<GameObject>();
                m_Free[name] = free;
            }
            free.Push(go);
        }

        private T GetNote<T>(string name, eBoomEffectType boomType) where T : UI_BubbleNoteBase
        {
            T note = Get(name).GetComponent<T>();
            note.IsInPool = false;
            note.BoomType = boomType;
            return note;
        }

        private void DisposeNote(string name, UI_BubbleNoteBase note)
        {
            note.IsInPool = true;
            Dispose(name, note.CachedGameObject);
        }

        public UI_SingleNote GetSingleNote(eBoomEffectType boomType)
        {
            return GetNote<UI_SingleNote>("UI_SingleNote", boomType);
        }

        public UI_SlideNote GetSlideNote(eBoomEffectType boomType)
        {
            return GetNote<UI_SlideNote>("UI_SlideNote", boomType);
        }

        /// <summary>The combo level picks the pair's look; both bubbles start at it.</summary>
        public UI_DoubleNote GetDoubleNote(int comboLvl, eBoomEffectType boomType)
        {
            UI_DoubleNote note = GetNote<UI_DoubleNote>("UI_DoubleNote", boomType);
            note.RefreshComboModfiy(comboLvl);
            return note;
        }

        public UI_LongNote GetLongNote(eBoomEffectType boomType)
        {
            return GetNote<UI_LongNote>("UI_LongNote", boomType);
        }

        public void DisposeSingleNote(UI_SingleNote note)
        {
            DisposeCritRound(note.critRound);
            note.critRound = null;
            DisposeNote("UI_SingleNote", note);
        }

        public void DisposeSlideNote(UI_SlideNote note)
        {
            DisposeCritRound(note.critRound);
            note.critRound = null;
            DisposeNote("UI_SlideNote", note);
        }

        public void DisposeDoubleNote(UI_DoubleNote note)
        {
            DisposeCritRound(note.critRound_1);
            DisposeCritRound(note.critRound_2);
            note.critRound_1 = null;
            note.critRound_2 = null;
            DisposeNote("UI_DoubleNote", note);
        }

        public void DisposeLongNote(UI_LongNote note)
        {
            DisposeCritRound(note.critRound);
            note.critRound = null;
            DisposeNote("UI_LongNote", note);
        }

        /// <summary>The ring a critical bubble wears; the controller hangs it on the bubble.</summary>
        public GameObject GetCritRoundObj()
        {
            return Get("CritRound");
        }

        private void DisposeCritRound(GameObject critRound)
        {
            if (critRound != null)
            {
                critRound.transform.parent = NoteRoot;
                Dispose("CritRound", critRound);
            }
        }

        /// <summary>
        /// The effect under a held bubble, at its place; it has one child for each combo level,
        /// which the controller switches.
        /// </summary>
        public GameObject GetLongHoldObj(float x, float y)
        {
            GameObject hold = Get("LongHold");
            Transform trans = hold.transform;
            for (int i = trans.childCount; i < 4; i++)
            {
                new GameObject("Level" + i).transform.parent = trans;
            }
            trans.localPosition = new Vector3(x, y, 0);
            return hold;
        }

        public void DisposeLongHoldObj(GameObject hold)
        {
            Dispose("LongHold", hold);
        }

        /// <summary>The judgement effect of a level, moved to where the bubble was.</summary>
        public Transform GetRankEffect(eNoteJudgeLevel rank, Vector3 pos)
        {
            Transform effect;
            if (!m_RankEffects.TryGetValue(rank, out effect) || effect == null)
            {
                effect = Get("Rank_" + rank).transform;
                m_RankEffects[rank] = effect;
            }
            effect.gameObject.SetActive(false);
            effect.position = pos;
            return effect;
        }

        /// <summary>Lets every widget and prefab go.</summary>
        public void Clear()
        {
            foreach (Stack<GameObject> free in m_Free.Values)
            {
                foreach (GameObject go in free)
                {
                    Object.Destroy(go);
                }
            }
            m_Free.Clear();
            foreach (Transform effect in m_RankEffects.Values)
            {
                if (effect != null)
                {
                    Object.Destroy(effect.gameObject);
                }
            }
            m_RankEffects.Clear();
            foreach (NGUIAssetItem prefab in m_Prefabs.Values)
            {
                prefab.Destroy();
            }
            m_Prefabs.Clear();
        }
    }
}
