/*
 * Reads HttpPlayer rows: either the first stored row or the row that matches a userId.
 */
using UnityEngine;
using System.Collections.Generic;
using DB;

public class HttpPlayerService : BaseService<HttpPlayer>
{
	public HttpPlayerService ()
	{

	}
	public void initSelf ()
	{
	}

	/// <summary>
	/// Never returns null; with no rows it returns a new HttpPlayer that this method does not
	/// insert.
	/// </summary>
	public HttpPlayer GetFirst ()
	{
		List<HttpPlayer> list = GetObjects ();
		if (list == null || list.Count == 0) {
			return new HttpPlayer ();
		}
		return list [0];
	}

	/// <summary>
	/// True only when at least one row has this userId.
	/// </summary>
	public bool IsHaveUserId (int userId)
	{
		List<HttpPlayer> list = GetObjectsBywheresql ("userId=" + userId);
		if (list != null && list.Count > 0) {
			return true;
		}
		return false;
	}

	/// <summary>
	/// Returns the first row for the userId, or null when none exists.
	/// </summary>
	public HttpPlayer GetHttpPlayer (int userId)
	{
		List<HttpPlayer> list = GetObjectsBywheresql ("userId=" + userId);
		if (list != null && list.Count > 0) {
			return list [0];
		}
		return null;
	}
}
