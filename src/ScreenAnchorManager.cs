/*
 * On Awake, positions each root anchor and then its descendants, which depend on the root's
 * Offset.
 */
using UnityEngine;

public class ScreenAnchorManager : MonoBehaviour
{
	[SerializeField] ScreenAnchor[] roots;
	
	//-----------------------//

	void Awake()
	{
		foreach(var anchor in roots)
		{
			anchor.Initialize();
			anchor.UpdateChildrenPositions();
		}
	}
}
