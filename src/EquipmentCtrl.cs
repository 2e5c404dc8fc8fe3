using UnityEngine;

/// <summary>
/// One owned piece in the equipment tab: its level, value and spare copies, a wear button and an
/// enhance button.
/// </summary>
public class EquipmentCtrl : BaseUI {
	private StEquipment stEquipment;
	private DyEquipment dyEquipment;

	public static EquipmentCtrl ShowEquipment(GameObject parent, StEquipment _stEquipment, DyEquipment _dyEquipment){
		GameObject go = NGUITools.AddChild(parent, Resources.Load<GameObject> ("UI/MainGame/EquipmentCtrl"));
		EquipmentCtrl ec = go.GetComponent<EquipmentCtrl> ();
		ec.gameObject.name = "Equipment";
		ec.stEquipment = _stEquipment;
		ec.dyEquipment = _dyEquipment;
		ec.InitUI ();
		ec.UIState = UIDefine.UI_State_Enum.E_Ready;
		return ec;
	}

	private void InitUI(){
		this ["icon"].Set ("equipment_" + ((stEquipment.id - 1) % 25 + 1));
		this ["quality"].Set ("equipmentquality_" + ((stEquipment.id - 1) / 25 + 1));
		this ["name"].Set (stEquipment.name + "+" + dyEquipment.level);
		this ["value"].Set (string.Format (stEquipment.desc, stEquipment.basicvalue + (dyEquipment.level - 1) * stEquipment.increasevalue));
		// Spare copies against the level's enhancing cost.
		this ["count"].Set ((dyEquipment.count - 1) + "/" + dyEquipment.level);
		this ["equiplabel"].Set (dyEquipment.isequiped ? "已装备" : "装备");
	}

	public void ClickEquip(){
		EquipmentUIManager.ShareInstance.Equip (stEquipment, dyEquipment);
	}

	public void ClickUpgrade(){
		EquipmentUIManager.ShareInstance.Upgrade (stEquipment, dyEquipment);
	}
}
