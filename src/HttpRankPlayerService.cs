/*
 * Finds the first HttpRankPlayer row for a userId, returning null when the query gives no rows.
 */
using UnityEngine;
using System.Collections.Generic;
using DB;

public class HttpRankPlayerService : BaseService<HttpRankPlayer>
{
	public HttpRankPlayerService ()
	{
	}

	public void initSelf ()
	{
	}

	public HttpRankPlayer GetHttpRankPlayerByUserId (int userId)
	{
		List<HttpRankPlayer> list = GetObjectsBywheresql ("userId=" + userId);
		if (list != null && list.Count > 0) {
			return list [0];
		}
		return null;
	}
}
