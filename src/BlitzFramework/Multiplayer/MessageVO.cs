/*
 * Holds a message payload in four typed lists, each starting empty so values can be added without
 * null checks.
 */
using UnityEngine;
using System.Collections.Generic;

namespace BlitzFramework.Multiplayer
{
	public class MessageVO
	{
		public List<int> IntValues = new List<int>();
		public List<float> FloatValues = new List<float>();
		public List<string> StringValues = new List<string>();
		public List<Vector3> Vector3Values = new List<Vector3>();
	}
}
