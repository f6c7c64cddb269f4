/*
 * Holds one tutorial setting as a key and a string value, with ValueType telling whether the text
 * in Value is meant as an int or a string.
 */
using JsonFx.Json;
using System;
using System.ComponentModel;

namespace OBRERIX.CW.SharedLibrary
{
    /// <summary>
    /// 新手教學資料
    /// </summary>
    public class TutorialPair
    {
        /// <summary>
        /// 欄位名稱
        /// </summary>
        [DefaultValue(null)]
        [JsonName("a")]
        public string Key;

        [DefaultValue(null)]
        [JsonName("b")]
        public string Value;

        /// <summary>
        /// 欄位類型
        /// </summary>
        public enum DataType
        {
            Int,
            String,
        }

        /// <summary>
        /// Defaults to Int, the enum's first member.
        /// </summary>
        [DefaultValue(DataType.Int)]
        [JsonName("c")]
        public DataType ValueType;
    }
}
