/*
 * Shows the scene-transition banner for the current gate. When its Change methods are called, it
 * hands the derived scene type to GameLogin3D.
 */
using UnityEngine;

public class SceneSwitching : BaseUI
{

    private int sceneType;
	// Use this for initialization
	void Start () {
        GuManager.ShareInstance._state = Gu_State_Enum.E_Run;
        // Gates cycle through four scenes in blocks of five, and through twenty backgrounds. For
        // gateLevel 23, sceneType is (22/5)%4+1 = 1 and gateIndex is 22%20+1 = 3.
        sceneType = ((GameManager.MGameData.MPlayerInfo.gateLevel - 1) / 5) % 4 + 1;
        int gateIndex = (GameManager.MGameData.MPlayerInfo.gateLevel - 1) % 20 + 1;
        this["icon"].Set("background_" + gateIndex);
        switch (sceneType)
        {
            case 1:
                this["name"].Set("梦境森林");
                break;
            case 2:
                this["name"].Set("死亡沙漠");
                break;
            case 3:
                this["name"].Set("冰雪世界");
                break;
            case 4:
                this["name"].Set("艾欧尼亚之城");
                break;
        }
	}

    public void DestroySelf() 
    {
        // Clears the state set in Start and restores normal time scale before the banner is
        // destroyed.
        GuManager.ShareInstance._state = Gu_State_Enum.E_None;
        Time.timeScale = 1;
        GameObject.Destroy(this.gameObject);
    }

    public void ChangeBrickMaterial() 
    {
        // sceneType is set in Start, so a call made before Start passes 0.
        MonoSingleton<GameLogin3D>.ShareInstance.ChangeBrickMaterial(sceneType);
    }

    public void ChangeSceneItem() 
    {
        MonoSingleton<GameLogin3D>.ShareInstance.ChangeSceneItem(sceneType);
    }
    public void ChangeCubeMaterial()
    {
        MonoSingleton<GameLogin3D>.ShareInstance.ChangeCubeMaterial(sceneType);
    }
}
