/*
 * Runs one HTTP GET or POST as a small state machine, moving from E_Run to E_Ing to E_Over as
 * Execute is called again and again. The first call starts the request coroutine on the
 * HttpManager instance. Later calls count elapsed time and fire the timeout callback after
 * HttpManager._timeOut seconds. When the request finishes, the success or error callback runs only
 * if the event is still E_Ing, so a timed-out event gets no second callback. Unless the user id is
 * -999, requests carry a token, a timestamp and the user id.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class HttpEvent
{
    public HttpEvent(string url, Dictionary<string, string> param, Http_Send_Enum send, System.Action<int, string> action, System.Action<int> timeoutAction, System.Action<int> errorAction, int userId, int handlerId)
    {
        this._url = url;
        this._params = param;
        this._sendType = send;
        this._action = action;
        this._eventState = HttpEvent_State_Enum.E_Run;
        // _lifeTime starts at 0 and grows only while the event is E_Ing.
        this._lifeTime = 0;
        this._timeOutAction = timeoutAction;
        this._errorAction = errorAction;
        this._userId = userId;
        this._handlerId = handlerId;
    }
    public string _url
    {
        get;
        private set;
    }

    public Dictionary<string, string> _params
    {
        get;
        private set;
    }

    public Http_Send_Enum _sendType
    {
        get;
        private set;
    }

    public System.Action<int, string> _action
    {
        get;
        private set;
    }

    public System.Action<int> _timeOutAction
    {
        get;
        private set;
    }

    public System.Action<int> _errorAction
    {
        get;
        private set;
    }
    public int _userId;
    public int _handlerId;
    public float _lifeTime;
    public string _timetemp = string.Empty;
    public HttpEvent_State_Enum _eventState = HttpEvent_State_Enum.E_Run;

    public void Execute()
    {
        if (_eventState == HttpEvent_State_Enum.E_Run)
        {
            if (_sendType == Http_Send_Enum.E_Get)
            {
                _eventState = HttpEvent_State_Enum.E_Ing;
                HttpManager.ShareInstance.StartCoroutine(SendGet());
            }
            else if (_sendType == Http_Send_Enum.E_Post)
            {
                _eventState = HttpEvent_State_Enum.E_Ing;
                HttpManager.ShareInstance.StartCoroutine(SendPost());
            }
        }
        else if (_eventState == HttpEvent_State_Enum.E_Ing)
        {
            // Time.deltaTime is added once per Execute, so the timeout is counted correctly only
            // when Execute runs once a frame.
            _lifeTime += Time.deltaTime;
            if (_lifeTime > HttpManager._timeOut)
            {
                TimeOut();
            }
        }
    }

    private void TimeOut()
    {
        if (_timeOutAction != null)
        {
            this._timeOutAction(_handlerId);
        }
        _eventState = HttpEvent_State_Enum.E_Over;
    }

    IEnumerator SendGet()
    {
        string url = _url;
        // _params must not be null. Values are escaped but keys are not: {a: "1 2", b: "x"} gives
        // url?a=1%202&b=x.
        if (_params.Count > 0)
        {
            url += "?";
            int cur = 0;

            int maxIndex = _params.Count;
            foreach (KeyValuePair<string, string> kv in _params)
            {
                url += kv.Key + "=" + System.Uri.EscapeDataString(kv.Value);
                // Comparing against the last index keeps an "&" from trailing the final pair.
                if (cur != maxIndex - 1)
                {
                    url += "&";
                }
                cur++;
            }

            if (_userId != -999)
            {
                string token = GetToken();
                // GetToken runs first because it sets _timetemp, the timestamp appended here. The
                // query already has "?", so this part starts with "&".
                url += "&token=" + token + "&timestamp=" + _timetemp + "&userId=" + _userId;
            }
        }
        else
        {
            if (_userId != -999)
            {
                string token = GetToken();
                url += "?token=" + token + "&timestamp=" + _timetemp + "&userId=" + _userId;
            }
        }

        WWW www = new WWW(url);
        yield return www;
        if (!string.IsNullOrEmpty(www.error))
        {
            // A timeout has already set E_Over, so a late failure or response is dropped here.
            if (_errorAction != null && _eventState == HttpEvent_State_Enum.E_Ing)
            {
                this._errorAction(_handlerId);
            }
        }
        else
        {
            if (_eventState == HttpEvent_State_Enum.E_Ing)
            {
                if (_action != null)
                {
                    _action(_handlerId, www.text);
                }
            }
        }

        www.Dispose();
        // E_Over lets HttpManager remove the event on its next pass.
        _eventState = HttpEvent_State_Enum.E_Over;
    }

    /// <summary>
    /// 向服务器Post数据
    /// </summary>
    IEnumerator SendPost()
    {
        string url = _url;
        
        WWWForm wf = new WWWForm();

        // WWWForm encodes the fields itself, so no escaping is done here.
        foreach (KeyValuePair<string, string> kv in _params)
        {
            wf.AddField(kv.Key, kv.Value);
        }

        if (_userId != -999)
        {
            string token = GetToken();

            wf.AddField("token", token);
            wf.AddField("userId", _userId + string.Empty);
            wf.AddField("timestamp", _timetemp);
        }

        WWW www = new WWW(url, wf);
        yield return www;
        if (!string.IsNullOrEmpty(www.error))
        {
            if (_errorAction != null && _eventState == HttpEvent_State_Enum.E_Ing)
            {
                this._errorAction(_handlerId);
            }
        }
        else
        {
            if (_eventState == HttpEvent_State_Enum.E_Ing)
            {
                if (_action != null)
                {
                    _action(_handlerId, www.text);
                }
            }
        }
        www.Dispose();
        _eventState = HttpEvent_State_Enum.E_Over;
    }

    private string GetToken()
    {
        _timetemp = Tools.GetTimeTemp();
        string desKey = "YOUR_TOKEN_KEY";
        // The token is Tools.MD5 of userId, timestamp and desKey joined by "$". For example,
        // userId 42 and timestamp T give 42$T$ followed by the key.
        string token = Tools.MD5(_userId + "$" + _timetemp + "$" + desKey);
        return token;
    }
}
