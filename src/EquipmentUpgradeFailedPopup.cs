/*
 * Offers, for diamonds, to undo the level loss from a failed upgrade. The static Show method
 * builds the popup, gives it the equipment data and callback, draws it and registers it as an open
 * popup. OnAwake and OnRelease set and clear the shown-panel flag and the currency-change
 * listener, which keeps the diamond balance label current. Restore charges diamonds, restores the
 * level and materials, saves, calls the callback and closes the popup.
 */
using UnityEngine;

public class EquipmentUpgradeFailedPopup : BaseUI
{
	private StEquipment stEquipment;
	private DyEquipment dyEquipment;
	private System.Action onFinished;

	/// <summary>
	/// Fields are assigned before InitUI, which reads them; adding to popupPanels pairs with the
	/// removal in OnRelease.
	/// </summary>
	public static GameObject ShowEquipmentUpgradeFailedPopup(StEquipment _stEquipment,DyEquipment _dyEquipment,System.Action _onFinished){
		var panel = NGUITools.AddChild (GameManager.ShareInstance.MUIRoot, Resources.Load<GameObject> ("UI/MainGame/EquipmentUpgradeFailedPopup"));
		var panelClass = panel.GetComponent<EquipmentUpgradeFailedPopup> ();
		panelClass.gameObject.name = "EquipmentUpgradeFailedPopup";
		panelClass.stEquipment = _stEquipment;
		panelClass.dyEquipment = _dyEquipment;
		panelClass.onFinished = _onFinished;
		panelClass.InitUI ();
		MainGameUIManager.popupPanels.Add (panel);
		return panelClass.gameObject;
	}

	protected override void OnAwake ()
	{
		base.OnAwake ();
		MonoSingleton<GameLogin3D>.ShareInstance._isShowPanel = true;
		Singleton<MessageManager>.ShareInstance.AddListener (UIDefine.Message_Type_Enum.E_Currency_Change.ToString (), new UIDefine.MessageEvent (MessageCurrencyChange));
	}

	protected override void OnRelease ()
	{
		base.OnRelease ();
		MonoSingleton<GameLogin3D>.ShareInstance._isShowPanel = false;
		MainGameUIManager.popupPanels.Remove (gameObject);
		Singleton<MessageManager>.ShareInstance.RemoveListener (UIDefine.Message_Type_Enum.E_Currency_Change.ToString (), new UIDefine.MessageEvent (MessageCurrencyChange));
	}

	private void InitUI(){
		// Icons repeat every 25 ids and the quality tier rises every 25, so id 27 gives
		// equipment_2 and equipmentquality_2.
		this["icon"].Set("equipment_"+((stEquipment.id-1)%25+1));
		this["quality"].Set("equipmentquality_"+((stEquipment.id-1)/25+1));
		// name1 shows the level that was lost and name2 the current one.
		this["name1"].Set(stEquipment.name+"\n+"+(dyEquipment.level+1));
		this["name2"].Set(stEquipment.name+"\n+"+dyEquipment.level);
		this["price"].Set(dyEquipment.level*10);
		this["diamond"].Set(GameManager.MGameData.MPlayerInfo.diamond.ToString());
	}

	public void MessageCurrencyChange(MessageInfo mess){
		this["diamond"].Set(GameManager.MGameData.MPlayerInfo.diamond.ToString());
	}

	public void Restore(){
		// The cost is 10 diamonds per current level; with too few diamonds nothing happens and the
		// popup stays open.
		if (GameManager.MGameData.MPlayerInfo.diamond < dyEquipment.level * 10) {
			return;
		}
		MonoSingleton<MusicProxyManager>.ShareInstance.PlayBtnClick ();
		MonoSingleton<GameListener>.ShareInstance.SubDiamond (dyEquipment.level * 10);
		// From a failed try at level 4, the level is 3: restoring costs 30, sets the level back to
		// 4 and adds 4 to count, the amount that try took.
		dyEquipment.level++;
		dyEquipment.count += dyEquipment.level;
		MonoSingleton<DBManager>.ShareInstance.MDyEquipmentDB.Update (dyEquipment);
		onFinished ();
		Release ();
	}
}
