/*
 * Shows one star point of a constellation with a sprite chosen by its state and size, and opens
 * the sand injection window for that star when clicked. Show records the star and whether it is
 * open to injection; the click passes both to the window through
 * UI_ConstellationInjectSandWnd.Content.
 */
using UnityEngine;
using Config;
using ClientData;

namespace Modules.UI
{
    public class UI_ConstellationStarWidget : MonoBehaviour
    {
        private GameObject m_Obj;
        private Transform m_Tf;
        private ClientStarData m_StarData;
        private bool canClick;
        private UISprite m_Sprite;

        /// <summary>
        /// Both properties look up gameObject and transform on first access and cache them.
        /// </summary>
        public GameObject cachedGameObject
        {
            get
            {
                if(m_Obj == null)
                {
                    m_Obj = gameObject;
                }
                return m_Obj;
            }
        }
        public Transform cachedTransform
        {
            get
            {
                if (m_Tf == null)
                {
                    m_Tf = transform;
                }
                return m_Tf;
            }
        }
        private void Awake()
        {
            // The click handler is bound once when the component wakes.
            UIEventListener.Get(cachedGameObject).onClick = OnClickSelf;
        }

        public void Show(ClientStarData starData)
        {
            m_StarData = starData;
            string spritename = null;

            // Each array is indexed by state: 0 for locked, 1 for open to injection, 2 for
            // finished; the first serves big stars, the second small ones.
            string[] spriteBigStar = new string[] { "star_b_b", "star_g_b", "star_y_b" };
            string[] spriteSmallStar = new string[] { "star_b_s", "star_g_s", "star_y_s" };

            // A star is open when it is unfinished and either has no previous star or its previous
            // star is finished; only open stars allow injection. Otherwise a finished star takes
            // index 2 and a locked one index 0.
            if(!starData.IsFinished && ((starData.m_PreStar != null && starData.m_PreStar.IsFinished) || starData.m_PreStar == null))
            {
                if (m_StarData.StarType == StarPointType.eBig)
                {
                    spritename = spriteBigStar[1];
                }
                else
                {
                    spritename = spriteSmallStar[1];
                }
                canClick = true;
            }
            else
            {
                canClick = false;
                if (starData.IsFinished)
                {
                    if (m_StarData.StarType == StarPointType.eBig)
                    {
                        spritename = spriteBigStar[2];
                    }
                    else
                    {
                        spritename = spriteSmallStar[2];
                    }
                }
                else
                {
                    if (m_StarData.StarType == StarPointType.eBig)
                    {
                        spritename = spriteBigStar[0];
                    }
                    else
                    {
                        spritename = spriteSmallStar[0];
                    }
                }                
            }
            if(m_Sprite == null)
            {
                m_Sprite = cachedGameObject.GetComponent<UISprite>();
            }
            m_Sprite.spriteName = spritename;
            // Resizes the widget to the chosen sprite's own size.
            m_Sprite.MakePixelPerfect();
            cachedGameObject.SetActive(true);
        }

        public void Hide()
        {
            m_StarData = null;
            cachedGameObject.SetActive(false);
        }

        private void OnClickSelf(GameObject go)
        {
            // The window opens for every star; for locked or finished stars CanClick is false, and
            // the window then disables its inject button.
            UI_ConstellationInjectSandWnd.Content tmpData = new UI_ConstellationInjectSandWnd.Content() { StarID = m_StarData.ID, CanClick = canClick };
            UIManager.ShowUISync(UIFlag.ui_constellation, UIFlag.ui_constellation_inject_sand, UIFlag.ui_constellation, false, tmpData, UIFlag.none);
        }
    }
}
