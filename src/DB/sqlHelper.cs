/*
 * Singleton that opens two SQLite databases on first use, one dynamic and one static, and sends
 * table operations to one of them. The table name and the choice of database come from the
 * DBTableAttribute on a type. Create statements come from SqlTools.SQLCreate<T>, and existence
 * checks count rows in sqlite_master. Schema changes all go through ExecuteCreate.
 */
using UnityEngine;
using System;
using System.Reflection;

namespace DB
{
    public class SqlHelper : Singleton<SqlHelper>
    {
        /// <summary>
        /// The file names are read only on the first access to each database property, so changes
        /// made after that have no effect on the open instance.
        /// </summary>
        public static string dynamicName = "dynamic_db.sqlite"; //数据库存放路径
        public static string staticName = "static_db.sqlite"; //数据库存放路径
        public static string dbFolder = "dbFolder"; //数据库存放路径

        private SqliteDatabase _dynamicDB;
        private SqliteDatabase _staticDB;

        public SqlHelper()
        {

        }

        #region 表相关
        //获取动态表
        public SqliteDatabase DynamicDB
        {
            // Opens the database on first access and returns the cached instance after that.
            get
            {
                if(_dynamicDB == null)
                {
                    _dynamicDB = new SqliteDatabase(dynamicName);
                    if(_dynamicDB == null)
                    {
                        Debug.LogError("DynamicDB Error!");
                    }
                }
                return _dynamicDB;
            }
        }

        //获取静态表
        public SqliteDatabase StaticDB
        {
            get
            {
                if (_staticDB == null)
                {
                    _staticDB = new SqliteDatabase(staticName);
                    if (_staticDB == null)
                    {
                        Debug.LogError("StaticDB Error!");
                    }
                }
                return _staticDB;
            }
        }

        //根据静动态类型来获取数据库
        public SqliteDatabase GetSqliteDatabaseByEnum(DB_Type_Enum type)
        {   
            // Any enum value other than E_Dynamic or E_Static logs an error and returns null.
            if(type == DB_Type_Enum.E_Dynamic)
            {
                return DynamicDB;
            }else if(type == DB_Type_Enum.E_Static)
            {
                return StaticDB;
            }
            Debug.LogError("GetSqliteDatabaseByName Error!");
            return null;
        } 

        //获取数据库名称 
        private string GetDBNameByType(DB_Type_Enum type)
        {
            // Any type other than E_Dynamic maps to the static name.
            return type == DB_Type_Enum.E_Dynamic ? dynamicName : staticName;
        }

        #endregion

        //查询表是否存在
        public bool IsHaveTable<T>()
        {
            // Returns false if T has no DBTableAttribute. Otherwise it counts sqlite_master rows
            // of type table with that name. A TableType other than dynamic or static leaves count
            // at 0, so the result is false.
            DBTableAttribute attr = Attribute.GetCustomAttribute(typeof(T), typeof(DBTableAttribute)) as DBTableAttribute;
            if(attr == null)
            {
                return false;
            }
            string name = attr.Name;
            string sql = string.Format("select count(*) from sqlite_master where type='table' and name='{0}';", name);
            DB_Type_Enum type = attr.TableType;
            int count = 0;
            if (type == DB_Type_Enum.E_Dynamic)
            {
                count = DynamicDB.ExecuteCount(sql);
            }
            else if (type == DB_Type_Enum.E_Static)
            {
                count = StaticDB.ExecuteCount(sql);
            }
            return count > 0 ? true : false;
        }


        //创建表
        public void CreateTable<T>()
        {
            string sql = SqlTools.SQLCreate<T>();
            DBTableAttribute attr = Attribute.GetCustomAttribute(typeof(T), typeof(DBTableAttribute)) as DBTableAttribute;
            // Here every non-dynamic TableType goes to the static database. T must have
            // DBTableAttribute, which SQLCreate<T> already requires.
            if(attr.TableType == DB_Type_Enum.E_Dynamic)
            {
                DynamicDB.ExecuteCreate(sql); 
            }else
            {
                StaticDB.ExecuteCreate(sql);
            }
        }

        /// <summary>
        /// col and colType are parallel arrays with at least one entry. Example: ["id","name"] with
        /// ["Integer","Text"] gives CREATE TABLE T(id Integer,name Text).
        /// </summary>
        public void CreateTable(string name, string[] col, string[] colType, DB_Type_Enum type)
        {
            string sql = "CREATE TABLE " + name + "(" + col[0] + " " + colType[0];
            for (int i = 1; i < col.Length; i++)
            {
                sql += "," + col[i] + " " + colType[i];
            }
            sql += ")";
            if (type == DB_Type_Enum.E_Dynamic)
            {
                DynamicDB.ExecuteCreate(sql);
            }
            else
            {
                StaticDB.ExecuteCreate(sql);
            }
            Debug.Log("创建表成功!");
        }


        //插入列
        public bool AlterTable<T>(string col, string colType, string defaultValue)
        {
            DBTableAttribute attr = Attribute.GetCustomAttribute(typeof(T), typeof(DBTableAttribute)) as DBTableAttribute;
            if (attr == null)
            {
                Debug.Log("没有该表!");
                return false;
            }
            string name = attr.Name; 
            // defaultValue is inserted exactly as given, so a text default must include its own
            // quotes, e.g. "'abc'".
            string sql = string.Format("alter table {0} add column {1} {2} default {3};",
                name, col, colType, defaultValue);
             
            DB_Type_Enum type = attr.TableType; 
            if (type == DB_Type_Enum.E_Dynamic)
            {
                DynamicDB.ExecuteCreate(sql);
            }
            else
            {
                StaticDB.ExecuteCreate(sql);
            }

            Debug.Log("插入列成功!");
            // Returns true once the statement has been passed to ExecuteCreate; the return value
            // reports only whether T has a table attribute.
            return true;
        }

        public bool AlterRemoveTable<T>(string col)
        {
            DBTableAttribute attr = Attribute.GetCustomAttribute(typeof(T), typeof(DBTableAttribute)) as DBTableAttribute;
            if (attr == null)
            {
                Debug.Log("没有该表!");
                return false;
            }
            string name = attr.Name;
            // Builds "alter table T drop column c;" and sends it to the database chosen by
            // TableType, as AlterTable does.
            string sql = string.Format("alter table {0} drop column {1};",
                name, col);

            DB_Type_Enum type = attr.TableType;
            if (type == DB_Type_Enum.E_Dynamic)
            {
                DynamicDB.ExecuteCreate(sql);
            }
            else
            {
                StaticDB.ExecuteCreate(sql);
            }

            Debug.Log("删除列成功!");
            return true;
        }
    } 
}
