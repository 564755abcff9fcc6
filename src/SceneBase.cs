using UnityEngine;

namespace Game
{
    /// <summary>
    /// The scene's main behaviour
    /// </summary>
    public class SceneBase : MonoBehaviour
    {
    }
}
