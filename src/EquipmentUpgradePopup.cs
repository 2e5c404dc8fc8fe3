/*
 * Runs one upgrade attempt on an equipment item across three UI stages. InitUI shows the current
 * and next level stats and the material cost. Upgrade switches to an in-progress view with the
 * buttons hidden. UpgradeFinish rolls the outcome, changes level and materials, saves, calls the
 * callback and rewires the confirm button to close the popup. On failure, that button also opens
 * the restore popup.
 */
using UnityEngine;

public class EquipmentUpgradePopup : BaseUI
{
	private StEquipment stEquipment;
	private DyEquipment dyEquipment;
	private System.Action onFinished;
	private bool result;

	/// <summary>
	/// Fields are set before InitUI reads them; the popupPanels entry is removed in OnRelease.
	/// </summary>
	public static GameObject ShowEquipmentUpgradePopup(StEquipment _stEquipment,DyEquipment _dyEquipment,System.Action _onFinished){
		var panel = NGUITools.AddChild (GameManager.ShareInstance.MUIRoot, Resources.Load<GameObject> ("UI/MainGame/EquipmentUpgradePopup"));
		var panelClass = panel.GetComponent<EquipmentUpgradePopup> ();
		panelClass.gameObject.name = "EquipmentUpgradePopup";
		panelClass.stEquipment = _stEquipment;
		panelClass.dyEquipment = _dyEquipment;
		panelClass.onFinished = _onFinished;
		panelClass.InitUI ();
		MainGameUIManager.popupPanels.Add (panel);
		return panelClass.gameObject;
	}

	private void InitUI(){
		MonoSingleton<GameLogin3D>.ShareInstance._isShowPanel = true;
		this["upgradinfo"].target.gameObject.SetActive (true);
		this["icon"].Set("equipment_"+((stEquipment.id-1)%25+1));
		this["quality"].Set("equipmentquality_"+((stEquipment.id-1)/25+1));
		this ["equipmentname1"].Set (stEquipment.name + "+" + dyEquipment.level);
		// Each stat value is basicvalue plus increasevalue for each level above 1, formatted into
		// desc; value1 uses the current level and value2 the next one.
		this ["equipmentvalue1"].Set (string.Format(stEquipment.desc, stEquipment.basicvalue + (dyEquipment.level - 1) * stEquipment.increasevalue));
		this ["equipmentname2"].Set (stEquipment.name + "+" + (dyEquipment.level + 1));
		this ["equipmentvalue2"].Set (string.Format(stEquipment.desc, stEquipment.basicvalue + dyEquipment.level * stEquipment.increasevalue));
		// The material cost shown equals the current level, which UpgradeFinish deducts whether
		// the attempt succeeds or fails.
		this  ["equipmentmaterialinfo"].Set (string.Format ("x{0}",dyEquipment.level));
		this["upgradebg1"].Set(ButtonBgColor.GetColor(ButtonBgColor.ColorType.Orange,ButtonBgColor.BgPos.bg1));
		this["upgradebg2"].Set(ButtonBgColor.GetColor(ButtonBgColor.ColorType.Orange,ButtonBgColor.BgPos.bg3));
	}

	protected override void OnRelease ()
	{
		base.OnRelease ();
		MonoSingleton<GameLogin3D>.ShareInstance._isShowPanel = false;
		MainGameUIManager.popupPanels.Remove (gameObject);
	}

	/// <summary>
	/// Hides the exit and upgrade buttons until UpgradeFinish shows them again.
	/// </summary>
	public void Upgrade(){
		this["upgradinfo"].target.gameObject.SetActive (false);
		this["upgrading"].target.gameObject.SetActive (true);
		this["upgradingname"].Set(stEquipment.name+"+"+dyEquipment.level);
		this["upgradingicon"].Set("equipment_"+((stEquipment.id-1)%25+1));
		this["upgradingquality"].Set("equipmentquality_"+((stEquipment.id-1)/25+1));
		this["exitbtn"].Set(false);
		this["upgradebtn"].Set(false);
		this["upgradebtnlabel"].Set ("强化中");
		this["upgradebg1"].Set(ButtonBgColor.GetColor(ButtonBgColor.ColorType.Blue,ButtonBgColor.BgPos.bg1));
		this["upgradebg2"].Set(ButtonBgColor.GetColor(ButtonBgColor.ColorType.Blue,ButtonBgColor.BgPos.bg3));
	}

	public void UpgradeFinish(){
		this["upgrading"].target.gameObject.SetActive (false);
		this["exitbtn"].Set(true);
		this["upgradebtn"].Set(true);
		// Clearing drops the button's earlier handler, so the confirm click closes the popup
		// instead of starting another upgrade.
		this["upgradebtn"].target.GetComponent<UIButton> ().onClick.Clear ();
		this["upgradebtn"].target.GetComponent<UIButton> ().onClick.Add (new EventDelegate(()=>{
			Release();
		}));
		this["upgradebtnlabel"].Set ("确认");
		// The chance falls as the level rises, plus a flat 0.05: level 0 gives 1.05 and always
		// succeeds, and level 4 gives 1/1.2 + 0.05, about 0.883.
		var probability=1f/(1+dyEquipment.level*0.05f)+0.05f;
		Debug.Log (probability);
		if(Random.Range(0f,1.00001f)<=probability){
			this["successed"].target.gameObject.SetActive(true);
			// These labels are set before the level changes, so they show the level from before
			// the attempt.
			this["successedname"].Set(stEquipment.name+"+"+dyEquipment.level);
			this["successedicon"].Set("equipment_"+((stEquipment.id-1)%25+1));
			this["successedquality"].Set("equipmentquality_"+((stEquipment.id-1)/25+1));
			this["successedvalue"].Set(string.Format(stEquipment.desc, stEquipment.basicvalue+(dyEquipment.level-1)*stEquipment.increasevalue));
			result = true;
			dyEquipment.level++;
		}else{
			this["failed"].target.gameObject.SetActive(true);
			this["failedname"].Set(stEquipment.name+"+"+dyEquipment.level);
			this["failedicon"].Set("equipment_"+((stEquipment.id-1)%25+1));
			this["failedquality"].Set("equipmentquality_"+((stEquipment.id-1)/25+1));
			this["failedvalue"].Set(string.Format(stEquipment.desc, stEquipment.basicvalue+(dyEquipment.level-1)*stEquipment.increasevalue));
			result = false;
			dyEquipment.level--;
		}
		// Both branches take the level from before the attempt in materials: from level 4, success
		// makes it 5 and takes 4, and failure makes it 3 and takes 3 + 1 = 4.
		if (result) {
			dyEquipment.count -= dyEquipment.level - 1;
		} else {
			dyEquipment.count -= dyEquipment.level + 1;
		}
		MonoSingleton<DBManager>.ShareInstance.MDyEquipmentDB.Update (dyEquipment);
		if (dyEquipment.isequiped) {
			MonoSingleton<GameInput>.ShareInstance.UpdateSkillData ();
		}
		onFinished ();
		// The restore popup receives the already lowered level, which its Restore raises back by
		// one.
		if (!result) {
			this["upgradebtn"].target.GetComponent<UIButton> ().onClick.Add (new EventDelegate(()=>{
				EquipmentUpgradeFailedPopup.ShowEquipmentUpgradeFailedPopup (stEquipment,dyEquipment,onFinished);
			}));
		}
	}

	/// <summary>
	/// Reads the current level again for the outcome shown, so after UpgradeFinish the name and
	/// value reflect the changed level.
	/// </summary>
	public void OnUpgradeFinished(){
		if(result){
			this["successedname"].Set(stEquipment.name+"+"+dyEquipment.level);
			this["successedvalue"].Set(string.Format(stEquipment.desc, stEquipment.basicvalue+(dyEquipment.level-1)*stEquipment.increasevalue));
		}else{
			this["failedname"].Set(stEquipment.name+"+"+dyEquipment.level);
			this["failedvalue"].Set(string.Format(stEquipment.desc, stEquipment.basicvalue+(dyEquipment.level-1)*stEquipment.increasevalue));
		}
	}
}
