/*
 * Holds the game's audio sources, loads each music and effect clip from Resources in Awake, and
 * plays one background track at a time through the shared music source. Other scripts reach it
 * through the static ins field.
 */
using UnityEngine;

public class SoundManager : MonoBehaviour {
    /// <summary>
    /// Assigned in Awake without a duplicate check, so the most recently woken instance is the one
    /// used.
    /// </summary>
    public static SoundManager ins = null;
    #region Music
    [Header("Music")]
    public AudioSource musicSource;
    AudioClip MenuMusic, Stage1Music, Stage2Music, Stage3Music, Stage4Music, Stage5Music, MoneySettleMusic, GameOverMusic;
    #endregion

    #region SoundEffect
    [Header("Sound Effect")]
    public AudioSource pigFlyEfxSource;
    public AudioSource pigHitEfxSource;
    public AudioSource pigDieEfxSource;
    public AudioSource coinEfxSource;
    public AudioSource bonusEfxSource;
    public AudioSource hurrayEfxSource;
    public AudioSource pressBellyEfxSource;
    public AudioSource buttonEfxSource;
    #endregion
    void Awake () {
        ins = this;

        MenuMusic = Resources.Load("Musics/SA_open") as AudioClip;
        Stage1Music = Resources.Load("Musics/Forest") as AudioClip;
        Stage2Music = Resources.Load("Musics/New waterfall") as AudioClip;
        Stage3Music = Resources.Load("Musics/Harbor") as AudioClip;
        Stage4Music = Resources.Load("Musics/SA_stage") as AudioClip;
        Stage5Music = Resources.Load("Musics/Night time") as AudioClip;
        MoneySettleMusic = Resources.Load("Musics/SA_moneySattled") as AudioClip;
        GameOverMusic = Resources.Load("Musics/Dead")as AudioClip;

        pigFlyEfxSource.clip = Resources.Load("SFXs/sfx_wing") as AudioClip;
        pigHitEfxSource.clip = Resources.Load("SFXs/SA_hit")as AudioClip;
        pigDieEfxSource.clip = Resources.Load("SFXs/SA_die") as AudioClip;
        coinEfxSource.clip = Resources.Load("SFXs/SA_coin") as AudioClip;
        bonusEfxSource.clip = Resources.Load("SFXs/SA_bonus") as AudioClip;
        hurrayEfxSource.clip = Resources.Load("SFXs/SA_hurray") as AudioClip;
        pressBellyEfxSource.clip = Resources.Load("SFXs/SA_pressBelly") as AudioClip;
        buttonEfxSource.clip = Resources.Load("SFXs/SA_button") as AudioClip;
    }

    /// <summary>
    /// Each call restarts playback from the beginning, even when the same clip is requested.
    /// </summary>
    void PlayBG(AudioClip clip)
    {
        musicSource.clip = clip;
        musicSource.Play();
    }

    public void PlayMenuMusic()
    {
        PlayBG(MenuMusic);
    }

    public void PlayGameOverMusic()
    {
        PlayBG(GameOverMusic);
    }

    public void PlayMoneySettleMusic()
    {
        PlayBG(MoneySettleMusic);
    }

    /// <summary>
    /// Levels cycle through five tracks by remainder: level 7 gives 2 and plays Stage2Music, while
    /// levels 5 and 10 give 0 and play Stage5Music. A negative level leaves a negative remainder,
    /// which matches no case and leaves the music unchanged.
    /// </summary>
    public void PlayLevelMusic(int i)
    {
        int operation = i % 5;
        switch(operation)
        {
            case 1: PlayBG(Stage1Music);break;
            case 2: PlayBG(Stage2Music); break;
            case 3: PlayBG(Stage3Music); break;
            case 4: PlayBG(Stage4Music); break;
            case 0: PlayBG(Stage5Music); break;
        }
    }
}
