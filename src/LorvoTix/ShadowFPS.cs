/*
 * Empty component that ContextView looks up or adds on its GameObject.
 */
using UnityEngine;

namespace LorvoTix
{
	public class ShadowFPS : MonoBehaviour
	{
	}
}
