using UnityEngine;

namespace Modules.UI
{
    /// <summary>
    /// 热卖推荐: the banner above the goods list on the recommend tab's hot page; the mall
    /// windows show it there and hide it on every other page.
    /// </summary>
    public class UI_Mall_Hot : MonoBehaviour
    {
        [SerializeField] private GameObject root;

        public void Show()
        {
            root.SetActive(true);
        }

        public void Hide()
        {
            root.SetActive(false);
        }
    }
}
