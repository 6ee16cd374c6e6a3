/*
 * Static Binding hook whose body is empty, so calling it has no effect.
 */
using UnityEngine;

namespace MiroLor.BlitzFramework
{
	public static class Multiplayer
	{
		public static void Binding()
		{
		}
	}
}
