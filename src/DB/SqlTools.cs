/*
 * Builds SQLite statement strings from table names, column/value dictionaries or raw clause text;
 * it executes nothing itself. Values are written according to their runtime type: strings are
 * quoted with single quotes doubled, bools become the quoted text 'true' or 'false', and other
 * values go in through ToString without quotes. SQLCreate<T> reads DBTableAttribute and
 * DBColumnAttribute from a type to build its create statement, and GetSQLTypeByColumnType and
 * GetSQLValueByColumnAttribute map those column types to storage types and values. Vectors, bools
 * and BigIntegers are kept as Text in both mappings.
 */
using System.Text;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;
using System;

namespace DB
{
    public class SqlTools
    {
        public SqlTools()
        {
        }

        #region 基本增删改查

        /// <summary>
        /// Column names come from values.Keys and literals from values.Values; a Dictionary
        /// enumerates both in the same order, so names and values line up. Example: {name:"a'b",
        /// lv:3} gives insert into T (name,lv) values('a''b',3);
        /// </summary>
        public static string SQLInsert(string table, Dictionary<string, object> values)
        {
            StringBuilder sb = new StringBuilder();
            sb.AppendFormat("insert into {0} (", table);
            foreach(string key in values.Keys)
            {
                sb.AppendFormat("{0},", key);
            }
            // Drops the comma after the last column name, which means values must contain at least
            // one entry.
            sb.Remove(sb.Length - 1, 1);
            sb.AppendFormat(") values(");
            foreach(object value in values.Values)
            { 
                // Every value must be non-null, because its type is read with GetType().
                if (value.GetType().Equals(typeof(string)))
                {
                    sb.AppendFormat("'{0}',", EscapeValue(value));
                }else if (value.GetType().Equals(typeof(Vector2)))
                {
                    Vector2 item = (Vector2)value;
                    // A Vector2 is stored as the text "x,y", matching the E_Vector2 encoding in
                    // GetSQLValueByColumnAttribute.
                    string str = item.x + "," + item.y;
                    sb.AppendFormat("'{0}',", str);
                }
                else if (value.GetType().Equals(typeof(Vector3)))
                {
                    Vector3 item = (Vector3)value;
                    string str = item.x + "," + item.y + "," + item.z;
                    sb.AppendFormat("'{0}',", str);
                }
                else if (value.GetType().Equals(typeof(BigInteger)))
                {
                    sb.AppendFormat("'{0}',", value.ToString());
                }
                else if (value.GetType().Equals(typeof(bool)))
                {
                    // bool.ToString() gives "True" or "False", so the lowercased comparison picks
                    // the quoted text form that is stored in Text columns.
                    if (value.ToString().ToLower().Equals("true"))
                    {
                        sb.Append("'true',");
                    }
                    else
                    {
                        sb.Append("'false',");
                    }
                }
                else
                {
                    // Numbers and any other unlisted type are written unquoted, exactly as
                    // ToString renders them.
                    sb.AppendFormat("{0},", value);
                }
            }
            sb.Remove(sb.Length - 1, 1);
            sb.Append(");");
            return sb.ToString();
        }

        /// <summary>
        /// Filters are joined with " and " and each is matched with "=". Example: wheres {id:5,
        /// name:"x"} with orderby "id desc" gives select  * from T where id=5 and name='x' order by
        /// id desc;
        /// </summary>
        public static string SQLSelect(string table, List<string> columns, Dictionary<string,object> wheres, string orderby)
        {
            StringBuilder sb = new StringBuilder();
            sb.AppendFormat("select ");
            // A null or empty column list selects every column.
            if (columns == null || columns.Count == 0)
            {
                sb.Append(" * ");
            }
            else
            {
                foreach(string col in columns)
                {
                    sb.AppendFormat("{0},", col);
                }
                sb.Remove(sb.Length - 1, 1);
            }
            sb.AppendFormat(" from {0}", table);
            if(wheres == null || wheres.Count == 0)
            {
                if(string.IsNullOrEmpty(orderby))
                {
                    sb.Append(";");
                }else
                {
                    sb.AppendFormat(" order by {0};", orderby);
                }
            }else
            {
                sb.Append(" where ");
                int i = 0;
                foreach(KeyValuePair<string,object> item in wheres)
                {
                    // Only string and bool values are quoted here; vectors and BigIntegers fall to
                    // the unquoted branch, unlike in SQLInsert.
                    if (item.Value.GetType().Equals(typeof(string)))
                    {
                        sb.AppendFormat("{0}='{1}'", item.Key, EscapeValue(item.Value));
                    }
                    else if (item.Value.GetType().Equals(typeof(bool)))
                    {
                        if (item.Value.ToString().ToLower().Equals("true"))
                        {
                            sb.AppendFormat("{0}='true'", item.Key);
                        }
                        else
                        {
                            sb.AppendFormat("{0}='false'", item.Key);
                        }
                    }
                     
                    else
                    {
                        sb.AppendFormat("{0}={1}", item.Key, item.Value);
                    }

                    // The counter i separates terms with " and ", so there is none after the last
                    // one.
                    if (i < wheres.Keys.Count - 1)
                    {
                        sb.Append(" and ");
                    }
                    ++i;
                }
                if (string.IsNullOrEmpty(orderby))
                {
                    sb.Append(";");
                }
                else
                {
                    sb.AppendFormat(" order by {0};", orderby);
                }
            }
            return sb.ToString();
        } 
         
        /// <summary>
        /// The where and orderby text is inserted exactly as given, so the caller must write any
        /// quoting and escaping.
        /// </summary>
        public static string SQLSelect(string table, List<string> columns, string where, string orderby)
        {
            StringBuilder sb = new StringBuilder();
            sb.AppendFormat("select ");
            if (columns == null || columns.Count == 0)
            {
                sb.Append(" * ");
            }
            else
            {
                foreach (string col in columns)
                {
                    sb.AppendFormat("{0},", col);
                }
                sb.Remove(sb.Length - 1, 1);
            }
            sb.AppendFormat(" from {0}", table);
            if (string.IsNullOrEmpty(where))
            {
                if (string.IsNullOrEmpty(orderby))
                {
                    sb.Append(";");
                }
                else
                {
                    sb.AppendFormat(" order by {0};", orderby);
                }
            }else
            {
                if (string.IsNullOrEmpty(orderby))
                {
                    sb.AppendFormat(" where {0};", where);
                }
                else
                {
                    sb.AppendFormat(" where {0} order by {1};", where, orderby);
                }
            }
            return sb.ToString();
        }
         

        /// <summary>
        /// Builds "update T set a=...,b=..." with the same quoting as the select builder, then adds
        /// the filters joined with " and ". values must hold non-null entries.
        /// </summary>
        public static string SQLUpdate(string table, Dictionary<string, object> values, Dictionary<string,object> wheres)
        {
            StringBuilder sb = new StringBuilder();
            sb.AppendFormat("update {0} set ", table);
            int i = 0;
            foreach (KeyValuePair<string, object> item in values)
            {
                if (item.Value.GetType().Equals(typeof(string)))
                {
                    sb.AppendFormat("{0}='{1}'", item.Key, EscapeValue(item.Value));
                }
                else if (item.Value.GetType().Equals(typeof(bool)))
                {
                    if (item.Value.ToString().ToLower().Equals("true"))
                    {
                        sb.AppendFormat("{0}='true'", item.Key);
                    }
                    else
                    {
                        sb.AppendFormat("{0}='false'", item.Key);
                    }
                }
                else
                {
                    sb.AppendFormat("{0}={1}", item.Key, item.Value);
                }
                
                if (i < values.Keys.Count - 1)
                {
                    sb.Append(",");
                }
                ++i;
            }
            // With no filters the statement has no where clause and updates every row in the
            // table.
            if(wheres == null || wheres.Count == 0)
            {
                sb.Append(";");
            }else
            {
                sb.Append(" where ");
                i = 0;
                foreach (KeyValuePair<string, object> item in wheres)
                {
                    if (item.Value.GetType().Equals(typeof(string)))
                    {
                        sb.AppendFormat("{0}='{1}'", item.Key, EscapeValue(item.Value));
                    }
                    else if (item.Value.GetType().Equals(typeof(bool)))
                    {
                        if (item.Value.ToString().ToLower().Equals("true"))
                        {
                            sb.AppendFormat("{0}='true'", item.Key);
                        }
                        else
                        {
                            sb.AppendFormat("{0}='false'", item.Key);
                        }
                    }
                    else
                    {
                        sb.AppendFormat("{0}={1}", item.Key, item.Value);
                    }

                    if (i < wheres.Keys.Count - 1)
                    {
                        sb.Append(" and ");
                    }
                    ++i;
                }
                sb.Append(";");
            }
            return sb.ToString();
        }

        //where类型的sql语句请自行编写
        public static string SQLUpdate(string table, string valueSQL, string whereSQL)
        {
            if(string.IsNullOrEmpty(valueSQL))
            {
                return string.Empty;
            }
            StringBuilder sb = new StringBuilder();
            sb.AppendFormat("update {0} set {1} ", table, valueSQL);
            if(string.IsNullOrEmpty(whereSQL))
            {
                sb.Append(";");
            }else
            {
                sb.AppendFormat("where {0};", whereSQL);
            }
            return sb.ToString();
        }


        /// <summary>
        /// With null or empty wheres this gives "delete from T;", which removes every row.
        /// Otherwise each term is matched with "=" and joined with " and ".
        /// </summary>
        public static string SQLDelete(string table, Dictionary<string,object> wheres)
        {
            StringBuilder sb = new StringBuilder();
            sb.AppendFormat("delete from {0}", table);
            if(wheres == null || wheres.Count == 0)
            {
                sb.Append(";");
            }else
            {
                sb.Append(" where ");
                int i = 0;
                foreach (KeyValuePair<string, object> item in wheres)
                {
                    if (item.Value.GetType().Equals(typeof(string)))
                    {
                        // The extra spaces around string and plain terms do not change the SQL;
                        // bool terms are written without them.
                        sb.AppendFormat(" {0}='{1}' ", item.Key, EscapeValue(item.Value));
                    }
                    else if (item.Value.GetType().Equals(typeof(bool)))
                    {
                        if (item.Value.ToString().ToLower().Equals("true"))
                        {
                            sb.AppendFormat("{0}='true'", item.Key);
                        }
                        else
                        {
                            sb.AppendFormat("{0}='false'", item.Key);
                        }
                    }
                    else
                    {
                        sb.AppendFormat(" {0}={1} ", item.Key, item.Value);
                    }

                    if (i < wheres.Keys.Count - 1)
                    {
                        sb.Append(" and ");
                    }
                    ++i;
                }
                sb.Append(";");
            }
            return sb.ToString();
        }

        //转义字符串中的单引号
        private static string EscapeValue(object value)
        {
            // Escapes a SQL string literal by doubling each single quote, e.g. it's becomes it''s;
            // the caller adds the surrounding quotes.
            return value.ToString().Replace("'", "''");
        }

        #endregion

        //创建表的sql
        public static string SQLCreate<T>()
        {
            string table = string.Empty;
            DBTableAttribute tableNameAttr = System.Attribute.GetCustomAttribute(typeof(T), typeof(DBTableAttribute)) as DBTableAttribute;
            table = tableNameAttr.Name;
            StringBuilder sb = new StringBuilder();
            sb.AppendFormat("create table {0} (", table);
            int i = 0;
            PropertyInfo[] proArray = typeof(T).GetProperties();
            foreach(PropertyInfo pro in proArray)
            {
                DBColumnAttribute attr = (DBColumnAttribute)System.Attribute.GetCustomAttribute(pro, typeof(DBColumnAttribute));
                string name = attr.Name;
                string valueType = GetSQLTypeByColumnType(attr.ColumnType);
                sb.AppendFormat(" {0} {1} ", name, valueType);

                // The primary-key and not-null options are exclusive here, so NotNull is ignored
                // on a primary-key column.
                if(attr.PrimaryKey)
                {
                    sb.Append(" PRIMARY KEY autoincrement ");
                    if (attr.ColumnType != DBColumn_Type_Enum.E_Int) 
                    {
                        // A non-int primary key only logs an error; the statement is still built
                        // with autoincrement.
                        Debug.LogError("primary key muse be int!!!");
                    }
                }else if(attr.NotNull)
                {
                    sb.Append(" not null ");
                }
                // Commas are placed by comparing the index with the property count, so none
                // follows the last column.
                if(i < proArray.Length - 1)
                {
                    sb.Append(" , ");
                }
                ++i;
            }

            sb.Append(");");
            return sb.ToString();
        }

        /// <summary>
        /// Vectors, bools and BigIntegers are stored as Text, matching their string forms in
        /// SQLInsert and GetSQLValueByColumnAttribute. An unlisted type returns an empty string,
        /// which leaves the column with no declared type.
        /// </summary>
        private static string GetSQLTypeByColumnType(DBColumn_Type_Enum type)
        {
            string sqlType = string.Empty;
            switch (type)
            {
                case DBColumn_Type_Enum.E_Int:
                    sqlType = "Integer";
                    break;
                case DBColumn_Type_Enum.E_Double:
                    sqlType = "Double";
                    break;
                case DBColumn_Type_Enum.E_Float:
                    sqlType = "Float";
                    break;
                case DBColumn_Type_Enum.E_String:
                    sqlType = "Text";
                    break;
                case DBColumn_Type_Enum.E_Vector2:
                    sqlType = "Text";
                    break;
                case DBColumn_Type_Enum.E_Vector3:
                    sqlType = "Text";
                    break;
                case DBColumn_Type_Enum.E_Bool:
                    sqlType = "Text";
                    break;
                case DBColumn_Type_Enum.E_BigInteger:
                    sqlType = "Text";
                    break;
                default:
                    break;
            }

            return sqlType;
        }

        /// <summary>
        /// Turns a property value into the form SQLInsert expects. Numbers and strings pass through
        /// unchanged, and the other types become strings, which SQLInsert then quotes. obj must
        /// have the runtime type that matches ColumnType, or the unboxing casts throw
        /// InvalidCastException. An unlisted column type returns null.
        /// </summary>
        public static object GetSQLValueByColumnAttribute(DBColumnAttribute attr, object obj)
        {
            object value = null;
            switch(attr.ColumnType)
            {
                case DBColumn_Type_Enum.E_Double:
                    value = obj;
                    break;
                case DBColumn_Type_Enum.E_Float:
                    value = obj;
                    break;
                case DBColumn_Type_Enum.E_Int:
                    value = obj;
                    break;
                case DBColumn_Type_Enum.E_String:
                    value = obj;
                    break;
                case DBColumn_Type_Enum.E_Vector2:
                    Vector2 temp2 = (Vector2)obj;
                    // Example: Vector2(1.5, 2) becomes "1.5,2".
                    value = temp2.x + "," + temp2.y;
                    break;
                case DBColumn_Type_Enum.E_Vector3:
                    Vector3 temp3 = (Vector3)obj;
                    value = temp3.x + "," + temp3.y + "," + temp3.z;
                    break;
                case DBColumn_Type_Enum.E_Bool:
                    bool temp = (bool)obj;
                    value = temp == true ? "true" : "false";
                    break;
                case DBColumn_Type_Enum.E_BigInteger:
                    value = obj.ToString();
                    break;
                default:
                    break;
            }
            return value;
        }
                             
    }
}
