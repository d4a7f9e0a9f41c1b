/*
 * Shows a chat line on this button, cut to _trimStartMessageLength characters plus "..." when
 * longer, and hides the object five seconds later.
 */
using UnityEngine;
using System.Collections;

public class RecentChatMessageController : MonoBehaviour 
{
	public int _trimStartMessageLength = 12;

	/// <summary>
	/// Restarting the coroutine gives the newest message a full five seconds.
	/// </summary>
	public void Display(string message) {
		StopCoroutine("Process_RecentChatMessage");
		StartCoroutine("Process_RecentChatMessage", message);
	}

	IEnumerator Process_RecentChatMessage(string message)
	{
		UIButton recentChatMessageBtn = transform.GetComponent<UIButton>();
		if (message.Length > _trimStartMessageLength) {
			string newMessage = message.Substring(0, _trimStartMessageLength) + "...";
			recentChatMessageBtn.Text = newMessage;
		} else {
			recentChatMessageBtn.Text = message;
		}
		
		yield return new WaitForSeconds(5.0f);
		
		transform.gameObject.SetActiveRecursively(false);
	}
}
