/*
 * Holds three pieces of game state. ItemManager is a lazily created singleton that builds its item
 * lists and theme list from template counts. ChallengeManager tracks a challenge run through one
 * activity's theme levels and saves each change to PlayerPrefs at once. UrgentTask counts progress
 * toward one quest target. ChallengeManager's constructor must assign the challenge template
 * before the level index, because the index setter reads the level list and maximum index that the
 * template setter fills in.
 */
using System.Collections.Generic;
using Game;

/// <summary>
/// 物品管理器
/// </summary>
public class ItemManager
{
    /// <summary>
    /// Created on first access and reused after that.
    /// </summary>
    public static ItemManager Instance
    {
        get
        {
            if (sInstance == null)
            {
                sInstance = new ItemManager();
            }
            return sInstance;
        }
    }
    /// <summary>
    /// Sum of every loaded theme's level count, added up in Initialize.
    /// </summary>
    public int TotalLevel;
    public List<WInfo> wfrInfos
    {
        get;
        private set;
    }
    public List<WInfo> wlrInfos
    {
        get;
        private set;
    }
    public List<WInfo> wtInfos
    {
        get;
        private set;
    }
    public List<ThemeTemplate> ThemesInfo = new List<ThemeTemplate>();

    /// <summary>
    /// Scratch count, overwritten with each template count in turn.
    /// </summary>
    private int ItemCount;

    private bool mIsInitialized = false;

    private static ItemManager sInstance = null;

    /// <summary>
    /// Runs only once, because later calls return early. The three WInfo lists stay null until it
    /// has run.
    /// </summary>
    public void Initialize()
    {
        if (mIsInitialized)
        {
            return;
        }
        mIsInitialized = true;
        ItemCount = (int)GlobalTemplate.Tem("WFRCount").value;
        wfrInfos = new List<WInfo>();
        for (int i = 0; i < ItemCount; i++)
        {
            // Keys are numbered from 1, so a count of 3 gives WFR1, WFR2 and WFR3.
            wfrInfos.Add(WInfo.Create(string.Format("WFR{0}", i + 1), "FR"));
        }

        ItemCount = (int)GlobalTemplate.Tem("WLRCount").value;
        wlrInfos = new List<WInfo>();
        for (int j = 0; j < ItemCount; j++)
        {
            wlrInfos.Add(WInfo.Create(string.Format("WLR{0}", j + 1), "LR"));
        }

        ItemCount = (int)GlobalTemplate.Tem("WTCount").value;
        wtInfos = new List<WInfo>();
        for (int k = 0; k < ItemCount; k++)
        {
            wtInfos.Add(WInfo.Create(string.Format("WT{0}", k + 1), "T"));
        }

        ItemCount = (int)GlobalTemplate.Tem("ThemeCount").value;
        for (int l = 0; l < ItemCount; l++)
        {
            // Theme ids are padded to four digits: l = 0 gives "T0001" and l = 11 gives "T0012".
            ThemeTemplate themeInfo = ThemeTemplate.Tem(string.Format("T{0:D4}", l + 1));
            TotalLevel += themeInfo.LevelsList.Count;
            ThemesInfo.Add(themeInfo);
        }
    }
}

/// <summary>
/// 挑战模式管理器
/// </summary>
public class ChallengeManager
{
    /// <summary>
    /// The state property below derives this value; it is never stored.
    /// </summary>
    public enum State
    {
        waitChallenge,
        challenging,
        rewards
    }

    private const string PLAYER_PREFS_KEY_CURRENT_CHALLENGE_LEVEL = "challengeLevelIndex";
    private const string PLAYER_PREFS_KEY_REMAINING_TIMES = "remainingChallengeTimes";
    private const string PLAYER_PREFS_KEY_IS_CHALLENGING = "isChallenging";
    private const string PLAYER_PREFS_KEY_COMPLETED_LEVEL_COUNT = "completedLevelCount";
    
    private bool mIsChallenging;
    private int mLevelIndex;
    private int mRemainingTimes;
    private ThemeTemplate mCurrentTheme;
    private LevelInfoTemplate mCurrentLevel;
    private int mMaxLevelIndex;
    private List<LevelInfoTemplate> mCurrentLevels;
    private ActivityChallengeTemplate mCurrentActivityChallengeTemplate;
    private int mCompletedLevelCount;

    private static ChallengeManager sInstance = null;

    /// <summary>
    /// Private, so instances come only from the instance property, which this constructor registers
    /// itself to.
    /// </summary>
    private ChallengeManager()
    {
        sInstance = this;
        // This must come before levelIndex, whose setter indexes mCurrentLevels and clamps to
        // mMaxLevelIndex.
        currentChallengeTemplate = ActivityChallengeTemplate.Tem("1001");
        levelIndex = UnityEngine.PlayerPrefs.GetInt(PLAYER_PREFS_KEY_CURRENT_CHALLENGE_LEVEL, 0);
        mRemainingTimes = UnityEngine.PlayerPrefs.GetInt(PLAYER_PREFS_KEY_REMAINING_TIMES, 0);
        mIsChallenging = UnityEngine.PlayerPrefs.GetInt(PLAYER_PREFS_KEY_IS_CHALLENGING, 0) == 1;
        mCompletedLevelCount = UnityEngine.PlayerPrefs.GetInt(PLAYER_PREFS_KEY_COMPLETED_LEVEL_COUNT, 0);
    }

    /// <summary>
    /// The first access builds the manager, and the constructor stores it, so later accesses reuse
    /// it.
    /// </summary>
    public static ChallengeManager instance { get { return sInstance ?? new ChallengeManager(); } }

    public int cost
    {
        get
        {
            // Comes from remote config, with 3 as the default.
            return GameApplication.Instance.GetRemoteInt("challengeCost", 3);
        }
    }

    public bool isChallenging
    {
        get
        {
            return mIsChallenging;
        }
        private set
        {
            mIsChallenging = value;
            UnityEngine.PlayerPrefs.SetInt(PLAYER_PREFS_KEY_IS_CHALLENGING, value ? 1 : 0);
            UnityEngine.PlayerPrefs.Save();
        }
    }

    public int levelIndex
    {
        get
        {
            return mLevelIndex;
        }
        private set
        {
            // The index is clamped to the theme's levels. With 5 levels the maximum is 4, so 7
            // becomes 4 and -1 becomes 0. The current level then follows the index.
            mLevelIndex = UnityEngine.Mathf.Clamp(value, 0, mMaxLevelIndex);
            mCurrentLevel = mCurrentLevels[mLevelIndex];
            UnityEngine.PlayerPrefs.SetInt(PLAYER_PREFS_KEY_CURRENT_CHALLENGE_LEVEL, mLevelIndex);
            UnityEngine.PlayerPrefs.Save();
        }
    }

    public int remainingTimes
    {
        get
        {
            return mRemainingTimes;
        }
        private set
        {
            mRemainingTimes = value;
            UnityEngine.PlayerPrefs.SetInt(PLAYER_PREFS_KEY_REMAINING_TIMES, value);
            UnityEngine.PlayerPrefs.Save();
        }
    }

    public ThemeTemplate currentTheme { get { return mCurrentTheme; } }

    public LevelInfoTemplate currentLevel { get { return mCurrentLevel; } }

    public ActivityChallengeTemplate currentChallengeTemplate
    {
        get
        {
            return mCurrentActivityChallengeTemplate;
        }
        private set
        {
            mCurrentActivityChallengeTemplate = value;
            mCurrentTheme = mCurrentActivityChallengeTemplate.theme;
            mCurrentLevels = mCurrentTheme.LevelsList;
            mMaxLevelIndex = mCurrentLevels.Count - 1;
        }
    }
    /// <summary>
    /// Stored under a key per level index, for example "ChallengefailedTimes_2". Start does not
    /// clear it.
    /// </summary>
    public int currentLevelfailedTimes
    {
        get
        {
            return UnityEngine.PlayerPrefs.GetInt(string.Format("ChallengefailedTimes_{0}", levelIndex), 0);
        }
        set
        {
            UnityEngine.PlayerPrefs.SetInt(string.Format("ChallengefailedTimes_{0}", levelIndex), value);
            UnityEngine.PlayerPrefs.Save();
        }
    }
    public int completedLevelCount
    {
        get
        {
            return mCompletedLevelCount;
        }
        set
        {
            mCompletedLevelCount = value;
            UnityEngine.PlayerPrefs.SetInt(PLAYER_PREFS_KEY_COMPLETED_LEVEL_COUNT, value);
            UnityEngine.PlayerPrefs.Save();
        }
    }

    /// <summary>
    /// An active run takes precedence over pending rewards. With no run and no completed levels,
    /// the state is waitChallenge.
    /// </summary>
    public State state
    {
        get
        {
            if (isChallenging)
            {
                return State.challenging;
            }

            if (completedLevelCount > 0)
            {
                return State.rewards;
            }

            return State.waitChallenge;
        }
    }

    /// <summary>
    /// Begins a fresh run at the first level with 3 continues and clears the earlier completed
    /// count.
    /// </summary>
    public void Start()
    {
        levelIndex = 0;
        remainingTimes = 3;
        isChallenging = true;
        completedLevelCount = 0;
    }

    public void Stop()
    {
        isChallenging = false;
        // The index of the level that ended the run equals the number of levels cleared before it:
        // stopping at index 2 records 2.
        completedLevelCount = levelIndex;
    }

    public void Continue()
    {
        // Only decrements; no lower bound is checked here.
        remainingTimes--;
    }

    public void Complete()
    {
        // nextIndex is kept separately because the setter clamps. With 5 levels at index 4, the
        // index stays 4 while nextIndex is 5, which ends the run with completedLevelCount 5.
        int nextIndex = levelIndex + 1;
        levelIndex = nextIndex;
        if (nextIndex > mMaxLevelIndex)
        {
            isChallenging = false;
            completedLevelCount = mMaxLevelIndex + 1;
        }
    }
}

/// <summary>
/// 每日Quest
/// </summary>
public class UrgentTask
{
    public enum State
    {
        processing,
        completed
    }

    /// <summary>
    /// Moves from processing to completed once, when the count reaches the target, and never back.
    /// </summary>
    public State state { get; private set; }

    public UrgentTaskTemplate template { get; private set; }

    public System.Action<UrgentTask> onExcute;

    public int instanceValue { get; private set; }

    public string description
    {
        get
        {
            // The description field is a string-template key, and its text is formatted with the
            // target value.
            return string.Format(StringTemplate.Tem(template.description).text, template.value);
        }
    }

    public string progress
    {
        get
        {
            // Current count over target, for example "3/5".
            return string.Format("{0}/{1}", instanceValue, template.value);
        }
    }

    public UrgentTask(UrgentTaskTemplate t)
    {
        template = t;
        state = State.processing;
        instanceValue = 0;
    }

    public bool Excute(UrgentTaskType type)
    {
        return Excute(type, 1);
    }

    /// <summary>
    /// A call counts only when the type matches and the task is still processing. The count is
    /// clamped to 0 through the target: target 5, count 3, value 4 gives 5 and completes the task.
    /// A negative value lowers the count. It returns true and fires onExcute even when the value is
    /// 0.
    /// </summary>
    public bool Excute(UrgentTaskType type, int value)
    {
        if (type == template.type && state == State.processing)
        {
            instanceValue = UnityEngine.Mathf.Clamp(value + instanceValue, 0, template.value);
            if (instanceValue == template.value)
            {
                state = State.completed;
            }
            if (null != onExcute)
            {
                onExcute(this);
            }
            return true;
        }
        return false;
    }
}
