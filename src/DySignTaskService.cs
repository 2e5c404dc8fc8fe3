/*
 * Tracks daily sign-in rows whose signTime holds either a date text or the marker 'empty'.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using DB;

public class DySignTaskService : BaseService<DySignTask>
{

	public DySignTaskService ()
	{

	}

	public void initSelf ()
	{
	
	}

	/// <summary>
	/// Checks the highest-id row that has a sign time. If that row was signed today, day is its id
	/// and the result is true. Otherwise day is the next id, wrapping from 28 back to 1, so id 28
	/// signed yesterday gives day 1 and false. With no signed rows, day is 1.
	/// </summary>
	public bool HaveSignTaskToday (out int day)
	{
		List<DySignTask> list = GetObjectsBywheresql ("signTime<>'empty'", "id desc");
		if (list == null || list.Count == 0) {
			day = 1;
			return false;
		}

		DySignTask dysignTask = list [0];
		// Convert.ToDateTime parses with the current culture, so signTime must be text in a format
		// it accepts.
		DateTime datetime = Convert.ToDateTime (dysignTask.signTime);
		DateTime today = DateTime.Now;
		if (datetime.Year == today.Year && datetime.Month == today.Month && datetime.Day == today.Day) {
			day = dysignTask.id;
			return true;
		}
		day = dysignTask.id + 1;

		if (day > 28) {
			day = 1;
		}
		return false;
	}

	public List<DySignTask> GetObjectsAll ()
	{
		List<DySignTask> list = GetObjects ();
		return list;
	}

	/// <summary>
	/// Updates all empty.
	/// </summary>
	public void UpdateAllEmpty ()
	{
		// Resets every row's sign time to 'empty', after which HaveSignTaskToday reports day 1.
		UpdateSQL ("update dy_signtask set signTime='empty';");
	}

}
