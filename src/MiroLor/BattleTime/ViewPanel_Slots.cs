using System;
using System.Collections;
using UnityEngine;

namespace MiroLor.BattleTime
{
	/// <summary>
	/// Slot machine: its cells (Model_Slots.slotsX by slotsY, row by row) spin for spinTime, then
	/// the centre row stops on one symbol drawn by the odds, whose reward is reported in coins.
	/// </summary>
	public class ViewPanel_Slots : View_Panel<ViewPanel_Slots>
	{
		public int costToPlay = 500;
		public float spinTime = 2f;
		public Item_Slot[] slots;

		public Action<string, int> onRewarded = (type, amount) => { };

		bool _spinning;

		public ViewPanel_Slots() : base() {}

		/// <summary>
		/// False while a spin runs or without cells.
		/// </summary>
		public bool Play()
		{
			if (_spinning || slots == null || slots.Length < Model_Slots.slotsX * Model_Slots.slotsY) return false;
			StartCoroutine(Spin(Model_Slots.Draw()));
			return true;
		}

		/// <summary>
		/// Logs the mean reward of many draws against the cost of a spin.
		/// </summary>
		public void Test()
		{
			int total = 0;
			for (int i = 0; i < 1000; i++) total += Model_Slots.Draw().reward;
			ShadowDebug.Log("ViewPanel_Slots::Test mean reward " + total / 1000 + " for " + costToPlay);
		}

		IEnumerator Spin(Model_Slots.SlotType result)
		{
			_spinning = true;
			for (int i = 0; i < slots.Length; i++)
			{
				slots[i].Reset();
				if (i / Model_Slots.slotsX == Model_Slots.centerY) slots[i].StopOnThisSlot();
			}
			for (float t = 0f; t < spinTime; t += Time.deltaTime)
			{
				foreach (var slot in slots) slot.model = Model_Slots.types[ShadowMath.RandomValue(Model_Slots.types.Length)];
				yield return null;
			}
			foreach (var slot in slots)
			{
				if (slot.NeedsStop()) slot.model = result;
			}
			_spinning = false;
			onRewarded("Coins", result.reward);
		}
	}
}
