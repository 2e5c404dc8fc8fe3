/*
 * Stores a dropped item and shows its pickup notice: the drop type picks whether the material or
 * equipment record is inserted as new or updated in place, then the prefab is added under the UI
 * root, its name and count labels are filled, and a coroutine releases it after two seconds.
 */
using UnityEngine;
using System.Collections;

/// <summary>
/// 获得物品提示：保存掉落的装备或材料，并弹出获得的物品名称和数量，两秒后关闭
/// </summary>
public class EffectItemGet : BaseUI {

    public enum DropType
    {
        NewMaterial,
        MaterialUpgrade,
        NewEquipment,
        EquipmentUpgrade
    }

    public static GameObject ShowItemGetEffect(DropType type, string name, int id, Vector3 point, DyEquipment de, DyMaterial dm, int count)
    {
        // Only the record matching the type is written, so a material drop leaves de unread and an
        // equipment drop leaves dm unread.
        switch (type)
        {
            case DropType.NewMaterial:
                MonoSingleton<DBManager>.ShareInstance.MDyMaterialDB.Insert(dm);
                break;
            case DropType.MaterialUpgrade:
                MonoSingleton<DBManager>.ShareInstance.MDyMaterialDB.Update(dm);
                break;
            case DropType.NewEquipment:
                MonoSingleton<DBManager>.ShareInstance.MDyEquipmentDB.Insert(de);
                break;
            case DropType.EquipmentUpgrade:
                MonoSingleton<DBManager>.ShareInstance.MDyEquipmentDB.Update(de);
                break;
        }

        GameObject go = NGUITools.AddChild(GameManager.ShareInstance.MUIRoot, Resources.Load<GameObject>("UI/MainGame/EffectItemGet"));
        go.name = "EffectItemGet";
        EffectItemGet effect = go.GetComponent<EffectItemGet>();
        effect["name"].Set(name);
        // The count is prefixed with "x", so a count of 3 shows as "x3".
        effect["count"].Set("x" + count);
        // The coroutine runs on the new notice itself, so Unity stops it if that object is
        // destroyed before the wait ends.
        effect.StartCoroutine(effect.WaitClose());
        return go;
    }

    IEnumerator WaitClose()
    {
        yield return new WaitForSeconds(2);
        Release();
    }
}
