/*
 * Extension getters for IDataReader that read a column of the current row by name or by ordinal.
 * Name-based overloads resolve the ordinal with GetOrdinal, then call the reader's own typed
 * getter or an ordinal overload here. The methods come in three families that differ in how a
 * database NULL is treated. Plain getters pass the column straight to the reader with no DBNull
 * check. OrDefault getters return the type's zero value (DateTime.MinValue, 0, false, empty
 * string, Decimal.Zero), and Nullable getters return null. The reader must already be positioned
 * on a row.
 */
using System;
using System.Data;
using System.Text;

namespace Garlavik.Dal
{
    public static  class DataReaderExtensions
    {
        #region 获取DateTime

        /// <summary>
        /// GetOrdinal runs on every call, so reading many rows repeats the name lookup each time.
        /// The ordinal overloads avoid this where they exist.
        /// </summary>
        public static int GetInt32(this IDataReader reader, string name)
        {
            int index = reader.GetOrdinal(name);
            return reader.GetInt32(index);
        }
        public static DateTime GetDateTime(this IDataReader reader, string name)
        {
            int index = reader.GetOrdinal(name);
            return reader.GetDateTime(index);
        }

        /// <summary>
        /// A NULL column gives new DateTime(), which equals DateTime.MinValue, so a caller cannot
        /// tell a NULL from a stored minimum date.
        /// </summary>
        public static DateTime GetDateTimeOrDefault(this IDataReader reader, string name)
        {
            int index = reader.GetOrdinal(name);
            if (reader.IsDBNull(index))
            {
                return new DateTime();
            }
            return reader.GetDateTime(index);
        }

        public static DateTime GetDateTimeOrDefault(this IDataReader reader, int index)
        {
            if (reader.IsDBNull(index))
            {
                return new DateTime();
            }
            return reader.GetDateTime(index);
        }


        /// <summary>
        /// Resolves the name, then delegates to the ordinal overload below.
        /// </summary>
        public static DateTime? GetNullableDateTime(this IDataReader reader, string name)
        {
            int index = reader.GetOrdinal(name);
            return GetNullableDateTime(reader, index);
        }

        public static DateTime? GetNullableDateTime(this IDataReader reader, int index)
        {
            if (reader.IsDBNull(index))
            {
                return null;
            }
            return reader.GetDateTime(index);
        }

        #endregion

        #region 获取string

        /// <summary>
        /// No DBNull check here; use GetStringOrDefault when the column can be NULL.
        /// </summary>
        public static string GetString(this IDataReader reader, string name)
        {
            int index = reader.GetOrdinal(name);
            return reader.GetString(index);
        }
   

        #endregion

        #region 获取byte
        public static byte GetByte(this IDataReader reader, string name)
        {
            int index = reader.GetOrdinal(name);
            return reader.GetByte(index);
        }

        /// <summary>
        /// NULL reads as 0, the same as a stored zero byte. Use GetNullableByte to tell the two
        /// apart.
        /// </summary>
        public static byte GetByteOrDefault(this IDataReader reader, string name)
        {
            int index = reader.GetOrdinal(name);
            if (reader.IsDBNull(index))
            {
                return 0;
            }
            return reader.GetByte(index);
        }

        public static byte? GetNullableByte(this IDataReader reader, string name)
        {
            int index = reader.GetOrdinal(name);
            return GetNullableByte(reader, index);
        }

        public static byte? GetNullableByte(this IDataReader reader, int index)
        {
            if (reader.IsDBNull(index))
            {
                return null;
            }
            return reader.GetByte(index);
        }

        #endregion

        #region 获取IsDBNull
        /// <summary>
        /// Name-based form of the reader's own IsDBNull(int). When an int is passed, the instance
        /// method is chosen instead of this one.
        /// </summary>
        public static bool IsDBNull(this IDataReader reader, string name)
        {
            int index = reader.GetOrdinal(name);
            return reader.IsDBNull(index);
        }
        #endregion

        #region 获取bool

        /// <summary>
        /// No DBNull check; GetBooleanOrDefault maps NULL to false instead.
        /// </summary>
        public static bool GetBoolean(this IDataReader reader, string name)
        {
            int index = reader.GetOrdinal(name);
            return reader.GetBoolean(index);
        }


        
        public static bool GetBooleanOrDefault(this IDataReader reader, string name)
        {
            int index = reader.GetOrdinal(name);
            if (reader.IsDBNull(index))
            {
                return false;
            }
            return reader.GetBoolean(index);
        }

        public static bool GetBooleanOrDefault(this IDataReader reader, int index)
        {
            if (reader.IsDBNull(index))
            {
                return false;
            }
            return reader.GetBoolean(index);
        }
        #endregion

        #region 获取string

        public static string GetStringOrDefault(this IDataReader reader, string name)
        {
            int index = reader.GetOrdinal(name);
            return GetStringOrDefault(reader, index);
        }

        /// <summary>
        /// NULL becomes an empty string, not null, so the result needs no null check, but a stored
        /// empty string looks the same.
        /// </summary>
        public static string GetStringOrDefault(this IDataReader reader, int index)
        {
            if (reader.IsDBNull(index))
            {
                return string.Empty;
            }
            return reader.GetString(index);
        }
        #endregion



        #region 获取integer

        public static int GetInt32OrDefault(this IDataReader reader, string name)
        {
            int index = reader.GetOrdinal(name);
            return GetInt32OrDefault(reader, index);
        }

        /// <summary>
        /// NULL reads as 0, indistinguishable from a stored zero; GetNullableInt32 keeps them
        /// apart.
        /// </summary>
        public static int GetInt32OrDefault(this IDataReader reader, int index)
        {
            if (reader.IsDBNull(index))
            {
                return 0;
            }
            return reader.GetInt32(index);
        }


        /// <summary>
        /// 获取可为null的整型
        /// </summary>
        /// <param name="reader">当前行数据.</param>
        /// <param name="name">字段名.</param>
        public static int? GetNullableInt32(this IDataReader reader, string name)
        {
            int index = reader.GetOrdinal(name);
            return GetNullableInt32(reader, index);
        }

        /// <summary>
        /// 获取可为null的整型
        /// </summary>
        /// <param name="reader">当前行数据.</param>
        /// <param name="index">字段索引.</param>
        public static int? GetNullableInt32(this IDataReader reader, int index)
        {
            if (reader.IsDBNull(index))
            {
                return null;
            }
            return reader.GetInt32(index);
        }

        #endregion

        #region 获取Decimal

        public static Decimal GetDecimal(this IDataReader reader, string name)
        {
            int index = reader.GetOrdinal(name);
            return reader.GetDecimal(index);
        }

        /// <summary>
        /// NULL reads as Decimal.Zero.
        /// </summary>
        public static Decimal GetDecimalOrDefault(this IDataReader reader, string name)
        {
            int index = reader.GetOrdinal(name);
            if (reader.IsDBNull(index))
            {
                return Decimal.Zero;
            }
            return reader.GetDecimal(index);
        }

        public static Decimal GetDecimalOrDefault(this IDataReader reader, int index)
        {
            if (reader.IsDBNull(index))
            {
                return Decimal.Zero;
            }
            return reader.GetDecimal(index);
        }


        #endregion

        #region 获取Int64

        public static Int64 GetInt64(this IDataReader reader, string name)
        {
            int index = reader.GetOrdinal(name);
            return reader.GetInt64(index);
        }

        /// <summary>
        /// Only a name-based form exists. NULL reads as 0.
        /// </summary>
        public static Int64 GetInt64OrDefault(this IDataReader reader, string name)
        {
            int index = reader.GetOrdinal(name);
            if (reader.IsDBNull(index))
            {
                return 0;
            }
            return reader.GetInt64(index);
        }

        #endregion

        #region 获取Guid

        /// <summary>
        /// No DBNull check, as with the other plain getters.
        /// </summary>
        public static Guid GetGuid(this IDataReader reader, string name)
        {
            int index = reader.GetOrdinal(name);
            return reader.GetGuid(index);
        }
        #endregion
    }
}
