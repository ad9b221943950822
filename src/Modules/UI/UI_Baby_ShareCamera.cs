/*
 * Renders the attached camera once into a screen-sized RenderTexture, copies a rect-sized block of
 * it into an RGB texture, writes that as BabyShare.png under the persistent data path and then
 * calls back. It runs as a coroutine, and the callback fires after the file is written.
 */
using System.Collections;
using System.IO;
using UnityEngine;

namespace Modules.UI
{
    public class UI_Baby_ShareCamera : MonoBehaviour
    {
        private Camera m_camera;

        void Start()
        {
            m_camera = GetComponent<Camera>();
        }
        
        public IEnumerator CaptureCamera(Rect rect, System.Action callback)
        {
            // Waits one frame before capturing.
            yield return null;
            
            // 创建一个RenderTexture对象
            RenderTexture rt = new RenderTexture(Screen.width, Screen.height, 0);

            // 临时设置相关相机的targetTexture为rt, 并手动渲染相关相机
            m_camera.targetTexture = rt;
            m_camera.Render();

            // 激活这个rt, 并从中中读取像素。
            RenderTexture.active = rt;
            Texture2D screenShot =
                new Texture2D((int) rect.width, (int) rect.height, TextureFormat.RGB24, false);
            screenShot.ReadPixels(new Rect(50, 30, rect.width, rect.height), 0, 0);
            screenShot.Apply();

            // 重置相关参数，以使用camera继续在屏幕上显示
            m_camera.targetTexture = null;
            RenderTexture.active = null;
            GameObject.Destroy(rt);

            // 最后将这些纹理数据，生成一个png图片文件
            byte[] bytes = screenShot.EncodeToPNG();
            string filename = Application.persistentDataPath + "/BabyShare.png";
            File.WriteAllBytes(filename, bytes);

            callback();
        }
    }
}
