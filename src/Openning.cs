/*
 * Opening-screen UI that keeps the screen awake, applies schema changes, and seeds or repairs
 * player and farmer rows before hiding the mask. Its button opens the login panel once, and
 * ChangeScene picks the story or main scene from the first-run flag.
 */
using UnityEngine;
using System;
using DB;

public class Openning : BaseUI {
	private static Openning _instance;
	public static Openning ShareInstance{
		get{return _instance;}
	}
	public GameObject _mask;
	// Use this for initialization
	void Start () {
		_instance=this;
		Screen.sleepTimeout=SleepTimeout.NeverSleep;
			
		DBManager instance=MonoSingleton<DBManager>.ShareInstance;

        // Each schema change sits in its own try block that ignores any exception, so one failing
        // change does not stop the later ones.
        try
        {
            Singleton<SqlHelper>.ShareInstance.AlterTable<DyEquipment>("count", "integer", "1");
        }
        catch (Exception ex)
        {
        }
        try
        {
            Singleton<SqlHelper>.ShareInstance.AlterTable<PlayerInfo>("heroconfig", "text", "1");
            // Stored only when the heroconfig column change does not throw.
            PlayerPrefs.SetInt("VersionUpdate", 2);
        }
        catch (Exception ex)
        {
        }
        try{
        	Singleton<SqlHelper>.ShareInstance.AlterTable<DyFarmer>("count", "integer", "0");
        }
        catch (Exception ex)
        {
        }

        PlayerInfo info=instance.MPlayerInfoDB.GetFirst();
        // A day of 0 marks fresh data: all PlayerPrefs are wiped and the current day of year is
        // saved.
        if(info.day==0)
        {
        	PlayerPrefs.DeleteAll();
        	info.day=DateTime.Now.DayOfYear;
        	instance.MPlayerInfoDB.Update(info);
        }

        string heroIds = string.Empty;
        // Collects the st_id of farmers 10 down to 1 whose level is not 0, joined with commas;
        // with 3 and 1 levelled this gives "3,1," and the trailing comma is cut below.
        for (int i = 10; i >= 1; i--)
        {
            DyFarmer farmer = instance.MDyFarmerDB.GetObjectByID(i);
            if (farmer.level != 0)
            {
                heroIds += farmer.st_id.ToString();
                heroIds += ",";
            }
        }
        if (string.IsNullOrEmpty(heroIds))
        {
            heroIds = "1";
            DyFarmer firstFarmer = instance.MDyFarmerDB.GetObjectByID(1);
            firstFarmer.level = 1;
            instance.MDyFarmerDB.Update(firstFarmer);
        }
        else
        {
            heroIds = heroIds.Substring(0, heroIds.Length - 1);
        }
        // A table of exactly 10 farmers is extended with ids 11 to 40 at level 0, giving 40 rows.
        if (instance.MDyFarmerDB.GetObjects().Count == 10)
        {
            for (int i = 11; i <= 40; i++)
            {
                DyFarmer newFarmer = new DyFarmer();
                newFarmer.st_id = i;
                newFarmer.level = 0;
                instance.MDyFarmerDB.Insert(newFarmer);
            }
        }
        try
        {
        	Singleton<SqlHelper>.ShareInstance.AlterRemoveTable<GiftDB>("isGetPk");
        }
        catch (Exception ex)
        {
        }
        var list=MonoSingleton<DBManager>.ShareInstance.MDyFarmerDB.GetObjects();
        // Runs when the first farmer's count is 0: every levelled farmer gets a count of 1.
        if(list[0].count == 0)
        {
            for (int i = 0; i < list.Count;i++)
            {
                if(list[i].level != 0)
                {
                    list[i].count = 1;
                    MonoSingleton<DBManager>.ShareInstance.MDyFarmerDB.Update(list[i]);
                }
            }
        }
        _mask.SetActive(false);
	}

    private bool show;
    public void Click()
    {
        if (!show)
        {
            show = true;
            LoginPanelCtrl.CreateSelf();
            GameObject.Find("BtnStart").SetActive(false);
            GameObject go = GameObject.Find("fengmian");
            go.GetComponent<UIFengMianManager>().HideSelf();
        }
    }

	public void ChangeScene(){
		int first =PlayerPrefs.GetInt(Tags.TagFirst, 1);


		if(first==1){
			Singleton<SceneManager>.ShareInstance.ChangeScene(UIDefine.Scene_Type_Enum.E_Story);
		}else{
			Singleton<SceneManager>.ShareInstance.ChangeScene(UIDefine.Scene_Type_Enum.E_Main);
		}
        DataRecorder.Begin("开始游戏");
    }
}
