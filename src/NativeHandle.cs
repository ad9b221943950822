/*
 * Wraps calls into an Android Java plugin so an avatar image can be picked from the photo library
 * or the camera. Both methods validate their string arguments, create the plugin object if it is
 * missing, and call a static Java method with the target names, folder, file name and size.
 */
using UnityEngine;
using System;

public class NativeHandle
{

    static AndroidJavaObject _mainActivity;
    /// <summary>
    /// This is static, so all NativeHandle instances share one plugin object, and each constructor
    /// call replaces it with a new one.
    /// </summary>
    static AndroidJavaObject _plugin;

    public NativeHandle()
    {
        _plugin = new AndroidJavaObject(GameConfig.AndroidJavaObjectName_Plugin);
    }
    /// <summary>
    /// 设置头像从相册
    /// </summary>
    /// <param name="strFuncName"></param>
    public void SetAvaterFromPhotoLibrary(string strObjectName, string strFuncName, string folderName, string strFileName, int size, Action pcCallBack)
    {

        // Any null or empty string stops the method with a log message and no Java call. size is
        // passed through without a check.
        if (string.IsNullOrEmpty(strObjectName) || string.IsNullOrEmpty(strFuncName) || string.IsNullOrEmpty(strFileName) || string.IsNullOrEmpty(folderName))
        {
            Debug.Log("NativeHandle::SettingAvaterFormMobile params is invalid");
            return;
        }

        if (_plugin == null)
        {
            _plugin = new AndroidJavaObject(GameConfig.AndroidJavaObjectName_Plugin);
        }

        _plugin.CallStatic("SettingAvaterFromPhotoLibrary", strObjectName, strFuncName, folderName, strFileName, size);
    }
    /// <summary>
    /// 设置头像从相机
    /// </summary>
    /// <param name="strObjectName"></param>
    /// <param name="strFuncName"></param>
    /// <param name="strFileName"></param>
    public void SetAvaterFromCamera(string strObjectName, string strFuncName, string folderName, string strFileName, int size)
    {

        if (string.IsNullOrEmpty(strObjectName) || string.IsNullOrEmpty(strFuncName) || string.IsNullOrEmpty(strFileName) || string.IsNullOrEmpty(folderName))
        {
            Debug.Log("NativeHandle::SettingAvaterFormMobile params is invalid");
            return;
        }

        if (_plugin == null)
        {
            _plugin = new AndroidJavaObject(GameConfig.AndroidJavaObjectName_Plugin);
        }

        _plugin.CallStatic("SettingAvaterFromCamera", strObjectName, strFuncName, folderName, strFileName, size);
    }
}
