// Stand-in for the ALVOFEN framework's state-machine state, which is not in this project: the scene
// modes only receive it.
namespace ALVOFEN
{
    /// <summary>
    /// A state of the framework's state machine
    /// </summary>
    public class LiteFSMState
    {
    }
}
