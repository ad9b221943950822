using UnityEngine;
using UnityGMClient;

namespace ClientData
{
    /// <summary>
    /// One player on a ranking platform: the role as the rank hall lists it and the character
    /// loaded for it.
    /// </summary>
    public class GeneralItemData
    {
        public CRankHallPlayerInfo otherRoleInfo;
        public NewPlayer.Player character;

        private Transform topUI;

        /// <summary>
        /// Shows the role's name above the character, turned toward the camera that draws the
        /// platforms.
        /// </summary>
        public void ShowTopUI(Camera cam)
        {
            if (topUI == null)
            {
                topUI = new GameObject("TopUI", typeof(UILabel)).transform;
                topUI.parent = character.transform;
                topUI.localPosition = new Vector3(0, 2, 0);
            }
            topUI.GetComponent<UILabel>().text = otherRoleInfo.m_Info.m_strName;
            if (cam != null)
                topUI.rotation = cam.transform.rotation;
        }

        public void Dispose()
        {
            character.Destroy();
        }
    }
}
