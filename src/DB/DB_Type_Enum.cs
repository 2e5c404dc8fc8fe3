using UnityEngine;

namespace DB
{
    /// <summary>
    /// 数据库类型
    /// </summary>
    public enum DB_Type_Enum
    {
        /// <summary>
        /// 静态数据库
        /// </summary>
        E_Static,
        /// <summary>
        /// 动态数据库
        /// </summary>
        E_Dynamic,
    }
}
