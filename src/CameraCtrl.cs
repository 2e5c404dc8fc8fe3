using System.Collections;
using UnityEngine;
public class Size 
{
    public float width;
    public float height;
}
public class CameraCtrl : MonoBehaviour 
{
    private Vector3 _initPos;
    private Size _sceneSize;
    private Animator _animeCamera;
    private Animator _animeBoss;
    private GameObject _showboss;
    private Camera_ShowType_Enum _showType;
    /// <summary>
    /// 获取boos展示对象
    /// </summary>
    /// <value>The M show boss.</value>
    public GameObject MShowBoss 
    {
        get 
        {
            if (_showboss == null) 
            {
                // GameObject.Find only returns active objects, so ShowBoss must be active the
                // first time this is read. After that, the cached reference is used even while the
                // object is hidden.
                _showboss = GameObject.Find("ShowBoss");
                _animeBoss = _showboss.GetComponent<Animator>();
            }
            return _showboss;
        }
    }
    /// <summary>
    /// 获取场景size
    /// </summary>
    /// <value>The size of the M scene.</value>
    public Size MSceneSize
    {
        get 
        {
            if (_sceneSize == null)
            {
                // The screen size is read once; later resolution changes are not picked up.
                _sceneSize = new Size();
                _sceneSize.width = Screen.width;
                _sceneSize.height = Screen.height;
            }
            return _sceneSize;
        }
        
    }
    private static CameraCtrl _instance;
    /// <summary>
    /// 单例
    /// </summary>
    /// <value>The share instance.</value>
    public static CameraCtrl ShareInstance
    {
        get { return _instance; }
    }
    /// <summary>
    /// 初始化
    /// </summary>
    void Awake()
    {
        _instance = this;
        // This is the rest position that every shake returns to.
        _initPos = transform.position;
        _animeCamera = GetComponent<Animator>();
    }
    /// <summary>
    /// 主循环
    /// </summary>
    void Update() 
    {
        // In normal mode the position is rewritten every frame, either shaken or back at _initPos.
        // The show animation can only move the camera while the mode is E_ShowAnime.
        if (_showType == Camera_ShowType_Enum.E_Normal)
        {
            _Shake();
            if (MShowBoss.activeSelf)
            {
                MShowBoss.SetActive(false);
            }
        }
        else if (_showType == Camera_ShowType_Enum.E_ShowAnime)
        {
           
        }
    }
    /// <summary>
    /// 播放boos展示动画
    /// </summary>
    public void ShowBossAnime()
    {
        // This only starts from normal mode. Repeated calls do nothing until OverShowCamera sets
        // the mode back.
        if (_showType == Camera_ShowType_Enum.E_Normal)
        {
            _showType = Camera_ShowType_Enum.E_ShowAnime;
            if (!MShowBoss.activeSelf)
            {
                MShowBoss.SetActive(true);
            }
            // _animeBoss is only filled by the MShowBoss getter, so MShowBoss must be read before
            // this trigger.
            _animeBoss.SetTrigger("show");
            _animeCamera.SetTrigger("show");
        }
    }
    /// <summary>
    /// 比较boos动画播放完毕
    /// </summary>
    public void OverShowCamera()
    {
        
        _showType = Camera_ShowType_Enum.E_Normal;
        if (MShowBoss.activeSelf)
        {
            MShowBoss.SetActive(false);
        }
    }
    /// <summary>
    /// 创建敌人
    /// </summary>
    public void CreateEnemy()
    {
        if (UIStoryManager.ShareInstance != null)
        {
            for (int i = 0; i < UIStoryManager.ShareInstance._points.Count; i++) 
            {
                string name = UIStoryManager.ShareInstance._points[i].name;
                // Each spawn point's name is its delay in seconds; for example, a point named
                // "1.5" spawns its zombie 1.5 s after this call, whatever the device's culture. A
                // name that float.Parse cannot read throws, and the points after it never start.
                float time = float.Parse(name, System.Globalization.CultureInfo.InvariantCulture);
                StartCoroutine(CreateEnemyYield(time, UIStoryManager.ShareInstance._points[i].transform.position));
            }
        }
    }
    /// <summary>
    /// 协程创建敌人
    /// </summary>
    /// <returns>The enemy yield.</returns>
    /// <param name="time">Time.</param>
    /// <param name="point">Point.</param>
    private IEnumerator CreateEnemyYield(float time ,Vector3 point)
	{
		yield return new WaitForSeconds(time);
		GameObject obj = Singleton<ResourceManager>.ShareInstance.LoadSyncInstantiate("Zombie/Zombie3",point) as GameObject;
		
		obj.transform.rotation = Quaternion.Euler (new Vector3 (0, 180f, 0f));
    }
    /// <summary>
    /// 切换场景
    /// </summary>
    public void ChangeMainScene()
    {
        Singleton<SceneManager>.ShareInstance.ChangeScene(UIDefine.Scene_Type_Enum.E_Main);
    }
    /// <summary>
    /// 播放boos出场完毕后的逻辑脚本
    /// </summary>
    public void OverShowBoss()
    {
        
    }

    #region 震动
    //震动持续时间
    private float _shakeTime;
    /// <summary>
    /// 震动
    /// </summary>
    private void _Shake() 
    {
        _shakeTime -= Time.deltaTime;
        if (_shakeTime > 0f)
        {
            Vector3 offset = new Vector3(Random.Range(-0.02f, 0.02f), 0f, Random.Range(-0.02f, 0.02f));
            Vector3 pos = _initPos + offset;
            // The height stays at the rest value, so the shake stays within ±0.02 on x and z only.
            pos.y = _initPos.y;
            transform.position = pos;
        }
        else 
        {
            transform.position = _initPos;
        }
    }
    /// <summary>
    /// 震动
    /// </summary>
    /// <param name="time">Time.</param>
    public void Shake(float time = 0.5f) 
    {
        // This overwrites rather than adds, so a new call restarts the shake with the given
        // length.
        _shakeTime = time;
    }
    #endregion
}
