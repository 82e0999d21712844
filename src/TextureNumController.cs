/*
 * Shows a string as a row of atlas sprites centred under a child offset transform, one sprite per
 * character. Initialize creates the offset once and clears the text. SetText reuses sprites by
 * position, creates new ones only for extra characters, hides any leftovers and then lays out the
 * visible ones.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Linq;

public class TextureNumController : MonoBehaviour
{
	[SerializeField] private UIAtlas atlas;
	
	private List<UISprite> labelSprites = new List<UISprite>();
	private UISprite[] requiredLabelSprites;
	private string[] valids = new string[] {"0", "1", "2", "3", "4", "5", "6", "7", "8", "9"};

	private Transform offset;
	

	/// <summary>
	/// Needed before SetText, which creates sprites under the offset.
	/// </summary>
	public void Initialize()
	{
		if (offset == null) {
			var offsetGO = new GameObject("offset");
			offset = offsetGO.transform;
			offset.parent = transform;
			offset.localPosition = Vector3.zero;
			offset.localScale = Vector3.one;
		}
		SetText(string.Empty);
	}
	
	
	/// <summary>
	/// Sprites are never destroyed; an empty string hides them all.
	/// </summary>
	public void SetText(string text)
	{
		for (int i = 0; i < text.Length; i++) {
			if (i >= labelSprites.Count) {
				createLabelSprite(text[i].ToString());
				continue;
			}
			SetChar(labelSprites[i], text[i].ToString());
		}

		for (int i = text.Length; i < labelSprites.Count; i++) {
			labelSprites[i].gameObject.SetActive(false);
		}
		Reposition();
	}


	/// <summary>
	/// Visible sprites are placed left to right, each advancing by its x scale, and then the row is
	/// centred. For example, widths of 0.4 and 0.3 are placed at 0 and 0.4, and the offset moves to
	/// -0.35.
	/// </summary>
	private void Reposition()
	{
		var offsetX = 0f;
		foreach (var sprite in labelSprites) {
			if (!sprite.gameObject.activeSelf) continue;
			sprite.pivot = UIWidget.Pivot.Left;
			sprite.cachedTransform.localPosition = sprite.cachedTransform.localPosition.SetX(offsetX).SetY(0f);
			offsetX += sprite.cachedTransform.localScale.x;
		}
		offset.localPosition = offset.localPosition.SetX(-offsetX * 0.5f);
	}
	

	/// <summary>
	/// The character is used as the sprite name, so it must match an atlas entry. The scale is the
	/// inner size times 0.02; for example, 20 by 30 gives 0.4 by 0.6.
	/// </summary>
	private void SetChar(UISprite sprite, string s)
	{
		sprite.name = s;
		sprite.spriteName = s;
		sprite.MakePixelPerfect();
		var inner = sprite.GetAtlasSprite().inner;
		sprite.cachedTransform.localScale = Vector3.one.SetX(inner.width).SetY(inner.height) * 0.02f;
		sprite.gameObject.SetActive(true);
	}
	
	
	private UISprite createLabelSprite(string s)
	{
		var sprite = MyUtil.CreateGOWithComponent<UISprite>(s, offset);
		sprite.cachedTransform.localPosition = Vector3.zero;
		sprite.atlas = atlas;
		SetChar(sprite, s);
		labelSprites.Add(sprite);
		return sprite;
	}
}
