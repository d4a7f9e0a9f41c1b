using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// The chat window's message log: each message is shown as "[channel] text", newest last, and
/// only the last _maxLines are kept. Instance() is null until the chat window has woken.
/// </summary>
public class MessageManager : MonoBehaviour
{
	public SpriteText _textMessages;
	public int _maxLines = 20;

	private static MessageManager _instance = null;
	private List<string> _lines = new List<string>();

	public static MessageManager Instance()
	{
		return _instance;
	}

	void Awake()
	{
		_instance = this;
	}

	void OnDestroy()
	{
		if (_instance == this)
			_instance = null;
	}

	public void Message(string channel, string text)
	{
		_lines.Add(string.Format("[{0}] {1}", channel, text));
		if (_lines.Count > _maxLines)
			_lines.RemoveRange(0, _lines.Count - _maxLines);

		_textMessages.Text = string.Join("\n", _lines.ToArray());
	}
}
