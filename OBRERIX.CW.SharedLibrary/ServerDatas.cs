/*
 * Defines data objects exchanged as JSON through JsonFx, each member renamed to a short key by
 * JsonName and given a DefaultValue. BaseServerData holds an integer of dirty bits. In
 * CharacterData and ItemData, JsonIgnore properties wrap public backing fields, which are what get
 * serialized. Their setters set the matching DirtyFlag bit only when the value changes, so callers
 * can test IsDirty or HaveFlag to see what changed and call ClearDirtyFlag once it is handled. The
 * other classes are plain field holders.
 */
using JsonFx.Json;
using System;
using System.Collections.Generic;
using System.ComponentModel;

namespace OBRERIX.CW.SharedLibrary
{
    /// <summary>
    /// Holds no fields, only the LoginType enum.
    /// </summary>
    public class AccountData
    {
        /// <summary>
        /// Explicit numbers fix each login type's value, so integers already stored or sent keep
        /// their meaning if members are reordered.
        /// </summary>
        public enum LoginType
        {
            Unity = 0,      //Unity匿名登入登入
            Account = 1,    //帳號登入
            Google = 2,
            Apple = 3,
        }
    }
    /// <summary>
    /// A page number and its achievements under keys "a" and "b". DataList defaults to null.
    /// </summary>
    public class AchievementPage
    {
        [DefaultValue(default(int))]
        [JsonName("a")]
        public int Page;
        [DefaultValue(default(List<AchievementData>))]
        [JsonName("b")]
        public List<AchievementData> DataList;
    }
    /// <summary>
    /// Show, Reached and Reward are independent booleans, and nothing here ties them together.
    /// </summary>
    public class AchievementData
    {
        [DefaultValue(default(int))]
        [JsonName("a")]
        public int Id;
        [DefaultValue(default(string))]
        [JsonName("b")]
        public string ImageId;         //文字圖
        [DefaultValue(default(string))]
        [JsonName("ba")]
        public string ItemIcon;         //獎勵圖
        [DefaultValue(default(bool))]
        [JsonName("c")]
        public bool Show;
        [DefaultValue(default(bool))]
        [JsonName("d")]
        public bool Reached;
        [DefaultValue(default(bool))]
        [JsonName("e")]
        public bool Reward;
    }
    /// <summary>
    /// Dirty bits live in one int serialized under "aa", so derived classes must not use that key
    /// for their own members.
    /// </summary>
    public class BaseServerData
    {
        [DefaultValue(default(int))]
        [JsonName("aa")]
        public int _flag = 0;

        /// <summary>
        /// Bits are OR-ed in, so setting a bit twice changes nothing. For example, _flag 0b001 with
        /// flag 0b100 gives 0b101.
        /// </summary>
        public void SetFlag(int flag)
        {
            _flag |= flag;
        }
        /// <summary>
        /// Clears only the given bits, so 0b101 with flag 0b100 leaves 0b001.
        /// </summary>
        public void RemoveFlag(int flag)
        {
            _flag &= ~flag;
        }
        public bool IsDirty()
        {
            return _flag != 0;
        }
        /// <summary>
        /// Resets all bits at once. RemoveFlag clears only some.
        /// </summary>
        public void ClearDirtyFlag()
        {
            _flag = 0;
        }
        /// <summary>
        /// True only when every bit of flag is set. With _flag 0b101, HaveFlag(0b100) is true and
        /// HaveFlag(0b110) is false, and HaveFlag(0) is always true.
        /// </summary>
        public bool HaveFlag(int flag)
        {
            return (_flag & flag) == flag;
        }
    }
    /// <summary>
    /// Plain holder for Id, Level, IsOpen and Build, with no dirty tracking.
    /// </summary>
    public class BuildingData
    {
        [DefaultValue(default(int))]
        [JsonName("a")]
        public int Id;
        [DefaultValue(default(int))]
        [JsonName("b")]
        public int Level;
        [DefaultValue(default(bool))]
        [JsonName("c")]
        public bool IsOpen;
        [DefaultValue(default(bool))]
        [JsonName("d")]
        public bool Build;
    }
    /// <summary>
    /// IsPass and the three reward booleans are stored separately.
    /// </summary>
    public class ChapterSchedule
    {
        [DefaultValue(default(int))]
        [JsonName("a")]
        public int ChapterId;
        [DefaultValue(default(bool))]
        [JsonName("b")]
        public bool IsPass;
        [DefaultValue(default(bool))]
        [JsonName("c")]
        public bool ReceivedReward1;
        [DefaultValue(default(bool))]
        [JsonName("d")]
        public bool ReceivedReward2;
        [DefaultValue(default(bool))]
        [JsonName("e")]
        public bool ReceivedReward3;
    }
    /// <summary>
    /// Each JsonIgnore property wraps a public field that carries the JsonName. JSON reads and
    /// writes those fields directly and bypasses the setters, so only code that assigns the
    /// properties sets dirty bits.
    /// </summary>
    public class CharacterData : BaseServerData
    {
        [DefaultValue(default(int))]
        [JsonName("a")]
        public int CharacterNumber;

        /// <summary>
        /// Pattern shared by every tracked property: an equal value returns early. Assigning 0 to
        /// an Exp of 0 leaves IsDirty false, while assigning 10 sets the Exp bit (1).
        /// </summary>
        [JsonIgnore]
        public int Exp
        {
            get { return _exp; }
            set
            {
                if (_exp == value)
                    return;
                _exp = value;
                SetFlag((int)DirtyFlag.Exp);
            }
        }
        [JsonIgnore]
        public int WeaponGrade
        {
            get { return _weaponGrade; }
            set
            {
                if (_weaponGrade == value)
                    return;
                _weaponGrade = value;
                SetFlag((int)DirtyFlag.WeaponGrade);
            }
        }
        [JsonIgnore]
        public int WeaponLevel
        {
            get { return _weaponLevel; }
            set
            {
                if (_weaponLevel == value)
                    return;
                _weaponLevel = value;
                SetFlag((int)DirtyFlag.WeaponLevel);
            }
        }
        /// <summary>
        /// The four slot values default to -1, in both the field initializer and DefaultValue.
        /// </summary>
        [JsonIgnore]
        public int EquipSlot1
        {
            get { return _equipSlot1; }
            set
            {
                if (_equipSlot1 == value)
                    return;
                _equipSlot1 = value;
                SetFlag((int)DirtyFlag.EquipSlot1);
            }
        }
        [JsonIgnore]
        public int EquipSlot2
        {
            get { return _equipSlot2; }
            set
            {
                if (_equipSlot2 == value)
                    return;
                _equipSlot2 = value;
                SetFlag((int)DirtyFlag.EquipSlot2);
            }
        }
        [JsonIgnore]
        public int EquipSlot3
        {
            get { return _equipSlot3; }
            set
            {
                if (_equipSlot3 == value)
                    return;
                _equipSlot3 = value;
                SetFlag((int)DirtyFlag.EquipSlot3);
            }
        }
        [JsonIgnore]
        public int EquipSlot4
        {
            get { return _equipSlot4; }
            set
            {
                if (_equipSlot4 == value)
                    return;
                _equipSlot4 = value;
                SetFlag((int)DirtyFlag.EquipSlot4);
            }
        }
        /// <summary>
        /// EquipItem1 and EquipItem2 also default to -1 and use bits 1&lt;&lt;7 and 1&lt;&lt;8.
        /// </summary>
        [JsonIgnore]
        public int EquipItem1
        {
            get { return _equipItem1; }
            set
            {
                if (_equipItem1 == value)
                    return;
                _equipItem1 = value;
                SetFlag((int)DirtyFlag.EquipItem1);
            }
        }
        [JsonIgnore]
        public int EquipItem2
        {
            get { return _equipItem2; }
            set
            {
                if (_equipItem2 == value)
                    return;
                _equipItem2 = value;
                SetFlag((int)DirtyFlag.EquipItem2);
            }
        }
        /// <summary>
        /// The Add stat properties each map to one bit, from AddHp (1&lt;&lt;9) to AddMDef
        /// (1&lt;&lt;14).
        /// </summary>
        [JsonIgnore]
        public int AddHp
        {
            get { return _addHp; }
            set
            {
                if (_addHp == value)
                    return;
                _addHp = value;
                SetFlag((int)DirtyFlag.AddHp);
            }
        }
        [JsonIgnore]
        public int AddMp
        {
            get { return _addMp; }
            set
            {
                if (_addMp == value)
                    return;
                _addMp = value;
                SetFlag((int)DirtyFlag.AddMp);
            }
        }
        [JsonIgnore]
        public int AddAtk
        {
            get { return _addAtk; }
            set
            {
                if (_addAtk == value)
                    return;
                _addAtk = value;
                SetFlag((int)DirtyFlag.AddAtk);
            }
        }
        [JsonIgnore]
        public int AddMAtk
        {
            get { return _addMAtk; }
            set
            {
                if (_addMAtk == value)
                    return;
                _addMAtk = value;
                SetFlag((int)DirtyFlag.AddMAtk);
            }
        }
        [JsonIgnore]
        public int AddDef
        {
            get { return _addDef; }
            set
            {
                if (_addDef == value)
                    return;
                _addDef = value;
                SetFlag((int)DirtyFlag.AddDef);
            }
        }
        [JsonIgnore]
        public int AddMDef
        {
            get { return _addMDef; }
            set
            {
                if (_addMDef == value)
                    return;
                _addMDef = value;
                SetFlag((int)DirtyFlag.AddMDef);
            }
        }
        /// <summary>
        /// Compared with float equality, so only an exactly equal value skips the flag.
        /// </summary>
        [JsonIgnore]
        public float AddCritRate
        {
            get { return _addCritRate; }
            set
            {
                if (_addCritRate == value)
                    return;
                _addCritRate = value;
                SetFlag((int)DirtyFlag.AddCritRate);
            }
        }
        /// <summary>
        /// Null until AddSkill runs or JSON fills _skillList. Changes made through the returned
        /// list set no dirty bit; AddSkill does.
        /// </summary>
        [JsonIgnore]
        public List<SkillData> SkillList { get { return _skillList; } }
        /// <summary>
        /// The four boolean properties follow the same compare-then-flag pattern as the int ones.
        /// </summary>
        [JsonIgnore]
        public bool EquipOpen3
        {
            get { return _equipOpen3; }
            set
            {
                if (_equipOpen3 == value)
                    return;
                _equipOpen3 = value;
                SetFlag((int)DirtyFlag.EquipOpen3);
            }
        }
        [JsonIgnore]
        public bool EquipOpen4
        {
            get { return _equipOpen4; }
            set
            {
                if (_equipOpen4 == value)
                    return;
                _equipOpen4 = value;
                SetFlag((int)DirtyFlag.EquipOpen4);
            }
        }
        [JsonIgnore]
        public bool CanUnreal
        {
            get { return _canUnreal; }
            set
            {
                if (_canUnreal == value)
                    return;
                _canUnreal = value;
                SetFlag((int)DirtyFlag.CanUnreal);
            }
        }
        [JsonIgnore]
        public bool AllSkillMax
        {
            get { return _allSkillMax; }
            set
            {
                if (_allSkillMax == value)
                    return;
                _allSkillMax = value;
                SetFlag((int)DirtyFlag.AllSkillMax);
            }
        }

        /// <summary>
        /// Backing fields are public so JsonFx serializes them under the short keys, and writing
        /// them directly sets no dirty bit. Keys here are "a" and "c" to "w", with "aa" inherited,
        /// so a new field needs an unused key.
        /// </summary>
        [JsonName("f")]
        [DefaultValue(-1)]
        public int _equipSlot1 = -1;
        [JsonName("g")]
        [DefaultValue(-1)]
        public int _equipSlot2 = -1;
        [JsonName("h")]
        [DefaultValue(-1)]
        public int _equipSlot3 = -1;
        [JsonName("i")]
        [DefaultValue(-1)]
        public int _equipSlot4 = -1;
        [JsonName("j")]
        [DefaultValue(-1)]
        public int _equipItem1 = -1;
        [JsonName("k")]
        [DefaultValue(-1)]
        public int _equipItem2 = -1;
        [JsonName("c")]
        [DefaultValue(default(int))]
        public int _exp;
        [JsonName("d")]
        [DefaultValue(default(int))]
        public int _weaponGrade;
        [JsonName("e")]
        [DefaultValue(default(int))]
        public int _weaponLevel;
        [JsonName("l")]
        [DefaultValue(default(int))]
        public int _addHp;
        [JsonName("m")]
        [DefaultValue(default(int))]
        public int _addMp;
        [JsonName("n")]
        [DefaultValue(default(int))]
        public int _addAtk;
        [JsonName("o")]
        [DefaultValue(default(int))]
        public int _addMAtk;
        [JsonName("p")]
        [DefaultValue(default(int))]
        public int _addDef;
        [JsonName("q")]
        [DefaultValue(default(int))]
        public int _addMDef;
        [JsonName("r")]
        [DefaultValue(default(float))]
        public float _addCritRate;
        /// <summary>
        /// Defaults to null. AddSkill creates the list on first use.
        /// </summary>
        [JsonName("s")]
        [DefaultValue(default(List<SkillData>))]
        public List<SkillData> _skillList;
        [JsonName("t")]
        [DefaultValue(default(string))]
        public bool _equipOpen3;
        [JsonName("u")]
        [DefaultValue(default(string))]
        public bool _equipOpen4;
        [JsonName("v")]
        [DefaultValue(default(string))]
        public bool _canUnreal;
        [JsonName("w")]
        [DefaultValue(default(string))]
        public bool _allSkillMax;

        /// <summary>
        /// Adds a skill only when no entry has the same SkillId and leaves an existing entry's
        /// level unchanged. For example, AddSkill(5, 1) then AddSkill(5, 3) keeps one skill 5 at
        /// level 1 and sets the SkillData bit only on the first call.
        /// </summary>
        public void AddSkill(int skillId, int skillLevel)
        {
            SkillData skill = new SkillData()
            {
                SkillId = skillId,
                SkillLevel = skillLevel,
            };

            if (_skillList == null)
                _skillList = new List<SkillData>();

            //不要重複增加相同技能
            if (_skillList.Find(x => x.SkillId == skillId) != null)
                return;
            _skillList.Add(skill);
            SetFlag((int)DirtyFlag.SkillData);
        }

        /// <summary>
        /// Each member is one bit, in the order of the tracked properties. All ORs the 21 bits
        /// 1&lt;&lt;0 through 1&lt;&lt;20, which is 2097151. The enum is used as a bit mask by
        /// casting to int.
        /// </summary>
        public enum DirtyFlag
        {
            None = 0,
            Exp = 1 << 0,
            WeaponGrade = 1 << 1,
            WeaponLevel = 1 << 2,
            EquipSlot1 = 1 << 3,
            EquipSlot2 = 1 << 4,
            EquipSlot3 = 1 << 5,
            EquipSlot4 = 1 << 6,
            EquipItem1 = 1 << 7,
            EquipItem2 = 1 << 8,
            AddHp = 1 << 9,
            AddMp = 1 << 10,
            AddAtk = 1 << 11,
            AddMAtk = 1 << 12,
            AddDef = 1 << 13,
            AddMDef = 1 << 14,
            AddCritRate = 1 << 15,
            SkillData = 1 << 16,
            EquipOpen3 = 1 << 17,
            EquipOpen4 = 1 << 18,
            CanUnreal = 1 << 19,
            AllSkillMax = 1 << 20,
            All = Exp |
                WeaponGrade |
                WeaponLevel |
                EquipSlot1 |
                EquipSlot2 |
                EquipSlot3 |
                EquipSlot4 |
                EquipItem1 |
                EquipItem2 |
                AddHp |
                AddMp |
                AddAtk |
                AddMAtk |
                AddDef |
                AddMDef |
                AddCritRate |
                SkillData |
                EquipOpen3 |
                EquipOpen4 |
                CanUnreal |
                AllSkillMax
        }
    }
    /// <summary>
    /// ListIndex uses key "aa" and Id uses "a". Keys only need to be unique within one class.
    /// </summary>
    public class IllustrationData
    {
        [DefaultValue(default(int))]
        [JsonName("a")]
        public int Id;
        [DefaultValue(default(int))]
        [JsonName("aa")]
        public int ListIndex;
        [DefaultValue(default(string))]
        [JsonName("b")]
        public string LevelName;
        [DefaultValue(default(bool))]
        [JsonName("c")]
        public bool Encounter;
        [DefaultValue(default(bool))]
        [JsonName("d")]
        public bool Open;
    }
    /// <summary>
    /// Id is a long, unlike the int ids elsewhere, so its JSON value can go beyond the int range.
    /// </summary>
    public class InteractiveObject
    {
        [DefaultValue(default(long))]
        [JsonName("a")]
        public long Id;
        [DefaultValue(default(bool))]
        [JsonName("b")]
        public bool IsTriggered;
    }
    /// <summary>
    /// Same pattern as CharacterData, with its own DirtyFlag bits and backing keys "ba" to "bf"
    /// beside the inherited "aa".
    /// </summary>
    public class ItemData : BaseServerData
    {
        /// <summary>
        /// Changing Id through this setter marks it dirty like any other value.
        /// </summary>
        [JsonIgnore]
        public int Id
        {
            get { return _id; }
            set
            {
                if (_id == value)
                    return;
                _id = value;
                SetFlag((int)DirtyFlag.Id);
            }
        }
        [JsonIgnore]
        public int Count
        {
            get { return _count; }
            set
            {
                if (_count == value)
                    return;
                _count = value;
                SetFlag((int)DirtyFlag.Count);
            }
        }
        [JsonIgnore]
        public int IncreaseHP
        {
            get { return _increaseHP; }
            set
            {
                if (_increaseHP == value)
                    return;
                _increaseHP = value;
                SetFlag((int)DirtyFlag.IncreaseHP);
            }
        }
        [JsonIgnore]
        public int IncreaseMP
        {
            get { return _increaseMP; }
            set
            {
                if (_increaseMP == value)
                    return;
                _increaseMP = value;
                SetFlag((int)DirtyFlag.IncreaseMP);
            }
        }
        [JsonIgnore]
        public int IncreaseDef
        {
            get { return _increaseDef; }
            set
            {
                if (_increaseDef == value)
                    return;
                _increaseDef = value;
                SetFlag((int)DirtyFlag.IncreaseDef);
            }
        }
        [JsonIgnore]
        public int IncreaseMDef
        {
            get { return _increaseMDef; }
            set
            {
                if (_increaseMDef == value)
                    return;
                _increaseMDef = value;
                SetFlag((int)DirtyFlag.IncreaseMDef);
            }
        }

        /// <summary>
        /// All is the six bits 1&lt;&lt;0 through 1&lt;&lt;5, which is 63. Delete is -1, every bit
        /// set in two's complement. SetFlag((int)Delete) makes HaveFlag true for every member, and
        /// RemoveFlag((int)Delete) clears them all.
        /// </summary>
        [Flags]
        public enum DirtyFlag
        {
            Delete = -1,
            None = 0,
            Id = 1 << 0,
            Count = 1 << 1,
            IncreaseHP = 1 << 2,
            IncreaseMP = 1 << 3,
            IncreaseDef = 1 << 4,
            IncreaseMDef = 1 << 5,
            All = Id |
                Count |
                IncreaseHP |
                IncreaseMP |
                IncreaseDef |
                IncreaseMDef,
        }

        /// <summary>
        /// These public fields hold the serialized values, and assigning them directly sets no
        /// dirty bit.
        /// </summary>
        [JsonName("ba")]
        [DefaultValue(default(int))]
        public int _id;
        [JsonName("bb")]
        [DefaultValue(default(int))]
        public int _count;
        [JsonName("bc")]
        [DefaultValue(default(int))]
        public int _increaseHP;
        [JsonName("bd")]
        [DefaultValue(default(int))]
        public int _increaseMP;
        [JsonName("be")]
        [DefaultValue(default(int))]
        public int _increaseDef;
        [JsonName("bf")]
        [DefaultValue(default(int))]
        public int _increaseMDef;
    }
    /// <summary>
    /// Status and Index are plain values with no dirty tracking.
    /// </summary>
    public class MapBuildCloudData
    {
        [DefaultValue(default(bool))]
        [JsonName("a")]
        public bool Status;
        [DefaultValue(default(int))]
        [JsonName("b")]
        public int Index;
    }
    /// <summary>
    /// Pairs a list position with a movie event id string.
    /// </summary>
    public class MovieEventData
    {
        [DefaultValue(default(int))]
        [JsonName("a")]
        public int ListIndex;
        [DefaultValue(default(string))]
        [JsonName("b")]
        public string MovieEventId;
    }
    /// <summary>
    /// ID is a string here under key "a", and ListIndex is under "aa".
    /// </summary>
    public class NpcTalkData
    {
        [DefaultValue(default(int))]
        [JsonName("aa")]
        public int ListIndex;
        [DefaultValue(default(string))]
        [JsonName("a")]
        public string ID;
        [DefaultValue(default(bool))]
        [JsonName("b")]
        public bool First;
    }
}
