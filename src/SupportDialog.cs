/*
 * Fills a support panel with localized title, game name, version and contact text plus the
 * player's UUID as a CS code. It registers as the top-most control so the back button closes it,
 * and closing hides the modal, unregisters it and destroys the object.
 */
using UnityEngine;

public class SupportDialog : MonoBehaviour {
	public SpriteText _title;
	public SpriteText _head;
	public SpriteText _contact;
	public SpriteText _csCode;

	void OnEnable()	{
		_title.Text = "[" + TorchStringTable.Instance.GetString("help_contact", true) + "]";
		_head.Text = TorchStringTable.Instance.GetString("dark_avenger", true) + " v 1.0.1";
		_head.Text = _head.Text + "\n"
			+ TorchStringTable.Instance.GetString("ralratia", true) + "\n"
			+ TorchStringTable.Instance.GetString("ralratia_url", true);
		_contact.Text = TorchStringTable.Instance.GetString("help_support", true);
		_csCode.Text = "CS code: " + PridaRix.JDGameData.GetUUID();

		UIManager.instance.SetTopMostCtrl(transform, OnClickBackButton);
	}

	void OnClickBackButton(Transform topMostCtrl)	{
		if(topMostCtrl == transform)	{
			OnClose();
		}
	}

	void OnClose()	{
		UIRootController.ShowLikeModal(transform, false);
		UIManager.instance.RemoveTopMostCtrl(transform);

		Destroy(gameObject);
	}
}
