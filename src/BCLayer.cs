/*
 * Each time this component is enabled it adds itself to the current scene, if any scene exists.
 * When disabled it leaves that scene and closes any popup still showing.
 */
using UnityEngine;

public class BCLayer : MonoBehaviour {
	
	public int groupId = 0 ;
	
	private BCScene _parentScene;
	
	public bool backKeyEnable = true;
	
	public BCScene parentScene
	{
		get
		{
			return _parentScene;
		}
		set
		{
			_parentScene = value;
		}
	}
	void OnEnable()
	{
		if(BCSceneManager.Instance.SceneCount() > 0)
		{
			BCSceneManager.Instance.AddLayerForCurrentScene(this);
		}
	}
	void OnDisable()
	{
		EndLayer();
	}
	
	public virtual void StartLayer()
	{
		
	}
	public virtual void EndLayer()
	{
		if(parentScene!=null)
		{
			parentScene.RemoveLayer(this);
			// Clearing the reference makes a second EndLayer call do nothing, such as the
			// OnDisable that follows a direct call.
			parentScene = null;
			// The popup is closed with false, as if dismissed, and only when this layer still had
			// a scene.
			if(MonoSingleton<Main>.Instance.popup.checkGameobject!=null && MonoSingleton<Main>.Instance.popup.checkGameobject.activeSelf)
			{
				Debug.LogWarning("PopUp BackPress");
				MonoSingleton<Main>.Instance.popup.ClosPopUP(false);
				MonoSingleton<Main>.Instance.popup.checkGameobject=null;
			}
		}
	}
}
