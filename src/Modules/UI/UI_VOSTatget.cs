using Dance.DanceNote;
using UnityEngine;

namespace Modules.UI
{
    /// <summary>
    /// VOS模式的按键区: the four lanes' buttons under the falling notes, each with its press and
    /// hit effects and the texture its judgements show on, and the root the notes fall under.
    /// </summary>
    public class UI_VOSTatget : MonoBehaviour
    {
        [SerializeField]
        private Transform m_NoteRoot;
        /// <summary>Lane A first, as are the effects and the judgement textures.</summary>
        [SerializeField]
        private GameObject[] m_PressFx = new GameObject[4];
        [SerializeField]
        private GameObject[] m_HitFx = new GameObject[4];
        [SerializeField]
        private UITexture[] m_RankTex = new UITexture[4];

        public Transform NoteRoot
        {
            get { return m_NoteRoot; }
        }

        /// <summary>A new dance starts with every lane's effects and judgement hidden.</summary>
        public void OnShow()
        {
            for (int i = 0; i < m_PressFx.Length; i++)
            {
                m_PressFx[i].SetActive(false);
                m_HitFx[i].SetActive(false);
                m_RankTex[i].cachedGameObject.SetActive(false);
            }
        }

        public void OnHide()
        {
            gameObject.SetActive(false);
        }

        /// <summary>The lanes' judgements show on this window's textures.</summary>
        public void OnCreateRankFx(VOSNoteManager notePool)
        {
            notePool.SetRankTextures(m_RankTex);
        }

        public void SetPressFxShow(int index, bool show)
        {
            m_PressFx[index].SetActive(show);
        }

        /// <summary>Plays the lane's hit effect again from its start.</summary>
        public void SetHitFxShow(int index)
        {
            m_HitFx[index].SetActive(false);
            m_HitFx[index].SetActive(true);
        }
    }
}
