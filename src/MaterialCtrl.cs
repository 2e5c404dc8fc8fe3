/*
 * Creates one material entry under a given parent from a player material record, and shows the
 * material's icon, name and count.
 */
using UnityEngine;

// 材料条目
public class MaterialCtrl : BaseUI 
{
	private StMaterial stMaterial;
	private DyMaterial dyMaterial;

	public static GameObject ShowMaterial(GameObject parent,DyMaterial _dyMaterial)
	{
		GameObject _gameObject = NGUITools.AddChild(parent, Resources.Load<GameObject>("UI/MainGame/MaterialCtrl"));
		
		MaterialCtrl _materialCtrl = _gameObject.GetComponent<MaterialCtrl>();
		_materialCtrl.gameObject.name = "Material";
		_materialCtrl.dyMaterial = _dyMaterial;
		_materialCtrl.InitUI();
		return _materialCtrl.gameObject;
	}

	private void InitUI()
    {
		// The static record found by st_id supplies the name and the icon key, e.g. id 12 gives
		// sprite "material12"; dyMaterial must be set before this runs.
		this.stMaterial = MonoSingleton<DBManager>.ShareInstance.MStMaterialDB.GetObjectByID(this.dyMaterial.st_id);
		this["icon"].Set("material" + this.stMaterial.id);
		this["name"].Set(this.stMaterial.name);
		this["num"].Set(this.dyMaterial.num);
	}
}
