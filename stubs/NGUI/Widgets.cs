// Stand-in for the NGUI user-interface library's widgets (UIWidget, UILabel, UISprite, UIAtlas,
// UITexture, UIInput), UIButtonMessage, TweenScale and NGUITools: a small working replacement,
// written from the game's calls. Nothing is drawn; the host shows labels and active objects.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class UIWidget : MonoBehaviour
{
	public enum Pivot { TopLeft, Top, TopRight, Left, Center, Right, BottomLeft, Bottom, BottomRight }
	public Pivot pivot = Pivot.Center;
	public Transform cachedTransform { get { return transform; } }
	public virtual void MakePixelPerfect() {}
}

public class UILabel : UIWidget
{
	public string text = string.Empty;
}

public class UIAtlas : MonoBehaviour
{
	[Serializable]
	public class Sprite
	{
		public string name;
		public Rect inner;
	}
	public List<Sprite> spriteList = new List<Sprite>();
	public Sprite GetSprite(string name) { return spriteList.FirstOrDefault(s => s.name == name); }
}

public class UISprite : UIWidget
{
	public UIAtlas atlas;
	public string spriteName;
	public UIAtlas.Sprite GetAtlasSprite() { return atlas == null ? null : atlas.GetSprite(spriteName); }

	/// <summary>Sizes the widget to its sprite's inner rect, in pixels.</summary>
	public override void MakePixelPerfect()
	{
		var sprite = GetAtlasSprite();
		if (sprite != null) cachedTransform.localScale = new Vector3(sprite.inner.width, sprite.inner.height, 1);
	}
}

public class UITexture : UIWidget
{
	public Material material;
}

public class UIInput : MonoBehaviour
{
	public UILabel label;
}

public class UIButtonMessage : MonoBehaviour
{
	public enum Trigger { OnClick }
	public GameObject target;
	public string functionName;
	public Trigger trigger = Trigger.OnClick;

	/// <summary>Sends functionName to the target (this object when none) with the button's object.</summary>
	void OnClick()
	{
		if (!enabled || trigger != Trigger.OnClick || string.IsNullOrEmpty(functionName)) return;
		(target != null ? target : gameObject).SendMessage(functionName, gameObject, SendMessageOptions.DontRequireReceiver);
	}
}

public class TweenScale : MonoBehaviour
{
	public enum Style { Once, PingPong }
	public Style style = Style.Once;
	public float duration = 1f;
	public Vector3 from = Vector3.one;
	public Vector3 to = Vector3.one;
	float factor;
	float direction;

	public void Play(bool forward)
	{
		direction = forward ? 1f : -1f;
		enabled = true;
	}

	void Update()
	{
		if (direction == 0) return;
		factor += direction * Time.deltaTime / duration;
		if (factor > 1f || factor < 0f) {
			if (style == Style.PingPong) { direction = -direction; factor = Mathf.Clamp01(factor); }
			else { factor = Mathf.Clamp01(factor); direction = 0; enabled = false; }
		}
		transform.localScale = Vector3.Lerp(from, to, factor);
	}
}

public static class NGUITools
{
	public static void SetActive(GameObject go, bool state)
	{
		if (go != null) go.SetActive(state);
	}

	/// <summary>A random int from min to max, both included.</summary>
	public static int RandomRange(int min, int max)
	{
		return min == max ? min : UnityEngine.Random.Range(min, max + 1);
	}
}
