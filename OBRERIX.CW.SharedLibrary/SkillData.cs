using JsonFx.Json;
using System.ComponentModel;

namespace OBRERIX.CW.SharedLibrary
{
    /// <summary>
    /// 技能資料
    /// </summary>
    public class SkillData
    {
        /// <summary>
        /// 技能ID
        /// </summary>
        [DefaultValue( 0 )]
        [JsonName( "a" )]
        public int SkillId;

        /// <summary>
        /// 技能等級
        /// </summary>
        [DefaultValue( 0 )]
        [JsonName( "b" )]
        public int SkillLevel;
    }
}
