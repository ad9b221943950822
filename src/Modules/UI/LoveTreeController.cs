/*
 * Loads one stage model asset once, places an instance of it at a fixed local offset on layer 10,
 * and keeps its "Taoshu_FX" child effect hidden until ShowAnim turns it on. The asset load is
 * asynchronous: IsLoadFinished becomes true only after OnLoadModelHandel runs, and ShowAnim does
 * nothing before then because the effect object is still null. ShowAnim starts a coroutine on the
 * shared UI runner that, 1.5 seconds later, calls the callback and hides the effect. Dispose
 * destroys the instance and the asset and clears the finished flag.
 */
using Common;
using UnityEngine;

namespace Modules.UI
{
public class LoveTreeController
{
	GameObject m_modelRoot;
	ModelAssetItem m_modelAsset;
	bool m_isLoadModelFinished = false;
	
	GameObject m_animObj;
	
	public bool IsLoadFinished
	{
		get
		{
			return m_isLoadModelFinished;	
		}
	}
	
	public void LoadModel()
	{
		// The null check makes repeated calls start only one load.
		if(m_modelAsset==null)
		{
			m_modelAsset = new ModelAssetItem(ModelAssetHelp.SubFolder_Stage,"Taoshu");
			m_modelAsset.Load(OnLoadModelHandel);
		}
	}
	
	void OnLoadModelHandel()
	{
		m_modelRoot = GameObject.Instantiate(m_modelAsset.Prefab) as GameObject;
		m_modelRoot.transform.localPosition = new Vector3(-200f,0,0);
		m_modelRoot.transform.localRotation = Quaternion.identity;
		m_modelRoot.transform.localScale = Vector3.one;
		
		NGUITools.SetLayer(m_modelRoot,10);

		//关闭摄像机音频监听
		m_modelRoot.transform.Find("Camera").GetComponent<AudioListener>().enabled = false;
		
		m_animObj = m_modelRoot.transform.Find("Taoshu_FX").gameObject;
		HideAnim();
		
		m_modelRoot.SetActive(true);
		m_isLoadModelFinished = true;
	}
	
	public void ShowAnim(System.Action cb)
	{
		if(m_animObj != null)
		{
			m_animObj.SetActive(true);
			UICoroutine.uiCoroutine.StartCoroutine(ShowAnimFinish(cb));
		}
	}
	
	System.Collections.IEnumerator ShowAnimFinish(System.Action cb)
	{
		yield return new WaitForSeconds(1.5f);
		// The effect is hidden only when a callback was passed; with null it stays visible.
		if(cb != null)
		{
			cb();
			HideAnim();
		}
	}
	
	public void HideAnim()
	{
		if(m_animObj != null)
		{
			m_animObj.SetActive(false);
		}
	}

	
	public void Dispose()
	{
		if(m_modelRoot!=null)
		{
			GameObject.Destroy(m_modelRoot);
			
		}
		if(m_modelAsset!=null)
		{
			m_modelAsset.Destroy();
		}
		m_isLoadModelFinished = false;
	}
}
}
