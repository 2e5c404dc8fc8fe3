using UnityEngine;
using System;
using System.Collections.Generic;
using DB;

/// <summary>
/// Service for the static can table.
/// </summary>
public class StCanService : BaseService<StCan>
{
	public StCanService ()
	{
	}
	public void initSelf ()
	{
	}

	/// <summary>
	/// Gets the st cans by materials.
	/// </summary>
	/// <returns>The st cans by materials.</returns>
	/// <param name="materials">Materials.</param>
	public List<StCan> GetStCansByMaterials (string materials)
	{
		// Single quotes are doubled so the value can sit inside an SQL string literal.
		string escaped = materials == null ? null : materials.Replace ("'", "''");
		List<StCan> list = GetObjectsBywheresql ("materials = '" + escaped + "'");
		if (list == null) {
			return null;
		}
		return list;
	}
}
