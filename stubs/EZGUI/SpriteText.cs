// Stands in for EZ GUI's SpriteText: it holds its text, colour and character size; drawing is inert.
using UnityEngine;

public class SpriteText : MonoBehaviour
{
	public enum Alignment_Type
	{
		Center
	}

	public enum Anchor_Pos
	{
		Middle_Center
	}

	public float characterSize = 1f;

	string _text = "";
	Color _color = Color.white;

	public string Text
	{
		get { return _text; }
		set { _text = value; }
	}

	public Color Color
	{
		get { return _color; }
		set { _color = value; }
	}

	public Camera RenderCamera { get; set; }

	public void SetColor(Color c)
	{
		_color = c;
	}

	public void SetFont(TextAsset font, Material fontMaterial)
	{
	}

	public void SetCharacterSize(float size)
	{
		characterSize = size;
	}

	// An estimate: half the character size per character.
	public float GetWidth(string text)
	{
		return 0.5f * characterSize * text.Length;
	}

	public void SetAlignment(Alignment_Type align)
	{
	}

	public void SetAnchor(Anchor_Pos anchor)
	{
	}
}
