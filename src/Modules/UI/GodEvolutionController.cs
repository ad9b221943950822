/*
 * Plays the god evolution effect: an effect prefab plus the current and next god models, rendered
 * by the effect's own camera into a screen-sized render texture. Init starts three asynchronous
 * loads that all report to OnLoadComplete. The third report builds the scene and invokes the
 * caller's callback. After that, Show runs as a coroutine to swap the models, and Hide frees the
 * texture, models and effect.
 */
using Common;
using NewPlayer;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityGMClient;

/// <summary>
/// 神进化Effect
/// </summary>
namespace Modules.UI
{
    public class GodEvolutionController : MonoBehaviour
    {
        public Camera ca;

        public GameObject lightObj;

        public Transform godRoot;

        private RenderTexture rtt;

        private EffectAssetItem evolveAsset;

        private GameObject effObj;

        private Player curGod;

        private Player nextGod;

        private int loadCount;

        private int maxCount;

        private System.Action onLoadComplete;

        public void Init(uint nowGodId,uint nextGodId,System.Action loadComplete)
        {
            this.onLoadComplete = loadComplete;

            if(Common.AppInterface.GUIModule.PlayerManager == null)
            {
                // The extra light is turned on only when no player manager exists.
                lightObj.SetActive(true);
            }
            else
            {
                lightObj.SetActive(false);
            }

            loadCount = 0;
            // Three loads report here: the effect, the current god and the next god. If either god
            // ID has no config, only two reports arrive and the callback never runs.
            maxCount = 3;
            evolveAsset = new EffectAssetItem(EffectAssetHelp.Subfolder_Scene_God, "clothfx_50323_jinhua");
            evolveAsset.Load(OnLoadComplete);

            Item_t_god nowGodCfg = Config_t_god.Singleton.GetConfig(nowGodId);
            if (nowGodCfg != null)
            {
                curGod = new Player(nowGodCfg.f_ModeResource, 0, new List<string>());
                curGod.BeginLoad(OnLoadComplete, null);
            }

            Item_t_god nextGodCfg = Config_t_god.Singleton.GetConfig(nextGodId);
            if (nextGodCfg != null)
            {
                nextGod = new Player(nextGodCfg.f_ModeResource, 0, new List<string>());
                nextGod.BeginLoad(OnLoadComplete, null);
            }
        }

        void OnLoadComplete()
        {
            loadCount++;
            if(loadCount ==  maxCount)
            {
                //优先效果的Camera
                effObj = Instantiate(evolveAsset.Prefab) as GameObject;
                effObj.transform.parent = transform;
                effObj.transform.localPosition = Vector3.zero;
                effObj.transform.localRotation = Quaternion.identity;
                effObj.transform.localScale = Vector3.one    ;

                // The camera is found by a fixed path inside the effect prefab. Its background
                // alpha is forced to 1 so the texture is opaque.
                ca = effObj.transform.Find("GameObject/Camera_FX/Camera_JinglingJH").GetComponent<Camera>();
                Color caBgColor = ca.backgroundColor;
                caBgColor.a = 1.0f;
                ca.backgroundColor = caBgColor;
                // This is a screen-sized temporary texture with a 24-bit depth buffer, so Hide
                // must return it with ReleaseTemporary.
                rtt = RenderTexture.GetTemporary(Screen.width, Screen.height, 24, RenderTextureFormat.ARGB32, RenderTextureReadWrite.Linear, 1);
                rtt.antiAliasing = 2;
                rtt.filterMode = FilterMode.Bilinear;
                rtt.wrapMode = TextureWrapMode.Clamp;
                ca.targetTexture = rtt;

                // The camera renders only layer 10. SetLayer below moves this whole hierarchy,
                // models included, onto that layer.
                ca.cullingMask = (1 << 10);

                curGod.transform.parent = godRoot;
                nextGod.transform.parent = godRoot;

                curGod.transform.localPosition = Vector3.zero;
                curGod.transform.localRotation = Quaternion.identity;

                nextGod.transform.localPosition = Vector3.zero;
                nextGod.transform.localRotation = Quaternion.identity;
                
                // Both models start hidden, and Show decides when each appears.
                curGod.gameObject.SetActive(false);
                nextGod.gameObject.SetActive(false);
                NGUITools.SetLayer(gameObject, 10);

                if (onLoadComplete != null) onLoadComplete();
            }
        }

        /// <summary>
        /// Requires a completed Init. The current god shows for 6.5 seconds, then the next god for
        /// 2 seconds before the coroutine ends.
        /// </summary>
        public IEnumerator Show()
        {
            curGod.gameObject.SetActive(true);

            yield return new WaitForSeconds(6.5f);

            curGod.gameObject.SetActive(false);

            nextGod.gameObject.SetActive(true);

            yield return new WaitForSeconds(2.0f);
        }

        public void Hide()
        {
            if(rtt != null)
            {
                RenderTexture.ReleaseTemporary(rtt);
                rtt = null;
            }
            
            // Both models are used directly here, so Hide belongs after a completed Init.
            curGod.Destroy();
            nextGod.Destroy();

            evolveAsset.Destroy();
            ca = null;
        }


    }
}
