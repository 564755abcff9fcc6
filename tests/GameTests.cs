/*
 * Checks the scripts through engine calls alone: canvas fitting at two aspects, a scene mode's
 * running flag, the item catalogue, a daily quest's counting and a challenge run with its saved
 * values.
 */
using System.Linq;
using ALVOFEN;
using Game;
using UnityEngine;
using Xunit;

/// <summary>
/// The jobs of the scripts; one class, since the tables and managers are process-wide
/// </summary>
public class GameTests
{
    /// <summary>
    /// Builds a canvas in the same order as the example, so the camera is set before the fitter's
    /// Awake runs, and checks that the fitter scaled the canvas to 0.01.
    /// </summary>
    private static RectTransform FitCanvas(Camera camera)
    {
        GameObject canvasObject = new GameObject();
        RectTransform rect = canvasObject.AddComponent<RectTransform>();
        canvasObject.AddComponent<Canvas>().worldCamera = camera;
        CanvasScalerAdjust adjust = canvasObject.AddComponent<CanvasScalerAdjust>();
        Assert.Equal(0.01f, adjust.transform.localScale.x);
        return rect;
    }

    /// <summary>
    /// The canvas keeps at least 768 x 1280 and grows the other side with the aspect. At 0.5 the
    /// width stays 768 and the height is 768 / 0.5 = 1536, which gives a size of 1536 * 0.01 / 2 =
    /// 7.68. At 2 the height stays 1280, the width becomes 2560 and the size is 6.4.
    /// </summary>
    [Fact]
    public void CanvasFitsTheMinimumSizeAtBothAspects()
    {
        Camera tall = new GameObject().AddComponent<Camera>();
        tall.aspect = 0.5f;
        RectTransform rect = FitCanvas(tall);
        Assert.Equal(7.68, tall.orthographicSize, 4);
        Assert.Equal(768, rect.sizeDelta.x);
        Assert.Equal(1536, rect.sizeDelta.y);

        Camera wide = new GameObject().AddComponent<Camera>();
        wide.aspect = 2;
        rect = FitCanvas(wide);
        Assert.Equal(6.4, wide.orthographicSize, 4);
        Assert.Equal(2560, rect.sizeDelta.x);
        Assert.Equal(1280, rect.sizeDelta.y);
    }

    [Fact]
    public void SceneModeRunsBetweenEnterAndExit()
    {
        GameObject sceneObject = new GameObject();
        SceneModeProxy<SceneBase> mode = sceneObject.AddComponent<SceneModeProxy<SceneBase>>();
        mode.Main = sceneObject.AddComponent<SceneBase>();
        LiteFSMState fsm = new LiteFSMState();
        // Entering before Initialize must not leave the mode running once it is initialized.
        mode.OnModeEnter(fsm);
        mode.Initialize();
        Assert.False(mode.IsRunning);
        mode.OnModeEnter(fsm);
        mode.OnModeUpdate(fsm);
        Assert.True(mode.IsRunning);
        mode.OnModeExit(fsm);
        Assert.False(mode.IsRunning);
    }

    [Fact]
    public void StartBuildsTheItemCatalogueOnce()
    {
        GameApplication application = new GameObject().AddComponent<GameApplication>();
        Assert.Same(application, GameApplication.Instance);
        ItemManager items = ItemManager.Instance;
        Assert.Equal(new[] { "WFR1", "WFR2", "WFR3" }, items.wfrInfos.Select(i => i.key));
        Assert.All(items.wfrInfos, i => Assert.Equal("FR", i.type));
        Assert.Equal(new[] { "WLR1", "WLR2" }, items.wlrInfos.Select(i => i.key));
        Assert.All(items.wlrInfos, i => Assert.Equal("LR", i.type));
        Assert.Equal(new[] { "WT1", "WT2", "WT3", "WT4" }, items.wtInfos.Select(i => i.key));
        Assert.All(items.wtInfos, i => Assert.Equal("T", i.type));
        Assert.Equal(new[] { "T0001", "T0002" }, items.ThemesInfo.Select(t => t.key));
        // There are five levels across the two themes; the challenge test relies on T0001 having
        // three.
        Assert.Equal(5, items.TotalLevel);

        // A second Initialize must not add the themes or levels again.
        items.Initialize();
        Assert.Equal(5, items.TotalLevel);
        Assert.Equal(2, items.ThemesInfo.Count);
    }

    [Fact]
    public void DailyQuestCountsItsOwnTypeUpToTheTarget()
    {
        UrgentTask task = new UrgentTask(UrgentTaskTemplate.Tem("1"));
        int calls = 0;
        task.onExcute = t => calls++;
        Assert.Equal("Complete 10 levels", task.description);
        Assert.Equal("0/10", task.progress);

        // The quest takes only calls of its own type. A negative count is taken but progress stays
        // at 0, and a count of 20 stops at the target of 10 and completes the quest. Once the
        // quest is completed, further calls are refused. The callback runs once for each accepted
        // call, three times here.
        Assert.False(task.Excute(UrgentTaskType.CompleteChallenge));
        Assert.True(task.Excute(UrgentTaskType.CompleteLevel, -3));
        Assert.Equal("0/10", task.progress);
        Assert.True(task.Excute(UrgentTaskType.CompleteLevel));
        Assert.Equal("1/10", task.progress);
        Assert.Equal(UrgentTask.State.processing, task.state);
        Assert.True(task.Excute(UrgentTaskType.CompleteLevel, 20));
        Assert.Equal("10/10", task.progress);
        Assert.Equal(UrgentTask.State.completed, task.state);
        Assert.False(task.Excute(UrgentTaskType.CompleteLevel));
        Assert.Equal(3, calls);
    }

    [Fact]
    public void ChallengeRunsAreSavedAndCounted()
    {
        // Saved index 7 on a theme of 3 levels.
        PlayerPrefs.SetInt("challengeLevelIndex", 7);
        // Index 7 is pulled back to 2, the last level of T0001, and the corrected value is saved.
        ChallengeManager challenge = ChallengeManager.instance;
        Assert.Equal("T0001", challenge.currentTheme.key);
        Assert.Equal(2, challenge.levelIndex);
        Assert.Equal(2, PlayerPrefs.GetInt("challengeLevelIndex", 0));

        challenge.Start();
        Assert.Equal(ChallengeManager.State.challenging, challenge.state);
        Assert.Equal(0, challenge.levelIndex);
        Assert.Equal(3, challenge.remainingTimes);
        Assert.Equal(1, PlayerPrefs.GetInt("isChallenging", 0));
        // Continue spends one of the three tries.
        challenge.Continue();
        Assert.Equal(2, PlayerPrefs.GetInt("remainingChallengeTimes", 0));
        challenge.Complete();
        challenge.Complete();
        Assert.Equal("L003", challenge.currentLevel.key);
        Assert.Equal(ChallengeManager.State.challenging, challenge.state);
        // The third completion ends the run on the last level: the index stays 2, the state turns
        // to rewards and three completed levels are saved.
        challenge.Complete();
        Assert.Equal(2, challenge.levelIndex);
        Assert.Equal(ChallengeManager.State.rewards, challenge.state);
        Assert.Equal(3, PlayerPrefs.GetInt("completedLevelCount", 0));
        Assert.Equal(0, PlayerPrefs.GetInt("isChallenging", 1));

        challenge.Start();
        // Stopping with no level done returns to waiting; stopping after one level gives rewards
        // and saves a count of 1.
        challenge.Stop();
        Assert.Equal(ChallengeManager.State.waitChallenge, challenge.state);
        challenge.Start();
        challenge.Complete();
        challenge.Stop();
        Assert.Equal(ChallengeManager.State.rewards, challenge.state);
        Assert.Equal(1, PlayerPrefs.GetInt("completedLevelCount", 0));

        challenge.currentLevelfailedTimes = 4;
        challenge.Start();
        challenge.currentLevelfailedTimes = 1;
        // Complete saves the failure count held at that moment, 1, under the key of level 0, and
        // afterwards the field reads 4 again.
        challenge.Complete();
        Assert.Equal(4, challenge.currentLevelfailedTimes);
        Assert.Equal(1, PlayerPrefs.GetInt("ChallengefailedTimes_0", 0));

        new GameObject().AddComponent<GameApplication>();
        // With no remote value the cost is 3; a remote challengeCost of 5 shows at once.
        Assert.Equal(3, challenge.cost);
        RemoteConfig.SetInt("challengeCost", 5);
        Assert.Equal(5, challenge.cost);
    }
}
