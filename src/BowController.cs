using UnityEngine;


public class BowController : MonoBehaviour
{
	[SerializeField] private Transform stringPoint;
	[SerializeField] private float pullLength = 1.5f;

	private float rate;


	public void Initialize()
	{
		Release();
	}


	public void Pull(float rate)
	{
		this.rate = Mathf.Clamp01(rate);
		UpdateStringPoints();
	}


	public void Release()
	{
		Pull(0f);
	}


	/// 弦の中央を引いた分だけ下げる
	public void UpdateStringPoints()
	{
		stringPoint.localPosition = stringPoint.localPosition.SetY(-rate * pullLength);
	}
}
