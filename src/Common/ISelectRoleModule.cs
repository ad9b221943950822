/*
 * Declares the role-selection module: starting selection, reaching its SelectRole object,
 * render-texture camera setup and disposal.
 */
using SelectRole;

namespace Common
{
    /// <summary>
    /// 选人模块
    /// </summary>
    public interface ISelectRoleModule : IModule
    {
        
        SelectRole.SelectRole GetSelectRole();

        /// 开始选人
        void StartSelectRole();

        void CameraRenderTexture();

        void Dispose();
    }
}
