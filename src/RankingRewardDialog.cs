/*
 * Shows a modal dialog announcing the player's last ranking and its reward, credits that reward to
 * the saved game data as soon as it opens, and on confirmation swaps itself for a notice dialog
 * before destroying its own game object. Show must be called after instantiation; it stores
 * whether the tower or deathmatch notice follows. The OK and back-button paths both end in
 * OnBtnOK.
 */
using UnityEngine;
using PridaRix;

public class RankingRewardDialog : MonoBehaviour {
        public UIButton _btnTitle;
        public UIButton _btnOK;

        public SpriteText _textDesc;

        public SpriteText _textReward; // 보상에 대한 문자열
        public PriceController _rewardPrice; // 보상에 대한 구성제어

        /// <summary>
        /// Set by Show and read only in OnBtnOK to choose the tower or deathmatch message for the
        /// follow-up notice.
        /// </summary>
        private bool _isTower;

        void Awake() {
                _btnTitle.Text = string.Format("{0}", TorchStringTable.Instance.GetString("last_ranking_reward"));
                _btnOK.Text = string.Format("{0}", TorchStringTable.Instance.GetString("ok"));

                // 보상
                _textReward.Text = string.Format("{0}", TorchStringTable.Instance.GetString("reward"));
        }


         public void Show(bool isTower, uint rank, uint bp, uint gem){
                _isTower = isTower;

                UIRootController.ShowLikeModal(transform, true);

                // register OnClickBackButton
                UIManager.instance.SetTopMostCtrl(transform, OnClickBackButton);

                // -- set parent, position
                transform.parent = UIManager.instance.uiCameras[0].camera.transform;
                transform.localRotation = Quaternion.identity;
                // The dialog is parented to the first UI camera and placed 2 units in front of it,
                // so it draws in that camera's view.
                transform.localPosition = Vector3.forward * 2.0f;

                // -- ranking display
                _textDesc.Text = string.Format("{0}", string.Format(TorchStringTable.Instance.GetString("rank_reward_a"), rank));

                // -- reward display
                if (bp > 0)
                {
                    // Only one currency is credited, and bp takes precedence: bp=10, gem=5 adds 10
                    // BP and no gems.
                    _rewardPrice.SetPrice_BP(bp);
                    JDGameData.BP += bp;
                }
                else if (gem > 0)
                {
                    _rewardPrice.SetPrice_Gem(gem);
                    JDGameData.Gem += gem;
                }

                GoldGemBPController.Instance.UpdateUI();
                // The shared UI and persisted data are refreshed right after crediting, so the new
                // balance is shown and saved even if the dialog is never confirmed.
                JDGameData.Flush();
        }

         void OnClickBackButton(Transform topMostCtrl){
            // The back-button handler is shared, so it acts only when this dialog is the
            // registered top-most control.
            if (topMostCtrl != transform){
                return;
            }

            OnBtnOK();
        }

        void OnBtnOK(){
                // hide self
                UIRootController.ShowLikeModal(transform, false);
                UIManager.instance.RemoveTopMostCtrl(transform);

                ModalDialogController dialog = UIRootController.CreateSimpleModalDialog(null, 2.0f);
                dialog._btnBackground.Text = string.Format("{0}", TorchStringTable.Instance.GetString("notice"));
                if (_isTower == true) {
                    dialog._textMessage.Text = string.Format("{0}", TorchStringTable.Instance.GetString("tower_level_init"));
                } else {
                    dialog._textMessage.Text = string.Format("{0}", TorchStringTable.Instance.GetString("deathmatch_level_init"));
                }

                dialog._btnOK.Text = string.Format("{0}", TorchStringTable.Instance.GetString("ok"));
                dialog._flag = ModalDialogController.MB_OK;
                dialog.Show(true);  

                // The notice dialog is created and shown before this object is destroyed; the
                // reward is not credited again on this path.
                Destroy(gameObject);
        }
}
