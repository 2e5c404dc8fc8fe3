/*
 * Routes gameplay sound requests to the shared AudioManager. Each method picks the Music_Enum clip
 * for an event and plays it either as background music or as an effect. Most effect methods first
 * check _canAdd, a gate that WaitAddMusic closes for a given number of seconds and Update reopens
 * when the countdown runs out. The background tracks, hero recruitment, close-all and the PK
 * result and music methods skip the gate, so they still sound during a cooldown.
 */
using UnityEngine;
using System;
using static UIDefine;

public class MusicProxyManager : MonoSingleton<MusicProxyManager>
{
    /// <summary>
    /// Seconds left before the gate reopens; it is only counted down while _canAdd is false.
    /// </summary>
    float _waitTime;

    /// <summary>
    /// Gate for the gated effect methods: true lets them play, false makes them return without
    /// playing.
    /// </summary>
    bool _canAdd = true;

    public void PlayBGM()
    {
        MonoSingleton<AudioManager>.ShareInstance.PlayMusicBGSelf(Music_Enum.E_BGM);
    }

    public void PlayRecruitmentHero()
    {
        MonoSingleton<AudioManager>.ShareInstance.PlayMusicFXNew(Music_Enum.E_RecruitmentHero);
    }

    public void PlayHeroLevel()
    {
        if (!_canAdd)
        {
            return;
        }

        MonoSingleton<AudioManager>.ShareInstance.PlayMusicFXNew(Music_Enum.E_HeroLevel);
    }

    public void PlaySkillLeader(int count)
    {
        if (!_canAdd)
        {
            return;
        }

        // Counts from 2 to 7 each map to their own clip; any other count, such as 1 or 8, plays
        // nothing.
        if (count == 2)
        {
            MonoSingleton<AudioManager>.ShareInstance.PlayMusicFXNew(Music_Enum.E_SkillLeader2);
        }
        else if (count == 3)
        {
            MonoSingleton<AudioManager>.ShareInstance.PlayMusicFXNew(Music_Enum.E_SkillLeader3);
        }
        else if (count == 4)
        {
            MonoSingleton<AudioManager>.ShareInstance.PlayMusicFXNew(Music_Enum.E_SkillLeader4);
        }
        else if (count == 5)
        {
            MonoSingleton<AudioManager>.ShareInstance.PlayMusicFXNew(Music_Enum.E_SkillLeader5);
        }
        else if (count == 6)
        {
            MonoSingleton<AudioManager>.ShareInstance.PlayMusicFXNew(Music_Enum.E_SkillLeader6);
        }
        else if (count == 7)
        {
            MonoSingleton<AudioManager>.ShareInstance.PlayMusicFXNew(Music_Enum.E_SkillLeader7);
        }
    }

    public void PlayProtagonistAttack(int index)
    {
        if (!_canAdd)
        {
            return;
        }

        // Index 0 picks the left attack clip; every other index, including negatives, picks the
        // right one.
        MonoSingleton<AudioManager>.ShareInstance.PlayMusicFXNew(index == 0 ? Music_Enum.E_AttackLeft : Music_Enum.E_AttackRight);
    }

    public void PlayLevelUp()
    {
        if (!_canAdd)
        {
            return;
        }

        MonoSingleton<AudioManager>.ShareInstance.PlayMusicFXNew(Music_Enum.E_LevelUp);
    }

    public void PlayRandomEnemyDead()
    {
        if (!_canAdd)
        {
            return;
        }

        // The int overload of Random.Range excludes its upper bound, so r is 0 or 1 and each death
        // clip is picked about half the time.
        int r = UnityEngine.Random.Range(0, 2);
        if (r == 1)
        {
            MonoSingleton<AudioManager>.ShareInstance.PlayMusicFXNew(Music_Enum.E_EnemyDead1);
        }
        else
        {
            MonoSingleton<AudioManager>.ShareInstance.PlayMusicFXNew(Music_Enum.E_EnemyDead2);
        }
    }

    public void PlayBtnClick()
    {
        if (!_canAdd)
        {
            return;
        }

        MonoSingleton<AudioManager>.ShareInstance.PlayMusicFXNew(Music_Enum.E_BtnClick);
    }

    public void PlayCoinGet()
    {
        if (!_canAdd)
        {
            return;
        }

        MonoSingleton<AudioManager>.ShareInstance.PlayMusicFXNew(Music_Enum.E_CoinGet);
    }

    public void PlayHeroAttack(Hero_AttackType_Type attackType)
    {
        if (!_canAdd)
        {
            return;
        }

        // Only the physical attack type gets the first clip; every other type falls through to the
        // second.
        if (attackType == Hero_AttackType_Type.E_Physic)
        {
            MonoSingleton<AudioManager>.ShareInstance.PlayMusicFXNew(Music_Enum.E_HeroAttack1);
        }
        else
        {
            MonoSingleton<AudioManager>.ShareInstance.PlayMusicFXNew(Music_Enum.E_HeroAttack2);
        }
    }

    public void CloseAll()
    {
        MonoSingleton<AudioManager>.ShareInstance.CloseAll();
    }

    /// <summary>
    /// Closes the gate for time seconds; for example, 1.5 keeps gated effects silent for about 90
    /// frames at 60 fps. A second call overwrites the remaining wait instead of adding to it.
    /// </summary>
    public void WaitAddMusic(float time)
    {
        _canAdd = false;
        _waitTime = time;
    }
    
    public void PlayBossDead()
    {
        if (!_canAdd)
        {
            return;
        }

        MonoSingleton<AudioManager>.ShareInstance.PlayMusicFXNew(Music_Enum.E_BossDead);
    }

	// Update is called once per frame
	void Update () 
    {
        // Subtracts frame time while the gate is closed, so a zero or negative wait reopens it on
        // the next frame.
        if (!_canAdd)
        {
            _waitTime -= Time.deltaTime;
            if (_waitTime <= 0.0f)
            {
                _canAdd = true;
            }
        }
	}

    public void PlayPkWin()
    {
        MonoSingleton<AudioManager>.ShareInstance.PlayMusicFXNew(UIDefine.Music_Enum.E_PKWin);
    }

    public void PlayPkLose()
    {
        MonoSingleton<AudioManager>.ShareInstance.PlayMusicFXNew(UIDefine.Music_Enum.E_PKLose);
    }

    public void PlayPKMusic()
    {
        MonoSingleton<AudioManager>.ShareInstance.PlayMusicBGSelf(UIDefine.Music_Enum.E_PKBG);
    }

    public void PlayPKLast()
    {
        MonoSingleton<AudioManager>.ShareInstance.PlayMusicFXNew(UIDefine.Music_Enum.E_PKLast);
    }
}
