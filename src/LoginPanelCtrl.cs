/*
 * Logs a player in over HTTP, either automatically on awake using the credentials stored in the
 * local HttpPlayer table, or when the start button is clicked with the values typed into the two
 * inputs. Both paths POST loginName and password to URLCreate.CreateUser and register HttpAction,
 * HttpTimeOutAction and HttpErrorAction as callbacks; the handler id (2 for the automatic path, 1
 * for the click) tells HttpAction which branch to run. On a "200" code the first dataList entry is
 * written into the local DBManager tables and Openning changes scene. Openning's mask is shown
 * while a request is pending and hidden again on a failure code, timeout or error.
 */
using UnityEngine;
using System.Collections.Generic;
/// <summary>
/// Login panel built on BaseUI; its inputs are reached by the keys "nameinput" and "passinput"
/// through the indexer.
/// </summary>
public class LoginPanelCtrl : BaseUI
{
    /// <summary>
    /// Opens this panel by asking UIManager for the E_Login UI type.
    /// </summary>
    public static void CreateSelf()
    {
        Singleton<UIManager>.ShareInstance.OpenUI(UIDefine.UI_Type_Enum.E_Login, false);
    }
    protected override void OnAwake()
    {
        base.OnAwake();
        // Reads the first stored HttpPlayer record; auto-login is only attempted when a record
        // exists with both a non-empty loginName and password.
        HttpPlayer info = MonoSingleton<DBManager>.ShareInstance.MHttpPlayerDB.GetFirst();
        if (info != null && !string.IsNullOrEmpty(info.loginName) && !string.IsNullOrEmpty(info.password))
        {
            // Fills the inputs with the stored values so a later manual retry reuses them.
            this["nameinput"].Set(info.loginName);
            this["passinput"].Set(info.password);
            // The mask is shown before the request is queued and stays up until a callback hides
            // it or the scene changes.
            Openning.ShareInstance._mask.SetActive(true);

            Dictionary<string, string> dic = new Dictionary<string, string>();
            dic.Add("loginName", info.loginName);
            dic.Add("password", info.password);

            // Handler id 2 routes the reply to the branch of HttpAction that merges the server
            // data into the existing local record instead of inserting a new one.
            HttpEvent httpEvent = new HttpEvent(URLCreate.CreateUser, dic, Http_Send_Enum.E_Post, this.HttpAction, this.HttpTimeOutAction, this.HttpErrorAction, -999, 2);
            MonoSingleton<HttpManager>.ShareInstance.AddHttpEvent(httpEvent);
            Openning.ShareInstance._mask.SetActive(true);
        }
    }

    /// <summary>
    /// Start button handler: sends the typed credentials with handler id 1. With either field empty
    /// nothing is sent and the mask is not shown.
    /// </summary>
    public void ClickStart()
    {
        string account = this["nameinput"].Get().ToString();
        string password = this["passinput"].Get().ToString();
        if (!string.IsNullOrEmpty(account) && !string.IsNullOrEmpty(password))
        {
            Openning.ShareInstance._mask.SetActive(true);
            Dictionary<string, string> dic = new Dictionary<string, string>();
            dic.Add("loginName", account);
            dic.Add("password", password);

            // Handler id 1 routes the reply to the branch that decides between an existing account
            // and a newly registered one.
            HttpEvent httpEvent = new HttpEvent(URLCreate.CreateUser, dic, Http_Send_Enum.E_Post, this.HttpAction, this.HttpTimeOutAction, this.HttpErrorAction, -999, 1);
            MonoSingleton<HttpManager>.ShareInstance.AddHttpEvent(httpEvent);
        }
    }
    //网络消息是异步传输的所以要在这里处理逻辑
    void HttpAction(int handlerId, string str)
    {
        // Both branches assume the reply parses to a JSON object whose "code" is compared as a
        // string against "200".
        if (handlerId == 1)
        {
            Dictionary<string, object> dic = MiniJSON.Json.Deserialize(str) as Dictionary<string, object>;
            string code = dic["code"].ToString();
            if (code.Equals("200"))
            {
                // Only the first element of dataList is used; it carries the player data.
                List<object> objList = dic["dataList"] as List<object>;
                Dictionary<string, object> dicData = objList[0] as Dictionary<string, object>;
                // A "name" key in the returned data is how an existing account is told apart from
                // a fresh registration.
                if (dicData.ContainsKey("name"))
                {
                    DebugEx.Log("老账号登录");
                    // An existing account gets these fixed guide and first-run flags in
                    // PlayerPrefs before its data is copied in.
                    PlayerPrefs.SetInt(Tags.TagGuide, 200);
                    PlayerPrefs.SetInt(Tags.TagFirst, 0);
                    PlayerPrefs.SetInt("isGuideCreateHero", 6);
                    // The server data is inserted as a new HttpPlayer record, then its currency,
                    // level, artifact point and name fields are copied onto the first PlayerInfo
                    // record.
                    HttpPlayer hp = JsonTools.ConvertJsonHttpPlayerLogin(dicData);
                    MonoSingleton<DBManager>.ShareInstance.MHttpPlayerDB.Insert(hp);
                    PlayerInfo info = MonoSingleton<DBManager>.ShareInstance.MPlayerInfoDB.GetFirst();
                    info.artifact = hp.artifactPoint;
                    info.gateLevel = hp.gateLevel;
                    info.minutiaLevel = hp.cengLevel;
                    info.coin = hp.gold;
                    info.diamond = hp.diamonds;
                    info.username = hp.name;
                    MonoSingleton<DBManager>.ShareInstance.MPlayerInfoDB.Update(info);
                    // equipmentLv is a comma-separated list of entries, each "id|level|count". For
                    // example "3|2|5,7|1|1" upserts item 3 at level 2 with count 5 and item 7 at
                    // level 1 with count 1.
                    if (!string.IsNullOrEmpty(hp.equipmentLv))
                    {
                        string[] vs = hp.equipmentLv.Split(new char[] { ',' });
                        foreach (string x in vs)
                        {
                            string[] xs = x.Split(new char[] { '|' });
                            int st_id = int.Parse(xs[0]);
                            int level = int.Parse(xs[1]);
                            int count = int.Parse(xs[2]);
                            // Upsert by st_id: an existing row is updated in place, otherwise a
                            // new one is inserted. In both cases isequiped is reset to false.
                            DyEquipment dye = MonoSingleton<DBManager>.ShareInstance.MDyEquipmentDB.GetDyEquipmentByStID(st_id);
                            if (dye == null)
                            {
                                dye = new DyEquipment();
                                dye.st_id = st_id;
                                dye.level = level;
                                dye.count = count;
                                dye.isequiped = false;
                                MonoSingleton<DBManager>.ShareInstance.MDyEquipmentDB.Insert(dye);
                            }
                            else
                            {
                                dye.level = level;
                                dye.count = count;
                                dye.isequiped = false;
                                MonoSingleton<DBManager>.ShareInstance.MDyEquipmentDB.Update(dye);
                            }
                        }
                    }
                    // artifactLv uses the same "id|level|count" format, but the third field is
                    // stored as unlockpoint.
                    if (!string.IsNullOrEmpty(hp.artifactLv))
                    {
                        string[] vs = hp.artifactLv.Split(new char[] { ',' });
                        foreach (string x in vs)
                        {
                            string[] xs = x.Split(new char[] { '|' });
                            int st_id = int.Parse(xs[0]);
                            int level = int.Parse(xs[1]);
                            int count = int.Parse(xs[2]);
                            DyArtifact dye = MonoSingleton<DBManager>.ShareInstance.MDyArtifactDB.GetDyArtifactByStID(st_id);
                            if (dye == null)
                            {
                                dye = new DyArtifact();
                                dye.st_id = st_id;
                                dye.level = level;
                                dye.unlockpoint = count;
                                MonoSingleton<DBManager>.ShareInstance.MDyArtifactDB.Insert(dye);
                            }
                            else
                            {
                                dye.level = level;
                                dye.unlockpoint = count;
                                MonoSingleton<DBManager>.ShareInstance.MDyArtifactDB.Update(dye);
                            }
                        }
                    }
                    // heroLevel uses the same format and is upserted into the DyFarmer table with
                    // level and count.
                    if (!string.IsNullOrEmpty(hp.heroLevel))
                    {
                        string[] vs = hp.heroLevel.Split(new char[] { ',' });
                        foreach (string x in vs)
                        {
                            string[] xs = x.Split(new char[] { '|' });
                            int st_id = int.Parse(xs[0]);
                            int level = int.Parse(xs[1]);
                            int count = int.Parse(xs[2]);
                            DyFarmer dye = MonoSingleton<DBManager>.ShareInstance.MDyFarmerDB.GetDyFarmerByStID(st_id);
                            if (dye == null)
                            {
                                dye = new DyFarmer();
                                dye.st_id = st_id;
                                dye.level = level;
                                dye.count = count;
                                MonoSingleton<DBManager>.ShareInstance.MDyFarmerDB.Insert(dye);
                            }
                            else
                            {
                                dye.level = level;
                                dye.count = count;
                                MonoSingleton<DBManager>.ShareInstance.MDyFarmerDB.Update(dye);
                            }
                        }
                    }
                    // Changing scene only after all local tables are written means the next scene
                    // reads the synced data.
                    Openning.ShareInstance.ChangeScene();

                }
                else
                {

                    // A new registration is stored through the register converter; PlayerInfo and
                    // the per-item tables are not touched on this path.
                    HttpPlayer hp = JsonTools.ConvertJsonHttpPlayerRegister(dicData);
                    MonoSingleton<DBManager>.ShareInstance.MHttpPlayerDB.Insert(hp);
                    DebugEx.Log("注册成功");
                    Openning.ShareInstance.ChangeScene();
                }

            }
            else
            {
                // A non-"200" code hides the mask so the panel can be used again; no scene change
                // happens.
                DebugEx.Log("注册失败");
                Openning.ShareInstance._mask.SetActive(false);
            }
        }
        else if (handlerId == 2)
        {
            // Auto-login reply; it parses the same way as the manual branch.
            Dictionary<string, object> dic = MiniJSON.Json.Deserialize(str) as Dictionary<string, object>;
            string code = dic["code"].ToString();
            if (code.Equals("200"))
            {
                List<object> objList = dic["dataList"] as List<object>;
                Dictionary<string, object> dicData = objList[0] as Dictionary<string, object>;
                // The first stored HttpPlayer, the one OnAwake read, receives the server data
                // through CoverOther and is updated rather than inserted, so the local table keeps
                // one record for this account.
                HttpPlayer old = MonoSingleton<DBManager>.ShareInstance.MHttpPlayerDB.GetFirst();
                HttpPlayer hp = JsonTools.ConvertJsonHttpPlayerLogin(dicData);
                old.CoverOther(hp);
                MonoSingleton<DBManager>.ShareInstance.MHttpPlayerDB.Update(old);
                PlayerInfo info = MonoSingleton<DBManager>.ShareInstance.MPlayerInfoDB.GetFirst();
                // From here on the values come from the merged record, not directly from the
                // server object.
                info.artifact = old.artifactPoint;
                info.gateLevel = old.gateLevel;
                info.minutiaLevel = old.cengLevel;
                info.coin = old.gold;
                info.diamond = old.diamonds;
                info.username = old.name;
                MonoSingleton<DBManager>.ShareInstance.MPlayerInfoDB.Update(info);

                // The equipment, artifact and hero lists below are upserted with the same rules as
                // in the manual branch.
                if (!string.IsNullOrEmpty(old.equipmentLv))
                {
                    string[] vs = old.equipmentLv.Split(new char[] { ',' });
                    foreach (string x in vs)
                    {
                        string[] xs = x.Split(new char[] { '|' });
                        int st_id = int.Parse(xs[0]);
                        int level = int.Parse(xs[1]);
                        int count = int.Parse(xs[2]);
                        DyEquipment dye = MonoSingleton<DBManager>.ShareInstance.MDyEquipmentDB.GetDyEquipmentByStID(st_id);
                        if (dye == null)
                        {
                            dye = new DyEquipment();
                            dye.st_id = st_id;
                            dye.level = level;
                            dye.count = count;
                            dye.isequiped = false;
                            MonoSingleton<DBManager>.ShareInstance.MDyEquipmentDB.Insert(dye);
                        }
                        else
                        {
                            dye.level = level;
                            dye.count = count;
                            dye.isequiped = false;
                            MonoSingleton<DBManager>.ShareInstance.MDyEquipmentDB.Update(dye);
                        }
                    }
                }
                if (!string.IsNullOrEmpty(old.artifactLv))
                {
                    string[] vs = old.artifactLv.Split(new char[] { ',' });
                    foreach (string x in vs)
                    {
                        string[] xs = x.Split(new char[] { '|' });
                        int st_id = int.Parse(xs[0]);
                        int level = int.Parse(xs[1]);
                        int count = int.Parse(xs[2]);
                        DyArtifact dye = MonoSingleton<DBManager>.ShareInstance.MDyArtifactDB.GetDyArtifactByStID(st_id);
                        if (dye == null)
                        {
                            dye = new DyArtifact();
                            dye.st_id = st_id;
                            dye.level = level;
                            dye.unlockpoint = count;
                            MonoSingleton<DBManager>.ShareInstance.MDyArtifactDB.Insert(dye);
                        }
                        else
                        {
                            dye.level = level;
                            dye.unlockpoint = count;
                            MonoSingleton<DBManager>.ShareInstance.MDyArtifactDB.Update(dye);
                        }
                    }
                }
                if (!string.IsNullOrEmpty(old.heroLevel))
                {
                    string[] vs = old.heroLevel.Split(new char[] { ',' });
                    foreach (string x in vs)
                    {
                        string[] xs = x.Split(new char[] { '|' });
                        int st_id = int.Parse(xs[0]);
                        int level = int.Parse(xs[1]);
                        int count = int.Parse(xs[2]);
                        DyFarmer dye = MonoSingleton<DBManager>.ShareInstance.MDyFarmerDB.GetDyFarmerByStID(st_id);
                        if (dye == null)
                        {
                            dye = new DyFarmer();
                            dye.st_id = st_id;
                            dye.level = level;
                            dye.count = count;
                            MonoSingleton<DBManager>.ShareInstance.MDyFarmerDB.Insert(dye);
                        }
                        else
                        {
                            dye.level = level;
                            dye.count = count;
                            MonoSingleton<DBManager>.ShareInstance.MDyFarmerDB.Update(dye);
                        }
                    }
                }
                DebugEx.Log("登录成功");
                // Scene change follows the full sync, just as in the manual login path.
                Openning.ShareInstance.ChangeScene();
            }
            else
            {
                // Failed auto-login hides the mask. The stored credentials already sit in the
                // inputs, so the user can press start to retry.
                DebugEx.Log("登录失败");
                Openning.ShareInstance._mask.SetActive(false);
            }
        }
    }
    /// <summary>
    /// Timeout for either handler id: logs and hides the mask so the user can try again.
    /// </summary>
    void HttpTimeOutAction(int handlerId)
    {
        DebugEx.Log("网络超时!");
        Openning.ShareInstance._mask.SetActive(false);
    }
    /// <summary>
    /// Transport error for either handler id, handled the same way as a timeout.
    /// </summary>
    void HttpErrorAction(int handlerId)
    {
        DebugEx.Log("网络错误!");
        Openning.ShareInstance._mask.SetActive(false);
    }
}
