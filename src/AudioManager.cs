/*
 * Plays background music and sound effects through two reusable AudioSources on this object, plus
 * pooled child GameObjects for clips that must overlap. Each public Play call picks a Self path,
 * which reuses a shared source, or a New path, which spawns a child with its own source. It then
 * starts a coroutine on the CtripManager singleton that loads the clip by path and plays it.
 * Pooled clips are tracked as AudioItems with unique IDs, and non-looping ones destroy themselves
 * after their length. The Close methods stop sources and destroy pooled children by music type,
 * and a zero volume disables and closes that category.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class AudioManager : MonoSingleton<AudioManager>
{

    /// <summary>
    /// Holds only the pooled AudioItems created by the New coroutines; the two shared sources are
    /// never added here. Entries leave through CloseOther or DestoryMusicByID.
    /// </summary>
    private List<AudioItem> list;

    /// <summary>
    /// Both shared sources live on this GameObject and are reused by the Self paths, so a new Self
    /// play replaces whatever clip that source was playing.
    /// </summary>
    private AudioSource bgAudioSource;    //主背景音乐
    private AudioSource fxAudioSource;        //一个目的时间固定音乐单独出来考虑优化走大池子

    /// <summary>
    /// These values reach a source only when a Self coroutine copies them onto the shared source;
    /// the New coroutines do not assign a volume to the pooled sources they create.
    /// </summary>
    private float fxVolume = 0.5f;               
    private float bgVolume = 0.5f;

    private bool m_MusicBG;
    /// <summary>
    /// Setting this false first closes all background audio, both shared and pooled, and then
    /// stores the flag. Setting it true only stores it; PlayMusicBG refuses to play while it is
    /// false.
    /// </summary>
    private bool MusicBG { //背景音乐
        get { return m_MusicBG; }
        set { if (!value) CloseAllBG(); m_MusicBG = value; }
    }

    private bool m_MusicEffect;
    /// <summary>
    /// Same pattern as MusicBG for effects: false runs CloseAllFX before storing, and PlayMusicFX
    /// returns early while it is false.
    /// </summary>
    private bool MusicEffect {//音效
        get { return m_MusicEffect; }
        set { if (!value) CloseAllFX(); m_MusicEffect = value; }
    }

    /// <summary>
    /// Every construction takes the next value of the static musicID counter. The Self coroutines
    /// also build an item to resolve the path, so pooled IDs are unique but not consecutive.
    /// </summary>
    public class AudioItem
    {
        public int ID;
        public  UIDefine.Music_Enum MusicEnum;
        public string Path;
        public UIDefine.Music_Type_Enum MusicType;
        public AudioSource AudioSource;

        public AudioItem(UIDefine.Music_Enum musicEnum,UIDefine.Music_Type_Enum musicType)
        {
            // Pre-increment, so after Awake resets the counter the first item gets ID 1.
            ID = ++musicID;
            MusicEnum = musicEnum;
            MusicType = musicType;
            // GetPathByMusicEnum returns an empty string for values it does not map, such as
            // E_None.
            Path = PathTools.GetPathByMusicEnum(MusicEnum);
        }
    }
   
    void Awake()
    {
        // The list must exist before the volume calls below, because a zero volume routes through
        // CloseAllBG/CloseAllFX, which walk it via CloseOther.
        list = new List<AudioItem>();
        // musicID is static, so this resets IDs for every instance of the class.
        musicID = 0;
        bgAudioSource = gameObject.AddComponent<AudioSource>();
        fxAudioSource = gameObject.AddComponent<AudioSource>();

        // With 0.5 both categories start enabled; the shared sources were created just above
        // because the Close methods touch them whenever a volume of zero is passed.
        ChangeBGVolume(0.5f);
        ChangeFXVolume(0.5f); 
    }

    /// <summary>
    /// 音效大小
    /// </summary>
    /// <param name="volume"></param>
    public void ChangeFXVolume(float volume)
    {
        // The value is stored now but only applied on the next StartLoopFXSelf. Example:
        // ChangeFXVolume(0) sets MusicEffect false, which stops the shared source and destroys
        // pooled effect objects, and later effect plays return early.
        fxVolume = volume;

        if (fxVolume > 0)
        {
            MusicEffect = true;
        }
        else
        {
            MusicEffect = false;
        }
    }

    /// <summary>
    /// 背景音乐大小
    /// </summary>
    /// <param name="volume">0~1</param>
    public void ChangeBGVolume(float volume)
    {
        // Any value above 0 enables background music; 0 or a negative value disables it and closes
        // all background audio.
        bgVolume = volume;
        if (bgVolume > 0)
        {
            MusicBG = true;
        }
        else
        {
            MusicBG = false;
        }
    }
    #region public
    /// <summary>
    /// Plays once on the shared effect source without closing other effects; an effect already on
    /// that source is replaced.
    /// </summary>
    public void PlayMusicFXSelf(UIDefine.Music_Enum musicEnum)
    {
        PlayMusicFX(false, musicEnum, false, false);
    }

    /// <summary>
    /// Plays once on a new pooled object that destroys itself after the clip length, so repeated
    /// calls overlap.
    /// </summary>
    public void PlayMusicFXNew(UIDefine.Music_Enum musicEnum)
    { 
        PlayMusicFX(false, musicEnum, true, false); 
    }

    /// <summary>
    /// Closes all background audio first, then loops the clip on the shared background source.
    /// </summary>
    public void PlayMusicBGSelf(UIDefine.Music_Enum musicEnum)
    {
        PlayMusicBG(true, musicEnum, false, true);
    }

    public void PlayMusicBGNew(UIDefine.Music_Enum musicEnum)
    {
        // Loops the clip on a separate pooled background object, leaving other background sound playing.
        PlayMusicBG(false, musicEnum, true, true);
    }
    #endregion
    #region private
    private void PlayMusicFX(bool closeOtherFX, UIDefine.Music_Enum musicEnum, bool isNew, bool loop = false)
    {
        // Closing runs before the enable check, so other effects are stopped even when effects are
        // disabled.
        if (closeOtherFX)
        {
            CloseAllFX();
        }

        if (!MusicEffect) return;
       
        if (!isNew)
        { //如果音效都用一个AudioSource，创建的声音就会被打断.特殊情况下使用 如是按钮的点击声音
            // Recreates the shared source if it has been destroyed, since the Self coroutine
            // writes to it without a null check.
            if (fxAudioSource == null)
            { //添加一个AudioSourc
                fxAudioSource = gameObject.AddComponent<AudioSource>();
            }
            // The coroutine is hosted by the CtripManager singleton, not by this component.
            CtripManager.ShareInstance.StartCoroutine(StartLoopFXSelf(musicEnum, loop));
        }
        else
        {
            CtripManager.ShareInstance.StartCoroutine(StartLoopFXNew(musicEnum, loop));
        }
    }

    IEnumerator StartLoopFXSelf(UIDefine.Music_Enum musicEnum, bool loop = true)
    {
        AudioItem item = new AudioItem(musicEnum,UIDefine.Music_Type_Enum.E_Effect);
        // Loading is synchronous, and the cast yields null when the asset is missing or not an
        // AudioClip; in that case nothing plays.
        AudioClip clip = ResourceManager.ShareInstance.LoadSync(item.Path) as AudioClip;
      
        if (clip != null)
        {
            fxAudioSource.volume = fxVolume;
            fxAudioSource.clip = clip;
            fxAudioSource.loop = loop;
            fxAudioSource.playOnAwake = true;
            fxAudioSource.Play();
        }
        // All work happens before this first yield, so the coroutine ends one frame later.
        yield return 0;

    }
    IEnumerator StartLoopFXNew(UIDefine.Music_Enum musicEnum, bool loop = true)
    {
        AudioItem audioItem = new AudioItem(musicEnum, UIDefine.Music_Type_Enum.E_Effect);
        AudioClip clip = ResourceManager.ShareInstance.LoadSync(audioItem.Path) as AudioClip;

        if (clip != null)
        {
            // The object is named by its AudioItem ID, matching the key DestoryMusicByID uses.
            GameObject obj = new GameObject(audioItem.ID.ToString());
            obj.transform.parent = this.transform;
            audioItem.AudioSource = obj.AddComponent<AudioSource>();
            audioItem.AudioSource.loop = loop;
            audioItem.AudioSource.clip = clip;
            audioItem.AudioSource.playOnAwake = true;
            audioItem.AudioSource.Play();
            
            // Only successfully loaded clips enter the pool; looping ones stay until a Close
            // method removes them.
            list.Add(audioItem);
            if (!loop)
            {//非循环等播放完后销毁音频对象
                // WaitForSeconds uses scaled time. Example: a 1.2 s clip is destroyed about 1.2 s
                // later; if CloseAllFX already removed it, DestoryMusicByID finds no match and
                // does nothing.
                yield return new WaitForSeconds(clip.length);
                DestoryMusicByID(audioItem.ID);
            }
        }
        yield return 0;
    }

    /// <summary>
    /// Mirrors PlayMusicFX for background music, with the same order: optional close, then enable
    /// check, then Self or New path.
    /// </summary>
    private void PlayMusicBG(bool closeOtherBg, UIDefine.Music_Enum musicEnum, bool isNew, bool loop)
    {
        if (closeOtherBg)
        {
            CloseAllBG();
        }

        if (!MusicBG)
        {
            return;
        }

        if (!isNew)
        {
            if (bgAudioSource == null)
            {
                bgAudioSource = gameObject.AddComponent<AudioSource>();
            }
            CtripManager.ShareInstance.StartCoroutine(StartLoopBGSelf(musicEnum, loop));
        }
        else
        {
            CtripManager.ShareInstance.StartCoroutine(StartLoopBGNew(musicEnum, loop));
        }
    }

    IEnumerator StartLoopBGSelf(UIDefine.Music_Enum musicEnum, bool loop = true)
    {
        AudioItem item = new AudioItem(musicEnum, UIDefine.Music_Type_Enum.E_BGM);
        AudioClip clip = ResourceManager.ShareInstance.LoadSync(item.Path) as AudioClip;
        if (clip != null)
        {
            // Reapplies bgVolume on every Self play, which undoes the zero volume written by
            // CloseAllBG or CloseAll.
            bgAudioSource.volume = bgVolume;
            bgAudioSource.clip = clip;
            bgAudioSource.loop = loop;
            bgAudioSource.playOnAwake = true;
            bgAudioSource.Play();
        }
        yield return 0;

    }

    IEnumerator StartLoopBGNew(UIDefine.Music_Enum musicEnum, bool loop = true)
    {
        // Items are tagged E_BGM so CloseOther(2) and CloseAllBG can find them.
        AudioItem audioItem = new AudioItem(musicEnum, UIDefine.Music_Type_Enum.E_BGM);
        AudioClip clip = ResourceManager.ShareInstance.LoadSync(audioItem.Path) as AudioClip;

        if (clip != null)
        {
            GameObject obj = new GameObject(audioItem.ID.ToString());
            obj.transform.parent = this.transform;
            audioItem.AudioSource = obj.AddComponent<AudioSource>();
            audioItem.AudioSource.loop = loop;
            audioItem.AudioSource.clip = clip;
            audioItem.AudioSource.playOnAwake = true;
            audioItem.AudioSource.Play();

            list.Add(audioItem);
            if (!loop)
            {//非循环等播放完后销毁音频对象
                yield return new WaitForSeconds(clip.length);
                DestoryMusicByID(audioItem.ID);
            }
        }
        yield return 0;
    }
    #endregion
    #region Close

    public void CloseAllBG()
    {
        if (bgAudioSource != null)
        {
            // Volume is zeroed even when the source is idle, but the clip is cleared only if it
            // was playing.
            bgAudioSource.volume = 0;
            if (bgAudioSource.isPlaying)
            {
                bgAudioSource.Stop();
                bgAudioSource.clip = null;
            }
        }

        // Type 2 destroys pooled E_BGM items only.
        CloseOther(2);
    }

    public void CloseAllFX() {
        if (fxAudioSource != null)
        {
            fxAudioSource.volume = 0;
            if (fxAudioSource.isPlaying)
            {
                fxAudioSource.Stop();
                fxAudioSource.clip = null;
            }
        }

        // Type 1 destroys pooled E_Effect items only.
        CloseOther(1);
    }

    /// <summary>
    /// Stops both shared sources and destroys every pooled item, but leaves MusicBG and MusicEffect
    /// unchanged, so later plays still work.
    /// </summary>
    public void CloseAll()
    {
        if (bgAudioSource != null)
        {
            bgAudioSource.volume = 0;
            if (bgAudioSource.isPlaying)
            {
                bgAudioSource.Stop();
                bgAudioSource.clip = null;
            }
        }

        if (fxAudioSource != null)
        {
            fxAudioSource.volume = 0;
            if (fxAudioSource.isPlaying)
            {
                fxAudioSource.Stop();
                fxAudioSource.clip = null;
            }
        }

        CloseOther(0);
    }

    /// <summary>
    /// type 0 removes every item, 1 only E_Effect items, 2 only E_BGM items; null entries are
    /// dropped under any type.
    /// </summary>
    public void CloseOther(int type)
    {
        int count = list.Count;

        for (int i= 0; i < count; i++)
        {
            AudioItem item = list[i];
            if (item == null)
            {
                list.RemoveAt(i);
                // Stepping i and count back keeps the index on the element that shifted into this
                // slot.
                i--; count--;
                continue;
            }

            bool isDelete = false;
            if (type == 0)
            {
                isDelete = true;
            }
            else if (type == 1 && item.MusicType == UIDefine.Music_Type_Enum.E_Effect)
            {
                isDelete = true;
            }
            else if (type == 2 && item.MusicType == UIDefine.Music_Type_Enum.E_BGM)
            {
                isDelete = true;
            }

            if (isDelete)
            {
                if (item.AudioSource == null)
                {
                    list.Remove(item);

                    i--; count--;
                }
                else
                {
                    Destroy(item.AudioSource.gameObject);
                    list.Remove(item);
                    // Example: list [A fx, B bgm] with type 1 removes A at i 0, steps back to i 0
                    // with count 1, then skips B, so the loop ends.
                    i--; count--;
                }
            }
        }
       
        if (type == 0)
        {
            list.Clear();
        }
    }
    #endregion

    #region private
    /// <summary>
    /// Shared by all AudioItems; it is incremented in the AudioItem constructor and reset in Awake.
    /// </summary>
    private static int musicID = 0;
    /// <summary>
    /// Destroys the pooled object whose item has this ID and removes the item; IDs are unique, so
    /// at most one entry matches.
    /// </summary>
    private void DestoryMusicByID(int id)
    {
        int count = list.Count;

        for (int i = 0; i < count; i++)
        {
            AudioItem item = list[i];
            if (item == null)
            {
                list.RemoveAt(i);
                i--; count--;
                continue;
            }
   
            if (item.ID == id)
            {
                if (item.AudioSource == null)
                {
                    list.Remove(item);
                    i--; count--;
                }
                else
                {
                    Destroy(item.AudioSource.gameObject);
                    list.Remove(item);

                    i--; count--;
                }
            }
        }
    }
    #endregion
}
