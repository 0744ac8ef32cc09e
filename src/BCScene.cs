using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// The component on each scene's root object. It keeps the scene's open layers so the back key
/// closes the newest one before leaving the scene.
/// </summary>
public class BCScene : MonoBehaviour {

	protected List<BCLayer> layers = new List<BCLayer>();
	protected Dictionary<string, object> datas;

	public virtual void AddLayer(BCLayer layer)
	{
		layer.parentScene = this;
		if (!layers.Contains(layer)) {
			layers.Add(layer);
		}
	}

	public virtual void RemoveLayer(BCLayer layer)
	{
		layers.Remove(layer);
	}

	/// <summary>
	/// Ends and switches off the newest active layer that allows the back key (an open popup closes
	/// as a "close" press); with none, pops the scene.
	/// </summary>
	public virtual void BackPressed()
	{
		for (int i = layers.Count - 1; i >= 0; --i) {
			BCLayer layer = layers[i];
			if (layer.backKeyEnable && layer.gameObject.activeInHierarchy) {
				layer.EndLayer();
				layer.gameObject.SetActive(false);
				return;
			}
		}
		BCSceneManager.Instance.Action(BCSceneManager.ACTION.ACTION_POP);
	}

	public virtual void StartWithData(Dictionary<string, object> datas)
	{
		this.datas = datas;
	}
}
