/*
 * Plays a timed close-up of a hero on a separate camera. ShowAnime hides the main UI and spawns
 * the hero at _point. Update then orbits the camera around that point with a shrinking step and
 * triggers the hero's attack once the orbit ends. After 6.5 seconds, or when TryHide is called,
 * Hide restores the lighting, camera and UI, destroys the hero and invokes the finish callback.
 * _state gates everything: Update does nothing unless it is E_Run.
 */
using System;
using UnityEngine;

public class GuManager : MonoBehaviour {

    private static GuManager _instance = null;  //单例模式

	float _time = 0;
	float _startAngle = 0;
	/// <summary>
	/// This is the per-frame angle step in radians. Show resets it to 0.3 before each run.
	/// </summary>
	float _subAngle = 0.07f;

	[SerializeField]
	private Camera _camera;
	[SerializeField]
	private GameObject _point;

	GameObject _heroObject;
	GuHeroCtrl ghc;
	bool _showAttackTime;
    public Gu_State_Enum _state = Gu_State_Enum.E_None;

	Action onPlayFinished;
 
    public static GuManager ShareInstance
	{
		get
		{
			return _instance;
		}
	}

	void Awake () 
	{
		_instance = this;
		// The close-up camera stays off until ShowAnime turns it on.
		_camera.enabled = false;
    }

	void Update () 
	{
		if (_state == Gu_State_Enum.E_None) 
		{
            return;
		}
        if (_state == Gu_State_Enum.E_Run)
		{
            _time += Time.deltaTime;
			// This timer counts real seconds and ends the run no matter where the orbit is.
			if (_time > 6.5f) 
			{
				Hide ();
			} 
			else if( _startAngle > 6.3f)
			{
				// The flag makes the attack animation play only once per run.
				if (!_showAttackTime) 
				{
					_showAttackTime = true;
					if (ghc != null)
					{
                        ghc.PlayAttackAnime();
					}
				}
			}
			else 
			{
				Vector3 center = _point.transform.localPosition + Vector3.up;
                
				// The step drops by 0.008 each frame before it is added: 0.292, 0.284 and so on,
				// down to the 0.02 floor after 35 frames. By then the angle is about 5.46, and 42
				// more frames pass 6.3. The orbit therefore depends on frame count, not time.
				_subAngle -= 0.008f;
                if( _subAngle < 0.02f)
				{
                    _subAngle = 0.02f;
				}
				_startAngle += _subAngle;
				float x = Mathf.Cos (_startAngle);
				float z = Mathf.Sin (_startAngle);
				// The camera circles at radius 2 in the horizontal plane, one unit above _point.
				var pos = center + new Vector3 (x, 0, z)*2;
				_camera.transform.localPosition = pos;
				_camera.transform.LookAt (_point.transform);
            } 
        }
    }

	public void ShowAnime(int heroId, Action _onPlayFinished)
	{
		// A call made during a run is ignored, so the first callback is kept.
		if (_state == Gu_State_Enum.E_Run)
			return;

		GameObject.Find ("Directional light").transform.localEulerAngles = new Vector3 (5, -70, 0);

		_state = Gu_State_Enum.E_Run;
		_camera.enabled = true;
		onPlayFinished = _onPlayFinished;
		Show (heroId);
	}

	private void Show(int heroId)
	{
		GuideManager.ShareInstance.ActiveJumpBtn (true, heroId);
        _camera.depth = 3;
        MainGameUIManager.ShareInstance.gameObject.SetActive (false);
        MainGameTitleManager.ShareInstance.gameObject.SetActive (false);

        // The prefab path is built from the id; for example, hero 3 loads "Farmer/hero3".
        _heroObject = Singleton<ResourceManager>.ShareInstance.LoadSyncInstantiate ("Farmer/" + "hero" + heroId, Vector3.zero) as GameObject;
        _heroObject.transform.position = _point.transform.position;
        _heroObject.transform.rotation = Quaternion.Euler (0f, 90f, 0f);
        _heroObject.transform.localScale = Vector3.one*1.5f;
        _heroObject.GetComponent<BaseHeroCtrl> ().SetState (Hero_State.E_Gu);

		ghc = _heroObject.AddComponent<GuHeroCtrl> ();
		ghc.SetLayer ( LayerMask.NameToLayer("OnlyShow") );

		// These resets let Update start a fresh orbit and a fresh attack trigger.
		_time = 0;
		_showAttackTime = false;
		_startAngle = 0;
		_subAngle = 0.3f;
	}

	private void Hide()
	{
		GuideManager.ShareInstance.ActiveJumpBtn (false, 0);
        GameObject.Find("Directional light").transform.localEulerAngles = new Vector3(36, -33, 0);
        _state = Gu_State_Enum.E_None;
        _camera.enabled = false;
        // The camera is parked at angle 0, which puts it at center plus (2, 0, 0), two units above
        // _point.
        var center = _point.transform.localPosition+new Vector3(0,2,0);
        _startAngle = 0;
        var x = Mathf.Cos(_startAngle);
        var z = Mathf.Sin(_startAngle);
        var pos = center + new Vector3(x, 0, z)*2;
		_camera.transform.localPosition = pos;
		_camera.transform.LookAt (_point.transform);
        _camera.depth = 0;
        MainGameUIManager.ShareInstance.gameObject.SetActive(true);
        MainGameTitleManager.ShareInstance.gameObject.SetActive (true);
        Destroy(_heroObject);
		_heroObject = null;
		// The callback runs last, after the UI is restored and the hero is destroyed.
		onPlayFinished ();
	}

	/// <summary>
	/// This calls Hide without checking _state.
	/// </summary>
	public void TryHide()
	{
		Hide ();
	}

}
