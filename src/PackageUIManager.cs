/*
 * Shows the bundle purchase panel, starts an Android payment for one of four bundles and, once the
 * payment is confirmed, writes that bundle's rewards into the player's database tables.
 * ShowPackageUI instantiates the prefab under the UI root, raises the GameLogin3D panel flag and
 * registers the popup, and OnRelease undoes both. Purchase stores the chosen bundle number in
 * packageId before calling into Java. OnPurchaseConfirm reads that same field, so it must run
 * after Purchase on the same instance. Each reward step either inserts a new row or raises the
 * count or amount on the row already owned.
 */
using UnityEngine;
using System.Collections.Generic;

public class PackageUIManager : BaseUI
{
    /// <summary>
    /// Bundle number chosen by the last Purchase call. OnPurchaseConfirm switches on it to decide
    /// which rewards to grant.
    /// </summary>
    public int packageId;

    public static GameObject ShowPackageUI()
    {
        // The popup is parented to the shared UI root and added to MainGameUIManager.popupPanels,
        // the same list OnRelease removes it from.
        GameObject _self = NGUITools.AddChild(GameManager.ShareInstance.MUIRoot, Resources.Load<GameObject>("UI/MainGame/PackageUIPanel"));
        PackageUIManager _script = _self.GetComponent<PackageUIManager>();
        _script.gameObject.name = "PackageUIPanel";
        _script.InitUI();
        MainGameUIManager.popupPanels.Add(_self);
        return _script.gameObject;
    }

    private void InitUI()
    {
        // Set here and cleared in OnRelease, so the flag stays true only while this panel exists.
        MonoSingleton<GameLogin3D>.ShareInstance._isShowPanel = true;
    }

    override protected void OnRelease()
    {
        base.OnRelease();
        MonoSingleton<GameLogin3D>.ShareInstance._isShowPanel = false;
        MainGameUIManager.popupPanels.Remove(gameObject);
    }

    public void Purchase(string index)
    {
        // int.Parse throws on a non-numeric index. A number outside 1 to 4 is still stored in
        // packageId but starts no payment.
        packageId = int.Parse(index);
        switch (packageId)
        {
            case 1:
            case 2:
            case 3:
            case 4:
                // The product id sent to the Java side is the bundle number plus four. For
                // example, bundle 1 sends "5" and bundle 4 sends "8".
                string id = (packageId + 4) + "";
                // Gets the current Unity activity through the JNI bridge and calls its Pay method.
                // The using blocks release both Java references afterwards.
                using (AndroidJavaClass unityPlayer = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
                {
                    using (AndroidJavaObject jo = unityPlayer.GetStatic<AndroidJavaObject>("currentActivity"))
                    {
                        jo.Call("Pay", id);
                    }
                }
                // Recorded as soon as Pay returns, before any confirmation arrives.
                DataRecorder.Begin("付费");
                break;
        }
        
    }

    /// <summary>
    /// Grants the rewards for packageId. Any value other than 1 to 4 grants nothing and shows no
    /// popup. Each of the four branches ends with a success popup and DataRecorder.ChargeSuccess.
    /// </summary>
    public void OnPurchaseConfirm()
    {
        switch (packageId)
        {
            case 1:
                // Five draws, each passing its loop counter 1 to 5 as the third argument of
                // GetRandomIds.
                for (int i = 1; i <= 5; i++)
                {
                    //获取一件橙色的装备
                    StEquipment tse = MonoSingleton<DBManager>.ShareInstance.MStEquipmentDB.GetRandomIds(51, 100, i);
                    //查找是否已经拥有
                    DyEquipment tde = MonoSingleton<DBManager>.ShareInstance.MDyEquipmentDB.GetDyEquipmentByStID(tse.id);
                    // Not yet owned: insert a fresh unequipped row at level 1 with count 1.
                    if (tde == null)
                    {
                        tde = new DyEquipment();
                        tde.st_id = tse.id;
                        tde.count = 1;
                        tde.isequiped = false;
                        tde.level = 1;
                        MonoSingleton<DBManager>.ShareInstance.MDyEquipmentDB.Insert(tde);
                    }
                    else
                    {
                        // An owned row at level 0 is lifted to level 1 before its count goes up.
                        if (tde.level == 0) 
                        {
                            tde.level = 1;
                        }
                        tde.count++;
                        MonoSingleton<DBManager>.ShareInstance.MDyEquipmentDB.Update(tde);
                    }
                }
                InfoPopupPanelCtrl.CreateSelf("提示", "神秘装备补给包购买成功!");
                DataRecorder.ChargeSuccess();
                break;
            case 2:
                // The nine can ids this bundle may draw from.
                List<int> canIds = new List<int>() { 5, 9, 13, 17, 21, 25, 29, 33, 37 };
                //先将100随机拆分为若干份
                int num2 = 100;
                List<int> randomCounts = new List<int>();
                // Random.Range with int bounds returns 1 to 99. A draw larger than what remains is
                // cut to the remainder, so the parts always sum to exactly 100. For example, draws
                // 40, 35 and 70 give parts 40, 35 and 25.
                do
                {
                    int i = UnityEngine.Random.Range(1, 100);

                    if (i > num2)
                    {
                        randomCounts.Add(num2);
                        num2 = 0;
                    }
                    else
                    {
                        randomCounts.Add(i);
                        num2 = num2 - i;
                    }
                }
                while (num2 > 0);
                for (int i = 0; i < randomCounts.Count;i++ )
                {
                    int num = randomCounts[i];
                    // Each part goes to a random can id. The same id can come up more than once,
                    // and then its amounts add up.
                    int cid = canIds[UnityEngine.Random.Range(0, canIds.Count)];
                    DyCan dc = MonoSingleton<DBManager>.ShareInstance.MDyCanDB.GetDyCanByStID(cid);
                    if (dc == null)
                    {
                        dc = new DyCan();
                        dc.st_id = cid;
                        dc.level = 4;
                        dc.num = num;
                        MonoSingleton<DBManager>.ShareInstance.MDyCanDB.Insert(dc);
                    }
                    else
                    {
                        // Existing cans are forced to level 4, whatever level they had before.
                        dc.level = 4;
                        dc.num += num;
                        MonoSingleton<DBManager>.ShareInstance.MDyCanDB.Update(dc);
                    }
                }
                //再将100随机拆分为若干份
                int num3 = 100;
                List<int> randomCounts2 = new List<int>();
                // Same split of 100 as above, this time handed out as materials.
                do
                {
                    int i = UnityEngine.Random.Range(1, 100);

                    if (i > num3)
                    {
                        randomCounts2.Add(num3);
                        num3 = 0;
                    }
                    else
                    {
                        randomCounts2.Add(i);
                        num3 = num3 - i;
                    }
                }
                while (num3 > 0);
                for (int i = 0; i < randomCounts2.Count; i++)
                {
                    int num = randomCounts2[i];
                    // Material ids are drawn from 1 to 27, because the upper bound is exclusive.
                    int mid = UnityEngine.Random.Range(1, 28);
                    DyMaterial dm = MonoSingleton<DBManager>.ShareInstance.MDyMaterialDB.GetDyMaterialByStID(mid);
                    if (dm == null)
                    {
                        dm = new DyMaterial();
                        dm.st_id = mid;
                        dm.num = num;
                        MonoSingleton<DBManager>.ShareInstance.MDyMaterialDB.Insert(dm);
                    }
                    else
                    {
                        dm.num += num;
                        MonoSingleton<DBManager>.ShareInstance.MDyMaterialDB.Update(dm);
                    }
                }
                InfoPopupPanelCtrl.CreateSelf("提示", "横扫饥饿补给包购买成功!");
                DataRecorder.ChargeSuccess();
                break;
            case 3:
                for (int i = 0; i < 5; i++)
                {
                    //随机获得一个英雄 英雄ID为11-30
                    int heroStId = UnityEngine.Random.Range(11, 31);
                    // Duplicate heroes among the five draws land on the same row and raise its
                    // count.
                    DyFarmer df = MonoSingleton<DBManager>.ShareInstance.MDyFarmerDB.GetDyFarmerByStID(heroStId);
                    if (df == null)
                    {
                        df = new DyFarmer();
                        df.st_id = heroStId;
                        df.count = 1;
                        df.level = 1;
                        MonoSingleton<DBManager>.ShareInstance.MDyFarmerDB.Insert(df);
                    }
                    else
                    {
                        if (df.level == 0)
                        {
                            df.level = 1;
                        }
                        df.count++;
                        MonoSingleton<DBManager>.ShareInstance.MDyFarmerDB.Update(df);
                    }
                    // The level cache is refreshed after every draw, using the row's level after
                    // the insert or update.
                    GameManager.MGameData.UpdateFarmerLevelCache(heroStId, df.level);
                }
                // Hero data is refreshed once, after all five draws.
                MonoSingleton<GameInput>.ShareInstance.UpdateHeroData();
                InfoPopupPanelCtrl.CreateSelf("提示", "更多英雄补给包购买成功!");
                DataRecorder.ChargeSuccess();
                break;
            case 4:
                // Same equipment grant as bundle 1, but with 76 instead of 51 as the first
                // GetRandomIds argument.
                for (int i = 1; i <= 5; i++)
                {
                    //获取一件橙色的装备
                    StEquipment tse = MonoSingleton<DBManager>.ShareInstance.MStEquipmentDB.GetRandomIds(76, 100, i);
                    //查找是否已经拥有
                    DyEquipment tde = MonoSingleton<DBManager>.ShareInstance.MDyEquipmentDB.GetDyEquipmentByStID(tse.id);
                    if (tde == null)
                    {
                        tde = new DyEquipment();
                        tde.st_id = tse.id;
                        tde.count = 1;
                        tde.isequiped = false;
                        tde.level = 1;
                        MonoSingleton<DBManager>.ShareInstance.MDyEquipmentDB.Insert(tde);
                    }
                    else
                    {
                        if (tde.level == 0)
                        {
                            tde.level = 1;
                        }
                        tde.count++;
                        MonoSingleton<DBManager>.ShareInstance.MDyEquipmentDB.Update(tde);
                    }
                }

                List<int> canIds2 = new List<int>() { 5, 9, 13, 17, 21, 25, 29, 33, 37 };

                // Grants exactly one can of each of the nine ids, each set to level 4.
                foreach (int id in canIds2)
                {
                    DyCan dc = MonoSingleton<DBManager>.ShareInstance.MDyCanDB.GetDyCanByStID(id);
                    if (dc == null)
                    {
                        dc = new DyCan();
                        dc.st_id = id;
                        dc.level = 4;
                        dc.num = 1;
                        MonoSingleton<DBManager>.ShareInstance.MDyCanDB.Insert(dc);
                    }
                    else
                    {
                        dc.level = 4;
                        dc.num += 1;
                        MonoSingleton<DBManager>.ShareInstance.MDyCanDB.Update(dc);
                    }
                }

                // Five heroes again, this time drawn from 11 to 20 instead of 11 to 30.
                for (int i = 0; i < 5; i++)
                {
                    //随机获得一个英雄 英雄ID为11-20
                    int heroStId = UnityEngine.Random.Range(11, 21);
                    DyFarmer df = MonoSingleton<DBManager>.ShareInstance.MDyFarmerDB.GetDyFarmerByStID(heroStId);
                    if (df == null)
                    {
                        df = new DyFarmer();
                        df.st_id = heroStId;
                        df.count = 1;
                        df.level = 1;
                        MonoSingleton<DBManager>.ShareInstance.MDyFarmerDB.Insert(df);
                    }
                    else
                    {
                        if (df.level == 0)
                        {
                            df.level = 1;
                        }
                        df.count++;
                        MonoSingleton<DBManager>.ShareInstance.MDyFarmerDB.Update(df);
                    }
                    GameManager.MGameData.UpdateFarmerLevelCache(heroStId, df.level);
                }
                MonoSingleton<GameInput>.ShareInstance.UpdateHeroData();
                InfoPopupPanelCtrl.CreateSelf("提示", "超值成长补给包购买成功!");
                DataRecorder.ChargeSuccess();
                break;

        }
    }
}
