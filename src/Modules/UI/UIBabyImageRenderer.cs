/*
 * Renders 3D baby models off-screen into a render texture that UI widgets display. Create records
 * the texture type in a static field, then adds the component; Awake runs inside AddComponent, so
 * it builds the camera and texture sized for that type. The CreateModel overloads reduce to a
 * model ID plus clothing list, then start an asynchronous load whose callback parents the model
 * under this object. Only one baby is shown and updated per frame. The costume, rotation and
 * animation calls act on that baby, or on a passed one once it has loaded.
 */
using UnityEngine;
using System.Collections.Generic;
using ClientData;
using UnityGMClient;
using UnityGMClient.Network.Utility;
using Common;

namespace Modules.UI
{
    public class UIBabyImageRenderer : MonoBehaviour
    {
        /// <summary>
        /// Camera sits 4.5 units in front of the model origin and is turned 180 degrees so it looks
        /// back at the models parked at this object's local origin.
        /// </summary>
        public static Vector3 CameraLocalPos = new Vector3(0f, 0.5f, 4.5f);
        public static Vector3 CameraLocalRot = new Vector3(0, 180);
        public static int ImageWidth = 720;
        public static int ImageHeight = 720;
        public static int AlbumImageWidth = 500;
        public static int AlbumImageHeight = 500;
        public static int StudyImageWidth = 1440;
        public static int StudyImageHeight = 720;

        public static uint ChildEatActionID = 5031;
        public static uint BabyEatActionID = 5001;

        /// <summary>
        /// Static, so CreateModel also reads it and follows the type passed to the most recent
        /// Create call, not necessarily the one this instance was built with.
        /// </summary>
        private static BabyTextureType m_type;

        /// <summary>
        /// Holds every live renderer; Awake uses each renderer's index to spread them apart in
        /// world space.
        /// </summary>
        private static List<UIBabyImageRenderer> s_list = new List<UIBabyImageRenderer>();

        private List<Baby.Baby> m_babies = new List<Baby.Baby>();

        private Camera m_camera;

        private RenderTexture m_renderTexture;

        private Baby.Baby m_showingBaby;

        private Baby.BabyAnimationCard card;

        /// <summary>
        /// 宝贝图片
        /// </summary>
        public RenderTexture BabyImage { get { return m_renderTexture; } }
        public Baby.Baby ShowingBaby { get { return m_showingBaby; } }

        /// <summary>
        /// 申请
        /// </summary>
        public static UIBabyImageRenderer Create(BabyTextureType type)
        {
            // Must be set before AddComponent, because Awake (and so CreateRenderTexture) runs
            // during that call and reads this field.
            m_type = type;

            GameObject go = new GameObject("BabyTextureRenderer");

            // 添加脚本
            return go.AddComponent<UIBabyImageRenderer>();

        }

        void Awake()
        {
            s_list.Add(this);
            // Each renderer sits at (158, 535, 547) times its 1-based index, e.g. the second at
            // (316, 1070, 1094). Neighbours are about 781 units apart, far beyond the camera's
            // 10-unit far clip, so one camera never sees another renderer's models.
            for (int i = 0; i < s_list.Count; i++)
                s_list[i].transform.position = new Vector3(158, 535, 547) * (i + 1);
            m_camera = CreateCamera();
            m_renderTexture = CreateRenderTexture();
            m_camera.targetTexture = m_renderTexture;
            Common.AppInterface.GUIModule.GetUIModelLight(0.75f);
        }

        Camera CreateCamera()
        {
            // The camera is a child of this renderer, so it moves with the position assigned in
            // Awake.
            Camera camera = new GameObject("BabyCamera")
            { transform = { parent = transform, localPosition = CameraLocalPos, localRotation = Quaternion.Euler(CameraLocalRot), localScale = Vector3.zero } }.AddComponent<Camera>();

            camera.clearFlags = CameraClearFlags.SolidColor;
            // The fully transparent clear colour lets the UI behind the texture show wherever no
            // model is drawn.
            camera.backgroundColor = new Color(0, 0, 0, 0);
            camera.depth = -2;
            // Layer mask with bits 0 and 10 set, so only objects on those two layers are drawn.
            camera.cullingMask = 1024 + 1;
            // The narrow 15-degree view and the 1 to 10 clip range frame a small model about 4.5
            // units away.
            camera.fieldOfView = 15;
            camera.nearClipPlane = 1;
            camera.farClipPlane = 10;
            camera.useOcclusionCulling = true;
            camera.allowHDR = true;
            camera.allowMSAA = true;

            return camera;
        }

        RenderTexture CreateRenderTexture()
        {
            RenderTexture renderTexture;
            if (m_type == BabyTextureType.Photo)
            {
                // Temporary textures come from Unity's pool with a 24-bit depth buffer and must go
                // back through ReleaseTemporary, which OnDestroy does.
                renderTexture = RenderTexture.GetTemporary(AlbumImageWidth, AlbumImageHeight, 24);
            }
            else if (m_type == BabyTextureType.Study)
            {
                renderTexture = RenderTexture.GetTemporary(StudyImageWidth, StudyImageHeight, 24);
            }
            else
            {
                renderTexture = RenderTexture.GetTemporary(ImageWidth, ImageHeight, 24);
            }
            renderTexture.antiAliasing = 2;

            renderTexture.filterMode = FilterMode.Bilinear;
            renderTexture.wrapMode = TextureWrapMode.Clamp;

            return renderTexture;
        }

        /// <summary>
        /// 创建模型
        /// </summary>
        /// <param name="modelID"></param>
        /// <param name="putOnItems"></param>
        public Baby.Baby CreateModel(uint modelID, List<uint> putOnItems)
        {
            Baby.Baby baby = new Baby.Baby(modelID);

            // Photo-type renderers mark their babies static; the other types leave them dynamic.
            if (m_type == BabyTextureType.Photo)
            {
                baby.isStatic = true;
            }
            else
            {
                baby.isStatic = false;
            }

            // The first baby added becomes the shown one; later babies start hidden until ShowBaby
            // selects them.
            if (m_babies.Count == 0)
            {
                m_showingBaby = baby;
            }
            m_babies.Add(baby);
            List<uint> clothItemIds = null;
            // A null or empty list becomes null, so BeginLoad gets null rather than an empty list;
            // a non-empty list is copied.
            if (putOnItems != null && putOnItems.Count > 0)
            {
                clothItemIds = new List<uint>(putOnItems);
            }
            baby.BeginLoad(clothItemIds, (ownerID) =>
            {
                // The name uses the list count when loading finishes, not the order of creation,
                // so two babies that finish after both were added get the same name.
                baby.gameObject.name = "Baby_" + m_babies.Count;
                baby.gameObject.transform.parent = transform;
                baby.gameObject.transform.localPosition = Vector3.zero;
                baby.gameObject.transform.localScale = Vector3.one;
                CommonFunc.SetLayer(baby.gameObject, GameLayer.GLUIRenderTextureObj);
                // Re-running ShowBaby after each load hides or shows the newly loaded model,
                // because ShowBaby skips babies still loading.
                if (m_showingBaby != null)
                {
                    ShowBaby(m_showingBaby);
                }
            });
            return baby;
        }
        /// <summary>
        /// Maps stage and sex to a model ID and then behaves like the model-ID overload.
        /// </summary>
        public Baby.Baby CreateModel(UnityGMClient.BabyInfo.Stage stage, ClientData.Sex_Type sex, List<uint> putOnItems = null)
        {
            uint modelID = Baby.BabyHouseScene.GetModelID(stage, sex);

            return CreateModel(modelID, putOnItems);

        }

        /// <summary>
        /// 创建模型
        /// </summary>
        /// <param name="babyID"></param>
        public Baby.Baby CreateModel(uint babyID)
        {
            var babyInfo = CSingleton<ClientBaby>.Singleton.GetBabyByID(babyID);

            if (babyInfo != null)
            {
                return CreateModel(babyInfo.EnumStage, babyInfo.EnumSex, babyInfo.ClothTypesClone);
            }
            else
            {
                return null;
            }
        }
        /// <summary>
        /// 创建模型
        /// </summary>
        /// <param name="babyInfo"></param>
        public Baby.Baby CreateModel(BabyInfo babyInfo)
        {
            if (babyInfo != null)
            {
                List<uint> putOnItems = babyInfo.ClothTypesClone;//穿戴id列表 

                return CreateModel(babyInfo.modelId, putOnItems);
            }
            return null;
        }

        /// <summary>
        /// Only loaded babies are activated or hidden, and every loaded baby restarts its idle
        /// animation. Unloaded ones are handled later by their load callback. If the argument is
        /// not in the list, all loaded babies are hidden and the shown baby stays unchanged.
        /// </summary>
        public void ShowBaby(Baby.Baby baby)
        {
            for (int i = 0; i < m_babies.Count; i++)
            {
                Baby.Baby b = m_babies[i];
                bool isShowing = (b == baby);
                if (b.IsLoadComplete)
                {
                    b.gameObject.SetActive(isShowing);
                    b.PlayIdleAnim();
                }
                if (isShowing)
                {
                    m_showingBaby = b;
                }
            }
        }


        /// <summary>
        /// 为模型替换装备
        /// </summary>
        /// <param name="baby"></param>
        /// <param name="item"></param>
        public void PutOnOneCostumes(Baby.Baby baby, ClientData.ClientItemData item)
        {
            // Nothing happens unless the baby has finished loading and the item matches the baby's
            // sex. Otherwise the single item is loaded onto the baby and a try-on animation for
            // its slot plays.
            if (baby != null && baby.IsLoadComplete && item != null && item.ComparedToSex(baby.BabySex))
            {
                baby.LoadAndPutOnCostume(new List<uint> { item.ItemID });
                PlayModleTryOnAnimation(baby, (ItemCloth_3rdType)item.GetClothPos());
            }
        }

        /// <summary>
        /// 为模型替换装备
        /// </summary>
        /// <param name="item"></param>
        public void PutOnOneCostumes(ClientData.ClientItemData item)
        {
            if (m_showingBaby != null)
            {
                PutOnOneCostumes(m_showingBaby, item);
            }
        }

        /// <summary>
        /// Coats and full outfits, head-area slots, foot and leg slots, and pants each map to one
        /// animation state. Any other slot plays nothing.
        /// </summary>
        void PlayModleTryOnAnimation(Baby.Baby model, ItemCloth_3rdType type)
        {
            switch (type)
            {
                case ItemCloth_3rdType.Coat:
                case ItemCloth_3rdType.All:
                    model.PlayOnceOptionalAnimState("child_sc_shangyi");
                    break;
                case ItemCloth_3rdType.Hair:
                case ItemCloth_3rdType.Top:
                case ItemCloth_3rdType.Face:
                case ItemCloth_3rdType.Finish:
                    model.PlayOnceOptionalAnimState("child_sc_faxing");
                    break;
                case ItemCloth_3rdType.Shoes:
                case ItemCloth_3rdType.Leglet:
                case ItemCloth_3rdType.Socks:
                    model.PlayOnceOptionalAnimState("child_sc_xiezi");
                    break;
                case ItemCloth_3rdType.Pants:
                    model.PlayOnceOptionalAnimState("child_sc_kuzi");
                    break;
            }
        }

        /// <summary>
        /// 为模型脱掉装备
        /// </summary>
        /// <param name="baby"></param>
        /// <param name="item"></param>
        public void PutOffOneCostumes(Baby.Baby baby, ClientData.ClientItemData item)
        {
            // Uses the same guards as putting on, and removes whatever occupies the slot given by
            // the item's f_Type2 config value.
            if (baby != null && baby.IsLoadComplete && item != null && item.ComparedToSex(baby.BabySex))
            {
                baby.PutOffOneCostume((ItemCloth_3rdType)item.ConfigData.f_Type2);
            }
        }

        /// <summary>
        /// 为模型脱掉装备
        /// </summary>
        /// <param name="item"></param>
        public void PutOffOneCostumes(ClientData.ClientItemData item)
        {
            if (m_showingBaby != null)
            {
                PutOffOneCostumes(m_showingBaby, item);
            }
        }

        /// <summary>
        /// 旋转模型
        /// </summary>
        /// <param name="baby"></param>
        /// <param name="deltaX"></param>
        public void RotateBaby(Baby.Baby baby, float deltaX)
        {
            // Only the yaw changes: the current Y angle minus deltaX, e.g. Y 30 with deltaX 10
            // gives 20. Any X or Z tilt is reset to zero.
            if (baby != null && baby.IsLoadComplete)
            {
                Transform trans = baby.gameObject.transform;
                float rotateY = trans.localRotation.eulerAngles.y;
                rotateY -= deltaX;
                trans.localRotation = Quaternion.Euler(0, rotateY, 0);
            }
        }

        /// <summary>
        /// 旋转模型
        /// </summary>
        /// <param name="deltaX"></param>
        public void RotateBaby(float deltaX)
        {
            if (m_showingBaby != null)
            {
                RotateBaby(m_showingBaby, deltaX);
            }
        }

        /// <summary>
        /// Only the shown baby gets per-frame updates; hidden babies are not updated.
        /// </summary>
        void Update()
        {
            if (m_showingBaby != null)
            {
                m_showingBaby.Update();
            }
        }

        public void PlayEatAnim(bool isChild)
        {
            PlayAnimation(isChild ? ChildEatActionID : BabyEatActionID);
        }

        /// <summary>
        /// 播放有知识页面动画
        /// </summary>
        public void PlayStudyLanuage()
        {
            PlayAnimation(5037);
        }

        /// <summary>
        /// 播放运动页面动画
        /// </summary>
        public void PlayStudySport()
        {
            PlayAnimation(5038);
        }

        /// <summary>
        /// 播放DIY页面动画
        /// </summary>
        public void PlayStudyDiy()
        {
            PlayAnimation(5039);
        }

        /// <summary>
        /// The card is kept in a field so EndAnimation can stop the most recently started card
        /// animation.
        /// </summary>
        void PlayAnimation(uint id)
        {
            if (m_showingBaby == null)
                return;

            card = new Baby.BabyAnimationCard(id);
            m_showingBaby.PlayCardAnimation(card);
        }

        //结束动画
        public void EndAnimation()
        {
            if (m_showingBaby == null)
                return;

            // Stops the last card from PlayAnimation or PlayPhotoAnim. If none was ever started,
            // the card passed is null.
            m_showingBaby.StopCardAnimation(card);
        }

        public void PlayPhotoAnim(string name)
        {
            if (m_showingBaby == null)
                return;

            card = new Baby.BabyAnimationCard(name);
            m_showingBaby.PlayCardAnimation(card);
        }

        /// <summary>
        /// Destroying the GameObject triggers OnDestroy, which releases the camera, the texture and
        /// the babies.
        /// </summary>
        public void Destroy()
        {
            if (gameObject)
            {
                GameObject.Destroy(gameObject);
            }
        }

        void OnDestroy()
        {
            // Removal from the shared list does not move the remaining renderers; their positions
            // change only when the next renderer is created.
            s_list.Remove(this);
            if (m_camera)
            {
                GameObject.Destroy(m_camera.gameObject);
            }
            if (m_renderTexture)
            {
                // Returns the texture to Unity's temporary pool and clears the field, so BabyImage
                // returns null from then on.
                RenderTexture.ReleaseTemporary(m_renderTexture);
                m_renderTexture = null;
            }
            for (int i = 0; i < m_babies.Count; i++)
            {
                m_babies[i].Destroy();
            }
            m_babies.Clear();
            m_babies = null;
        }
    }
}
