/*
 * Counts delayTime down each frame; at zero it sets it to 1000 to avoid refiring, resets gate
 * level, minutiaLevel and coins, saves the player, clears all listeners and loads the main scene.
 */
using UnityEngine;

public class LeaderPrestigeCtrl : MonoBehaviour {
    public float delayTime;

	private void Start () {

	}

	private void Update () {
		delayTime -= Time.deltaTime;
		if (delayTime <= 0) {
			delayTime = 1000;
			GameManager.MGameData.MPlayerInfo.gateLevel = 1;
			GameManager.MGameData.MPlayerInfo.minutiaLevel = 0;
			GameManager.MGameData.MPlayerInfo.coin = (BigInteger)0;
			DBManager.ShareInstance.MPlayerInfoDB.Update(GameManager.MGameData.MPlayerInfo);
			Singleton<MessageManager>.ShareInstance.RemoveAllListener();
			Singleton<SceneManager>.ShareInstance.ChangeScene(UIDefine.Scene_Type_Enum.E_Main);
		}
	}
}
