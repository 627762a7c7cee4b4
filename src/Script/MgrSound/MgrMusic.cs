/*
 * Persistent audio manager with three kinds of playback. Background music plays on a child
 * AudioSource that is destroyed and recreated for each track. One-shot clips share a single lazily
 * made 2D source. Positioned sounds draw AudioSources from a reusable queue. No clips are loaded
 * here: they must first be registered through AddClip, and every play path looks names up in that
 * registry and silently does nothing on a miss. Playback follows the music and sound switches in
 * GameDataManager, while the ad pause and resume pair read PlayerPrefs instead.
 */
using System.Collections.Generic;
using UnityEngine;

public class MgrMusic : MonoBehaviour
{
    public static MgrMusic Instance;

    /// <summary>
    /// A switch counts as on only when the stored string is exactly "1"; any other value, including
    /// an empty one, means off.
    /// </summary>
    public bool isPlayBGM { get { return GameDataManager.SystemBGM == "1"; } }
    public bool isPlayClip { get { return GameDataManager.SystemSoundFx == "1"; } }

    /// <summary>
    /// BGM播放器
    /// </summary>
    private AudioSource BGMAudioSource;
    private AudioSource ShotAudioSource2D;
    [HideInInspector]
    public bool BattleOpType;

    /// <summary>
    /// 缓冲池
    /// </summary>
    private Queue<AudioSource> _pools = new Queue<AudioSource>();

    private Dictionary<string, AudioClip> _audioClipDic = new Dictionary<string, AudioClip>();
    /// <summary>
    /// Number of pooled sources currently playing each sound name, raised by PlaySound and lowered
    /// by RecycleSound.
    /// </summary>
    private Dictionary<string, int> _audioActiveCount = new Dictionary<string, int>();

    #region 变量
    public const string BattleOpTypeKey = "BattleOpTypeKey";
    /// <summary>
    /// 音乐开关
    /// </summary>
    public const string IsPlayBGMKey = "IsPlayBGMKey";
    /// <summary>
    /// 音效开关
    /// </summary>
    public const string IsPlayClipKey = "IsPlayClipKey";

    /// <summary>
    /// 主界面BGM
    /// </summary>
    public const string Bgm_Main = "100_Music_Main";
    /// <summary>
    /// 战斗场景BGM
    /// </summary>
    public const string Bgm_Combat = "200_Music_Combat";

    /// <summary>
    /// 音效 => 点击
    /// </summary>
    public const string Sound_Click = "101_Click";
    /// <summary>
    /// 音效 => 死亡
    /// </summary>
    public const string Sound_Death = "201_Death";
    #endregion

    public enum SoundType
    {
        Sound2D = 1,
        Sound3D = 2,
    }

    /// <summary>
    /// Keeps the first instance across scene loads and destroys the GameObject of any later
    /// duplicate.
    /// </summary>
    private void Awake()
    {
        if (Instance == null)
        {
            Instance = this;
            DontDestroyOnLoad(gameObject);
        }
        else if (Instance != this)
        {
            Destroy(transform.gameObject);
        }
    }

    public void SoundPlayShot(string name, float volume = 1)
    {
        var clip = GetAudioClip(name);
        PlayClipByShot(clip, volume);
    }

    /// <summary>
    /// 停止播放所有音效
    /// </summary>
    public void SoundAllPause()
    {
        // Scans every AudioSource in the loaded scenes, not just those made here; looping sources,
        // such as the BGM source, are left playing.
        var audioSourceList = FindObjectsOfType<AudioSource>();
        if (audioSourceList != null && audioSourceList.Length > 0)
        {
            for (int i = 0; i < audioSourceList.Length; i++)
            {
                if (audioSourceList[i].loop == false)
                {
                    audioSourceList[i].Pause();
                }
            }
        }
    }

    /// <summary>
    /// 播放需要缓存池由该类管理的音效
    /// </summary>
    /// <param name="pos">播放位置</param>
    /// <param name="soundName">声音名称</param>
    /// <param name="soundType">声音类型3D、2D</param>
    /// <param name="volume">音量</param>
    public void PlaySound(Vector3 pos, string soundName, float volume = 1.0f, SoundType soundType = SoundType.Sound2D, float audioMax = 1f)
    {
        if (!isPlayClip || string.IsNullOrEmpty(soundName))
        {
            return;
        }

        int num = 0;
        _audioActiveCount.TryGetValue(soundName, out num);
        // With the default audioMax of 1, a second PlaySound for a name whose first copy has not
        // been recycled yet returns here.
        if (num >= audioMax)
        {
            return;
        }

        AudioClip clip = GetAudioClip(soundName);
        if (clip == null)
        {
            return;
        }

        _audioActiveCount[soundName] = num + 1;
        AudioSource soundAudio = null;
        if (_pools.Count > 0)
        {
            soundAudio = _pools.Dequeue();
        }

        // A queued source that has since been destroyed compares equal to null under Unity's
        // equality, so this branch also replaces it with a fresh GameObject carrying an
        // AudioSource and a SoundDuration.
        if (soundAudio == null)
        {
            GameObject soundPrefab = new GameObject("SoundPrefab");
            soundAudio = soundPrefab.AddComponent<AudioSource>();
            soundPrefab.AddComponent<SoundDuration>();
        }

        // spatialBlend 0 plays fully 2D and 1 fully 3D; every value other than Sound2D ends up 3D.
        switch (soundType)
        {
            case SoundType.Sound2D:
                soundAudio.spatialBlend = 0; break;
            default:
                soundAudio.spatialBlend = 1; break;
        }

        soundAudio.transform.parent = null;
        soundAudio.gameObject.SetActive(true);
        soundAudio.transform.position = pos;
        soundAudio.volume = volume;
        soundAudio.clip = clip;
        soundAudio.Play();
        soundAudio.GetComponent<SoundDuration>().DestroyDelay(soundAudio.clip.length);
    }

    /// <summary>
    /// 回收声音组件
    /// </summary>
    public void RecycleSound(AudioSource audio)
    {
        if (audio != null)
        {
            // Parks the source under the game pool's holding transform, inactive at the origin,
            // until PlaySound dequeues it again.
            audio.transform.SetParent(GamePool.instance.PoolObjStay);
            audio.gameObject.SetActive(false);
            audio.transform.position = Vector3.zero;
            _pools.Enqueue(audio);
            // PlaySound keys the count by soundName; this lookup by clip.name matches it because
            // AddClip registers clips under clip.name.
            if (_audioActiveCount.ContainsKey(audio.clip.name))
            {
                _audioActiveCount[audio.clip.name] -= 1;
            }
        }
    }

    /// <summary>
    /// BGM播放
    /// </summary>
    public void BGMPlay(string clipName, float volume = 1)
    {
        if (!isPlayBGM)
        {
            return;
        }

        // Any current track is destroyed first, so only one BGM source exists; the old one is
        // stopped even if the new name is not registered.
        BGMStop();
        AudioClip clip = GetAudioClip(clipName);
        if (clip != null)
        {
            PlayLoopBGMAudioClip(clip, volume);
        }
    }

    /// <summary>
    /// BGM暂停,用于切换场景
    /// </summary>
    public void BGMPause()
    {
        if (BGMAudioSource != null)
        {
            BGMAudioSource.Pause();
        }
    }

    /// <summary>
    /// BGM停止
    /// </summary>
    public void BGMStop()
    {
        // Destroys the whole GameObject rather than stopping the source, so BGMPause and BGMReplay
        // have nothing to act on afterwards.
        if (BGMAudioSource != null && BGMAudioSource.gameObject)
        {
            Destroy(BGMAudioSource.gameObject);
            BGMAudioSource = null;
        }
    }

    /// <summary>
    /// BGM重播
    /// </summary>
    public void BGMReplay()
    {
        if (BGMAudioSource != null)
        {
            BGMAudioSource.Play();
        }
    }

    private AudioClip GetAudioClip(string soundName)
    {
        AudioClip audioClip = null;
        _audioClipDic.TryGetValue(soundName, out audioClip);
        return audioClip;
    }

    /// <summary>
    /// Shared builder for BGM: each call makes a new child GameObject under the manager and
    /// overwrites the BGMAudioSource reference without destroying the previous one, so callers stop
    /// the old track first, as BGMPlay does.
    /// </summary>
    private void PlayBGMAudioClip(AudioClip audioClip, float volume, bool isloop, string name)
    {
        if (audioClip == null)
        {
            return;
        }

        GameObject go = new GameObject(name);
        go.transform.parent = transform;

        AudioSource source = go.AddComponent<AudioSource>();
        source.clip = audioClip;
        source.volume = volume;
        source.loop = isloop;
        source.pitch = 1;
        source.Play();
        BGMAudioSource = source;
    }

    private void PlayOnceBGMAudioClip(AudioClip audioClip, float volume = 1, string name = "BGMSound")
    {
        PlayBGMAudioClip(audioClip, volume, false, name);
    }

    private void PlayLoopBGMAudioClip(AudioClip audioClip, float volume = 1, string name = "LoopSound")
    {
        PlayBGMAudioClip(audioClip, volume, true, name);
    }

    public void PlayClipByShot(AudioClip audioClip, float volume, float delayTime = 0f)
    {
        if (!isPlayClip || audioClip == null)
        {
            return;
        }

        // PlayOneShot lets clips overlap on this one source, and the volume set below applies to
        // every shot still sounding on it.
        if (ShotAudioSource2D == null)
        {
            var go = new GameObject("SoundClip Shot");
            go.transform.parent = transform;
            ShotAudioSource2D = go.AddComponent<AudioSource>();
        }

        ShotAudioSource2D.pitch = 1;
        ShotAudioSource2D.volume = volume;
        ShotAudioSource2D.clip = audioClip;
        ShotAudioSource2D.PlayOneShot(audioClip);
    }

    public void AddClip(AudioClip clip)
    {
        // The first clip registered under a name wins; later clips with the same name are ignored.
        if (!_audioClipDic.ContainsKey(clip.name))
            _audioClipDic.Add(clip.name, clip);

        // Registering the main-menu music starts it at once, subject to the music switch checked
        // in BGMPlay.
        if (clip.name == Bgm_Main)
            BGMPlay(Bgm_Main);
    }

    public void StopVoiceForADS()
    {
        if (PlayerPrefs.GetInt(IsPlayClipKey, 1) == 1)
        {
            SoundAllPause();
        }
        if (PlayerPrefs.GetInt(IsPlayBGMKey, 1) == 1)
        {
            BGMPause();
        }
    }

    public void ReplayForADS()
    {
        // Only music is resumed; non-looping sounds paused by SoundAllPause stay paused.
        if (PlayerPrefs.GetInt(IsPlayBGMKey, 1) == 1)
        {
            BGMReplay();
        }
    }
}
