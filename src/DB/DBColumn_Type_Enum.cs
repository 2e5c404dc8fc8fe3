namespace DB
{
    /// <summary>
    /// 表列类型
    /// </summary>
    public enum DBColumn_Type_Enum
    {
		/// <summary>
		/// 无
		/// </summary>
        E_None,
		
		/// <summary>
		/// int
		/// </summary>
        E_Int,
        
		/// <summary>
		/// float
		/// </summary>
		E_Float,
		
		/// <summary>
		/// double
		/// </summary>
        E_Double,

        /// <summary>
        /// string
        /// </summary>
        E_String,

		/// <summary>
        /// Vector3
        /// </summary>
        E_Vector3,

		/// <summary>
        /// Vector2
        /// </summary>
		E_Vector2,
        /// <summary>
        /// bool转化成int
        /// </summary>
        E_Bool,
        /// <summary>
        /// BigInteger
        /// </summary>
        E_BigInteger,
	}
}
