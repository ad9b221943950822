/*
 * Shows one travel photo in the baby album. Init looks up the photo config, picks quality sprites,
 * loads the photo texture, places the baby image, and starts CreatePlayer on the shared UI
 * coroutine runner. CreatePlayer builds the child model with the photo's sex and clothes, waits
 * for it to load, plays the config's pose, and shows the item. Because the coroutine runs on
 * another object, it can outlive this item, so it checks IsModelGone after every wait. A click
 * clears the new flag and hands the item to photoClickCallback; Clean releases the photo asset and
 * the baby image.
 */
using Common;
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;


namespace Modules.UI
{
    public class UI_Baby_AlbumItem : MonoBehaviour
    {
        /// <summary>
        /// 点击回调
        /// </summary>
        public Action<UI_Baby_AlbumItem> photoClickCallback;

        /// <summary>
        /// 加载图片
        /// </summary>
        Common.ImageAssetItem m_assetImage;

        /// <summary>
        /// 配置数据
        /// </summary>
        Item_t_baby_travel_photo m_config;

        /// <summary>
        /// 照片ID
        /// </summary>
        uint m_photoId;

        /// <summary>
        /// 相框
        /// </summary>
        [SerializeField]
        UISprite m_border;

        /// <summary>
        /// 品质框
        /// </summary>
        [SerializeField]
        UISprite m_qualityImage;

        /// <summary>
        /// 照片
        /// </summary>
        [SerializeField]
        UITexture m_photo;

        /// <summary>
        /// 宝宝图片
        /// </summary>
        [SerializeField]
        UI_BabyTexture m_babyImage;

        /// <summary>
        /// 新图片标识
        /// </summary>
        [SerializeField]
        GameObject m_newFlag;

        /// <summary>
        /// 宝宝性别
        /// </summary>
        ClientData.Sex_Type m_sex;

        /// <summary>
        /// 换装列表
        /// </summary>
        List<uint> m_clothsList;

        public Item_t_baby_travel_photo config
        {
            get
            {
                return m_config;
            }
        }

        void Start()
        {
            UIEventListener.Get(this.gameObject).onClick = OnClickSelf;
        }

        /// <summary>
        /// 初始化
        /// </summary>
        public void Init(UnityGMClient.BabyTravelPhoto p, Boolean isNew)
        {
            // The wait indicator is cleared at the end of CreatePlayer. When the config is
            // missing the coroutine never starts, so the indicator is cleared here instead.
            UIMessageMgr.ShowMsgWait(true, "");
            m_photoId = p.photoId;
            m_config = Config_t_baby_travel_photo.Singleton.GetConfig(p.photoIndex);
            if(m_config != null)
            {
                // Quality 2 maps to SSR, 1 to SR, and any other value to R; the same tier is used
                // for both the quality and border sprites.
                if (m_config.f_Quality == 2)
                {
                    m_qualityImage.spriteName = "SSR";
                    m_border.spriteName = "SSR_border";
                }
                else if (m_config.f_Quality == 1)
                {
                    m_qualityImage.spriteName = "SR";
                    m_border.spriteName = "SR_border";
                }
                else
                {
                    m_qualityImage.spriteName = "R";
                    m_border.spriteName = "R_border";
                }

                m_assetImage = new ImageAssetItem("Baby/", m_config.f_Resource);
                m_assetImage.Load(() =>
                {
                    m_photo.mainTexture = m_assetImage.TexObject;
                });
                m_newFlag.SetActive(isNew);
                this.m_sex = (ClientData.Sex_Type)p.sex;
                this.m_clothsList = p.clothsList;
                // The two-argument Vector3 constructor sets z to 0.
                this.m_babyImage.transform.localScale = new Vector3(this.scale, this.scale);
                this.m_babyImage.transform.localPosition = new Vector3(this.x, this.y);
                this.m_babyImage.CreateBabyRenderer();
                UICoroutine.uiCoroutine.StartCoroutine(CreatePlayer());
            }
            else
            {
                Debug.LogError("UI_Baby_AlbumItem   m_config    null");
                UIMessageMgr.ShowMsgWait(false, "");
            }
        }

        /// <summary>
        /// These three properties fall back to scale 1 and position 0,0 when no config is loaded.
        /// </summary>
        public float scale
        {
            get
            {
                return m_config != null ? m_config.f_Scale : 1.0f;
            }
        }

        public int x
        {
            get
            {
                return m_config != null ? m_config.f_Position_X : 0;
            }
        }

        public int y
        {
            get
            {
                return m_config != null ? m_config.f_Position_Y : 0;
            }
        }

        IEnumerator CreatePlayer()
        {
            // Waits one frame after CreateBabyRenderer before building the model.
            yield return null;

            if (IsModelGone())
            {
                UIMessageMgr.ShowMsgWait(false, "");
                yield break;
            }

            m_babyImage.BabyRenderer.CreateModel(UnityGMClient.BabyInfo.Stage.Child, m_sex, m_clothsList);

            // Stops polling as soon as the item or its renderer is destroyed, so a closed album
            // does not leave the loop running.
            while (!IsModelGone() && m_babyImage.BabyRenderer.ShowingBaby.IsLoadComplete==false)
            {
                yield return null;
            }

            if (IsModelGone())
            {
                UIMessageMgr.ShowMsgWait(false, "");
                yield break;
            }

            m_babyImage.BabyRenderer.PlayPhotoAnim(m_config.f_Action);

            // Waits 0.2 seconds after the pose starts before activating the item; the wait
            // indicator is cleared even if the item was destroyed in the meantime.
            yield return new WaitForSeconds(0.2f);
            if (this != null)
            {
                this.gameObject.SetActive(true);
            }
            UIMessageMgr.ShowMsgWait(false, "");
        }

        /// <summary>
        /// Comparing this to null uses Unity's equality check, so it is true once the component has
        /// been destroyed.
        /// </summary>
        private bool IsModelGone()
        {
            return this == null || m_babyImage == null || m_babyImage.BabyRenderer == null;
        }

        /// <summary>
        /// The new flag is hidden locally only; reporting the photo as seen is left to the
        /// callback.
        /// </summary>
        void OnClickSelf(GameObject go)
        {
            m_newFlag.SetActive(false);
            if(photoClickCallback != null)
            {
                photoClickCallback(this);
            }
        }

        public Texture photoImage
        {
            get
            {
                return m_photo.mainTexture;
            }
        }

        /// <summary>
        /// Returns the texture that the baby renderer draws into, so it reflects the current model
        /// image.
        /// </summary>
        public Texture babyImage
        {
            get
            {
                return m_babyImage.UITextureObj.mainTexture;
            }
        }

        public uint photoId
        {
            get
            {
                return m_photoId;
            }
        }

        void OnDestroy()
        {
            Clean();
        }

        /// <summary>
        /// The photo texture is cleared only when an asset was loaded, but the baby image is always
        /// cleaned, so calling Clean twice cleans the baby image twice.
        /// </summary>
        public void Clean()
        {
            if (m_assetImage != null)
            {
                m_assetImage.Destroy();
                m_assetImage = null;
                m_photo.mainTexture = null;
            }
            m_babyImage.Clean();

        }

    }
}
