/*
 * Places objects at screen edges or corners in viewport terms and cascades the placement to child
 * anchors. Each child starts from its parent's viewport offset.
 */
using UnityEngine;


public class ScreenAnchor : MonoBehaviour
{
    public enum Side
    {
        TopLeft,
        Top,
        TopRight,
        Left,
        Center,
        Right,
        BottomLeft,
        Bottom,
        BottomRight,
    }
	
	//-----------------------//

	[SerializeField] Side side;
	public Vector3 Offset { get; private set; }

	[SerializeField, Range(-1.0f, 1.0f)] float mergeXRate;
	[SerializeField, Range(-1.0f, 1.0f)] float mergeYRate;


	//-----------------------//

	ScreenAnchor[] children;
	
	//-----------------------//

	
	public void Initialize()
	{
		// Roots start from the viewport centre (0.5, 0.5) and keep their current z.
		this.transform.position = this.CalcPosition(VectorExtension.SetZ(Vector3.one * 0.5f, this.transform.position.z));
	}
	
	//-----------------------//
	
	public void UpdatePosition(ScreenAnchor parent)
	{
		this.transform.position = this.CalcPosition(parent.Offset);
		this.UpdateChildrenPositions();
	}
	
	//----------------------//
	
	public void UpdateChildrenPositions()
	{
		this.children = MyUtil.GetChildren<ScreenAnchor>(this.transform);
		foreach(var child in this.children)
		{
			child.UpdatePosition(this);
		}
	}
	
	//-----------------------//
	
	Vector3 CalcPosition(Vector3 baseVector)
	{
		Vector3 v = baseVector;
		// Side names combine, so TopRight from the centre becomes (1, 1). Top alters only y, and
		// Center leaves the base unchanged.
		if(this.side.ToString().Contains("Top")){
			v = v.SetY(1);
		}
		if(this.side.ToString().Contains("Bottom")){
			v = v.SetY(0);
		}
		if(this.side.ToString().Contains("Left")){
			v = v.SetX(0);
		}
		if(this.side.ToString().Contains("Right")){
			v = v.SetX(1);
		}

		v = v.Merge(this.mergeXRate, this.mergeYRate);
		// Stored before conversion so that children receive the viewport vector, not the world
		// position.
		this.Offset = v;
		return MyUtil.Screen.ViewportToWorld(v);
	}

}
