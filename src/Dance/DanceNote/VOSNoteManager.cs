using System.Collections.Generic;
using Common;
using UnityEngine;

namespace Dance.DanceNote
{
    /// <summary>
    /// VOS音符池: the notes of the VOS window (ui_dance_vos's single, long, node and slider notes,
    /// and the double notes' line), made from their prefabs under NoteRoot the first time they are
    /// asked for and kept, hidden, for the next note once a note is done. It also shows each
    /// lane's judgement, on the textures the target window hands it.
    /// </summary>
    public class VOSNoteManager
    {
        private const string Package = "ui_dance_vos";

        public Transform NoteRoot;

        private Dictionary<string, Stack<GameObject>> m_Free = new Dictionary<string, Stack<GameObject>>();
        private Dictionary<string, NGUIAssetItem> m_Prefabs = new Dictionary<string, NGUIAssetItem>();
        private EffectAssetItem m_DoubleLineAsset;
        private UITexture[] m_RankTex;
        /// <summary>The judgement pictures, Bad to Perfect; a miss shows none.</summary>
        private ImageAssetItem[] m_RankAssets;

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
                    prefab = new NGUIAssetItem(Package, name);
                    prefab.Load();
                    m_Prefabs[name] = prefab;
                }
                go = prefab.Instantiate(NoteRoot);
            }
            go.transform.parent = NoteRoot;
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

        public GameObject GetSimpleNote()
        {
            return Get("ui_single_note");
        }

        public GameObject GetLongStartNote()
        {
            return Get("ui_long_note");
        }

        /// <summary>A hold's Drag, Node or End piece.</summary>
        public GameObject GetLongNodeNote()
        {
            return Get("ui_node_note");
        }

        public GameObject GetSliderNote()
        {
            return Get("ui_slider_note");
        }

        public void DisPoseSimpleNote(GameObject go)
        {
            Dispose("ui_single_note", go);
        }

        public void DisPoseLongStartNote(GameObject go)
        {
            Dispose("ui_long_note", go);
        }

        public void DisPoseLongNodeNote(GameObject go)
        {
            Dispose("ui_node_note", go);
        }

        public void DisPoseSliderNote(GameObject go)
        {
            Dispose("ui_slider_note", go);
        }

        /// <summary>
        /// A new line joining a double's two halves, hidden, which the note it is given to lets
        /// go; it wears the line effect once that has loaded.
        /// </summary>
        public GameObject GetDoubleLineObj()
        {
            if (m_DoubleLineAsset == null)
            {
                m_DoubleLineAsset = new EffectAssetItem(EffectAssetHelp.Subfolder_UI_Dance, EffectNameDefine.UI_VOSNote_DoubleLine);
                m_DoubleLineAsset.Load();
            }
            GameObject line = new GameObject(EffectNameDefine.UI_VOSNote_DoubleLine);
            line.SetActive(false);
            line.AddComponent<VOS_DoubleLineEffect>();
            if (m_DoubleLineAsset.IsLoaded)
            {
                NGUITools.AddChild(line, m_DoubleLineAsset.Prefab as GameObject);
            }
            return line;
        }

        /// <summary>The lanes' judgement textures, lane A first.</summary>
        public void SetRankTextures(UITexture[] laneTex)
        {
            m_RankTex = laneTex;
            if (m_RankAssets == null)
            {
                m_RankAssets = new ImageAssetItem[4];
                for (int i = 0; i < m_RankAssets.Length; i++)
                {
                    m_RankAssets[i] = new ImageAssetItem("Dacne_VOS", "scoreeffect_" + (i + 1), true, false);
                    m_RankAssets[i].Load(null);
                }
            }
        }

        /// <summary>Shows a judgement (an eNoteJudgeLevel's value) on a lane, 1 to 4, afresh.</summary>
        public void SetRankEffectShow(int channel, int rank)
        {
            if (m_RankTex == null || channel < 1 || channel > m_RankTex.Length)
            {
                return;
            }
            UITexture tex = m_RankTex[channel - 1];
            tex.cachedGameObject.SetActive(false);
            if (rank > 0)
            {
                tex.mainTexture = m_RankAssets[rank - 1].TexObject;
                tex.cachedGameObject.SetActive(true);
            }
        }
    }
}
