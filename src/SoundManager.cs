/*
 * Plays the background music, the phone music and an ambient loop for each room, and wraps
 * MasterAudio for one-shot effects. Start and OnEraChange pick the era's clip arrays, and
 * StartNextSong plays a song that loops a random number of times. Update watches playback time and
 * calls OnWillLoop near each loop's end; after the last loop that fades the song out and starts a
 * random silence timer, which Update counts down before the next song. The phone open and close
 * handlers swap between main and phone music, and the static flags isMusicEnabled and
 * isSoundEnabled gate the music and sound paths.
 */
using DarkTonic.MasterAudio;
using UnityEngine;
using Holoville.HOTween;
public class SoundManager : MonoBehaviour
{
    /// <summary>
    /// Set in Awake; the static methods reach the audio sources through it, so they need Awake to
    /// have run.
    /// </summary>
    public static SoundManager Instance;

    public AudioSource MusicMain;
    public AudioSource MusicPhone;
    public AudioSource SoundAmbient;
    /// <summary>
    /// Song list for the current era, assigned from the Era clip arrays by OnEraChange.
    /// </summary>
    private AudioClip[] SongClips;
    public AudioClip[] Era1Clips;
    public AudioClip[] Era2Clips;
    public AudioClip[] Era3Clips;
    public AudioClip[] Era4Clips;
    private AudioClip[] AmbientClips;
    public AudioClip[] Era1AmbientClips;
    public AudioClip[] Era2AmbientClips;
    public AudioClip[] Era3AmbientClips;
    public AudioClip[] Era4AmbientClips;

    /// <summary>
    /// Mirrors of the sources' playback positions, written by Update only when running in the
    /// editor.
    /// </summary>
    public float MusicMainTime;
    public float MusicPhoneTime;
    public float AmbientTime;
    /// <summary>
    /// Debug switch that Update reads and clears: during silence it cuts the wait to 5 more
    /// seconds, and during a song it jumps to 5 seconds before the clip's end.
    /// </summary>
    public bool SkipToEnd;

    [System.NonSerialized]
    public static bool isMusicEnabled = true;//we have to do this for now since we disable/enable it from another script
    [System.NonSerialized]
    public static bool isSoundEnabled = true;

    private float _MusicVolume = .5f;
    private float _VolumeOnPhone = .3f;
    /// <summary>
    /// Bounds in seconds for the random pause between songs; the float overload of Random.Range can
    /// return either end.
    /// </summary>
    private float _fSilenceSecsMin=20;
    private float _fSilenceSecsMax=40;
    /// <summary>
    /// Bounds for how many times a song plays; StartNextSong shows how the exclusive integer upper
    /// bound is applied.
    /// </summary>
    private int _iLoopsMin=1;
    private int _iLoopsMax=3;

    /// <summary>
    /// Index of the next song in SongClips, wrapped to 0 once it reaches the array length.
    /// </summary>
    private int _iCurrentSong = 0;
    private int _iLoopTotal = 0;
    private int _iCurrentLoops = 0;
    private bool _bSilenceTimerRunning = false;
    private float _fSilenceTime = 0;

    /// <summary>
    /// Edge flags for Update: OnWillLoop fires once when the clip passes its last 3 seconds, and
    /// OnSongLooped fires once when playback is back under 5 seconds; each one rearms the other, so
    /// they alternate once per loop.
    /// </summary>
    private bool _bOnWillLoopTriggered = false;

    private bool _bOnSongStartedTriggered = false;
    /// <summary>
    /// False until a song has started since the last era change; OnClosePhone uses it to start a
    /// fresh song instead of resuming.
    /// </summary>
    private bool _bMusicFirstStartedYet = false;
    private float _fTimer = 0;

    //debug only
    private bool DebugQuickTest = false;
    private bool DebugVerbose = false;


    void Awake()
    {
        Instance = this;
    }

    // Use this for initialization
    void Start()
    {
        // The mixer mute follows the saved sound flag before anything plays.
        MasterAudio.MixerMuted = !isSoundEnabled;

        MusicMainTime = 0;
        MusicPhoneTime = 0;
        AmbientTime = 0f;
        SkipToEnd = false;

        // Must run before StartNextSong and StartAmbient, which index the arrays it assigns;
        // passing true skips its own ambient restart, since Start does that next.
        OnEraChange(true);

        if (isMusicEnabled)
        {
            StartNextSong();
        }

        if (isSoundEnabled)
        {
            StartAmbient();
        }
    }

    /// <summary>
    /// Example with _iLoopTotal 2: the first call makes the count 1 and the song keeps looping; the
    /// second makes it 2, turns looping off and fades over 3 seconds, so the volume reaches zero as
    /// the clip ends.
    /// </summary>
    void OnWillLoop()
    {
        _iCurrentLoops++;
        if (_iCurrentLoops >= _iLoopTotal)
        {
            if (DebugVerbose) D.Log("[SoundManager] End of loops: {0} Fading Out", _iCurrentLoops);
            MusicMain.loop = false;

            FadeOut(MusicMain, 3, false);

            //Start the silence timer before the next song
            _fSilenceTime = UnityEngine.Random.Range(_fSilenceSecsMin, _fSilenceSecsMax);
            if (DebugQuickTest)
                _fSilenceTime = 8f;

            _fTimer = 0;
            _bSilenceTimerRunning = true;

            if (DebugVerbose) D.Log("[SoundManager] Silence Timer Started: " + _fSilenceTime);
        }
        else
        {
            if (DebugVerbose) D.Log("[SoundManager] Will Loop in 3 Seconds - LoopCount: " + _iCurrentLoops);
        }
    }

    void OnSongLooped()
    {
        if (DebugQuickTest)
        {
            //Debug only
            MusicMain.time = MusicMain.clip.length - 8f;
        }
    }
    void OnSilenceComplete()
    {
        //Started from update loop (Update()).

        StartNextSong();
    }
    public void OnRoomChange()
    {
        if (DebugVerbose) D.Log("[SoundManager] Room Change: " + NewsTicker.CurrentRoom);

        if (isSoundEnabled)
        {
            StartAmbient();
        }
    }


    /// <summary>
    /// Picks the era's song and ambient lists and resets the song index; an era not listed in the
    /// switch leaves both lists as they were. Music is not started here;
    /// OnEraChangeAnimationComplete does that.
    /// </summary>
    public void OnEraChange(bool bStartup = false)
    {
        switch (EraManager.currentEra)
        {
         case GameEra.Modern:
                SongClips = Era1Clips;
                AmbientClips = Era1AmbientClips;
                break;
            case GameEra.Prehistoric:
               SongClips = Era2Clips;
               AmbientClips = Era2AmbientClips;
                break;
             case GameEra.Futuretopia:
               SongClips = Era3Clips;
               AmbientClips = Era3AmbientClips;
                break;
            case GameEra.DungeonsBitcoins:
               SongClips = Era4Clips;
               AmbientClips = Era4AmbientClips;
            	break;            
        }

        _iCurrentSong = 0;
        _bMusicFirstStartedYet = false;

        // At startup Start starts ambient itself; otherwise the room's ambient clip is switched to
        // the new era's.
        if (isSoundEnabled && !bStartup)
        {
            OnRoomChange();
        }
    }

    public void OnEraChangeAnimationComplete()//in sound manager
    {
        if (isMusicEnabled)
        {
            StartNextSong();
        }
    }

    private void StartNextSong()
    {
        _bMusicFirstStartedYet = true;

        // The index is read and advanced in one step, then wrapped below. Example with 3 songs:
        // clip 0 plays and the index becomes 1; after clip 2 the index reaches 3 and resets to 0.
        MusicMain.clip = SongClips[_iCurrentSong++];
        // Integer Random.Range excludes its upper bound, so clips over 110 seconds get 1 or 2
        // plays and shorter ones get 1 to 3.
        if (MusicMain.clip.length > 110)
        {
            _iLoopTotal = UnityEngine.Random.Range(_iLoopsMin, _iLoopsMax);
        }
        else
        {
            _iLoopTotal = UnityEngine.Random.Range(_iLoopsMin, _iLoopsMax + 1);
        }

        _iCurrentLoops = 0;
        MusicMain.time = 0;

        if (_iCurrentSong >= SongClips.Length)
        {
            _iCurrentSong = 0;
        }

        if (DebugVerbose) D.Log("[SoundManager] Playing song {0} for {1} loops", MusicMain.clip.name, _iLoopTotal);

        if (DebugQuickTest)
        {
            _iLoopTotal = 1;

            //Debug only
            MusicMain.time = MusicMain.clip.length - 8f;
        }

        _bOnWillLoopTriggered = false;

        // Set true so the first pass under 5 seconds is not taken as a loop and does not call
        // OnSongLooped.
        _bOnSongStartedTriggered = true;

        _bSilenceTimerRunning = false;

        MusicMain.loop = true;

        FadeIn(MusicMain, 1f);
        MusicMain.Play();
    }
    // Update is called once per frame
    void Update()
    {
        if (Application.isEditor)
        {
            //Keep time in sync
            if (MusicMain.isPlaying)
            {
                MusicMainTime = MusicMain.time;
            }

            if (MusicPhone.isPlaying)
            {
                MusicPhoneTime = MusicPhone.time;
            }

            if (SoundAmbient.isPlaying)
            {
                AmbientTime = SoundAmbient.time;
            }

        }

        if (!isMusicEnabled)
            return;

        // Both the silence countdown and the loop checks pause while the phone is open, when
        // MusicMain is paused.
        if (SmartPhone.Instance.isPhoneOpen)
            return;

        if (_bSilenceTimerRunning)
        {
            if (SkipToEnd)
            {
                SkipToEnd = false;
                D.LogD("DEBUG: Silence timer shortened to 5 seconds.");
                _fSilenceTime = _fTimer + 5;
            }

            _fTimer += Time.deltaTime;
            if (_fTimer > _fSilenceTime)
            {
                _bSilenceTimerRunning = false;
                OnSilenceComplete();
            }
        }
        else//Song Playing, Check if time to stop and Post News of ending
        {
            if (MusicMain.isPlaying)
            {
                if (SkipToEnd)
                {
                    SkipToEnd = false;
                    D.LogD("DEBUG: Skipping to last 5 seconds of song.");
                    MusicMain.time = MusicMain.clip.length - 5;
                }

                // Example for a 120-second clip: OnWillLoop fires once time passes 117; after the
                // wrap to 0 the under-5 check calls OnSongLooped and rearms this one.
                if (!_bOnWillLoopTriggered && MusicMain.time > MusicMain.clip.length - 3)
                {
                    _bOnWillLoopTriggered = true;
                    _bOnSongStartedTriggered = false;

                    OnWillLoop();
                }

                if (!_bOnSongStartedTriggered && MusicMain.time < 5)
                {
                    _bOnSongStartedTriggered = true;
                    _bOnWillLoopTriggered = false;

                    OnSongLooped();
                }
            }
        }
    }

    private void FadeOut(AudioSource aSource, float time = 3f, bool bPause = false)
    {
        // Killing existing tweens on the source first keeps an earlier fade from running against
        // this one.
        HOTween.Kill(aSource);

        // With bPause set, the source pauses once the volume reaches zero, so a later Play resumes
        // from that point.
        HOTween.To(aSource, time, new TweenParms().Prop("volume", 0).Ease(EaseType.Linear).OnComplete(() =>
        {
            if (bPause)
                aSource.Pause();
        }));

    }

    private void FadeIn(AudioSource aSource, float time = 1f)
    {
        // Ramps linearly from 0 to 0.5, or to 0.3 when the clip is the one named "On the
        // phone_loop".
        float v = _MusicVolume;
        if (aSource.clip.name == "On the phone_loop")
        {
            v = _VolumeOnPhone;
        }

        HOTween.Kill(aSource);
        aSource.volume = 0f;
        HOTween.To(aSource, time, new TweenParms().Prop("volume", v).Ease(EaseType.Linear).OnComplete(() =>
        {
        }));
    }

    void StartAmbient()
    {
        // Rooms are numbered from 1, so room 1 uses element 0.
        AudioClip ClipAmb = AmbientClips[NewsTicker.CurrentRoom - 1];
        // The clip is only replaced and restarted when the room's clip differs; otherwise it just
        // resumes if stopped, so rooms sharing a clip do not restart it.
        if (SoundAmbient.clip != ClipAmb)
        {
            if (DebugVerbose) D.Log("[SoundManager] Ambient clip changed to: " + ClipAmb.name);
            SoundAmbient.clip = ClipAmb;
            SoundAmbient.Play();
        }
        if (!SoundAmbient.isPlaying)
        {
            SoundAmbient.Play();
        }
    }
    
    public void SoundToggle()
    {
        // The mixer mute drives the state: the static flag is derived from it and the muted state
        // is saved.
        MasterAudio.MixerMuted = !MasterAudio.MixerMuted;
        isSoundEnabled = !MasterAudio.MixerMuted;
        MySettings.Save(SaveKeys.SoundMuted, !isSoundEnabled);

        if (!isSoundEnabled)
        {
            SoundAmbient.Pause();
        }
        else
        {
            if (!SoundAmbient.isPlaying)
            {
                // With no clip assigned yet, StartAmbient chooses one for the current room.
                if (SoundAmbient.clip == null)
                {
                    StartAmbient();
                }
                else
                {
                    SoundAmbient.Play();
                }
            }
        }
    }

    public void MusicToggle()
    {
        isMusicEnabled = !isMusicEnabled;
        MySettings.Save(SaveKeys.MusicMuted, !isMusicEnabled);

        if (isMusicEnabled)
        {
            // With the silence time at zero, the next Update frame that counts ends any running
            // silence and starts the next song.
            _fSilenceTime = 0f;//turning it on stops the silence timer

            FadeIn(MusicPhone, .25f);
            MusicPhone.Play();
        }
        else
        {
            FadeOut(MusicPhone, .25f, true);
        }
    }

    //Play / Pause Music based on Phone
    public void OnOpenPhone()
    {
        // Paused without a fade, so OnClosePhone can resume from the same position.
        MusicMain.Pause();

        if (isMusicEnabled)
        {
            FadeIn(MusicPhone, .5f);
            MusicPhone.Play();
        }
    }
    public void OnClosePhone()
    {
        MusicPhone.Pause();

        // During silence nothing resumes here; the Update countdown starts the next song.
        if (isMusicEnabled && !_bSilenceTimerRunning)
        {
            // After an era change no song has played yet, so a new one starts instead of the old
            // clip resuming.
            if (!_bMusicFirstStartedYet)
            {
                StartNextSong();
            }
            else
            {
                FadeIn(MusicMain, .5f);
                MusicMain.Play();
            }
        }
    }

    /// <summary>
    /// Pausing mutes the whole mixer; resuming restores the mute from isSoundEnabled and resumes
    /// the track that matches the phone state.
    /// </summary>
    public static void PauseAll(bool bPause)
    {
        if (bPause)
        {
            Instance.MusicMain.Pause();
            Instance.MusicPhone.Pause();
            Instance.SoundAmbient.Pause();

            MasterAudio.MixerMuted = true;
        }
        else
        {
            MasterAudio.MixerMuted = !isSoundEnabled;
            // OnOpenPhone or OnClosePhone is reused here to resume the music that matches the phone state.
            if (SmartPhone.Instance.isPhoneOpen)
            {
                Instance.OnOpenPhone();
            }
            else
            {
                Instance.OnClosePhone();
            }
            if (isSoundEnabled)
            {
                Instance.SoundAmbient.Play();
            }
        }
    }

    /// <summary>
    /// Because both flags are cleared first, a later PauseAll(false) keeps the mixer muted and
    /// resumes no music.
    /// </summary>
    public static void MuteAll()
    {
        isSoundEnabled = false;
        isMusicEnabled = false;
        PauseAll(true);
    }

    public static void MuteMusicAndAmbientTemporarily()
    {
        // Music fades and pauses while ambient pauses at once; MuteMusicAndAmbientReset resumes
        // both through OnClosePhone and the sound flag.
        Instance.FadeOut(Instance.MusicMain, .25f, true);
        Instance.SoundAmbient.Pause();
    }

    public static void MuteMusicAndAmbientReset()
    {
        Instance.OnClosePhone();
        if (isSoundEnabled)
        {
            Instance.SoundAmbient.Play();
        }
    }

    /// <summary>
    /// Returns the enum name, except outside the Modern era, where the drone loop and drone tap
    /// sounds map to names built from the era's integer value.
    /// </summary>
    public static string GetEraSoundString(SoundName snd)
    {
        string name = snd.ToString();

        if (EraManager.currentEra != GameEra.Modern)
        {
            switch (snd)
            {
                case SoundName.drone_loop:
                    name = "Era"+(int)EraManager.currentEra+"DroneLoop";
                    break;
                case SoundName.drone_dropbox:
                    name = "Era"+(int)EraManager.currentEra+"DroneTap";
                    break;
                default:
                    break;
            }
        }

        return name;
    }
    public static void PlayEraSound(SoundName snd, float volume = 1f, float pitch = 1f)
    {
        if (!isSoundEnabled)
            return;

        PlaySound(GetEraSoundString(snd), volume, pitch);
    }

    public static void StopEraSound(SoundName snd)
    {
        StopSound(GetEraSoundString(snd));
    }

    public static void PlaySound(SoundName snd, float volume = 1f, float pitch = 1f)
    {
        if (!isSoundEnabled)
            return;

        PlaySound(snd.ToString(), volume, pitch);
    }
    
    /// <summary>
    /// Both play paths check isSoundEnabled, so nothing plays while sound is off; the stop methods
    /// do not check it.
    /// </summary>
    public static void PlaySound(string snd, float volume = 1f, float pitch = 1f)
    {
        if (!isSoundEnabled)
            return;

        MasterAudio.PlaySoundAndForget(snd, volume, pitch);
    }

    public static void StopSound(SoundName snd)
    {
        StopSound(snd.ToString());
    }
    
    public static void StopSound(string snd)
    {
        MasterAudio.StopAllOfSound(snd);
    }

    public static void FadeStopSound(SoundName snd)
    {
        // Fades out every instance of the sound over half a second.
        MasterAudio.FadeOutAllOfSound(snd.ToString(), 0.5f);
    }
}
