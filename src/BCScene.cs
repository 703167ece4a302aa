using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// 씬의 base. 열린 레이어(팝업)를 추가된 순서로 가진다. 마지막이 맨 위.
/// </summary>
public class BCScene : MonoBehaviour
{
	private List<BCLayer> mLayers = new List<BCLayer>();

	public virtual void StartWithData(Dictionary<string, object> datas)
	{
	}

	/// <summary>
	/// 레이어가 있으면 맨 위 레이어만 닫는다(backKeyEnable 일 때). 없으면 씬을 끝낸다.
	/// </summary>
	public virtual void BackPressed()
	{
		if (mLayers.Count > 0)
		{
			BCLayer top = mLayers[mLayers.Count - 1];
			if (top.backKeyEnable)
			{
				top.EndLayer();
			}
			return;
		}

		EndScene();
	}

	public virtual void EndScene()
	{
		BCSceneManager.Instance.Action(BCSceneManager.ACTION.ACTION_POP);
	}

	public void AddLayer(BCLayer layer)
	{
		if (mLayers.Contains(layer))
			return;

		layer.parentScene = this;
		mLayers.Add(layer);
		layer.StartLayer();
	}

	public void RemoveLayer(BCLayer layer)
	{
		mLayers.Remove(layer);
	}

	/// <summary>
	/// 맨 위부터 EndLayer. EndLayer 가 새로 연 레이어도 닫는다.
	/// </summary>
	public void RemoveLayerAll()
	{
		for (int round = 0; round < 10 && mLayers.Count > 0; round++)
		{
			List<BCLayer> layers = new List<BCLayer>(mLayers);
			mLayers.Clear();
			for (int i = layers.Count - 1; i >= 0; i--)
			{
				if (layers[i] != null)
					layers[i].EndLayer();
			}
		}
	}

	public int LayerCount()
	{
		return mLayers.Count;
	}

	public int GetLayerCount()
	{
		return mLayers.Count;
	}
}
