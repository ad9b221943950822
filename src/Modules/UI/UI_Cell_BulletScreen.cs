/*
 * Drives one bullet-screen message cell whose look depends on bsType. Level 3 adds the sender's
 * head photo and a rainbow effect. Every level above 0 shows a cost with a currency sprite and a
 * birthday or anniversary greeting, while level 0 shows only the content text. OnShow places the
 * cell at the data's begin position and activates it, and Hide deactivates it; EndPos and Speed
 * are exposed for other code and are not read here.
 */
using System;
using ClientData;
using Common;
using UnityGMClient.Network.Utility;
using UnityEngine;


namespace Modules.UI
{    
    public class UI_Cell_BulletScreen : MonoBehaviour
    {
        public enum BulletScreenType
        {
            eLevel0,
            eLevel1,
            eLevel2,
            eLevel3,
        }

        [SerializeField]
        UITexture txIcon;
        [SerializeField]
        UILabel lblName;
        [SerializeField]
        UILabel lblContent;
        [SerializeField]
        UISprite spCost;
        [SerializeField]
        Transform endTrans;
        [Range(0.2f, 1.0f)]
        public float Speed = 1.0f;

        public BulletScreenType bsType;

        /// <summary>
        /// Transform and GameObject are looked up once and then cached in mTrans and mObj.
        /// </summary>
        public Transform cachedTransform
        {
            get
            {
                if (null == mTrans)
                {
                    mTrans = transform;
                }
                return mTrans;
            }
        }

        public GameObject cachedGameObject
        {
            get
            {
                if (null == mObj)
                {
                    mObj = gameObject;
                }
                return mObj;
            }
        }

        public Vector3 EndPos
        {
            get{ return endTrans.position; }
        }

        Transform mTrans = null;
        GameObject mObj = null;
        EffectAssetItem rainbowAsset;

        public void OnShow(UI_Yacht_PartyBulletScreenWnd.BulletScreenData data)
        {
            if (bsType == BulletScreenType.eLevel3)
            {
                // The photo is requested with the local player's server id, and the icon texture
                // is set only when the callback runs.
                PhotoLoadHelp.instance.LoadPhotoHeadItem(CSingleton<ClientPlayer>.Singleton.RoleInfo.SereverID, data.senderID, data.senderSex, (Common.PhotoItem _data) =>
                {
                    txIcon.mainTexture = _data.texture;
                });

                // The effect asset is created once per cell, so a reused cell keeps its first
                // effect instance as a child and does not stack a new copy on each show.
                if (null == rainbowAsset)
                {
                    rainbowAsset = new EffectAssetItem(EffectAssetHelp.Subfolder_UI, "UIFX_BulletScreen_001");
                    rainbowAsset.Load(() =>
                    {
                        GameObject go = GameObject.Instantiate(rainbowAsset.Prefab) as GameObject;
                        go.transform.parent = cachedTransform;
                        // The effect sits at a fixed local offset inside the cell and takes the
                        // cell's scale and rotation.
                        go.transform.localPosition = new Vector3(322, 34, 0);
                        go.transform.localScale = Vector3.one;
                        go.transform.localRotation = Quaternion.identity;
                    });                    
                }
            }

            if (bsType != BulletScreenType.eLevel0)
            {
                spCost.spriteName = CommonClass.GetCurrencySpriteName((MallCurrencyType)data.costType);
                // The cost comes before the message; for example, cost 100 with content "hi" gives
                // "100 hi".
                lblContent.text = string.Format("{0} {1}", data.cost.ToString(), data.content);
                string buySecStr;
                // A birthday greeting names only ownerName1, and the anniversary greeting names
                // both owners.
                if (data.isBirthday)
                    buySecStr = string.Format(Localization.Get("玩家{0}祝贺玩家{1}{2}"), data.senderName, data.ownerName1, Localization.Get("生日快乐"));
                else
                    buySecStr = string.Format(Localization.Get("玩家{0}祝贺玩家{1}和{2}{3}"), data.senderName, data.ownerName1, data.ownerName2, Localization.Get("结婚纪念日快乐"));
                lblName.text = buySecStr;
            }
            else
            {
                lblContent.text = data.content;
            }

            // The cell is moved to its start position before it is activated, so it never shows at
            // its old spot.
            cachedTransform.position = data.beginPos;
            cachedGameObject.SetActive(true);
        }

        public void Hide()
        {
            cachedGameObject.SetActive(false);
        }

        void OnDestroy()
        {
            // Frees the effect asset. The instantiated effect is a child of this cell and is
            // destroyed along with it.
            if (null != rainbowAsset)
            {
                rainbowAsset.Destroy();
                rainbowAsset = null;
            }
        }
    }
}  // namespace Modules.UI 
