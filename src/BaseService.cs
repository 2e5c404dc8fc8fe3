/*
 * Maps a class T marked with DBTableAttribute, and its properties marked with DBColumnAttribute,
 * onto rows of a SQLite table. Reads build a SELECT through SqlTools and run it in SelectSQL on
 * the database that SqlHelper returns for the table's TableType. Each result row is copied into a
 * list of DBCol, and each list becomes a new T by matching column names to attribute names. Writes
 * turn T's properties into name-to-value dictionaries for SqlTools and send the resulting text to
 * ExecuteScript. No state is kept between calls; every call reads the attributes again by
 * reflection.
 */
using UnityEngine;
using DB;
using System;
using System.Reflection;
using System.Collections.Generic;
using System.Text.RegularExpressions;


/// <summary>
/// T must carry DBTableAttribute, because every method reads its Name or TableType. It also needs a
/// public parameterless constructor, since Activator.CreateInstance builds each T when rows are
/// mapped back.
/// </summary>
public class BaseService<T>
{ 
	/// <summary>
	/// Checks each part of a Vector2 column before float.Parse; null or empty text returns false
	/// without logging.
	/// </summary>
	public static bool IsNumeric(string value)
	{
		if(string.IsNullOrEmpty(value)){
			return false;
		}
		// Accepts an optional sign, digits and an optional decimal part, so "1.5" passes, while a
		// lone "+" or "-" fails and is logged.
		bool result = Regex.IsMatch(value, @"^[+-]?\d+(\.\d+)?$");
		if(!result){
			DebugEx.LogError(value + " isNot Number");
		}
		return result;
	}

	/// <summary>
	/// Filters on the primary key column being equal to id and returns the first mapped row. A
	/// missing key attribute, a null table or zero rows all give default(T), which is null for
	/// class types.
	/// </summary>
	public virtual T GetObjectByID(object id)
	{
		DBTableAttribute classAtrribute = (DBTableAttribute)System.Attribute.GetCustomAttribute (typeof(T), typeof(DBTableAttribute));
		DBColumnAttribute primaryKeyAttribute = GetPrimaryKeyColumnAttribute();
		
		if(primaryKeyAttribute == null){
			UnityEngine.Debug.LogError("GetObjectByID primary key is Null!");
			return default(T);
		}
		
		Dictionary<string, object> wheres = new Dictionary<string, object>(); 
		wheres.Add(primaryKeyAttribute.Name, id);
		
		string sql = SqlTools.SQLSelect(classAtrribute.Name, null, wheres, string.Empty);
		DBTable table = SelectSQL(sql);
		if(table == null) return default(T);

		List< List<DBCol>> array = ConvertDBTableToDictionary(table);
		List<T> cList = GetObjectByColumnArray(array);

		if(cList.Count == 0) return default(T);
		return cList[0];
	}
	
	/// <summary>
	/// Unlike GetObjectByID, the list queries return null both for a null table and for zero rows,
	/// so callers must test for null rather than for a Count of 0.
	/// </summary>
	public virtual List<T> GetObjectsBywheres(Dictionary<string, object> wheres,string orderby)
	{
		DBTableAttribute classAtrribute = (DBTableAttribute)System.Attribute.GetCustomAttribute(typeof(T), typeof(DBTableAttribute));
		string sql = SqlTools.SQLSelect(classAtrribute.Name, null, wheres, orderby);
		DBTable table = SelectSQL(sql);
		if(table == null) return null;

		List< List<DBCol>> array = ConvertDBTableToDictionary(table);
		List<T> cList = GetObjectByColumnArray(array);

		if(cList.Count == 0) return null;
		return cList;
	}

	/// <summary>
	/// Runs the given text unchanged against T's database. Result columns are matched to T's
	/// properties by name, so properties with no matching column keep their constructed defaults.
	/// </summary>
	public virtual List<T> GetObjectsBySql(string sql){
		DBTable table = SelectSQL(sql);
		if(table == null) return null;

		List< List<DBCol>> array = ConvertDBTableToDictionary(table);
		List<T> cList = GetObjectByColumnArray(array);

		if(cList.Count == 0) return null;
		return cList;
	}

	public virtual List<T> GetObjectsBywheres(Dictionary<string, object> wheres)
	{
		DBTableAttribute classAtrribute = (DBTableAttribute)System.Attribute.GetCustomAttribute(typeof(T), typeof(DBTableAttribute));
		string sql = SqlTools.SQLSelect(classAtrribute.Name, null, wheres, string.Empty);
		DBTable table = SelectSQL(sql);
		if(table == null) return null;

		List< List<DBCol>> array = ConvertDBTableToDictionary(table);
		List<T> cList = GetObjectByColumnArray(array);

		if(cList.Count == 0) return null;
		return cList;
	 }
	
	public virtual List<T> GetObjects()
	{
		return GetObjectsBywheres(null);
	}

	public virtual List<T> GetObjects(string orderby)
	{
		return GetObjectsBywheres(null, orderby);
	}

	public virtual List<T> GetObjectsBywheresql(string sqlwheres)
	{
		return GetObjectsBywheresql (sqlwheres, string.Empty);
	}

	/// <summary>
	/// sqlwheres is raw condition text handed to SqlTools; DyArtifactService, for example, passes
	/// "st_id = 7" or " st_id in (3,8)".
	/// </summary>
	public virtual List<T> GetObjectsBywheresql(string sqlwheres, string orderby)
	{
		DBTableAttribute classAtrribute = (DBTableAttribute)System.Attribute.GetCustomAttribute(typeof(T), typeof(DBTableAttribute));
		string sql = SqlTools.SQLSelect(classAtrribute.Name, null, sqlwheres, orderby);
		DBTable table = SelectSQL(sql);
		
		if(table == null)
		{
			return null;
		}

		List< List<DBCol>> array = ConvertDBTableToDictionary(table);
		List<T> cList = GetObjectByColumnArray(array);
		
		if(cList.Count == 0)
		{
			return null;
		}

		
		return cList;
	}
	
	/// <summary>
	/// Deletes rows whose primary key column equals id; when there is no key attribute it only logs
	/// and returns, issuing no SQL.
	/// </summary>
	public virtual void DeleteByID(object id)
	{
		DBTableAttribute classAtrribute = (DBTableAttribute)System.Attribute.GetCustomAttribute (typeof(T), typeof(DBTableAttribute));
		DBColumnAttribute primaryKeyAttribute = GetPrimaryKeyColumnAttribute();
		
		if(primaryKeyAttribute == null){
			UnityEngine.Debug.LogError("GetObjectByID primary key is Null!");
			return;
		}
		
		Dictionary<string, object> wheres = new Dictionary<string, object>(); 
		wheres.Add(primaryKeyAttribute.Name, id);
		string sql = SqlTools.SQLDelete(classAtrribute.Name, wheres);
        DeleteSQL(sql);
	}

	
	/// <summary>
	/// Issues one DELETE per id, and each one repeats the attribute lookups; a null list throws
	/// when foreach starts.
	/// </summary>
	public virtual void DeleteByIDS(List<object> ids)
	{

		foreach(object id in ids)
		{
			DeleteByID(id);
		}

	}
	
	public virtual void DeleteBywheresQL(Dictionary<string, object> wheres)
	{
		DBTableAttribute classAtrribute = (DBTableAttribute)System.Attribute.GetCustomAttribute (typeof(T), typeof(DBTableAttribute));
		string sql = SqlTools.SQLDelete(classAtrribute.Name, wheres);		
		DeleteSQL(sql);
	}
	
	/// <summary>
	/// Builds an UPDATE whose WHERE part holds the primary key property's value and whose SET part
	/// holds every other property.
	/// </summary>
	public virtual void Update(T t)
	{
		DBTableAttribute classAtrribute = (DBTableAttribute)System.Attribute.GetCustomAttribute (typeof(T), typeof(DBTableAttribute));
		DBColumnAttribute primaryKeyAttribute = GetPrimaryKeyColumnAttribute();
		
		if(primaryKeyAttribute == null){
			UnityEngine.Debug.LogError("GetObjectByID primary key is Null!");
			return;
		}
	
		Dictionary<string, object> insert = new Dictionary<string, object>(); 
		Dictionary<string, object> wheres = new Dictionary<string, object>(); 
		
		PropertyInfo[] infos = typeof(T).GetProperties();
		
		foreach(PropertyInfo info in infos) 
		{
			DBColumnAttribute column = (DBColumnAttribute)System.Attribute.GetCustomAttribute (info, typeof(DBColumnAttribute));  
			
			// Unlike GetObjectByColumn, this loop does not skip properties that lack
			// DBColumnAttribute, so every public property of T must carry one.
			if(column.PrimaryKey)
			{
				wheres.Add( column.Name, info.GetValue(t, null));
				continue;
			}		
			
			// bool.ToString gives "True" or "False"; lowering it stores "true" or "false", which
			// is the exact text GetObjectByColumn compares against when reading back.
			if (column.ColumnType == DBColumn_Type_Enum.E_Bool)
			{
				string val = info.GetValue(t, null).ToString().ToLower();
				insert.Add(column.Name, val.Equals("true") ? "true" : "false");
			}
			else if(column.ColumnType == DBColumn_Type_Enum.E_BigInteger)
			{
				// BigInteger values are written as trimmed lowercase text, the form
				// GetObjectByColumn parses back in base 10.
				string bigzs = info.GetValue(t, null).ToString().Trim().ToLower();
				insert.Add(column.Name, bigzs);
			}
			else{
				insert.Add(column.Name, info.GetValue(t, null));
			}
		}
		
		string sql = SqlTools.SQLUpdate(classAtrribute.Name, insert, wheres);
		
		UpdateSQL(sql);

	}

	public virtual void Update(Dictionary<string,object> values,Dictionary<string,object> wheres)
	{
		DBTableAttribute classAtrribute = (DBTableAttribute)System.Attribute.GetCustomAttribute (typeof(T), typeof(DBTableAttribute));
		string sql = SqlTools.SQLUpdate(classAtrribute.Name,values,wheres);
		UpdateSQL(sql);
	}

	public virtual void Update(string valueSQL,string whereSQL)
	{
		DBTableAttribute classAtrribute = (DBTableAttribute)System.Attribute.GetCustomAttribute (typeof(T), typeof(DBTableAttribute));
		string sql = SqlTools.SQLUpdate(classAtrribute.Name, valueSQL, whereSQL);
		UpdateSQL(sql);
	}
	
	/// <summary>
	/// Writes every property except the primary key, so t's key value is not stored. Values go in
	/// as the raw property objects, without the text conversion that Update applies to bool and
	/// BigInteger columns.
	/// </summary>
	public virtual void Insert(T t)
	{
		DBTableAttribute classAtrribute = (DBTableAttribute)System.Attribute.GetCustomAttribute (typeof(T), typeof(DBTableAttribute));
		
		Dictionary<string, object> insert = new Dictionary<string, object>(); 
		
		PropertyInfo[] infos = typeof(T).GetProperties();
		
		foreach(PropertyInfo info in infos) 
		{
			DBColumnAttribute column = (DBColumnAttribute)System.Attribute.GetCustomAttribute (info, typeof(DBColumnAttribute));  
		
			if(column.PrimaryKey)
			{
				continue;
			}		
						
			string key = column.Name;
			object value = info.GetValue(t, null);
			
			insert.Add(key, value);
		}
		
		string sql = SqlTools.SQLInsert(classAtrribute.Name, insert);
		
		InsertSQL(sql);
	    
	}

	/// <summary>
	/// One INSERT per item, each run through ExecuteScript on its own.
	/// </summary>
	public virtual void Insert(List<T> list)
	{
		foreach(T t in list)
		{
			Insert(t);
		}
	}
	
	#region private
	/// <summary>
	/// Returns the attribute of the first property marked PrimaryKey in GetProperties order. .NET
	/// does not guarantee that order, so if two properties are marked, which one wins is not fixed.
	/// </summary>
	protected virtual DBColumnAttribute GetPrimaryKeyColumnAttribute(){
		
		PropertyInfo[] infos = typeof(T).GetProperties();
		
		foreach(PropertyInfo info in infos) 
		{
			DBColumnAttribute column = (DBColumnAttribute)System.Attribute.GetCustomAttribute (info, typeof(DBColumnAttribute));  
			if(column.PrimaryKey)
			{
				return column;
			}
		}
		return null;	
	}
	
	/// <summary>
	/// The database is chosen per table from the attribute's TableType through the SqlHelper
	/// singleton, so services for different T can work on different SQLite databases.
	/// </summary>
	protected virtual DBTable SelectSQL(string sql)
	{		
		DBTableAttribute classAtrribute = (DBTableAttribute)System.Attribute.GetCustomAttribute (typeof(T), typeof(DBTableAttribute));
		SqliteDatabase sqliteDB = Singleton<SqlHelper>.ShareInstance.GetSqliteDatabaseByEnum(classAtrribute.TableType);
		DBTable table = sqliteDB.ExecuteQuery(sql);
		return table;
	}
	
	/// <summary>
	/// InsertSQL, DeleteSQL and UpdateSQL share one body and return nothing, so callers cannot see
	/// how many rows changed.
	/// </summary>
	protected virtual void InsertSQL(string sql)
	{
		DBTableAttribute classAtrribute = (DBTableAttribute)System.Attribute.GetCustomAttribute (typeof(T), typeof(DBTableAttribute));
		SqliteDatabase sqliteDB = Singleton<SqlHelper>.ShareInstance.GetSqliteDatabaseByEnum(classAtrribute.TableType);
		sqliteDB.ExecuteScript(sql);
	}
	
	protected virtual void DeleteSQL(string sql)
	{
		DBTableAttribute classAtrribute = (DBTableAttribute)System.Attribute.GetCustomAttribute (typeof(T), typeof(DBTableAttribute));
		SqliteDatabase sqliteDB = Singleton<SqlHelper>.ShareInstance.GetSqliteDatabaseByEnum(classAtrribute.TableType);
		sqliteDB.ExecuteScript(sql);
	}

	protected virtual void UpdateSQL(string sql)
	{
		DBTableAttribute classAtrribute = (DBTableAttribute)System.Attribute.GetCustomAttribute (typeof(T), typeof(DBTableAttribute));
		SqliteDatabase sqliteDB = Singleton<SqlHelper>.ShareInstance.GetSqliteDatabaseByEnum(classAtrribute.TableType);
		sqliteDB.ExecuteScript(sql);
	}
	
	/// <summary>
	/// Returns a list of rows, not a dictionary: each inner list holds that row's DBCol values in
	/// column order, and an empty table gives an empty list.
	/// </summary>
	protected virtual List< List<DBCol>> ConvertDBTableToDictionary(DBTable table)
	{
		List< List<DBCol>> array = new List< List<DBCol>>();	
		List<DBCol> row = null;		
		for ( int i=0; i< table.RowCount; i++)
		{
		  	DBRow dbrow = table.rows[i];			
			row = new List<DBCol>();
			for ( int j=0; j<dbrow.columns.Count; j++)
			{				
				row.Add(dbrow[j]);		
			}
			array.Add(row);
		}		
		return array;	
	}
	
	protected List<T> GetObjectByColumnArray(List< List<DBCol>> array)
	{
		List<T> cList = new List<T>();	
		for( int i=0; i<array.Count; i++)
		{
			List<DBCol> cols = array[i];
			T obj = GetObjectByColumn(cols);
			cList.Add(obj);
		}
		return cList;
	}
	
	/// <summary>
	/// For each public instance property with DBColumnAttribute, scans cols for the first column
	/// whose ColumnName equals the attribute Name (exact and case-sensitive). It converts the value
	/// by ColumnType, sets it and stops scanning; properties with no matching column keep the
	/// constructor's default.
	/// </summary>
	protected T GetObjectByColumn(List<DBCol> cols)
	{
		object ret = System.Activator.CreateInstance(typeof(T));	
		PropertyInfo[] infos = typeof(T).GetProperties(BindingFlags.Instance | BindingFlags.Public);	

		foreach(PropertyInfo info in infos)
		{
			DBColumnAttribute column = (DBColumnAttribute)System.Attribute.GetCustomAttribute (info, typeof(DBColumnAttribute));
			
			if(column == null) continue;
			
			string colName = column.Name;
			
			for(int index=0; index < cols.Count; index++)
			{
				DBCol col = cols[index];
				
				if(!colName.Equals(col.ColumnName)) continue;
				
				object value = null;
				if(column.ColumnType == DBColumn_Type_Enum.E_Vector2)
				{
					Vector2 vector2 = new Vector2();
					// Vectors are stored as comma-separated text, so "1.5,2" maps to (1.5,2); a part
					// that is not a number is logged and left at 0.
					string values = col.DBValue.GetValue().ToString();
					// The text needs at least one comma; with none, array[1] is out of range and
					// throws.
					string[] array = values.Split(',');
					if(IsNumeric(array[0]))
						vector2.x = float.Parse(array[0]);
					if(IsNumeric(array[1]))
						vector2.y = float.Parse(array[1]);
					value = vector2;
				}
				else if(column.ColumnType == DBColumn_Type_Enum.E_Vector3)
				{
					// Vector3 parts use TryParse instead, so a bad part stays 0 without logging:
					// "1,x,3" gives (1,0,3). At least three parts are needed.
					Vector3 vector3 = new Vector3();
					string values = col.DBValue.GetValue().ToString();
					string[] array = values.Split(',');
					
					float result = 0;  
					if(float.TryParse(array[0], out result)){  
						vector3.x = result;
					}    
					result = 0;  
					if(float.TryParse(array[1], out result)){  
						vector3.y = result;
					}  
					result = 0;  
					if(float.TryParse(array[2], out result)){  
						vector3.z = result;
					}      
					
					
					value = vector3;
				}
				else if(column.ColumnType == DBColumn_Type_Enum.E_BigInteger)
				{
					string str =  col.DBValue.GetValue().ToString();
					// Cuts off any fractional part before parsing, so "12345.0" becomes "12345".
					if(str.IndexOf(".") != -1)
					{
						str = str.Substring(0, str.IndexOf("."));
					}
					value = new BigInteger(str,10);
				}
				else if (column.ColumnType == DBColumn_Type_Enum.E_Float)
				{
					// Float, Int and Double use the Parse methods, which throw on text that is not
					// a number, such as an empty value.
					string str =  col.DBValue.GetValue().ToString();
					value = float.Parse(str);
				}
				else if (column.ColumnType == DBColumn_Type_Enum.E_Int)
				{
					string str =  col.DBValue.GetValue().ToString();
					value = int.Parse(str);
				}
				else if (column.ColumnType == DBColumn_Type_Enum.E_Double)
				{
					string str = col.DBValue.GetValue().ToString();
					value = Double.Parse(str);
				}
				else if (column.ColumnType == DBColumn_Type_Enum.E_Bool)
				{
					string str = col.DBValue.GetValue().ToString();
					// Only the exact lowercase "true" gives true; "True" or "1" read as false,
					// which matches the text Update writes.
					if(str.Equals("true"))
						value = true;
					else
						value = false;
				}
				else if(column.ColumnType == DBColumn_Type_Enum.E_String)
				{
					value = col.DBValue.GetValue();
					// A null string column becomes an empty string, so string properties filled
					// here are not null.
					if(value == null){
						value = string.Empty;
					}
				}
				else{
					// Other types are assigned as returned; SetValue throws if that object does
					// not fit the property type.
					value = col.DBValue.GetValue();
				}
				info.SetValue(ret, value, null);
				break;
			}

		}		
		return (T)ret;	
	}	
	#endregion	
}
