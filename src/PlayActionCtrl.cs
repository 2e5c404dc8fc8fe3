/*
 * Passes attack calls from this child object to a PlayerCtrl and a PlayerPKCtrl on its parent,
 * calling whichever of them exist. OverAttack reaches only the PK controller.
 */
using UnityEngine;

public class PlayActionCtrl : MonoBehaviour {

	PlayerCtrl _player;
	PlayerPKCtrl _playerPK;

	public PlayerCtrl MPlayer {
		// If the parent lacks the component, the cache stays null and the lookup runs again on
		// every access.
		get {
			if (_player == null) {
				_player = transform.parent.GetComponent<PlayerCtrl>();
			}
			return _player;
		}
	}

	public PlayerPKCtrl MPlayerPK {
		get {
			if (_playerPK == null) {
				_playerPK = transform.parent.GetComponent<PlayerPKCtrl>();
			}
			return _playerPK;
		}
	}
	
	public void RightAttack() {
		if (MPlayer != null) {
			MPlayer.RightAttack();
		}
		if (MPlayerPK != null) {
			MPlayerPK.RightAttack();
		}
    }

	public void LeftAttack() {
		if (MPlayer !=null) {
			MPlayer.LeftAttack();
		}
		if (MPlayerPK != null) {
			MPlayerPK.LeftAttack();
		}
	}

    public void OverAttack() {      
        if (MPlayerPK != null) {
            MPlayerPK.OverAttack();
        }
    }
}
