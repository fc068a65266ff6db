/*
 * Builds two static lookup tables that map enum keys to the asset names of audio clips assigned in
 * the Inspector, so other code can turn a sound or music enum into a clip name. Awake sets a flag
 * on the AudioController singleton, replaces both tables with fresh dictionaries, and then calls
 * Execute. Execute fills the sound table, then the music table, and finally preloads the sound
 * prefab into the object pool. getSoundName and getMusicName only read the shared static tables,
 * so they need a SoundData to have run Awake first. An unknown key gives an empty string; only the
 * sound lookup also logs an error.
 */
using System.Collections.Generic;
using UnityEngine;

namespace BunnyBonker {

    /// <summary>
    /// None is 0, and the other members take 1 to 13 in the order they are declared; each member
    /// needs a matching clip field and an assignment in Execute, or getMusicName returns an empty
    /// string for it.
    /// </summary>
    public enum MusicNames {
        None = 0,
        Music_Intro,
        Music_About,
        Music_ScoreCard,
        Music_Level01_Savannah_loop01,
        Music_Level01_Savannah_loop02,
        Music_Level01_Savannah_loop03,
        Music_Level02_Sea_loop01,
        Music_Level02_Sea_loop02,
        Music_Level02_Sea_loop03,
        Music_Level03_Space_loop01,
        Music_Level03_Space_loop02,
        Music_Level03_Space_loop03,
        Music_PieAttack,
    }
}

/// <summary>
/// Scene component whose Inspector-assigned clips supply the names stored in the static tables; it
/// is declared outside the BunnyBonker namespace, so callers reach it without that prefix.
/// </summary>
public class SoundData : MonoBehaviour
{
    //Prefab for sound object.
    public GameObject soundPrefab;

    //Sound clips.
    public AudioClip BombExplode;
    /// <summary>
    /// Every clip field must be assigned in the Inspector, because Execute reads .name on each one;
    /// an empty slot stops Execute partway, before the later table entries and the prefab preload.
    /// </summary>
    public AudioClip BunnyBonk;
    public AudioClip BunnyDie;
    public AudioClip BunnyHit;
    public AudioClip Chop;
    public AudioClip EggSplat;
    public AudioClip Hit;
    public AudioClip InterfaceClick;
    public AudioClip LongThrow;
    public AudioClip NewBest;
    public AudioClip CoinPop8bit;
    public AudioClip PowerUp;
    public AudioClip Score;
    public AudioClip ScoreStar;
    public AudioClip ShortThrow;
    public AudioClip Yay;
    public AudioClip Blip;
    public AudioClip Blop;
    public AudioClip Boing;
    public AudioClip KaChing;
    public AudioClip Bomb_Sizzle;
    public AudioClip BombStop;
    public AudioClip Wave_New;
    public AudioClip Wave_End;
    public AudioClip PieSplat;
    public AudioClip PieSplatScreen;
    public AudioClip PieSplatRollover;
    public AudioClip Click;
    public AudioClip Coin1;
    public AudioClip Coin2;
    public AudioClip Diamond;
    public AudioClip Pop1;
    public AudioClip Pos2;
    public AudioClip PowerUp_Magnet;
    public AudioClip PowerUp_Wind;
    public AudioClip Spray;
    public AudioClip TimeOut;
    public AudioClip Ting;
    public AudioClip TamTam;
    public AudioClip EggCrack;
    public AudioClip Punch;
    public AudioClip ChickBaby;
    public AudioClip PigSurprise;
    public AudioClip RocketBurst;
    public AudioClip ElectricZap;
    public AudioClip ElectricSpark;
    public AudioClip EjectTape;
    public AudioClip Chime;
    public AudioClip ChineseBell;


    //Music clips.
    public AudioClip Music_Intro;
    public AudioClip Music_About;
    public AudioClip Music_ScoreCard;
    public AudioClip Music_Level01_Savannah_loop01;
    public AudioClip Music_Level01_Savannah_loop02;
    public AudioClip Music_Level01_Savannah_loop03;
    public AudioClip Music_Level02_Sea_loop01;
    public AudioClip Music_Level02_Sea_loop02;
    public AudioClip Music_Level02_Sea_loop03;
    public AudioClip Music_Level03_Space_loop01;
    public AudioClip Music_Level03_Space_loop02;
    public AudioClip Music_Level03_Space_loop03;
    public AudioClip Music_PieAttack;


    /// <summary>
    /// The tables are static, so every SoundData instance and every caller share the same two
    /// dictionaries. Values are clip asset names, and None maps to an empty string.
    /// </summary>
    public static Dictionary<BunnyBonker.SoundNames, string> sounds;
    public static Dictionary<BunnyBonker.MusicNames, string> musics;

    void Awake()
    {
        // Sets PlayWithZeroVolume on the AudioController singleton during Awake, before either
        // table is built.
        SingletonMonoBehaviour<AudioController>.Instance.PlayWithZeroVolume = true;

        // New dictionaries are made on every Awake, so a second SoundData that wakes later
        // discards the first one's entries and rebuilds the tables from its own fields.
        sounds = new Dictionary<BunnyBonker.SoundNames, string>();
        musics = new Dictionary<BunnyBonker.MusicNames, string>();

        Execute();
    }

    void Start()
    {
    }

    /// <summary>
    /// Uses indexer assignment rather than Add, so assigning a key a second time overwrites the
    /// earlier name instead of throwing.
    /// </summary>
    void Execute()
    {
        // Giving None an explicit empty entry means asking for None returns "" through the found
        // branch of getSoundName, without logging the "not defined" error.
        sounds[BunnyBonker.SoundNames.None] = string.Empty;
        sounds[BunnyBonker.SoundNames.BombExplode] = BombExplode.name;
        sounds[BunnyBonker.SoundNames.BunnyBonk] = BunnyBonk.name;
        sounds[BunnyBonker.SoundNames.BunnyDie] = BunnyDie.name;
        sounds[BunnyBonker.SoundNames.BunnyHit] = BunnyHit.name;
        sounds[BunnyBonker.SoundNames.Chop] = Chop.name;
        sounds[BunnyBonker.SoundNames.EggSplat] = EggSplat.name;
        sounds[BunnyBonker.SoundNames.Hit] = Hit.name;
        sounds[BunnyBonker.SoundNames.InterfaceClick] = InterfaceClick.name;
        sounds[BunnyBonker.SoundNames.LongThrow] = LongThrow.name;
        sounds[BunnyBonker.SoundNames.NewBest] = NewBest.name;
        sounds[BunnyBonker.SoundNames.CoinPop8bit] = CoinPop8bit.name;
        sounds[BunnyBonker.SoundNames.PowerUp] = this.PowerUp.name;
        sounds[BunnyBonker.SoundNames.Score] = Score.name;
        sounds[BunnyBonker.SoundNames.ScoreStar] = ScoreStar.name;
        sounds[BunnyBonker.SoundNames.ShortThrow] = ShortThrow.name;
        sounds[BunnyBonker.SoundNames.Yay] = Yay.name;
        sounds[BunnyBonker.SoundNames.Blip] = Blip.name;
        sounds[BunnyBonker.SoundNames.Blop] = Blop.name;
        sounds[BunnyBonker.SoundNames.Boing] = Boing.name;
        sounds[BunnyBonker.SoundNames.KaChing] = KaChing.name;
        sounds[BunnyBonker.SoundNames.Bomb_Sizzle] = Bomb_Sizzle.name;
		sounds[BunnyBonker.SoundNames.BombStop] = BombStop.name;
        sounds[BunnyBonker.SoundNames.Wave_New] = Wave_New.name;
        sounds[BunnyBonker.SoundNames.Wave_End] = Wave_End.name;
        sounds[BunnyBonker.SoundNames.PieSplat] = PieSplat.name;
        sounds[BunnyBonker.SoundNames.PieSplatScreen] = PieSplatScreen.name;
        sounds[BunnyBonker.SoundNames.PieSplatRollover] = PieSplatRollover.name;
        sounds[BunnyBonker.SoundNames.Click] = Click.name;
        sounds[BunnyBonker.SoundNames.Coin1] = Coin1.name;
        sounds[BunnyBonker.SoundNames.Coin2] = Coin2.name;
        sounds[BunnyBonker.SoundNames.Diamond] = Diamond.name;
        sounds[BunnyBonker.SoundNames.Pop1] = Pop1.name;
        sounds[BunnyBonker.SoundNames.Pos2] = Pos2.name;
        sounds[BunnyBonker.SoundNames.PowerUp_Magnet] = PowerUp_Magnet.name;
        sounds[BunnyBonker.SoundNames.PowerUp_Wind] = PowerUp_Wind.name;
        sounds[BunnyBonker.SoundNames.Spray] = Spray.name;
        sounds[BunnyBonker.SoundNames.TimeOut] = TimeOut.name;
        sounds[BunnyBonker.SoundNames.Ting] = Ting.name;
        sounds[BunnyBonker.SoundNames.TamTam] = TamTam.name;
        sounds[BunnyBonker.SoundNames.EggCrack] = EggCrack.name;
        sounds[BunnyBonker.SoundNames.Punch] = Punch.name;
        sounds[BunnyBonker.SoundNames.ChickBaby] = ChickBaby.name;
        sounds[BunnyBonker.SoundNames.PigSurprise] = PigSurprise.name;
        sounds[BunnyBonker.SoundNames.RocketBurst] = RocketBurst.name;
        sounds[BunnyBonker.SoundNames.ElectricZap] = ElectricZap.name;
        sounds[BunnyBonker.SoundNames.ElectricSpark] = ElectricSpark.name;
        sounds[BunnyBonker.SoundNames.EjectTape] = EjectTape.name;
        sounds[BunnyBonker.SoundNames.Chime] = Chime.name;
        sounds[BunnyBonker.SoundNames.ChineseBell] = ChineseBell.name;

        // Same rule as the sound table: None is present and maps to an empty string, so asking for
        // it is not treated as missing.
        musics[BunnyBonker.MusicNames.None] = string.Empty;
        musics[BunnyBonker.MusicNames.Music_Intro] = Music_Intro.name;
        musics[BunnyBonker.MusicNames.Music_About] = Music_About.name;
        musics[BunnyBonker.MusicNames.Music_ScoreCard] = Music_ScoreCard.name;
        musics[BunnyBonker.MusicNames.Music_Level01_Savannah_loop01] = Music_Level01_Savannah_loop01.name;
        musics[BunnyBonker.MusicNames.Music_Level01_Savannah_loop02] = Music_Level01_Savannah_loop02.name;
        musics[BunnyBonker.MusicNames.Music_Level01_Savannah_loop03] = Music_Level01_Savannah_loop03.name;
        musics[BunnyBonker.MusicNames.Music_Level02_Sea_loop01] = Music_Level02_Sea_loop01.name;
        musics[BunnyBonker.MusicNames.Music_Level02_Sea_loop02] = Music_Level02_Sea_loop02.name;
        musics[BunnyBonker.MusicNames.Music_Level02_Sea_loop03] = Music_Level02_Sea_loop03.name;
        musics[BunnyBonker.MusicNames.Music_Level03_Space_loop01] = Music_Level03_Space_loop01.name;
        musics[BunnyBonker.MusicNames.Music_Level03_Space_loop02] = Music_Level03_Space_loop02.name;
        musics[BunnyBonker.MusicNames.Music_Level03_Space_loop03] = Music_Level03_Space_loop03.name;
        musics[BunnyBonker.MusicNames.Music_PieAttack] = Music_PieAttack.name;


        // Runs last, so the prefab is only preloaded if every clip lookup above succeeded.
        ObjectPoolController.Preload(soundPrefab);
    }

    /// <summary>
    /// Checks ContainsKey and then indexes, which is two lookups. A SoundNames member with no line
    /// in Execute, say a new member X, logs "Sound not defined! X" and returns "".
    /// </summary>
    public static string getSoundName(BunnyBonker.SoundNames name)
    {
        if (sounds.ContainsKey(name))
            return sounds[name];

        Debug.LogError("Sound not defined! " + name);
        return string.Empty;
    }

    /// <summary>
    /// Works the same way as getSoundName, but a missing key returns "" without any log.
    /// </summary>
    public static string getMusicName(BunnyBonker.MusicNames name)
    {
        if (musics.ContainsKey(name))
            return musics[name];

        return string.Empty;
    }
}
