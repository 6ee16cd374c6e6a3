/*
 * Mirrors Unity's Debug logging overloads. Every body is empty, so the messages passed in produce
 * no output.
 */
using UnityEngine;
using System;

namespace LorvoTix
{
	public static class ShadowDebug
	{

		public static void Log(object message)
		{
		}

		public static void Log(object message, UnityEngine.Object context)
		{
		}

		public static void LogWarning(object message)
		{
		}

		public static void LogWarning(object message, UnityEngine.Object context)
		{
		}

		public static void LogError(object message)
		{
		}

		public static void LogError(object message, UnityEngine.Object context)
		{
		}
	}
}
