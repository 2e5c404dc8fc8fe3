/*
 * Loading-screen behaviour that, on start, shows either a first-run view or an animated view, then
 * waits _time seconds. It then loads the scene SceneManager has queued in the background, runs
 * that scene's Load before activating it, and reports back through the stored callback.
 */
using UnityEngine;
using System.Collections;

public class Loading : MonoBehaviour {

	/// <summary>
	/// 加载回调
	/// </summary>
	public UIDefine.LoadCallback _loadCallback;

	public Animator animator;
	public GameObject loadLabel;
    public UILabel _label;
    //停滞的时间
    public float _time =1;

	void Start(){
		if(Singleton<SceneManager>.ShareInstance._nextSceneEnum==UIDefine.Scene_Type_Enum.E_Main){
			// The first-run flag defaults to 1 when unset; on that run UpdateCoinOrDiamond is
			// called with 1000 and the flag is then stored as 0.
			int first=PlayerPrefs.GetInt(Tags.TagFirst, 1);
			if(first==1){
				GameManager.MGameData.UpdateCoinOrDiamond(new BigInteger("1000", 10), 1000);
				_label.gameObject.SetActive(true);
				animator.gameObject.SetActive(false);
				loadLabel.SetActive(false);
				PlayerPrefs.SetInt(Tags.TagFirst, 0);
			}else{
				animator.gameObject.SetActive(true);
				animator.SetBool("move",true);
                _label.gameObject.SetActive(false);
				loadLabel.SetActive(true);
			}
		}else{
			_label.gameObject.SetActive(false);
		}
		
        _loadCallback=Singleton<SceneManager>.ShareInstance.LoadCallback;

        StartCoroutine(Wait(_time));
	}

    IEnumerator Wait(float time)
    {
        yield return new WaitForSeconds(time);
        Load(Singleton<SceneManager>.ShareInstance._nextSceneEnum);
    }

    public void Load(UIDefine.Scene_Type_Enum sceneEnum)
    {
        StartCoroutine(LoadAsync(sceneEnum));
    }

    IEnumerator LoadAsync(UIDefine.Scene_Type_Enum sceneEnum)
    {
        string name = Singleton<SceneManager>.ShareInstance.GetSceneNameBySceneType(sceneEnum);

        if (!string.IsNullOrEmpty(name))
        {
            AsyncOperation ao = UnityEngine.SceneManagement.SceneManager.LoadSceneAsync(name);

            // With activation held back, Unity stops progress at 0.9, so the loop below waits for
            // loading to finish without switching scenes.
            ao.allowSceneActivation = false;

            while (ao.progress < 0.9f)
            {
                yield return new WaitForEndOfFrame();
            }

            yield return new WaitForEndOfFrame();

            BaseScene baseScene = Singleton<SceneManager>.ShareInstance.GetBaseSceneByEnum(sceneEnum);

            Singleton<SceneManager>.ShareInstance._currentScene = baseScene;

            baseScene.Load();

            // Activation is allowed only after _currentScene is set and baseScene.Load has run,
            // and the callback fires in this same frame.
            ao.allowSceneActivation = true;

            if (_loadCallback != null)
            {
                _loadCallback(this);
            }
        }
    }
}
