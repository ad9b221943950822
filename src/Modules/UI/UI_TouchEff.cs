using UnityEngine;

namespace Modules.UI
{
    /// <summary>
    /// The effects shown where the player touches the screen, kept under one object;
    /// HideTouchEff takes away those still showing, as before a screenshot.
    /// </summary>
    public class UI_TouchEff : MonoBehaviour
    {
        private static UI_TouchEff s_Ins;

        public static UI_TouchEff Ins
        {
            get
            {
                if (s_Ins == null)
                {
                    GameObject go = new GameObject("UI_TouchEff");
                    DontDestroyOnLoad(go);
                    s_Ins = go.AddComponent<UI_TouchEff>();
                }
                return s_Ins;
            }
        }

        public void HideTouchEff()
        {
            for (int i = 0; i < transform.childCount; ++i)
            {
                transform.GetChild(i).gameObject.SetActive(false);
            }
        }
    }
}
