/*
 * Lets the player pick one of four server regions with radio buttons and stores the choice in
 * JDGameData.Settings_Server: 0 Asia, 1 America, 2 Europe, 3 Korea, or -1 for none yet. The OK
 * button stays hidden until a region is set. Show opens the dialog modally with a callback, and
 * OnBtnOK persists the setting, closes the dialog and runs that callback once.
 */
using UnityEngine;
using PridaRix;

public class ServerSelectMenuController : MonoBehaviour {
    public SpriteText _textTitle;
    public SpriteText _textMessage;
    public UIButton _btnOK;

    public UIRadioBtn _rdoAsia;
    public UIRadioBtn _rdoEurope;
    public UIRadioBtn _rdoAmerica;
    public UIRadioBtn _rdoKorea;

    void Awake() {
        _rdoAsia.SetValueChangedDelegate(OnSelectServer);
        _rdoEurope.SetValueChangedDelegate(OnSelectServer);
        _rdoAmerica.SetValueChangedDelegate(OnSelectServer);
        _rdoKorea.SetValueChangedDelegate(OnSelectServer);
    }

    public delegate void OnSetServer();
    /// <summary>
    /// Held from Show until OnBtnOK invokes it, then cleared so a second confirmation does not run
    /// it again.
    /// </summary>
    private OnSetServer _callback;

    void OnEnable() {
            transform.BroadcastMessage("PositionOnScreen", SendMessageOptions.DontRequireReceiver);

            _textTitle.Text = TorchStringTable.Instance.GetString("server");
            _textMessage.Text = TorchStringTable.Instance.GetString("select_server");
            _btnOK.Text = TorchStringTable.Instance.GetString("ok");

            _rdoAsia.Text = TorchStringTable.Instance.GetString("asia");
            _rdoAmerica.Text = TorchStringTable.Instance.GetString("northamerica");
            _rdoEurope.Text = TorchStringTable.Instance.GetString("europe");
            _rdoKorea.Text = TorchStringTable.Instance.GetString("korea");

            updateUI();
    }

    void updateUI() {
            if (JDGameData.Settings_Server == -1) {
                // no server selected yet
                _btnOK.gameObject.SetActiveRecursively(false);
            }
            else {
                _btnOK.gameObject.SetActiveRecursively(true);

                // current server
                switch (JDGameData.Settings_Server) {
                    case 0: _rdoAsia.Value = true; break;
                    case 1: _rdoAmerica.Value = true; break;
                    case 2: _rdoEurope.Value = true; break;
                    case 3: _rdoKorea.Value = true; break;
                }
            }
    }

    void OnSelectServer(IUIObject obj) {
            UIRadioBtn btn = (UIRadioBtn)obj;

            // set server
            if (btn.Value == true) {
                if (btn == _rdoAsia) {
                    JDGameData.Settings_Server = 0;
                }
                else if (btn == _rdoAmerica) {
                    JDGameData.Settings_Server = 1;
                }
                else if (btn == _rdoEurope) {
                    JDGameData.Settings_Server = 2;
                }
                else {
                    // Any button other than the first three maps to 3.
                    JDGameData.Settings_Server = 3;
                }
                updateUI();
            }
    }

    public void Show(OnSetServer callback) {
            _callback = callback;
            UIRootController.ShowLikeModal(transform, true);
    }

    void OnBtnOK() {
            // Without a chosen server the dialog stays open and nothing is saved.
            if (JDGameData.Settings_Server == -1) {
                return;
            }

            UIRootController.ShowLikeModal(transform, false);

            JDGameData.FlushSettings();

            if (_callback != null) {
                _callback();
            }
            _callback = null;
    }
}
