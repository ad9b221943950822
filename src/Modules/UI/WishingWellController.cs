using System.Collections;
using ClientData;
using Common;
using UnityEngine;

namespace Modules.UI
{
    /// <summary>
    /// 许愿池: the wishing well's stage with its camera, the spirit and angel statues and the
    /// coins of each. The window drags a coin, throws it and moves the camera; each move tells the
    /// window, by message, when it is done.
    /// </summary>
    public class WishingWellController
    {
        /// <summary>Seconds a camera move takes.</summary>
        public const float CameraMoveTime = 1f;

        private ModelAssetItem m_ModelAsset;
        private GameObject m_Root;
        private eWishingWellType m_CoinType;

        public eWishingWellCallType countType = eWishingWellCallType.One;

        public bool IsLoadFinished { get; private set; }

        public GameObject Root
        {
            get { return m_Root; }
        }

        private Transform Find(string path)
        {
            return m_Root.transform.Find(path);
        }

        public Camera Camera
        {
            get { return Find("Camera").GetComponent<Camera>(); }
        }

        public void LoadModel()
        {
            if (m_ModelAsset != null)
            {
                return;
            }
            m_ModelAsset = new ModelAssetItem(ModelAssetHelp.SubFolder_Wishing, "XuYuanChi");
            m_ModelAsset.Load(() =>
            {
                m_Root = Object.Instantiate(m_ModelAsset.Prefab) as GameObject;
                m_Root.name = "XuYuanChi";
                ResetAll();
                IsLoadFinished = true;
            });
        }

        public void SetCameraTargetTx(RenderTexture texture)
        {
            Camera.targetTexture = texture;
        }

        public void HideCamera()
        {
            Find("Camera").gameObject.SetActive(false);
        }

        /// <summary>Shows the spirit statue.</summary>
        public void ShowJlObject()
        {
            Find("jl").gameObject.SetActive(true);
            Find("ts").gameObject.SetActive(false);
        }

        /// <summary>Shows the angel statue.</summary>
        public void ShowTsObject()
        {
            Find("jl").gameObject.SetActive(false);
            Find("ts").gameObject.SetActive(true);
        }

        /// <summary>Takes up a coin of the well's type.</summary>
        public void ShowCoin(eWishingWellType type)
        {
            m_CoinType = type;
            Find("Coin_" + type).gameObject.SetActive(true);
        }

        /// <summary>The coin follows the finger, a metre before the camera.</summary>
        public void SetCoinPos(Vector3 screenPos)
        {
            Transform coin = Find("Coin_" + m_CoinType);
            coin.position = Camera.ScreenToWorldPoint(new Vector3(screenPos.x, screenPos.y, 1f));
        }

        /// <summary>
        /// Throws the coin into the well, the harder the faster, at most two seconds; then sends
        /// target the message.
        /// </summary>
        public void InsertCoin(float momentum, GameObject target, string message)
        {
            float time = Mathf.Clamp(2f / Mathf.Max(momentum, 1f), 0.2f, 2f);
            UICoroutine.uiCoroutine.StartCoroutine(After(time, () =>
            {
                Find("Coin_" + m_CoinType).gameObject.SetActive(false);
                target.SendMessage(message, null);
            }));
        }

        /// <summary>The coin view's momentum: its length is how hard the coin was thrown.</summary>
        public void InsertCoin(Vector3 momentum, GameObject target, string message)
        {
            InsertCoin(momentum.magnitude, target, message);
        }

        /// <summary>Moves the camera down to the water, then sends target the message.</summary>
        public void DoMoveCamera(GameObject target, string message)
        {
            Transform cam = Find("Camera");
            Vector3 to = Find("CameraTarget").position;
            UICoroutine.uiCoroutine.StartCoroutine(After(CameraMoveTime, () =>
            {
                cam.position = to;
                target.SendMessage(message, null);
            }));
        }

        public void ShowEff()
        {
            Find("Eff").gameObject.SetActive(true);
        }

        /// <summary>The coins put away, the effect off, the camera back.</summary>
        public void ResetAll()
        {
            Find("Coin_" + eWishingWellType.Sprite).gameObject.SetActive(false);
            Find("Coin_" + eWishingWellType.Angel).gameObject.SetActive(false);
            Find("Eff").gameObject.SetActive(false);
            Find("Camera").gameObject.SetActive(true);
            Find("Camera").localPosition = Find("CameraHome").localPosition;
        }

        private static IEnumerator After(float seconds, System.Action action)
        {
            yield return new WaitForSeconds(seconds);
            action();
        }

        public void Destroy()
        {
            if (m_Root != null)
            {
                Object.Destroy(m_Root);
                m_Root = null;
            }
            if (m_ModelAsset != null)
            {
                m_ModelAsset.Destroy();
                m_ModelAsset = null;
            }
            IsLoadFinished = false;
        }
    }
}
