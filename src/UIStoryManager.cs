/*
 * Plays story slides in order, showing one entry of _ps at a time. Each slide stays for its
 * matching _needtimes entry, so _needtimes must be at least as long as _ps. OnAwake starts at
 * index −1, which Play advances to slide 0. OnUpdate counts the time down and advances as soon as
 * it reaches zero. Moving past the last slide hides it, stops the timer and starts the camera's
 * boss animation.
 */
using UnityEngine;
using System.Collections.Generic;

public class UIStoryManager : BaseUI
{
    private static UIStoryManager _instance;
    [SerializeField]
    private CameraCtrl _cameraCtrl;

    [SerializeField]
    private List<GameObject> _ps = new List<GameObject>();
    [SerializeField]
    private float[] _needtimes;

    private float _time = 100;
    private int _tempIndex = -1;
    private bool _isOver = false;

    public List<GameObject> _points;

    public static UIStoryManager ShareInstance
    {
        get { return _instance; }
    }

    protected override void OnAwake()
    {
        base.OnAwake();
        _instance = this;
        _cameraCtrl.gameObject.SetActive(false);
        UIState = UIDefine.UI_State_Enum.E_Ready;
        ShowStory();
    }

    protected override void OnUpdate(float at)
    {
        base.OnUpdate(at);

        if (!_isOver)
        {
            if (_time > 0)
            {
                _time -= at;
                // ClickStory only plays the next slide once _time has dropped to zero or below, so
                // automatic advancing happens in the same frame the time runs out.
                ClickStory();
            }
        }
    }

    public void ShowStory()
    {
        Play(_tempIndex);
    }

    public void ClickStory()
    {
        if (_time > 0)
            return;
        Play(_tempIndex);
    }

    public void GoNext()
    {
        Singleton<SceneManager>.ShareInstance.ChangeScene(UIDefine.Scene_Type_Enum.E_Main);
    }

    void Play(int index)
    {
        // The last slide has been shown. It is hidden, and _isOver stops further updates.
        if (index == (_ps.Count - 1))
        {
            _ps[index].SetActive(false);
            _isOver = true;
            _cameraCtrl.gameObject.SetActive(true);
            _cameraCtrl.ShowBossAnime();
            _cameraCtrl.Shake(2);
        }
        else
        {
            index++;
            _tempIndex = index;
            _time = _needtimes[_tempIndex];
            ShowStoryByIndex(index);
        }

    }

    void ShowStoryByIndex(int index)
    {
        for (int i = 0; i < _ps.Count; i++)
        {
            if (i == index)
            {
                _ps[i].SetActive(true);
            }
            else
            {
                _ps[i].SetActive(false);
            }
        }
    }
}
