/*
 * Holds a table in memory as an ordered list of column names and a list of rows. AddRow turns one
 * array of raw values into a DBRow. It pairs the value at each position with the column name at
 * the same position, and wraps it in a typed DBValue chosen by CreateDBValue. So columns must be
 * filled first, in the same order the values arrive.
 */
using System.Collections.Generic;
using UnityEngine;

namespace DB
{

    public class DBTable
    {
        public List<string> columns;

        public List<DBRow> rows;

        public DBTable() {
            columns = new List<string>(); 	
            rows = new List<DBRow>();
        }

        public int RowCount {
            get { return rows.Count; }
        }

        /// <summary>
        /// Out-of-range indexes, negatives included, give null instead of throwing, so callers must
        /// check the result.
        /// </summary>
        public DBRow GetRowAt(int index) {
            if (index < 0 || index >= rows.Count) return null;
            return this.rows[index];
        }

        public void AddRow(object[] objects) {
            if (objects == null) {
                Debug.Log("AddRow Error!");
                return;
            }
            // A length mismatch logs and drops the whole row, so no partial row is ever added.
            if (objects.Length != columns.Count) {
                Debug.Log("AddRow Error!");
                return;
            }
            DBRow dbRow = new DBRow();
            DBCol dbCol = null;
            for (int i = 0; i < objects.Length; i++) {
                dbCol = new DBCol();
                dbCol.ColumnName = columns[i];
                DBValue dbValue = CreateDBValue(objects[i]);
                dbCol.DBValue = dbValue;
                dbRow[dbCol.ColumnName] = dbCol;
            }
            rows.Add(dbRow);
        }

        /// <summary>
        /// Chooses the DBValue subclass by exact runtime type, so any type not listed goes to the
        /// text fallback below. obj must not be null, because GetType is called on it.
        /// </summary>
        private DBValue CreateDBValue(object obj) {
            DBValue db = null;
            if (obj.GetType().Equals(typeof(string))) {
                db = new DBString();
                db.SetValue(obj);
            } else if (obj.GetType().Equals(typeof(float))) {
                db = new DBFloat();
                db.SetValue(obj);
            } else if (obj.GetType().Equals(typeof(double))) {
                db = new DBDouble();
                db.SetValue(obj);
            } else if (obj.GetType().Equals(typeof(int))) {
                db = new DBInt();
                db.SetValue(obj);
            } else if (obj.GetType().Equals(typeof(bool))) {
                db = new DBBool();
                db.SetValue(obj);
            } else if (obj.GetType().Equals(typeof(BigInteger))) {
                db = new DBBigInteger();
                db.SetValue(obj);
            } else if (obj.GetType().Equals(typeof(UnityEngine.Vector2))) {
                db = new DBVector2();
                db.SetValue(obj);
            } else if (obj.GetType().Equals(typeof(UnityEngine.Vector3))) {
                db = new DBVector3();
                db.SetValue(obj);
            } else {
                // The value's text is split on commas. For example "1.5,2" becomes Vector2(1.5, 2)
                // and "1,2,3" becomes Vector3(1, 2, 3). Any other part count, such as a long 5
                // giving "5", leaves db null, and float.Parse throws on a non-numeric part.
                string value = obj.ToString();
                string[] vectors = value.Split(',');
                if (vectors.Length == 2) {
                    db = new DBVector2();
                    db.SetValue(new UnityEngine.Vector2(float.Parse(vectors[0]), float.Parse(vectors[1])));
                } else if (vectors.Length == 3) {
                    db = new DBVector3();
                    db.SetValue(new UnityEngine.Vector3(float.Parse(vectors[0]), float.Parse(vectors[1]), float.Parse(vectors[2])));
                }
            }
            if (db == null) Debug.LogError("CreateDBValue is Null!!!");
            return db;
        }
    }

}
