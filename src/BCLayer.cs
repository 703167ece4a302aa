using UnityEngine;

/// <summary>
/// 팝업, 커버의 base. BCScene.AddLayer 만 StartLayer 를 부른다.
/// </summary>
public class BCLayer : MonoBehaviour
{
	public bool backKeyEnable = true;

	/// <summary>
	/// AddLayer 가 설정하는 소속 씬
	/// </summary>
	public BCScene parentScene { get; set; }

	public virtual void StartLayer()
	{
	}

	/// <summary>
	/// 소속 씬의 목록에서 빠진다. 두 번 불리거나 AddLayer 된 적이 없어도 안전하다.
	/// </summary>
	public virtual void EndLayer()
	{
		if (parentScene != null)
		{
			parentScene.RemoveLayer(this);
			parentScene = null;
		}
	}
}
