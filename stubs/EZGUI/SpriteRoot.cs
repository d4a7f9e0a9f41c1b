// Stands in for EZ GUI's sprite base (SpriteRoot) and SimpleSprite: they hold their size; drawing is inert.
using UnityEngine;

public class SpriteRoot : MonoBehaviour
{
	public enum ANCHOR_METHOD
	{
		MIDDLE_RIGHT
	}

	public float width;
	public float height;

	public Camera RenderCamera { get; set; }

	public void SetSize(float width, float height)
	{
		this.width = width;
		this.height = height;
	}

	public void SetColor(Color color)
	{
	}

	public void SetMaterial(Material material)
	{
	}

	public void SetAnchor(ANCHOR_METHOD anchor)
	{
	}

	public void TruncateRight(float pct)
	{
	}

	public void TruncateTop(float pct)
	{
	}

	public void Hide(bool tf)
	{
	}
}

public class SimpleSprite : SpriteRoot
{
}
