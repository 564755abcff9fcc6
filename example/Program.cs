/*
 * Makes the start object, whose Awake has ItemManager build the catalogue, then a camera with a
 * canvas fitted to it. It takes one scene mode through initialize, enter, update and exit. It then
 * prints the catalogue counts, the saved challenge before and after one start and one completed
 * level, and a daily quest after two completed levels.
 */
using System;
using ALVOFEN;
using Game;
using UnityEngine;

// Does the engine's part: the start object, a camera and a fitted canvas, and one scene mode driven as
// the state machine would. Then it calls the managers as the game's screens would.
new GameObject().AddComponent<GameApplication>();

Camera camera = new GameObject().AddComponent<Camera>();
camera.aspect = 0.5f;
GameObject canvasObject = new GameObject();
RectTransform canvasRect = canvasObject.AddComponent<RectTransform>();
canvasObject.AddComponent<Canvas>().worldCamera = camera;
// AddComponent runs Awake at once, so the RectTransform and the canvas with its camera are added
// first. At aspect 0.5 the tests expect a canvas of 768 x 1536 and a camera size of 7.68.
canvasObject.AddComponent<CanvasScalerAdjust>();
Console.WriteLine("canvas: {0} x {1}, camera size {2}", canvasRect.sizeDelta.x, canvasRect.sizeDelta.y, camera.orthographicSize);

GameObject sceneObject = new GameObject();
SceneModeProxy<SceneBase> mode = sceneObject.AddComponent<SceneModeProxy<SceneBase>>();
mode.Main = sceneObject.AddComponent<SceneBase>();
LiteFSMState fsm = new LiteFSMState();
mode.Initialize();
mode.OnModeEnter(fsm);
mode.OnModeUpdate(fsm);
Console.WriteLine("mode: running {0}", mode.IsRunning);
mode.OnModeExit(fsm);
Console.WriteLine("mode: running {0} after exit", mode.IsRunning);

ItemManager items = ItemManager.Instance;
Console.WriteLine("items: {0} FR, {1} LR, {2} T, {3} themes, {4} levels", items.wfrInfos.Count, items.wlrInfos.Count, items.wtInfos.Count, items.ThemesInfo.Count, items.TotalLevel);

ChallengeManager challenge = ChallengeManager.instance;
Console.WriteLine("challenge: saved {0} at level {1}, cost {2}", challenge.state, challenge.levelIndex, challenge.cost);
challenge.Start();
challenge.Complete();
Console.WriteLine("challenge: {0} at level {1} ({2}), {3} tries", challenge.state, challenge.levelIndex, challenge.currentLevel.key, challenge.remainingTimes);

UrgentTask task = new UrgentTask(UrgentTaskTemplate.Tem("1"));
task.Excute(UrgentTaskType.CompleteLevel, 2);
Console.WriteLine("quest: {0}, {1}, {2}", task.description, task.progress, task.state);
