using System;
using System.IO;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Game.Tests
{
	/// <summary>
	/// Each test starts from an empty engine and a fresh prefs file.
	/// </summary>
	public abstract class EngineTest : IDisposable
	{
		protected EngineTest()
		{
			Environment.SetEnvironmentVariable("UNITY_PLAYERPREFS", Path.Combine(Path.GetTempPath(), "prefs-" + Guid.NewGuid() + ".json"));
			PlayerPrefs.Reload();
			Engine.Reset();
		}

		public void Dispose()
		{
			Engine.Reset();
			File.Delete(PlayerPrefs.path);
		}

		protected static void Frames(int n)
		{
			for (int i = 0; i < n; i++) Engine.Frame();
		}
	}
}
