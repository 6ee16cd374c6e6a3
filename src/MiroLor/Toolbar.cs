using UnityEngine;

namespace MiroLor
{
    /// <summary>
    /// Base of the toolbars of both editions (Toolbar_Blocker, Toolbar_Heroes).
    /// </summary>
    public class Toolbar : MonoBehaviour
    {
    }
}
