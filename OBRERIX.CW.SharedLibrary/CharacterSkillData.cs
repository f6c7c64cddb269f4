/*
 * Pairs a character number with that character's list of skills, serialized under the short JSON
 * keys "a" and "b"; the list defaults to null.
 */
using JsonFx.Json;
using System.Collections.Generic;
using System.ComponentModel;

namespace OBRERIX.CW.SharedLibrary
{
    /// <summary>
    /// 角色技能資料
    /// </summary>
    public class CharacterSkillData
    {
        [DefaultValue(0)]
        [JsonName("a")]
        public int CharacterNumber;

        [DefaultValue(null)]
        [JsonName("b")]
        public List<SkillData> SkillList;
    }
}
