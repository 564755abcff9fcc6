/*
 * A generic MonoBehaviour base for scene modes, holding the owning scene. Subclasses override the
 * FSM enter, update and exit hooks, and the enter and exit hooks set IsRunning.
 */
using Game;
using ALVOFEN;
using UnityEngine;

/// <summary>
/// 场景状态代表类
/// </summary>
public class SceneModeProxy<T> : MonoBehaviour where T : SceneBase
{
    public T Main { get; set; }

    public bool IsRunning { get; private set; }

    public virtual void Initialize()
    {
		IsRunning = false;
    }

	public virtual void OnModeEnter(LiteFSMState fsm)
	{
		IsRunning = true;
	}

	public virtual void OnModeUpdate(LiteFSMState fsm)
    {
        
    }

	public virtual void OnModeExit(LiteFSMState fsm)
	{
		IsRunning = false;
	}
}
